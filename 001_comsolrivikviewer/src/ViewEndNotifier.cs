/*
 * Compares the view's stored at-end flag with whether its last page is now shown, and when they
 * differ fires "ViewIsAtEndOfReport" and stores the new value.
 */
using java.lang;
using javax.swing;

namespace com.solrivik.viewer
{
	internal sealed class ViewEndNotifier : Object, Runnable
	{
		private DocumentView view;

		internal ViewEndNotifier(DocumentView view)
		{
			this.view = view;
		}

		public void run()
		{
			bool wasAtEnd = DocumentView.IsAtEnd(view);
			bool isAtEnd = view.IsLastPageShown();
			if (wasAtEnd != isAtEnd)
			{
				((JComponent)view.GetSwingReportView()).firePropertyChange("ViewIsAtEndOfReport", wasAtEnd, isAtEnd);
				DocumentView.SetAtEnd(view, isAtEnd);
			}
		}
	}
}
