/*
 * Mouse handler for the result list. A click on the row that is already selected shows that row's
 * search hits in the report core. Leaving the list clears the cached tooltip position.
 */
using java.awt.@event;

namespace com.solrivik.viewer;

internal sealed class ResultClickHandler : MouseAdapter
{
    private readonly SwingSearchView searchView;

    internal ResultClickHandler(SwingSearchView view)
        : base()
    {
        searchView = view;
    }

    public override void mouseClicked(MouseEvent e)
    {
        int index = SwingSearchView.GetResultList(searchView).locationToIndex(e.getPoint());
        // A click on an unselected row is ignored here, and so is a point that locationToIndex
        // maps to -1 (no row).
        if (index != -1 && index == SwingSearchView.GetResultList(searchView).getSelectedIndex())
        {
            object elementAt = SwingSearchView.GetResultList(searchView).getModel().getElementAt(index);
            if (elementAt != null && elementAt is SearchResultItem)
            {
                SwingSearchView.GetNavigationView(searchView).GetReportView().GetCore().ShowSearchHits(((SearchResultItem)elementAt).hits);
            }
            base.mouseClicked(e);
        }
    }

    public override void mouseExited(MouseEvent e)
    {
        // Drops the cached tooltip position that SearchResultList.getToolTipLocation stores, so it
        // is computed again on the next hover.
        SwingSearchView.GetResultList(searchView).putClientProperty("TOOLTIP_PROPS_KEY", null);
    }
}
