namespace com.solrivik.viewer
{
	internal sealed class ListClickHandler : java.awt.@event.MouseAdapter
	{
		private AutoCompleteBox box;

		internal ListClickHandler(AutoCompleteBox box)
		{
			this.box = box;
		}

		public override void mousePressed(java.awt.@event.MouseEvent e)
		{
			int index = AutoCompleteBox.GetList(box).locationToIndex(e.getPoint());
			// locationToIndex gives -1 for an empty list, so such presses do nothing.
			if (index != -1)
			{
				AutoCompleteBox.SuggestItem item = (AutoCompleteBox.SuggestItem) AutoCompleteBox.GetList(box).getModel().getElementAt(index);
				// When multiple selection is on a click toggles the entry's tick and leaves the popup open;
				// otherwise it closes the popup and copies the entry's text into the field.
				if (box.IsMultiSelectEnabled())
				{
					AutoCompleteBox.SuggestItem.SetSelected(item, !AutoCompleteBox.SuggestItem.IsSelected(item));
					AutoCompleteBox.RefreshSummaryText(box);
					AutoCompleteBox.RefreshSelectAllState(box);
					((java.awt.Component) AutoCompleteBox.GetList(box)).repaint();
				}
				else
				{
					box.SetPopupVisible(false);
					((javax.swing.text.JTextComponent) AutoCompleteBox.GetSearchField(box)).setText(item.toString());
				}
			}
		}
	}
}
