// Stand-in for IKVM's Java class library (java.util.regex), which no registry here serves. Hands on to
// System.Text.RegularExpressions; Java's replacement syntax ($n, \x) is turned into .NET's.
using java.lang;
using SysRegex = System.Text.RegularExpressions.Regex;
using RegexOptions = System.Text.RegularExpressions.RegexOptions;
using NetMatch = System.Text.RegularExpressions.Match;

namespace java.util.regex
{
	public class PatternSyntaxException : IllegalArgumentException
	{
		public PatternSyntaxException(string desc, string regex, int index) : base(desc + " near index " + index + System.Environment.NewLine + regex) { }
	}

	public sealed class Pattern : java.lang.Object
	{
		public const int UNIX_LINES = 1, CASE_INSENSITIVE = 2, COMMENTS = 4, MULTILINE = 8, LITERAL = 16, DOTALL = 32, UNICODE_CASE = 64;

		private static readonly System.Collections.Concurrent.ConcurrentDictionary<(string, int), Pattern> cache = new System.Collections.Concurrent.ConcurrentDictionary<(string, int), Pattern>();
		private readonly string source;
		private readonly int flagBits;
		internal readonly SysRegex Regex;

		private Pattern(string regex, int flags)
		{
			source = regex;
			flagBits = flags;
			RegexOptions o = RegexOptions.CultureInvariant;
			if ((flags & CASE_INSENSITIVE) != 0) o |= RegexOptions.IgnoreCase;
			if ((flags & MULTILINE) != 0) o |= RegexOptions.Multiline;
			if ((flags & DOTALL) != 0) o |= RegexOptions.Singleline;
			if ((flags & COMMENTS) != 0) o |= RegexOptions.IgnorePatternWhitespace;
			string pattern = (flags & LITERAL) != 0 ? SysRegex.Escape(regex) : Translate(regex);
			try
			{
				Regex = new SysRegex(pattern, o);
			}
			catch (System.ArgumentException e)
			{
				throw new PatternSyntaxException(e.Message, regex, 0);
			}
		}

		// Java's \Q...\E quoting becomes an escaped literal; the rest of Java's syntax is the same in .NET for the patterns used.
		private static string Translate(string regex)
		{
			if (regex.IndexOf("\\Q") < 0) return regex;
			var sb = new System.Text.StringBuilder();
			int i = 0;
			while (i < regex.Length)
			{
				int q = regex.IndexOf("\\Q", i);
				if (q < 0) { sb.Append(regex, i, regex.Length - i); break; }
				sb.Append(regex, i, q - i);
				int e = regex.IndexOf("\\E", q + 2);
				string lit = e < 0 ? regex.Substring(q + 2) : regex.Substring(q + 2, e - q - 2);
				sb.Append(SysRegex.Escape(lit));
				i = e < 0 ? regex.Length : e + 2;
			}
			return sb.ToString();
		}

		public static Pattern compile(string regex) => compile(regex, 0);
		public static Pattern compile(string regex, int flags) => cache.GetOrAdd((regex, flags), k => new Pattern(k.Item1, k.Item2));
		public static bool matches(string regex, string input) => compile(regex).matcher(input).matches();
		public static bool matches(string regex, CharSequence input) => compile(regex).matcher(input.toString()).matches();
		public static string quote(string s) => "\\Q" + s.Replace("\\E", "\\E\\\\E\\Q") + "\\E";

		public string pattern() => source;
		public int flags() => flagBits;
		public Matcher matcher(string input) => new Matcher(this, input);
		public Matcher matcher(CharSequence input) => new Matcher(this, input.toString());
		public string[] split(string input) => split(input, 0);

		public string[] split(string input, int limit)
		{
			var list = new System.Collections.Generic.List<string>();
			int index = 0;
			bool limited = limit > 0;
			for (NetMatch m = Regex.Match(input); m.Success; m = m.NextMatch())
			{
				if (limited && list.Count >= limit - 1) break;
				if (m.Index == 0 && m.Length == 0) continue;
				list.Add(input.Substring(index, m.Index - index));
				index = m.Index + m.Length;
			}
			if (index == 0 && list.Count == 0) return new[] { input };
			list.Add(input.Substring(index));
			if (limit == 0)
			{
				int n = list.Count;
				while (n > 0 && list[n - 1].Length == 0) n--;
				list.RemoveRange(n, list.Count - n);
			}
			return list.ToArray();
		}

		public override string toString() => source;

