/*
 * Runnable that, when run, makes the navigation view of the report view it was constructed with
 * visible.
 */
namespace com.solrivik.viewer
{
	internal sealed class NavigationShower : global::java.lang.Object, global::java.lang.Runnable
	{
		private readonly global::com.solrivik.viewer.SwingReportView reportView;

		internal NavigationShower(global::com.solrivik.viewer.SwingReportView view)
		{
			reportView = view;
		}

		public void run()
		{
			reportView.GetNavigationView().setVisible(true);
		}
	}
}
