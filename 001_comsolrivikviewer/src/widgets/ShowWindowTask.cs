using java.awt;

namespace com.solrivik.viewer.widgets
{
	/// <summary>
	/// Runs on the event thread once the modal date popup of a DateField has closed: the window
	/// that holds the field comes back to the front and the field gets the focus again.
	/// </summary>
	internal sealed class ShowWindowTask : java.lang.Object, java.lang.Runnable
	{
		private readonly DateField.DateFieldMouseHandler handler;

		private readonly DateWindow dateWindow;

		internal ShowWindowTask(DateField.DateFieldMouseHandler handler, DateWindow dateWindow)
		{
			this.handler = handler;
			this.dateWindow = dateWindow;
		}

		public void run()
		{
			// A popup that is still open keeps the focus.
			if (((Component)dateWindow).isVisible())
			{
				return;
			}
			Window owner = ((Window)dateWindow).getOwner();
			if (owner != null)
			{
				owner.toFront();
			}
			((javax.swing.JComponent)DateField.DateFieldMouseHandler.GetOwner(handler)).requestFocusInWindow();
		}
	}
}
