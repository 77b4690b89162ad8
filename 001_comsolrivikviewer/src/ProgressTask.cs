/*
 * Base for background jobs that run on their own thread and report progress to listeners through
 * property-change events. A subclass supplies run, GetName and Cancel, and StartProgress creates
 * and starts the thread. Setting Status, TotalProgress, Progress or Indeterminate fires an event
 * that carries the old and new values. Every Status change also calls notifyAll, which wakes
 * threads blocked in WaitUntilFinished until the status is completed, canceled or error. ShowError
 * records the message, moves the task to error status and reports the exception to the viewer
 * context when one exists.
 */
using System;
using java.awt;
using java.beans;
using java.lang;

namespace com.solrivik.viewer
{
	public abstract class ProgressTask : java.lang.Object, java.lang.Runnable
	{
		public ProgressTask(ReportView rv, int i)
		{
			// Status starts at not-initialized (-1), so the later assignment of 0 is a real change
			// and fires an event.
			this.status = - 1;
			this.propertySupporter = new java.beans.PropertyChangeSupport((java.lang.Object) this);
			this.indeterminate = false;
			this.type = i;
			this.reportView = rv;
			if (rv != null)
			{
				// Only this constructor registers the task with the viewer's progress pool; the
				// other constructor takes the component and context directly and registers
				// nowhere.
				rv.GetReportViewer().GetProgressPool().RegisterProgress(this);
				this.component = rv.GetComponent();
				this.viewerContext = rv.GetReportViewer().ViewerContext;
			}
			this.Status = 0;
		}
		
		public ProgressTask(Component c, ViewerContext vc, int i)
		{
			this.status = - 1;
			this.propertySupporter = new java.beans.PropertyChangeSupport((java.lang.Object) this);
			this.indeterminate = false;
			this.type = i;
			this.viewerContext = vc;
			this.component = c;
			this.Status = 0;
		}
		
		public void  StartProgress()
		{
			// A thread that has already ended can be replaced, so a task may be started again once
			// it finishes; only a start while the thread is alive throws.
			if (this.worker != null && this.worker.isAlive())
			{
				System.String str = "Progress '" + GetName() + "' is already running";
				throw new ViewerException(str);
			}
			this.worker = new java.lang.Thread((java.lang.Runnable) this, GetName());
			this.worker.setPriority(5);
			this.Status = 1;
			this.ErrorMessage = null;
			// An indeterminate task gets a daemon thread, which does not keep the JVM alive, and a
			// total of 1, which keeps the status out of idle.
			if (this.indeterminate)
			{
				this.worker.setDaemon(true);
				this.TotalProgress = 1;
			}
			this.worker.start();
		}
		
		public virtual int GetType()
		{
			return this.type;
		}
		
		public virtual int Status
		{
			get
			{
				return this.status;
			}
			
			set
			{
				int i = this.status;
				this.status = value;
				// firePropertyChange notifies no listener when the old and new values are equal.
				this.propertySupporter.firePropertyChange(PROP_PROGRESS_STATUS, i, this.status);
				// notifyAll needs the monitor held; it wakes WaitUntilFinished callers so they
				// check IsFinished again.
				lock(this)
				{
					 base.notifyAll();
				}
			}
		}
		
		public virtual bool IsFinished()
		{
			// Completed (2), canceled (3) and error (4) count as finished; not-initialized,
			// initialized, running and idle do not.
			int i = (this.status != 3 && this.status != 2 && this.status != 4)?0:1;
			return i != 0;
		}
		
		public virtual void  WaitUntilFinished()
		{
			try
			{
				lock(this)
				{
					// The loop waits again after a spurious wake-up or a Status change that is not
					// terminal.
					while (!IsFinished())
					{
						base.wait();
					}
				}
			}
			catch (java.lang.InterruptedException)
			{
			}
		}
		
		public virtual bool Indeterminate
		{
			get
			{
				return this.indeterminate;
			}
			
			set
			{
				bool wasIndeterminate = this.indeterminate;
				this.indeterminate = value;
				this.propertySupporter.firePropertyChange(PROP_PROGRESS_INDETERMINATE, wasIndeterminate, value);
			}
		}
		
