/*
 * Action that clears the search field's client property stored under the key from
 * GetSelectionSummaryTemplate and repaints the field, but only when that property is currently
 * non-null.
 */
using System;


namespace com.solrivik.viewer
{
	internal sealed class ClearOffFlagAction : java.lang.Object, java.util.EventListener, java.awt.@event.ActionListener
	{
		private AutoCompleteBox box;

		internal ClearOffFlagAction(AutoCompleteBox box)
		{
			this.box = box;
		}

		public void actionPerformed(java.awt.@event.ActionEvent e)
		{
			// When the property is already null the action does nothing, so there is no extra
			// repaint.
			if (((javax.swing.JComponent) AutoCompleteBox.GetSearchField(box)).getClientProperty(AutoCompleteBox.GetSelectionSummaryTemplate()) != null)
			{
				((javax.swing.JComponent) AutoCompleteBox.GetSearchField(box)).putClientProperty(AutoCompleteBox.GetSelectionSummaryTemplate(), null);
				((java.awt.Component) AutoCompleteBox.GetSearchField(box)).repaint();
			}
		}
	}
}
