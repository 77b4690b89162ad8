/*
 * Describes one report view in a viewer: zoom, mouse action, layout and drilldown settings as
 * properties, page navigation, and printing and export that return ProgressTask objects. It also
 * gives access to its ReportViewer, NavigationView, StatusBar and RenderData, and reports loading
 * status. The constants name allowed setting values and property name strings.
 */
using IKVM.Attributes;
using ikvm.@internal;
using java.lang;

namespace com.solrivik.viewer
{
    [Implements(new string[] { "com.solrivik.viewer.ViewerComponent" })]
    [SourceFile("SourceFile")]
    public interface ReportView : ViewerComponent
    {
        // The ZOOM values 0 to 3 are consecutive, not bit flags, so exactly one applies at a time.
        public const int ZOOM_MANUAL = 0;

        public const int ZOOM_TO_PAGEWIDTH = 1;

        public const int ZOOM_TO_PAGEHEIGHT = 2;

        public const int ZOOM_TO_FULLPAGE = 3;

        public const int MODE_HAND = 1;

        public const int MODE_TEXT = 2;

        public const int MODE_SNAPSHOT = 3;

        // View layouts are powers of two (1, 2, 4, 8) but are not in name order: double page is 2
        // and single continuous is 4.
        public const int VIEW_SINGLE_PAGE = 1;

        public const int VIEW_SINGLE_CONTINUOUS = 4;

        public const int VIEW_DOUBLE_PAGE = 2;

        public const int VIEW_DOUBLE_CONTINUOUS = 8;

        // Uses int.MaxValue (2147483647) as the marker for an unknown total page count, so a
        // caller must test for it before using the total in arithmetic or loops.
        public const int TOTAL_PAGE_COUNT_UNKNOWN = int.MaxValue;

        // EXPORT codes run 1 to 12 with no zero and are single choices, not bits.
        public const int EXPORT_PDF = 1;

        public const int EXPORT_HTML = 2;

        public const int EXPORT_XLS = 3;

        public const int EXPORT_CSV = 4;

        public const int EXPORT_DATA = 5;

        public const int EXPORT_PS = 6;

        public const int EXPORT_PS2 = 7;

        public const int EXPORT_PS3 = 8;

        public const int EXPORT_TXT = 9;

        public const int EXPORT_SVG = 10;

        public const int EXPORT_XML = 11;

        public const int EXPORT_RTF = 12;

        public const float MIN_ZOOM_FACTOR = 1E-002f;

        public const float MAX_ZOOM_FACTOR = 128f;

        // Loading states go forward as 0, 1, 2, while cancellation is -1, outside that sequence.
        // So a check such as status >= STATUS_FINISHED does not treat a canceled load as finished.
        public const int STATUS_INITIALIZED = 0;

        public const int STATUS_LOADING = 1;

        public const int STATUS_FINISHED = 2;

        public const int STATUS_CANCELED = -1;

        // These strings are property names. Each one equals its constant's name in camel case,
        // except PROP_TIMESTAMP and PROP_LOADING_STATUS, which drop the PROP prefix.
        public const string PROP_TIMESTAMP = "Timestamp";

        public const string PROP_LOADING_STATUS = "LoadingStatus";

        public const string VIEW_IS_AT_END_OF_REPORT = "ViewIsAtEndOfReport";

        public const string VIEW_MODE = "ViewMode";

        public const string TOTAL_PAGE_COUNT = "TotalPageCount";

        public const string CURRENT_PAGE = "CurrentPage";

        public const string ZOOM_FACTOR = "ZoomFactor";

        [HideFromJava]
        float ZoomFactor
        {
            get;
            set;
        }

        [HideFromJava]
        int MouseActionMode
        {
            get;
            set;
        }

        [HideFromJava]
        int ViewMode
        {
            get;
            set;
        }

        [HideFromJava]
        int AutomaticZoomType
        {
            get;
            set;
        }

        [HideFromJava]
        bool DrilldownEnabled
        {
            get;
            set;
        }

