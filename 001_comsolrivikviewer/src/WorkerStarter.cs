/*
 * Next step queued by PageLoader: if the view is marked as finished loading, it clears that mark
 * and fires a LoadingStatus change from the old to the new status. It then starts the view's
 * layout task on a new thread and queues the update task on the report loader.
 */
using System;

using global::com.solrivik.viewer;

namespace com.solrivik.viewer {
    internal sealed class WorkerStarter : global::java.lang.Object, global::java.lang.Runnable {
        private PageLoader pageLoader;

        internal WorkerStarter(PageLoader pageLoader) {
            this.pageLoader = pageLoader;
        }

        void global::java.lang.Runnable.run() {
            Run();
        }

        public void Run() {
            if (DocumentView.IsFinishedLoadingOf(PageLoader.GetModel(pageLoader))) {
                // Read before the flag is cleared so the event carries the old status.
                int loadingStatus = PageLoader.GetModel(pageLoader).GetLoadingStatus();
                DocumentView.SetFinishedLoading(PageLoader.GetModel(pageLoader), false);
                ((global::javax.swing.JComponent)PageLoader.GetModel(pageLoader).GetReportView()).firePropertyChange("LoadingStatus", loadingStatus, PageLoader.GetModel(pageLoader).GetLoadingStatus());
            }

            new global::java.lang.Thread(DocumentView.GetLayoutTask(PageLoader.GetModel(pageLoader))).start();
            DocumentView.GetReportLoaderOf(PageLoader.GetModel(pageLoader)).Enqueue(DocumentView.GetUpdateTask(PageLoader.GetModel(pageLoader)));
        }
    }
}
