// Stand-in for IKVM's Java class library (java.lang.Math), which no registry here serves. Hands on to System.Math.
using SMath = global::System.Math;

namespace java.lang
{
	public static class Math
	{
		public const double PI = SMath.PI;
		public const double E = SMath.E;

		public static int abs(int a) => a < 0 ? -a : a;
		public static long abs(long a) => a < 0 ? -a : a;
		public static float abs(float a) => SMath.Abs(a);
		public static double abs(double a) => SMath.Abs(a);
		public static int max(int a, int b) => a >= b ? a : b;
		public static long max(long a, long b) => a >= b ? a : b;
		public static float max(float a, float b) => float.IsNaN(a) ? a : SMath.Max(a, b);
		public static double max(double a, double b) => double.IsNaN(a) ? a : SMath.Max(a, b);
		public static int min(int a, int b) => a <= b ? a : b;
		public static long min(long a, long b) => a <= b ? a : b;
		public static float min(float a, float b) => float.IsNaN(a) ? a : SMath.Min(a, b);
		public static double min(double a, double b) => double.IsNaN(a) ? a : SMath.Min(a, b);
		public static double sqrt(double a) => SMath.Sqrt(a);
		public static double pow(double a, double b) => SMath.Pow(a, b);
		public static double floor(double a) => SMath.Floor(a);
		public static double ceil(double a) => SMath.Ceiling(a);
		public static double rint(double a) => SMath.Round(a, global::System.MidpointRounding.ToEven);
		public static long round(double a) => double.IsNaN(a) ? 0 : IKVM.Runtime.ByteCodeHelper.d2l(SMath.Floor(a + 0.5));
		public static int round(float a) => float.IsNaN(a) ? 0 : IKVM.Runtime.ByteCodeHelper.d2i(SMath.Floor(a + 0.5));
		public static double sin(double a) => SMath.Sin(a);
		public static double cos(double a) => SMath.Cos(a);
		public static double tan(double a) => SMath.Tan(a);
		public static double atan(double a) => SMath.Atan(a);
		public static double atan2(double y, double x) => SMath.Atan2(y, x);
		public static double exp(double a) => SMath.Exp(a);
		public static double log(double a) => SMath.Log(a);
		public static double log10(double a) => SMath.Log10(a);
		public static double toRadians(double deg) => deg / 180.0 * SMath.PI;
		public static double toDegrees(double rad) => rad * 180.0 / SMath.PI;
		public static double signum(double d) => d == 0 || double.IsNaN(d) ? d : SMath.Sign(d);
		public static double random() => global::System.Random.Shared.NextDouble();

		// The .NET spellings, for files that import java.lang but not System.
		public static int Max(int a, int b) => SMath.Max(a, b);
		public static double Max(double a, double b) => SMath.Max(a, b);
		public static float Max(float a, float b) => SMath.Max(a, b);
		public static long Max(long a, long b) => SMath.Max(a, b);
		public static int Min(int a, int b) => SMath.Min(a, b);
		public static double Min(double a, double b) => SMath.Min(a, b);
		public static float Min(float a, float b) => SMath.Min(a, b);
		public static long Min(long a, long b) => SMath.Min(a, b);
		public static double Ceiling(double a) => SMath.Ceiling(a);
	}

	public static class StrictMath
	{
		public static double sqrt(double a) => SMath.Sqrt(a);
		public static double floor(double a) => SMath.Floor(a);
		public static double ceil(double a) => SMath.Ceiling(a);
	}
}
