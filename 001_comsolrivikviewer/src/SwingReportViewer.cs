namespace com.solrivik.viewer
{
	internal sealed class ReportTabChangeListener : global::java.lang.Object, global::java.util.EventListener, global::javax.swing.@event.ChangeListener
	{
		private global::com.solrivik.viewer.SwingReportViewer kJ;

		internal ReportTabChangeListener(global::com.solrivik.viewer.SwingReportViewer hk)
		{
			kJ = hk;
		}

		public void stateChanged(global::javax.swing.@event.ChangeEvent hk)
		{
			global::javax.swing.JTabbedPane hl;
			int hm;
			hl = (global::javax.swing.JTabbedPane) hk.getSource();
			hm = hl.getSelectedIndex();
			// getSelectedIndex returns -1 when no tab is selected, for example after the last tab
			// is removed; returning here keeps getComponent from being called with -1.
			if (hm == -1) {
				return;
			}
			// The cast assumes every tab component in this pane is a SwingReportView.
			kJ.CurrentReportView = (global::com.solrivik.viewer.SwingReportView) hl.getComponent(hm);
			kJ.repaint();
		}
	}

	internal sealed class IconPreloader : global::java.lang.Object, global::java.lang.Runnable
	{
		internal IconPreloader(global::com.solrivik.viewer.SwingReportViewer hk)
		{
			kJ = hk;
			kK = new string[] {
			"notfound.gif", 
			"rootnode.gif", 
			"groupnode_magnifier.gif", 
			"groupnodeexp.gif", 
			"groupnode.gif"};
		}

		public void run()
		{
			// Each call loads one icon and queues itself again with invokeLater until all five are
			// loaded, so other queued UI events can run between loads instead of waiting for the
			// whole set.
			string hr = kK[count];
			count++;
			global::com.solrivik.viewer.ViewerUtils.GetImageIcon(hr);
			if (count < kK.Length) {
				global::javax.swing.SwingUtilities.invokeLater((global::java.lang.Runnable) this);
			}
		}

		private int count;

		private global::com.solrivik.viewer.SwingReportViewer kJ;

		private string[] kK;
	}

	[global::System.Serializable]
	internal sealed class RefreshReportAction : global::javax.swing.AbstractAction
	{
		private global::com.solrivik.viewer.SwingReportViewer kJ;

		internal RefreshReportAction(global::com.solrivik.viewer.SwingReportViewer hk)
		{
			kJ = hk;
		}

		public override void actionPerformed(global::java.awt.@event.ActionEvent hk)
		{
			global::com.solrivik.viewer.SwingReportViewer.SelectNext(kJ);
		}

		[global::IKVM.Attributes.HideFromJava]
		protected RefreshReportAction(global::System.Runtime.Serialization.SerializationInfo y, global::System.Runtime.Serialization.StreamingContext z) : base(y, z)
		{
		}
	}

	[global::System.Serializable]
	internal sealed class ReloadReportAction : global::javax.swing.AbstractAction
	{
		private global::com.solrivik.viewer.SwingReportViewer kJ;

		internal ReloadReportAction(global::com.solrivik.viewer.SwingReportViewer hk)
		{
			kJ = hk;
		}

		public override void actionPerformed(global::java.awt.@event.ActionEvent hk)
		{
			global::com.solrivik.viewer.SwingReportViewer.SelectPrevious(kJ);
		}

		[global::IKVM.Attributes.HideFromJava]
		protected ReloadReportAction(global::System.Runtime.Serialization.SerializationInfo y, global::System.Runtime.Serialization.StreamingContext z) : base(y, z)
		{
		}
	}

	[global::System.Serializable]
	internal sealed class ToggleGroupingAction : global::javax.swing.AbstractAction
	{
		private global::com.solrivik.viewer.SwingReportViewer kJ;

		internal ToggleGroupingAction(global::com.solrivik.viewer.SwingReportViewer hk)
		{
			kJ = hk;
		}

		public override void actionPerformed(global::java.awt.@event.ActionEvent hk)
		{
			int hl;
			// The viewer's flag is flipped first, and the loop then pushes the new value to the
			// status bar of every open report, so all reports end up with the same setting.
			global::com.solrivik.viewer.SwingReportViewer.SetStatusBarVisibleFlag(kJ, !global::com.solrivik.viewer.SwingReportViewer.GetStatusBarVisibleFlag(kJ));
			hl = 0;
			while (true)
			{
				// The entry count is read again on every pass rather than cached.
				if (hl >= global::com.solrivik.viewer.SwingReportViewer.GetReportViewEntries(kJ).size()) {
					break;
				}
				global::com.solrivik.viewer.SwingReportViewer.ReportViewEntry.GetReportView2((global::com.solrivik.viewer.SwingReportViewer.ReportViewEntry) global::com.solrivik.viewer.SwingReportViewer.GetReportViewEntries(kJ).get(hl)).SetStatusBarVisible(global::com.solrivik.viewer.SwingReportViewer.GetStatusBarVisibleFlag(kJ));
				hl++;
			}
		}

		[global::IKVM.Attributes.HideFromJava]
		protected ToggleGroupingAction(global::System.Runtime.Serialization.SerializationInfo y, global::System.Runtime.Serialization.StreamingContext z) : base(y, z)
		{
		}
	}

	[global::System.Serializable]
	internal sealed class CloseCurrentReportAction : global::javax.swing.AbstractAction
	{
		private global::com.solrivik.viewer.SwingReportViewer kJ;

		internal CloseCurrentReportAction(global::com.solrivik.viewer.SwingReportViewer hk)
		{
			kJ = hk;
		}

		public override void actionPerformed(global::java.awt.@event.ActionEvent hk)
		{
			// Index 0 is excluded, so the first tab is never closed by this action; -1, when the
			// current view is not in the pane, is excluded too.
			if ((object) global::com.solrivik.viewer.SwingReportViewer.GetTabbedPane(kJ) != null && global::com.solrivik.viewer.SwingReportViewer.GetTabbedPane(kJ).indexOfComponent((global::java.awt.Component) global::com.solrivik.viewer.SwingReportViewer.GetCurrentSwingView(kJ)) > 0) {
				kJ.CloseReportView((global::com.solrivik.viewer.ReportView) global::com.solrivik.viewer.SwingReportViewer.GetCurrentSwingView(kJ));
			}
		}

		[global::IKVM.Attributes.HideFromJava]
		protected CloseCurrentReportAction(global::System.Runtime.Serialization.SerializationInfo y, global::System.Runtime.Serialization.StreamingContext z) : base(y, z)
		{
		}
	}
}
