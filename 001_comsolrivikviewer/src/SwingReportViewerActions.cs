/*
 * Links Swing events to the SwingReportViewer that each object gets in its constructor. A tab
 * change makes the selected tab's component the viewer's current report view. The actions select
 * the next or previous view, switch the status bars of all open reports on or off together, or
 * close the current report. IconPreloader loads a fixed list of icons one at a time by queuing
 * itself again on the event thread. The viewer's state is read and changed only through static
 * helpers of SwingReportViewer and a few of its instance members.
 */
namespace com.solrivik.viewer
{
	internal sealed class ReportTabChangeListener : global::java.lang.Object, global::java.util.EventListener, global::javax.swing.@event.ChangeListener
	{
		private global::com.solrivik.viewer.SwingReportViewer viewer;

		internal ReportTabChangeListener(global::com.solrivik.viewer.SwingReportViewer viewer)
		{
			this.viewer = viewer;
		}

		public void stateChanged(global::javax.swing.@event.ChangeEvent e)
		{
			global::javax.swing.JTabbedPane tabs;
			int index;
			tabs = (global::javax.swing.JTabbedPane) e.getSource();
			index = tabs.getSelectedIndex();
			// getSelectedIndex gives -1 when no tab is selected, for example once the last tab is
			// gone, and the current view is then left unchanged.
			if (index == -1) {
				return;
			}
			// The cast requires the component at the selected index to be a SwingReportView; the
			// repaint then redraws the viewer around the newly chosen view.
			viewer.CurrentReportView = (global::com.solrivik.viewer.SwingReportView) tabs.getComponent(index);
			viewer.repaint();
		}
	}

	internal sealed class IconPreloader : global::java.lang.Object, global::java.lang.Runnable
	{
		internal IconPreloader(global::com.solrivik.viewer.SwingReportViewer viewer)
		{
			this.viewer = viewer;
			iconNames = new string[] {
			"notfound.gif", 
			"rootnode.gif", 
			"groupnode_magnifier.gif", 
			"groupnodeexp.gif", 
			"groupnode.gif"};
		}

		/// <summary>
		/// Each call loads only the icon at count and, while icons remain, queues itself again with
		/// invokeLater. The five loads therefore fall on separate event-thread turns, so other
		/// queued events can run in between.
		/// </summary>
		public void run()
		{
			string iconName = iconNames[count];
			count++;
			// The returned icon is not kept here.
			global::com.solrivik.viewer.ViewerUtils.GetImageIcon(iconName);
			if (count < iconNames.Length) {
				global::javax.swing.SwingUtilities.invokeLater((global::java.lang.Runnable) this);
			}
		}

		/// <summary>
		/// Index of the next icon to load; it rises from 0 to the array length and is never reset.
		/// </summary>
		private int count;

		private global::com.solrivik.viewer.SwingReportViewer viewer;

		private string[] iconNames;
	}

	[global::System.Serializable]
	internal sealed class NextReportViewAction : global::javax.swing.AbstractAction
	{
		private global::com.solrivik.viewer.SwingReportViewer viewer;

		internal NextReportViewAction(global::com.solrivik.viewer.SwingReportViewer viewer)
		{
			this.viewer = viewer;
		}

		public override void actionPerformed(global::java.awt.@event.ActionEvent e)
		{
			global::com.solrivik.viewer.SwingReportViewer.SelectNext(viewer);
		}

		/// <summary>
		/// Hidden from Java code. It exists for .NET serialization of this [Serializable] action
		/// and only hands the data to AbstractAction.
		/// </summary>
		[global::IKVM.Attributes.HideFromJava]
		protected NextReportViewAction(global::System.Runtime.Serialization.SerializationInfo y, global::System.Runtime.Serialization.StreamingContext z) : base(y, z)
		{
		}
	}

