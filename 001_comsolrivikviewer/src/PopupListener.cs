using javax.swing;
using javax.swing.@event;

namespace com.solrivik.viewer
{
	/// <summary>
	/// Watches the drop-down popup of an AutoCompleteBox. When it closes, the time is stored on the
	/// popup under KEY_POPUP_INVISIBLE_TIME, so the press that closed it does not reopen it
	/// (ShowPopupOnMouse), and the field text is brought in line with the ticked entries.
	/// </summary>
	internal sealed class PopupListener : java.lang.Object, java.util.EventListener, PopupMenuListener
	{
		private readonly AutoCompleteBox box;

		internal PopupListener(AutoCompleteBox box)
		{
			this.box = box;
		}

		public void popupMenuWillBecomeVisible(PopupMenuEvent e)
		{
		}

		public void popupMenuWillBecomeInvisible(PopupMenuEvent e)
		{
			((JComponent)box.GetDropDownPopup()).putClientProperty("KEY_POPUP_INVISIBLE_TIME", new java.lang.Long(java.lang.System.currentTimeMillis()));
			if (box.IsMultiSelectEnabled())
			{
				AutoCompleteBox.RefreshSummaryText(box);
			}
		}

		public void popupMenuCanceled(PopupMenuEvent e)
		{
		}
	}
}
