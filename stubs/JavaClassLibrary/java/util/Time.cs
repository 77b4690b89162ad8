// Stand-in for IKVM's Java class library (java.util Date, Calendar, GregorianCalendar, TimeZone, Locale),
// which no registry here serves. Calendar does Java's field arithmetic over epoch days (proleptic Gregorian, any year);
// zones hand on to System.TimeZoneInfo and locales to System.Globalization.CultureInfo.
using System;
using java.lang;
using JObject = java.lang.Object;
using CultureInfo = System.Globalization.CultureInfo;

namespace java.util
{
	public sealed class Locale : JObject, Cloneable, java.io.Serializable
	{
		public static readonly Locale US = new Locale("en", "US");
		public static readonly Locale ROOT = new Locale("", "");

		private static Locale defaultLocale;
		private readonly string language, country, variant;

		public Locale(string language) : this(language, "", "") { }
		public Locale(string language, string country) : this(language, country, "") { }
		public Locale(string language, string country, string variant)
		{
			this.language = language.ToLowerInvariant();
			this.country = country.ToUpperInvariant();
			this.variant = variant;
		}

		public static Locale getDefault()
		{
			if (defaultLocale == null)
			{
				CultureInfo c = CultureInfo.CurrentCulture;
				if (c.Name.Length == 0) defaultLocale = US;
				else
				{
					string[] parts = c.Name.Split('-');
					defaultLocale = new Locale(parts[0], parts.Length > 1 ? parts[parts.Length - 1] : "");
				}
			}
			return defaultLocale;
		}

		public string getLanguage() => language;
		public string getCountry() => country;

		internal CultureInfo ToCulture()
		{
			try
			{
				if (language.Length == 0) return CultureInfo.InvariantCulture;
				return CultureInfo.GetCultureInfo(country.Length > 0 ? language + "-" + country : language);
			}
			catch (System.Globalization.CultureNotFoundException)
			{
				return CultureInfo.InvariantCulture;
			}
		}

		public override string toString()
		{
			string s = language;
			if (country.Length > 0 || variant.Length > 0) s += "_" + country;
			if (variant.Length > 0) s += "_" + variant;
			return s;
		}

		public override bool equals(object obj) => obj is Locale l && l.language == language && l.country == country && l.variant == variant;
		public override int hashCode() => java.lang.String.instancehelper_hashCode(toString());
	}

	public class TimeZone : JObject, Cloneable, java.io.Serializable
	{
		public const int SHORT = 0;
		public const int LONG = 1;

		private static TimeZone defaultZone;
		private string id;
		internal readonly TimeZoneInfo Info;     // null for a fixed offset
		private readonly int fixedOffset;

		protected TimeZone() { id = "GMT"; Info = TimeZoneInfo.Utc; }

		internal TimeZone(string id, TimeZoneInfo info) { this.id = id; Info = info; }
		internal TimeZone(string id, int offsetMillis) { this.id = id; fixedOffset = offsetMillis; }

		public static TimeZone getDefault()
		{
			if (defaultZone == null)
			{
				TimeZoneInfo local = TimeZoneInfo.Local;
				string localId = local.Id == "Etc/UTC" || local.Id == "Coordinated Universal Time" ? "UTC" : local.Id;
				defaultZone = new TimeZone(localId, local);
			}
			return (TimeZone)defaultZone.clone();
		}

