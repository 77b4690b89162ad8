// Stand-in for IKVM's Java class library (java.lang boxes: Number, Integer, Long, Short, Byte, Double, Float, Boolean, Character),
// which no registry here serves. Parsing and printing follow Java's rules, done with .NET's number formatting.
using CultureInfo = global::System.Globalization.CultureInfo;
using NumberStyles = global::System.Globalization.NumberStyles;

namespace java.lang
{
	public abstract class Number : Object, java.io.Serializable
	{
		public abstract int intValue();
		public abstract long longValue();
		public abstract float floatValue();
		public abstract double doubleValue();
	}

	public sealed class Integer : Number, Comparable
	{
		private readonly int value;

		public Integer(int value) { this.value = value; }
		public Integer(string s) { value = parseInt(s); }

		/// <summary>
		/// Makes a new box on every call, so two calls with the same small number give different
		/// objects; Java's Integer.valueOf returns cached boxes for -128 to 127.
		/// </summary>
		public static Integer valueOf(int i) => new Integer(i);
		public static Integer valueOf(string s) => new Integer(parseInt(s, 10));
		public static int parseInt(string s) => parseInt(s, 10);
		public static int parseInt(string s, int radix)
		{
			long v = Long.ParseRadix(s, radix, int.MinValue, int.MaxValue);
			return (int)v;
		}

		// An optional sign, then "0x", "0X" or "#" for hex, a leading 0 for octal, else decimal.
		public static Integer decode(string text)
		{
			string sign = text.StartsWith("-") || text.StartsWith("+") ? text.Substring(0, 1) : "";
			string rest = text.Substring(sign.Length);
			int radix = 10;
			if (rest.StartsWith("0x") || rest.StartsWith("0X")) { radix = 16; rest = rest.Substring(2); }
			else if (rest.StartsWith("#")) { radix = 16; rest = rest.Substring(1); }
			else if (rest.Length > 1 && rest[0] == '0') { radix = 8; rest = rest.Substring(1); }
			if (rest.Length == 0 || rest[0] == '-' || rest[0] == '+') throw NumberFormatException.ForInput(text);
			return new Integer((int)Long.ParseRadix(sign + rest, radix, int.MinValue, int.MaxValue));
		}

		public static string toString(int i) => i.ToString(CultureInfo.InvariantCulture);
		public static string toHexString(int i) => ((uint)i).ToString("x");
		public static int compare(int x, int y) => x < y ? -1 : (x == y ? 0 : 1);

		public override int intValue() => value;
		public override long longValue() => value;
		public override float floatValue() => value;
		public override double doubleValue() => value;
		public int compareTo(object o) => compare(value, ((Integer)o).value);
		public override bool equals(object obj) => obj is Integer i && i.value == value;
		public override int hashCode() => value;
		public override string toString() => toString(value);
	}

	public sealed class Long : Number, Comparable
	{
		private readonly long value;

		public Long(long value) { this.value = value; }

		public static Long valueOf(long l) => new Long(l);

		internal static long ParseRadix(string s, int radix, long min, long max)
		{
			if (s == null) throw NumberFormatException.ForInput(s);
			if (s.Length == 0) throw NumberFormatException.ForInput(s);
			int i = 0;
			bool neg = false;
			if (s[0] == '-' || s[0] == '+')
			{
				neg = s[0] == '-';
				i++;
				if (s.Length == 1) throw NumberFormatException.ForInput(s);
			}
			global::System.Numerics.BigInteger acc = 0;
			for (; i < s.Length; i++)
			{
				int d = Character.digit(s[i], radix);
				if (d < 0) throw NumberFormatException.ForInput(s);
				acc = acc * radix + d;
				if (acc > (global::System.Numerics.BigInteger)max + 1) throw NumberFormatException.ForInput(s);
			}
			if (neg) acc = -acc;
			if (acc < min || acc > max) throw NumberFormatException.ForInput(s);
			return (long)acc;
		}

		public static string toString(long l) => l.ToString(CultureInfo.InvariantCulture);
		public static int compare(long x, long y) => x < y ? -1 : (x == y ? 0 : 1);

		public override int intValue() => (int)value;
		public override long longValue() => value;
		public override float floatValue() => value;
		public override double doubleValue() => value;
		public int compareTo(object o) => compare(value, ((Long)o).value);
		public override bool equals(object obj) => obj is Long l && l.value == value;
		public override int hashCode() => (int)(value ^ (long)((ulong)value >> 32));
		public override string toString() => toString(value);
	}

	public sealed class Short : Number, Comparable
	{
		/// <summary>
		/// No constructor sets this, so every Short made here holds 0; Java's Short carries the
		/// number it was created with.
		/// </summary>
		private readonly short value;

