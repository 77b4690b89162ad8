/*
 * Tracks the mouse over the result list. A row with a positive page number gets a localized page
 * tooltip and becomes the view's selected result. Any other position clears both.
 */
using java.awt.@event;
using java.lang;

namespace com.solrivik.viewer;

internal sealed class ResultHoverHandler : MouseMotionAdapter
{
    private readonly SwingSearchView searchView;

    internal ResultHoverHandler(SwingSearchView view)
        : base()
    {
        searchView = view;
    }

    public override void mouseMoved(MouseEvent e)
    {
        int index = SwingSearchView.GetResultList(searchView).locationToIndex(e.getPoint());
        if (index > -1)
        {
            // The cast assumes every list element is a SearchResultItem.
            SearchResultItem item = (SearchResultItem)SwingSearchView.GetResultList(searchView).getModel().getElementAt(index);
            if (item.PageNumber > 0)
            {
                SwingSearchView.GetResultList(searchView).setToolTipText(new StringBuffer().append(com.solrivik.viewer.i18n.Localizer.GetString("search.page")).append(" ").append(item.PageNumber).toString());
                // The setter is called only when the hovered item differs from the current one, so
                // moving within one row doesn't repeat it.
                if (item != SwingSearchView.GetSelectedResult(searchView))
                {
                    SwingSearchView.SetSelectedResult(searchView, item);
                }
                return;
            }
        }
        // Reached for points outside any row and for rows whose page number is zero or negative.
        SwingSearchView.SetSelectedResult(searchView, null);
        SwingSearchView.GetResultList(searchView).setToolTipText(null);
    }
}
