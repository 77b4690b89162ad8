// Stand-in for IKVM's Java class library (java.lang.Throwable and the java.lang exceptions), which no registry here serves.
// Throwable derives from System.Exception, so Java exceptions are thrown and caught as .NET exceptions.
using SysException = global::System.Exception;

namespace java.lang
{
	public class Throwable : SysException
	{
		private string text;
		private SysException cause;

		public Throwable() { }
		public Throwable(string message) { text = message; }
		public Throwable(string message, SysException cause) : base(message, cause) { text = message; this.cause = cause; }
		protected Throwable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

		public virtual string getMessage() => text;
		public virtual string getLocalizedMessage() => getMessage();
		public virtual Throwable getCause() => cause == null ? null : IKVM.Runtime.ByteCodeHelper.MapException<Throwable>(cause, IKVM.Runtime.ByteCodeHelper.MapFlags.None);
		internal SysException getCauseRaw() => cause ?? InnerException;

		/// <summary>
		/// Replaces the cause on every call and returns this. Java's initCause throws
		/// IllegalStateException once a cause has been set or passed to a constructor, and
		/// IllegalArgumentException when the cause is the throwable itself.
		/// </summary>
		public virtual Throwable initCause(SysException c)
		{
			cause = c;
			return this;
		}

		public virtual string toString()
		{
			string name = Class.FromType(GetType()).getName();
			string msg = getLocalizedMessage();
			return msg != null ? name + ": " + msg : name;
		}

		public virtual void printStackTrace() => printStackTrace(java.lang.System.err);
		public virtual void printStackTrace(java.io.PrintStream s) => s.print(FormatTrace(this));
		public virtual void printStackTrace(java.io.PrintWriter s) => s.print(FormatTrace(this));

		public override string Message => getMessage() ?? "";
		public override string ToString() => toString();

		/// <summary>
		/// Follows at most 20 links of the cause chain, stops early only on a throwable that is its
		/// own cause, and copies .NET stack frames as they are. Java instead prints
		/// class.method(File:line) frames, shortens repeated frames to "... n more", marks a
		/// circular cause and lists suppressed exceptions.
		/// </summary>
		internal static string FormatTrace(SysException e)
		{
			var sb = new global::System.Text.StringBuilder();
			SysException cur = e;
			bool first = true;
			int depth = 0;
			while (cur != null && depth++ < 20)
			{
				if (!first) sb.Append("Caused by: ");
				sb.Append(instancehelper_toString(cur)).Append(global::System.Environment.NewLine);
				if (cur.StackTrace != null)
				{
					foreach (string line in cur.StackTrace.Split('\n'))
					{
						string l = line.Trim();
						if (l.Length == 0) continue;
						if (l.StartsWith("at ")) l = l.Substring(3);
						sb.Append("\tat ").Append(l).Append(global::System.Environment.NewLine);
					}
				}
				first = false;
				SysException next = cur is Throwable t ? t.getCauseRaw() : cur.InnerException;
				if (ReferenceEquals(next, cur)) break;
				cur = next;
			}
			return sb.ToString();
		}

		// Helpers IKVM emits for calls on a Throwable typed as System.Exception.
		public static string instancehelper_getMessage(SysException e) => e is Throwable t ? t.getMessage() : e.Message;
		public static string instancehelper_getLocalizedMessage(SysException e) => e is Throwable t ? t.getLocalizedMessage() : e.Message;
		public static string instancehelper_toString(SysException e)
		{
			if (e is Throwable t) return t.toString();
			string name = Class.FromType(MapTypeName(e)).getName();
			return string.IsNullOrEmpty(e.Message) ? name : name + ": " + e.Message;
		}
		public static void instancehelper_printStackTrace(SysException e) { if (e is Throwable t) t.printStackTrace(); else java.lang.System.err.print(FormatTrace(e)); }
		public static void instancehelper_printStackTrace(SysException e, java.io.PrintStream s) { if (e is Throwable t) t.printStackTrace(s); else s.print(FormatTrace(e)); }
		public static void instancehelper_printStackTrace(SysException e, java.io.PrintWriter s) { if (e is Throwable t) t.printStackTrace(s); else s.print(FormatTrace(e)); }
		public static Throwable instancehelper_getCause(SysException e)
		{
			if (e is Throwable t) return t.getCause();
			return e.InnerException == null ? null : IKVM.Runtime.ByteCodeHelper.MapException<Throwable>(e.InnerException, IKVM.Runtime.ByteCodeHelper.MapFlags.None);
		}
		public static Throwable instancehelper_initCause(SysException e, SysException cause) => e is Throwable t ? t.initCause(cause) : null;

		private static global::System.Type MapTypeName(SysException e) => e.GetType();
	}

	public sealed class StackTraceElement : Object
	{
		private readonly string declaringClass, methodName, fileName;
		private readonly int lineNumber;

		/// <summary>
		/// No field is ever assigned, so every instance prints null.null(Unknown Source). Java's
		/// StackTraceElement takes its values from its constructor and prints (Native Method) for
		/// native frames.
		/// </summary>
		public override string toString() => declaringClass + "." + methodName + "(" + (fileName ?? "Unknown Source") + (lineNumber >= 0 && fileName != null ? ":" + lineNumber : "") + ")";
	}