		public static string toString(short s) => s.ToString(CultureInfo.InvariantCulture);

		public override int intValue() => value;
		public override long longValue() => value;
		public override float floatValue() => value;
		public override double doubleValue() => value;
		public int compareTo(object o) => value - ((Short)o).value;
		public override bool equals(object obj) => obj is Short s && s.value == value;
		public override int hashCode() => value;
		public override string toString() => toString(value);
	}

	public sealed class Byte : Number, Comparable
	{
		private readonly byte value;

		public static string toString(byte b) => ((sbyte)b).ToString(CultureInfo.InvariantCulture);

		public override int intValue() => (sbyte)value;
		public override long longValue() => (sbyte)value;
		public override float floatValue() => (sbyte)value;
		public override double doubleValue() => (sbyte)value;
		public int compareTo(object o) => (sbyte)value - (sbyte)((Byte)o).value;
		public override bool equals(object obj) => obj is Byte b && b.value == value;
		public override int hashCode() => (sbyte)value;
		public override string toString() => toString(value);
	}

	public sealed class Double : Number, Comparable
	{
		private readonly double value;

		public Double(double value) { this.value = value; }
		public Double(string s) { value = parseDouble(s); }

		public static Double valueOf(string s) => new Double(parseDouble(s));

		public static double parseDouble(string s)
		{
			if (s == null) throw new NullPointerException();
			string t = String.instancehelper_trim(s);
			if (t.Length > 0 && "dDfF".IndexOf(t[t.Length - 1]) >= 0) t = t.Substring(0, t.Length - 1);
			switch (t)
			{
				case "NaN": case "+NaN": case "-NaN": return double.NaN;
				case "Infinity": case "+Infinity": return double.PositiveInfinity;
				case "-Infinity": return double.NegativeInfinity;
			}
			if (t.Length == 0 || t.IndexOfAny(new[] { ',', ' ', '_' }) >= 0 || t.Contains("∞"))
			{
				throw NumberFormatException.ForInput(s);
			}
			// Hexadecimal floating-point text such as "0x1p3" is rejected here; Java's parseDouble
			// accepts it.
			if (t.StartsWith("0x") || t.StartsWith("0X")) throw NumberFormatException.ForInput(s);
			if (double.TryParse(t, NumberStyles.Float, CultureInfo.InvariantCulture, out double d)) return d;
			throw NumberFormatException.ForInput(s);
		}

		/// <summary>
		/// Uses .NET ordering, where NaN sorts below every other value and -0.0 equals 0.0; Java's
		/// Double.compare puts NaN above positive infinity and -0.0 below 0.0.
		/// </summary>
		public static int compare(double a, double b) => a.CompareTo(b);
		public static long doubleToLongBits(double d) => double.IsNaN(d) ? 0x7ff8000000000000L : global::System.BitConverter.DoubleToInt64Bits(d);

		public static string toString(double d)
		{
			if (double.IsNaN(d)) return "NaN";
			if (double.IsPositiveInfinity(d)) return "Infinity";
			if (double.IsNegativeInfinity(d)) return "-Infinity";
			if (d == 0) return global::System.BitConverter.DoubleToInt64Bits(d) < 0 ? "-0.0" : "0.0";
			return JavaFloatingFormat(d.ToString("R", CultureInfo.InvariantCulture), global::System.Math.Abs(d));
		}

		// Turns .NET's shortest round-trip text into Java's Double.toString form.
		internal static string JavaFloatingFormat(string r, double abs)
		{
			bool neg = r.StartsWith("-");
			if (neg) r = r.Substring(1);
			int exp = 0;
			int e = r.IndexOfAny(new[] { 'E', 'e' });
			if (e >= 0)
			{
				exp = int.Parse(r.Substring(e + 1), CultureInfo.InvariantCulture);
				r = r.Substring(0, e);
			}
			int dot = r.IndexOf('.');
			string digits = dot >= 0 ? r.Remove(dot, 1) : r;
			int pointPos = (dot >= 0 ? dot : r.Length) + exp; // digits before the decimal point
			int lead = 0;
			while (lead < digits.Length - 1 && digits[lead] == '0') { lead++; pointPos--; }
			digits = digits.Substring(lead).TrimEnd('0');
			if (digits.Length == 0) digits = "0";
			var sb = new global::System.Text.StringBuilder();
			if (neg) sb.Append('-');
			if (abs >= 1e-3 && abs < 1e7)
			{
				if (pointPos <= 0)
				{
					sb.Append("0.").Append('0', -pointPos).Append(digits);
				}
				else if (pointPos >= digits.Length)
				{
					sb.Append(digits).Append('0', pointPos - digits.Length).Append(".0");
				}
				else
				{
					sb.Append(digits, 0, pointPos).Append('.').Append(digits, pointPos, digits.Length - pointPos);
				}
			}
			else
			{
				sb.Append(digits[0]).Append('.');
				sb.Append(digits.Length > 1 ? digits.Substring(1) : "0");
				sb.Append('E').Append(pointPos - 1);
			}
			return sb.ToString();
		}

