/*
 * Runnable that, when run, moves the given report view's split pane divider to a fixed position.
 */
namespace com.solrivik.viewer
{
	internal sealed class DividerResetter : global::java.lang.Object, global::java.lang.Runnable
	{
		private readonly global::com.solrivik.viewer.SwingReportView reportView;

		internal DividerResetter(global::com.solrivik.viewer.SwingReportView view)
		{
			reportView = view;
		}

		public void run()
		{
			// The int overload of setDividerLocation sets an absolute pixel position.
			global::com.solrivik.viewer.SwingReportView.AccessSplitPane(reportView).setDividerLocation(10);
		}
	}
}
