// Stand-in for IKVM's Java class library (java.lang.Object and the core interfaces), which no registry here serves.
// Java's object protocol (toString/equals/hashCode) is bridged onto .NET's so .NET collections honour it.
namespace java.lang
{
	public class Object
	{
		public Object() { }

		// IKVM gives serializable Java classes this .NET serialization constructor; subclasses chain to it.
		protected Object(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) { }

		public virtual string toString()
		{
			return getClass().getName() + "@" + Integer.toHexString(hashCode());
		}

		public virtual bool equals(object obj)
		{
			return ReferenceEquals(this, obj);
		}

		public virtual int hashCode()
		{
			return global::System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
		}

		public Class getClass()
		{
			return Class.FromType(GetType());
		}

		public override string ToString() => toString();
		public override bool Equals(object obj) => equals(obj);
		public override int GetHashCode() => hashCode();

		public void wait() => instancehelper_wait(this);
		public void wait(long timeout) => instancehelper_wait(this, timeout);
		/// <summary>
		/// Unlike java.lang.Object, which has an instance notify() beside notifyAll(), this stub
		/// gives notify only through the static instancehelper_notify.
		/// </summary>
		public void notifyAll() => instancehelper_notifyAll(this);

		// Helpers IKVM emits for Object calls on references typed as System.Object (strings, boxes, arrays, .NET objects).
		public static string instancehelper_toString(object o)
		{
			switch (o)
			{
				case null: throw new NullPointerException();
				case string s: return s;
				case Object jo: return jo.toString();
				case global::System.Exception e: return Throwable.instancehelper_toString(e);
				case bool b: return b ? "true" : "false";
				case double d: return Double.toString(d);
				case float f: return Float.toString(f);
				case global::System.IFormattable fm when o.GetType().IsPrimitive: return fm.ToString(null, global::System.Globalization.CultureInfo.InvariantCulture);
				case global::System.Array a: return instancehelper_getClass(a).getName() + "@" + Integer.toHexString(instancehelper_hashCode(a));
				default: return o.ToString();
			}
		}

		public static bool instancehelper_equals(object o, object other)
		{
			if (o == null) throw new NullPointerException();
			if (o is Object jo) return jo.equals(other);
			if (o is string s) return other is string t && s == t;
			return o.Equals(other);
		}

		public static int instancehelper_hashCode(object o)
		{
			switch (o)
			{
				case null: throw new NullPointerException();
				case Object jo: return jo.hashCode();
				case string s: return String.instancehelper_hashCode(s);
				case global::System.Array a: return global::System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(a);
				default: return o.GetHashCode();
			}
		}

		public static Class instancehelper_getClass(object o)
		{
			if (o == null) throw new NullPointerException();
			return Class.FromType(o.GetType());
		}

		public static void instancehelper_wait(object o) => instancehelper_wait(o, 0);

		public static void instancehelper_wait(object o, long timeout)
		{
			Thread.Blocking(() =>
			{
				if (timeout == 0) global::System.Threading.Monitor.Wait(o);
				else global::System.Threading.Monitor.Wait(o, global::System.TimeSpan.FromMilliseconds(timeout));
			}, null);
		}

		public static void instancehelper_notify(object o)
		{
			global::System.Threading.Monitor.Pulse(o);
		}

		public static void instancehelper_notifyAll(object o)
		{
			global::System.Threading.Monitor.PulseAll(o);
		}
	}

	public interface Runnable
	{
		void run();
	}

	public interface Cloneable
	{
	}

	// IKVM remaps java.lang.Comparable onto System.IComparable, so .NET sorting honours compareTo.
	public interface Comparable : global::System.IComparable
	{
		int compareTo(object obj);

		int global::System.IComparable.CompareTo(object obj) => compareTo(obj);
	}

	public interface Iterable
	{
		java.util.Iterator iterator();
	}

	/// <summary>
	/// Appendable declares no methods in this stub, unlike Java's, which declares the append
	/// methods.
	/// </summary>
	public interface Appendable
	{
	}

	public interface AutoCloseable
	{
		void close();
	}
}

namespace java.io
{
	// IKVM's ghost-interface spellings (Serializable.__Interface, Serializable.Cast) are kept as nested members.
	public interface Serializable
	{
		public interface __Interface : Serializable
		{
		}
	}
}

namespace java.util
{
	public interface EventListener
	{
	}
}
