/*
 * While the document has not finished loading, waits up to one second on this object's monitor if
 * the report loader has no pending tasks, then queues the update task unless a load is running. An
 * interrupt ends the run without action.
 */
using System;

using global::com.solrivik.viewer;

namespace com.solrivik.viewer {
    internal sealed class PageQueueWaiter : global::java.lang.Object, global::java.lang.Runnable {
        private DocumentView view;

        internal PageQueueWaiter(DocumentView view) {
            this.view = view;
        }

        void global::java.lang.Runnable.run() {
            Run();
        }

        public void Run() {
            if (!DocumentView.IsFinishedLoadingOf(view)) {
                try {
                    global::java.util.List list = DocumentView.GetReportLoaderOf(view).GetPendingTasks();
                    if (list.size() == 0) {
                        lock (this) {
                            // The wait is timed, so it returns after 1000 ms even without a
                            // notify.
                            this.wait(1000L);
                        }
                    }

                    if (!DocumentView.IsLoadingOf(view)) {
                        DocumentView.GetReportLoaderOf(view).Enqueue(DocumentView.GetUpdateTask(view));
                    }
                } catch (global::java.lang.InterruptedException) {
                }
            }
        }
    }
}
