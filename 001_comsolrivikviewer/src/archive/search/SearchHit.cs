/*
 * Holds one positioned run of text taken from a page record, plus the bookkeeping the search fills
 * in later: the range of shared tokens cut from its text, and the character bounds of the part
 * that matched. All access goes through static get/set pairs, and each setter returns the value it
 * stored.
 */
using System.Runtime.CompilerServices;
using com.solrivik.viewer.archive.search;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;

namespace com.solrivik.viewer.archive.search
{
	[InnerClass(null, Modifiers.Static)]
	[SourceFile("SourceFile")]
	internal sealed class SearchHit : Object
	{
		/// <summary>
		/// The font height that was current when the run was read; HitComparator uses it for the
		/// same-line tolerance.
		/// </summary>
		private int lineHeight;

		/// <summary>
		/// Together with tokenEnd, forms the half-open range [tokenStart, tokenEnd) into the
		/// index's shared token list. An empty range means the text produced no tokens.
		/// </summary>
		private int tokenStart;

		private int tokenEnd;

		/// <summary>
		/// Shared-list index of the first token matched in this hit, recorded only while
		/// substringStart is still -1.
		/// </summary>
		private int tokenIndex;

		private int lastTokenIndex;

		/// <summary>
		/// Character offsets into text of the matched part, with the end exclusive. A
		/// substringStart of -1 marks a hit that has no match recorded yet.
		/// </summary>
		private int substringStart;

		private int substringEnd;

		/// <summary>
		/// Position after the current page transform has been applied, used for ordering and
		/// written out with each match.
		/// </summary>
		private int x;

		private int y;

		private string text;
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal SearchHit()
		{
		}

		internal static int SetSubstringStart(SearchHit hit, int value)
		{
			int num = (hit.substringStart = value);
			return num;
		}

		internal static string SetText(SearchHit hit, string value)
		{
			string result = default(string);
			return result = (hit.text = value);
		}

		internal static int GetTokenStart(SearchHit hit)
		{
			return hit.tokenStart;
		}

		internal static int SetLineHeight(SearchHit hit, int value)
		{
			int num = (hit.lineHeight = value);
			return num;
		}

		internal static int GetTokenEnd(SearchHit hit)
		{
			return hit.tokenEnd;
		}

		internal static int SetX(SearchHit hit, int value)
		{
			int num = (hit.x = value);
			return num;
		}

		internal static int GetTokenIndex(SearchHit hit)
		{
			return hit.tokenIndex;
		}

		internal static int SetY(SearchHit hit, int value)
		{
			int num = (hit.y = value);
			return num;
		}

		internal static string GetText(SearchHit hit)
		{
			return hit.text;
		}

		internal static int SetTokenStart(SearchHit hit, int value)
		{
			int num = (hit.tokenStart = value);
			return num;
		}

		internal static int GetSubstringStart(SearchHit hit)
		{
			return hit.substringStart;
		}

		internal static int SetTokenEnd(SearchHit hit, int value)
		{
			int num = (hit.tokenEnd = value);
			return num;
		}

		internal static int GetSubstringEnd(SearchHit hit)
		{
			return hit.substringEnd;
		}

		internal static int SetTokenIndex(SearchHit hit, int value)
		{
			int num = (hit.tokenIndex = value);
			return num;
		}

		internal static int GetLastTokenIndex(SearchHit hit)
		{
			return hit.lastTokenIndex;
		}

		internal static int SetSubstringEnd(SearchHit hit, int value)
		{
			int num = (hit.substringEnd = value);
			return num;
		}

		internal static int GetX(SearchHit hit)
		{
			return hit.x;
		}

		internal static int SetLastTokenIndex(SearchHit hit, int value)
		{
			int num = (hit.lastTokenIndex = value);
			return num;
		}

		internal static int GetY(SearchHit hit)
		{
			return hit.y;
		}

		internal static int GetLineHeight(SearchHit hit)
		{
			return hit.lineHeight;
		}
	}
}
