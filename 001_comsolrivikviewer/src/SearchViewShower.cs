/*
 * Runnable that shows the search view and then asks for focus on its search input; the request
 * follows setVisible because a hidden component can't take focus.
 */
using java.lang;

namespace com.solrivik.viewer;

internal sealed class SearchViewShower : Object, Runnable
{
    private readonly SwingSearchView searchView;

    internal SearchViewShower(SwingSearchView view)
        : base()
    {
        searchView = view;
    }

    public void run()
    {
        searchView.setVisible(true);
        SwingSearchView.GetSearchInput(searchView).requestFocusInWindow();
    }
}
