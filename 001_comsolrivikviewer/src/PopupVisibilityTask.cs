/*
 * Runnable that TextKeyHandler queues through invokeLater to show or hide the box's popup after
 * filtering. When it shows the popup, it also moves focus back to the search field.
 */
using System;


namespace com.solrivik.viewer
{
	internal sealed class PopupVisibilityTask : java.lang.Object, java.lang.Runnable
	{
		private bool showPopup;

		private TextKeyHandler keyHandler;

		internal PopupVisibilityTask(TextKeyHandler keyHandler, bool showPopup)
		{
			this.keyHandler = keyHandler;
			this.showPopup = showPopup;
		}

		public void run()
		{
			TextKeyHandler.GetBox(keyHandler).SetPopupVisible(showPopup);
			if (showPopup)
			{
				((javax.swing.JComponent) AutoCompleteBox.GetSearchField(TextKeyHandler.GetBox(keyHandler))).requestFocusInWindow();
			}
		}
	}
}
