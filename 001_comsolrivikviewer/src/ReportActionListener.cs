using java.awt.@event;
using java.lang;
using java.util;

namespace com.solrivik.viewer
{
	internal sealed class ReportActionListener : Object, EventListener, ActionListener
	{
		private DocumentView view;

		internal ReportActionListener(DocumentView view)
		{
			this.view = view;
		}

		/// <summary>
		/// Work is deferred: a KeepAliveTask is queued rather than updating the view directly in
		/// the event handler.
		/// </summary>
		public void actionPerformed(ActionEvent e)
		{
			DocumentView.GetReportLoaderOf(view).Enqueue((Runnable)new KeepAliveTask(this));
		}

		/// <summary>
		/// Lets KeepAliveTask reach the view held by this listener.
		/// </summary>
		internal static DocumentView GetViewer(ReportActionListener listener)
		{
			return listener.view;
		}
	}
}
