// Stand-in for IKVM's Java class library (java.lang.Math), which no registry here serves. Hands on to System.Math.
using SMath = global::System.Math;

namespace java.lang
{
	public static class Math
	{
		public const double PI = SMath.PI;

		public static int abs(int a) => a < 0 ? -a : a;
		public static float abs(float a) => SMath.Abs(a);
		public static double abs(double a) => SMath.Abs(a);
		public static int max(int a, int b) => a >= b ? a : b;
		public static float max(float a, float b) => float.IsNaN(a) ? a : SMath.Max(a, b);
		public static int min(int a, int b) => a <= b ? a : b;
		public static float min(float a, float b) => float.IsNaN(a) ? a : SMath.Min(a, b);
		public static double min(double a, double b) => double.IsNaN(a) ? a : SMath.Min(a, b);
		public static double sqrt(double a) => SMath.Sqrt(a);
		public static double atan2(double y, double x) => SMath.Atan2(y, x);
		public static double toRadians(double deg) => deg / 180.0 * SMath.PI;
	}
}
