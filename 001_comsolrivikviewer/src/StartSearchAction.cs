/*
 * Action that starts a search. It disables and repaints the next button, clears the pending
 * results, sets the localized "searching" info message and then calls InvokeStartSearch on the
 * view.
 */
using java.awt.@event;
using javax.swing;

namespace com.solrivik.viewer;

internal sealed class StartSearchAction : AbstractAction
{
    private readonly SwingSearchView searchView;

    internal StartSearchAction(SwingSearchView view, string name)
        : base(name)
    {
        searchView = view;
    }

    public override void actionPerformed(ActionEvent e)
    {
        SwingSearchView.GetNextButton(searchView).setEnabled(false);
        SwingSearchView.GetNextButton(searchView).repaint();
        SwingSearchView.GetPendingResults(searchView).clear();
        SwingSearchView.GetNavigationView(searchView).GetReportView().GetStatusBar().InfoMessage = com.solrivik.viewer.i18n.Localizer.GetString("search.searching");
        SwingSearchView.InvokeStartSearch(searchView);
    }
}