        ReportViewer GetReportViewer();

        int GetCurrentPage();

        NavigationView GetNavigationView();

        RenderData GetReportData();

        bool IsExportEnabled();

        void Refresh();

        int GetTotalPages();

        void GoToLastPage();

        void GoToPage(int i);

        void NextPage();

        void PrevPage();

        // Print has three overloads: two take a pair of ints, and one takes a PrinterJob with
        // request attributes. Each returns a ProgressTask.
        javax.print.attribute.HashPrintRequestAttributeSet GetDefaultAttributeSet(int i1, int i2);

        ProgressTask Print(int i1, int i2, bool b);

        ProgressTask Print(int i1, int i2, java.awt.print.PrinterJob pj);

        ProgressTask Print(java.awt.print.PrinterJob pj, javax.print.attribute.PrintRequestAttributeSet pras);

        // Export likewise has three overloads: no arguments, an int with a string, or a Properties
        // set. Each returns a ProgressTask.
        ProgressTask Export();

        ProgressTask Export(int i, string str);

        ProgressTask Export(java.util.Properties p);

        void ShowError(System.Exception t);

        StatusBar GetStatusBar();

        // The Extract and Replace pairs let a host detach the status bar and navigation view, or
        // put any java.awt.Component in their place.
        StatusBar ExtractStatusBar();

        NavigationView ExtractNavigationView();

        void ReplaceStatusBar(java.awt.Component c);

        void ReplaceNavigationView(java.awt.Component c);

        void Reload();

        void SetHasGroupTree(bool b);

        bool HasGroupTree();

        string GetReportTitle();

        int GetLoadingStatus();

        void SetAutoRefresh(int i);

        bool IsPageLimitExceeded();

        // __Fields repeats every constant above in a class hidden from Java; a value changed in
        // one place must be changed in the other.
        [HideFromJava]
        public new static class __Fields
        {
            public const int ZOOM_MANUAL = 0;

            public const int ZOOM_TO_PAGEWIDTH = 1;

            public const int ZOOM_TO_PAGEHEIGHT = 2;

            public const int ZOOM_TO_FULLPAGE = 3;

            public const int MODE_HAND = 1;

            public const int MODE_TEXT = 2;

            public const int MODE_SNAPSHOT = 3;

            public const int VIEW_SINGLE_PAGE = 1;

            public const int VIEW_SINGLE_CONTINUOUS = 4;

            public const int VIEW_DOUBLE_PAGE = 2;

            public const int VIEW_DOUBLE_CONTINUOUS = 8;

            public const int TOTAL_PAGE_COUNT_UNKNOWN = int.MaxValue;

            public const int EXPORT_PDF = 1;

            public const int EXPORT_HTML = 2;

            public const int EXPORT_XLS = 3;

            public const int EXPORT_CSV = 4;

            public const int EXPORT_DATA = 5;

            public const int EXPORT_PS = 6;

            public const int EXPORT_PS2 = 7;

            public const int EXPORT_PS3 = 8;

            public const int EXPORT_TXT = 9;

            public const int EXPORT_SVG = 10;

            public const int EXPORT_XML = 11;

            public const int EXPORT_RTF = 12;

            public const float MIN_ZOOM_FACTOR = 1E-002f;

            public const float MAX_ZOOM_FACTOR = 128f;

            public const int STATUS_INITIALIZED = 0;

            public const int STATUS_LOADING = 1;

            public const int STATUS_FINISHED = 2;

            public const int STATUS_CANCELED = -1;

            public const string PROP_TIMESTAMP = "Timestamp";

            public const string PROP_LOADING_STATUS = "LoadingStatus";

            public const string VIEW_IS_AT_END_OF_REPORT = "ViewIsAtEndOfReport";

            public const string VIEW_MODE = "ViewMode";

            public const string TOTAL_PAGE_COUNT = "TotalPageCount";

            public const string CURRENT_PAGE = "CurrentPage";

            public const string ZOOM_FACTOR = "ZoomFactor";
        }
    }
}
