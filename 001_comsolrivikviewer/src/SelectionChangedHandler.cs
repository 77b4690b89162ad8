/*
 * Selection listener that acts once a selection change settles. It shows the hits of the lowest
 * selected result in the report core, or passes null when nothing is selected.
 */
using java.lang;
using javax.swing;
using javax.swing.@event;

namespace com.solrivik.viewer;

internal sealed class SelectionChangedHandler : Object, java.util.EventListener, ListSelectionListener
{
    private readonly SwingSearchView searchView;

    internal SelectionChangedHandler(SwingSearchView view)
        : base()
    {
        searchView = view;
    }

    public void valueChanged(ListSelectionEvent e)
    {
        if (!e.getValueIsAdjusting())
        {
            int index = ((JList)e.getSource()).getMinSelectionIndex();
            // Indexes past the list model's end are skipped; -1 (no selection) passes and gives
            // null hits.
            if (index < ((JList)e.getSource()).getModel().getSize())
            {
                // The item is read from the view's results, not the list model, so both must be in
                // the same order.
                SearchResultItem item = (index != -1) ? ((SearchResultItem)SwingSearchView.GetResults(searchView).get(index)) : null;
                SwingSearchView.GetNavigationView(searchView).GetReportView().GetCore().ShowSearchHits((item != null) ? item.hits : null);
            }
        }
    }
}
