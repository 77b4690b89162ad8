/*
 * Holds ReportView objects, addressed by index or by reference. It adds existing views or builds
 * new ones from RenderData, closes one or all, tracks the current view, and notifies
 * ReportViewChangeListener objects. It also carries the toolbar, progress pool, ViewerContext,
 * group tree and status bar switches, and custom prompt editors.
 */
using IKVM.Attributes;
using ikvm.@internal;
using java.lang;

namespace com.solrivik.viewer
{
	[SourceFile("SourceFile")]
	[Implements(new string[] { "com.solrivik.viewer.ViewerComponent" })]
	public interface ReportViewer : ViewerComponent
	{
		// PROP_STATUS_MESSAGE and the UI property key repeat in this class hidden from Java and
		// must match their copies below.
		[HideFromJava]
		public new static class __Fields
		{
			public const string PROP_STATUS_MESSAGE = "StatusMessage";

			public const string UIPROP_SCROLLPANE_BACKGROUND = "Viewer.scrollPaneBackground";
		}

		public const string PROP_STATUS_MESSAGE = "StatusMessage";

		public const string UIPROP_SCROLLPANE_BACKGROUND = "Viewer.scrollPaneBackground";

		void AddReportViewChangeListener(ReportViewChangeListener rvcl);

		[HideFromJava]
		ReportView CurrentReportView
		{
			get;
			set;
		}

		ProgressPool GetProgressPool();

		[HideFromJava]
		ViewerContext ViewerContext
		{
			get;
			set;
		}

		ReportView AddNewReportView(RenderData rd, bool b);

		int GetReportViewCount();

		ReportView GetReportView(int i);

		ToolBar GetToolBar();

		void AddReportView(ReportView rv, bool b);

		void AddReportView(ReportView rv);

		ReportView AddNewReportView(RenderData rd);

		void CloseReportView(int i);

		void CloseReportView(ReportView rv);

		void CloseAllReportViews();

		void RemoveReportViewChangeListener(ReportViewChangeListener rvcl);

		void SetHasGroupTree(bool b);

		bool HasGroupTree();

		void SetHasStatusBar(bool b);

		bool HasStatusBar();

		void AddStateChangeListener(java.beans.PropertyChangeListener pcl);

		void RemoveStateChangeListener(java.beans.PropertyChangeListener pcl);

		// This two-argument form is marked obsolete; the overload below adds an int argument.
		[System.Obsolete]
		void SetCustomPromptEditor(string str, CustomPromptEditor cpe);

		void SetCustomPromptEditor(string str, int i, CustomPromptEditor cpe);
	}
}
