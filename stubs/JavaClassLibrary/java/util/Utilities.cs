// Stand-in for IKVM's Java class library (java.util: Collections, Arrays, Properties, StringTokenizer, EventObject,
// Random), which no registry here serves. Sorting is stable, as Java's object sort is.
using System;
using System.Collections.Generic;
using System.Linq;
using java.lang;
using JObject = java.lang.Object;

namespace java.util
{
	public static class Collections
	{
		private sealed class CompareBy : IComparer<object>
		{
			private readonly Comparator c;
			internal CompareBy(Comparator c) { this.c = c; }
			public int Compare(object a, object b) => c != null ? c.compare(a, b) : Util.CompareNatural(a, b);
		}

		internal static object[] StableSort(object[] a, Comparator c) => a.OrderBy(x => x, new CompareBy(c)).ToArray();

		public static void sort(List list) => sort(list, null);

		public static void sort(List list, Comparator c)
		{
			object[] sorted = StableSort(list.toArray(), c);
			for (int i = 0; i < sorted.Length; i++) list.set(i, sorted[i]);
		}

		public static List synchronizedList(List list) => new SyncList(list);

		private sealed class SyncList : AbstractList
		{
			private readonly List inner;
			internal SyncList(List inner) { this.inner = inner; }
			public override int size() { lock (this) return inner.size(); }
			public override object get(int index) { lock (this) return inner.get(index); }
			public override object set(int index, object element) { lock (this) return inner.set(index, element); }
			public override void add(int index, object element) { lock (this) inner.add(index, element); }
			public override object remove(int index) { lock (this) return inner.remove(index); }
			public override void clear() { lock (this) inner.clear(); }
			public override object[] toArray() { lock (this) return inner.toArray(); }
		}

		private sealed class ReadOnlyList : AbstractList
		{
			private readonly List inner;
			public override int size() => inner.size();
			public override object get(int index) => inner.get(index);
		}
	}

	public static class Arrays
	{
		public static void sort(object[] a) => sort(a, null);

		public static void sort(object[] a, Comparator c)
		{
			object[] sorted = Collections.StableSort(a, c);
			System.Array.Copy(sorted, a, a.Length);
		}

		public static List asList(params object[] a) => new ArrayView(a);

		public static object[] copyOf(object[] a, int newLength)
		{
			object[] copy = new object[newLength];
			// The copy is always an object[] here, whereas Java's Arrays.copyOf gives an array of
			// the same runtime type as the original.
			System.Array.Copy(a, copy, System.Math.Min(a.Length, newLength));
			return copy;
		}

		// A fixed-size list writing through to the array, as Arrays.asList gives.
		private sealed class ArrayView : AbstractList, RandomAccess
		{
			private readonly object[] a;
			internal ArrayView(object[] a) { this.a = a; }
			public override int size() => a.Length;
			public override object get(int index) => a[index];
			public override object set(int index, object element) { object o = a[index]; a[index] = element; return o; }
			public override object[] toArray() => (object[])a.Clone();
		}
	}

	public class Properties : Hashtable
	{
		protected Properties defaults;

		public Properties() { }

		public virtual object setProperty(string key, string value) => put(key, value);

		public virtual string getProperty(string key)
		{
			object v = get(key);
			string s = v as string;
			return s == null && defaults != null ? defaults.getProperty(key) : s;
		}

		public virtual string getProperty(string key, string defaultValue) => getProperty(key) ?? defaultValue;

		/// <summary>
		/// Keys that are not strings are listed here too, whereas Java's propertyNames throws
		/// ClassCastException if any key is not a string.
		/// </summary>
		public virtual Enumeration propertyNames()
		{
			var names = new List<object>();
			CollectNames(names);
			return new Vector.Enumerator(names.ToArray());
		}

		private void CollectNames(List<object> names)
		{
			if (defaults != null) defaults.CollectNames(names);
			for (Enumeration e = keys(); e.hasMoreElements();)
			{
				object k = e.nextElement();
				if (!names.Contains(k)) names.Add(k);
			}
		}

		// .properties files are ISO 8859-1 with \uXXXX escapes.
		public virtual void load(java.io.InputStream inStream) => load(new java.io.InputStreamReader(inStream, "ISO-8859-1"));

		public virtual void load(java.io.Reader reader)
		{
			foreach (var kv in PropertiesParser.Parse(reader)) put(kv.Key, kv.Value);
		}
	}

	internal static class PropertiesParser
	{
		internal static List<KeyValuePair<string, string>> Parse(java.io.Reader reader)
		{
			var text = new System.Text.StringBuilder();
			char[] buf = new char[4096];
			int n;
			while ((n = reader.read(buf, 0, buf.Length)) > 0) text.Append(buf, 0, n);
			return Parse(text.ToString());
		}

