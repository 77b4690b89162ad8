// Stand-in for IKVM's Java class library (java.sql date and time values), which no registry here serves.
using java.lang;

namespace java.sql
{
	public class Date : java.util.Date
	{
		public Date(long date) : base(date) { }

		public static Date valueOf(string s)
		{
			string[] p = s == null ? null : s.Split('-');
			// This is looser than Java's Date.valueOf, which requires a four-digit year.
			// int.TryParse here takes a year of any length and also lets through a sign or
			// surrounding blanks in each part, so "99-1-1" gives year 99 instead of an exception.
			if (p == null || p.Length != 3 || !int.TryParse(p[0], out int y) || !int.TryParse(p[1], out int m) || !int.TryParse(p[2], out int d) || m < 1 || m > 12 || d < 1 || d > 31)
				throw new IllegalArgumentException();
			var c = java.util.Calendar.getInstance();
			c.clear();
			c.set(y, m - 1, d);
			return new Date(c.getTimeInMillis());
		}

		public override string toString()
		{
			var c = java.util.Calendar.getInstance();
			c.setTime(this);
			return c.get(java.util.Calendar.YEAR).ToString("0000") + "-" + (c.get(java.util.Calendar.MONTH) + 1).ToString("00") + "-" + c.get(java.util.Calendar.DATE).ToString("00");
		}
	}

	public class Time : java.util.Date
	{
		public Time(long time) : base(time) { }

		public Time(int hour, int minute, int second) : base(70, 0, 1, hour, minute, second) { }

		public static Time valueOf(string s)
		{
			string[] p = s == null ? null : s.Split(':');
			if (p == null || p.Length != 3 || !int.TryParse(p[0], out int h) || !int.TryParse(p[1], out int m) || !int.TryParse(p[2], out int sec))
				throw new IllegalArgumentException();
			return new Time(h, m, sec);
		}

		public override string toString()
		{
			var c = java.util.Calendar.getInstance();
			c.setTime(this);
			return c.get(java.util.Calendar.HOUR_OF_DAY).ToString("00") + ":" + c.get(java.util.Calendar.MINUTE).ToString("00") + ":" + c.get(java.util.Calendar.SECOND).ToString("00");
		}
	}

	public class Timestamp : java.util.Date
	{
		private int nanos;

		public Timestamp(long time) : base(time / 1000 * 1000 - (time % 1000 < 0 ? 1000 : 0))
		{
			int ms = (int)(time % 1000);
			if (ms < 0) ms += 1000;
			nanos = ms * 1000000;
		}

		public override long getTime() => base.getTime() + nanos / 1000000;

		public override void setTime(long time)
		{
			int ms = (int)(time % 1000);
			if (ms < 0) ms += 1000;
			base.setTime(time - ms);
			nanos = ms * 1000000;
		}

		public virtual int getNanos() => nanos;
		public virtual void setNanos(int n) { if (n < 0 || n > 999999999) throw new IllegalArgumentException("nanos > 999999999 or < 0"); nanos = n; }

		public static Timestamp valueOf(string s)
		{
			if (s == null) throw new IllegalArgumentException("null string");
			string[] dt = s.Trim().Split(' ');
			if (dt.Length != 2) throw new IllegalArgumentException("Timestamp format must be yyyy-mm-dd hh:mm:ss[.fffffffff]");
			// The date part gets the same looser checks as Date.valueOf here.
			Date d = Date.valueOf(dt[0]);
			string time = dt[1];
			int frac = 0;
			int dot = time.IndexOf('.');
			if (dot >= 0)
			{
				string f = time.Substring(dot + 1);
				if (f.Length == 0 || f.Length > 9 || !int.TryParse(f.PadRight(9, '0'), out frac)) throw new IllegalArgumentException("Timestamp format must be yyyy-mm-dd hh:mm:ss[.fffffffff]");
				time = time.Substring(0, dot);
			}
			string[] p = time.Split(':');
			if (p.Length != 3 || !int.TryParse(p[0], out int h) || !int.TryParse(p[1], out int m) || !int.TryParse(p[2], out int sec))
				throw new IllegalArgumentException("Timestamp format must be yyyy-mm-dd hh:mm:ss[.fffffffff]");
			var c = java.util.Calendar.getInstance();
			c.setTime(d);
			c.set(java.util.Calendar.HOUR_OF_DAY, h);
			c.set(java.util.Calendar.MINUTE, m);
			c.set(java.util.Calendar.SECOND, sec);
			var t = new Timestamp(c.getTimeInMillis());
			t.nanos = frac;
			return t;
		}

		public override string toString()
		{
			var c = java.util.Calendar.getInstance();
			c.setTime(this);
			string n = nanos == 0 ? "0" : nanos.ToString("000000000").TrimEnd('0');
			return c.get(java.util.Calendar.YEAR).ToString("0000") + "-" + (c.get(java.util.Calendar.MONTH) + 1).ToString("00") + "-" + c.get(java.util.Calendar.DATE).ToString("00")
				+ " " + c.get(java.util.Calendar.HOUR_OF_DAY).ToString("00") + ":" + c.get(java.util.Calendar.MINUTE).ToString("00") + ":" + c.get(java.util.Calendar.SECOND).ToString("00") + "." + n;
		}

		public override bool equals(object obj) => obj is Timestamp t && t.getTime() == getTime() && t.nanos == nanos;
	}
}
