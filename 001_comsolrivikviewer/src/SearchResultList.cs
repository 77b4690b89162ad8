/*
 * JList subclass that places a row's tooltip at the row's top edge and beside the pointer. It
 * caches the chosen point per row in the "TOOLTIP_PROPS_KEY" client property, so the tooltip stays
 * put while the pointer moves within that row.
 */
using java.awt;
using java.awt.@event;
using javax.swing;

namespace com.solrivik.viewer;

internal sealed class SearchResultList : JList
{
    private readonly SwingSearchView searchView;

    internal SearchResultList(SwingSearchView view)
        : base()
    {
        searchView = view;
    }

    public override Point getToolTipLocation(MouseEvent e)
    {
        Point point = e.getPoint();
        int index = SwingSearchView.GetResultList(searchView).locationToIndex(point);
        if (index == -1)
        {
            // The pointer is not over any row, so the cache is cleared; returning null leaves
            // placement to Swing's default.
            SwingSearchView.GetResultList(searchView).putClientProperty("TOOLTIP_PROPS_KEY", null);
            return null;
        }
        // The cached array holds {row index, x, y} and is reused while the pointer stays on that
        // row.
        int[] props = (int[])SwingSearchView.GetResultList(searchView).getClientProperty("TOOLTIP_PROPS_KEY");
        if (props != null && props[0] == index)
        {
            return new Point(props[1], props[2]);
        }
        Rectangle cellBounds = SwingSearchView.GetResultList(searchView).getCellBounds(index, index);
        string toolTipText = SwingSearchView.GetResultList(searchView).getToolTipText();
        JToolTip toolTip = new JToolTip();
        toolTip.setTipText(toolTipText);
        // The width is measured on a temporary JToolTip that holds the list's current tooltip
        // text.
        Dimension preferredSize = toolTip.getPreferredSize();
        point.y = cellBounds.y;
        // Example: list width 300 and tip width 100 give a threshold of 197. A pointer at x 250
        // moves to 147, left of the pointer; a pointer at x 50 moves to 53.
        if (point.x > getWidth() - preferredSize.width - 3)
        {
            point.x -= preferredSize.width + 3;
        }
        else
        {
            point.x += 3;
        }
        SwingSearchView.GetResultList(searchView).putClientProperty("TOOLTIP_PROPS_KEY", new int[3] { index, point.x, point.y });
        return point;
    }
}
