/*
 * Timer listener that waits until more than 150 ms have passed since the view's refresh tick, then
 * posts the refresh task to the event thread and stops the scroll timer.
 */
using System;

using global::com.solrivik.viewer;

namespace com.solrivik.viewer {
    internal sealed class DelayedStopListener : global::java.lang.Object, global::java.util.EventListener, global::java.awt.@event.ActionListener {
        private DocumentView view;

        internal DelayedStopListener(DocumentView view) {
            this.view = view;
        }

        public void actionPerformed(global::java.awt.@event.ActionEvent e) {
            // Ticks inside the 150 ms window do nothing, so the timer keeps firing until the gap
            // is exceeded.
            if (global::java.lang.System.currentTimeMillis() - DocumentView.GetRefreshTickOf(view) > 150L) {
                global::javax.swing.SwingUtilities.invokeLater(DocumentView.GetRefreshTask(view));
                DocumentView.GetScrollTimer(view).stop();
                // Removing itself makes the refresh happen once per timer start.
                DocumentView.GetScrollTimer(view).removeActionListener((global::java.awt.@event.ActionListener)this);
            }
        }
    }
}
