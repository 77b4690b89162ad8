using java.awt.@event;

namespace com.solrivik.viewer;

internal sealed class NavigationKeyFilter : KeyAdapter
{
    private readonly SwingSearchView searchView;

    internal NavigationKeyFilter(SwingSearchView view)
        : base()
    {
        searchView = view;
    }

    public override void keyPressed(KeyEvent e)
    {
        // Page Down, Page Up, Down and Up (AWT codes 34, 33, 40, 38) are consumed whenever IsReadyForHit() is
        // false; otherwise they pass on.
        if ((e.getKeyCode() == 34 || e.getKeyCode() == 33 || e.getKeyCode() == 40 || e.getKeyCode() == 38)
            && !SwingSearchView.GetNavigationView(searchView).GetReportView().GetCore().IsReadyForHit())
        {
            e.consume();
            return;
        }
        base.keyPressed(e);
    }
}
