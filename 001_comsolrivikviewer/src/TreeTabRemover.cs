/*
 * Runnable that removes the group tree tab from the report view's navigation view and hides that
 * view once no tabs remain.
 */
namespace com.solrivik.viewer
{
	internal sealed class TreeTabRemover : global::java.lang.Object, global::java.lang.Runnable
	{
		private readonly global::com.solrivik.viewer.SwingReportView reportView;

		internal TreeTabRemover(global::com.solrivik.viewer.SwingReportView view)
		{
			reportView = view;
		}

		public void run()
		{
			int tabIndex = reportView.GetNavigationView().GetNavigationTabIndex(global::com.solrivik.viewer.GroupView.TAB_GROUP_TREE);
			// An index below 0 skips removal.
			if (tabIndex > -1)
			{
				reportView.GetNavigationView().RemoveNavigationTab(tabIndex);
			}
			// This is checked even when nothing was removed.
			if (reportView.GetNavigationView().GetNavigationTabsCount() == 0)
			{
				reportView.GetNavigationView().setVisible(false);
			}
		}
	}
}