		public static TimeZone getTimeZone(string id)
		{
			if (id == "GMT" || id == "UTC" || id == "UT") return new TimeZone(id, TimeZoneInfo.Utc);
			// int.TryParse also accepts a sign or surrounding spaces. An ID such as "GMT+-5"
			// therefore gives a negative-hour zone here, where Java rejects it and falls back to
			// GMT.
			if ((id.StartsWith("GMT+") || id.StartsWith("GMT-")) && id.Length > 4)
			{
				string rest = id.Substring(4);
				int h, m = 0;
				bool ok;
				if (rest.Contains(":"))
				{
					string[] p = rest.Split(':');
					ok = int.TryParse(p[0], out h) && int.TryParse(p[1], out m);
				}
				else if (rest.Length > 2)
				{
					ok = int.TryParse(rest.Substring(0, rest.Length - 2), out h) && int.TryParse(rest.Substring(rest.Length - 2), out m);
				}
				else ok = int.TryParse(rest, out h);
				if (ok && h <= 23 && m <= 59)
				{
					int off = (h * 60 + m) * 60000 * (id[3] == '-' ? -1 : 1);
					return new TimeZone("GMT" + id[3] + h.ToString("00") + ":" + m.ToString("00"), off);
				}
			}
			try
			{
				return new TimeZone(id, TimeZoneInfo.FindSystemTimeZoneById(id));
			}
			catch (System.Exception)
			{
				return new TimeZone("GMT", TimeZoneInfo.Utc);
			}
		}

		public virtual string getID() => id;

		public virtual int getRawOffset() => Info == null ? fixedOffset : (int)Info.BaseUtcOffset.TotalMilliseconds;

		public virtual int getOffset(long date)
		{
			if (Info == null) return fixedOffset;
			return (int)Info.GetUtcOffset(ClampUtc(date)).TotalMilliseconds;
		}

		// The offset that applies to a wall-clock time in this zone.
		internal int OffsetForLocal(long localMillis)
		{
			if (Info == null) return fixedOffset;
			DateTime local = DateTime.SpecifyKind(ClampUtc(localMillis), DateTimeKind.Unspecified);
			if (Info.IsInvalidTime(local)) local = local.AddHours(1);
			return (int)Info.GetUtcOffset(local).TotalMilliseconds;
		}

		internal static DateTime ClampUtc(long millis)
		{
			const long min = -62135596800000L, max = 253402300799999L;
			long m = System.Math.Min(max, System.Math.Max(min, millis));
			return DateTimeOffset.FromUnixTimeMilliseconds(m).UtcDateTime;
		}

		public virtual bool useDaylightTime() => Info != null && Info.SupportsDaylightSavingTime;
		/// <summary>
		/// The saving is fixed at one hour whenever the zone has any daylight rule. Java reports
		/// the zone's real saving, which for some zones is thirty minutes.
		/// </summary>
		public virtual int getDSTSavings() => useDaylightTime() ? 3600000 : 0;

		public virtual string getDisplayName(bool daylight, int style)
		{
			// SHORT names are always the numeric GMT±hh:mm form here, not abbreviations such as
			// PST as in Java. LONG names come from .NET, whose wording depends on the platform
			// rather than Java's locale data.
			if (style == SHORT || Info == null) return ShortName(daylight ? getRawOffset() + getDSTSavings() : getRawOffset());
			return daylight ? Info.DaylightName : Info.StandardName;
		}

		internal string ShortName(int offset)
		{
			if (id == "UTC" || id == "GMT") return id;
			if (offset == 0 && Info == TimeZoneInfo.Utc) return "UTC";
			int min = System.Math.Abs(offset) / 60000;
			return "GMT" + (offset < 0 ? "-" : "+") + (min / 60).ToString("00") + ":" + (min % 60).ToString("00");
		}

		public virtual object clone() => MemberwiseClone();
		public override bool equals(object obj) => obj is TimeZone z && z.id == id && z.getRawOffset() == getRawOffset();
		public override int hashCode() => java.lang.String.instancehelper_hashCode(id);
		public override string toString() => GetType().FullName + "[id=\"" + id + "\",offset=" + getRawOffset() + "]";
	}

	public class Date : JObject, Cloneable, Comparable, java.io.Serializable
	{
		private long fastTime;

		public Date() : this(java.lang.System.currentTimeMillis()) { }
		public Date(long date) { fastTime = date; }

		public Date(int year, int month, int date, int hrs, int min, int sec)
		{
			var c = Calendar.getInstance();
			c.clear();
			c.set(year + 1900, month, date, hrs, min, sec);
			fastTime = c.getTimeInMillis();
		}

