/*
 * Builds a list of labelled date ranges and supplies small Calendar helpers. BuildPresetRanges
 * moves one Calendar, truncated to midnight by ClearTimeOfDay, to each bound, and wraps each pair
 * through CreateRange. GetWeekNumbers and GetRecentYears return Integer arrays for week and year
 * choices, and EnsureTwoDigitYear rewrites a SimpleDateFormat pattern in place.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace com.solrivik.viewer
{
	[SourceFile("SourceFile")]
	public class DateRanges : java.lang.Object
	{
		/// <summary>
		/// Type 9 also makes the end exclusive; both bounds are copied into fresh Calendars
		/// before being wrapped.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 117, 103, 99, 135, 107, 103, 103, 102, 103, 102, 167, 110, 110 })]
		internal static RangePromptValue CreateRange(string text, java.util.Date date, java.util.Date date2, int i)
		{
			// A null text leaves the description as the constructor set it. The start is always
			// exclusive, and the value is flagged as description-only.
			RangePromptValue cfVar = new RangePromptValue(i);
			if (text != null)
			{
				cfVar.Description = text;
			}
			cfVar.SetEndExclusive(i == 9);
			cfVar.SetStartExclusive(true);
			cfVar.OnlyDescription = true;
			java.util.Calendar instance = java.util.Calendar.getInstance();
			instance.setTime(date);
			java.util.Calendar instance2 = java.util.Calendar.getInstance();
			instance2.setTime(date2);
			cfVar.SetStart(new TypedPromptValue(instance, null, i));
			cfVar.SetEnd(new TypedPromptValue(instance2, null, i));
			return cfVar;
		}

		/// <summary>
		/// Zeroes the passed calendar's hour of day, minute, second and millisecond (Calendar
		/// fields 11 to 14) in place, leaving its date unchanged.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 160, 76, 105, 105, 105, 105 })]
		public static void ClearTimeOfDay(java.util.Calendar c)
		{
			c.set(11, 0);
			c.set(12, 0);
			c.set(13, 0);
			c.set(14, 0);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(15)]
		public DateRanges()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 164, 107, 108, 110, 108, 100, 127, 15, 236,
			69
		})]
		public static void EnsureTwoDigitYear(java.text.DateFormat df)
		{
			// Only a SimpleDateFormat is touched. If its pattern has no "yyyy" but has "yy", a
			// second "yy" is inserted at the first match. For example, "MM/dd/yy" (match at 6)
			// becomes "MM/dd/" + "yy" + "yy" = "MM/dd/yyyy".
			if (df is java.text.SimpleDateFormat)
			{
				string text = ((java.text.SimpleDateFormat)df).toPattern();
				if (java.lang.String.instancehelper_indexOf(text, "yyyy") == -1)
				{
					int num = java.lang.String.instancehelper_indexOf(text, "yy");
					if (num != -1)
					{
						text = new java.lang.StringBuffer().append(java.lang.String.instancehelper_substring(text, 0, num)).append("yy").append(java.lang.String.instancehelper_substring(text, num)).toString();
						((java.text.SimpleDateFormat)df).applyPattern(text);
					}
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 183, 102, 104, 105, 105, 104, 100, 131, 103,
			102, 43, 166
		})]
		internal static java.lang.Integer[] GetWeekNumbers(int year)
		{
			// The count is the WEEK_OF_YEAR of 31 December of the given year. When that day
			// already falls in week 1 of the next year, the count becomes 52. The result holds
			// 1..count, so a year counted as 53 weeks yields 53 entries.
			java.util.Calendar calendar = java.util.Calendar.getInstance();
			calendar.set(1, year);
			calendar.set(2, 11);
			calendar.set(5, 31);
			int weeks = calendar.get(3);
			if (weeks == 1)
			{
				weeks = 52;
			}
			java.lang.Integer[] array = new java.lang.Integer[weeks];
			int num = 1;
			while (num <= weeks)
			{
				array[num - 1] = new java.lang.Integer(num);
				num++;
			}
			return array;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 11, 103, 108, 102, 43, 166 })]
		internal static java.lang.Integer[] GetRecentYears(int length)
		{
			// Counts down from the current year: a length of 3 gives this year, one less and two
			// less, and a length of 0 gives an empty array.
			java.lang.Integer[] array = new java.lang.Integer[length];
			int year = java.util.Calendar.getInstance().get(1);
			int num = 0;
			while (num < length)
			{
				array[num] = new java.lang.Integer(year - num);
				num++;
			}
			return array;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			25, 102, 134, 103, 168, 104, 102, 104, 104, 187,
			104, 104, 101, 136, 104, 187, 104, 104, 104, 104,
			101, 136, 104, 187, 103, 102, 104, 104, 104, 104,
			101, 136, 104, 187, 104, 104, 104, 104, 101, 136,
			104, 187, 103, 102, 109, 104, 104, 101, 136, 104,
			187, 104, 104, 104, 104, 101, 136, 104, 155, 103
		})]
		internal static java.util.Vector BuildPresetRanges(int type)
		{
			// Seven ranges are added in a fixed order: year to date, this year, last year, this
			// month, last month, this week, last week. For type 9, every end except year to date
			// is pulled back one day.
			java.util.Calendar calendar = java.util.Calendar.getInstance();
			java.util.Vector ranges = new java.util.Vector();
			long now = calendar.getTimeInMillis();
			int dayOfYear = calendar.get(6);
			// Year to date ends at the current moment rather than midnight, because end is read
			// before ClearTimeOfDay runs.
			java.util.Date end = calendar.getTime();
			ClearTimeOfDay(calendar);
			calendar.set(6, 1);
			java.util.Date start = calendar.getTime();
			ranges.add(CreateRange(com.solrivik.viewer.i18n.Localizer.GetString("prompt.YearToDate"), start, end, type));

			calendar.setTime(start);
			calendar.add(1, 1);
			if (type == 9)
			{
				calendar.add(6, -1);
			}
			end = calendar.getTime();
			ranges.add(CreateRange(com.solrivik.viewer.i18n.Localizer.GetString("prompt.ThisYear"), start, end, type));

			// Last year reuses this year's start: one year back gives its start, and one year
			// forward again gives its end.
			calendar.setTime(start);
			calendar.add(1, -1);
			start = calendar.getTime();
			calendar.add(1, 1);
			if (type == 9)
			{
				calendar.add(6, -1);
			}
			end = calendar.getTime();
			ranges.add(CreateRange(com.solrivik.viewer.i18n.Localizer.GetString("prompt.LastYear"), start, end, type));

			// The calendar was left a year back, so it is reset to now before being moved to the
			// first of the current month.
			calendar.setTimeInMillis(now);
			ClearTimeOfDay(calendar);
			calendar.set(6, dayOfYear);
			calendar.set(5, 1);
			start = calendar.getTime();
			calendar.add(2, 1);
			if (type == 9)
			{
				calendar.add(6, -1);
			}
			end = calendar.getTime();
			ranges.add(CreateRange(com.solrivik.viewer.i18n.Localizer.GetString("prompt.ThisMonth"), start, end, type));

			calendar.setTime(start);
			calendar.add(2, -1);
			start = calendar.getTime();
			calendar.add(2, 1);
			if (type == 9)
			{
				calendar.add(6, -1);
			}
			end = calendar.getTime();
			ranges.add(CreateRange(com.solrivik.viewer.i18n.Localizer.GetString("prompt.LastMonth"), start, end, type));

			calendar.setTimeInMillis(now);
			ClearTimeOfDay(calendar);
			// The week starts on the locale's first day of week and ends seven days later.
			calendar.set(7, calendar.getFirstDayOfWeek());
			start = calendar.getTime();
			calendar.add(6, 7);
			if (type == 9)
			{
				calendar.add(6, -1);
			}
			end = calendar.getTime();
			ranges.add(CreateRange(com.solrivik.viewer.i18n.Localizer.GetString("prompt.ThisWeek"), start, end, type));

			calendar.setTime(start);
			calendar.add(3, -1);
			start = calendar.getTime();
			calendar.add(6, 7);
			if (type == 9)
			{
				calendar.add(6, -1);
			}
			end = calendar.getTime();
			ranges.add(CreateRange(com.solrivik.viewer.i18n.Localizer.GetString("prompt.LastWeek"), start, end, type));

			calendar.setTimeInMillis(now);
			return ranges;
		}
	}
}
