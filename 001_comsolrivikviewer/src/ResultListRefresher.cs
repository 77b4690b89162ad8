/*
 * Runnable that reloads the result list from the view's results and repaints the view. When there
 * are results, it sets the selection's anchor and lead to row 0 but leaves no row selected.
 */
using java.lang;
using javax.swing;

namespace com.solrivik.viewer;

internal sealed class ResultListRefresher : Object, Runnable
{
    private readonly SwingSearchView searchView;

    internal ResultListRefresher(SwingSearchView view)
        : base()
    {
        searchView = view;
    }

    public void run()
    {
        SwingSearchView.GetResultList(searchView).setListData(SwingSearchView.GetResults(searchView));
        // The selection steps are wrapped in setValueIsAdjusting(true/false), and lead/anchor
        // notification is turned off while they run. A listener that skips adjusting events, as
        // SelectionChangedHandler does, therefore ignores the intermediate steps and sees only the
        // final, empty selection.
        if (SwingSearchView.GetResults(searchView).size() > 0)
        {
            ((DefaultListSelectionModel)SwingSearchView.GetResultList(searchView).getSelectionModel()).setValueIsAdjusting(true);
            ((DefaultListSelectionModel)SwingSearchView.GetResultList(searchView).getSelectionModel()).setLeadAnchorNotificationEnabled(false);
            ((DefaultListSelectionModel)SwingSearchView.GetResultList(searchView).getSelectionModel()).setAnchorSelectionIndex(0);
            ((DefaultListSelectionModel)SwingSearchView.GetResultList(searchView).getSelectionModel()).setLeadSelectionIndex(0);
            ((DefaultListSelectionModel)SwingSearchView.GetResultList(searchView).getSelectionModel()).clearSelection();
            ((DefaultListSelectionModel)SwingSearchView.GetResultList(searchView).getSelectionModel()).setLeadAnchorNotificationEnabled(true);
            ((DefaultListSelectionModel)SwingSearchView.GetResultList(searchView).getSelectionModel()).setValueIsAdjusting(false);
        }
        searchView.repaint();
    }
}
