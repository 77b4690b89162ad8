// Stand-in for IKVM's Java class library (java.lang.String helpers), which no registry here serves.
// Java strings are System.String; IKVM compiles calls on them to these static helpers.
using SysString = global::System.String;

namespace java.lang
{
	public interface CharSequence
	{
		int length();
		char charAt(int index);
		string toString();

		// IKVM's ghost cast: a System.String is a CharSequence in Java.
		public static CharSequence Cast(object o)
		{
			if (o == null || o is CharSequence) return (CharSequence)o;
			if (o is string s) return new StringSequence(s);
			throw new ClassCastException(Object.instancehelper_getClass(o).getName() + " cannot be cast to java.lang.CharSequence");
		}
	}

	internal sealed class StringSequence : Object, CharSequence
	{
		private readonly string s;
		internal StringSequence(string s) { this.s = s; }
		public int length() => s.Length;
		public char charAt(int index) => String.instancehelper_charAt(s, index);
		public override string toString() => s;
		public override bool equals(object obj) => obj is StringSequence o && o.s == s;
		public override int hashCode() => String.instancehelper_hashCode(s);
	}

	public static class String
	{
		public static string newhelper() => "";
		public static string newhelper(string s) => s;
		public static string newhelper(char[] value) => new SysString(value);
		public static string newhelper(char[] value, int offset, int count)
		{
			if (offset < 0 || count < 0 || offset > value.Length - count) throw new StringIndexOutOfBoundsException("offset " + offset + ", count " + count + ", length " + value.Length);
			return new SysString(value, offset, count);
		}
		// The deprecated String(byte[] ascii, int hibyte): each byte becomes a char with hibyte as its high byte.
		public static string newhelper(byte[] ascii, int hibyte)
		{
			var c = new char[ascii.Length];
			for (int i = 0; i < c.Length; i++) c[i] = (char)(((hibyte & 0xff) << 8) | ascii[i]);
			return new SysString(c);
		}

		public static string newhelper(byte[] bytes) => global::System.Text.Encoding.UTF8.GetString(bytes);
		public static string newhelper(byte[] bytes, int offset, int length) => global::System.Text.Encoding.UTF8.GetString(bytes, offset, length);
		public static string newhelper(byte[] bytes, string charsetName) => java.nio.charset.Charset.EncodingFor(charsetName).GetString(bytes);
		public static string newhelper(byte[] bytes, int offset, int length, string charsetName) => java.nio.charset.Charset.EncodingFor(charsetName).GetString(bytes, offset, length);
		public static string newhelper(StringBuffer sb) => sb.toString();
		public static string newhelper(StringBuilder sb) => sb.toString();

		public static string valueOf(object o) => o == null ? "null" : Object.instancehelper_toString(o);
		public static string valueOf(string s) => s ?? "null";
		public static string valueOf(char[] data) => new SysString(data);
		public static string valueOf(char[] data, int offset, int count) => new SysString(data, offset, count);
		public static string valueOf(bool b) => b ? "true" : "false";
		public static string valueOf(char c) => c.ToString();
		public static string valueOf(int i) => Integer.toString(i);
		public static string valueOf(long l) => Long.toString(l);
		public static string valueOf(float f) => Float.toString(f);
		public static string valueOf(double d) => Double.toString(d);
		public static string copyValueOf(char[] data) => new SysString(data);

		public static string format(string format, params object[] args) => java.util.Formatter.Format(java.util.Locale.getDefault(), format, args);
		public static string format(java.util.Locale l, string format, params object[] args) => java.util.Formatter.Format(l, format, args);

		public static int instancehelper_length(string s) => s.Length;
		public static bool instancehelper_isEmpty(string s) => s.Length == 0;
		public static char instancehelper_charAt(string s, int index)
		{
			if ((uint)index >= (uint)s.Length) throw new StringIndexOutOfBoundsException(index);
			return s[index];
		}
		public static bool instancehelper_equals(string s, object o) => o is string t && SysString.Equals(s, t, global::System.StringComparison.Ordinal);
		public static bool instancehelper_equalsIgnoreCase(string s, string t) => t != null && s.Length == t.Length && SysString.Equals(s, t, global::System.StringComparison.OrdinalIgnoreCase);
		public static int instancehelper_compareTo(string s, string t) => CompareOrdinal(s, t);
		public static int instancehelper_compareTo(string s, object t) => CompareOrdinal(s, (string)t);
		public static int instancehelper_compareToIgnoreCase(string s, string t) => CompareOrdinal(s.ToUpperInvariant().ToLowerInvariant(), t.ToUpperInvariant().ToLowerInvariant());
		public static bool instancehelper_contentEquals(string s, CharSequence cs) => s == cs.toString();
		public static bool instancehelper_contains(string s, CharSequence cs) => s.Contains(cs.toString());
		public static bool instancehelper_contains(string s, string cs) => s.Contains(cs);

		internal static int CompareOrdinal(string a, string b)
		{
			int n = global::System.Math.Min(a.Length, b.Length);
			for (int i = 0; i < n; i++)
			{
				if (a[i] != b[i]) return a[i] - b[i];
			}
			return a.Length - b.Length;
		}

		public static int instancehelper_hashCode(string s)
		{
			int h = 0;
			foreach (char c in s) h = 31 * h + c;
			return h;
		}

		public static string instancehelper_substring(string s, int begin)
		{
			if (begin < 0 || begin > s.Length) throw new StringIndexOutOfBoundsException(begin);
			return s.Substring(begin);
		}
		public static string instancehelper_substring(string s, int begin, int end)
		{
			if (begin < 0) throw new StringIndexOutOfBoundsException(begin);
			if (end > s.Length) throw new StringIndexOutOfBoundsException(end);
			if (begin > end) throw new StringIndexOutOfBoundsException(end - begin);
			return s.Substring(begin, end - begin);
		}
		public static CharSequence instancehelper_subSequence(string s, int begin, int end) => new StringBuilder(instancehelper_substring(s, begin, end));