	public class Exception : Throwable
	{
		public Exception() { }
		public Exception(string message) : base(message) { }
		public Exception(string message, SysException cause) : base(message, cause) { }
		protected Exception(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
	}

	public class Error : Throwable
	{
		public Error() { }
		public Error(string message) : base(message) { }
		protected Error(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
	}

	public class RuntimeException : Exception
	{
		public RuntimeException() { }
		public RuntimeException(string message) : base(message) { }
		public RuntimeException(string message, SysException cause) : base(message, cause) { }
		protected RuntimeException(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
	}

	public class IllegalArgumentException : RuntimeException
	{
		public IllegalArgumentException() { }
		public IllegalArgumentException(string message) : base(message) { }
	}

	public class NumberFormatException : IllegalArgumentException
	{
		public NumberFormatException() { }
		public NumberFormatException(string message) : base(message) { }
		/// <summary>
		/// Java's NumberFormatException.forInputString gives the message For input string: followed
		/// by the quoted input, not this wording.
		/// </summary>
		internal static NumberFormatException ForInput(string s) => new NumberFormatException("\"" + s + "\" is not a number");
	}

	public class IllegalStateException : RuntimeException
	{
		public IllegalStateException() { }
		public IllegalStateException(string message) : base(message) { }
	}

	public class NullPointerException : RuntimeException
	{
		public NullPointerException() { }
		public NullPointerException(string message) : base(message) { }
	}

	public class ClassCastException : RuntimeException
	{
		public ClassCastException() { }
		public ClassCastException(string message) : base(message) { }
	}

	public class ArithmeticException : RuntimeException
	{
		public ArithmeticException() { }
		public ArithmeticException(string message) : base(message) { }
	}

	public class IndexOutOfBoundsException : RuntimeException
	{
		public IndexOutOfBoundsException() { }
		public IndexOutOfBoundsException(string message) : base(message) { }
	}

	public class ArrayIndexOutOfBoundsException : IndexOutOfBoundsException
	{
		public ArrayIndexOutOfBoundsException() { }
		public ArrayIndexOutOfBoundsException(string message) : base(message) { }
	}

	public class StringIndexOutOfBoundsException : IndexOutOfBoundsException
	{
		public StringIndexOutOfBoundsException() { }
		/// <summary>
		/// Java's StringIndexOutOfBoundsException(int) gives the message String index out of range:
		/// followed by the index, not this wording.
		/// </summary>
		public StringIndexOutOfBoundsException(int index) : base(index + " is outside the string") { }
	}

	public class ArrayStoreException : RuntimeException
	{
		public ArrayStoreException() { }
		public ArrayStoreException(string message) : base(message) { }
	}

	public class UnsupportedOperationException : RuntimeException
	{
		public UnsupportedOperationException() { }
		public UnsupportedOperationException(string message) : base(message) { }
	}

	public class SecurityException : RuntimeException
	{
		public SecurityException() { }
		public SecurityException(string message) : base(message) { }
	}

	public class InterruptedException : Exception
	{
		public InterruptedException() { }
		public InterruptedException(string message) : base(message) { }
	}

	public class ReflectiveOperationException : Exception
	{
		public ReflectiveOperationException() { }
		public ReflectiveOperationException(string message) : base(message) { }
		public ReflectiveOperationException(string message, SysException cause) : base(message, cause) { }
	}

	public class ClassNotFoundException : ReflectiveOperationException
	{
		public ClassNotFoundException() { }
		public ClassNotFoundException(string message) : base(message) { }
	}

	public class InstantiationException : ReflectiveOperationException
	{
		public InstantiationException() { }
		public InstantiationException(string message) : base(message) { }
	}

	public class IllegalAccessException : ReflectiveOperationException
	{
		public IllegalAccessException() { }
		public IllegalAccessException(string message) : base(message) { }
	}

	public class NoSuchMethodException : ReflectiveOperationException
	{
		public NoSuchMethodException() { }
		public NoSuchMethodException(string message) : base(message) { }
	}

	public class LinkageError : Error
	{
		public LinkageError() { }
		public LinkageError(string message) : base(message) { }
	}

	public class NoClassDefFoundError : LinkageError
	{
		public NoClassDefFoundError() { }
		public NoClassDefFoundError(string message) : base(message) { }
	}

	public class ExceptionInInitializerError : LinkageError
	{
		public ExceptionInInitializerError() { }
		public ExceptionInInitializerError(string message) : base(message) { }
	}

	public class VirtualMachineError : Error
	{
		public VirtualMachineError() { }
		public VirtualMachineError(string message) : base(message) { }
	}

	public class OutOfMemoryError : VirtualMachineError
	{
		public OutOfMemoryError() { }
		public OutOfMemoryError(string message) : base(message) { }
	}

	public class StackOverflowError : VirtualMachineError
	{
		public StackOverflowError() { }
		public StackOverflowError(string message) : base(message) { }
	}
}