	[global::System.Serializable]
	internal sealed class PreviousReportViewAction : global::javax.swing.AbstractAction
	{
		private global::com.solrivik.viewer.SwingReportViewer viewer;

		internal PreviousReportViewAction(global::com.solrivik.viewer.SwingReportViewer viewer)
		{
			this.viewer = viewer;
		}

		public override void actionPerformed(global::java.awt.@event.ActionEvent e)
		{
			global::com.solrivik.viewer.SwingReportViewer.SelectPrevious(viewer);
		}

		[global::IKVM.Attributes.HideFromJava]
		protected PreviousReportViewAction(global::System.Runtime.Serialization.SerializationInfo y, global::System.Runtime.Serialization.StreamingContext z) : base(y, z)
		{
		}
	}

	[global::System.Serializable]
	internal sealed class ToggleStatusBarAction : global::javax.swing.AbstractAction
	{
		private global::com.solrivik.viewer.SwingReportViewer viewer;

		internal ToggleStatusBarAction(global::com.solrivik.viewer.SwingReportViewer viewer)
		{
			this.viewer = viewer;
		}

		public override void actionPerformed(global::java.awt.@event.ActionEvent e)
		{
			int index;
			// The viewer's flag is flipped first, and the loop then pushes the new value to the
			// status bar of every open report, so all reports end up with the same setting.
			global::com.solrivik.viewer.SwingReportViewer.SetStatusBarVisibleFlag(viewer, !global::com.solrivik.viewer.SwingReportViewer.GetStatusBarVisibleFlag(viewer));
			index = 0;
			while (true)
			{
				if (index >= global::com.solrivik.viewer.SwingReportViewer.GetReportViewEntries(viewer).size()) {
					break;
				}
				// Every entry's view receives the flag as read back from the viewer after the
				// flip.
				global::com.solrivik.viewer.SwingReportViewer.ReportViewEntry.GetReportView2((global::com.solrivik.viewer.SwingReportViewer.ReportViewEntry) global::com.solrivik.viewer.SwingReportViewer.GetReportViewEntries(viewer).get(index)).SetStatusBarVisible(global::com.solrivik.viewer.SwingReportViewer.GetStatusBarVisibleFlag(viewer));
				index++;
			}
		}

		[global::IKVM.Attributes.HideFromJava]
		protected ToggleStatusBarAction(global::System.Runtime.Serialization.SerializationInfo y, global::System.Runtime.Serialization.StreamingContext z) : base(y, z)
		{
		}
	}

	[global::System.Serializable]
	internal sealed class CloseCurrentReportAction : global::javax.swing.AbstractAction
	{
		private global::com.solrivik.viewer.SwingReportViewer viewer;

		internal CloseCurrentReportAction(global::com.solrivik.viewer.SwingReportViewer viewer)
		{
			this.viewer = viewer;
		}

		public override void actionPerformed(global::java.awt.@event.ActionEvent e)
		{
			// The close happens only when the tabbed pane exists and the current view sits at an
			// index above 0. A null pane, a view not in the pane (-1), or the first tab (0) do
			// nothing. With three tabs and the current view at index 2, that view is closed; at
			// index 0, nothing is closed.
			if ((object) global::com.solrivik.viewer.SwingReportViewer.GetTabbedPane(viewer) != null && global::com.solrivik.viewer.SwingReportViewer.GetTabbedPane(viewer).indexOfComponent((global::java.awt.Component) global::com.solrivik.viewer.SwingReportViewer.GetCurrentSwingView(viewer)) > 0) {
				viewer.CloseReportView((global::com.solrivik.viewer.ReportView) global::com.solrivik.viewer.SwingReportViewer.GetCurrentSwingView(viewer));
			}
		}

		[global::IKVM.Attributes.HideFromJava]
		protected CloseCurrentReportAction(global::System.Runtime.Serialization.SerializationInfo y, global::System.Runtime.Serialization.StreamingContext z) : base(y, z)
		{
		}
	}
}
