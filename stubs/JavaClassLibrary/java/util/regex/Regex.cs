// Stand-in for IKVM's Java class library (java.util.regex), which no registry here serves. Hands on to
// System.Text.RegularExpressions; Java's replacement syntax ($n, \x) is turned into .NET's.
using java.lang;
using SysRegex = System.Text.RegularExpressions.Regex;
using NetMatch = System.Text.RegularExpressions.Match;

namespace java.util.regex
{
	public sealed class Pattern : java.lang.Object
	{
		internal readonly SysRegex Regex;
		private readonly string source;

		private Pattern(string regex)
		{
			source = regex;
			Regex = new SysRegex(regex, System.Text.RegularExpressions.RegexOptions.CultureInvariant);
		}

		public static Pattern compile(string regex) => new Pattern(regex);
		public static bool matches(string regex, CharSequence input) => compile(regex).matcher(input).matches();
		public Matcher matcher(CharSequence input) => new Matcher(this, input.toString());

		// Pieces between matches; with no limit, empty pieces at the end are dropped, and a match of nothing at the start gives no piece.
		public string[] split(string input)
		{
			var pieces = new System.Collections.Generic.List<string>();
			int from = 0;
			foreach (NetMatch m in Regex.Matches(input))
			{
				if (m.Length == 0 && m.Index == 0) continue;
				pieces.Add(input.Substring(from, m.Index - from));
				from = m.Index + m.Length;
			}
			pieces.Add(input.Substring(from));
			if (pieces.Count == 1) return pieces.ToArray();
			while (pieces.Count > 0 && pieces[pieces.Count - 1].Length == 0) pieces.RemoveAt(pieces.Count - 1);
			return pieces.ToArray();
		}

		public override string toString() => source;

		// Java's replacement text marks a group as $n and a literal character as \c; .NET wants ${n} and $$ for a dollar sign.
		internal static string ToNetReplacement(string replacement)
		{
			var sb = new System.Text.StringBuilder();
			for (int i = 0; i < replacement.Length; i++)
			{
				char c = replacement[i];
				if (c == '\\' && i + 1 < replacement.Length)
				{
					c = replacement[++i];
					sb.Append(c == '$' ? "$$" : c.ToString());
				}
				else if (c == '$')
				{
					int digits = i + 1;
					while (digits < replacement.Length && char.IsDigit(replacement[digits])) digits++;
					sb.Append("${").Append(replacement, i + 1, digits - i - 1).Append('}');
					i = digits - 1;
				}
				else sb.Append(c);
			}
			return sb.ToString();
		}
	}

	public sealed class Matcher : java.lang.Object
	{
		private readonly Pattern pattern;
		private readonly string input;
		private NetMatch current;

		internal Matcher(Pattern pattern, string input)
		{
			this.pattern = pattern;
			this.input = input;
		}

		public bool matches()
		{
			NetMatch m = new SysRegex("\\A(?:" + pattern.Regex + ")\\z", pattern.Regex.Options).Match(input);
			current = m.Success ? m : null;
			return m.Success;
		}

		// Each call goes on from the end of the last match (one further after a match of nothing).
		public bool find()
		{
			int from = current == null ? 0 : current.Index + System.Math.Max(current.Length, 1);
			current = null;
			if (from > input.Length) return false;
			NetMatch m = pattern.Regex.Match(input, from);
			if (m.Success) current = m;
			return m.Success;
		}

		public int start() => current.Index;
		public int end() => current.Index + current.Length;

		public string group(int group)
		{
			var g = current.Groups[group];
			return g.Success ? g.Value : null;
		}
	}
}
