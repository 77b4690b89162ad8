using System;
using com.solrivik.viewer.archive;
using IKVM.Runtime;

namespace com.solrivik.viewer
{
	/// <summary>
	/// Reads a report archive file (.jra, or a .jar holding one) on its own thread and opens it as
	/// a new report view of the viewer. The view is added on the event thread; the task is
	/// finished only once the view is there.
	/// </summary>
	public class ArchiveLoadTask : ProgressTask
	{
		private readonly ReportViewer viewer;

		private readonly java.io.File file;

		public ArchiveLoadTask(ReportViewer viewer, java.io.File file) : base(viewer.GetComponent(), viewer.ViewerContext, 0)
		{
			this.viewer = viewer;
			this.file = file;
			viewer.GetProgressPool().RegisterProgress(this);
		}

		public override string GetName()
		{
			return "ArchiveLoad";
		}

		public override void Cancel()
		{
			Status = 3;
			if (worker != null)
			{
				worker.interrupt();
			}
		}

		public override void run()
		{
			try
			{
				RenderData data;
				java.io.InputStream input = new java.io.FileInputStream(this.file);
				try
				{
					data = ArchiveFactory.Load(input);
				}
				finally
				{
					input.close();
				}
				if (IsCanceled())
				{
					return;
				}
				javax.swing.SwingUtilities.invokeAndWait(new AddViewTask(this.viewer, data));
				Status = 2;
			}
			catch (System.Exception ex)
			{
				System.Exception error = ByteCodeHelper.MapException<System.Exception>(ex, ByteCodeHelper.MapFlags.None);
				if (!IsCanceled())
				{
					ShowError(error);
				}
			}
			finally
			{
				CleanUp();
			}
		}

		/// <summary>
		/// Adds the loaded archive as a new view; runs on the event thread.
		/// </summary>
		private sealed class AddViewTask : java.lang.Object, java.lang.Runnable
		{
			private readonly ReportViewer viewer;

			private readonly RenderData data;

			internal AddViewTask(ReportViewer viewer, RenderData data)
			{
				this.viewer = viewer;
				this.data = data;
			}

			public void run()
			{
				this.viewer.AddNewReportView(this.data);
			}
		}
	}
}
