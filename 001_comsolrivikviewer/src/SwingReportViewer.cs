/*
 * Hosts report views as tabs in a Swing panel below a toolbar, and tracks which view is current. A
 * view is added from render data. If an open entry has the same report location and properties,
 * that tab is reselected instead of opening a copy; otherwise a new view is built, recorded as a
 * ReportViewEntry and given a tab. The tab pane is created on first use. reportViews and the tab
 * pane grow and shrink together at the same index, so an entry index and a tab index refer to the
 * same view. Viewer-wide choices such as group tree, status bar, state-change listeners, prompt
 * values and custom prompt editors are kept here and pushed down to the hosted views.
 */
using System;
namespace com.solrivik.viewer
{
	public class SwingReportViewer : global::javax.swing.JPanel, global::com.solrivik.viewer.ViewerComponent, global::com.solrivik.viewer.ReportViewer
	{
		/// <summary>
		/// Preferred size applied in the constructor (640×480, set by the static constructor);
		/// AddReportViewInternal clears it to null, so once a report is shown the layout sizes the
		/// panel from its content.
		/// </summary>
		internal static global::java.awt.Dimension
			DefaultSize;
		/// <summary>
		/// Tab-selection listener. It is attached whenever a tab pane is created, detached while
		/// CurrentReportView selects a tab itself, and detached and reattached by removeNotify and
		/// addNotify.
		/// </summary>
		private readonly global::javax.swing.@event.ChangeListener
			changeListener;
		/// <summary>
		/// Prompt values keyed by lower-cased prompt name; StorePromptValues writes it while
		/// holding this map as its lock.
		/// </summary>
		private global::java.util.HashMap
			promptValues;
		private global::com.solrivik.viewer.ReportTabbedPane
			tabbedPane;
		private global::com.solrivik.viewer.ActionPool
			actionPool;
		private global::java.util.ArrayList
			reportViewChangeListeners;
		private global::com.solrivik.viewer.SwingToolBar
			toolBar;
		/// <summary>
		/// Maps PromptEditorKey (lower-cased name, index) to an editor; an index of -1 acts as the
		/// fallback entry for every index of that name.
		/// </summary>
		private global::java.util.Map
			customPromptEditors;
		private global::com.solrivik.viewer.ProgressPool
			progressPool;
		private string
			exportDirectory;
		private global::System.Exception
			lastError;
		/// <summary>
		/// Stays null until SetHasGroupTree or SetGroupTreeValue runs, so GetGroupTreeValue can
		/// tell an explicit choice apart from the hasGroupTree default.
		/// </summary>
		private global::java.lang.Boolean
			groupTreeValue;
		/// <summary>
		/// Starts at 0, which equals PRINTER_USE_DEFAULT_FORMAT_IF_SIMILAR; the setter accepts only
		/// 0 or 1.
		/// </summary>
		private int
			printerDefaultFormatHandling;
		private global::com.solrivik.viewer.props.ISettingsStore
			settings;
		/// <summary>
		/// One ReportViewEntry per tab, in tab order; CloseReportView removes the tab and the entry
		/// at the same index to keep the two aligned.
		/// </summary>
		private global::java.util.ArrayList
			reportViews;
		private bool
			hasGroupTree;
		private bool
			hasStatusBar;
		/// <summary>
		/// Separate from hasStatusBar: it changes only through SetStatusBarVisibleFlag and starts
		/// false.
		/// </summary>
		private bool
			statusBarVisible;
		private global::com.solrivik.viewer.SwingReportView
			currentView;
		private global::com.solrivik.viewer.ViewerContext
			viewerContext;
		/// <summary>
		/// Keeps the state-change listeners so AddReportViewInternal can attach them to the status
		/// bar of each view added later.
		/// </summary>
		private global::java.beans.PropertyChangeSupport
			propertySupporter;
		public const global::System.Int32
			VERSION_MAJOR = 10;
		public const global::System.Int32
			VERSION_MINOR = 2;
		public const bool
			IS_TECHNICAL_BUILD = true;
		/// <summary>
		/// Equals the literal 20 that ShortenTitle checks against, where 17 kept characters plus
		/// "..." make a 20-character title.
		/// </summary>
		private const global::System.Int32
			TabTitleLimit = 20;
		public const global::System.Int32
			PRINTER_USE_DEFAULT_FORMAT_IF_SIMILAR = 0;
		public const global::System.Int32
			PRINTER_USE_REPORT_FORMAT = 1;

		public static void InitializeJavaClass()
		{
		}

		/// <summary>
		/// Passing null makes the main constructor create a SwingViewerContext bound to this
		/// viewer.
		/// </summary>
		public SwingReportViewer() : this((global::com.solrivik.viewer.ViewerContext)null)
		{
		}

		/// <summary>
		/// Looks up a matching open view first; FindReportView also selects its tab, so asking for
		/// an open report brings it to the front. Otherwise it builds and adds a view while holding
		/// the viewer lock. b becomes the showClose flag of the new tab. AddReportViewInternal
		/// repeats the match check inside the lock.
		/// </summary>
		public virtual global::com.solrivik.viewer.ReportView AddNewReportView(global::com.solrivik.viewer.RenderData rd, bool b)
		{
			if (rd == null)
			{
				string message = "RenderData is null";
				throw new global::java.lang.IllegalArgumentException(message);
			}
			global::com.solrivik.viewer.ReportView existing = this.FindReportView(rd);
			if (existing != null)
			{
				return existing;
			}
			global::com.solrivik.viewer.SwingReportViewer lockObject;
			global::System.Threading.Monitor.Enter(lockObject = this);
			try
			{
				global::com.solrivik.viewer.ReportView view = this.CreateReportView(rd);
				this.AddReportView(view, b);
				return view;
			}
			finally
			{
				global::System.Threading.Monitor.Exit(lockObject);
			}
		}

