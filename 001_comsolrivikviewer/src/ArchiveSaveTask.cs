using System;
using com.solrivik.viewer.archive;
using IKVM.Runtime;

namespace com.solrivik.viewer
{
	/// <summary>
	/// Writes the report of a view into a report archive file on its own thread. A name ending in
	/// ".jar" asks for the archive together with the viewer (ArchiveFactory.StoreWithViewer),
	/// any other name for the plain archive (ArchiveFactory.Store). The pages are fetched through
	/// a copy of the view's data, so canceling can stop that copy without touching the view.
	/// </summary>
	public class ArchiveSaveTask : ProgressTask
	{
		private readonly java.io.File file;

		private RenderData data;

		public ArchiveSaveTask(ReportView view, java.io.File file) : base(view, 2)
		{
			this.file = file;
		}

		public override string GetName()
		{
			return "ArchiveSave";
		}

		public override void Cancel()
		{
			Status = 3;
			RenderData copy = this.data;
			if (copy != null)
			{
				copy.Stop();
			}
			if (worker != null)
			{
				worker.interrupt();
			}
		}

		public override void run()
		{
			try
			{
				RenderData source = GetReportView().GetReportData();
				RenderData copy = source.GetCopy();
				this.data = (copy != null) ? copy : source;
				java.io.OutputStream output = new java.io.FileOutputStream(this.file);
				try
				{
					if (this.file.getName().ToLowerInvariant().EndsWith(".jar", StringComparison.Ordinal))
					{
						ArchiveFactory.StoreWithViewer(output, this.data);
					}
					else
					{
						ArchiveFactory.Store(output, this.data);
					}
				}
				finally
				{
					output.close();
				}
				if (!IsCanceled())
				{
					Status = 2;
				}
			}
			catch (System.Exception ex)
			{
				System.Exception error = ByteCodeHelper.MapException<System.Exception>(ex, ByteCodeHelper.MapFlags.None);
				// A half-written archive is of no use, so it does not stay behind.
				this.file.delete();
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
	}
}
