/*
 * Action that, while the drop-down popup is visible, builds a synthetic mouse press at the list's
 * selected row and passes it to the given click handler.
 */
using System;


namespace com.solrivik.viewer
{
	internal sealed class DelayedClickAction : java.lang.Object, java.util.EventListener, java.awt.@event.ActionListener
	{
		private AutoCompleteBox box;

		private java.awt.@event.MouseAdapter clickHandler;

		internal DelayedClickAction(AutoCompleteBox box, java.awt.@event.MouseAdapter clickHandler)
		{
			this.box = box;
			this.clickHandler = clickHandler;
		}

		public void actionPerformed(java.awt.@event.ActionEvent e)
		{
			if (box.GetDropDownPopup().isVisible())
			{
				// indexToLocation returns null when no row is selected, so no press is sent then.
				java.awt.Point location = AutoCompleteBox.GetList(box).indexToLocation(AutoCompleteBox.GetList(box).getSelectedIndex());
				if (location != null)
				{
					// 501 is MouseEvent.MOUSE_PRESSED, with click count 1 and no modifiers.
					clickHandler.mousePressed(new java.awt.@event.MouseEvent(AutoCompleteBox.GetList(box), 501, java.lang.System.currentTimeMillis(), 0, location.x, location.y, 1, false, 1));
				}
			}
		}
	}
}