		/// <summary>
		/// Builds major.minor.build followed by GetVersionSuffix(), for example "10.2.36" plus the
		/// suffix; minor and build are written as literals, not read from VERSION_MINOR.
		/// </summary>
		public static string GetVersion()
		{
			global::java.lang.StringBuffer version = new global::java.lang.StringBuffer();
			version.append(VERSION_MAJOR);
			version.append(".");
			version.append(2);
			version.append(".");
			version.append("36");
			version.append(global::com.solrivik.viewer.SwingReportViewer.GetVersionSuffix());
			return version.toString();
		}

		public virtual global::com.solrivik.viewer.ViewerContext ViewerContext
		{
			get
			{
				return this.viewerContext;
			}

			// Null is rejected, so after construction the context can only be replaced, for
			// example when addNotify wraps it in an AppletViewerContext.
			set
			{
				if (value == null)
				{
					throw new global::java.lang.IllegalArgumentException();
				}
				viewerContext = value;
			}
		}

		public virtual string DefaultExportDirectory
		{
			get
			{
				return this.GetExportDirectory();
			}

			set
			{
				this.SetExportDirectory(value);
			}
		}

		/// <summary>
		/// i is an index into reportViews, which follows tab order; the entry's view is closed
		/// through the ReportView overload.
		/// </summary>
		public virtual void CloseReportView(global::System.Int32 i)
		{
			global::java.awt.Component component = global::com.solrivik.viewer.SwingReportViewer.ReportViewEntry.GetReportView2((global::com.solrivik.viewer.SwingReportViewer.ReportViewEntry)reportViews.get(i)).GetComponent();
			this.CloseReportView((global::com.solrivik.viewer.ReportView)(global::com.solrivik.viewer.SwingReportView)component);
		}

		/// <summary>
		/// A null node is ignored. Otherwise the subreport's render data is derived from the node
		/// and the parent data and opened like any report, so opening the same subreport twice
		/// reselects its tab.
		/// </summary>
		internal virtual void OpenSubreport(global::com.solrivik.viewer.GroupTreeNode node, global::com.solrivik.viewer.RenderData data)
		{
			if (node != null)
			{
				global::com.solrivik.viewer.RenderData subreportData = global::com.solrivik.viewer.GroupTreeLoader.CreateSubreportData(node, data);
				this.AddNewReportView(subreportData);
			}
		}

		/// <summary>
		/// The first view gets a tab without a close button (no views yet, so false); every later
		/// view gets one.
		/// </summary>
		public virtual global::com.solrivik.viewer.ReportView AddNewReportView(global::com.solrivik.viewer.RenderData rd)
		{
			bool hasViews = reportViews.size() > 0;
			return this.AddNewReportView(rd, hasViews);
		}

		/// <summary>
		/// Tries the exact (lower-cased name, index) key first, then falls back to (name, -1).
		/// Example: an editor set with SetCustomPromptEditor("Region", ed) is stored under
		/// ("region", -1); GetCustomPromptEditor("REGION", 3) misses ("region", 3) and returns ed.
		/// </summary>
		internal virtual global::com.solrivik.viewer.CustomPromptEditor GetCustomPromptEditor(string name, global::System.Int32 index)
		{
			global::com.solrivik.viewer.CustomPromptEditor editor = (global::com.solrivik.viewer.CustomPromptEditor)customPromptEditors.get(new global::com.solrivik.viewer.SwingReportViewer.PromptEditorKey(global::java.lang.String.instancehelper_toLowerCase(name), index));
			if (editor != null)
			{
				return editor;
			}
			return (global::com.solrivik.viewer.CustomPromptEditor)customPromptEditors.get(new global::com.solrivik.viewer.SwingReportViewer.PromptEditorKey(global::java.lang.String.instancehelper_toLowerCase(name), -1));
		}

		public virtual global::com.solrivik.viewer.ReportView CurrentReportView
		{
			get
			{
				global::com.solrivik.viewer.SwingReportViewer lockObject;
				global::System.Threading.Monitor.Enter(lockObject = this);
				try
				{
					return currentView;
				}
				finally
				{
					global::System.Threading.Monitor.Exit(lockObject);
				}
			}

			// The tab is switched only when the view is in the pane and not already selected. The
			// change listener is detached during setSelectedComponent so it is not notified of
			// this selection. A null value clears currentView, and listeners are notified in every
			// case.
			set
			{
				if (value != null && tabbedPane != null)
				{
					global::System.Int32 index = tabbedPane.indexOfComponent(value.GetComponent());
					if (index != -1 && index != tabbedPane.getSelectedIndex())
					{
						tabbedPane.removeChangeListener(changeListener);
						tabbedPane.setSelectedComponent(value.GetComponent());
						tabbedPane.addChangeListener(changeListener);
						this.repaint();
					}
				}
				currentView = (global::com.solrivik.viewer.SwingReportView)value;
				this.FireReportViewChanged();
			}
		}

		public virtual global::com.solrivik.viewer.ActionPool GetActionPool()
		{
			return actionPool;
		}

		public virtual global::System.Exception GetLastError()
		{
			return lastError;
		}

		internal virtual global::java.util.HashMap GetPromptDataMap()
		{
			return promptValues;
		}

