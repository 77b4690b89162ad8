// Stand-in for IKVM's Java class library (java.text: Format, DateFormat, SimpleDateFormat, NumberFormat, DecimalFormat,
// MessageFormat, ParsePosition, FieldPosition, ParseException, character iterators), which no registry here serves.
// Patterns follow Java's syntax; the formatting itself is plain code over java.util.Calendar and .NET numbers.
using System;
using System.Collections.Generic;
using java.lang;
using java.util;
using JObject = java.lang.Object;
using TimeZone = java.util.TimeZone;
using CultureInfo = System.Globalization.CultureInfo;

namespace java.text
{
	public class ParseException : java.lang.Exception
	{
		private readonly int errorOffset;
		public ParseException(string s, int errorOffset) : base(s) { this.errorOffset = errorOffset; }
		public virtual int getErrorOffset() => errorOffset;
	}

	public class ParsePosition : JObject
	{
		private int index;
		private int errorIndex = -1;
		public ParsePosition(int index) { this.index = index; }
		public virtual int getIndex() => index;
		public virtual void setIndex(int i) => index = i;
		public virtual int getErrorIndex() => errorIndex;
		public virtual void setErrorIndex(int i) => errorIndex = i;
		public override string toString() => "java.text.ParsePosition[index=" + index + ",errorIndex=" + errorIndex + "]";
	}

	/// <summary>
	/// The formatters here never set a field's begin and end index, which Java's FieldPosition
	/// reports after formatting through getBeginIndex and getEndIndex.
	/// </summary>
	public class FieldPosition : JObject
	{
		private readonly int field;
		public FieldPosition(int field) { this.field = field; }
	}

	public abstract class Format : JObject, java.io.Serializable, Cloneable
	{
		protected Format() { }
		protected Format(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

		public string format(object obj) => format(obj, new StringBuffer(), new FieldPosition(0)).toString();
		public abstract StringBuffer format(object obj, StringBuffer toAppendTo, FieldPosition pos);
		public abstract object parseObject(string source, ParsePosition pos);

		public virtual object parseObject(string source)
		{
			var pos = new ParsePosition(0);
			object result = parseObject(source, pos);
			if (pos.getIndex() == 0) throw new ParseException("cannot parse " + source, pos.getErrorIndex());
			return result;
		}

		public virtual object clone() => MemberwiseClone();
	}

	// ---------------- dates ----------------

	public abstract class DateFormat : Format
	{
		public const int FULL = 0, LONG = 1, MEDIUM = 2, SHORT = 3, DEFAULT = MEDIUM;

		protected Calendar calendar;
		protected NumberFormat numberFormat;

		public static DateFormat getDateInstance() => getDateInstance(DEFAULT, Locale.getDefault());
		public static DateFormat getDateInstance(int style) => getDateInstance(style, Locale.getDefault());
		public static DateFormat getDateInstance(int style, Locale l) => new SimpleDateFormat(Patterns.Date(style, l), l);
		public static DateFormat getTimeInstance(int style) => getTimeInstance(style, Locale.getDefault());
		public static DateFormat getTimeInstance(int style, Locale l) => new SimpleDateFormat(Patterns.Time(style, l), l);
		public static DateFormat getDateTimeInstance(int dateStyle, int timeStyle) => getDateTimeInstance(dateStyle, timeStyle, Locale.getDefault());
		public static DateFormat getDateTimeInstance(int dateStyle, int timeStyle, Locale l) => new SimpleDateFormat(Patterns.Date(dateStyle, l) + " " + Patterns.Time(timeStyle, l), l);

		public string format(Date date) => format(date, new StringBuffer(), new FieldPosition(0)).toString();

		public override StringBuffer format(object obj, StringBuffer toAppendTo, FieldPosition pos)
		{
			if (obj is Date d) return format(d, toAppendTo, pos);
			if (obj is Number n) return format(new Date(n.longValue()), toAppendTo, pos);
			throw new IllegalArgumentException("not a date: " + obj);
		}

		public abstract StringBuffer format(Date date, StringBuffer toAppendTo, FieldPosition pos);
		public abstract Date parse(string source, ParsePosition pos);

		public virtual Date parse(string source)
		{
			var pos = new ParsePosition(0);
			Date result = parse(source, pos);
			if (pos.getIndex() == 0) throw new ParseException("not a date: " + source, pos.getErrorIndex());
			return result;
		}

		public override object parseObject(string source, ParsePosition pos) => parse(source, pos);

		/// <summary>
		/// Only the calendar is copied, while Java's DateFormat.clone also clones the number
		/// format, so here a clone shares it with the original.
		/// </summary>
		public override object clone()
		{
			var c = (DateFormat)base.clone();
			c.calendar = (Calendar)calendar.clone();
			return c;
		}
	}

	// Java style patterns: en/US and the invariant locale use Java's US patterns; other locales take .NET's patterns.
	internal static class Patterns
	{
		private static bool IsUS(Locale l) => l.getLanguage() == "en" && (l.getCountry() == "US" || l.getCountry() == "") || l.getLanguage() == "";

		internal static string Date(int style, Locale l)
		{
			if (IsUS(l))
			{
				switch (style)
				{
					case DateFormat.SHORT: return "M/d/yy";
					case DateFormat.MEDIUM: return "MMM d, yyyy";
					case DateFormat.LONG: return "MMMM d, yyyy";
					default: return "EEEE, MMMM d, yyyy";
				}
			}
			var f = l.ToCulture().DateTimeFormat;
			switch (style)
			{
				case DateFormat.SHORT: return FromNet(f.ShortDatePattern).Replace("yyyy", "yy");
				case DateFormat.MEDIUM: return FromNet(f.ShortDatePattern.Replace("yy", "yyyy").Replace("yyyyyyyy", "yyyy"));
				case DateFormat.LONG: return FromNet(f.LongDatePattern.Replace("dddd, ", "").Replace("dddd ", ""));
				default: return FromNet(f.LongDatePattern);
			}
		}

