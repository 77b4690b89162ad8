/*
 * Closes a search tab. It removes the view's tab from its navigation view and hides the navigation
 * view once no tabs remain. It cancels the search task if one is set, detaches the view's search
 * input from the shared combo model, and removes all of the view's child components.
 */
using java.awt.@event;
using javax.swing;
using javax.swing.@event;

namespace com.solrivik.viewer;

internal sealed class CloseTabAction : AbstractAction
{
    private readonly SwingSearchView searchView;

    internal CloseTabAction(SwingSearchView view, string name)
        : base(name)
    {
        searchView = view;
    }

    public override void actionPerformed(ActionEvent e)
    {
        // The tab index is looked up by the view's component name, so that name must match the
        // name the tab was registered under.
        SwingSearchView.GetNavigationView(searchView).RemoveNavigationTab(SwingSearchView.GetNavigationView(searchView).GetNavigationTabIndex(searchView.getName()));
        if (SwingSearchView.GetNavigationView(searchView).GetNavigationTabsCount() == 0)
        {
            SwingSearchView.GetNavigationView(searchView).setVisible(false);
        }
        if (SwingSearchView.GetSearchTask(searchView) != null)
        {
            SwingSearchView.GetSearchTask(searchView).Cancel();
        }
        ((AbstractListModel)SwingSearchView.GetSharedComboModel()).removeListDataListener((ListDataListener)SwingSearchView.GetSearchInput(searchView));
        searchView.removeAll();
    }
}
