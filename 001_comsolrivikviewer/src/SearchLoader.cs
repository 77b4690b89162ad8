/*
 * Runs a search on the view's report data and decodes the returned tokens into results for the
 * SearchView. run stores the output of RenderData.Search in the inherited data buffer and reads it
 * with ReadTokens. Load handles the result token 50 and the end token 51, and passes every token
 * that is not stopped by cancellation on to the base Load.
 */
using java.lang;
using java.util;
using javax.swing;
using System.Runtime;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;

namespace com.solrivik.viewer {
	[SourceFile("SourceFile")]
	[Modifiers(Modifiers.Super)]
	internal sealed class SearchLoader : Loader {
		private SearchView searchView;

		internal string query;

		internal int maxHits;

		private bool canceled;

		internal int flags;

		internal const int FlagOne = 1;

		internal const int FlagTwo = 2;

		internal const int FlagFour = 4;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 167, 104, 103, 103, 103, 104 })]
		public SearchLoader(SearchView sv, string search, int maxHits, int flags) {
			searchView = sv;
			query = search;
			this.maxHits = maxHits;
			this.flags = flags;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 179, 108, 126, 102 })]
		public override void run() {
			RenderData reportData = searchView.GetReportData();
			data = reportData.Search(query, maxHits, flags);
			ReadTokens();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 185, 104, 226, 84, 186, 103, 103, 103, 103,
			104, 105, 131, 123, 104, 104, 104, 136, 115, 136,
			112, 130, 104, 104, 175
		})]
		protected internal override bool Load(int token) {
			// Once Cancel has been called, every further token returns false without being read.
			if (canceled) {
				return false;
			}
			switch (token) {
			case 50: {
				int page = ReadInt();
				string name = ReadString();
				string detail = ReadString();
				string value = ReadString();
				int length = ReadInt();
				// This is what is left of the current token. The announced hit count is clamped to
				// 0..remaining, and the loop also stops at the token's end. If the data ends after
				// two of five announced hits, the last three array entries stay null.
				int remaining = oldOffset + tokenSize - offset;
				if (length < 0) {
					length = 0;
				}
				if (length > remaining) {
					length = ((remaining < 0) ? 0 : remaining);
				}
				SearchHit[] array2 = new SearchHit[length];
				for (int j = 0; offset < oldOffset + tokenSize && j < length; j++) {
					int start = ReadInt();
					int end = ReadInt();
					int x = ReadInt();
					int y = ReadInt();
					array2[j] = new SearchHit(start, end, x, y, page);
				}
				searchView.AddSearchResult(name, detail, value, array2);
				break;
			}
			case 51: {
				int i = ReadInt();
				long time = Read8ByteLong();
				searchView.EndSearch(i, time);
				break;
			}
			}
			return base.Load(token);
		}

		internal void Cancel() {
			canceled = true;
		}

		internal bool IsCanceled() {
			return canceled;
		}
	}
}