		internal static string Time(int style, Locale l)
		{
			if (IsUS(l))
			{
				switch (style)
				{
					case DateFormat.SHORT: return "h:mm a";
					case DateFormat.MEDIUM: return "h:mm:ss a";
					default: return "h:mm:ss a z";
				}
			}
			var f = l.ToCulture().DateTimeFormat;
			switch (style)
			{
				case DateFormat.SHORT: return FromNet(f.ShortTimePattern);
				case DateFormat.MEDIUM: return FromNet(f.LongTimePattern);
				default: return FromNet(f.LongTimePattern) + " z";
			}
		}

		// .NET custom date pattern to Java's.
		internal static string FromNet(string p)
		{
			var sb = new System.Text.StringBuilder();
			for (int i = 0; i < p.Length; i++)
			{
				char c = p[i];
				int n = 1;
				while (i + n < p.Length && p[i + n] == c && char.IsLetter(c)) n++;
				string run = new string(c, n);
				switch (c)
				{
					case 'd': sb.Append(n == 3 ? "EEE" : n >= 4 ? "EEEE" : run); break;
					case 't': sb.Append('a'); break;
					case 'f': case 'F': sb.Append(new string('S', n)); break;
					case 'g': sb.Append('G'); break;
					case 'K': case 'z': sb.Append('Z'); break;
					case '\'': case '"':
					{
						int end = p.IndexOf(c, i + 1);
						if (end < 0) end = p.Length;
						sb.Append('\'').Append(p, i + 1, end - i - 1).Append('\'');
						n = end - i + 1;
						break;
					}
					case '\\': if (i + 1 < p.Length) { sb.Append('\'').Append(p[i + 1]).Append('\''); n = 2; } break;
					default:
						if (char.IsLetter(c) && "yMHhms".IndexOf(c) < 0) sb.Append('\'').Append(run).Append('\'');
						else sb.Append(run);
						break;
				}
				i += n - 1;
			}
			return sb.ToString();
		}
	}

	public class DateFormatSymbols : JObject, Cloneable
	{
		private readonly System.Globalization.DateTimeFormatInfo info;
		public DateFormatSymbols() : this(Locale.getDefault()) { }
		public DateFormatSymbols(Locale l) { info = l.ToCulture().DateTimeFormat; }
		public string[] getMonths() => Slice(info.MonthNames, 13);
		public string[] getShortMonths() => Slice(info.AbbreviatedMonthNames, 13);
		public string[] getWeekdays() => Prepend(info.DayNames);
		public string[] getShortWeekdays() => Prepend(info.AbbreviatedDayNames);
		public string[] getAmPmStrings() => new[] { Or(info.AMDesignator, "AM"), Or(info.PMDesignator, "PM") };
		/// <summary>
		/// Fixed English eras for every locale, while Java's DateFormatSymbols gives localized era
		/// names.
		/// </summary>
		public string[] getEras() => new[] { "BC", "AD" };
		private static string Or(string a, string b) => string.IsNullOrEmpty(a) ? b : a;
		private static string[] Slice(string[] a, int n) { var r = new string[n]; Array.Copy(a, r, System.Math.Min(n, a.Length)); for (int i = 0; i < n; i++) r[i] ??= ""; return r; }
		private static string[] Prepend(string[] a) { var r = new string[8]; r[0] = ""; Array.Copy(a, 0, r, 1, 7); return r; }
	}

	public class SimpleDateFormat : DateFormat
	{
		private string pattern;
		private DateFormatSymbols symbols;
		private readonly Locale locale;
		private int defaultCenturyStartYear;

		public SimpleDateFormat() : this(Patterns.Date(SHORT, Locale.getDefault()) + " " + Patterns.Time(SHORT, Locale.getDefault())) { }
		public SimpleDateFormat(string pattern) : this(pattern, Locale.getDefault()) { }
		public SimpleDateFormat(string pattern, Locale locale)
		{
			this.locale = locale;
			symbols = new DateFormatSymbols(locale);
			calendar = Calendar.getInstance(locale);
			numberFormat = NumberFormat.getIntegerInstance(locale);
			Compile(pattern);
			this.pattern = pattern;
			var c = Calendar.getInstance();
			c.add(Calendar.YEAR, -80);
			defaultCenturyStartYear = c.get(Calendar.YEAR);
		}

		public virtual void applyPattern(string p)
		{
			Compile(p);
			pattern = p;
		}

		public virtual string toPattern() => pattern;

		// A compiled pattern: letter runs (letter, count) and literal text (letter '\0').
		private List<KeyValuePair<char, object>> parts;

		private void Compile(string p)
		{
			var list = new List<KeyValuePair<char, object>>();
			var lit = new System.Text.StringBuilder();
			for (int i = 0; i < p.Length; i++)
			{
				char c = p[i];
				if (c == '\'')
				{
					if (i + 1 < p.Length && p[i + 1] == '\'') { lit.Append('\''); i++; continue; }
					int end = i + 1;
					var q = new System.Text.StringBuilder();
					while (true)
					{
						if (end >= p.Length) throw new IllegalArgumentException("quote not closed in " + p);
						if (p[end] == '\'')
						{
							if (end + 1 < p.Length && p[end + 1] == '\'') { q.Append('\''); end += 2; continue; }
							break;
						}
						q.Append(p[end++]);
					}
					lit.Append(q);
					i = end;
				}
				else if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z'))
				{
					// Java also throws for a run of more than three X letters, but here XXXX is
					// accepted and formats like XXX.
					if ("GyYMLwWDdFEuaHkKhmsSzZX".IndexOf(c) < 0) throw new IllegalArgumentException(c + " is not a date pattern letter");
					if (lit.Length > 0) { list.Add(new KeyValuePair<char, object>('\0', lit.ToString())); lit.Clear(); }
					int n = 1;
					while (i + n < p.Length && p[i + n] == c) n++;
					list.Add(new KeyValuePair<char, object>(c, n));
					i += n - 1;
				}
				else lit.Append(c);
			}
			if (lit.Length > 0) list.Add(new KeyValuePair<char, object>('\0', lit.ToString()));
			parts = list;
		}

