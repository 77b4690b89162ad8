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
			int index = AutoCompleteBox.a(box).locationToIndex(e.getPoint());
			// locationToIndex gives -1 for an empty list, so such presses do nothing.
			if (index != -1)
			{
				AutoCompleteBox.SuggestItem item = (AutoCompleteBox.SuggestItem) AutoCompleteBox.a(box).getModel().getElementAt(index);
				// When K() is true a click toggles the entry's tick and leaves the popup open;
				// otherwise it closes the popup and copies the entry's text into the field.
				if (box.K())
				{
					AutoCompleteBox.SuggestItem.a(item, !AutoCompleteBox.SuggestItem.a(item));
					AutoCompleteBox.g(box);
					AutoCompleteBox.f(box);
					((java.awt.Component) AutoCompleteBox.a(box)).repaint();
				}
				else
				{
					box.SetPopupVisible(false);
					((javax.swing.text.JTextComponent) AutoCompleteBox.b(box)).setText(item.toString());
				}
			}
		}
	}
}