		// Java replacement text: $n or ${name} for groups, \x for a literal x.
		internal static string ToNetReplacement(string replacement)
		{
			var sb = new System.Text.StringBuilder();
			for (int i = 0; i < replacement.Length; i++)
			{
				char c = replacement[i];
				if (c == '\\')
				{
					if (++i >= replacement.Length) throw new IllegalArgumentException("character to be escaped is missing");
					char d = replacement[i];
					sb.Append(d == '$' ? "$$" : d.ToString());
				}
				else if (c == '$')
				{
					if (++i >= replacement.Length) throw new IllegalArgumentException("Illegal group reference: group index is missing");
					if (replacement[i] == '{')
					{
						int e = replacement.IndexOf('}', i);
						if (e < 0) throw new IllegalArgumentException("named capturing group is missing trailing '}'");
						sb.Append("${").Append(replacement, i + 1, e - i - 1).Append('}');
						i = e;
					}
					else
					{
						int s = i;
						while (i < replacement.Length && char.IsDigit(replacement[i])) i++;
						if (s == i) throw new IllegalArgumentException("Illegal group reference");
						sb.Append("${").Append(replacement, s, i - s).Append('}');
						i--;
					}
				}
				else sb.Append(c);
			}
			return sb.ToString();
		}
	}

	public sealed class Matcher : java.lang.Object
	{
		private readonly Pattern pattern;
		private string input;
		private NetMatch current;
		private int appendPos;
		private int searchFrom;

		internal Matcher(Pattern pattern, string input)
		{
			this.pattern = pattern;
			this.input = input;
		}

		public Pattern pattern_() => pattern;

		public bool matches()
		{
			NetMatch m = new SysRegex("\\A(?:" + pattern.Regex + ")\\z", pattern.Regex.Options).Match(input);
			current = m.Success ? m : null;
			return m.Success;
		}

		public bool lookingAt()
		{
			NetMatch m = new SysRegex("\\A(?:" + pattern.Regex + ")", pattern.Regex.Options).Match(input);
			current = m.Success ? m : null;
			return m.Success;
		}

		public bool find()
		{
			if (searchFrom > input.Length) { current = null; return false; }
			NetMatch m = pattern.Regex.Match(input, searchFrom);
			if (!m.Success) { current = null; searchFrom = input.Length + 1; return false; }
			current = m;
			searchFrom = m.Length == 0 ? m.Index + 1 : m.Index + m.Length;
			return true;
		}

		public bool find(int start)
		{
			if (start < 0 || start > input.Length) throw new IndexOutOfBoundsException("Illegal start index");
			reset();
			searchFrom = start;
			return find();
		}

		private NetMatch Cur() => current ?? throw new IllegalStateException("No match found");

		public int start() => Cur().Index;
		public int start(int group) { var g = Cur().Groups[group]; return g.Success ? g.Index : -1; }
		public int end() => Cur().Index + Cur().Length;
		public int end(int group) { var g = Cur().Groups[group]; return g.Success ? g.Index + g.Length : -1; }
		public string group() => Cur().Value;

		public string group(int group)
		{
			if (group < 0 || group > groupCount()) throw new IndexOutOfBoundsException("No group " + group);
			var g = Cur().Groups[group];
			return g.Success ? g.Value : null;
		}

		public string group(string name)
		{
			var g = Cur().Groups[name];
			return g.Success ? g.Value : null;
		}

		public int groupCount() => pattern.Regex.GetGroupNumbers().Length - 1;

		public Matcher reset()
		{
			current = null;
			appendPos = 0;
			searchFrom = 0;
			return this;
		}

		public Matcher reset(string newInput)
		{
			input = newInput;
			return reset();
		}

		public string replaceAll(string replacement) => pattern.Regex.Replace(input, Pattern.ToNetReplacement(replacement));
		public string replaceFirst(string replacement) => pattern.Regex.Replace(input, Pattern.ToNetReplacement(replacement), 1);

		public Matcher appendReplacement(StringBuffer sb, string replacement)
		{
			NetMatch m = Cur();
			sb.append(input.Substring(appendPos, m.Index - appendPos));
			sb.append(m.Result(Pattern.ToNetReplacement(replacement)));
			appendPos = m.Index + m.Length;
			return this;
		}

		public StringBuffer appendTail(StringBuffer sb)
		{
			sb.append(input.Substring(appendPos));
			return sb;
		}

		public bool hitEnd() => current == null || current.Index + current.Length == input.Length;

		public static string quoteReplacement(string s) => s.Replace("\\", "\\\\").Replace("$", "\\$");
	}
}