		private static string Num(int v, int width) => v < 0 ? "-" + (-v).ToString().PadLeft(width, '0') : v.ToString().PadLeft(width, '0');

		public override StringBuffer format(Date date, StringBuffer sb, FieldPosition pos)
		{
			calendar.setTime(date);
			Calendar c = calendar;
			foreach (var part in parts)
			{
				if (part.Key == '\0') { sb.append((string)part.Value); continue; }
				int n = (int)part.Value;
				switch (part.Key)
				{
					case 'G': sb.append(symbols.getEras()[c.get(Calendar.ERA)]); break;
					case 'y':
					// Java formats Y as the week year; here it prints the calendar year, which
					// differs from Java around the turn of the year.
					case 'Y':
					{
						int y = c.get(Calendar.YEAR);
						sb.append(n == 2 ? Num(y % 100, 2) : Num(y, n));
						break;
					}
					case 'M':
					case 'L':
					{
						int m = c.get(Calendar.MONTH);
						if (n >= 4) sb.append(symbols.getMonths()[m]);
						else if (n == 3) sb.append(symbols.getShortMonths()[m]);
						else sb.append(Num(m + 1, n));
						break;
					}
					case 'w': sb.append(Num(c.get(Calendar.WEEK_OF_YEAR), n)); break;
					case 'W': sb.append(Num(c.get(Calendar.WEEK_OF_MONTH), n)); break;
					case 'D': sb.append(Num(c.get(Calendar.DAY_OF_YEAR), n)); break;
					case 'd': sb.append(Num(c.get(Calendar.DATE), n)); break;
					case 'F': sb.append(Num(c.get(Calendar.DAY_OF_WEEK_IN_MONTH), n)); break;
					case 'E': sb.append(n >= 4 ? symbols.getWeekdays()[c.get(Calendar.DAY_OF_WEEK)] : symbols.getShortWeekdays()[c.get(Calendar.DAY_OF_WEEK)]); break;
					case 'u': { int d = c.get(Calendar.DAY_OF_WEEK) - 1; sb.append(Num(d == 0 ? 7 : d, n)); break; }
					case 'a': sb.append(symbols.getAmPmStrings()[c.get(Calendar.AM_PM)]); break;
					case 'H': sb.append(Num(c.get(Calendar.HOUR_OF_DAY), n)); break;
					case 'k': { int h = c.get(Calendar.HOUR_OF_DAY); sb.append(Num(h == 0 ? 24 : h, n)); break; }
					case 'K': sb.append(Num(c.get(Calendar.HOUR), n)); break;
					case 'h': { int h = c.get(Calendar.HOUR); sb.append(Num(h == 0 ? 12 : h, n)); break; }
					case 'm': sb.append(Num(c.get(Calendar.MINUTE), n)); break;
					case 's': sb.append(Num(c.get(Calendar.SECOND), n)); break;
					case 'S': sb.append(Num(c.get(Calendar.MILLISECOND), n)); break;
					case 'z':
					{
						TimeZone z = c.getTimeZone();
						int off = c.get(Calendar.ZONE_OFFSET) + c.get(Calendar.DST_OFFSET);
						sb.append(n >= 4 ? z.getDisplayName(c.get(Calendar.DST_OFFSET) != 0, TimeZone.LONG) : z.ShortName(off));
						break;
					}
					case 'Z':
					case 'X':
					{
						int off = (c.get(Calendar.ZONE_OFFSET) + c.get(Calendar.DST_OFFSET)) / 60000;
						if (part.Key == 'X' && off == 0) { sb.append("Z"); break; }
						string sign = off < 0 ? "-" : "+";
						off = System.Math.Abs(off);
						sb.append(sign + Num(off / 60, 2) + (part.Key == 'X' && n == 1 ? "" : (part.Key == 'X' && n >= 3 ? ":" : "") + Num(off % 60, 2)));
						break;
					}
				}
			}
			return sb;
		}

