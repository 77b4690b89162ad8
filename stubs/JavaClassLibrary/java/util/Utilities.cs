// Stand-in for IKVM's Java class library (java.util: Collections, Arrays, Properties, StringTokenizer, EventObject,
// Random, Observable), which no registry here serves. Sorting is stable, as Java's object sort is.
using System;
using System.Collections.Generic;
using System.Linq;
using java.lang;
using JObject = java.lang.Object;

namespace java.util
{
	public static class Collections
	{
		public static readonly List EMPTY_LIST = new ReadOnlyList(new ArrayList());
		public static readonly Map EMPTY_MAP = new HashMap();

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

		public static void reverse(List list)
		{
			object[] a = list.toArray();
			System.Array.Reverse(a);
			for (int i = 0; i < a.Length; i++) list.set(i, a[i]);
		}

		public static List synchronizedList(List list) => new SyncList(list);
		public static Map synchronizedMap(Map m) => m;
		public static List unmodifiableList(List list) => new ReadOnlyList(list);
		public static List emptyList() => EMPTY_LIST;
		public static Map emptyMap() => EMPTY_MAP;

		public static List singletonList(object o)
		{
			var l = new ArrayList();
			l.add(o);
			return new ReadOnlyList(l);
		}

		public static object max(Collection c) => max(c, null);
		public static object max(Collection c, Comparator cmp)
		{
			object[] a = c.toArray();
			if (a.Length == 0) throw new NoSuchElementException();
			var by = new CompareBy(cmp);
			object best = a[0];
			foreach (object o in a) if (by.Compare(o, best) > 0) best = o;
			return best;
		}

		public static object min(Collection c) => min(c, null);
		public static object min(Collection c, Comparator cmp)
		{
			object[] a = c.toArray();
			if (a.Length == 0) throw new NoSuchElementException();
			var by = new CompareBy(cmp);
			object best = a[0];
			foreach (object o in a) if (by.Compare(o, best) < 0) best = o;
			return best;
		}

		public static Enumeration enumeration(Collection c) => new Vector.Enumerator(c.toArray());

		public static ArrayList list(Enumeration e)
		{
			var l = new ArrayList();
			while (e.hasMoreElements()) l.add(e.nextElement());
			return l;
		}

		private sealed class SyncList : AbstractList
		{
			private readonly List inner;
			internal SyncList(List inner) { this.inner = inner; }
			public override int size() { lock (this) return inner.size(); }
			public override object get(int index) { lock (this) return inner.get(index); }
			public override object set(int index, object element) { lock (this) return inner.set(index, element); }
			public override void add(int index, object element) { lock (this) { inner.add(index, element); modCount++; } }
			public override object remove(int index) { lock (this) { modCount++; return inner.remove(index); } }
			public override void clear() { lock (this) { modCount++; inner.clear(); } }
			public override object[] toArray() { lock (this) return inner.toArray(); }
		}

		private sealed class ReadOnlyList : AbstractList
		{
			private readonly List inner;
			internal ReadOnlyList(List inner) { this.inner = inner; }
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

		public static void sort(object[] a, int fromIndex, int toIndex, Comparator c)
		{
			object[] part = new object[toIndex - fromIndex];
			System.Array.Copy(a, fromIndex, part, 0, part.Length);
			sort(part, c);
			System.Array.Copy(part, 0, a, fromIndex, part.Length);
		}

		public static void sort(int[] a) => System.Array.Sort(a);
		public static void sort(long[] a) => System.Array.Sort(a);
		public static void sort(double[] a) => System.Array.Sort(a);
		public static void sort(float[] a) => System.Array.Sort(a);
		public static void sort(char[] a) => System.Array.Sort(a);
		public static void sort(byte[] a) => System.Array.Sort(a, (x, y) => (sbyte)x - (sbyte)y);

		public static List asList(params object[] a) => new ArrayView(a);

		public static void fill(object[] a, object val) => System.Array.Fill(a, val);
		public static void fill(int[] a, int val) => System.Array.Fill(a, val);
		public static void fill(long[] a, long val) => System.Array.Fill(a, val);
		public static void fill(char[] a, char val) => System.Array.Fill(a, val);
		public static void fill(byte[] a, byte val) => System.Array.Fill(a, val);
		public static void fill(bool[] a, bool val) => System.Array.Fill(a, val);
		public static void fill(double[] a, double val) => System.Array.Fill(a, val);
		public static void fill(float[] a, float val) => System.Array.Fill(a, val);
		public static void fill(int[] a, int from, int to, int val) { for (int i = from; i < to; i++) a[i] = val; }

		public static bool equals(byte[] a, byte[] b) => a == b || (a != null && b != null && a.AsSpan().SequenceEqual(b));
		public static bool equals(int[] a, int[] b) => a == b || (a != null && b != null && a.AsSpan().SequenceEqual(b));
		public static bool equals(char[] a, char[] b) => a == b || (a != null && b != null && a.AsSpan().SequenceEqual(b));