		/// <summary>
		/// Prompts with a null name are skipped. Names are lower-cased, so a later prompt whose
		/// name differs only in case overwrites an earlier one.
		/// </summary>
		internal virtual void StorePromptValues(global::com.solrivik.viewer.PromptData[] prompts)
		{
			global::java.util.HashMap lockObject;
			global::System.Threading.Monitor.Enter(lockObject = promptValues);
			try
			{
				for (global::System.Int32 i = 0; i < prompts.Length; i++)
				{
					string name = prompts[i].GetName();
					if (name != null)
					{
						promptValues.put(global::java.lang.String.instancehelper_toLowerCase(name), prompts[i].GetSetValues());
					}
				}
			}
			finally
			{
				global::System.Threading.Monitor.Exit(lockObject);
			}
		}

		public virtual global::System.Int32 PrinterDefaultFormatHandling
		{
			get
			{
				return printerDefaultFormatHandling;
			}

			set
			{
				// Accepts only 0 or 1, the values of the two PRINTER_ constants; any other value
				// leaves the field unchanged.
				if (value != 0 && value != 1)
				{
					global::System.String message = "parameter must be either PRINTER_USE_DEFAULT_FORMAT_IF_SIMILAR or PRINTER_USE_REPORT_FORMAT!";
					throw new global::java.lang.IllegalArgumentException(message);
				}
				printerDefaultFormatHandling = value;
			}
		}

		public virtual bool HasStatusBar()
		{
			return hasStatusBar;
		}

		/// <summary>
		/// The error is stored before the context shows it, so GetLastError already returns it
		/// while the context handles it.
		/// </summary>
		internal virtual void ShowError(global::System.Exception error, object source)
		{
			this.SetLastError(error);
			this.ViewerContext.ShowError(error, source);
		}

		/// <summary>
		/// Does nothing for a view that has no tab. Long titles are shortened on the tab and the
		/// full text becomes the tooltip; the tooltip is set only when shortening changed the
		/// title.
		/// </summary>
		internal virtual void SetReportTitle(global::com.solrivik.viewer.SwingReportView view, string title)
		{
			if (tabbedPane != null)
			{
				global::System.Int32 index = tabbedPane.indexOfComponent(view);
				if (index != -1)
				{
					string shortTitle = global::com.solrivik.viewer.SwingReportViewer.ShortenTitle(title);
					tabbedPane.setTitleAt(index, shortTitle);
					if (!global::java.lang.String.instancehelper_equals(title, shortTitle))
					{
						tabbedPane.setToolTipTextAt(index, title);
					}
					tabbedPane.revalidate();
				}
			}
		}

		internal virtual string GetExportDirectory()
		{
			return exportDirectory;
		}

		internal virtual global::java.lang.Boolean GetGroupTreeValue()
		{
			return groupTreeValue;
		}

		/// <summary>
		/// These static methods let other code in the package drive navigation and read or set
		/// private state by passing the viewer in.
		/// </summary>
		internal static void SelectNext(global::com.solrivik.viewer.SwingReportViewer viewer)
		{
			viewer.ShowNextReportView();
		}

		internal static void SelectPrevious(global::com.solrivik.viewer.SwingReportViewer viewer)
		{
			viewer.ShowPreviousReportView();
		}

		internal static bool SetStatusBarVisibleFlag(global::com.solrivik.viewer.SwingReportViewer viewer, bool visible)
		{
			viewer.statusBarVisible = visible;
			return visible;
		}

		internal static bool GetStatusBarVisibleFlag(global::com.solrivik.viewer.SwingReportViewer viewer)
		{
			return viewer.statusBarVisible;
		}

		internal static global::java.util.ArrayList GetReportViewEntries(global::com.solrivik.viewer.SwingReportViewer viewer)
		{
			return viewer.reportViews;
		}

		/// <summary>
		/// Null is rejected, and the call does nothing when no tab pane exists yet. The tab and its
		/// reportViews entry are removed at the same index. The view the pane then selects becomes
		/// current, or null when no tabs remain. The closed view is unregistered last.
		/// </summary>
		public virtual void CloseReportView(global::com.solrivik.viewer.ReportView rv)
		{
			if (rv == null)
			{
				throw new global::java.lang.IllegalArgumentException();
			}
			if (tabbedPane == null)
			{
				return;
			}
			global::System.Int32 index = tabbedPane.indexOfComponent((global::com.solrivik.viewer.SwingReportView)rv);
			this.tabbedPane.removeTabAt(index);
			reportViews.remove(index);
			this.CurrentReportView = (global::com.solrivik.viewer.SwingReportView)tabbedPane.getSelectedComponent();
			((global::com.solrivik.viewer.SwingReportView)rv).Unregister();
		}

		internal static global::com.solrivik.viewer.ReportTabbedPane GetTabbedPane(global::com.solrivik.viewer.SwingReportViewer viewer)
		{
			return viewer.tabbedPane;
		}

		internal static global::com.solrivik.viewer.SwingReportView GetCurrentSwingView(global::com.solrivik.viewer.SwingReportViewer viewer)
		{
			return viewer.currentView;
		}