		public override Date parse(string text, ParsePosition pos)
		{
			int p = pos.getIndex();
			int start = p;
			var c = (Calendar)calendar.clone();
			c.clear();
			int ampm = -1, hour12 = -1;
			bool twoDigitYear = false;
			int yearValue = 0;
			for (int k = 0; k < parts.Count; k++)
			{
				var part = parts[k];
				if (part.Key == '\0')
				{
					string lit = (string)part.Value;
					for (int j = 0; j < lit.Length; j++)
					{
						char lc = lit[j];
						if (char.IsWhiteSpace(lc))
						{
							while (p < text.Length && char.IsWhiteSpace(text[p])) p++;
							continue;
						}
						if (p >= text.Length || text[p] != lc) { pos.setErrorIndex(p); return null; }
						p++;
					}
					continue;
				}
				int n = (int)part.Value;
				// A numeric field directly followed by another numeric field takes exactly n digits.
				bool abutting = k + 1 < parts.Count && parts[k + 1].Key != '\0' && IsNumeric(parts[k + 1].Key, (int)parts[k + 1].Value);
				char f = part.Key;
				if ((f == 'M' || f == 'L') && n >= 3 || f == 'E' || f == 'a' || f == 'G')
				{
					string[] names = f == 'E' ? Concat(symbols.getWeekdays(), symbols.getShortWeekdays()) : f == 'a' ? symbols.getAmPmStrings() : f == 'G' ? symbols.getEras() : Concat(symbols.getMonths(), symbols.getShortMonths());
					int best = -1, bestLen = 0;
					for (int i = 0; i < names.Length; i++)
					{
						string nm = names[i];
						if (nm.Length > bestLen && string.Compare(text, p, nm, 0, nm.Length, StringComparison.OrdinalIgnoreCase) == 0 && p + nm.Length <= text.Length) { best = i; bestLen = nm.Length; }
					}
					if (best < 0) { pos.setErrorIndex(p); return null; }
					p += bestLen;
					if (f == 'E') c.set(Calendar.DAY_OF_WEEK, best % 8);
					else if (f == 'a') ampm = best;
					else if (f == 'G') c.set(Calendar.ERA, best);
					else c.set(Calendar.MONTH, best % 13);
					continue;
				}
				if (f == 'z' || f == 'Z' || f == 'X')
				{
					int z = ParseZone(text, ref p);
					if (z == int.MinValue) { pos.setErrorIndex(p); return null; }
					c.set(Calendar.ZONE_OFFSET, z);
					c.set(Calendar.DST_OFFSET, 0);
					continue;
				}
				int q = p;
				bool neg = false;
				if (q < text.Length && text[q] == '-' && !abutting) { neg = true; q++; }
				int digitsStart = q;
				int limit = abutting ? digitsStart + n : text.Length;
				while (q < text.Length && q < limit && char.IsDigit(text[q])) q++;
				if (q == digitsStart) { pos.setErrorIndex(p); return null; }
				long value = long.Parse(text.Substring(digitsStart, q - digitsStart), CultureInfo.InvariantCulture);
				if (neg) value = -value;
				if (value > int.MaxValue || value < int.MinValue) { pos.setErrorIndex(p); return null; }
				int v = (int)value;
				switch (f)
				{
					case 'y':
					case 'Y':
						yearValue = v;
						twoDigitYear = n <= 2 && q - digitsStart == 2 && !neg;
						c.set(Calendar.YEAR, v);
						break;
					case 'M': case 'L': c.set(Calendar.MONTH, v - 1); break;
					case 'w': c.set(Calendar.WEEK_OF_YEAR, v); break;
					case 'W': c.set(Calendar.WEEK_OF_MONTH, v); break;
					case 'D': c.set(Calendar.DAY_OF_YEAR, v); break;
					case 'd': c.set(Calendar.DATE, v); break;
					case 'F': c.set(Calendar.DAY_OF_WEEK_IN_MONTH, v); break;
					case 'u': c.set(Calendar.DAY_OF_WEEK, v == 7 ? 1 : v + 1); break;
					case 'H': c.set(Calendar.HOUR_OF_DAY, v); break;
					case 'k': c.set(Calendar.HOUR_OF_DAY, v == 24 ? 0 : v); break;
					case 'K': hour12 = v; break;
					case 'h': hour12 = v == 12 ? 0 : v; break;
					case 'm': c.set(Calendar.MINUTE, v); break;
					case 's': c.set(Calendar.SECOND, v); break;
					case 'S': c.set(Calendar.MILLISECOND, v); break;
				}
				p = q;
			}
			if (hour12 >= 0)
			{
				c.set(Calendar.HOUR, hour12);
				c.set(Calendar.AM_PM, ampm < 0 ? 0 : ampm);
			}
			else if (ampm >= 0)
			{
				c.set(Calendar.AM_PM, ampm);
			}
			// Only years are compared here. A two-digit year equal to the start year stays in that
			// year, while Java moves it a century later when the parsed date falls before the
			// creation time minus 80 years. With a start year ending in 44, "43" becomes 43 of the
			// next century and "44" the start year itself.
			if (twoDigitYear)
			{
				int century = defaultCenturyStartYear / 100 * 100;
				int y = century + yearValue;
				if (y < defaultCenturyStartYear) y += 100;
				c.set(Calendar.YEAR, y);
			}
			try
			{
				var d = new Date(c.getTimeInMillis());
				pos.setIndex(p);
				return d;
			}
			catch (IllegalArgumentException)
			{
				pos.setErrorIndex(start);
				return null;
			}
		}

		private static bool IsNumeric(char f, int n) => "yYdDwWFHkKhmsSu".IndexOf(f) >= 0 || ((f == 'M' || f == 'L') && n < 3);
		private static string[] Concat(string[] a, string[] b) { var r = new string[a.Length + b.Length]; a.CopyTo(r, 0); b.CopyTo(r, a.Length); for (int i = 0; i < r.Length; i++) r[i] ??= ""; return r; }

		private static int ParseZone(string text, ref int p)
		{
			if (p < text.Length && text[p] == 'Z') { p++; return 0; }
			int q = p;
			if (text.Length - q >= 3 && (string.CompareOrdinal(text, q, "GMT", 0, 3) == 0 || string.CompareOrdinal(text, q, "UTC", 0, 3) == 0))
			{
				q += 3;
				if (q >= text.Length || (text[q] != '+' && text[q] != '-')) { p = q; return 0; }
			}
			if (q < text.Length && (text[q] == '+' || text[q] == '-'))
			{
				int sign = text[q] == '-' ? -1 : 1;
				q++;
				int s = q;
				while (q < text.Length && char.IsDigit(text[q])) q++;
				string digits = text.Substring(s, q - s);
				int h, m = 0;
				if (q < text.Length && text[q] == ':' && digits.Length <= 2)
				{
					int s2 = ++q;
					while (q < text.Length && char.IsDigit(text[q])) q++;
					if (!int.TryParse(digits, out h) || !int.TryParse(text.Substring(s2, q - s2), out m)) return int.MinValue;
				}
				else if (digits.Length == 4) { h = int.Parse(digits.Substring(0, 2)); m = int.Parse(digits.Substring(2)); }
				else if (digits.Length >= 1 && digits.Length <= 2) h = int.Parse(digits);
				else return int.MinValue;
				p = q;
				return sign * (h * 60 + m) * 60000;
			}
			int e = q;
			while (e < text.Length && char.IsLetter(text[e])) e++;
			if (e == q) return int.MinValue;
			TimeZone zone = TimeZone.getTimeZone(text.Substring(q, e - q));
			p = e;
			return zone.getRawOffset();
		}

		/// <summary>
		/// Java's SimpleDateFormat.equals also compares the date format symbols and the inherited
		/// calendar and number format settings; here the pattern alone decides.
		/// </summary>
		public override bool equals(object obj) => obj is SimpleDateFormat s && s.pattern == pattern;
		public override int hashCode() => java.lang.String.instancehelper_hashCode(pattern);
	}

