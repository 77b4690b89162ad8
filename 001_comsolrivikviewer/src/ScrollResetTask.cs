/*
 * Resets an error dialog's view: focus moves to its OK button, and both scroll panes return to the
 * top.
 */
using System;
using java.lang;

namespace com.solrivik.viewer
{
	internal sealed class ScrollResetTask : java.lang.Object, Runnable
	{
		private JErrorDialog errorDialog;

		internal ScrollResetTask(JErrorDialog errorDialog)
		{
			this.errorDialog = errorDialog;
		}

		public void run()
		{
			JErrorDialog.GetOkButton(this.errorDialog).requestFocusInWindow();
			// Zero is the default scroll bar minimum, which is the top of the pane.
			JErrorDialog.GetMessageScrollPane(this.errorDialog).getVerticalScrollBar().setValue(0);
			JErrorDialog.GetStackTraceScrollPane(this.errorDialog).getVerticalScrollBar().setValue(0);
		}
	}
}
