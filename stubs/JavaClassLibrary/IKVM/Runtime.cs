// Stand-in for IKVM's runtime helpers (IKVM.Runtime), which no registry here serves.
// MapException turns .NET exceptions into their Java counterparts as IKVM does; d2i etc. follow Java's conversion rules.
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace IKVM.Runtime
{
	public static class ByteCodeHelper
	{
		[Flags]
		public enum MapFlags
		{
			None = 0,
			NoRemapping = 1,
			Unused = 2,
			NoRemap = NoRemapping
		}

		private static readonly ConditionalWeakTable<Exception, Exception> mapped = new ConditionalWeakTable<Exception, Exception>();

		public static T MapException<T>(Exception x, MapFlags mode) where T : Exception
		{
			if (x == null) return null;
			if ((mode & MapFlags.NoRemapping) != 0) return x as T;
			return Remap(x) as T;
		}

		internal static Exception Remap(Exception x)
		{
			if (x is java.lang.Throwable) return x;
			if (mapped.TryGetValue(x, out Exception m)) return m;
			Exception r = Translate(x);
			if (!ReferenceEquals(r, x))
			{
				mapped.AddOrUpdate(x, r);
			}
			return r;
		}

		private static Exception Translate(Exception x)
		{
			string msg = string.IsNullOrEmpty(x.Message) ? null : x.Message;
			switch (x)
			{
				case NullReferenceException _: return new java.lang.NullPointerException();
				case InvalidCastException _: return new java.lang.ClassCastException(msg);
				case IndexOutOfRangeException _: return new java.lang.ArrayIndexOutOfBoundsException(msg);
				case ArgumentOutOfRangeException _: return new java.lang.IndexOutOfBoundsException(msg);
				case ArrayTypeMismatchException _: return new java.lang.ArrayStoreException(msg);
				case DivideByZeroException _: return new java.lang.ArithmeticException("/ by zero");
				case OverflowException _: return new java.lang.ArithmeticException(msg);
				case OutOfMemoryException _: return new java.lang.OutOfMemoryError(msg);
				case InsufficientExecutionStackException _: return new java.lang.StackOverflowError(msg);
				case System.Threading.ThreadInterruptedException _: return new java.lang.InterruptedException(msg);
				case System.IO.FileNotFoundException fnf: return new java.io.FileNotFoundException(fnf.FileName ?? msg);
				case System.IO.DirectoryNotFoundException _: return new java.io.FileNotFoundException(msg);
				case System.Net.Sockets.SocketException _: return new java.net.SocketException(msg);
				case System.IO.IOException _: return new java.io.IOException(msg, x);
				case TypeInitializationException ti: return new java.lang.ExceptionInInitializerError(ti.InnerException == null ? msg : ti.InnerException.Message);
				case NotSupportedException _: return new java.lang.UnsupportedOperationException(msg);
				case System.Security.SecurityException _: return new java.lang.SecurityException(msg);
				case System.Reflection.TargetInvocationException tie: return new java.lang.reflect.InvocationTargetException(tie.InnerException == null ? null : Remap(tie.InnerException));
				default: return x;
			}
		}

		public static int d2i(double d)
		{
			if (double.IsNaN(d)) return 0;
			if (d >= int.MaxValue) return int.MaxValue;
			if (d <= int.MinValue) return int.MinValue;
			return (int)d;
		}

		public static int f2i(float f) => d2i(f);

		public static long d2l(double d)
		{
			if (double.IsNaN(d)) return 0;
			if (d >= long.MaxValue) return long.MaxValue;
			if (d <= long.MinValue) return long.MinValue;
			return (long)d;
		}

		public static long f2l(float f) => d2l(f);
	}

	[StructLayout(LayoutKind.Explicit)]
	public struct DoubleConverter
	{
		[FieldOffset(0)] private double d;
		[FieldOffset(0)] private long l;

		public static double ToDouble(long l, ref DoubleConverter converter)
		{
			converter.l = l;
			return converter.d;
		}
	}

	[StructLayout(LayoutKind.Explicit)]
	public struct FloatConverter
	{
		[FieldOffset(0)] private float f;
		[FieldOffset(0)] private int i;

		public static float ToFloat(int i, ref FloatConverter converter)
		{
			converter.i = i;
			return converter.f;
		}
	}
}
