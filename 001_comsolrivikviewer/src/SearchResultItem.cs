/*
 * Turns one search result into an HTML label that shows the encoded name, the detail in bold and
 * the value. It also keeps the hits and the page of the first hit.
 */
using java.lang;
using javax.swing;
using com.solrivik.viewer;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;

namespace com.solrivik.viewer {
	[SourceFile("SourceFile")]
	[Modifiers(Modifiers.Super)]
	internal sealed class SearchResultItem : java.lang.Object {
		internal SearchHit[] hits;

		[Modifiers(Modifiers.Final)]
		internal string prefix;

		[Modifiers(Modifiers.Final)]
		internal string match;

		[Modifiers(Modifiers.Final)]
		internal string suffix;

		[Modifiers(Modifiers.Final)]
		internal string html;

		[Modifiers(Modifiers.Final)]
		internal int PageNumber;

		private const string HtmlStart = "<html>...";

		private const string BoldStart = " <b>";

		private const string BoldEnd = "</b> ";

		private const string HtmlEnd = "...</html>";

		private const string InvalidResult = "<html>&lt;invalid result&gt;</html>";

		private const int NoPage = -1;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 166, 104, 104, 108, 108, 108, 103, 102, 145, 167, 191, 60, 107, 167 })]
		internal SearchResultItem(string name, string detail, string value, SearchHit[] positions) {
			hits = positions;
			// All three text parts go through ViewerUtils.HtmlEncode before being put into the HTML.
			prefix = ViewerUtils.HtmlEncode(name);
			match = ViewerUtils.HtmlEncode(detail);
			suffix = ViewerUtils.HtmlEncode(value);
			// A null hit array yields the invalid-result label, while an empty one still builds
			// the normal label. In both cases the page is NoPage (-1).
			if (positions != null) {
				if (positions.Length > 0) {
					PageNumber = positions[0].PageNumber;
				} else {
					PageNumber = NoPage;
				}
				// If HtmlEncode leaves plain letters unchanged, name "foo", detail "bar" and value
				// "baz" give "<html>...foo <b>bar</b> baz...</html>".
				html = new StringBuffer().append(HtmlStart).append(prefix).append(BoldStart).append(match).append(BoldEnd).append(suffix).append(HtmlEnd).toString();
			} else {
				html = InvalidResult;
				PageNumber = NoPage;
			}
		}

		public override string toString() {
			// Returns the HTML built in the constructor.
			return html;
		}
	}
}