		public override int intValue() => IKVM.Runtime.ByteCodeHelper.d2i(value);
		public override long longValue() => IKVM.Runtime.ByteCodeHelper.d2l(value);
		public override float floatValue() => (float)value;
		public override double doubleValue() => value;
		public int compareTo(object o) => compare(value, ((Double)o).value);
		public override bool equals(object obj) => obj is Double d && doubleToLongBits(d.value) == doubleToLongBits(value);
		public override int hashCode() { long b = doubleToLongBits(value); return (int)(b ^ (long)((ulong)b >> 32)); }
		public override string toString() => toString(value);
	}

	public sealed class Float : Number, Comparable
	{
		private readonly float value;

		public Float(float value) { this.value = value; }

		public static Float valueOf(float f) => new Float(f);
		/// <summary>
		/// Rounds the text to a double first and then to a float, which in rare cases gives a float
		/// one step away from Java's parseFloat, which rounds straight to float.
		/// </summary>
		public static float parseFloat(string s) => (float)Double.parseDouble(s);
		/// <summary>
		/// Same .NET ordering as Double.compare: NaN lowest and -0.0 equal to 0.0, unlike Java.
		/// </summary>
		public static int compare(float a, float b) => a.CompareTo(b);
		public static int floatToIntBits(float f) => float.IsNaN(f) ? 0x7fc00000 : global::System.BitConverter.SingleToInt32Bits(f);

		public static string toString(float f)
		{
			if (float.IsNaN(f)) return "NaN";
			if (float.IsPositiveInfinity(f)) return "Infinity";
			if (float.IsNegativeInfinity(f)) return "-Infinity";
			if (f == 0) return global::System.BitConverter.SingleToInt32Bits(f) < 0 ? "-0.0" : "0.0";
			return Double.JavaFloatingFormat(f.ToString("R", CultureInfo.InvariantCulture), global::System.Math.Abs(f));
		}

		public override int intValue() => IKVM.Runtime.ByteCodeHelper.f2i(value);
		public override long longValue() => IKVM.Runtime.ByteCodeHelper.f2l(value);
		public override float floatValue() => value;
		public override double doubleValue() => value;
		public int compareTo(object o) => compare(value, ((Float)o).value);
		public override bool equals(object obj) => obj is Float f && floatToIntBits(f.value) == floatToIntBits(value);
		public override int hashCode() => floatToIntBits(value);
		public override string toString() => toString(value);
	}

	public sealed class Boolean : Object, java.io.Serializable, Comparable
	{
		public static readonly Boolean TRUE = new Boolean(true);
		public static readonly Boolean FALSE = new Boolean(false);
		private readonly bool value;

		public Boolean(bool value) { this.value = value; }
		public Boolean(string s) { value = parseBoolean(s); }

		public static Boolean valueOf(bool b) => b ? TRUE : FALSE;
		public static Boolean valueOf(string s) => parseBoolean(s) ? TRUE : FALSE;
		public static bool parseBoolean(string s) => s != null && s.Equals("true", global::System.StringComparison.OrdinalIgnoreCase);
		public static string toString(bool b) => b ? "true" : "false";

		public bool booleanValue() => value;
		public int compareTo(object o) => value == ((Boolean)o).value ? 0 : (value ? 1 : -1);
		public override bool equals(object obj) => obj is Boolean b && b.value == value;
		public override int hashCode() => value ? 1231 : 1237;
		public override string toString() => toString(value);
	}

	public sealed class Character : Object, java.io.Serializable, Comparable
	{
		public const int MIN_RADIX = 2;
		public const int MAX_RADIX = 36;
		private readonly char value;

		public static bool isLetterOrDigit(char c) => char.IsLetterOrDigit(c);

		public static int digit(char c, int radix)
		{
			if (radix < MIN_RADIX || radix > MAX_RADIX) return -1;
			int d;
			if (c >= '0' && c <= '9') d = c - '0';
			else if (c >= 'a' && c <= 'z') d = c - 'a' + 10;
			else if (c >= 'A' && c <= 'Z') d = c - 'A' + 10;
			else if (char.IsDigit(c)) d = (int)char.GetNumericValue(c);
			else return -1;
			return d < radix ? d : -1;
		}

		public int compareTo(object o) => value - ((Character)o).value;
		public override bool equals(object obj) => obj is Character c && c.value == value;
		public override int hashCode() => value;
		public override string toString() => value.ToString();
	}
}