	// ---------------- numbers ----------------

	public class DecimalFormatSymbols : JObject, Cloneable
	{
		private char decimalSeparator = '.', groupingSeparator = ',', minusSign = '-';

		public DecimalFormatSymbols() : this(Locale.getDefault()) { }
		public DecimalFormatSymbols(Locale l)
		{
			var nf = l.ToCulture().NumberFormat;
			if (nf.NumberDecimalSeparator.Length == 1) decimalSeparator = nf.NumberDecimalSeparator[0];
			if (nf.NumberGroupSeparator.Length == 1) groupingSeparator = nf.NumberGroupSeparator[0] == '\u202f' ? '\u00a0' : nf.NumberGroupSeparator[0];
			if (nf.NegativeSign.Length == 1) minusSign = nf.NegativeSign[0];
		}

		public char getDecimalSeparator() => decimalSeparator;
		public char getGroupingSeparator() => groupingSeparator;
		public char getMinusSign() => minusSign;
		public object clone() => MemberwiseClone();
	}

	public abstract class NumberFormat : Format
	{
		private bool groupingUsed = true;
		private bool parseIntegerOnly;
		private int maxInt = 40, minInt = 1, maxFrac = 3, minFrac;

		public static NumberFormat getInstance() => getNumberInstance(Locale.getDefault());
		public static NumberFormat getInstance(Locale l) => getNumberInstance(l);
		public static NumberFormat getNumberInstance() => getNumberInstance(Locale.getDefault());
		public static NumberFormat getNumberInstance(Locale l) => new DecimalFormat("#,##0.###", new DecimalFormatSymbols(l));

		public static NumberFormat getIntegerInstance(Locale l)
		{
			var f = new DecimalFormat("#,##0", new DecimalFormatSymbols(l));
			f.setParseIntegerOnly(true);
			return f;
		}

		public static NumberFormat getPercentInstance() => getPercentInstance(Locale.getDefault());
		public static NumberFormat getPercentInstance(Locale l) => new DecimalFormat("#,##0%", new DecimalFormatSymbols(l));

		public static NumberFormat getCurrencyInstance(Locale l)
		{
			var nf = l.ToCulture().NumberFormat;
			string sym = nf.CurrencySymbol.Length == 0 || l.getLanguage() == "" ? "\u00a4" : nf.CurrencySymbol;
			return new DecimalFormat("'" + sym + "'#,##0.00", new DecimalFormatSymbols(l));
		}

		public string format(double number) => format(number, new StringBuffer(), new FieldPosition(0)).toString();

		public override StringBuffer format(object number, StringBuffer toAppendTo, FieldPosition pos)
		{
			switch (number)
			{
				case Long _: case Integer _: case Short _: case java.lang.Byte _: return format(((Number)number).longValue(), toAppendTo, pos);
				// Any other Number, including a BigInteger or BigDecimal, is formatted from its
				// double value, so digits beyond a double's precision are lost; Java's
				// DecimalFormat formats BigInteger and BigDecimal exactly.
				case Number n: return format(n.doubleValue(), toAppendTo, pos);
				case int i: return format((long)i, toAppendTo, pos);
				case long l: return format(l, toAppendTo, pos);
				case double d: return format(d, toAppendTo, pos);
				case float f: return format((double)f, toAppendTo, pos);
				default: throw new IllegalArgumentException("not a number: " + number);
			}
		}

		public abstract StringBuffer format(double number, StringBuffer toAppendTo, FieldPosition pos);
		public abstract StringBuffer format(long number, StringBuffer toAppendTo, FieldPosition pos);
		public abstract Number parse(string source, ParsePosition pos);

		public virtual Number parse(string source)
		{
			var pos = new ParsePosition(0);
			Number result = parse(source, pos);
			if (pos.getIndex() == 0) throw new ParseException("not a number: " + source, pos.getErrorIndex());
			return result;
		}

		public override object parseObject(string source, ParsePosition pos) => parse(source, pos);

		public virtual bool isGroupingUsed() => groupingUsed;
		public virtual void setGroupingUsed(bool v) => groupingUsed = v;
		public virtual bool isParseIntegerOnly() => parseIntegerOnly;
		public virtual void setParseIntegerOnly(bool v) => parseIntegerOnly = v;
		public virtual int getMaximumIntegerDigits() => maxInt;
		public virtual int getMinimumIntegerDigits() => minInt;
		public virtual int getMaximumFractionDigits() => maxFrac;
		public virtual int getMinimumFractionDigits() => minFrac;

		public virtual void setMaximumIntegerDigits(int v)
		{
			maxInt = System.Math.Max(0, v);
			if (minInt > maxInt) minInt = maxInt;
		}

		public virtual void setMinimumIntegerDigits(int v)
		{
			minInt = System.Math.Max(0, v);
			if (minInt > maxInt) maxInt = minInt;
		}

		public virtual void setMaximumFractionDigits(int v)
		{
			maxFrac = System.Math.Max(0, v);
			if (maxFrac < minFrac) minFrac = maxFrac;
		}

		public virtual void setMinimumFractionDigits(int v)
		{
			minFrac = System.Math.Max(0, v);
			if (maxFrac < minFrac) maxFrac = minFrac;
		}
	}

	public class DecimalFormat : NumberFormat
	{
		private DecimalFormatSymbols symbols;
		private string posPrefix = "", posSuffix = "", negPrefix = "-", negSuffix = "";
		private bool explicitNegative;
		private int multiplier = 1;
		private int groupingSize = 3;
		private bool decimalSeparatorAlwaysShown;
		private string pattern;

		public DecimalFormat() : this("#,##0.###") { }
		public DecimalFormat(string pattern) : this(pattern, new DecimalFormatSymbols()) { }
		public DecimalFormat(string pattern, DecimalFormatSymbols symbols)
		{
			this.symbols = (DecimalFormatSymbols)symbols.clone();
			applyPattern(pattern);
		}