		public virtual long getTime() => fastTime;
		public virtual void setTime(long time) => fastTime = time;
		public virtual bool before(Date when) => fastTime < when.fastTime;
		public virtual bool after(Date when) => fastTime > when.fastTime;
		public virtual int compareTo(object o) => Long.compare(fastTime, ((Date)o).fastTime);
		public override bool equals(object obj) => obj is Date d && d.getTime() == getTime();
		public override int hashCode() => (int)fastTime ^ (int)(fastTime >> 32);

		private Calendar Cal()
		{
			var c = Calendar.getInstance();
			c.setTimeInMillis(fastTime);
			return c;
		}

		public virtual int getYear() => Cal().get(Calendar.YEAR) - 1900;
		public virtual int getMonth() => Cal().get(Calendar.MONTH);
		public virtual int getDate() => Cal().get(Calendar.DATE);
		public virtual int getHours() => Cal().get(Calendar.HOUR_OF_DAY);
		public virtual int getMinutes() => Cal().get(Calendar.MINUTE);
		public virtual int getSeconds() => Cal().get(Calendar.SECOND);

		private static readonly string[] Days = { "Sun", "Mon", "Tue", "Wed", "Thu", "Fri", "Sat" };
		private static readonly string[] Months = { "Jan", "Feb", "Mar", "Apr", "May", "Jun", "Jul", "Aug", "Sep", "Oct", "Nov", "Dec" };

		// "EEE MMM dd HH:mm:ss zzz yyyy", as Java prints a Date.
		public override string toString()
		{
			var c = Cal();
			TimeZone z = c.getTimeZone();
			// Because ShortName is used, a Date prints a zone such as "GMT+01:00" where Java
			// prints an abbreviation such as "CET". Only UTC and GMT IDs keep their names.
			string zone = z.ShortName(z.getOffset(fastTime));
			return Days[c.get(Calendar.DAY_OF_WEEK) - 1] + " " + Months[c.get(Calendar.MONTH)] + " " + c.get(Calendar.DATE).ToString("00") + " "
				+ c.get(Calendar.HOUR_OF_DAY).ToString("00") + ":" + c.get(Calendar.MINUTE).ToString("00") + ":" + c.get(Calendar.SECOND).ToString("00")
				+ " " + zone + " " + c.get(Calendar.YEAR);
		}
	}

	public abstract class Calendar : JObject, Cloneable, Comparable, java.io.Serializable
	{
		public const int ERA = 0, YEAR = 1, MONTH = 2, WEEK_OF_YEAR = 3, WEEK_OF_MONTH = 4, DATE = 5, DAY_OF_MONTH = 5, DAY_OF_YEAR = 6,
			DAY_OF_WEEK = 7, DAY_OF_WEEK_IN_MONTH = 8, AM_PM = 9, HOUR = 10, HOUR_OF_DAY = 11, MINUTE = 12, SECOND = 13, MILLISECOND = 14,
			ZONE_OFFSET = 15, DST_OFFSET = 16, FIELD_COUNT = 17;
		public const int SUNDAY = 1;
		public const int AM = 0, PM = 1;

		public static Calendar getInstance() => new GregorianCalendar();
		public static Calendar getInstance(Locale l) => new GregorianCalendar(TimeZone.getDefault(), l);

		public abstract long getTimeInMillis();
		public abstract void setTimeInMillis(long millis);
		public abstract int get(int field);
		public abstract void set(int field, int value);
		public abstract void add(int field, int amount);
		public abstract void clear();
		public abstract TimeZone getTimeZone();
		public abstract int getFirstDayOfWeek();
		public abstract int getActualMaximum(int field);

		public void set(int year, int month, int date) { set(YEAR, year); set(MONTH, month); set(DATE, date); }
		public void set(int year, int month, int date, int hourOfDay, int minute) { set(year, month, date); set(HOUR_OF_DAY, hourOfDay); set(MINUTE, minute); }
		public void set(int year, int month, int date, int hourOfDay, int minute, int second) { set(year, month, date, hourOfDay, minute); set(SECOND, second); }

