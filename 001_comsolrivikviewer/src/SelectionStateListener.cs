/*
 * Item listener that, unless the select-all check box carries KEY_OFF_LISTENER, sets every model
 * entry to the event's new state. It then repaints the list and refreshes the summary.
 */
using System;


namespace com.solrivik.viewer
{
	internal sealed class SelectionStateListener : java.lang.Object, java.util.EventListener, java.awt.@event.ItemListener
	{
		private AutoCompleteBox box;

		internal SelectionStateListener(AutoCompleteBox box)
		{
			this.box = box;
		}

		public void itemStateChanged(java.awt.@event.ItemEvent e)
		{
			// While the flag is set, state changes leave the entries untouched;
			// ClearOffListenerTask clears it.
			if (((javax.swing.JComponent) AutoCompleteBox.GetSelectAllCheckBox(box)).getClientProperty("KEY_OFF_LISTENER") == null)
			{
				bool selected = e.getStateChange() == 1;
				((AutoCompleteBox.SuggestModel) AutoCompleteBox.GetList(box).getModel()).SetAllSelected(selected);
				((java.awt.Component) AutoCompleteBox.GetList(box)).repaint();
				AutoCompleteBox.RefreshSummaryText(box);
			}
		}
	}
}