		public virtual void applyPattern(string p)
		{
			pattern = p;
			string[] sub = SplitPattern(p);
			string positive = sub[0];
			int i = 0;
			posPrefix = ReadAffix(positive, ref i);
			int bodyStart = i;
			while (i < positive.Length && "#0,.".IndexOf(positive[i]) >= 0) i++;
			string body = positive.Substring(bodyStart, i - bodyStart);
			posSuffix = ReadAffix(positive, ref i);
			if (body.Length == 0) throw new IllegalArgumentException("no digits in pattern " + p);
			int dot = body.IndexOf('.');
			string intPart = dot < 0 ? body : body.Substring(0, dot);
			string fracPart = dot < 0 ? "" : body.Substring(dot + 1);
			int lastComma = intPart.LastIndexOf(',');
			groupingSize = lastComma < 0 ? 0 : intPart.Length - lastComma - 1;
			setGroupingUsed(lastComma >= 0 && groupingSize > 0);
			string intDigits = intPart.Replace(",", "");
			base.setMaximumIntegerDigits(int.MaxValue);
			base.setMinimumIntegerDigits(CountChar(intDigits, '0'));
			base.setMinimumFractionDigits(0);
			base.setMaximumFractionDigits(fracPart.Length);
			base.setMinimumFractionDigits(CountChar(fracPart, '0'));
			decimalSeparatorAlwaysShown = dot >= 0 && fracPart.Length == 0;
			// Unlike Java, a % or per-mille sign inside quotes still sets the multiplier, since
			// ReadAffix has already stripped the quotes: '%'# multiplies by 100 here but not in
			// Java.
			multiplier = (posPrefix + posSuffix).IndexOf('%') >= 0 ? 100 : (posPrefix + posSuffix).IndexOf('\u2030') >= 0 ? 1000 : 1;
			if (sub.Length > 1)
			{
				int j = 0;
				negPrefix = ReadAffix(sub[1], ref j);
				while (j < sub[1].Length && "#0,.".IndexOf(sub[1][j]) >= 0) j++;
				negSuffix = ReadAffix(sub[1], ref j);
				explicitNegative = true;
			}
			else
			{
				negPrefix = "-" + posPrefix;
				negSuffix = posSuffix;
				explicitNegative = false;
			}
		}

		private static int CountChar(string s, char c) { int n = 0; foreach (char x in s) if (x == c) n++; return n; }

		private static string[] SplitPattern(string p)
		{
			bool q = false;
			for (int i = 0; i < p.Length; i++)
			{
				if (p[i] == '\'') q = !q;
				else if (p[i] == ';' && !q) return new[] { p.Substring(0, i), p.Substring(i + 1) };
			}
			return new[] { p };
		}

		private static string ReadAffix(string p, ref int i)
		{
			var sb = new System.Text.StringBuilder();
			while (i < p.Length)
			{
				char c = p[i];
				if (c == '\'')
				{
					int end = p.IndexOf('\'', i + 1);
					if (end == i + 1) { sb.Append('\''); i += 2; continue; }
					if (end < 0) end = p.Length;
					sb.Append(p, i + 1, end - i - 1);
					i = end + 1;
					continue;
				}
				if ("#0,.".IndexOf(c) >= 0) break;
				sb.Append(c);
				i++;
			}
			return sb.ToString();
		}

		public virtual void setDecimalSeparatorAlwaysShown(bool v) => decimalSeparatorAlwaysShown = v;

		public override StringBuffer format(double number, StringBuffer sb, FieldPosition pos)
		{
			if (double.IsNaN(number)) return sb.append("\ufffd");
			bool neg = number < 0 || (number == 0 && 1 / number < 0);
			double abs = System.Math.Abs(number) * multiplier;
			if (double.IsInfinity(abs)) return sb.append((neg ? negPrefix : posPrefix) + "\u221e" + (neg ? negSuffix : posSuffix));
			// Java keeps the minus sign of a negative number that rounds to zero ("-0").
			return Append(sb, ExactRound(abs, getMaximumFractionDigits()), neg);
		}

		public override StringBuffer format(long number, StringBuffer sb, FieldPosition pos)
		{
			System.Numerics.BigInteger v = System.Numerics.BigInteger.Abs(number) * multiplier;
			return Append(sb, v.ToString(CultureInfo.InvariantCulture), number < 0);
		}

		// The exact binary value of d rounded HALF_EVEN to k fraction digits, as digits with a '.' (as Java does since 8).
		private static string ExactRound(double d, int k)
		{
			k = System.Math.Min(k, 340);
			long bits = BitConverter.DoubleToInt64Bits(d);
			int exp = (int)((bits >> 52) & 0x7ff);
			long mant = bits & 0xfffffffffffffL;
			if (exp == 0) exp = 1; else mant |= 1L << 52;
			exp -= 1075; // d = mant * 2^exp
			var num = new System.Numerics.BigInteger(mant) * System.Numerics.BigInteger.Pow(10, k);
			System.Numerics.BigInteger q;
			if (exp >= 0) q = num << exp;
			else
			{
				var den = System.Numerics.BigInteger.One << -exp;
				q = System.Numerics.BigInteger.DivRem(num, den, out var r);
				int c = (r * 2).CompareTo(den);
				if (c > 0 || (c == 0 && !q.IsEven)) q += 1;
			}
			string digits = q.ToString(CultureInfo.InvariantCulture);
			if (k == 0) return digits;
			if (digits.Length <= k) digits = new string('0', k - digits.Length + 1) + digits;
			return digits.Substring(0, digits.Length - k) + "." + digits.Substring(digits.Length - k);
		}