		internal static List<KeyValuePair<string, string>> Parse(string text)
		{
			var result = new List<KeyValuePair<string, string>>();
			var logical = new List<string>();
			string[] lines = text.Replace("\r\n", "\n").Replace('\r', '\n').Split('\n');
			var cur = new System.Text.StringBuilder();
			bool continuing = false;
			foreach (string raw in lines)
			{
				string line = continuing ? raw.TrimStart(' ', '\t', '\f') : raw;
				if (!continuing)
				{
					string t = line.TrimStart(' ', '\t', '\f');
					if (t.Length == 0 || t[0] == '#' || t[0] == '!') continue;
					line = t;
				}
				int bs = 0;
				for (int i = line.Length - 1; i >= 0 && line[i] == '\\'; i--) bs++;
				if (bs % 2 == 1)
				{
					cur.Append(line, 0, line.Length - 1);
					continuing = true;
					continue;
				}
				cur.Append(line);
				logical.Add(cur.ToString());
				cur.Clear();
				continuing = false;
			}
			if (cur.Length > 0) logical.Add(cur.ToString());

			foreach (string l in logical)
			{
				int i = 0;
				var key = new System.Text.StringBuilder();
				while (i < l.Length)
				{
					char c = l[i];
					if (c == '\\' && i + 1 < l.Length) { key.Append(l, i, 2); i += 2; continue; }
					if (c == '=' || c == ':' || c == ' ' || c == '\t' || c == '\f') break;
					key.Append(c);
					i++;
				}
				while (i < l.Length && (l[i] == ' ' || l[i] == '\t' || l[i] == '\f')) i++;
				if (i < l.Length && (l[i] == '=' || l[i] == ':')) i++;
				while (i < l.Length && (l[i] == ' ' || l[i] == '\t' || l[i] == '\f')) i++;
				result.Add(new KeyValuePair<string, string>(Unescape(key.ToString()), Unescape(l.Substring(i))));
			}
			return result;
		}

		private static string Unescape(string s)
		{
			if (s.IndexOf('\\') < 0) return s;
			var sb = new System.Text.StringBuilder(s.Length);
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c != '\\' || i + 1 >= s.Length) { sb.Append(c); continue; }
				c = s[++i];
				switch (c)
				{
					case 't': sb.Append('\t'); break;
					case 'n': sb.Append('\n'); break;
					case 'r': sb.Append('\r'); break;
					case 'f': sb.Append('\f'); break;
					case 'u':
						if (s.Length - i - 1 >= 4 && int.TryParse(s.Substring(i + 1, 4), System.Globalization.NumberStyles.AllowHexSpecifier, System.Globalization.CultureInfo.InvariantCulture, out int code))
						{
							sb.Append((char)code);
							i += 4;
						}
						else throw new IllegalArgumentException("bad \\u escape");
						break;
					default: sb.Append(c); break;
				}
			}
			return sb.ToString();
		}
	}

	public class StringTokenizer : JObject, Enumeration
	{
		private readonly string str;
		private string delimiters;
		private readonly bool retDelims;
		private int pos;

		public StringTokenizer(string str) : this(str, " \t\n\r\f", false) { }
		public StringTokenizer(string str, string delim, bool returnDelims)
		{
			this.str = str;
			delimiters = delim;
			retDelims = returnDelims;
		}

		private bool IsDelim(char c) => delimiters != null && delimiters.IndexOf(c) >= 0;

		private int SkipDelims(int p)
		{
			if (!retDelims)
			{
				while (p < str.Length && IsDelim(str[p])) p++;
			}
			return p;
		}

		private int ScanToken(int p)
		{
			int start = p;
			while (p < str.Length && !IsDelim(str[p])) p++;
			if (retDelims && start == p && p < str.Length) p++;
			return p;
		}

		public bool hasMoreTokens() => SkipDelims(pos) < str.Length;

		public string nextToken()
		{
			pos = SkipDelims(pos);
			if (pos >= str.Length) throw new NoSuchElementException();
			int start = pos;
			pos = ScanToken(pos);
			return str.Substring(start, pos - start);
		}

		public bool hasMoreElements() => hasMoreTokens();
		public object nextElement() => nextToken();

		internal string[] ToArray()
		{
			var l = new List<string>();
			while (hasMoreTokens()) l.Add(nextToken());
			return l.ToArray();
		}
	}

	public class EventObject : JObject, java.io.Serializable
	{
		[NonSerialized] protected object source;

		/// <summary>
		/// A null source is accepted here, whereas Java's EventObject constructor throws
		/// IllegalArgumentException for it.
		/// </summary>
		public EventObject(object source)
		{
			this.source = source;
		}

		public virtual object getSource() => source;
		public override string toString() => JObject.instancehelper_getClass(this).getName() + "[source=" + java.lang.String.valueOf(source) + "]";
	}

	public class Random : JObject, java.io.Serializable
	{
		private readonly System.Random source = new System.Random();

		/// <summary>
		/// Java's Random uses a fully specified generator algorithm, so a given seed yields a fixed
		/// sequence. This stub draws from System.Random instead, so its values do not follow Java's
		/// sequence.
		/// </summary>
		public virtual long nextLong() { lock (source) return source.NextInt64(long.MinValue, long.MaxValue); }
	}
}