		/// <summary>
		/// Builds the collaborators, picks a viewer context, lays out the toolbar, registers
		/// keyboard actions and then checks clipboard permission.
		/// </summary>
		public SwingReportViewer(global::com.solrivik.viewer.ViewerContext vc) : base()
		{
			changeListener = new global::com.solrivik.viewer.ReportTabChangeListener(this);
			settings = new global::com.solrivik.viewer.props.DefaultViewerSettings();
			reportViews = new global::java.util.ArrayList();
			hasGroupTree = true;
			hasStatusBar = true;
			reportViewChangeListeners = new global::java.util.ArrayList();
			customPromptEditors = new global::java.util.HashMap();
			progressPool = new global::com.solrivik.viewer.ProgressPool();
			propertySupporter = new global::java.beans.PropertyChangeSupport(this);
			promptValues = new global::java.util.HashMap();
			groupTreeValue = null;
			actionPool = new global::com.solrivik.viewer.ActionPool(this);
			toolBar = new global::com.solrivik.viewer.SwingToolBar(this);
			// With no context given, a SwingViewerContext is created for this viewer; a
			// SwingViewerContext passed in is rebound to this viewer; any other context is used as
			// given.
			global::com.solrivik.viewer.ViewerContext context = vc;
			if (context == null)
			{
				context = new global::com.solrivik.viewer.SwingViewerContext(this);
			}
			else if (context is global::com.solrivik.viewer.SwingViewerContext)
			{
				((global::com.solrivik.viewer.SwingViewerContext)context).Viewer = this;
			}
			ViewerContext = context;
			// Icon preloading is queued on the Swing event thread, so it runs after the
			// constructor returns.
			global::javax.swing.SwingUtilities.invokeLater(new global::com.solrivik.viewer.IconPreloader(this));
			global::com.solrivik.viewer.ViewerUtils.LogClientData(global::com.solrivik.viewer.SwingReportViewer.GetVersion());
			this.setRequestFocusEnabled(true);
			this.setFocusable(true);
			// A JPanel's default FlowLayout is swapped for BorderLayout so the toolbar can go
			// North and the tab pane Center.
			if (this.getLayout() is global::java.awt.FlowLayout)
			{
				this.setLayout(new global::java.awt.BorderLayout());
			}
			this.add(toolBar, "North");
			this.setPreferredSize(DefaultSize);
			global::com.solrivik.viewer.NextReportViewAction nextViewAction = new global::com.solrivik.viewer.NextReportViewAction(this);
			// Each accelerator is stored on its action under "AcceleratorKey", because
			// RegisterKeyAction reads the keystroke back from that value.
			nextViewAction.putValue("AcceleratorKey", global::javax.swing.KeyStroke.getKeyStroke((global::System.Int32)84, (global::System.Int32)global::com.solrivik.viewer.ViewerUtils.GetMenuShortcutMask()));
			this.RegisterKeyAction(nextViewAction);
			global::com.solrivik.viewer.PreviousReportViewAction previousViewAction = new global::com.solrivik.viewer.PreviousReportViewAction(this);
			// Same key code as the next-view key, with bit 64 (Shift) added to the menu shortcut
			// mask as an extra modifier.
			previousViewAction.putValue("AcceleratorKey", global::javax.swing.KeyStroke.getKeyStroke((global::System.Int32)84, (global::System.Int32)(global::com.solrivik.viewer.ViewerUtils.GetMenuShortcutMask() | 64)));
			this.RegisterKeyAction(previousViewAction);
			global::com.solrivik.viewer.ToggleStatusBarAction statusBarAction = new global::com.solrivik.viewer.ToggleStatusBarAction(this);
			statusBarAction.putValue("AcceleratorKey", global::javax.swing.KeyStroke.getKeyStroke((global::System.Int32)77, (global::System.Int32)(global::com.solrivik.viewer.ViewerUtils.GetMenuShortcutMask() | 64)));
			this.RegisterKeyAction(statusBarAction);
			global::com.solrivik.viewer.CloseCurrentReportAction closeAction = new global::com.solrivik.viewer.CloseCurrentReportAction(this);
			closeAction.putValue("AcceleratorKey", global::javax.swing.KeyStroke.getKeyStroke((global::System.Int32)115, (global::System.Int32)global::com.solrivik.viewer.ViewerUtils.GetMenuShortcutMask()));
			this.RegisterKeyAction(closeAction);
			// Pooled viewer actions are bound using the accelerators they already carry.
			global::com.solrivik.viewer.ActionPool actions = this.GetActionPool();
			this.RegisterKeyAction(actions.GetViewerAction(17));
			this.RegisterKeyAction(actions.GetViewerAction(16));
			this.RegisterKeyAction(actions.GetViewerAction(15));
			this.RegisterKeyAction(actions.GetViewerAction(13));
			this.RegisterKeyAction(actions.GetViewerAction(14));
			this.RegisterKeyAction(actions.GetViewerAction(18));
			// When a security manager refuses system clipboard access, viewer actions 1 and 2 are
			// disabled; without a security manager, nothing is disabled.
			try
			{
				global::java.lang.SecurityManager securityManager = global::java.lang.System.getSecurityManager();
				if (securityManager != null)
				{
					securityManager.checkSystemClipboardAccess();
				}
			}
			catch (global::java.lang.SecurityException)
			{
				actions.GetViewerAction(1).setEnabled(false);
				actions.GetViewerAction(2).setEnabled(false);
			}
		}

		/// <summary>
		/// Null is rejected. The duplicate check and the stored entry use the render data the view
		/// itself reports.
		/// </summary>
		public virtual void AddReportView(global::com.solrivik.viewer.ReportView rv, bool b)
		{
			if (rv == null)
			{
				throw new global::java.lang.IllegalArgumentException();
			}
			global::com.solrivik.viewer.RenderData data = rv.GetReportData();
			this.AddReportViewInternal(rv, data, b);
		}