		public static int instancehelper_indexOf(string s, int ch) => instancehelper_indexOf(s, ch, 0);
		public static int instancehelper_indexOf(string s, int ch, int from)
		{
			if (from < 0) from = 0;
			if (from >= s.Length) return -1;
			return s.IndexOf((char)ch, from);
		}
		public static int instancehelper_indexOf(string s, string str) => s.IndexOf(str, global::System.StringComparison.Ordinal);
		public static int instancehelper_indexOf(string s, string str, int from)
		{
			if (from < 0) from = 0;
			if (from > s.Length) return str.Length == 0 ? s.Length : -1;
			return s.IndexOf(str, from, global::System.StringComparison.Ordinal);
		}
		public static int instancehelper_lastIndexOf(string s, int ch) => s.LastIndexOf((char)ch);
		public static int instancehelper_lastIndexOf(string s, int ch, int from)
		{
			if (from < 0) return -1;
			if (from >= s.Length) from = s.Length - 1;
			return s.Length == 0 ? -1 : s.LastIndexOf((char)ch, from);
		}
		public static int instancehelper_lastIndexOf(string s, string str) => s.LastIndexOf(str, global::System.StringComparison.Ordinal);
		public static int instancehelper_lastIndexOf(string s, string str, int from)
		{
			int max = global::System.Math.Min(from, s.Length - str.Length);
			for (int i = max; i >= 0; i--)
			{
				if (SysString.CompareOrdinal(s, i, str, 0, str.Length) == 0) return i;
			}
			return -1;
		}

		public static bool instancehelper_startsWith(string s, string prefix) => s.StartsWith(prefix, global::System.StringComparison.Ordinal);
		public static bool instancehelper_startsWith(string s, string prefix, int offset) => offset >= 0 && offset <= s.Length && s.Substring(offset).StartsWith(prefix, global::System.StringComparison.Ordinal);
		public static bool instancehelper_endsWith(string s, string suffix) => s.EndsWith(suffix, global::System.StringComparison.Ordinal);

		public static string instancehelper_toLowerCase(string s) => s.ToLowerInvariant();
		public static string instancehelper_toLowerCase(string s, java.util.Locale l) => s.ToLower(l.ToCulture());
		public static string instancehelper_toUpperCase(string s) => s.ToUpperInvariant();
		public static string instancehelper_toUpperCase(string s, java.util.Locale l) => s.ToUpper(l.ToCulture());

		public static string instancehelper_trim(string s)
		{
			int start = 0, end = s.Length;
			while (start < end && s[start] <= ' ') start++;
			while (end > start && s[end - 1] <= ' ') end--;
			return start == 0 && end == s.Length ? s : s.Substring(start, end - start);
		}

		public static string instancehelper_concat(string s, string t) => s + t;
		public static string instancehelper_intern(string s) => SysString.Intern(s);
		public static string instancehelper_toString(string s) => s;
		public static char[] instancehelper_toCharArray(string s) => s.ToCharArray();
		public static void instancehelper_getChars(string s, int srcBegin, int srcEnd, char[] dst, int dstBegin) => s.CopyTo(srcBegin, dst, dstBegin, srcEnd - srcBegin);

		public static byte[] instancehelper_getBytes(string s) => global::System.Text.Encoding.UTF8.GetBytes(s);
		public static byte[] instancehelper_getBytes(string s, string charsetName) => java.nio.charset.Charset.EncodingFor(charsetName).GetBytes(s);

		public static string instancehelper_replace(string s, char oldChar, char newChar) => s.Replace(oldChar, newChar);
		public static string instancehelper_replace(string s, CharSequence target, CharSequence replacement) => s.Replace(target.toString(), replacement.toString());
		public static string instancehelper_replace(string s, string target, string replacement) => target.Length == 0 ? InsertEverywhere(s, replacement) : s.Replace(target, replacement);

		private static string InsertEverywhere(string s, string r)
		{
			var sb = new global::System.Text.StringBuilder(r);
			foreach (char c in s) sb.Append(c).Append(r);
			return sb.ToString();
		}

		public static bool instancehelper_matches(string s, string regex) => java.util.regex.Pattern.matches(regex, s);
		public static string instancehelper_replaceAll(string s, string regex, string replacement) => java.util.regex.Pattern.compile(regex).matcher(s).replaceAll(replacement);
		public static string instancehelper_replaceFirst(string s, string regex, string replacement) => java.util.regex.Pattern.compile(regex).matcher(s).replaceFirst(replacement);
		public static string[] instancehelper_split(string s, string regex) => java.util.regex.Pattern.compile(regex).split(s, 0);
		public static string[] instancehelper_split(string s, string regex, int limit) => java.util.regex.Pattern.compile(regex).split(s, limit);

		public static bool instancehelper_regionMatches(string s, int toffset, string other, int ooffset, int len) => instancehelper_regionMatches(s, false, toffset, other, ooffset, len);
		public static bool instancehelper_regionMatches(string s, bool ignoreCase, int toffset, string other, int ooffset, int len)
		{
			if (toffset < 0 || ooffset < 0 || toffset > s.Length - len || ooffset > other.Length - len) return false;
			return SysString.Compare(s, toffset, other, ooffset, len, ignoreCase ? global::System.StringComparison.OrdinalIgnoreCase : global::System.StringComparison.Ordinal) == 0;
		}
	}
}
