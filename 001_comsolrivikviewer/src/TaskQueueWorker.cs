/*
 * Runs queued Runnables one at a time, first in first out, on the worker thread of its
 * ProgressTask base. Enqueue appends under the list's lock and notifies, and run pulls each task
 * through NextTask. NextTask waits while the queue is empty and calls CheckInterrupted, which
 * stops on cancellation or once the owner component's window is gone. Cancel trims the queue and
 * interrupts the thread, and TotalProgress follows the queue size.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace com.solrivik.viewer
{
	[SourceFile("SourceFile")]
	public class TaskQueueWorker : ProgressTask
	{
		/// <summary>
		/// It is volatile and followed by a memory barrier on writes, so the worker thread sees a
		/// cancel made from another thread.
		/// </summary>
		private volatile bool cancelled;

		internal javax.swing.JComponent ownerComponent;

		private string name;

		/// <summary>
		/// Becomes true once the owner's root pane is seen displayable. Only after that does a
		/// missing or hidden root pane count as interruption, so a worker created before its
		/// component is shown keeps running.
		/// </summary>
		private bool wasDisplayed;

		internal java.lang.Runnable currentTask;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private java.util.List tasks;

		protected internal virtual java.util.List GetPendingTasks()
		{
			return tasks;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 77, 102, 103 })]
		protected internal override void CleanUp()
		{
			base.CleanUp();
			currentTask = null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 13, 159, 26, 139, 127, 8, 135 })]
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		[Throws(new string[] { "java.lang.InterruptedException" })]
		private void CheckInterrupted()
		{
			if (cancelled || (wasDisplayed && ownerComponent != null && (ownerComponent.getRootPane() == null || !ownerComponent.getRootPane().isDisplayable())))
			{
				throw new java.lang.InterruptedException();
			}
			if (ownerComponent != null && ownerComponent.getRootPane() != null && ownerComponent.getRootPane().isDisplayable())
			{
				wasDisplayed = true;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			23, 205, 103, 110, 134, 109, 102, 103, 147, 119
		})]
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		[Throws(new string[] { "java.lang.Exception" })]
		private java.lang.Runnable NextTask()
		{
			// Holding the tasks lock across the size check and the removal makes them one step.
			// wait releases the lock so Enqueue can add and notify.
			lock (tasks)
			{
				currentTask = null;
				if (tasks.size() > 0)
				{
					CheckInterrupted();
				}
				while (tasks.size() == 0)
				{
					CheckInterrupted();
					TotalProgress = 0;
					// A wait of at most five seconds lets CheckInterrupted notice a closed owner
					// window even when no notify comes. Cancel's interrupt ends the wait with
					// InterruptedException.
					java.lang.Object.instancehelper_wait(tasks, 5000L);
				}
				return (java.lang.Runnable)tasks.@remove(0);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			41, 109, 110, 114, 107, 141, 111
		})]
		internal void RetainFirstTask()
		{
			lock (tasks)
			{
				if (tasks.size() > 0)
				{
					// Keeps only the head of the queue; an empty queue is left as is.
					java.lang.Runnable first = (java.lang.Runnable)tasks.@get(0);
					tasks.clear();
					tasks.@add(first);
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 184, 234, 42, 235, 69, 240, 70, 238, 76,
			103, 103, 152, 135
		})]
		public TaskQueueWorker(ReportView reportView, javax.swing.JComponent jComponent, int type) : base(reportView, type)
		{
			name = "Worker";
			tasks = java.util.Collections.synchronizedList(new java.util.ArrayList());
			cancelled = false;
			System.Threading.Thread.MemoryBarrier();
			Indeterminate = true;
			ownerComponent = jComponent;
			if (jComponent != null && jComponent.getRootPane() != null && jComponent.getRootPane().isDisplayable())
			{
				wasDisplayed = true;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			2, 99, 144, 109, 109, 113, 107, 111
		})]
		internal void Enqueue(java.lang.Runnable runnable)
		{
			if (runnable == null)
			{
				string message = "Runnable is null";
				throw new java.lang.NullPointerException(message);
			}
			lock (tasks)
			{
				tasks.@add(runnable);
				TotalProgress = tasks.size();
				java.lang.Object.instancehelper_notify(tasks);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			55, 109, 112, 116, 109, 228, 61, 230, 70, 111
		})]
		internal void RemoveInstancesOf(java.lang.Class eClass)
		{
			lock (tasks)
			{
				int num = 0;
				while (num < tasks.size())
				{
					if (eClass.isInstance(tasks.@get(num)))
					{
						tasks.@remove(num);
						// Stepping back after a removal makes the element that shifted into this
						// slot get checked. For [A, B] with A removed at 0, num goes to -1 and
						// then 0, which now holds B.
						num--;
					}
					num++;
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			83, 150, 108, 107, 255, 12, 81, 228, 69, 250,
			43, 97, 106, 235, 83, 73, 229, 48, 98, 159,
			9, 106, 237, 76, 75, 231, 55, 199, 228, 69,
			240, 57, 98, 103, 228, 69, 236, 61, 106, 139,
			73, 98, 98
		})]
		public override void run()
		{
			try
			{
				while (!java.lang.Thread.currentThread().isInterrupted() && !cancelled)
				{
					try
					{
						currentTask = NextTask();
						currentTask.run();
						TotalProgress = tasks.size();
					}
					catch (java.lang.InterruptedException)
					{
						break;
					}
					catch (ViewerException ex)
					{
						// A message containing "interrupted" or "Rendering was stopped" ends the
						// worker with status 2. Any other failure is logged, and the loop takes
						// the next task.
						if (java.lang.String.instancehelper_indexOf(java.lang.Throwable.instancehelper_getMessage(ex), "interrupted") == -1 && java.lang.String.instancehelper_indexOf(java.lang.Throwable.instancehelper_getMessage(ex), "Rendering was stopped") == -1)
						{
							ViewerUtils.PrintStackTrace(ex);
						}
						else
						{
							ViewerUtils.Debug("Interrupted worker thread");
							Status = 2;
							return;
						}
					}
					catch (System.Exception ex2)
					{
						ViewerUtils.PrintStackTrace(ex2);
					}
				}
				ViewerUtils.Debug("Interrupted worker thread");
				Status = 2;
			}
			finally
			{
				// CleanUp runs on every exit path and clears currentTask.
				CleanUp();
			}
		}

		public override string GetName()
		{
			return name;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			120, 102, 104, 139, 103, 110
		})]
		public override void Cancel()
		{
			// Queued tasks beyond the first are dropped before the thread is interrupted. worker
			// comes from the base class, and the interrupt is skipped when it is null.
			RetainFirstTask();
			if (worker != null)
			{
				worker.interrupt();
			}
			Status = 3;
			cancelled = true;
			System.Threading.Thread.MemoryBarrier();
		}

		public virtual void SetName(string text)
		{
			name = text;
		}
	}
}
