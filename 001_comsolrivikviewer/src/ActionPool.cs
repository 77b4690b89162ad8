/*
 * Keeps the viewer's commands in one place: a fixed table of twenty built-in actions, whose slot
 * indexes are the public id constants, plus a growable list of actions added by callers. The
 * constructor registers a ViewChangeHandler with the ReportViewer. Whenever the shown report view
 * changes, that handler moves its property listeners from the old view to the new one and passes
 * the new view to the built-in actions first, then the user actions. Later property events about
 * loading, paging, zoom or reaching the report's end queue a PoolRunner on the Swing event thread
 * through ScheduleRefresh. The static accessors near the end give that nested handler access to
 * the pool's private state.
 */
using IKVM.Attributes;
using java.awt;
using java.awt.@event;
using java.beans;
using java.io;
using java.util;
using javax.swing;
using javax.swing.filechooser;
using System;
using System.Runtime.CompilerServices;

namespace com.solrivik.viewer
{
	[SourceFile("ActionPool.java")]
	public sealed class ActionPool : java.lang.Object
	{
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public const int HAND_TOOL = 0;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public const int TEXT_SELECT = 1;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public const int IMAGE_SELECT = 2;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public const int FIRST_PAGE = 3;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public const int PREV_PAGE = 4;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public const int NEXT_PAGE = 5;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public const int LAST_PAGE = 6;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public const int ZOOM_IN = 7;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public const int ZOOM_OUT = 8;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public const int VIEW_SINGLE_PAGE = 9;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public const int VIEW_SINGLE_CONTINUOUS = 10;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public const int VIEW_DOUBLE_PAGE = 11;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public const int VIEW_DOUBLE_CONTINUOUS = 12;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public const int PRINT = 13;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public const int EXPORT = 14;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public const int SEARCH = 15;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public const int REFRESH = 16;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public const int INFO = 17;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public const int JRA_LOAD = 18;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public const int JRA_SAVE = 19;

		/// <summary>
		/// Localized label fetched once, when the class is first initialised, using the "search"
		/// key.
		/// </summary>
		[Modifiers(Modifiers.Static | Modifiers.Final)]
		internal static string SearchText;

		[Modifiers(Modifiers.Static)]
		[LineNumberTable(29)]
		static ActionPool()
		{
			com.solrivik.viewer.ActionPool.SearchText = com.solrivik.viewer.i18n.Localizer.GetString("search");
		}

		[HideFromJava]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void EnsureLoaded()
		{
		}

		/// <summary>
		/// The view whose property events the handler currently receives; it is replaced and
		/// re-wired in ViewChangeHandler.ReportViewChanged.
		/// </summary>
		private ReportView currentView;

		internal ReportViewer viewer;