		public static bool equals(object[] a, object[] b)
		{
			if (a == b) return true;
			if (a == null || b == null || a.Length != b.Length) return false;
			for (int i = 0; i < a.Length; i++) if (!Util.Eq(a[i], b[i])) return false;
			return true;
		}

		public static int binarySearch(int[] a, int key)
		{
			int r = System.Array.BinarySearch(a, key);
			return r;
		}

		public static string toString(object[] a)
		{
			if (a == null) return "null";
			return "[" + string.Join(", ", a.Select(x => java.lang.String.valueOf(x))) + "]";
		}

		public static string toString(int[] a) => a == null ? "null" : "[" + string.Join(", ", a) + "]";

		public static int[] copyOf(int[] a, int newLength) { var r = new int[newLength]; System.Array.Copy(a, r, System.Math.Min(a.Length, newLength)); return r; }
		public static byte[] copyOf(byte[] a, int newLength) { var r = new byte[newLength]; System.Array.Copy(a, r, System.Math.Min(a.Length, newLength)); return r; }
		public static char[] copyOf(char[] a, int newLength) { var r = new char[newLength]; System.Array.Copy(a, r, System.Math.Min(a.Length, newLength)); return r; }
		public static object[] copyOf(object[] a, int newLength)
		{
			var r = (object[])System.Array.CreateInstance(a.GetType().GetElementType(), newLength);
			System.Array.Copy(a, r, System.Math.Min(a.Length, newLength));
			return r;
		}

		// A fixed-size list writing through to the array, as Arrays.asList gives.
		private sealed class ArrayView : AbstractList, RandomAccess
		{
			private readonly object[] a;
			internal ArrayView(object[] a) { this.a = a ?? throw new NullPointerException(); }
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
		public Properties(Properties defaults) { this.defaults = defaults; }

		public virtual object setProperty(string key, string value) => put(key, value);

		public virtual string getProperty(string key)
		{
			object v = get(key);
			string s = v as string;
			return s == null && defaults != null ? defaults.getProperty(key) : s;
		}

		public virtual string getProperty(string key, string defaultValue) => getProperty(key) ?? defaultValue;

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

		public virtual Set stringPropertyNames()
		{
			var s = new HashSet();
			for (Enumeration e = propertyNames(); e.hasMoreElements();) s.add(e.nextElement());
			return s;
		}

		// .properties files are ISO 8859-1 with \uXXXX escapes.
		public virtual void load(java.io.InputStream inStream) => load(new java.io.InputStreamReader(inStream, "ISO-8859-1"));

		public virtual void load(java.io.Reader reader)
		{
			foreach (var kv in PropertiesParser.Parse(reader)) put(kv.Key, kv.Value);
		}

		public virtual void store(java.io.OutputStream @out, string comments)
		{
			var w = new java.io.OutputStreamWriter(@out, "ISO-8859-1");
			store(w, comments, true);
		}

		public virtual void store(java.io.Writer writer, string comments) => store(writer, comments, false);

		private void store(java.io.Writer w, string comments, bool escUnicode)
		{
			string nl = Environment.NewLine;
			if (comments != null) w.write("#" + comments + nl);
			w.write("#" + new Date().toString() + nl);
			lock (this)
			{
				for (Enumeration e = keys(); e.hasMoreElements();)
				{
					string k = (string)e.nextElement();
					string v = (string)get(k);
					w.write(PropertiesParser.Escape(k, true, escUnicode) + "=" + PropertiesParser.Escape(v, false, escUnicode) + nl);
				}
			}
			w.flush();
		}

		public virtual void list(java.io.PrintStream @out)
		{
			@out.println("-- listing properties --");
			for (Enumeration e = propertyNames(); e.hasMoreElements();)
			{
				string k = (string)e.nextElement();
				string v = getProperty(k);
				if (v != null && v.Length > 40) v = v.Substring(0, 37) + "...";
				@out.println(k + "=" + v);
			}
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
						else throw new IllegalArgumentException("Malformed \\uxxxx encoding.");
						break;
					default: sb.Append(c); break;
				}
			}
			return sb.ToString();
		}