		public Date getTime() => new Date(getTimeInMillis());
		public void setTime(Date date) => setTimeInMillis(date.getTime());
		public virtual bool before(object when) => when is Calendar c && getTimeInMillis() < c.getTimeInMillis();
		public virtual bool after(object when) => when is Calendar c && getTimeInMillis() > c.getTimeInMillis();
		public virtual int compareTo(object o) => Long.compare(getTimeInMillis(), ((Calendar)o).getTimeInMillis());
		public virtual object clone() => MemberwiseCloneDeep();
		internal abstract object MemberwiseCloneDeep();
	}

	/// <summary>
	/// Java's default GregorianCalendar switches to Julian rules before the Gregorian cutover, but
	/// all arithmetic here stays Gregorian. Years before the cutover can therefore disagree: 1500
	/// is a leap year in Java but not here.
	/// </summary>
	public class GregorianCalendar : Calendar
	{
		public const int BC = 0, AD = 1;

		private const int NotSet = 0, FromTime = 1;
		private int[] values = new int[FIELD_COUNT];
		private int[] setOrder = new int[FIELD_COUNT];
		private int nextOrder = 2;
		private long time;
		private bool timeCurrent;
		private TimeZone zone;
		private int firstDayOfWeek;
		private int minimalDays;

		public GregorianCalendar() : this(TimeZone.getDefault(), Locale.getDefault()) { }
		public GregorianCalendar(TimeZone zone, Locale locale)
		{
			this.zone = zone;
			var dtf = (locale ?? Locale.getDefault()).ToCulture().DateTimeFormat;
			firstDayOfWeek = locale != null && locale.getCountry() == "" ? SUNDAY : (int)dtf.FirstDayOfWeek + 1;
			minimalDays = dtf.CalendarWeekRule == System.Globalization.CalendarWeekRule.FirstFourDayWeek ? 4 : dtf.CalendarWeekRule == System.Globalization.CalendarWeekRule.FirstFullWeek ? 7 : 1;
			setTimeInMillis(java.lang.System.currentTimeMillis());
		}

		// ---- day arithmetic (proleptic Gregorian) ----
		internal static long DaysFromCivil(long y, int m, int d)
		{
			y -= m <= 2 ? 1 : 0;
			long era = (y >= 0 ? y : y - 399) / 400;
			long yoe = y - era * 400;
			long doy = (153 * (m + (m > 2 ? -3 : 9)) + 2) / 5 + d - 1;
			long doe = yoe * 365 + yoe / 4 - yoe / 100 + doy;
			return era * 146097 + doe - 719468;
		}

		internal static void CivilFromDays(long z, out long y, out int m, out int d)
		{
			z += 719468;
			long era = (z >= 0 ? z : z - 146096) / 146097;
			long doe = z - era * 146097;
			long yoe = (doe - doe / 1460 + doe / 36524 - doe / 146096) / 365;
			y = yoe + era * 400;
			long doy = doe - (365 * yoe + yoe / 4 - yoe / 100);
			long mp = (5 * doy + 2) / 153;
			d = (int)(doy - (153 * mp + 2) / 5 + 1);
			m = (int)(mp < 10 ? mp + 3 : mp - 9);
			if (m <= 2) y++;
		}

		private static long FloorDiv(long a, long b) => a >= 0 ? a / b : -((-a + b - 1) / b);
		private static int DayOfWeek(long epochDay) => (int)(((epochDay + 4) % 7 + 7) % 7) + 1; // 1970-01-01 was a Thursday (5)
		private int MonthLength(long y, int month0) => (int)(DaysFromCivil(month0 == 11 ? y + 1 : y, month0 == 11 ? 1 : month0 + 2, 1) - DaysFromCivil(y, month0 + 1, 1));

		// First day of week 1 in a period that starts at startDay.
		private long Week1Start(long startDay)
		{
			int offset = (DayOfWeek(startDay) - firstDayOfWeek + 7) % 7;
			long ws = startDay - offset;
			if (7 - offset < minimalDays) ws += 7;
			return ws;
		}