		private StringBuffer Append(StringBuffer sb, string s, bool negative)
		{
			int dot = s.IndexOf('.');
			string intPart = (dot < 0 ? s : s.Substring(0, dot)).TrimStart('0');
			string frac = dot < 0 ? "" : s.Substring(dot + 1).TrimEnd('0');
			if (frac.Length > getMaximumFractionDigits()) frac = frac.Substring(0, getMaximumFractionDigits());
			while (frac.Length < getMinimumFractionDigits()) frac += "0";
			if (intPart.Length > getMaximumIntegerDigits()) intPart = intPart.Substring(intPart.Length - getMaximumIntegerDigits());
			while (intPart.Length < getMinimumIntegerDigits()) intPart = "0" + intPart;
			if (intPart.Length == 0 && frac.Length == 0) intPart = "0";
			string body = Group(intPart);
			if (frac.Length > 0 || decimalSeparatorAlwaysShown) body += symbols.getDecimalSeparator() + frac;
			if (negative) sb.append(explicitNegative ? negPrefix : negPrefix.Length > 0 && negPrefix[0] == '-' ? symbols.getMinusSign() + negPrefix.Substring(1) : negPrefix).append(body).append(negSuffix);
			else sb.append(posPrefix).append(body).append(posSuffix);
			return sb;
		}

		private string Group(string digits)
		{
			if (!isGroupingUsed() || groupingSize <= 0 || digits.Length <= groupingSize) return digits;
			var sb = new System.Text.StringBuilder();
			int first = digits.Length % groupingSize;
			if (first > 0) sb.Append(digits, 0, first);
			for (int i = first; i < digits.Length; i += groupingSize)
			{
				if (sb.Length > 0) sb.Append(symbols.getGroupingSeparator());
				sb.Append(digits, i, groupingSize);
			}
			return sb.ToString();
		}

		public override Number parse(string text, ParsePosition pos)
		{
			int p = pos.getIndex();
			bool neg = false;
			string np = explicitNegative ? negPrefix : "-" + posPrefix;
			if (np.Length > 0 && string.CompareOrdinal(text, p, np, 0, np.Length) == 0 && (posPrefix.Length < np.Length || string.CompareOrdinal(text, p, posPrefix, 0, posPrefix.Length) != 0))
			{
				neg = true;
				p += np.Length;
			}
			else if (posPrefix.Length > 0)
			{
				if (string.CompareOrdinal(text, p, posPrefix, 0, posPrefix.Length) != 0) { pos.setErrorIndex(p); return null; }
				p += posPrefix.Length;
			}
			var digits = new System.Text.StringBuilder();
			int start = p;
			bool seenDot = false, any = false;
			while (p < text.Length)
			{
				char c = text[p];
				if (c >= '0' && c <= '9') { digits.Append(c); any = true; p++; }
				else if (c == symbols.getGroupingSeparator() && isGroupingUsed() && !seenDot && any) p++;
				else if (c == symbols.getDecimalSeparator() && !seenDot && !isParseIntegerOnly()) { seenDot = true; digits.Append('.'); p++; }
				else if ((c == 'E') && any && p + 1 < text.Length && (char.IsDigit(text[p + 1]) || text[p + 1] == '-' && p + 2 < text.Length && char.IsDigit(text[p + 2])))
				{
					int q = p + 1;
					if (text[q] == '-') q++;
					while (q < text.Length && char.IsDigit(text[q])) q++;
					digits.Append('E').Append(text, p + 1, q - p - 1);
					p = q;
					break;
				}
				else break;
			}
			if (!any) { pos.setErrorIndex(start); return null; }
			string suffix = neg ? negSuffix : posSuffix;
			if (suffix.Length > 0)
			{
				if (string.CompareOrdinal(text, p, suffix, 0, suffix.Length) != 0) { pos.setErrorIndex(p); return null; }
				p += suffix.Length;
			}
			pos.setIndex(p);
			string ds = digits.ToString();
			if (ds.EndsWith(".")) ds = ds.Substring(0, ds.Length - 1);
			double dv = double.Parse(ds, CultureInfo.InvariantCulture) / multiplier;
			if (neg) dv = -dv;
			if (!(neg && dv == 0) && dv == System.Math.Floor(dv) && System.Math.Abs(dv) < 9.2e18) return Long.valueOf((long)dv);
			return new java.lang.Double(dv);
		}

		public override bool equals(object obj) => obj is DecimalFormat d && d.pattern == pattern && d.getMaximumFractionDigits() == getMaximumFractionDigits() && d.getMinimumFractionDigits() == getMinimumFractionDigits() && d.getMaximumIntegerDigits() == getMaximumIntegerDigits() && d.getMinimumIntegerDigits() == getMinimumIntegerDigits();
		public override int hashCode() => java.lang.String.instancehelper_hashCode(pattern);
		public override object clone() { var c = (DecimalFormat)base.clone(); c.symbols = (DecimalFormatSymbols)symbols.clone(); return c; }
	}

	// ---------------- messages ----------------

	public class MessageFormat : Format
	{
		private string pattern;
		private Locale locale;

		public MessageFormat(string pattern) : this(pattern, Locale.getDefault()) { }
		/// <summary>
		/// The pattern is not checked here. Java's constructor parses it at once and throws
		/// IllegalArgumentException for a bad one, while here such a pattern fails only when format
		/// reaches it.
		/// </summary>
		public MessageFormat(string pattern, Locale locale) { this.pattern = pattern; this.locale = locale; }

		public static string format(string pattern, params object[] arguments) => new MessageFormat(pattern).format(arguments, new StringBuffer(), new FieldPosition(0)).toString();

