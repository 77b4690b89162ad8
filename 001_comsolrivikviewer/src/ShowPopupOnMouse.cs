/*
 * Mouse listener that, on press, calls FilterItems(null), shows the popup and focuses the list. It
 * does nothing when the popup is already open or was hidden 200 ms ago or less.
 */
namespace com.solrivik.viewer
{
	internal sealed class ShowPopupOnMouse : java.awt.@event.MouseAdapter
	{
		private AutoCompleteBox box;

		internal ShowPopupOnMouse(AutoCompleteBox box)
		{
			this.box = box;
		}

		public override void mousePressed(java.awt.@event.MouseEvent e)
		{
			if (!box.GetDropDownPopup().isVisible())
			{
				java.lang.Long invisibleTime = (java.lang.Long) ((javax.swing.JComponent) box.GetDropDownPopup()).getClientProperty("KEY_POPUP_INVISIBLE_TIME");
				// For example, hidden at t=1000: a press at t=1150 is ignored, while one at t=1250
				// opens it.
				if (invisibleTime == null || java.lang.System.currentTimeMillis() - invisibleTime.longValue() > 200L)
				{
					((AutoCompleteBox.SuggestModel) AutoCompleteBox.GetList(box).getModel()).FilterItems(null);
					box.SetPopupVisible(true);
					((javax.swing.JComponent) AutoCompleteBox.GetList(box)).requestFocusInWindow();
				}
			}
		}
	}
}
