// Stand-in for IKVM's Java class library (java.util.Formatter, used by String.format/printf), which no registry here
// serves. Parses Java's %[index$][flags][width][.precision]conversion and formats with .NET.
using System;
using java.lang;
using CultureInfo = System.Globalization.CultureInfo;

namespace java.util
{
	public class IllegalFormatException : IllegalArgumentException
	{
		public IllegalFormatException(string message) : base(message) { }
	}

	public class MissingFormatArgumentException : IllegalFormatException
	{
		public MissingFormatArgumentException(string spec) : base("Format specifier '" + spec + "'") { }
	}

	public class UnknownFormatConversionException : IllegalFormatException
	{
		public UnknownFormatConversionException(string conv) : base("Conversion = '" + conv + "'") { }
	}

	public sealed class Formatter : java.lang.Object
	{
		private static readonly System.Text.RegularExpressions.Regex Spec =
			new System.Text.RegularExpressions.Regex(@"%(\d+\$|<)?([-#+ 0,(]*)(\d+)?(\.\d+)?([tT])?([a-zA-Z%])");

		private readonly System.Text.StringBuilder sb = new System.Text.StringBuilder();
		private readonly Locale locale;

		public Formatter() { locale = Locale.getDefault(); }
		public Formatter(Locale l) { locale = l; }

		public Formatter format(string fmt, params object[] args)
		{
			sb.Append(Format(locale, fmt, args));
			return this;
		}

		public override string toString() => sb.ToString();

		internal static string Format(Locale l, string format, object[] args)
		{
			CultureInfo ci = l == null ? CultureInfo.InvariantCulture : l.ToCulture();
			var sb = new System.Text.StringBuilder();
			int pos = 0, ordinary = 0, last = -1;
			args = args ?? new object[0];
			while (pos < format.Length)
			{
				int pct = format.IndexOf('%', pos);
				if (pct < 0) { sb.Append(format, pos, format.Length - pos); break; }
				sb.Append(format, pos, pct - pos);
				var m = Spec.Match(format, pct);
				if (!m.Success || m.Index != pct) throw new UnknownFormatConversionException(pct + 1 < format.Length ? format[pct + 1].ToString() : "%");
				pos = m.Index + m.Length;
				string flags = m.Groups[2].Value;
				int width = m.Groups[3].Success ? int.Parse(m.Groups[3].Value) : -1;
				int prec = m.Groups[4].Success ? int.Parse(m.Groups[4].Value.Substring(1)) : -1;
				char conv = m.Groups[6].Value[0];
				if (m.Groups[5].Success) { conv = 't'; }
				if (conv == 'n') { sb.Append(Environment.NewLine); continue; }
				if (conv == '%') { sb.Append(Pad("%", width, flags.Contains("-"))); continue; }
				int index;
				if (m.Groups[1].Value == "<") index = last;
				else if (m.Groups[1].Success) index = int.Parse(m.Groups[1].Value.TrimEnd('$')) - 1;
				else index = ordinary++;
				if (index < 0 || index >= args.Length) throw new MissingFormatArgumentException(m.Value);
				last = index;
				object arg = args[index];
				string text = Convert(arg, conv, flags, prec, ci, m.Groups[5].Success ? m.Groups[6].Value[0] : '\0');
				if (char.IsUpper(m.Groups[6].Value[0]) && !m.Groups[5].Success) text = text.ToUpperInvariant();
				if (m.Groups[5].Success && m.Groups[5].Value == "T") text = text.ToUpperInvariant();
				bool left = flags.Contains("-");
				if (flags.Contains("0") && !left && width > 0 && "dxXoeEfgG".IndexOf(conv) >= 0)
				{
					bool neg = text.StartsWith("-") || text.StartsWith("+");
					string sign = neg ? text.Substring(0, 1) : "";
					string digits = neg ? text.Substring(1) : text;
					text = sign + digits.PadLeft(width - sign.Length, '0');
				}
				sb.Append(Pad(text, width, left));
			}
			return sb.ToString();
		}

		private static string Pad(string s, int width, bool left) => width <= s.Length ? s : left ? s.PadRight(width) : s.PadLeft(width);