		private int WeekOfYear(long day, long year)
		{
			long ws = Week1Start(DaysFromCivil(year, 1, 1));
			if (day < ws) return WeekOfYear(day, year - 1);
			long next = Week1Start(DaysFromCivil(year + 1, 1, 1));
			if (day >= next) return 1;
			return (int)((day - ws) / 7) + 1;
		}

		private void ComputeFields()
		{
			int offset = zone.getOffset(time);
			long local = time + offset;
			long day = FloorDiv(local, 86400000L);
			int msOfDay = (int)(local - day * 86400000L);
			CivilFromDays(day, out long y, out int m, out int d);
			values[ERA] = y > 0 ? AD : BC;
			values[YEAR] = (int)(y > 0 ? y : 1 - y);
			values[MONTH] = m - 1;
			values[DATE] = d;
			values[DAY_OF_YEAR] = (int)(day - DaysFromCivil(y, 1, 1)) + 1;
			values[DAY_OF_WEEK] = DayOfWeek(day);
			values[WEEK_OF_YEAR] = WeekOfYear(day, y);
			long mStart = DaysFromCivil(y, m, 1);
			long mw = Week1Start(mStart);
			values[WEEK_OF_MONTH] = (int)FloorDiv(day - mw, 7) + 1;
			values[DAY_OF_WEEK_IN_MONTH] = (d - 1) / 7 + 1;
			values[HOUR_OF_DAY] = msOfDay / 3600000;
			values[AM_PM] = values[HOUR_OF_DAY] >= 12 ? PM : AM;
			values[HOUR] = values[HOUR_OF_DAY] % 12;
			values[MINUTE] = msOfDay / 60000 % 60;
			values[SECOND] = msOfDay / 1000 % 60;
			values[MILLISECOND] = msOfDay % 1000;
			values[ZONE_OFFSET] = zone.getRawOffset();
			values[DST_OFFSET] = offset - zone.getRawOffset();
			for (int i = 0; i < FIELD_COUNT; i++) setOrder[i] = FromTime;
			nextOrder = 2;
		}

		private int F(int field, int def) => setOrder[field] == NotSet ? def : values[field];

