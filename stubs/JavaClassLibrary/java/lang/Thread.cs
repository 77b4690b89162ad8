// Stand-in for IKVM's Java class library (java.lang.Thread, ThreadLocal), which no registry here serves.
// Each Java thread is a real System.Threading.Thread; interrupt keeps Java's flag and wakes blocking waits.
using SysThread = global::System.Threading.Thread;

namespace java.lang
{
	public class Thread : Object, Runnable
	{
		public const int MIN_PRIORITY = 1;
		public const int NORM_PRIORITY = 5;
		public const int MAX_PRIORITY = 10;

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
		public Thread(Runnable target, string name)
		{
			this.target = target;
			this.name = name ?? "Thread-" + global::System.Threading.Interlocked.Increment(ref threadNumber);
			Thread parent = current;
			if (parent != null) daemon = parent.daemon;
		}
		public Thread(ThreadGroup group, Runnable target) : this(target, (string)null) { }
		public Thread(ThreadGroup group, Runnable target, string name) : this(target, name) { }
		public Thread(ThreadGroup group, string name) : this((Runnable)null, name) { }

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

		public virtual void start()
		{
			lock (stateLock)
			{
				if (started) throw new IllegalThreadStateException();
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

		public static bool interrupted()
		{
			Thread t = currentThread();
			bool was = t.interruptFlag;
			ClearInterrupt();
			return was;
		}

		internal static void ClearInterrupt() => currentThread().interruptFlag = false;

		public static void sleep(long millis)
		{
			if (millis < 0) throw new IllegalArgumentException("timeout value is negative");
			Blocking(() => SysThread.Sleep(global::System.TimeSpan.FromMilliseconds(millis)), "sleep interrupted");
		}

		public static void sleep(long millis, int nanos) => sleep(millis + (nanos > 0 ? 1 : 0));
		public static void yield() => SysThread.Yield();
		public static void MemoryBarrier() => SysThread.MemoryBarrier();

		public void join() => join(0);

		public void join(long millis)
		{
			SysThread t = thread;
			if (t == null || !started || ReferenceEquals(t, SysThread.CurrentThread)) return;
			Blocking(() =>
			{
				if (millis == 0) t.Join();
				else t.Join(global::System.TimeSpan.FromMilliseconds(millis));
			}, null);
		}

		public bool isAlive() => started && !finished && thread != null && thread.IsAlive;
		public bool isDaemon() => daemon;

		public void setDaemon(bool on)
		{
			if (started && thread != null && thread.IsAlive && !ReferenceEquals(thread, SysThread.CurrentThread)) throw new IllegalThreadStateException();
			daemon = on;
			if (thread != null) thread.IsBackground = on;
		}

		public string getName() => name;

		public void setName(string name)
		{
			this.name = name;
		}

		public int getPriority() => priority;

		public void setPriority(int newPriority)
		{
			if (newPriority < MIN_PRIORITY || newPriority > MAX_PRIORITY) throw new IllegalArgumentException();
			priority = newPriority;
			if (thread != null)
			{
				try { thread.Priority = newPriority <= 2 ? global::System.Threading.ThreadPriority.Lowest : newPriority < 5 ? global::System.Threading.ThreadPriority.BelowNormal : newPriority == 5 ? global::System.Threading.ThreadPriority.Normal : newPriority < 9 ? global::System.Threading.ThreadPriority.AboveNormal : global::System.Threading.ThreadPriority.Highest; }
				catch (global::System.Threading.ThreadStateException) { }
			}
		}

		public long getId() => thread == null ? 0 : thread.ManagedThreadId;
		public ThreadGroup getThreadGroup() => ThreadGroup.Main;
		public ClassLoader getContextClassLoader() => ClassLoader.getSystemClassLoader();
		public void setContextClassLoader(ClassLoader cl) { }

		public void setUncaughtExceptionHandler(UncaughtExceptionHandler h) => handler = h;

		public override string toString() => "Thread[" + name + "," + priority + ",main]";

		public interface UncaughtExceptionHandler
		{
			void uncaughtException(Thread t, global::System.Exception e);
		}
	}

	public class ThreadGroup : Object
	{
		internal static readonly ThreadGroup Main = new ThreadGroup("main");
		private readonly string name;
		public ThreadGroup(string name) { this.name = name; }
		public string getName() => name;
	}

	public class ThreadLocal : Object
	{
		private readonly global::System.Threading.ThreadLocal<object> slot;

		public ThreadLocal() { slot = new global::System.Threading.ThreadLocal<object>(() => initialValue()); }

		protected virtual object initialValue() => null;
		public virtual object get() => slot.Value;
		public virtual void set(object value) => slot.Value = value;
		public virtual void remove() => slot.Value = initialValue();
	}
}
