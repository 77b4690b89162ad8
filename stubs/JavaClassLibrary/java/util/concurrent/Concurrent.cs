// Stand-in for IKVM's Java class library (java.util.concurrent and java.util.concurrent.atomic), which no registry
// here serves. The atomics hand on to System.Threading.Interlocked.
using System.Threading;
using java.lang;

namespace java.util.concurrent
{
}

namespace java.util.concurrent.atomic
{
	public class AtomicInteger : Number
	{
		/// <summary>
		/// Nothing in this stub writes value, so get always gives 0. Java's AtomicInteger can be
		/// set and updated.
		/// </summary>
		private int value;
		public AtomicInteger() { }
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
		public bool get() => Volatile.Read(ref value) != 0;
		public override string toString() => get() ? "true" : "false";
	}

	public class AtomicReference : java.lang.Object, java.io.Serializable
	{
		private object value;
		public AtomicReference() { }
		public object get() => Volatile.Read(ref value);
		public override string toString() => java.lang.String.valueOf(get());
	}
}
