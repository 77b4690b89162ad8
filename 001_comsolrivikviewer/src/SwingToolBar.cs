/*
 * Builds the viewer's non-floatable toolbar from several sub-toolbars filled with widgets made
 * from the viewer's ActionPool, and keeps their state in step with the current ReportView. The
 * constructor captures the viewer's current view and then builds the widgets, and BuildToolBars
 * ends by calling LayoutToolBars to place them. ReportViewChanged moves property-change listeners
 * from the old view to the new one and refreshes everything. propertyChange defers each event
 * through SwingUtilities.invokeLater. SetButtonsVisible and IsButtonsVisible address parts by
 * integer index, and LayoutToolBars reads the resulting visibility flags to decide which parts it
 * adds.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using com.solrivik.viewer.widgets;

namespace com.solrivik.viewer
{
	[Serializable]
	[Implements(new string[] { "com.solrivik.viewer.ToolBar", "java.beans.PropertyChangeListener" })]
	[SourceFile("SourceFile")]
	public class SwingToolBar : javax.swing.JToolBar, ReportViewChangeListener, java.beans.PropertyChangeListener, java.util.EventListener, ToolBar
	{
		// The view whose state the widgets mirror. It may be null, and it is replaced only in
		// ReportViewChanged.
		private ReportView reportView;

		// Every method that needs the ActionPool casts this to SwingReportViewer, so the viewer
		// passed in must be of that type.
		private ReportViewer reportViewer;

		private PageNavigatorPanel pageNavigator;

		private ZoomComboBox zoomBox;

		private javax.swing.JToolBar zoomToolBar;

		private javax.swing.JToolBar viewToolBar;

		private javax.swing.JToolBar navigationToolBar;

		private javax.swing.JToolBar generalToolBar;

		private javax.swing.JToolBar reportToolBar;

		private javax.swing.JToolBar secondReportToolBar;

		private javax.swing.JButton printButton;

		private javax.swing.JButton secondReportButton;

		private javax.swing.JButton firstReportButton;

		private javax.swing.JToggleButton firstViewModeButton;

		private javax.swing.JToggleButton secondViewModeButton;

		private javax.swing.JToggleButton thirdViewModeButton;

		private javax.swing.JToggleButton fourthViewModeButton;

		private javax.swing.JButton thirdReportButton;

		// Grouped widget built from the mouse-mode actions. Its shown action follows the view's
		// MouseActionMode in ReportViewChanged.
		private ActionButtonGroup mouseModeGroup;

		// Grouped widget over actions 14, 18 and 19. Indices 10 and 11 of SetButtonsVisible hide
		// entries inside it through a "HIDE" value on the action.
		private ActionButtonGroup outputGroup;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void InitializeTypeData()
		{
		}

		[LineNumberTable(new byte[]
		{
			43, 104, 103, 103, 145, 103, 108, 140,
			107, 112, 108, 102
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SwingToolBar(ReportViewer rv)
		{
			// No RefreshAll runs here, so the page navigator and the zoom box stay disabled until
			// ReportViewChanged or a dispatched property change refreshes them.
			base.setFloatable(false);
			this.reportViewer = rv;
			this.reportView = this.reportViewer.CurrentReportView;
			// Registration comes before BuildToolBars, so a view change fired during construction
			// would reach the toolbar while its widgets are still null.
			rv.AddReportViewChangeListener(this);
			this.pageNavigator = new PageNavigatorPanel(rv);
			this.pageNavigator.setEnabled(false);
			this.zoomBox = new ZoomComboBox();
			this.zoomBox.setName("Vcobo_Zoombox");
			this.zoomBox.setEnabled(false);
			this.BuildToolBars();
		}

		// Static accessors give other types in the assembly access to the private view and the
		// private update methods.
		[LineNumberTable(24)]
		internal static ReportView GetReportView(SwingToolBar toolBar)
		{
			return toolBar.reportView;
		}

		[LineNumberTable(24)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void RefreshPageNavigator(SwingToolBar toolBar)
		{
			toolBar.UpdatePageNavigatorState();
		}

		[LineNumberTable(24)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SelectViewMode(SwingToolBar toolBar)
		{
			toolBar.UpdateViewModeSelection();
		}

		[LineNumberTable(24)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void UpdateZoomBox(SwingToolBar toolBar)
		{
			toolBar.UpdateZoomBoxState();
		}

		[LineNumberTable(new byte[]
		{
			62, 113, 203, 107, 144, 107, 144, 107,
			144, 107, 144, 107, 144, 107, 240, 69,
			104, 115, 172, 102, 111, 111, 111, 116,
			172, 104, 107, 61, 166, 114, 167, 115,
			109, 114, 140, 115, 109, 146, 115, 109,
			146, 115, 109, 178, 120, 114, 184, 115,
			115, 112, 179, 147, 102
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void BuildToolBars()
		{
			// Cast requires a SwingReportViewer and otherwise throws ClassCastException.
			ActionPool actionPool = ((SwingReportViewer)this.reportViewer).GetActionPool();
			base.setLayout(new WrappingLayout());
			this.generalToolBar = ViewerWidgets.CreateToolBar();
			this.generalToolBar.setName("Vtoba_general");
			this.navigationToolBar = ViewerWidgets.CreateToolBar();
			this.navigationToolBar.setName("Vtoba_navigation");
			this.viewToolBar = ViewerWidgets.CreateToolBar();
			this.viewToolBar.setName("Vtoba_view");
			this.zoomToolBar = ViewerWidgets.CreateToolBar();
			this.zoomToolBar.setName("Vtoba_zoom");
			this.reportToolBar = ViewerWidgets.CreateToolBar();
			this.reportToolBar.setName("Vtoba_report");
			this.secondReportToolBar = ViewerWidgets.CreateToolBar();
			this.secondReportToolBar.setName("Vtoba_report2");
			// Every action of type 0 goes into the mouse-mode group, with action 0 as its initial
			// button.
			java.util.ArrayList actions = actionPool.GetActionsOfType(0);
			this.mouseModeGroup = ViewerWidgets.CreateActionWidget(actions, actionPool.GetViewerAction(0));
			this.mouseModeGroup.SetUseSmallIcons(true);
			// The output group is built from an explicit list rather than a type query, and action
			// 14 is its initial button.
			java.util.ArrayList outputActions = new java.util.ArrayList();
			outputActions.add(actionPool.GetViewerAction(14));
			outputActions.add(actionPool.GetViewerAction(18));
			outputActions.add(actionPool.GetViewerAction(19));
			this.outputGroup = ViewerWidgets.CreateActionWidget(outputActions, actionPool.GetViewerAction(14));
			this.outputGroup.SetUseSmallIcons(true);
			// Each action of type 1 becomes a plain button in the navigation bar, and the page
			// navigator is appended after them.
			actions = actionPool.GetActionsOfType(1);
			for (int i = 0; i < actions.size(); i++)
			{
				this.navigationToolBar.add(ViewerWidgets.CreateButton((javax.swing.Action)actions.get(i)));
			}
			this.navigationToolBar.add(this.pageNavigator);
			// The ButtonGroup keeps the four view-mode toggles mutually exclusive. The first one
			// starts selected, and UpdateViewModeSelection later moves the selection to match the
			// view.
			javax.swing.ButtonGroup buttonGroup = new javax.swing.ButtonGroup();
			this.firstViewModeButton = ViewerWidgets.CreateToggleButton(actionPool.GetViewerAction(9));
			buttonGroup.add(this.firstViewModeButton);
			this.viewToolBar.add(this.firstViewModeButton);
			this.firstViewModeButton.setSelected(true);
			this.secondViewModeButton = ViewerWidgets.CreateToggleButton(actionPool.GetViewerAction(10));
			buttonGroup.add(this.secondViewModeButton);
			this.viewToolBar.add(this.secondViewModeButton);
			this.thirdViewModeButton = ViewerWidgets.CreateToggleButton(actionPool.GetViewerAction(11));
			buttonGroup.add(this.thirdViewModeButton);
			this.viewToolBar.add(this.thirdViewModeButton);
			this.fourthViewModeButton = ViewerWidgets.CreateToggleButton(actionPool.GetViewerAction(12));
			buttonGroup.add(this.fourthViewModeButton);
			this.viewToolBar.add(this.fourthViewModeButton);
			// The zoom bar holds the button for action 8, then the combo box, then the button for
			// action 7.
			this.zoomToolBar.add(ViewerWidgets.CreateButton(actionPool.GetViewerAction(8)));
			this.zoomToolBar.add(this.zoomBox);
			this.zoomToolBar.add(ViewerWidgets.CreateButton(actionPool.GetViewerAction(7)));
			// These report and print buttons are created but not placed here; LayoutToolBars adds
			// each of them only if it is visible.
			this.firstReportButton = ViewerWidgets.CreateButton(actionPool.GetViewerAction(16));
			this.printButton = ViewerWidgets.CreateButton(actionPool.GetViewerAction(13));
			this.printButton.setName("Vbtn_print");
			this.secondReportButton = ViewerWidgets.CreateButton(actionPool.GetViewerAction(15));
			this.thirdReportButton = ViewerWidgets.CreateButton(actionPool.GetViewerAction(17));
			this.LayoutToolBars();
		}

		[LineNumberTable(new byte[]
		{
			160, 83, 134, 107, 109, 178, 109, 178,
			107, 146, 139, 109, 178, 109, 178, 109,
			242, 69, 109, 173, 109, 173, 109, 173,
			109, 173, 109, 173, 109, 173
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void LayoutToolBars()
		{
			// Everything is removed and added again, so the method can be re-run after visibility
			// changes and the order stays fixed: second report bar, general, navigation, view,
			// zoom, report.
			this.removeAll();
			// Only the second report bar, the general bar and the report bar are rebuilt. The
			// navigation, view and zoom bars keep the contents set in BuildToolBars.
			this.secondReportToolBar.removeAll();
			if (this.outputGroup.isVisible())
			{
				this.secondReportToolBar.add(this.outputGroup);
			}
			if (this.printButton.isVisible())
			{
				this.secondReportToolBar.add(this.printButton);
			}
			this.generalToolBar.removeAll();
			this.generalToolBar.add(this.mouseModeGroup);
			this.reportToolBar.removeAll();
			if (this.firstReportButton.isVisible())
			{
				this.reportToolBar.add(this.firstReportButton);
			}
			if (this.secondReportButton.isVisible())
			{
				this.reportToolBar.add(this.secondReportButton);
			}
			if (this.thirdReportButton.isVisible())
			{
				this.reportToolBar.add(this.thirdReportButton);
			}
			// A sub-bar is skipped when its own flag is off. A visible second report bar is still
			// added even if neither of its buttons was added to it.
			if (this.secondReportToolBar.isVisible())
			{
				this.add(this.secondReportToolBar);
			}
			if (this.generalToolBar.isVisible())
			{
				this.add(this.generalToolBar);
			}
			if (this.navigationToolBar.isVisible())
			{
				this.add(this.navigationToolBar);
			}
			if (this.viewToolBar.isVisible())
			{
				this.add(this.viewToolBar);
			}
			if (this.zoomToolBar.isVisible())
			{
				this.add(this.zoomToolBar);
			}
			if (this.reportToolBar.isVisible())
			{
				this.add(this.reportToolBar);
			}
		}

		[LineNumberTable(new byte[]
		{
			161, 57, 102, 102, 104, 134
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void RefreshAll()
		{
			// UpdateViewModeSelection dereferences reportView without a check, so it needs this
			// null guard; the other two updates handle a null view themselves.
			this.UpdatePageNavigatorState();
			this.UpdateZoomBoxState();
			if (this.reportView != null)
			{
				this.UpdateViewModeSelection();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			161, 68, 103, 113, 108, 102, 103, 98,
			136, 187, 2, 98, 167, 141, 145
		})]
		private void UpdatePageNavigatorState()
		{
			ReportView view = this.reportView;
			int enabled;
			// The navigator is enabled only for a non-null view whose current page is above 0. For
			// example, current page 0 gives disabled and page 3 gives enabled.
			if (view == null || view.GetCurrentPage() <= 0)
			{
				enabled = 0;
			}
			else
			{
				enabled = 1;
			}
			this.pageNavigator.setEnabled(enabled != 0);
			// With a null view the navigator is only disabled, and it keeps whatever page numbers
			// it showed before.
			if (view != null)
			{
				int totalPages = view.GetTotalPages();
				int limitExceeded = 0;
				// When the total is int.MaxValue the limit query is skipped and limitExceeded
				// stays 0, that is, false.
				if (totalPages != int.MaxValue)
				{
					try
					{
						limitExceeded = (view.IsPageLimitExceeded() ? 1 : 0);
					}
					catch (ViewerException ex)
					{
						// A ViewerException from the limit query is printed and the limit is then
						// treated as not exceeded.
						ViewerUtils.PrintStackTrace(ex);
					}
				}
				this.pageNavigator.SetTotalPages(totalPages, limitExceeded != 0);
				this.pageNavigator.SetCurrentPage(view.GetCurrentPage());
			}
		}

		[LineNumberTable(new byte[]
		{
			161, 91, 155, 113, 140
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void UpdateZoomBoxState()
		{
			int enabled;
			// The zoom box is enabled only for a non-null view whose loading status is not 1.
			if (this.reportView != null && this.reportView.GetLoadingStatus() != 1)
			{
				enabled = 1;
			}
			else
			{
				enabled = 0;
			}
			// The zoom factor is synced before the enabled state is set, and this call is made
			// even when reportView is null.
			this.zoomBox.SyncZoomFactor(this.reportView);
			this.zoomBox.setEnabled(enabled != 0);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			161, 103, 191, 24, 109, 206, 109, 206,
			109, 206, 109, 204
		})]
		private void UpdateViewModeSelection()
		{
			// The view modes map to the buttons as 1 to first, 2 to third, 4 to second and 8 to
			// fourth, so 2 and 4 are crossed. Any other value leaves the selection as it is.
			// Calling setSelected only when a button is not already selected avoids redundant
			// selection events, and the ButtonGroup clears the button that was selected before.
			switch (this.reportView.ViewMode)
			{
			case 1:
				if (!this.firstViewModeButton.isSelected())
				{
					this.firstViewModeButton.setSelected(true);
				}
				break;
			case 2:
				if (!this.thirdViewModeButton.isSelected())
				{
					this.thirdViewModeButton.setSelected(true);
				}
				break;
			case 4:
				if (!this.secondViewModeButton.isSelected())
				{
					this.secondViewModeButton.setSelected(true);
				}
				break;
			case 8:
				if (!this.fourthViewModeButton.isSelected())
				{
					this.fourthViewModeButton.setSelected(true);
				}
				break;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			34, 102
		})]
		private SwingToolBar()
		{
		}

		// Satisfies ToolBar by returning the toolbar itself as the component to embed.
		public virtual java.awt.Component GetComponent()
		{
			return this;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 76, 131, 113, 159, 28, 108, 165,
			108, 165, 108, 165, 108, 165, 108, 108,
			165, 108, 165, 108, 165, 108, 165, 108,
			165, 126, 107, 162, 126, 107, 162, 140
		})]
		public virtual void SetButtonsVisible(int i, bool b)
		{
			ActionPool actionPool = ((SwingReportViewer)this.reportViewer).GetActionPool();
			// Each index sets one visibility flag, and unknown indices are ignored. Index 4 hides
			// or shows both report bars together. The container is not re-laid out here, so a
			// change in what gets added takes effect on the next LayoutToolBars call.
			switch (i)
			{
			case 0:
				this.generalToolBar.setVisible(b);
				break;
			case 1:
				this.navigationToolBar.setVisible(b);
				break;
			case 2:
				this.viewToolBar.setVisible(b);
				break;
			case 3:
				this.zoomToolBar.setVisible(b);
				break;
			case 4:
				this.reportToolBar.setVisible(b);
				this.secondReportToolBar.setVisible(b);
				break;
			case 5:
				this.printButton.setVisible(b);
				break;
			case 6:
				this.firstReportButton.setVisible(b);
				break;
			case 7:
				this.outputGroup.setVisible(b);
				break;
			case 8:
				this.secondReportButton.setVisible(b);
				break;
			case 9:
				this.thirdReportButton.setVisible(b);
				break;
			case 10:
				// For indices 10 and 11 the action's "HIDE" value is set to the inverse of b. For
				// example, b false stores TRUE. The popup of the output group is then rebuilt so
				// that it picks up the change.
				actionPool.GetViewerAction(18).putValue("HIDE", java.lang.Boolean.valueOf(!b));
				this.outputGroup.RebuildPopupMenu();
				break;
			case 11:
				actionPool.GetViewerAction(19).putValue("HIDE", java.lang.Boolean.valueOf(!b));
				this.outputGroup.RebuildPopupMenu();
				break;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			160, 211, 113, 191, 28, 174, 174, 174,
			174, 174, 174, 174, 174, 174, 120, 99,
			130, 173, 120, 99, 130, 173, 142
		})]
		public virtual bool IsButtonsVisible(int i)
		{
			ActionPool actionPool = ((SwingReportViewer)this.reportViewer).GetActionPool();
			// Mirrors SetButtonsVisible index for index, except that index 4 reports only the
			// first report bar. Unknown indices return false.
			switch (i)
			{
			case 0:
				return this.generalToolBar.isVisible();
			case 1:
				return this.navigationToolBar.isVisible();
			case 2:
				return this.viewToolBar.isVisible();
			case 3:
				return this.zoomToolBar.isVisible();
			case 4:
				return this.reportToolBar.isVisible();
			case 5:
				return this.printButton.isVisible();
			case 6:
				return this.firstReportButton.isVisible();
			case 7:
				return this.outputGroup.isVisible();
			case 8:
				return this.secondReportButton.isVisible();
			case 9:
				return this.thirdReportButton.isVisible();
			case 10:
			{
				java.lang.Boolean hidden = (java.lang.Boolean)actionPool.GetViewerAction(18).getValue("HIDE");
				// A missing "HIDE" value counts as visible, so an action never hidden reports
				// true.
				return hidden == null || !hidden.booleanValue();
			}
			case 11:
			{
				java.lang.Boolean hidden = (java.lang.Boolean)actionPool.GetViewerAction(19).getValue("HIDE");
				return hidden == null || !hidden.booleanValue();
			}
			default:
				break;
			}
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			161, 12, 145, 104, 118, 123, 113, 182,
			103, 107, 118, 103, 108, 113, 150, 166,
			108, 98, 150, 104, 130, 104, 162, 200,
			172, 102
		})]
		public virtual void ReportViewChanged(ReportView rv)
		{
			// The cast requires a SwingReportViewer, the same as in BuildToolBars.
			ActionPool actionPool = ((SwingReportViewer)this.reportViewer).GetActionPool();
			// Listeners come off the old view and its viewer core before the field is replaced, so
			// the old view stops updating this toolbar and its zoom box. Both this toolbar and the
			// zoom box are registered on both sources, and removal mirrors that.
			if (this.reportView != null)
			{
				((SwingReportView)this.reportView).GetViewerCore().removePropertyChangeListener(this);
				((SwingReportView)this.reportView).GetViewerCore().removePropertyChangeListener(this.zoomBox);
				((SwingReportView)this.reportView).removePropertyChangeListener(this);
				((SwingReportView)this.reportView).removePropertyChangeListener(this.zoomBox);
			}
			this.reportView = rv;
			if (this.reportView != null)
			{
				// The viewer core must be a DocumentView here, or the cast throws.
				DocumentView documentView = (DocumentView)((SwingReportView)this.reportView).GetViewerCore();
				documentView.addPropertyChangeListener(this);
				documentView.addPropertyChangeListener(this.zoomBox);
				((SwingReportView)this.reportView).addPropertyChangeListener(this);
				((SwingReportView)this.reportView).addPropertyChangeListener(this.zoomBox);
				this.UpdateViewModeSelection();
				ViewerAction viewerAction;
				// MouseActionMode 2 selects action 1, mode 3 selects action 2, and any other mode
				// falls back to action 0.
				switch (this.reportView.MouseActionMode)
				{
				case 2:
					viewerAction = actionPool.GetViewerAction(1);
					break;
				case 3:
					viewerAction = actionPool.GetViewerAction(2);
					break;
				default:
					viewerAction = actionPool.GetViewerAction(0);
					break;
				}
				this.mouseModeGroup.SetButtonAction(viewerAction);
			}
			// The refresh runs even when the new view is null, which disables the page navigator
			// and the zoom box.
			this.RefreshAll();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			161, 134, 98, 236, 83
		})]
		public virtual void propertyChange(java.beans.PropertyChangeEvent pce)
		{
			// The event is not handled on the firing thread. It is wrapped and queued on the AWT
			// event dispatch thread, so handling happens later and in posting order.
			javax.swing.SwingUtilities.invokeLater(new PropertyChangeDispatcher(this, pce));
		}

		// Explicit ToolBar members forward to the component's own visibility methods.
		[HideFromJava]
		bool ToolBar.isVisible()
		{
			return this.isVisible();
		}

		[HideFromJava]
		void ToolBar.setVisible(bool value)
		{
			this.setVisible(value);
		}

		// Deserialization constructor that only passes the serialization data on to the base
		// class.
		[HideFromJava]
		protected SwingToolBar(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}
	}
}
