// Stand-in for IKVM's Java class library (java.nio.charset), which no registry here serves. Maps Java charset
// names onto System.Text.Encoding.
using java.lang;

namespace java.nio.charset
{
	public class UnsupportedCharsetException : IllegalArgumentException
	{
		public UnsupportedCharsetException(string charsetName) : base(charsetName) { }
	}

	public class IllegalCharsetNameException : IllegalArgumentException
	{
		public IllegalCharsetNameException(string charsetName) : base(charsetName) { }
	}

	public class Charset : java.lang.Object, Comparable
	{
		static Charset()
		{
			System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);
		}

		internal readonly System.Text.Encoding Encoding;
		private readonly string canonical;

		private Charset(string name, System.Text.Encoding e) { canonical = name; Encoding = e; }

		private static System.Text.Encoding Lookup(string name)
		{
			if (name == null) throw new IllegalArgumentException("Null charset name");
			// Surrounding blanks are trimmed, so " UTF-8 " is accepted here, while Java rejects
			// such a name with IllegalCharsetNameException.
			string n = name.Trim().ToUpperInvariant().Replace('_', '-');
			switch (n)
			{
				case "UTF8": case "UTF-8": return new System.Text.UTF8Encoding(false);
				case "UTF-16": return new System.Text.UnicodeEncoding(true, true);
				case "UTF-16BE": case "UNICODEBIGUNMARKED": return new System.Text.UnicodeEncoding(true, false);
				case "UTF-16LE": case "UNICODELITTLEUNMARKED": return new System.Text.UnicodeEncoding(false, false);
				case "ISO-8859-1": case "ISO8859-1": case "ISO8859_1": case "LATIN1": case "8859-1": return System.Text.Encoding.Latin1;
				case "US-ASCII": case "ASCII": return System.Text.Encoding.ASCII;
				case "CP1252": case "WINDOWS-1252": return System.Text.Encoding.GetEncoding(1252);
			}
			if (n.StartsWith("CP") && int.TryParse(n.Substring(2), out int cp)) return System.Text.Encoding.GetEncoding(cp);
			try
			{
				return System.Text.Encoding.GetEncoding(name);
			}
			catch (System.ArgumentException)
			{
				return null;
			}
		}

		// For String/stream constructors that take a charset name: an unknown name is an UnsupportedEncodingException.
		internal static System.Text.Encoding EncodingFor(string name)
		{
			System.Text.Encoding e = Lookup(name);
			if (e == null) throw new java.io.UnsupportedEncodingException(name);
			return e;
		}

		public static Charset forName(string name)
		{
			System.Text.Encoding e = Lookup(name);
			// A name with characters Java forbids also ends here as UnsupportedCharsetException,
			// whereas Java's forName throws IllegalCharsetNameException for it.
			if (e == null) throw new UnsupportedCharsetException(name);
			return new Charset(CanonicalName(e), e);
		}

		// Java spells most standard names in capitals (UTF-8, ISO-8859-1, US-ASCII) and vendor code pages in lower case.
		private static string CanonicalName(System.Text.Encoding e)
		{
			string w = e.WebName;
			if (w.StartsWith("windows-") || w.StartsWith("x-") || w.StartsWith("ibm") || w.StartsWith("koi8")) return w;
			return w.ToUpperInvariant();
		}

		// The Java spellings this stand-in accepts besides .NET's own names.
		private static readonly string[][] Aliases =
		{
			new[] { "UTF-8", "UTF8", "unicode-1-1-utf-8" },
			new[] { "ISO-8859-1", "ISO8859-1", "ISO8859_1", "latin1", "8859-1", "l1" },
			new[] { "US-ASCII", "ASCII", "ascii7", "646" },
			new[] { "UTF-16BE", "UnicodeBigUnmarked", "X-UTF-16BE" },
			new[] { "UTF-16LE", "UnicodeLittleUnmarked", "X-UTF-16LE" },
			new[] { "windows-1252", "cp1252", "Cp1252" },
		};

		/// <summary>
		/// Only names in the table above give aliases; any other charset reports an empty set,
		/// unlike Java's charsets, which list their own aliases.
		/// </summary>
		public virtual java.util.Set aliases()
		{
			var s = new java.util.HashSet();
			foreach (string[] row in Aliases)
			{
				if (string.Equals(row[0], canonical, System.StringComparison.OrdinalIgnoreCase))
				{
					for (int i = 1; i < row.Length; i++) s.add(row[i]);
				}
			}
			return s;
		}

		public static java.util.SortedMap availableCharsets()
		{
			var m = new java.util.TreeMap(new IgnoreCaseOrder());
			foreach (System.Text.EncodingInfo info in System.Text.Encoding.GetEncodings())
			{
				System.Text.Encoding e;
				try { e = info.GetEncoding(); } catch (System.Exception) { continue; }
				string n = CanonicalName(e);
				if (!m.containsKey(n)) m.put(n, new Charset(n, e));
			}
			return m;
		}

		private sealed class IgnoreCaseOrder : java.lang.Object, java.util.Comparator
		{
			public int compare(object a, object b) => string.Compare((string)a, (string)b, System.StringComparison.OrdinalIgnoreCase);
		}

		public static bool isSupported(string name) => Lookup(name) != null;
		public static Charset defaultCharset() => forName("UTF-8");

		public string name() => canonical;
		public string displayName() => canonical;
		public int compareTo(object o) => string.CompareOrdinal(canonical.ToLowerInvariant(), ((Charset)o).canonical.ToLowerInvariant());
		public override bool equals(object obj) => obj is Charset c && c.canonical == canonical;
		public override int hashCode() => java.lang.String.instancehelper_hashCode(canonical);
		public override string toString() => canonical;
	}
}
