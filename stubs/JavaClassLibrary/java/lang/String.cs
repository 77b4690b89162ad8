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
			throw new ClassCastException(Object.instancehelper_getClass(o).getName() + " is not a CharSequence");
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
		public static string newhelper(char[] value) => new SysString(value);
		// The deprecated String(byte[] ascii, int hibyte): each byte becomes a char with hibyte as its high byte.
		public static string newhelper(byte[] ascii, int hibyte)
		{
			var c = new char[ascii.Length];
			for (int i = 0; i < c.Length; i++) c[i] = (char)(((hibyte & 0xff) << 8) | ascii[i]);
			return new SysString(c);
		}

		/// <summary>
		/// Always decodes as UTF-8, whereas Java's String(byte[]) and String(byte[], int, int) use
		/// the platform default charset.
		/// </summary>
		public static string newhelper(byte[] bytes) => global::System.Text.Encoding.UTF8.GetString(bytes);
		public static string newhelper(byte[] bytes, int offset, int length) => global::System.Text.Encoding.UTF8.GetString(bytes, offset, length);

		public static string valueOf(object o) => o == null ? "null" : Object.instancehelper_toString(o);
		public static string valueOf(string s) => s ?? "null";
		public static string valueOf(int i) => Integer.toString(i);
		public static string valueOf(long l) => Long.toString(l);
		public static string valueOf(float f) => Float.toString(f);

		public static int instancehelper_length(string s) => s.Length;
		public static char instancehelper_charAt(string s, int index)
		{
			if ((uint)index >= (uint)s.Length) throw new StringIndexOutOfBoundsException(index);
			return s[index];
		}
		public static bool instancehelper_equals(string s, object o) => o is string t && SysString.Equals(s, t, global::System.StringComparison.Ordinal);
		public static bool instancehelper_equalsIgnoreCase(string s, string t) => t != null && s.Length == t.Length && SysString.Equals(s, t, global::System.StringComparison.OrdinalIgnoreCase);
		public static int instancehelper_compareTo(string s, string t) => CompareOrdinal(s, t);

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

		public static int instancehelper_indexOf(string s, int ch) => instancehelper_indexOf(s, ch, 0);
		public static int instancehelper_indexOf(string s, int ch, int from)
		{
			if (from < 0) from = 0;
			if (from >= s.Length) return -1;
			// Casting ch to char keeps only its low 16 bits, so a supplementary code point is not
			// matched as a surrogate pair the way Java matches it. lastIndexOf below does the
			// same.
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

		public static bool instancehelper_startsWith(string s, string prefix) => s.StartsWith(prefix, global::System.StringComparison.Ordinal);
		public static bool instancehelper_endsWith(string s, string suffix) => s.EndsWith(suffix, global::System.StringComparison.Ordinal);

		/// <summary>
		/// Both toLowerCase and toUpperCase use invariant casing here, whereas Java's no-argument
		/// versions follow the default locale.
		/// </summary>
		public static string instancehelper_toLowerCase(string s) => s.ToLowerInvariant();
		public static string instancehelper_toUpperCase(string s) => s.ToUpperInvariant();

		public static string instancehelper_trim(string s)
		{
			int start = 0, end = s.Length;
			while (start < end && s[start] <= ' ') start++;
			while (end > start && s[end - 1] <= ' ') end--;
			return start == 0 && end == s.Length ? s : s.Substring(start, end - start);
		}

		public static string instancehelper_intern(string s) => SysString.Intern(s);
		public static char[] instancehelper_toCharArray(string s) => s.ToCharArray();

		/// <summary>
		/// Always encodes as UTF-8, whereas Java's no-argument getBytes uses the platform default
		/// charset.
		/// </summary>
		public static byte[] instancehelper_getBytes(string s) => global::System.Text.Encoding.UTF8.GetBytes(s);

		public static string instancehelper_replace(string s, char oldChar, char newChar) => s.Replace(oldChar, newChar);

		public static string instancehelper_replaceAll(string s, string regex, string replacement) => java.util.regex.Pattern.compile(regex).Regex.Replace(s, java.util.regex.Pattern.ToNetReplacement(replacement));
		public static string[] instancehelper_split(string s, string regex) => java.util.regex.Pattern.compile(regex).split(s);
	}
}
