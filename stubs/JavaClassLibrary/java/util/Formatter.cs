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

	public class UnknownFormatConversionException : IllegalFormatException
	{
		public UnknownFormatConversionException(string conv) : base("Conversion = '" + conv + "'") { }
	}

	public sealed class Formatter : java.lang.Object
	{
		private readonly System.Text.StringBuilder sb = new System.Text.StringBuilder();
		private readonly Locale locale;

		public Formatter() { locale = Locale.getDefault(); }

		public override string toString() => sb.ToString();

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
				// Suffixes that Java's Formatter accepts but this switch lacks, such as C, N, z,
				// Z, r and c, throw UnknownFormatConversionException here. Java formats them as
				// the century, the nanoseconds, the zone offset, the zone name, twelve-hour time
				// and the full date-time.
				default: throw new UnknownFormatConversionException("t" + t);
			}
		}
	}
}