		internal static string Escape(string s, bool isKey, bool escUnicode)
		{
			var sb = new System.Text.StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				switch (c)
				{
					case ' ': sb.Append(i == 0 || isKey ? "\\ " : " "); break;
					case '\t': sb.Append("\\t"); break;
					case '\n': sb.Append("\\n"); break;
					case '\r': sb.Append("\\r"); break;
					case '\f': sb.Append("\\f"); break;
					case '=': case ':': case '#': case '!': case '\\': sb.Append('\\').Append(c); break;
					default:
						if (escUnicode && (c < 0x20 || c > 0x7e)) sb.Append("\\u").Append(((int)c).ToString("X4"));
						else sb.Append(c);
						break;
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
		public StringTokenizer(string str, string delim) : this(str, delim, false) { }
		public StringTokenizer(string str, string delim, bool returnDelims)
		{
			this.str = str ?? throw new NullPointerException();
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

		public string nextToken(string delim)
		{
			delimiters = delim;
			return nextToken();
		}

		public int countTokens()
		{
			int count = 0, p = pos;
			while (true)
			{
				p = SkipDelims(p);
				if (p >= str.Length) break;
				p = ScanToken(p);
				count++;
			}
			return count;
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

		public EventObject(object source)
		{
			if (source == null) throw new IllegalArgumentException("null source");
			this.source = source;
		}

		public virtual object getSource() => source;
		public override string toString() => JObject.instancehelper_getClass(this).getName() + "[source=" + java.lang.String.valueOf(source) + "]";
	}

	public class Random : JObject, java.io.Serializable
	{
		// Java's 48-bit linear congruential generator, so seeded sequences match Java's.
		private long seed;
		private double nextNextGaussian;
		private bool haveNextNextGaussian;
		private static long seedUniquifier = 8682522807148012L;

		public Random() : this(System.Threading.Interlocked.Add(ref seedUniquifier, 181783497276652981L) ^ DateTime.UtcNow.Ticks) { }
		public Random(long seed) { setSeed(seed); }

		public virtual void setSeed(long s)
		{
			lock (this)
			{
				seed = (s ^ 0x5DEECE66DL) & ((1L << 48) - 1);
				haveNextNextGaussian = false;
			}
		}

		protected virtual int next(int bits)
		{
			lock (this)
			{
				seed = (seed * 0x5DEECE66DL + 0xBL) & ((1L << 48) - 1);
				return (int)((ulong)seed >> (48 - bits));
			}
		}

		public virtual int nextInt() => next(32);

		public virtual int nextInt(int bound)
		{
			if (bound <= 0) throw new IllegalArgumentException("bound must be positive");
			if ((bound & -bound) == bound) return (int)((bound * (long)next(31)) >> 31);
			int bits, val;
			do
			{
				bits = next(31);
				val = bits % bound;
			} while (bits - val + (bound - 1) < 0);
			return val;
		}

		public virtual long nextLong() => ((long)next(32) << 32) + next(32);
		public virtual bool nextBoolean() => next(1) != 0;
		public virtual float nextFloat() => next(24) / (float)(1 << 24);
		public virtual double nextDouble() => (((long)next(26) << 27) + next(27)) * (1.0 / (1L << 53));

		public virtual double nextGaussian()
		{
			lock (this)
			{
				if (haveNextNextGaussian)
				{
					haveNextNextGaussian = false;
					return nextNextGaussian;
				}
				double v1, v2, s;
				do
				{
					v1 = 2 * nextDouble() - 1;
					v2 = 2 * nextDouble() - 1;
					s = v1 * v1 + v2 * v2;
				} while (s >= 1 || s == 0);
				double multiplier = System.Math.Sqrt(-2 * System.Math.Log(s) / s);
				nextNextGaussian = v2 * multiplier;
				haveNextNextGaussian = true;
				return v1 * multiplier;
			}
		}

		public virtual void nextBytes(byte[] bytes)
		{
			for (int i = 0; i < bytes.Length;)
			{
				for (int rnd = nextInt(), n = System.Math.Min(bytes.Length - i, 4); n-- > 0; rnd >>= 8) bytes[i++] = (byte)rnd;
			}
		}
	}

	public interface Observer
	{
		void update(Observable o, object arg);
	}

	public class Observable : JObject
	{
		private bool changed;
		private readonly List<Observer> obs = new List<Observer>();

		public virtual void addObserver(Observer o) { lock (this) { if (o == null) throw new NullPointerException(); if (!obs.Contains(o)) obs.Add(o); } }
		public virtual void deleteObserver(Observer o) { lock (this) obs.Remove(o); }
		public virtual void deleteObservers() { lock (this) obs.Clear(); }
		public virtual void notifyObservers() => notifyObservers(null);

		public virtual void notifyObservers(object arg)
		{
			Observer[] local;
			lock (this)
			{
				if (!changed) return;
				local = obs.ToArray();
				changed = false;
			}
			for (int i = local.Length - 1; i >= 0; i--) local[i].update(this, arg);
		}

		protected virtual void setChanged() { lock (this) changed = true; }
		protected virtual void clearChanged() { lock (this) changed = false; }
		public virtual bool hasChanged() { lock (this) return changed; }
		public virtual int countObservers() { lock (this) return obs.Count; }
	}
}
