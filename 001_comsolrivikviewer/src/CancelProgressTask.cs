/*
 * Cancels a data fetch through its owning DataFetchWorker. It stops the loader's report data,
 * empties the pending-task list, interrupts and drops a live worker thread, and then tells the
 * loader the load was canceled.
 */
using System;

namespace com.solrivik.viewer
{
	sealed class CancelProgressTask : java.lang.Object, java.lang.Runnable
	{
		internal CancelProgressTask(DataFetchWorker fetchWorker)
		{
			this.owner = fetchWorker;
		}
		
		public void  run()
		{
			try
			{
				this.owner.loader.GetReportData().Stop();
				java.util.List list = this.owner.GetPendingTasks();
				list.clear();
				if (this.owner.worker != null && this.owner.worker.isAlive())
				{
					this.owner.worker.interrupt();
					this.owner.worker = null;
				}
				this.owner.loader.NotifyLoadCanceled();
			}
			catch (ViewerException)
			{
				ViewerUtils.Debug("progress canceled");
			}
		}
		
		private readonly DataFetchWorker owner;
	}
}
