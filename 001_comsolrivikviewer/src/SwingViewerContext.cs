using java.awt;
using java.io;
using java.net;
using java.util;
using javax.swing;

namespace com.solrivik.viewer
{
	/// <summary>
	/// The default ViewerContext of a SwingReportViewer: it answers every request with the
	/// viewer's own Swing dialogs and windows.
	/// </summary>
	public class SwingViewerContext : java.lang.Object, ViewerContext
	{
		// One browser window serves every ShowUrl call; it hides on close and is reused.
		private HtmlViewerFrame urlFrame;

		/// <summary>
		/// The viewer whose window owns the dialogs. May be null, then the dialogs get a shared
		/// owner frame.
		/// </summary>
		public virtual SwingReportViewer Viewer { get; set; }

		public SwingViewerContext()
		{
		}

		public SwingViewerContext(SwingReportViewer viewer)
		{
			Viewer = viewer;
		}

		public virtual void ShowInfo()
		{
			Window window = ViewerWidgets.FindParentWindow(Viewer);
			VersionDialog dialog;
			if (window is Frame)
			{
				dialog = new VersionDialog((Frame)window);
			}
			else
			{
				dialog = new VersionDialog((Dialog)window);
			}
			// Modal: returns when the dialog is closed.
			dialog.setVisible(true);
		}

		/// <summary>
		/// The error dialog is modal, so it is opened later on the event thread and the caller,
		/// often a worker thread, goes on at once.
		/// </summary>
		public virtual void ShowError(System.Exception t, object obj)
		{
			SwingUtilities.invokeLater(new ErrorDisplayTask(this, t));
		}

		/// <summary>
		/// The flag marks an error message, as the callers pass it.
		/// </summary>
		public virtual void ShowStatusMessage(ReportView rv, string str, bool b)
		{
			rv.GetStatusBar().SetStatusMessage(str, b);
		}

		/// <summary>
		/// Prints all pages after the print dialog.
		/// </summary>
		public virtual void Print(ReportView rv)
		{
			rv.Print(1, int.MaxValue, true);
		}

		public virtual void Export(ReportView rv)
		{
			rv.Export();
		}

		/// <summary>
		/// Opens the URL in the viewer's browser window. The properties are appended as query
		/// parameters with URL-encoded values; "stacktrace" always comes last.
		/// </summary>
		public virtual void ShowUrl(string str, Properties p)
		{
			string address = str;
			if (p != null && p.size() > 0)
			{
				java.lang.StringBuffer stringBuffer = new java.lang.StringBuffer();
				stringBuffer.append(str);
				stringBuffer.append(str.IndexOf('?') < 0 ? '?' : '&');
				bool first = true;
				Enumeration enumeration = p.keys();
				while (enumeration.hasMoreElements())
				{
					string key = (string)enumeration.nextElement();
					if (key.Equals("stacktrace"))
					{
						continue;
					}
					if (!first)
					{
						stringBuffer.append('&');
					}
					first = false;
					stringBuffer.append(key).append('=').append(Encode(p.getProperty(key)));
				}
				string stackTrace = p.getProperty("stacktrace");
				if (stackTrace != null)
				{
					if (!first)
					{
						stringBuffer.append('&');
					}
					stringBuffer.append("stacktrace=").append(Encode(stackTrace));
				}
				address = stringBuffer.toString();
			}
			URL url = new URL(address);
			if (urlFrame == null)
			{
				urlFrame = new HtmlViewerFrame();
			}
			urlFrame.Navigate(url);
			SwingUtilities.invokeLater(new ShowFrameTask(this, urlFrame));
		}

		/// <summary>
		/// Runs the prompt dialog and waits for it. True when the user confirmed the values, which
		/// then become the report properties prompt&lt;name&gt; (AcceptPrompts stores none); false
		/// when the dialog was canceled.
		/// </summary>
		public virtual bool ShowPrompts(PromptData[] pdarr, RenderData rd)
		{
			SwingPromptDialog dialog = new SwingPromptDialog();
			dialog.Execute(Viewer, Viewer, pdarr, rd);
			if (dialog.WasCanceled())
			{
				return false;
			}
			SwingPromptDialog.StoreParameters(rd, SwingPromptDialog.GetPrompts(dialog));
			return true;
		}

		private static string Encode(string value)
		{
			try
			{
				return URLEncoder.encode(value, "UTF-8");
			}
			catch (UnsupportedEncodingException)
			{
				return value;
			}
		}
	}
}