		/// <summary>
		/// Builds and initialises a view with the viewer's current settings and context but does
		/// not add it; AddReportView or AddNewReportView must follow.
		/// </summary>
		public virtual global::com.solrivik.viewer.ReportView CreateReportView(global::com.solrivik.viewer.RenderData rd)
		{
			global::com.solrivik.viewer.SwingReportView.EnsureLoaded();
			global::com.solrivik.viewer.SwingReportView view = new global::com.solrivik.viewer.SwingReportView(this, settings, ViewerContext);
			view.Init(rd);
			return view;
		}

		public virtual global::com.solrivik.viewer.ProgressPool GetProgressPool()
		{
			return progressPool;
		}

		/// <summary>
		/// i follows the order of reportViews, which matches tab order.
		/// </summary>
		public virtual global::com.solrivik.viewer.ReportView GetReportView(global::System.Int32 i)
		{
			return global::com.solrivik.viewer.SwingReportViewer.ReportViewEntry.GetReportView2((global::com.solrivik.viewer.SwingReportViewer.ReportViewEntry)reportViews.get(i));
		}

		public virtual global::System.Int32 GetReportViewCount()
		{
			return reportViews.size();
		}

		public static string GetVersionSuffix()
		{
			string suffix = " Technical Build 2011-01-06";
			return suffix;
		}

		/// <summary>
		/// The flag is set before the lock is taken; the loop then pushes the value to every open
		/// view under the viewer lock.
		/// </summary>
		private void ApplyHasGroupTree(bool value)
		{
			hasGroupTree = value;
			global::com.solrivik.viewer.SwingReportViewer lockObject;
			global::System.Threading.Monitor.Enter(lockObject = this);
			try
			{
				for (global::System.Int32 i = 0; i < reportViews.size(); i++)
				{
					global::com.solrivik.viewer.SwingReportViewer.ReportViewEntry.GetReportView2((global::com.solrivik.viewer.SwingReportViewer.ReportViewEntry)reportViews.get(i)).SetHasGroupTree(value);
				}
			}
			finally
			{
				global::System.Threading.Monitor.Exit(lockObject);
			}
		}

		/// <summary>
		/// Updates hasStatusBar and each open view's status bar visibility; statusBarVisible is
		/// left unchanged.
		/// </summary>
		private void ApplyHasStatusBar(bool value)
		{
			hasStatusBar = value;
			global::com.solrivik.viewer.SwingReportViewer lockObject;
			global::System.Threading.Monitor.Enter(lockObject = this);
			try
			{
				for (global::System.Int32 i = 0; i < reportViews.size(); i++)
				{
					global::com.solrivik.viewer.SwingReportViewer.ReportViewEntry.GetReportView2((global::com.solrivik.viewer.SwingReportViewer.ReportViewEntry)reportViews.get(i)).SetStatusBarVisible(value);
				}
			}
			finally
			{
				global::System.Threading.Monitor.Exit(lockObject);
			}
		}

		/// <summary>
		/// Appends the entry before the tab, both at the end, so their indices stay aligned.
		/// CurrentReportView is set before the tab exists; its setter finds no tab, so it only
		/// records the view and notifies listeners, and the view's tab is then selected directly.
		/// The tab pane is created on first add. Finally, every registered state-change listener is
		/// attached to the new view's status bar.
		/// </summary>
		private void AddReportViewInternal(global::com.solrivik.viewer.ReportView view, global::com.solrivik.viewer.RenderData data, bool showClose)
		{
			global::com.solrivik.viewer.SwingReportViewer lockObject;
			global::System.Threading.Monitor.Enter(lockObject = this);
			try
			{
				this.setPreferredSize(null);
				this.requestFocusInWindow();
				if (this.FindReportView(data) != null)
				{
					return;
				}
				reportViews.add(new global::com.solrivik.viewer.SwingReportViewer.ReportViewEntry((global::com.solrivik.viewer.SwingReportView)view, data.ReportLocation, data.GetProperties()));
				this.CurrentReportView = view;
				bool createTabs = tabbedPane == null;
				if (createTabs)
				{
					tabbedPane = new global::com.solrivik.viewer.ReportTabbedPane(this);
					this.add(tabbedPane, "Center");
					tabbedPane.addChangeListener(changeListener);
				}
				string title = global::com.solrivik.viewer.SwingReportViewer.ShortenTitle(data.ReportTitle);
				tabbedPane.AddTab(title, view.GetComponent(), showClose);
				tabbedPane.setSelectedComponent(view.GetComponent());
				global::java.beans.PropertyChangeListener[] listeners = propertySupporter.getPropertyChangeListeners();
				for (global::System.Int32 i = 0; i < listeners.Length; i++)
				{
					view.GetStatusBar().AddStateChangeListener(listeners[i]);
				}
			}
			finally
			{
				global::System.Threading.Monitor.Exit(lockObject);
			}
		}

		/// <summary>
		/// Walks up the parent chain and returns the nearest Applet ancestor that has an applet
		/// context, or null when there is none.
		/// </summary>
		private static global::java.awt.Component FindAppletOrTop(global::java.awt.Component component)
		{
			global::java.awt.Container parent = component.getParent();
			if (parent != null)
			{
				if (!(parent is global::java.applet.Applet) || ((global::java.applet.Applet)parent).getAppletContext() == null)
				{
					return global::com.solrivik.viewer.SwingReportViewer.FindAppletOrTop((global::java.awt.Component)parent);
				}
			}
			return parent;
		}

		internal virtual void SetGroupTreeValue(global::java.lang.Boolean value)
		{
			groupTreeValue = value;
		}

		/// <summary>
		/// Maps the action's keystroke to the action in the input map, then maps the action, used
		/// as its own key, to itself in the action map.
		/// </summary>
		private void RegisterKeyAction(global::javax.swing.Action action)
		{
			global::javax.swing.KeyStroke keyStroke = (global::javax.swing.KeyStroke)action.getValue("AcceleratorKey");
			this.getInputMap(2).put(keyStroke, action);
			this.getActionMap().put(action, action);
		}