		[LineNumberTable(new byte[]
		{
			116,
			232,
			54,
			171,
			237,
			73,
			103,
			109,
			177,
			127,
			2,
			127,
			2,
			191,
			2,
			127,
			2,
			127,
			2,
			127,
			2,
			159,
			2,
			127,
			6,
			191,
			3,
			127,
			4,
			127,
			4,
			127,
			4,
			191,
			4,
			127,
			5,
			127,
			5,
			127,
			5,
			191,
			11,
			191,
			5,
			127,
			1,
			127,
			1
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ActionPool(ReportViewer rv)
		{
			userActions = new ArrayList();
			// Twenty slots, one for each id from HAND_TOOL (0) to JRA_SAVE (19), so an action's
			// slot index is the same as its public constant. GetViewerAction depends on this.
			viewerActions = new ViewerAction[20];
			viewer = rv;
			// The handler is registered before currentView is read, so later view switches reach
			// it. The view that is current at this point is only recorded here, and no property
			// listeners are attached to it in this constructor.
			rv.AddReportViewChangeListener(new ViewChangeHandler(this));
			currentView = viewer.CurrentReportView;
			// Each slot must stay aligned with its constant. Moving a line here without changing
			// the matching constant would make GetViewerAction(id) return the wrong command.
			viewerActions[0] = new ViewerAction(viewer, "actions.handtool", "hand.gif", 0, 0, 0, this);
			viewerActions[1] = new ViewerAction(viewer, "actions.text_select", "textselect.gif", 0, 0, 1, this);
			viewerActions[2] = new ViewerAction(viewer, "actions.image_select", "imageselect.gif", 0, 0, 2, this);
			viewerActions[3] = new PageNavigationAction(viewer, "actions.first_page", "start.gif", 0, 1, 3, this);
			viewerActions[4] = new PageNavigationAction(viewer, "actions.prev_page", "back.gif", 0, 1, 4, this);
			viewerActions[5] = new PageNavigationAction(viewer, "actions.next_page", "next.gif", 0, 1, 5, this);
			viewerActions[6] = new PageNavigationAction(viewer, "actions.last_page", "end.gif", 0, 1, 6, this);
			viewerActions[7] = new ViewerAction(viewer, "actions.zoom_in", "zoomin.gif", 521, 2, 7, this);
			viewerActions[8] = new ViewerAction(viewer, "actions.zoom_out", "zoomout.gif", 45, 2, 8, this);
			viewerActions[9] = new ViewModeAction(viewer, "actions.single_page", "singlepage.gif", 0, 3, 9, this);
			viewerActions[10] = new ViewModeAction(viewer, "actions.single_continuous", "singlecontinous.gif", 0, 3, 10, this);
			viewerActions[11] = new ViewModeAction(viewer, "actions.double_page", "doublepage.gif", 0, 3, 11, this);
			viewerActions[12] = new ViewModeAction(viewer, "actions.double_continuous", "doublecontinous.gif", 0, 3, 12, this);
			viewerActions[13] = new ViewerAction(viewer, "actions.print", "print.gif", 80, 4, 13, this);
			viewerActions[14] = new ViewerAction(viewer, "actions.export", "save.gif", 83, 4, 14, this);
			viewerActions[15] = new ViewerAction(viewer, "actions.search", "search.gif", 70, 4, 15, this);
			viewerActions[16] = new ViewerAction(viewer, "actions.refresh", "refresh.gif", KeyStroke.getKeyStroke(116, 0), 4, 16, this);
			viewerActions[17] = new ShowInfoAction(viewer, "actions.info", "info_16.png", 112, 4, 17, this);
			viewerActions[18] = new LoadArchiveAction(viewer, "actions.jra_load", "jra_load.gif", 0, this);
			viewerActions[19] = new SaveArchiveAction(viewer, "actions.jra_save", "jra_save.gif", 0, this);
		}

		private java.util.ArrayList userActions;

		/// <summary>
		/// Always twenty non-null entries after construction. GetActionsOfType and the change
		/// handler loop over it without null checks.
		/// </summary>
		private ViewerAction[] viewerActions;


		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			160,
			98,
			102,
			108,
			112,
			15,
			230,
			69
		})]
		internal ArrayList GetActionsOfType(int i)
		{
			// Keeps, in slot order, each built-in action whose own GetType() equals i. User
			// actions are not searched. If nothing matches, the result is an empty list, not null.
			java.util.ArrayList arrayList = new ArrayList();
			for (int i2 = 0; i2 < viewerActions.Length; i2++)
			{
				if (viewerActions[i2].GetType() == i)
				{
					arrayList.add(viewerActions[i2]);
				}
			}
			return arrayList;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(227)]
		public int GetUserActionCount()
		{
			return userActions.size();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(239)]
		[Throws(new string[]
		{
			"java.lang.IndexOutOfBoundsException"
		})]
		public ViewerAction GetUserAction(int i)
		{
			return (ViewerAction)userActions.get(i);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			160,
			136,
			99,
			139,
			109
		})]
		public int AddUserAction(ViewerAction va)
		{
			if (va == null)
			{
				throw new java.lang.IllegalArgumentException();
			}
			// The same action can be added more than once, because the list allows duplicates.
			userActions.add(va);
			// indexOf returns the first position of va. If va was already in the list, the
			// returned index is its earlier slot and not the one just appended: adding A to [A, B]
			// gives [A, B, A] and returns 0.
			return userActions.indexOf(va);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			160,
			149,
			109
		})]
		public void RemoveUserAction(int i)
		{
			// Removes by position, so every later action shifts down one index. Indexes that
			// AddUserAction returned earlier can then point to a different action. An index
			// outside the list throws IndexOutOfBoundsException.
			userActions.remove(i);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			160,
			178,
			112,
			159,
			6
		})]
		[Throws(new string[]
		{
			"java.lang.IndexOutOfBoundsException"
		})]
		public ViewerAction GetViewerAction(int i)
		{
			// Valid ids are 0 to 19. For example, 20 fails with "Unknown viewer action with id
			// 20", and no lookup is tried.
			if (i < 0 || i > viewerActions.Length - 1)
			{
				string msg = new java.lang.StringBuffer().append("Unknown viewer action with id ").append(i).toString();
				throw new java.lang.IndexOutOfBoundsException(msg);
			}
			return viewerActions[i];
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			160,
			190,
			235,
			71
		})]
		internal void ScheduleRefresh()
		{
			// Each call queues its own runner. Several property events in a row therefore cause
			// several refresh passes on the event thread, with no merging.
			java.lang.Runnable runnable = new PoolRunner(this);
			SwingUtilities.invokeLater(runnable);
		}

		/// <summary>
		/// Static bridges that let the nested ViewChangeHandler read and write the pool's private
		/// fields.
		/// </summary>
		[LineNumberTable(27)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static ReportView GetCurrentView(com.solrivik.viewer.ActionPool actionPool)
		{
			return actionPool.currentView;
		}

		[LineNumberTable(27)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static ReportView SetCurrentView(com.solrivik.viewer.ActionPool actionPool, ReportView reportView)
		{
			actionPool.currentView = reportView;
			return reportView;
		}

		[LineNumberTable(27)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static java.util.ArrayList GetUserActionList(com.solrivik.viewer.ActionPool actionPool)
		{
			return actionPool.userActions;
		}

		[LineNumberTable(27)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static ViewerAction[] GetViewerActions(com.solrivik.viewer.ActionPool actionPool)
		{
			return actionPool.viewerActions;
		}

		[InnerClass(null, Modifiers.Private)]
		[SourceFile("ActionPool.java")]
		[Implements(new string[]
		{
			"com.solrivik.viewer.ReportViewChangeListener",
			"java.beans.PropertyChangeListener"
		})]
		internal sealed class ViewChangeHandler : java.lang.Object, ReportViewChangeListener, PropertyChangeListener, java.util.EventListener
		{
			[Modifiers(Modifiers.Private | Modifiers.Final)]
			private ActionPool pool;

			[LineNumberTable(313)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal ViewChangeHandler(ActionPool actionPool)
			{
				pool = actionPool;
			}

			[LineNumberTable(new byte[]
			{
				160,
				205,
				113,
				99,
				193,
				114,
				171,
				127,
				5,
				171,
				114,
				139,
				114,
				139
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public void propertyChange(PropertyChangeEvent evt)
			{
				// The check uses the viewer's current view, not the event's source. While no view
				// is shown, every property event is ignored.
				ReportView reportView = pool.viewer.CurrentReportView;
				if (reportView == null)
				{
					return;
				}
				// Property names are compared exactly. Each event has one name, so it matches at
				// most one of these independent checks and queues at most one refresh. Any other
				// property name is ignored.
				if (java.lang.String.instancehelper_equals(evt.getPropertyName(), "LoadingStatus"))
				{
					pool.ScheduleRefresh();
				}
				if (java.lang.String.instancehelper_equals(evt.getPropertyName(), "CurrentPage") || java.lang.String.instancehelper_equals(evt.getPropertyName(), "TotalPageCount"))
				{
					pool.ScheduleRefresh();
				}
				if (java.lang.String.instancehelper_equals(evt.getPropertyName(), "ZoomFactor"))
				{
					pool.ScheduleRefresh();
				}
				if (java.lang.String.instancehelper_equals(evt.getPropertyName(), "ViewIsAtEndOfReport"))
				{
					pool.ScheduleRefresh();
				}
			}

			[LineNumberTable(new byte[]
			{
				160,
				231,
				109,
				123,
				182,
				141,
				109,
				123,
				182,
				113,
				51,
				166,
				117,
				60,
				166
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public void ReportViewChanged(ReportView reportView)
			{
				// Detaching from the old view's core and from the view itself stops events from a
				// view that is no longer shown from scheduling refreshes. Both casts assume a
				// SwingReportView; any other ReportView type throws ClassCastException.
				if (ActionPool.GetCurrentView(pool) != null)
				{
					((SwingReportView)ActionPool.GetCurrentView(pool)).GetViewerCore().removePropertyChangeListener(this);
					((SwingReportView)ActionPool.GetCurrentView(pool)).removePropertyChangeListener(this);
				}
				// The pool's view is swapped before the listeners are attached and the actions are
				// told. Code reached from those calls therefore already sees the new view through
				// the pool.
				ActionPool.SetCurrentView(pool, reportView);
				if (ActionPool.GetCurrentView(pool) != null)
				{
					((SwingReportView)ActionPool.GetCurrentView(pool)).GetViewerCore().addPropertyChangeListener(this);
					((SwingReportView)ActionPool.GetCurrentView(pool)).addPropertyChangeListener(this);
				}
				// Built-in actions are notified in slot order first, then user actions in list
				// order. A null reportView is passed on unchanged, even though no listeners were
				// attached for it.
				for (int i = 0; i < ActionPool.GetViewerActions(pool).Length; i++)
				{
					ActionPool.GetViewerActions(pool)[i].ReportViewChanged(reportView);
				}
				for (int i = 0; i < ActionPool.GetUserActionList(pool).size(); i++)
				{
					((ViewerAction)ActionPool.GetUserActionList(pool).get(i)).ReportViewChanged(reportView);
				}
			}
		}
	}
}
