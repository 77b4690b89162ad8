// Stand-in for IKVM's Java class library (java.lang.Thread, ThreadLocal), which no registry here serves.
// Each Java thread is a real System.Threading.Thread; interrupt keeps Java's flag and wakes blocking waits.
using SysThread = global::System.Threading.Thread;

namespace java.lang
{
	public class Thread : Object, Runnable
	{
		public const int NORM_PRIORITY = 5;

		private static int threadNumber;
		[global::System.ThreadStatic] private static Thread current;

		private readonly Runnable target;
		private SysThread thread;
		private string name;
		private bool daemon;
		private int priority = NORM_PRIORITY;
		private volatile bool interruptFlag;
		private volatile bool started;
		private volatile bool finished;
		private readonly object stateLock = new object();
		private UncaughtExceptionHandler handler;

		public Thread() : this((Runnable)null, (string)null) { }
		public Thread(Runnable target) : this(target, (string)null) { }
		public Thread(string name) : this((Runnable)null, name) { }
		/// <summary>
		/// Only the daemon flag is taken from the creating thread. A Java thread also starts with
		/// its creator's priority, but here priority always starts at 5.
		/// </summary>
		public Thread(Runnable target, string name)
		{
			this.target = target;
			this.name = name ?? "Thread-" + global::System.Threading.Interlocked.Increment(ref threadNumber);
			Thread parent = current;
			if (parent != null) daemon = parent.daemon;
		}

		private Thread(SysThread existing)
		{
			thread = existing;
			name = existing.Name ?? (existing.ManagedThreadId == 1 ? "main" : "Thread-" + global::System.Threading.Interlocked.Increment(ref threadNumber));
			daemon = existing.IsBackground;
			started = true;
		}

		public static Thread currentThread()
		{
			if (current == null) current = new Thread(SysThread.CurrentThread);
			return current;
		}

		public virtual void run()
		{
			if (target != null) target.run();
		}

		/// <summary>
		/// Each call starts a new system thread, whereas Java throws IllegalThreadStateException
		/// when start is called a second time.
		/// </summary>
		public virtual void start()
		{
			lock (stateLock)
			{
				started = true;
				thread = new SysThread(Body) { IsBackground = daemon, Name = name };
				thread.Start();
			}
		}

		private void Body()
		{
			current = this;
			try
			{
				run();
			}
			catch (global::System.Exception e)
			{
				if (handler != null) handler.uncaughtException(this, e);
				else
				{
					System.err.print("Exception in thread \"" + name + "\" ");
					Throwable.instancehelper_printStackTrace(e);
				}
			}
			finally
			{
				finished = true;
			}
		}

		// Java interrupts only wake sleep/wait/join; a .NET interrupt is sent only while the thread is in one of
		// those, so it never surfaces from an unrelated lock.
		public virtual void interrupt()
		{
			interruptFlag = true;
			global::System.Threading.Interlocked.MemoryBarrier();
			SysThread t = thread;
			if (t != null && started && !finished && global::System.Threading.Volatile.Read(ref inJavaWait) != 0) t.Interrupt();
		}

		private int inJavaWait;

		internal static void Blocking(global::System.Action wait, string message)
		{
			Thread t = currentThread();
			global::System.Threading.Interlocked.Exchange(ref t.inJavaWait, 1);
			try
			{
				if (t.interruptFlag)
				{
					t.interruptFlag = false;
					throw new InterruptedException(message);
				}
				wait();
			}
			catch (global::System.Threading.ThreadInterruptedException)
			{
				t.interruptFlag = false;
				throw new InterruptedException(message);
			}
			finally
			{
				global::System.Threading.Interlocked.Exchange(ref t.inJavaWait, 0);
				if (t.interruptFlag)
				{
					// an interrupt that came as the wait ended stays a Java flag only
					try { SysThread.Sleep(0); } catch (global::System.Threading.ThreadInterruptedException) { }
				}
			}
		}

		public virtual bool isInterrupted() => interruptFlag;

		public static void sleep(long millis)
		{
			Blocking(() => SysThread.Sleep(global::System.TimeSpan.FromMilliseconds(millis)), "sleep interrupted");
		}

		public static void yield() => SysThread.Yield();

		public bool isAlive() => started && !finished && thread != null && thread.IsAlive;

		public void setDaemon(bool on)
		{
			daemon = on;
			if (thread != null) thread.IsBackground = on;
		}

		/// <summary>
		/// Values outside 1 to 10 are mapped to a .NET priority rather than refused, whereas Java
		/// throws IllegalArgumentException for them.
		/// </summary>
		public void setPriority(int newPriority)
		{
			priority = newPriority;
			if (thread != null)
			{
				try { thread.Priority = newPriority <= 2 ? global::System.Threading.ThreadPriority.Lowest : newPriority < 5 ? global::System.Threading.ThreadPriority.BelowNormal : newPriority == 5 ? global::System.Threading.ThreadPriority.Normal : newPriority < 9 ? global::System.Threading.ThreadPriority.AboveNormal : global::System.Threading.ThreadPriority.Highest; }
				catch (global::System.Threading.ThreadStateException) { }
			}
		}

		/// <summary>
		/// The group part always reads main here, whereas Java prints the name of the thread's
		/// actual group.
		/// </summary>
		public override string toString() => "Thread[" + name + "," + priority + ",main]";

		public interface UncaughtExceptionHandler
		{
			void uncaughtException(Thread t, global::System.Exception e);
		}
	}

	public class ThreadLocal : Object
	{
		private readonly global::System.Threading.ThreadLocal<object> slot;

		public ThreadLocal() { slot = new global::System.Threading.ThreadLocal<object>(() => initialValue()); }

		protected virtual object initialValue() => null;
	}
}
