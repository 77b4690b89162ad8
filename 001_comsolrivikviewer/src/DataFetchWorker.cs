/*
 * Queue-based worker bound to one DocumentView. Cancelling it also marks that view's load as
 * cancelled and tells the user before the inherited task queue is stopped.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace com.solrivik.viewer
{
	[SourceFile("SourceFile")]
	public class DataFetchWorker : TaskQueueWorker
	{
		internal DocumentView loader;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 157, 112, 103 })]
		internal DataFetchWorker(DocumentView documentView, javax.swing.JComponent jComponent)
			: base(documentView.GetSwingReportView(), jComponent, 0)
		{
			loader = documentView;
		}

		public override string GetName()
		{
			return "Worker - DataFetcher";
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 165, 108, 108, 103, 108, 220, 245, 83, 209,
			2, 97, 138
		})]
		public override void Cancel()
		{
			try
			{
				loader.SetLoadCanceled(true);
				loader.SetPendingFlag(false);
				Status = 3;
				SwingReportView swingReportView = loader.GetSwingReportView();
				swingReportView.GetReportViewer().ViewerContext.ShowStatusMessage(swingReportView, com.solrivik.viewer.i18n.Localizer.GetString("error.loading.canceled"), true);
				// A CancelProgressTask for this worker runs on a new thread. base.Cancel then
				// trims the queue to its first task and interrupts the worker thread. A
				// ViewerException in any of these steps is only logged.
				new java.lang.Thread(new CancelProgressTask(this)).start();
				base.Cancel();
			}
			catch (ViewerException)
			{
				ViewerUtils.Debug("progress canceled");
			}
		}
	}
}