		public override StringBuffer format(object obj, StringBuffer sb, FieldPosition pos)
		{
			object[] args = obj as object[] ?? new[] { obj };
			int i = 0;
			bool quoted = false;
			while (i < pattern.Length)
			{
				char c = pattern[i];
				if (c == '\'')
				{
					if (i + 1 < pattern.Length && pattern[i + 1] == '\'') { sb.append('\''); i += 2; continue; }
					quoted = !quoted;
					i++;
					continue;
				}
				if (c == '{' && !quoted)
				{
					int depth = 1, j = i + 1;
					while (j < pattern.Length && depth > 0)
					{
						if (pattern[j] == '{') depth++;
						else if (pattern[j] == '}') depth--;
						if (depth > 0) j++;
					}
					if (depth != 0) throw new IllegalArgumentException("braces not closed in " + pattern);
					string spec = pattern.Substring(i + 1, j - i - 1);
					string[] p = spec.Split(new[] { ',' }, 3);
					if (!int.TryParse(p[0].Trim(), out int index) || index < 0) throw new IllegalArgumentException(p[0] + " is not an argument number");
					if (index >= args.Length) sb.append("{" + index + "}");
					else sb.append(FormatArg(args[index], p.Length > 1 ? p[1].Trim() : null, p.Length > 2 ? p[2].Trim() : null));
					i = j + 1;
					continue;
				}
				sb.append(c);
				i++;
			}
			return sb;
		}

		private string FormatArg(object arg, string type, string style)
		{
			if (arg == null) return "null";
			Locale l = locale ?? Locale.getDefault();
			switch (type)
			{
				case "number":
					switch (style)
					{
						case null: case "": return NumberFormat.getInstance(l).format(arg);
						case "integer": return NumberFormat.getIntegerInstance(l).format(arg);
						case "percent": return NumberFormat.getPercentInstance(l).format(arg);
						case "currency": return NumberFormat.getCurrencyInstance(l).format(arg);
						default: return new DecimalFormat(style, new DecimalFormatSymbols(l)).format(arg);
					}
				case "date":
				case "time":
				{
					int st = style == "short" ? DateFormat.SHORT : style == "long" ? DateFormat.LONG : style == "full" ? DateFormat.FULL : DateFormat.MEDIUM;
					DateFormat f = style != null && style.Length > 0 && st == DateFormat.MEDIUM && style != "medium" ? new SimpleDateFormat(style, l)
						: type == "date" ? DateFormat.getDateInstance(st, l) : DateFormat.getTimeInstance(st, l);
					return f.format(arg);
				}
				case "choice":
					// Unlike Java's MessageFormat, a chosen text that contains { is not formatted
					// again with the same arguments; it is returned as it stands.
					return ChoiceFormat(style, arg);
				// Java's MessageFormat rejects an unknown format type with
				// IllegalArgumentException. Here any other type, such as {0,foo}, falls through
				// and the argument is formatted by its own type.
				default:
					if (arg is Number) return NumberFormat.getInstance(l).format(arg);
					if (arg is Date) return DateFormat.getDateTimeInstance(DateFormat.SHORT, DateFormat.SHORT, l).format(arg);
					if (arg is string s) return s;
					return java.lang.String.valueOf(arg);
			}
		}

		private static string ChoiceFormat(string style, object arg)
		{
			double v = arg is Number n ? n.doubleValue() : Convert.ToDouble(arg, CultureInfo.InvariantCulture);
			string result = null;
			foreach (string choice in style.Split('|'))
			{
				int k = choice.IndexOfAny(new[] { '#', '<', '\u2264' });
				if (k < 0) continue;
				double limit = double.Parse(choice.Substring(0, k), CultureInfo.InvariantCulture);
				bool lessThan = choice[k] == '<';
				if (result == null || (lessThan ? v > limit : v >= limit)) result = choice.Substring(k + 1);
			}
			return result ?? "";
		}

		public override object parseObject(string source, ParsePosition pos) => throw new UnsupportedOperationException("MessageFormat does not parse here");
	}

	// ---------------- character iterators ----------------

	public interface CharacterIterator : Cloneable
	{
		public const char DONE = '\uffff';

		char first();
		char current();
		char next();
	}

	public interface AttributedCharacterIterator : CharacterIterator
	{
		Map getAttributes();
		object getAttribute(Attribute attribute);

		public class Attribute : JObject, java.io.Serializable
		{
			private readonly string name;
			protected Attribute(string name) { this.name = name; }
			public override string toString() => GetType().FullName + "(" + name + ")";
		}
	}

	public sealed class StringCharacterIterator : JObject, CharacterIterator
	{
		private readonly string text;
		private readonly int begin, end;
		private int pos;

		public char first() { pos = begin; return current(); }
		public char current() => pos >= begin && pos < end ? text[pos] : CharacterIterator.DONE;
		public char next() { if (pos < end - 1) { pos++; return text[pos]; } pos = end; return CharacterIterator.DONE; }
	}

	public class AttributedString : JObject
	{
		private readonly string text;
		// Attribute runs: (attribute, value, begin, end).
		private readonly List<(AttributedCharacterIterator.Attribute key, object value, int begin, int end)> runs = new List<(AttributedCharacterIterator.Attribute, object, int, int)>();

		public AttributedString(string text) { this.text = text; }

		public virtual void addAttribute(AttributedCharacterIterator.Attribute attribute, object value) => addAttribute(attribute, value, 0, text.Length);

		public virtual void addAttribute(AttributedCharacterIterator.Attribute attribute, object value, int beginIndex, int endIndex)
		{
			// No checks here. Java's addAttribute throws NullPointerException for a null attribute
			// and IllegalArgumentException for a range outside the text or an empty range.
			runs.Add((attribute, value, beginIndex, endIndex));
		}

		public virtual AttributedCharacterIterator getIterator() => new Iter(this);

		private sealed class Iter : JObject, AttributedCharacterIterator
		{
			private readonly AttributedString s;
			private int pos;

			internal Iter(AttributedString s) { this.s = s; }

			public char first() { pos = 0; return current(); }
			public char current() => pos < s.text.Length ? s.text[pos] : CharacterIterator.DONE;
			public char next() { if (pos < s.text.Length - 1) { pos++; return s.text[pos]; } pos = s.text.Length; return CharacterIterator.DONE; }

			public Map getAttributes()
			{
				var m = new HashMap();
				foreach (var r in s.runs)
				{
					if (pos >= r.begin && pos < r.end) m.put(r.key, r.value);
				}
				return m;
			}

			public object getAttribute(AttributedCharacterIterator.Attribute a) => getAttributes().get(a);
		}
	}
}
