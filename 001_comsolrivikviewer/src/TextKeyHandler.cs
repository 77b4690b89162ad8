/*
 * Key listener for the search field. Up or Down opens the popup and focuses the list, or, when the
 * popup is already open, redispatches the key to the list. Other released keys refilter the model
 * with the field's text. If IsFiltered then holds, they queue a PopupVisibilityTask that shows the
 * popup when entries remain and hides it when none do.
 */
namespace com.solrivik.viewer
{
	internal sealed class TextKeyHandler : java.awt.@event.KeyAdapter
	{
		internal static AutoCompleteBox GetBox(TextKeyHandler handler)
		{
			return handler.box;
		}

		private AutoCompleteBox box;

		internal TextKeyHandler(AutoCompleteBox box)
		{
			this.box = box;
		}

		public override void keyPressed(java.awt.@event.KeyEvent e)
		{
			if (e.getKeyCode() == 38 || e.getKeyCode() == 40)
			{
				if (!box.GetDropDownPopup().isVisible())
				{
					((AutoCompleteBox.SuggestModel) AutoCompleteBox.GetList(box).getModel()).FilterItems(null);
					box.SetPopupVisible(true);
					((javax.swing.JComponent) AutoCompleteBox.GetList(box)).requestFocusInWindow();
				}
				else
				{
					((java.awt.Component) AutoCompleteBox.GetList(box)).dispatchEvent(e);
				}
			}
		}

		public override void keyReleased(java.awt.@event.KeyEvent e)
		{
			// Action keys, Escape (27) and Enter (10) never refilter.
			if (!e.isActionKey() && e.getKeyCode() != 27 && e.getKeyCode() != 10)
			{
				AutoCompleteBox.SuggestModel model = (AutoCompleteBox.SuggestModel) AutoCompleteBox.GetList(box).getModel();
				model.FilterItems(((javax.swing.text.JTextComponent) AutoCompleteBox.GetSearchField(box)).getText());
				if (model.IsFiltered())
				{
					bool hasItems = model.getSize() > 0;
					javax.swing.SwingUtilities.invokeLater(new PopupVisibilityTask(this, hasItems));
				}
			}
		}
	}
}
