// Stand-in for IKVM's Java class library (java.util.concurrent and java.util.concurrent.atomic), which no registry
// here serves. The atomics hand on to System.Threading.Interlocked.
using System.Threading;
using java.lang;

namespace java.util.concurrent
{
	public class ExecutionException : java.lang.Exception
	{
		public ExecutionException(System.Exception cause) : base(cause) { }
		public ExecutionException(string message, System.Exception cause) : base(message, cause) { }
	}

	public class CancellationException : IllegalStateException
	{
		public CancellationException() { }
		public CancellationException(string message) : base(message) { }
	}

	public class TimeoutException : java.lang.Exception
	{
		public TimeoutException() { }
		public TimeoutException(string message) : base(message) { }
	}

	public class ConcurrentHashMap : Hashtable
	{
		public ConcurrentHashMap() { }
		public virtual object putIfAbsent(object key, object value)
		{
			lock (this)
			{
				object old = get(key);
				if (old == null) put(key, value);
				return old;
			}
		}
	}
}

namespace java.util.concurrent.atomic
{
	public class AtomicInteger : Number
	{
		private int value;
		public AtomicInteger() { }
		public AtomicInteger(int initialValue) { value = initialValue; }
		public int get() => Volatile.Read(ref value);
		public void set(int v) => Volatile.Write(ref value, v);
		public int getAndSet(int v) => Interlocked.Exchange(ref value, v);
		public bool compareAndSet(int expect, int update) => Interlocked.CompareExchange(ref value, update, expect) == expect;
		public int getAndIncrement() => Interlocked.Increment(ref value) - 1;
		public int getAndDecrement() => Interlocked.Decrement(ref value) + 1;
		public int incrementAndGet() => Interlocked.Increment(ref value);
		public int decrementAndGet() => Interlocked.Decrement(ref value);
		public int addAndGet(int delta) => Interlocked.Add(ref value, delta);
		public int getAndAdd(int delta) => Interlocked.Add(ref value, delta) - delta;
		public override int intValue() => get();
		public override long longValue() => get();
		public override float floatValue() => get();
		public override double doubleValue() => get();
		public override string toString() => Integer.toString(get());
	}

	public class AtomicLong : Number
	{
		private long value;
		public AtomicLong() { }
		public AtomicLong(long initialValue) { value = initialValue; }
		public long get() => Interlocked.Read(ref value);
		public void set(long v) => Interlocked.Exchange(ref value, v);
		public long getAndSet(long v) => Interlocked.Exchange(ref value, v);
		public bool compareAndSet(long expect, long update) => Interlocked.CompareExchange(ref value, update, expect) == expect;
		public long incrementAndGet() => Interlocked.Increment(ref value);
		public long decrementAndGet() => Interlocked.Decrement(ref value);
		public long getAndIncrement() => Interlocked.Increment(ref value) - 1;
		public long addAndGet(long delta) => Interlocked.Add(ref value, delta);
		public override int intValue() => (int)get();
		public override long longValue() => get();
		public override float floatValue() => get();
		public override double doubleValue() => get();
		public override string toString() => Long.toString(get());
	}

	public class AtomicBoolean : java.lang.Object, java.io.Serializable
	{
		private int value;
		public AtomicBoolean() { }
		public AtomicBoolean(bool initialValue) { value = initialValue ? 1 : 0; }
		public bool get() => Volatile.Read(ref value) != 0;
		public void set(bool v) => Volatile.Write(ref value, v ? 1 : 0);
		public bool getAndSet(bool v) => Interlocked.Exchange(ref value, v ? 1 : 0) != 0;
		public bool compareAndSet(bool expect, bool update) => Interlocked.CompareExchange(ref value, update ? 1 : 0, expect ? 1 : 0) == (expect ? 1 : 0);
		public override string toString() => get() ? "true" : "false";
	}

	public class AtomicReference : java.lang.Object, java.io.Serializable
	{
		private object value;
		public AtomicReference() { }
		public AtomicReference(object initialValue) { value = initialValue; }
		public object get() => Volatile.Read(ref value);
		public void set(object v) => Volatile.Write(ref value, v);
		public object getAndSet(object v) => Interlocked.Exchange(ref value, v);
		public bool compareAndSet(object expect, object update) => ReferenceEquals(Interlocked.CompareExchange(ref value, update, expect), expect);
		public override string toString() => java.lang.String.valueOf(get());
	}
}
