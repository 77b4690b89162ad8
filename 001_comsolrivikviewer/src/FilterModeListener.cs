using System;


namespace com.solrivik.viewer
{
	internal sealed class FilterModeListener : java.lang.Object, java.util.EventListener, java.awt.@event.ItemListener
	{
		private AutoCompleteBox box;

		internal FilterModeListener(AutoCompleteBox box)
		{
			this.box = box;
		}

		public void itemStateChanged(java.awt.@event.ItemEvent e)
		{
			bool selected = e.getStateChange() == 1;
			// The renderer depends on whether the toggle is on, and the select-all box is only
			// enabled in that state.
			AutoCompleteBox.GetList(box).setCellRenderer(!selected ? AutoCompleteBox.GetLabelRenderer(box) : AutoCompleteBox.GetItemRenderer(box));
			((javax.swing.AbstractButton) AutoCompleteBox.GetSelectAllCheckBox(box)).setEnabled(selected);
			AutoCompleteBox.RefreshSelectAllState(box);
			AutoCompleteBox.RefreshSummaryText(box);
			((java.awt.Component) AutoCompleteBox.GetList(box)).repaint();
		}
	}
}
