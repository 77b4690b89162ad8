/*
 * Lets a caller drive one report view: move between pages, switch view mode, reload or refresh,
 * show messages or errors, and subscribe java.beans property change listeners.
 */
using IKVM.Attributes;
using ikvm.@internal;
using java.lang;

namespace com.solrivik.viewer
{
	[SourceFile("SourceFile")]
	public interface IReportViewController
	{
		void addPropertyChangeListener(java.beans.PropertyChangeListener pcl);

		void removePropertyChangeListener(java.beans.PropertyChangeListener pcl);

		void ShowError(System.Exception t);

		RenderData GetReportData();

		void Reload();

		void Refresh();

		void ShowMessage(string str);

		void NextPage();

		void PrevPage();

		void GoToPage(int i);

		void SetViewMode(int i);

		int GetViewMode();
	}
}
