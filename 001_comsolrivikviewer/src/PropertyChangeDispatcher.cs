namespace com.solrivik.viewer
{
	/// <summary>
	/// Handles one property change of the current report view for SwingToolBar on the event
	/// thread: page and loading changes update the page navigator, loading and zoom changes the
	/// zoom box, and view mode changes the view mode toggles.
	/// </summary>
	internal sealed class PropertyChangeDispatcher : java.lang.Object, java.lang.Runnable
	{
		private readonly SwingToolBar toolBar;

		private readonly java.beans.PropertyChangeEvent evt;

		internal PropertyChangeDispatcher(SwingToolBar toolBar, java.beans.PropertyChangeEvent evt)
		{
			this.toolBar = toolBar;
			this.evt = evt;
		}

		public void run()
		{
			string name = evt.getPropertyName();
			if ("CurrentPage".Equals(name) || "TotalPageCount".Equals(name))
			{
				SwingToolBar.RefreshPageNavigator(toolBar);
			}
			else if ("LoadingStatus".Equals(name))
			{
				SwingToolBar.RefreshPageNavigator(toolBar);
				SwingToolBar.UpdateZoomBox(toolBar);
			}
			else if ("ZoomFactor".Equals(name))
			{
				SwingToolBar.UpdateZoomBox(toolBar);
			}
			else if ("ViewMode".Equals(name))
			{
				// The view may have been closed between the event and this run.
				if (SwingToolBar.GetReportView(toolBar) != null)
				{
					SwingToolBar.SelectViewMode(toolBar);
				}
			}
		}
	}
}
