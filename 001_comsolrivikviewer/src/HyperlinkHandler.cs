/*
 * Listens for hyperlink events in an error dialog and opens each clicked link through that
 * dialog's viewer context.
 */
using System;

namespace com.solrivik.viewer
{
	internal sealed class HyperlinkHandler : java.lang.Object, javax.swing.@event.HyperlinkListener
	{
		private JErrorDialog errorDialog;

		internal HyperlinkHandler(JErrorDialog errorDialog)
		{
			this.errorDialog = errorDialog;
		}

		public void hyperlinkUpdate(javax.swing.@event.HyperlinkEvent e)
		{
			// Only clicks count; hover enter and exit events are ignored.
			if (e.getEventType() == javax.swing.@event.HyperlinkEvent.EventType.ACTIVATED)
			{
				try
				{
					JErrorDialog.GetViewerContext(this.errorDialog).ShowUrl(e.getURL().toString(), null);
				}
				catch (java.net.MalformedURLException ex)
				{
					// A malformed URL is only logged, and the dialog stays open.
					ViewerUtils.PrintStackTrace(ex);
				}
			}
		}
	}
}
