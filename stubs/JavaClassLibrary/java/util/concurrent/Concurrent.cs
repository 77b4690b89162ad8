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
}

namespace java.util.concurrent.atomic
{
	public class AtomicInteger : Number
	{
		private int value;
		public AtomicInteger() { }
		public AtomicInteger(int initialValue) { value = initialValue; }
		public int get() => Volatile.Read(ref value);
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
		public override string toString() => get() ? "true" : "false";
	}

	public class AtomicReference : java.lang.Object, java.io.Serializable
	{
		private object value;
		public AtomicReference() { }
		public AtomicReference(object initialValue) { value = initialValue; }
		public object get() => Volatile.Read(ref value);
		public override string toString() => java.lang.String.valueOf(get());
	}
}
