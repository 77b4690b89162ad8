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
			// The renderer depends on whether the toggle is on, and the button from e() is only
			// enabled in that state.
			AutoCompleteBox.a(box).setCellRenderer(!selected ? AutoCompleteBox.d(box) : AutoCompleteBox.c(box));
			((javax.swing.AbstractButton) AutoCompleteBox.e(box)).setEnabled(selected);
			AutoCompleteBox.f(box);
			AutoCompleteBox.g(box);
			((java.awt.Component) AutoCompleteBox.a(box)).repaint();
		}
	}
}