		private void ComputeTime()
		{
			long y = F(YEAR, 1970);
			if (setOrder[ERA] != NotSet && values[ERA] == BC) y = 1 - y;
			// Java's field resolution: the date group holding the most recently set field wins; when the day of
			// the week made several groups equally recent, the group whose own field was set last wins.
			int dowStamp = setOrder[DAY_OF_WEEK];
			int[,] cand =
			{
				{ setOrder[DAY_OF_MONTH], setOrder[DAY_OF_MONTH] },
				{ System.Math.Max(setOrder[WEEK_OF_MONTH], dowStamp), setOrder[WEEK_OF_MONTH] },
				{ System.Math.Max(setOrder[DAY_OF_WEEK_IN_MONTH], dowStamp), setOrder[DAY_OF_WEEK_IN_MONTH] },
				{ setOrder[DAY_OF_YEAR], setOrder[DAY_OF_YEAR] },
				{ System.Math.Max(setOrder[WEEK_OF_YEAR], dowStamp), setOrder[WEEK_OF_YEAR] },
			};
			int group = 0;
			for (int g = 1; g < 5; g++)
			{
				if (cand[g, 0] > cand[group, 0] || (cand[g, 0] == cand[group, 0] && cand[g, 1] > cand[group, 1])) group = g;
			}

			int month = F(MONTH, 0);
			long yy = y + FloorDiv(month, 12);
			int m0 = (int)(month - FloorDiv(month, 12) * 12);
			long monthStart = DaysFromCivil(yy, m0 + 1, 1);
			int dow = F(DAY_OF_WEEK, firstDayOfWeek);
			int dowOffset = (dow - firstDayOfWeek + 7) % 7;
			long day;
			switch (group)
			{
				case 1:
					day = Week1Start(monthStart) + (long)(F(WEEK_OF_MONTH, 1) - 1) * 7 + dowOffset;
					break;
				case 2:
				{
					int n = F(DAY_OF_WEEK_IN_MONTH, 1);
					if (n > 0)
					{
						long first = monthStart + (dow - DayOfWeek(monthStart) + 7) % 7;
						day = first + (long)(n - 1) * 7;
					}
					else
					{
						long lastDay = monthStart + MonthLength(yy, m0) - 1;
						long last = lastDay - (DayOfWeek(lastDay) - dow + 7) % 7;
						day = last + (long)(n + 1) * 7;
					}
					break;
				}
				case 3:
					day = DaysFromCivil(y, 1, 1) + F(DAY_OF_YEAR, 1) - 1;
					break;
				case 4:
					day = Week1Start(DaysFromCivil(y, 1, 1)) + (long)(F(WEEK_OF_YEAR, 1) - 1) * 7 + dowOffset;
					break;
				default:
					day = monthStart + F(DAY_OF_MONTH, 1) - 1;
					break;
			}

			long hour;
			int hodStamp = setOrder[HOUR_OF_DAY];
			int hStamp = System.Math.Max(setOrder[HOUR], setOrder[AM_PM]);
			if (hStamp > hodStamp) hour = F(AM_PM, AM) * 12L + F(HOUR, 0);
			else hour = F(HOUR_OF_DAY, 0);
			long ms = ((hour * 60 + F(MINUTE, 0)) * 60 + F(SECOND, 0)) * 1000 + F(MILLISECOND, 0);
			long local = day * 86400000L + ms;
			int offset;
			if (setOrder[ZONE_OFFSET] > FromTime || setOrder[DST_OFFSET] > FromTime) offset = F(ZONE_OFFSET, zone.getRawOffset()) + F(DST_OFFSET, 0);
			else offset = zone.OffsetForLocal(local);
			time = local - offset;
		}

		private void Complete()
		{
			if (!timeCurrent)
			{
				ComputeTime();
				timeCurrent = true;
			}
			bool allComputed = true;
			for (int i = 0; i < FIELD_COUNT; i++) if (setOrder[i] != FromTime) { allComputed = false; break; }
			if (!allComputed) ComputeFields();
		}

		public override long getTimeInMillis()
		{
			if (!timeCurrent)
			{
				ComputeTime();
				timeCurrent = true;
				ComputeFields();
			}
			return time;
		}

		public override void setTimeInMillis(long millis)
		{
			time = millis;
			timeCurrent = true;
			ComputeFields();
		}

		public override int get(int field)
		{
			Complete();
			return values[field];
		}

		public override void set(int field, int value)
		{
			if (timeCurrent)
			{
				bool allComputed = true;
				for (int i = 0; i < FIELD_COUNT; i++) if (setOrder[i] == NotSet) { allComputed = false; break; }
				if (!allComputed) { ComputeTime(); ComputeFields(); }
			}
			values[field] = value;
			setOrder[field] = nextOrder++;
			timeCurrent = false;
		}

		public override void clear()
		{
			for (int i = 0; i < FIELD_COUNT; i++) { values[i] = 0; setOrder[i] = NotSet; }
			timeCurrent = false;
		}