		internal virtual void SetLastError(global::System.Exception error)
		{
			lastError = error;
		}

		/// <summary>
		/// Listeners are called in registration order with currentView, which may be null; a
		/// listener added twice is called twice.
		/// </summary>
		private void FireReportViewChanged()
		{
			for (global::System.Int32 i = 0; i < reportViewChangeListeners.size(); i++)
			{
				((global::com.solrivik.viewer.ReportViewChangeListener)reportViewChangeListeners.get(i)).ReportViewChanged(currentView);
			}
		}

		/// <summary>
		/// Moves forward with wrap-around: with 3 tabs and the current view at index 2, (2 + 1) % 3
		/// = 0 selects the first tab.
		/// </summary>
		private void ShowNextReportView()
		{
			if (tabbedPane != null && tabbedPane.getTabCount() > 0)
			{
				global::System.Int32 index = tabbedPane.indexOfComponent(currentView);
				global::com.solrivik.viewer.ReportTabbedPane tabs = tabbedPane;
				global::System.Int32 nextIndex = index + 1;
				global::System.Int32 tabCount = tabbedPane.getTabCount();
				global::com.solrivik.viewer.SwingReportView view = (global::com.solrivik.viewer.SwingReportView)tabs.getComponentAt(nextIndex % tabCount);
				tabbedPane.setSelectedComponent(view);
				CurrentReportView = view;
			}
		}

		/// <summary>
		/// Moves back with wrap-around: index 0 is first replaced by the tab count, so with 3 tabs
		/// it becomes 3, and (3 - 1) % 3 = 2 selects the last tab.
		/// </summary>
		private void ShowPreviousReportView()
		{
			if (tabbedPane != null && tabbedPane.getTabCount() > 0)
			{
				global::System.Int32 index = tabbedPane.indexOfComponent(currentView);
				if (index == 0)
				{
					index = tabbedPane.getTabCount();
				}
				global::com.solrivik.viewer.ReportTabbedPane tabs = tabbedPane;
				global::System.Int32 previousIndex = index - 1;
				global::System.Int32 tabCount = tabbedPane.getTabCount();
				global::com.solrivik.viewer.SwingReportView view = (global::com.solrivik.viewer.SwingReportView)tabs.getComponentAt(previousIndex % tabCount);
				tabbedPane.setSelectedComponent(view);
				CurrentReportView = view;
			}
		}

