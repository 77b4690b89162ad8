/*
 * Key listener that runs the view's search action when Enter is pressed, passing a new action
 * event with the key event's source and the command "enter".
 */
using java.awt.@event;
using javax.swing;

namespace com.solrivik.viewer;

internal sealed class EnterKeyHandler2 : KeyAdapter
{
    private readonly SwingSearchView searchView;

    internal EnterKeyHandler2(SwingSearchView view)
        : base()
    {
        searchView = view;
    }

    public override void keyPressed(KeyEvent e)
    {
        if (e.getKeyCode() == 10)
        {
            Action action = SwingSearchView.GetSearchAction(searchView);
            action.actionPerformed(new ActionEvent(e.getSource(), 0, "enter"));
        }
    }
}
