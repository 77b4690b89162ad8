/*
 * Runs a SearchLoader as a progress task marked indeterminate, and reports the outcome through
 * Status, ErrorMessage and the SearchView.
 */
using java.lang;
using com.solrivik.viewer;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;

namespace com.solrivik.viewer {
	[SourceFile("SourceFile")]
	public class SearchTask : ProgressTask {
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private SearchView searchView;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private SearchLoader loader;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 159, 106, 135, 103, 113 })]
		public SearchTask(ReportView rv, SearchView sv, string str, int maxHits, int flags)
			: base(rv, 3)
		{
			searchView = sv;
			Indeterminate = true;
			loader = new SearchLoader(sv, str, maxHits, flags);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 168, 107, 103, 107, 107 })]
		public override void Cancel() {
			// The loader is flagged before the worker is interrupted. An exception caused by the
			// interrupt is then seen in run as a cancellation and is not shown as an error.
			loader.Cancel();
			Status = 3;
			searchView.CancelSearch();
			worker.interrupt();
		}

		public override string GetName() {
			return "Search";
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 181, 199, 250, 74, 228, 71, 238, 48, 129,
			109, 108, 139, 108, 235, 73, 73, 227, 59, 141,
			171, 73, 98, 98
		})]
		public override void run() {
			try {
				TotalProgress = 1;
				try {
					loader.run();
				} catch (System.Exception ex) {
					System.Exception error = ByteCodeHelper.MapException<System.Exception>(ex, ByteCodeHelper.MapFlags.None);
					// Errors after cancellation are dropped silently. Otherwise the view shows the
					// error, its search is cancelled and the message is stored.
					if (!loader.IsCanceled()) {
						searchView.ShowError(error);
						searchView.CancelSearch();
						ErrorMessage = Throwable.instancehelper_getMessage(error);
						Status = 4;
					}
					return;
				}
				if (!loader.IsCanceled()) {
					Status = 2;
				}
			} finally {
				// CleanUp runs on every path, including the early return after an error.
				CleanUp();
			}
		}
	}
}