		private static string Convert(object arg, char conv, string flags, int prec, CultureInfo ci, char timeConv)
		{
			switch (char.ToLowerInvariant(conv))
			{
				case 'b': { string s = arg == null ? "false" : arg is bool b ? (b ? "true" : "false") : arg is java.lang.Boolean jb ? jb.toString() : "true"; return prec >= 0 && prec < s.Length ? s.Substring(0, prec) : s; }
				case 's': { string s = arg == null ? "null" : java.lang.String.valueOf(arg); return prec >= 0 && prec < s.Length ? s.Substring(0, prec) : s; }
				case 'h': return arg == null ? "null" : Integer.toHexString(java.lang.Object.instancehelper_hashCode(arg));
				case 'c': return arg == null ? "null" : arg is java.lang.Character jc ? jc.charValue().ToString() : arg is Integer ji ? char.ConvertFromUtf32(ji.intValue()) : System.Convert.ToChar(arg).ToString();
				case 'd':
				{
					if (arg == null) return "null";
					long v = ToLong(arg);
					string s = System.Math.Abs((decimal)v).ToString(flags.Contains(",") ? "#,0" : "0", ci);
					return Sign(v < 0, s, flags);
				}
				case 'x':
				{
					if (arg == null) return "null";
					string hx = arg is Long || arg is long ? ToLong(arg).ToString("x") : ((int)ToLong(arg)).ToString("x");
					return flags.Contains("#") ? "0x" + hx : hx;
				}
				case 'o': return arg == null ? "null" : System.Convert.ToString(ToLong(arg), 8);
				case 'f':
				case 'e':
				case 'g':
				{
					if (arg == null) return "null";
					double d = ToDouble(arg);
					if (double.IsNaN(d)) return "NaN";
					if (double.IsInfinity(d)) return Sign(d < 0, "Infinity", flags);
					int p = prec < 0 ? 6 : prec;
					string s;
					char c = char.ToLowerInvariant(conv);
					if (c == 'f') s = System.Math.Abs(d).ToString((flags.Contains(",") ? "#,0" : "0") + (p > 0 ? "." + new string('0', p) : ""), ci);
					else if (c == 'e') s = System.Math.Abs(d).ToString((p > 0 ? "0." + new string('0', p) : "0") + "e+00", ci);
					else
					{
						double a = System.Math.Abs(d);
						if (p == 0) p = 1;
						if (a != 0 && (a < 1e-4 || a >= System.Math.Pow(10, p))) s = a.ToString((p - 1 > 0 ? "0." + new string('0', p - 1) : "0") + "e+00", ci);
						else
						{
							int digits = a == 0 ? 0 : (int)System.Math.Floor(System.Math.Log10(a)) + 1;
							int decimals = System.Math.Max(0, p - digits);
							s = a.ToString("0" + (decimals > 0 ? "." + new string('0', decimals) : ""), ci);
						}
					}
					return Sign(d < 0 || (d == 0 && 1 / d < 0), s, flags);
				}
				case 't':
				{
					if (arg == null) return "null";
					Calendar cal = Calendar.getInstance();
					if (arg is Date dt) cal.setTime(dt);
					else if (arg is Calendar c2) cal = c2;
					else cal.setTimeInMillis(ToLong(arg));
					return TimeField(cal, timeConv, ci);
				}
				default: throw new UnknownFormatConversionException(conv.ToString());
			}
		}

		private static string Sign(bool negative, string digits, string flags)
		{
			if (negative) return flags.Contains("(") ? "(" + digits + ")" : "-" + digits;
			if (flags.Contains("+")) return "+" + digits;
			if (flags.Contains(" ")) return " " + digits;
			return digits;
		}

		private static long ToLong(object o)
		{
			switch (o)
			{
				case Number n: return n.longValue();
				case IConvertible c: return c.ToInt64(CultureInfo.InvariantCulture);
				default: throw new IllegalFormatException("d != " + java.lang.Object.instancehelper_getClass(o).getName());
			}
		}

		private static double ToDouble(object o)
		{
			switch (o)
			{
				case Number n: return n.doubleValue();
				case IConvertible c: return c.ToDouble(CultureInfo.InvariantCulture);
				default: throw new IllegalFormatException("f != " + java.lang.Object.instancehelper_getClass(o).getName());
			}
		}

		private static string TimeField(Calendar c, char t, CultureInfo ci)
		{
			var dtf = ci.DateTimeFormat;
			switch (t)
			{
				case 'H': return c.get(Calendar.HOUR_OF_DAY).ToString("00");
				case 'I': { int h = c.get(Calendar.HOUR); return (h == 0 ? 12 : h).ToString("00"); }
				case 'k': return c.get(Calendar.HOUR_OF_DAY).ToString();
				case 'l': { int h = c.get(Calendar.HOUR); return (h == 0 ? 12 : h).ToString(); }
				case 'M': return c.get(Calendar.MINUTE).ToString("00");
				case 'S': return c.get(Calendar.SECOND).ToString("00");
				case 'L': return c.get(Calendar.MILLISECOND).ToString("000");
				case 'p': return c.get(Calendar.AM_PM) == 0 ? "am" : "pm";
				case 'B': return dtf.GetMonthName(c.get(Calendar.MONTH) + 1);
				case 'b': case 'h': return dtf.GetAbbreviatedMonthName(c.get(Calendar.MONTH) + 1);
				case 'A': return dtf.GetDayName((DayOfWeek)(c.get(Calendar.DAY_OF_WEEK) - 1));
				case 'a': return dtf.GetAbbreviatedDayName((DayOfWeek)(c.get(Calendar.DAY_OF_WEEK) - 1));
				case 'Y': return c.get(Calendar.YEAR).ToString("0000");
				case 'y': return (c.get(Calendar.YEAR) % 100).ToString("00");
				case 'm': return (c.get(Calendar.MONTH) + 1).ToString("00");
				case 'd': return c.get(Calendar.DATE).ToString("00");
				case 'e': return c.get(Calendar.DATE).ToString();
				case 'j': return c.get(Calendar.DAY_OF_YEAR).ToString("000");
				case 'R': return TimeField(c, 'H', ci) + ":" + TimeField(c, 'M', ci);
				case 'T': return TimeField(c, 'H', ci) + ":" + TimeField(c, 'M', ci) + ":" + TimeField(c, 'S', ci);
				case 'D': return TimeField(c, 'm', ci) + "/" + TimeField(c, 'd', ci) + "/" + TimeField(c, 'y', ci);
				case 'F': return TimeField(c, 'Y', ci) + "-" + TimeField(c, 'm', ci) + "-" + TimeField(c, 'd', ci);
				case 's': return (c.getTimeInMillis() / 1000).ToString();
				case 'Q': return c.getTimeInMillis().ToString();
				default: throw new UnknownFormatConversionException("t" + t);
			}
		}
	}
}
