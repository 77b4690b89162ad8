/*
 * Manages indexed NavigationTab objects inside a ViewerComponent. It can look up a tab index by
 * string, and add, show, fetch and remove tabs by index. It also handles visibility, reload and
 * error display.
 */
using IKVM.Attributes;
using ikvm.@internal;
using java.lang;

namespace com.solrivik.viewer
{
	[Implements(new string[] { "com.solrivik.viewer.ViewerComponent" })]
	[SourceFile("SourceFile")]
	public interface NavigationView : ViewerComponent
	{
		int GetNavigationTabIndex(string str);

		void AddNavigationTab(string str, NavigationTab nt);

		void ShowNavigationTab(int i);

		void setVisible(bool b);

		void ShowError(System.Exception t);

		RenderData GetReportData();

		NavigationTab GetNavigationTab(int i);

		void RemoveNavigationTab(int i);

		int GetNavigationTabsCount();

		bool isVisible();

		void Reload();
	}
}
