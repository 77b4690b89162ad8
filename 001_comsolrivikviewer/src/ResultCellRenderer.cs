/*
 * Cell renderer for search results that uses the view's default font, paints an opaque background,
 * top-aligns its text and fires only "text" property changes.
 */
using javax.swing;

namespace com.solrivik.viewer;

internal sealed class ResultCellRenderer : DefaultListCellRenderer
{
    private readonly SwingSearchView searchView;

    internal ResultCellRenderer(SwingSearchView view)
        : base()
    {
        searchView = view;
        setFont(SwingSearchView.GetDefaultFont());
        setOpaque(true);
        setVerticalAlignment(SwingConstants.__Fields.TOP);
    }

    protected internal override void firePropertyChange(string propertyName, object oldValue, object newValue)
    {
        if ("text".Equals(propertyName))
        {
            // Passing null as the old value makes the change fire even when the text is unchanged.
            base.firePropertyChange(propertyName, null, newValue);
        }
    }
}