		public override void add(int field, int amount)
		{
			if (amount == 0) return;
			Complete();
			switch (field)
			{
				case YEAR:
				case MONTH:
				{
					long months = ProlepticYear() * 12 + values[MONTH] + (field == YEAR ? (long)amount * 12 : amount);
					long y = FloorDiv(months, 12);
					int m0 = (int)(months - y * 12);
					int d = System.Math.Min(values[DATE], MonthLength(y, m0));
					int hod = values[HOUR_OF_DAY], min = values[MINUTE], sec = values[SECOND], ms = values[MILLISECOND];
					clear();
					set(YEAR, (int)y); set(MONTH, m0); set(DATE, d);
					set(HOUR_OF_DAY, hod); set(MINUTE, min); set(SECOND, sec); set(MILLISECOND, ms);
					getTimeInMillis();
					break;
				}
				case DATE:
				case DAY_OF_YEAR:
				case DAY_OF_WEEK:
				case WEEK_OF_YEAR:
				case WEEK_OF_MONTH:
				case DAY_OF_WEEK_IN_MONTH:
				{
					// Calendar days keep the wall-clock time across DST changes.
					long days = field == WEEK_OF_YEAR || field == WEEK_OF_MONTH || field == DAY_OF_WEEK_IN_MONTH ? (long)amount * 7 : amount;
					int oldOffset = zone.getOffset(time);
					long local = time + oldOffset + days * 86400000L;
					long t = local - zone.OffsetForLocal(local);
					setTimeInMillis(t);
					break;
				}
				case HOUR:
				case HOUR_OF_DAY: setTimeInMillis(time + (long)amount * 3600000L); break;
				case AM_PM: setTimeInMillis(time + (long)amount * 12 * 3600000L); break;
				case MINUTE: setTimeInMillis(time + (long)amount * 60000L); break;
				case SECOND: setTimeInMillis(time + (long)amount * 1000L); break;
				case MILLISECOND: setTimeInMillis(time + amount); break;
				// Adding to ERA does nothing here. Java moves the era and clamps it to BC or AD.
				case ERA: break;
				default: throw new IllegalArgumentException();
			}
		}

		private long ProlepticYear() => values[ERA] == BC ? 1 - (long)values[YEAR] : values[YEAR];

		public override int getActualMaximum(int field)
		{
			Complete();
			long y = ProlepticYear();
			switch (field)
			{
				case DATE: return MonthLength(y, values[MONTH]);
				case DAY_OF_YEAR: return (int)(DaysFromCivil(y + 1, 1, 1) - DaysFromCivil(y, 1, 1));
				case MONTH: return 11;
				case DAY_OF_WEEK: return 7;
				case HOUR_OF_DAY: return 23;
				case HOUR: return 11;
				case MINUTE: case SECOND: return 59;
				case MILLISECOND: return 999;
				case AM_PM: return 1;
				case WEEK_OF_YEAR:
				{
					long dec31 = DaysFromCivil(y, 12, 31);
					int w = WeekOfYear(dec31, y);
					return w == 1 ? WeekOfYear(dec31 - 7, y) : w;
				}
				case WEEK_OF_MONTH:
				{
					long last = DaysFromCivil(y, values[MONTH] + 1, MonthLength(y, values[MONTH]));
					return (int)FloorDiv(last - Week1Start(DaysFromCivil(y, values[MONTH] + 1, 1)), 7) + 1;
				}
				case DAY_OF_WEEK_IN_MONTH: return (MonthLength(y, values[MONTH]) - 1) / 7 + 1;
				case YEAR: return 292278994;
				// ERA, ZONE_OFFSET and DST_OFFSET return the current value here. Java returns each
				// field's fixed maximum, for example 1 for ERA.
				default: return values[field];
			}
		}

		public override TimeZone getTimeZone() => zone;

		public override int getFirstDayOfWeek() => firstDayOfWeek;

		internal override object MemberwiseCloneDeep()
		{
			var c = (GregorianCalendar)MemberwiseClone();
			c.values = (int[])values.Clone();
			c.setOrder = (int[])setOrder.Clone();
			c.zone = (TimeZone)zone.clone();
			return c;
		}

		public override bool equals(object obj) => obj is GregorianCalendar g && g.getTimeInMillis() == getTimeInMillis() && g.zone.equals(zone) && g.firstDayOfWeek == firstDayOfWeek;
		public override int hashCode() => (int)getTimeInMillis() ^ (firstDayOfWeek << 1);
		/// <summary>
		/// Only the time is printed here. Java's GregorianCalendar.toString also lists the zone,
		/// the week settings and every field.
		/// </summary>
		public override string toString() => "java.util.GregorianCalendar[time=" + (timeCurrent ? time.ToString() : "?") + "]";
	}
}