		public virtual bool IsCanceled()
		{
			return this.status == 3;
		}
		
		public virtual bool IsErrored()
		{
			return this.status == 4;
		}
		
		public virtual int TotalProgress
		{
			get
			{
				return this.totalProgress;
			}
			
			set
			{
				int i = this.totalProgress;
				this.totalProgress = value;
				// A total of 0 puts the task in idle (5), and a later nonzero total moves it from
				// idle back to running; other statuses stay as they are. For example, setting the
				// total to 0 and then 10 goes idle and then running.
				if (value == 0)
				{
					Status = 5;
				}
				else
				{
					if (Status == 5)
					{
						Status = 1;
					}
				}
				this.propertySupporter.firePropertyChange(PROP_PROGRESS_TOTAL, i, value);
			}
		}
		
		public virtual int Progress
		{
			get
			{
				return this.progress;
			}
			
			set
			{
				int i = this.progress;
				this.progress = value;
				this.propertySupporter.firePropertyChange(PROP_PROGRESS_STEP, i, this.progress);
			}
			
		}
		public virtual ReportView GetReportView()
		{
			return this.reportView;
		}
		
		public virtual System.String ErrorMessage
		{
			get
			{
				return this.errorMessage;
			}
			
			set
			{
				this.errorMessage = value;
			}
		}
		
		public virtual void  ShowError(System.Exception t)
		{
			// The message is stored before the status changes, so a listener that reacts to error
			// status can already read ErrorMessage.
			this.ErrorMessage = java.lang.Throwable.instancehelper_getMessage(t);
			this.Status = 4;
			if (this.viewerContext == null)
			{
				ViewerUtils.PrintStackTrace(t);
			}
			else
			{
				this.viewerContext.ShowError(t, this.component);
			}
		}
		
		public virtual void  addPropertyChangeListener(PropertyChangeListener pcl)
		{
			this.propertySupporter.addPropertyChangeListener(pcl);
		}
		public virtual void  removePropertyChangeListener(PropertyChangeListener pcl)
		{
			this.propertySupporter.removePropertyChangeListener(pcl);
		}
		
		protected internal virtual void  CleanUp()
		{
			// The listeners are read into an array first, so removing them does not disturb the
			// loop.
			PropertyChangeListener[] listeners = this.propertySupporter.getPropertyChangeListeners();
			for (int i = 0; i < listeners.Length; i++)
			{
				this.propertySupporter.removePropertyChangeListener(listeners[i]);
			}
		}
		
		public abstract System.String GetName();
		public abstract void  Cancel();
		public abstract void  run();
		public const int TYPE_PAGELOADER = 0;
		public const int TYPE_PRINT = 1;
		public const int TYPE_EXPORT = 2;
		public const int TYPE_SEARCH = 3;
		public const int TYPE_INVISIBLE = 4;
		public const int STATUS_NOT_INITIALIZED = - 1;
		public const int STATUS_INITIALIZED = 0;
		public const int STATUS_RUNNING = 1;
		public const int STATUS_COMPLETED = 2;
		public const int STATUS_CANCELED = 3;
		public const int STATUS_ERROR = 4;
		public const int STATUS_IDLE = 5;
		public const System.String PROP_PROGRESS_STATUS = "ProgressStatus";
		public const System.String PROP_PROGRESS_TOTAL = "ProgressTotal";
		public const System.String PROP_PROGRESS_STEP = "ProgressStep";
		public const System.String PROP_PROGRESS_INDETERMINATE = "ProgressIndeterminate";
		internal java.lang.Thread worker;
		private Component component;
		private int totalProgress;
		private int progress;
		private bool indeterminate;
		private System.String errorMessage;
		private ReportView reportView;
		private ViewerContext viewerContext;
		
		protected internal PropertyChangeSupport propertySupporter;
		private int status;
		private int type;
	}
}
