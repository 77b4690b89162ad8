/*
 * Runnable that reports how a search ended. A stoppedAtPage of -1 disables the next button and
 * builds a "finished" message with the search text and result count. Any other value is stored as
 * the view's search offset, and the next button is enabled after a "stopped at page" message is
 * built. The status bar's info message is cleared before the HTML message is shown through the
 * report viewer's context. The view's result reset is invoked last.
 */
using java.lang;

namespace com.solrivik.viewer;

internal sealed class SearchStatusUpdater : Object, Runnable
{
    private readonly SwingSearchView searchView;

    /// <summary>
    /// Page where the search stopped, or -1 when the search ran to the end.
    /// </summary>
    private readonly int stoppedAtPage;

    internal SearchStatusUpdater(SwingSearchView view, int stoppedAtPage)
        : base()
    {
        searchView = view;
        this.stoppedAtPage = stoppedAtPage;
    }

    public void run()
    {
        string message;
        if (stoppedAtPage == -1)
        {
            SwingSearchView.GetNextButton(searchView).setEnabled(false);
            // Builds one HTML line, kept unbroken by <nobr>, with the search text and the result
            // count in bold.
            message = new StringBuffer().append("<html><nobr>").append(com.solrivik.viewer.i18n.Localizer.GetString("search.search_finished_for")).append(" '<b>").append(SwingSearchView.GetSearchText(searchView))
                .append("</b>'. ")
                .append(com.solrivik.viewer.i18n.Localizer.GetString("search.found"))
                .append(" <b>")
                .append(SwingSearchView.GetResults(searchView).size())
                .append("</b> ")
                .append(com.solrivik.viewer.i18n.Localizer.GetString("search.results"))
                .append(".</nobr></html>")
                .toString();
        }
        else
        {
            // The offset is stored first because the message below reads it back through
            // GetSearchOffset.
            SwingSearchView.SetSearchOffset(searchView, stoppedAtPage);
            message = new StringBuffer().append("<html><nobr>").append(com.solrivik.viewer.i18n.Localizer.GetString("search.search_for")).append(" '<b>").append(SwingSearchView.GetSearchText(searchView)).append("</b>' ")
                .append(com.solrivik.viewer.i18n.Localizer.GetString("search.stopped_at_page"))
                .append(" <b>")
                .append(SwingSearchView.GetSearchOffset(searchView))
                .append("</b>. ")
                .append(com.solrivik.viewer.i18n.Localizer.GetString("search.found"))
                .append(" <b>")
                .append(SwingSearchView.GetResults(searchView).size())
                .append("</b> ")
                .append(com.solrivik.viewer.i18n.Localizer.GetString("search.results"))
                .append(".</nobr></html>")
                .toString();
            SwingSearchView.GetNextButton(searchView).setEnabled(true);
        }
        SwingReportView swingReportView = SwingSearchView.GetNavigationView(searchView).GetReportView();
        swingReportView.GetStatusBar().ClearInfoMessage();
        swingReportView.GetReportViewer().ViewerContext.ShowStatusMessage(swingReportView, message, false);
        SwingSearchView.InvokeResetResultView(searchView);
    }
}