		/// <summary>
		/// Returns null when no tab pane exists. A match needs equal report locations and equal
		/// Properties. As a side effect, the matching tab is selected.
		/// </summary>
		private global::com.solrivik.viewer.ReportView FindReportView(global::com.solrivik.viewer.RenderData data)
		{
			global::java.util.Iterator iterator = reportViews.iterator();
			if (tabbedPane != null)
			{
				while (iterator.hasNext())
				{
					global::com.solrivik.viewer.SwingReportViewer.ReportViewEntry entry = (global::com.solrivik.viewer.SwingReportViewer.ReportViewEntry)iterator.next();
					if (global::java.lang.String.instancehelper_equals(global::com.solrivik.viewer.SwingReportViewer.ReportViewEntry.GetReportLocation(entry), data.ReportLocation) && global::com.solrivik.viewer.SwingReportViewer.ReportViewEntry.GetProperties(entry).equals(data.GetProperties()))
					{
						tabbedPane.setSelectedComponent(global::com.solrivik.viewer.SwingReportViewer.ReportViewEntry.GetReportView2(entry).GetComponent());
						return global::com.solrivik.viewer.SwingReportViewer.ReportViewEntry.GetReportView2(entry);
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Null and titles of up to 20 characters pass through unchanged. Longer ones keep 17
		/// characters plus "...": "Quarterly Sales by Region" (25 characters) becomes "Quarterly
		/// Sales b...".
		/// </summary>
		private static string ShortenTitle(string title)
		{
			if (title != null && global::java.lang.String.instancehelper_length(title) > 20)
			{
				string shortTitle = new global::java.lang.StringBuffer().append(global::java.lang.String.instancehelper_substring(title, 0, 17)).append("...").toString();
				return shortTitle;
			}
			return title;
		}

		internal virtual void SetExportDirectory(string directory)
		{
			exportDirectory = directory;
		}

		/// <summary>
		/// Unregisters and drops every view, then notifies listeners with a null current view.
		/// removeAll also removes the toolbar, so the toolbar is re-added and a fresh, empty tab
		/// pane is created with the change listener attached.
		/// </summary>
		public virtual void CloseAllReportViews()
		{
			global::com.solrivik.viewer.ViewerUtils.Debug("closing and disposing of all ReportViews...");
			global::java.util.Iterator iterator = reportViews.iterator();
			while (iterator.hasNext())
			{
				global::com.solrivik.viewer.SwingReportViewer.ReportViewEntry entry = (global::com.solrivik.viewer.SwingReportViewer.ReportViewEntry)iterator.next();
				global::com.solrivik.viewer.SwingReportViewer.ReportViewEntry.GetReportView2(entry).Unregister();
			}
			reportViews.clear();
			this.CurrentReportView = null;
			this.removeAll();
			this.add(toolBar, "North");
			tabbedPane = new global::com.solrivik.viewer.ReportTabbedPane(this);
			this.add(tabbedPane, "Center");
			tabbedPane.addChangeListener(changeListener);
			this.repaint();
		}

		public virtual global::com.solrivik.viewer.ToolBar GetToolBar()
		{
			return toolBar;
		}

		/// <summary>
		/// Same close-button rule as the one-argument AddNewReportView: false for the first view,
		/// true afterwards.
		/// </summary>
		public virtual void AddReportView(global::com.solrivik.viewer.ReportView rv)
		{
			bool hasViews = reportViews.size() > 0;
			this.AddReportView(rv, hasViews);
		}

		/// <summary>
		/// Detaches the tab listener and unregisters every view before Swing releases the panel;
		/// addNotify reverses both steps.
		/// </summary>
		public override void removeNotify()
		{
			if (tabbedPane != null)
			{
				tabbedPane.removeChangeListener(changeListener);
			}
			global::java.util.Iterator iterator = reportViews.iterator();
			while (iterator.hasNext())
			{
				global::com.solrivik.viewer.SwingReportViewer.ReportViewEntry entry = (global::com.solrivik.viewer.SwingReportViewer.ReportViewEntry)iterator.next();
				global::com.solrivik.viewer.SwingReportViewer.ReportViewEntry.GetReportView2(entry).Unregister();
			}
			base.removeNotify();
		}

		/// <summary>
		/// Reattaches the listener and requires a JRootPane ancestor, throwing ViewerException
		/// otherwise. It re-registers every view. Inside an applet that has an applet context, the
		/// current context is wrapped in an AppletViewerContext; otherwise a SwingViewerContext is
		/// created only when no context is set.
		/// </summary>
		public override void addNotify()
		{
			if (tabbedPane != null)
			{
				tabbedPane.addChangeListener(changeListener);
			}
			if (this.getRootPane() == null)
			{
				string message = "The top window must be a Swing component - you cannot add the Viewer to a Frame or Dialog, use a JFrame or JDialog instead.";
				throw new global::com.solrivik.viewer.ViewerException(message);
			}
			global::java.util.Iterator iterator = reportViews.iterator();
			while (iterator.hasNext())
			{
				global::com.solrivik.viewer.SwingReportViewer.ReportViewEntry entry = (global::com.solrivik.viewer.SwingReportViewer.ReportViewEntry)iterator.next();
				global::com.solrivik.viewer.SwingReportViewer.ReportViewEntry.GetReportView2(entry).Register();
			}
			global::java.awt.Component top = global::com.solrivik.viewer.SwingReportViewer.FindAppletOrTop(this);
			if (top is global::java.applet.Applet && ((global::java.applet.Applet)top).getAppletContext() != null)
			{
				this.ViewerContext = new global::com.solrivik.viewer.AppletViewerContext(this.ViewerContext, (global::java.applet.Applet)top);
			}
			else if (this.ViewerContext == null)
			{
				this.ViewerContext = new global::com.solrivik.viewer.SwingViewerContext(this);
			}
			base.addNotify();
		}

		/// <summary>
		/// Records the explicit choice as a Boolean before pushing it to the open views.
		/// </summary>
		public virtual void SetHasGroupTree(bool b)
		{
			this.SetGroupTreeValue(b ? global::java.lang.Boolean.TRUE : global::java.lang.Boolean.FALSE);
			this.ApplyHasGroupTree(b);
		}

		public virtual bool HasGroupTree()
		{
			return hasGroupTree;
		}

		/// <summary>
		/// Changes hasStatusBar and the visibility of each open view's status bar.
		/// </summary>
		public virtual void SetHasStatusBar(bool b)
		{
			this.ApplyHasStatusBar(b);
		}

		internal virtual bool IsStatusBarVisible()
		{
			return statusBarVisible;
		}

		public static global::System.Int32 GetMajorVersion()
		{
			return VERSION_MAJOR;
		}

		public static global::System.Int32 GetMinorVersion()
		{
			return 2;
		}

		public virtual global::java.awt.Component GetComponent()
		{
			return this;
		}

		/// <summary>
		/// Null is rejected; duplicates are kept, so the same listener can be registered more than
		/// once.
		/// </summary>
		public virtual void AddReportViewChangeListener(global::com.solrivik.viewer.ReportViewChangeListener rvcl)
		{
			if (rvcl == null)
			{
				throw new global::java.lang.IllegalArgumentException();
			}
			reportViewChangeListeners.add(rvcl);
		}

		/// <summary>
		/// Removes a single occurrence of the listener.
		/// </summary>
		public virtual void RemoveReportViewChangeListener(global::com.solrivik.viewer.ReportViewChangeListener rvcl)
		{
			if (rvcl == null)
			{
				throw new global::java.lang.IllegalArgumentException();
			}
			((global::java.util.AbstractCollection)reportViewChangeListeners).remove(rvcl);
		}

		public static global::java.io.PrintStream GetLoggingStream()
		{
			return global::com.solrivik.viewer.ViewerUtils.GetLogStream();
		}

		public static void SetLoggingStream(global::java.io.PrintStream ps)
		{
			global::com.solrivik.viewer.ViewerUtils.SetLogStream(ps);
		}

		/// <summary>
		/// Null is rejected. The listener is attached to propertySupporter (so views added later
		/// get it), to each open view's status bar, and to the progress pool.
		/// </summary>
		public virtual void AddStateChangeListener(global::java.beans.PropertyChangeListener pcl)
		{
			if (pcl == null)
			{
				throw new global::java.lang.IllegalArgumentException();
			}
			propertySupporter.addPropertyChangeListener(pcl);
			for (global::System.Int32 i = 0; i < this.GetReportViewCount(); i++)
			{
				this.GetReportView(i).GetStatusBar().AddStateChangeListener(pcl);
			}
			this.GetProgressPool().AddStateChangeListener(pcl);
		}

		/// <summary>
		/// Mirrors AddStateChangeListener, removing the listener from the same three places.
		/// </summary>
		public virtual void RemoveStateChangeListener(global::java.beans.PropertyChangeListener pcl)
		{
			if (pcl == null)
			{
				throw new global::java.lang.IllegalArgumentException();
			}
			propertySupporter.removePropertyChangeListener(pcl);
			for (global::System.Int32 i = 0; i < this.GetReportViewCount(); i++)
			{
				this.GetReportView(i).GetStatusBar().RemoveStateChangeListener(pcl);
			}
			this.GetProgressPool().RemoveStateChangeListener(pcl);
		}

		/// <summary>
		/// Stores or, when cpe is null, removes the fallback editor under (lower-cased name, -1);
		/// GetCustomPromptEditor uses it when no index-specific editor matches.
		/// </summary>
		public virtual void SetCustomPromptEditor(string str, global::com.solrivik.viewer.CustomPromptEditor cpe)
		{
			str = global::java.lang.String.instancehelper_toLowerCase(str);
			if (cpe == null)
			{
				customPromptEditors.remove(new global::com.solrivik.viewer.SwingReportViewer.PromptEditorKey(str, -1));
			}
			else
			{
				customPromptEditors.put(new global::com.solrivik.viewer.SwingReportViewer.PromptEditorKey(str, -1), cpe);
			}
		}

		/// <summary>
		/// Stores or, when cpe is null, removes the editor for one specific index of the
		/// lower-cased name.
		/// </summary>
		public virtual void SetCustomPromptEditor(string str, global::System.Int32 i, global::com.solrivik.viewer.CustomPromptEditor cpe)
		{
			str = global::java.lang.String.instancehelper_toLowerCase(str);
			if (cpe == null)
			{
				customPromptEditors.remove(new global::com.solrivik.viewer.SwingReportViewer.PromptEditorKey(str, i));
			}
			else
			{
				customPromptEditors.put(new global::com.solrivik.viewer.SwingReportViewer.PromptEditorKey(str, i), cpe);
			}
		}

		/// <summary>
		/// Only views created afterwards receive the new store, because CreateReportView passes
		/// settings to each view when it is built.
		/// </summary>
		internal virtual void SetSettings(global::com.solrivik.viewer.props.ISettingsStore store)
		{
			settings = store;
		}

		public virtual global::com.solrivik.viewer.props.DefaultSetting GetDefaultSetting(global::com.solrivik.viewer.props.DefaultSetting.SettingKey ds)
		{
			return settings.GetSetting(ds);
		}

		public virtual void SetDefaultSetting(global::com.solrivik.viewer.props.DefaultSetting.SettingKey ds1, global::com.solrivik.viewer.props.DefaultSetting ds2)
		{
			settings.SetSetting(ds1, ds2);
		}

		static SwingReportViewer()
		{
			global::com.solrivik.viewer.SwingReportViewer.DefaultSize = new global::java.awt.Dimension(640, 480);
		}

		/// <summary>
		/// Key for custom prompt editors. Two keys are equal when their numbers match and their
		/// strings are both null or equal. hashCode is the string hash plus number × 17, so
		/// ("region", -1) hashes to hash("region") - 17.
		/// </summary>
		internal sealed class PromptEditorKey : global::java.lang.Object
		{
			private readonly global::System.Int32
				number;
			private readonly global::System.String
				@string;

			internal PromptEditorKey(global::System.String text, global::System.Int32 index) : base()
			{
				@string = text;
				number = index;
			}

			public override bool equals(object obj)
			{
				return obj is global::com.solrivik.viewer.SwingReportViewer.PromptEditorKey && ((global::com.solrivik.viewer.SwingReportViewer.PromptEditorKey)obj).number == number && (((global::com.solrivik.viewer.SwingReportViewer.PromptEditorKey)obj).@string == null && @string == null || global::java.lang.String.instancehelper_equals(((global::com.solrivik.viewer.SwingReportViewer.PromptEditorKey)obj).@string, @string));
			}

			public override int hashCode()
			{
				return global::java.lang.String.instancehelper_hashCode(@string) + number * 17;
			}
		}

		/// <summary>
		/// Keeps the report location and properties taken from the render data when the view was
		/// added, so FindReportView can compare against them later.
		/// </summary>
		internal sealed class ReportViewEntry : global::java.lang.Object
		{
			private global::java.util.Properties
				properties;
			private global::com.solrivik.viewer.SwingReportView
				reportView;
			private string
				reportLocation;

			internal static global::com.solrivik.viewer.SwingReportView GetReportView2(global::com.solrivik.viewer.SwingReportViewer.ReportViewEntry entry)
			{
				return entry.reportView;
			}

			internal static string GetReportLocation(global::com.solrivik.viewer.SwingReportViewer.ReportViewEntry entry)
			{
				return entry.reportLocation;
			}

			internal static global::java.util.Properties GetProperties(global::com.solrivik.viewer.SwingReportViewer.ReportViewEntry entry)
			{
				return entry.properties;
			}

			internal ReportViewEntry(global::com.solrivik.viewer.SwingReportView view, string location, global::java.util.Properties props) : base()
			{
				reportView = view;
				reportLocation = location;
				properties = props;
			}

			/// <summary>
			/// True when obj equals the wrapped view, or when obj is this same entry by the base
			/// equality.
			/// </summary>
			public override bool equals(object obj)
			{
				return this.reportView.equals(obj) || base.equals(obj);
			}
		}
	}
}
