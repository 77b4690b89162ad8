/*
 * Rebuilds the view's pages on a worker thread: it reloads the first page and caches it under key
 * 1, then re-renders the current page and the other cached pages. After each rendering step it
 * checks for an active load, thread interruption or cancellation, and returns early if any is
 * found. Property-change events on the report view announce the current page and the loading
 * status. At the end a WorkerStarter is queued on the report loader to run the next steps.
 */
using System;
using System.Collections;

using global::com.solrivik.viewer;

namespace com.solrivik.viewer {
    internal sealed class PageLoader : global::java.lang.Object, global::java.lang.Runnable {
        private DocumentView view;

        internal PageLoader(DocumentView view) {
            this.view = view;
        }

        void global::java.lang.Runnable.run() {
            Run();
        }

        public void Run() {
            this.view.GetExtraItems().clear();
            global::java.util.ArrayList pages = DocumentView.GetPagesList(this.view);
            // Checked before the cache is rebuilt; if page 1 was not in the list, the options are
            // parsed again from the first page's bytes further down.
            bool firstPageListed = this.view.FindPageInList(1, pages) != null;
            if (DocumentView.GetThumbnailPage(this.view) == null) {
                throw new global::java.lang.IllegalStateException("First Page is null.");
            }

            if (this.view.IsLoadCanceled()) {
                return;
            }

            // The first page is reloaded with null data and rendered using the fit-to-window
            // setting.
            DocumentView.GetThumbnailPage(this.view).SetSkipReload(true);
            DocumentView.GetThumbnailPage(this.view).LoadData((byte[])null);
            DocumentView.GetThumbnailPage(this.view).StartRendering(this.view.IsFitToWindow());
            if (this.view.IsLoading() || global::java.lang.Thread.currentThread().isInterrupted() || this.view.IsLoadCanceled()) {
                return;
            }

            // A current page below 1, such as 0, becomes 1.
            if (DocumentView.GetCurrentPageOf(this.view) < 1) {
                DocumentView.SetCurrentPage(this.view, 1);
            }

            // Fired while holding the Swing viewer's monitor; the old value -1 always differs from
            // a page number of 1 or more, so the event is always sent.
            lock (DocumentView.GetReportViewOf(this.view).GetSwingReportViewer()) {
                ((global::javax.swing.JComponent)this.view.GetReportView()).firePropertyChange("CurrentPage", -1, DocumentView.GetCurrentPageOf(this.view));
            }

            this.view.SetTimestamp(0L);
            global::java.util.ArrayList cachedPages = this.view.GetCachedPages();
            // Cached layers other than the first page get their data cleared; the first page was
            // already reloaded above.
            for (int num = 0; num < cachedPages.size(); num++) {
                PageLayer layer = (PageLayer)cachedPages.get(num);
                if (layer != DocumentView.GetThumbnailPage(this.view)) {
                    layer.LoadData((byte[])null);
                }
            }

            // The cache and visible pages restart empty, and then hold only the first page under
            // key 1.
            DocumentView.GetPageCache(this.view).clear();
            DocumentView.GetVisiblePages(this.view).clear();
            global::java.lang.Integer integer = new global::java.lang.Integer(1);
            DocumentView.GetPageCache(this.view).put(integer, DocumentView.GetThumbnailPage(this.view));
            if (!firstPageListed) {
                try {
                    OptionsLoader optionsLoader = new OptionsLoader(this.view);
                    optionsLoader.data = DocumentView.GetThumbnailPage(this.view).GetReportBytes();
                    optionsLoader.ParseInput();
                } catch (global::System.Exception ex) {
                    ViewerUtils.PrintStackTrace(ex);
                    return;
                }
            }

            // The old status is read before the pending flag and fit-to-window change, so the
            // event reports the change.
            int loadingStatus = this.view.GetLoadingStatus();
            DocumentView.SetPendingFlag(this.view, true);
            this.view.SetFitToWindow(false);
            ((global::javax.swing.JComponent)this.view.GetReportView()).firePropertyChange("LoadingStatus", loadingStatus, this.view.GetLoadingStatus());

            PageLayer currentPage;
            // A page past 1 is taken from the list, or created and cached under its page number;
            // page 1 reuses the first page.
            if (DocumentView.GetCurrentPageOf(this.view) > 1) {
                currentPage = this.view.FindPageInList(DocumentView.GetCurrentPageOf(this.view), pages);
                if (currentPage == null) {
                    global::java.lang.Integer pageKey = new global::java.lang.Integer(DocumentView.GetCurrentPageOf(this.view));
                    PageLayer.EnsureInitialized();
                    currentPage = new PageLayer(this.view, DocumentView.GetRenderData(this.view), DocumentView.GetCurrentPageOf(this.view));
                    DocumentView.GetPageCache(this.view).put(pageKey, currentPage);
                }

                if (this.view.IsLoadCanceled()) {
                    return;
                }

                currentPage.SetSkipReload(true);
                currentPage.StartRendering(false);
                if (this.view.IsLoading() || global::java.lang.Thread.currentThread().isInterrupted() || this.view.IsLoadCanceled()) {
                    return;
                }
            } else {
                currentPage = DocumentView.GetThumbnailPage(this.view);
            }

            // The scroll task is posted to the event thread both before and after the cached pages
            // are re-rendered.
            global::javax.swing.SwingUtilities.invokeLater(DocumentView.GetScrollTask(this.view));
            for (int index = 0; index < cachedPages.size() && !this.view.IsLoading(); index++) {
                if (this.view.IsLoadCanceled() || global::java.lang.Thread.currentThread().isInterrupted()) {
                    return;
                }

                PageLayer cached = (PageLayer)cachedPages.get(index);
                // A layer is re-rendered only if its index is in 1..page count, it is not the
                // current page and it is still listed; all other layers are deactivated. With 10
                // pages, a layer at index 12 is deactivated.
                if (cached.GetCurrentPageIndex() >= 1 && cached.GetCurrentPageIndex() <= DocumentView.GetPageCount(this.view) && cached != currentPage) {
                    if (pages.contains(cached)) {
                        cached.SetSkipReload(true);
                        cached.StartRendering(false);
                        this.view.SetFitToWindow(false);
                    } else {
                        cached.SetActive(false);
                    }
                } else {
                    cached.SetActive(false);
                }
            }

            global::javax.swing.SwingUtilities.invokeLater(DocumentView.GetScrollTask(this.view));
            if (!this.view.IsLoading() && !global::java.lang.Thread.currentThread().isInterrupted() && !this.view.IsLoadCanceled()) {
                // The page count is updated only after the report loader has finished, and goes
                // through ApplyPromptValues first.
                if (DocumentView.GetReportLoaderOf(this.view).IsFinished()) {
                    DocumentView.SetPageCount(this.view, this.view.ApplyPromptValues(DocumentView.GetReportLoaderOf(this.view).pageCount));
                }

                DocumentView.GetReportLoaderOf(this.view).Enqueue(new WorkerStarter(this));
            }
        }

        internal static DocumentView GetModel(PageLoader loader) {
            return loader.view;
        }
    }
}
