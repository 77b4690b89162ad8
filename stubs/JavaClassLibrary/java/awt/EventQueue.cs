// Stand-in for IKVM's Java class library (java.awt.EventQueue), headless AWT: ONE event thread ("AWT-EventQueue-0").
// The thread is a .NET background thread while no window is displayable and a foreground thread while one is, so the
// program stays alive while a frame is shown (as the JVM does) and may end once all windows are disposed.
// After each batch of events the shown windows' text pictures are refreshed (Screen.cs).
using System.Collections.Generic;
using System.Threading;

namespace java.awt
{
	public class EventQueue : java.lang.Object
	{
		private static readonly object sync = new object();
		private static readonly LinkedList<AWTEvent> queue = new LinkedList<AWTEvent>();
		private static Thread thread;
		private static long mostRecentEventTime = System.DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
		[System.ThreadStatic] private static AWTEvent currentEvent;
		private static int nesting;

		public EventQueue()
		{
		}

		private static void EnsureThread()
		{
			if (thread != null) return;
			lock (sync)
			{
				if (thread != null) return;
				var t = new Thread(Loop) { Name = "AWT-EventQueue-0", IsBackground = !Window.AnyDisplayable() };
				thread = t;
				t.Start();
			}
		}

		internal static void UpdateKeepAlive()
		{
			EnsureThread();
			bool keep = Window.AnyDisplayable();
			try
			{
				thread.IsBackground = !keep;
			}
			catch (ThreadStateException)
			{
			}
		}

		internal static void PostEvent(AWTEvent e)
		{
			EnsureThread();
			lock (sync)
			{
				queue.AddLast(e);
				Monitor.PulseAll(sync);
			}
		}

		internal static void Wake()
		{
			lock (sync) Monitor.PulseAll(sync);
		}

		public static void invokeLater(java.lang.Runnable runnable)
		{
			PostEvent(new java.awt.@event.InvocationEvent(Toolkit.getDefaultToolkit(), runnable));
		}

		public static void invokeAndWait(java.lang.Runnable runnable)
		{
			if (isDispatchThread()) throw new java.lang.Error("invokeAndWait on the event thread would wait for itself");
			var notifier = new object();
			var ev = new java.awt.@event.InvocationEvent(Toolkit.getDefaultToolkit(), runnable, notifier, true);
			lock (notifier)
			{
				PostEvent(ev);
				while (!ev.isDispatched()) Monitor.Wait(notifier);
			}
			System.Exception ex = ev.CaughtException;
			if (ex != null) throw new java.lang.reflect.InvocationTargetException(ex);
		}

		public static bool isDispatchThread() { return thread != null && Thread.CurrentThread == thread; }

		private static void Loop()
		{
			while (true)
			{
				RunBatch(null, Timeout.Infinite);
			}
		}

		// Dispatches queued events until the queue is empty (then refreshes the pictures), waiting up to waitMs for the first.
		private static bool RunBatch(System.Func<bool> stop, int waitMs)
		{
			AWTEvent e;
			lock (sync)
			{
				while (queue.Count == 0)
				{
					if (stop != null && stop()) return false;
					if (!Monitor.Wait(sync, waitMs == Timeout.Infinite ? 1000 : waitMs) && waitMs != Timeout.Infinite) return false;
				}
			}
			while (true)
			{
				if (stop != null && stop()) return true;
				lock (sync)
				{
					if (queue.Count == 0) break;
					e = queue.First.Value;
					queue.RemoveFirst();
				}
				Dispatch(e);
			}
			if (nesting == 0 || stop != null) Screen.AfterBatch();
			return true;
		}

		// Runs a nested event loop on the event thread until done() answers true (modal dialogs).
		internal static void PumpUntil(System.Func<bool> done)
		{
			nesting++;
			try
			{
				while (!done())
				{
					RunBatch(done, 100);
				}
			}
			finally
			{
				nesting--;
			}
		}

		private static void Dispatch(AWTEvent e)
		{
			AWTEvent previous = currentEvent;
			currentEvent = e;
			if (e is java.awt.@event.InputEvent ie) Interlocked.Exchange(ref mostRecentEventTime, ie.getWhen());
			else if (e is java.awt.@event.ActionEvent ae) Interlocked.Exchange(ref mostRecentEventTime, ae.getWhen());
			try
			{
				if (e is ActiveEvent active) active.dispatch();
				else if (e.getSource() is Component c) c.dispatchEvent(e);
			}
			catch (System.Exception ex)
			{
				Report(ex);
			}
			finally
			{
				currentEvent = previous;
			}
		}

		// An exception on the event thread is printed and the thread goes on, as in Java.
		internal static void Report(System.Exception ex)
		{
			try
			{
				java.lang.System.err.print("Exception in thread \"AWT-EventQueue-0\" ");
				java.lang.Throwable.instancehelper_printStackTrace(ex);
			}
			catch (System.Exception)
			{
			}
		}
	}
}
