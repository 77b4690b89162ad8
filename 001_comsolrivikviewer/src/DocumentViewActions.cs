/*
 * Swing and AWT handlers for a paged document view: keyboard actions for zoom, paging and
 * scrolling, scroll-bar listeners that keep the current page in step with the scroll position, a
 * mouse listener for panning and screen snapshots, and a task that keeps the report alive in the
 * server cache. Each handler holds a DocumentView and reads or changes its state through
 * DocumentView's static accessors. Code that changes the current page sets the panel's
 * scrolling-program flag first and clears it afterwards, and ScrollPageListener ignores
 * adjustments while that flag is set. ScrollPositionListener hands follow-up work for an active
 * selection to ScrollDragDispatcher through invokeLater, so that work runs after the current
 * event.
 */
namespace com.solrivik.viewer {
    sealed class KeepAliveTask : object, java.lang.Runnable {
        private ReportActionListener listener;
        internal KeepAliveTask(ReportActionListener listener) : base() {
            this.listener = listener;
        }
        /// <summary>
        /// Resets the report's server cache timeout. If the reset throws a ViewerException, it logs
        /// the failure and stops the view's refresh timer, so no further keep-alive attempts run
        /// after the first failure.
        /// </summary>
        public void run() {
            try {
                DocumentView.GetRenderData(ReportActionListener.GetViewer(listener)).ResetServerCacheTimeout();
            } catch (ViewerException) {
                ViewerUtils.Debug("Unsuccessful attempt at keeping the report alive in the server cache.");
                DocumentView.GetRefreshTimer(ReportActionListener.GetViewer(listener)).stop();
            }
        }
    }

    sealed class ScrollPageListener : object, java.util.EventListener, java.awt.@event.AdjustmentListener {
        private DocumentView panel;
        internal ScrollPageListener(DocumentView panel) : base() {
            this.panel = panel;
        }
        public void adjustmentValueChanged(java.awt.@event.AdjustmentEvent e) {
            // Only acts when several pages share a row and neither the user nor the program is
            // already scrolling. The program-scrolling check stops the page change below from
            // re-entering this handler.
            if (panel.GetPagesPerRow() > 1 && !panel.IsScrolling() && !DocumentView.IsScrollingProgramOf(panel)) {
                int x = panel.getHorizontalScrollBar().getValue();
                int y = panel.getVerticalScrollBar().getValue();
                int page = panel.GetPageAtPoint(x, y);
                // The flag is raised around the page change and property event, so adjustments
                // they trigger are treated as program scrolling.
                DocumentView.SetScrollingProgram(panel, true);
                int oldPage = DocumentView.GetCurrentPageOf(panel);
                DocumentView.SetCurrentPage(panel, page);
                ((javax.swing.JComponent)panel.GetReportView()).firePropertyChange("CurrentPage", oldPage, DocumentView.GetCurrentPageOf(panel));
                DocumentView.SetScrollingProgram(panel, false);
                panel.ReapplyViewport();
            }
        }
    }

    sealed class ScrollPositionListener : object, java.util.EventListener, java.awt.@event.AdjustmentListener {
        private DocumentView panel;
        /// <summary>
        /// Both start at 0 and record the page values from earlier events, so only changes trigger
        /// work.
        /// </summary>
        private int lastPage;
        private int lastScrollPage;
        internal ScrollPositionListener(DocumentView panel) : base() {
            this.panel = panel;
        }
        public void adjustmentValueChanged(java.awt.@event.AdjustmentEvent e) {
            // The first adjustment while the scroll timer is stopped attaches the cursor blink
            // listener and starts the timer.
            if (!DocumentView.GetScrollTimer(panel).isRunning()) {
                DocumentView.GetScrollTimer(panel).addActionListener(DocumentView.GetCursorBlinkListener(panel));
                DocumentView.GetScrollTimer(panel).start();
            }
            int x;
            int y;
            int page;
            int scrollPage;
            long now;
            int oldPage;
            if (panel.IsContinuousView() && !panel.IsScrolling()) {
                x = panel.getHorizontalScrollBar().getValue();
                y = panel.getVerticalScrollBar().getValue();
                page = panel.GetPageAtPoint(x, y);
                scrollPage = panel.GetPageAtScroll(x, y);
                now = java.lang.System.currentTimeMillis();
                // A change in the page under the viewport origin records the current time as the
                // panel's refresh tick.
                if (lastPage != page) {
                    DocumentView.SetRefreshTick(panel, now);
                    lastPage = page;
                }
                // Switches page when the scroll page changed, or when the page under the origin
                // differs and the move is either backward or not stuck in the last row. Example: 2
                // pages per row, 10 pages, current 9; 9 + 1 is not below 10, so a forward move
                // from 9 is only taken if the scroll page changed, but a move back to 7 is always
                // taken.
                if (lastScrollPage != scrollPage || DocumentView.GetCurrentPageOf(panel) != page && (DocumentView.GetCurrentPageOf(panel) + (panel.GetPagesPerRow() - 1) < DocumentView.GetPageCount(panel) || page < DocumentView.GetCurrentPageOf(panel))) {
                    DocumentView.SetScrollingProgram(panel, true);
                    oldPage = DocumentView.GetCurrentPageOf(panel);
                    lastScrollPage = scrollPage;
                    DocumentView.SetCurrentPage(panel, page);
                    ((javax.swing.JComponent)panel.GetReportView()).firePropertyChange("CurrentPage", oldPage, DocumentView.GetCurrentPageOf(panel));
                    DocumentView.SetScrollingProgram(panel, false);
                    panel.ReapplyViewport();
                }
            }
            // Selection tracking is posted to run later on the event thread; the layout-done task
            // runs at once.
            javax.swing.SwingUtilities.invokeLater(new ScrollDragDispatcher(this, e));
            DocumentView.GetLayoutDoneTask(panel).run();
        }

        internal static DocumentView GetPanel(ScrollPositionListener listener) {
            return listener.panel;
        }
    }

    sealed class ScrollDragDispatcher : object, java.lang.Runnable {
        private java.awt.@event.AdjustmentEvent adjustmentEvent;

        private ScrollPositionListener owner;
        internal ScrollDragDispatcher(ScrollPositionListener owner, java.awt.@event.AdjustmentEvent adjustmentEvent) : base() {
            this.owner = owner;
            this.adjustmentEvent = adjustmentEvent;
        }

        /// <summary>
        /// Runs after a scroll. When a selection rectangle exists, it fakes a drag so the selection
        /// follows the scrolled content. In every case it then stores the current vertical value as
        /// the scroll step, so the next delta is measured from here.
        /// </summary>
        public void run() {
            if (DocumentView.GetSelectionRect(ScrollPositionListener.GetPanel(owner)).width != 0 || DocumentView.GetSelectionRect(ScrollPositionListener.GetPanel(owner)).height != 0) {
                // Distance scrolled since the last run. Example: stored step 100, value now 140,
                // delta 40.
                int delta = ScrollPositionListener.GetPanel(owner).getVerticalScrollBar().getValue() - DocumentView.GetScrollStep(ScrollPositionListener.GetPanel(owner));
                // Builds a drag event at the selection's far corner, relative to the viewport
                // panel. It reuses the adjustment event's id, and 1024 is the AWT
                // BUTTON1_DOWN_MASK modifier.
                java.awt.@event.MouseEvent drag = new java.awt.@event.MouseEvent((java.awt.Component)adjustmentEvent.getSource(), adjustmentEvent.getID(), 0L, 1024, DocumentView.GetSelectionRect(ScrollPositionListener.GetPanel(owner)).x + DocumentView.GetSelectionRect(ScrollPositionListener.GetPanel(owner)).width - ((javax.swing.JComponent)ScrollPositionListener.GetPanel(owner).GetViewportPanel()).getX(), DocumentView.GetSelectionRect(ScrollPositionListener.GetPanel(owner)).y + DocumentView.GetSelectionRect(ScrollPositionListener.GetPanel(owner)).height - ((javax.swing.JComponent)ScrollPositionListener.GetPanel(owner).GetViewportPanel()).getY(), 1, false);
                // Moves the press anchor up by the scrolled distance so it stays on the same
                // content; with delta 40 a pressed Y of 300 becomes 260.
                ScrollPositionListener.GetPanel(owner).SetPressedY(ScrollPositionListener.GetPanel(owner).GetPressedY() - delta);
                DocumentView.GetMotionHandler(ScrollPositionListener.GetPanel(owner)).mouseDragged(drag);
            }
            DocumentView.SetScrollStep(ScrollPositionListener.GetPanel(owner), ScrollPositionListener.GetPanel(owner).getVerticalScrollBar().getValue());
        }
    }

    sealed class RefreshAction : javax.swing.AbstractAction {
        private DocumentView panel;

        internal RefreshAction(DocumentView panel) : base() {
            this.panel = panel;
        }

        /// <summary>
        /// Runs CopyToClipboard on the panel.
        /// </summary>
        public override void actionPerformed(java.awt.@event.ActionEvent e) {
            panel.CopyToClipboard();
        }
    }

    sealed class ZoomOutAction : javax.swing.AbstractAction {
        private DocumentView panel;

        internal ZoomOutAction(DocumentView panel) : base() {
            this.panel = panel;
        }

        public override void actionPerformed(java.awt.@event.ActionEvent e) {
            try {
                // A ViewerException from the zoom step is only logged, tagged with the keystroke
                // that caused it.
                panel.StepZoom(false);
            } catch (ViewerException ex) {
                ViewerUtils.Debug(new java.lang.StringBuffer().append(java.lang.Throwable.instancehelper_toString(ex)).append(" - zoomOut Keystroke").toString());
            }
        }
    }

    sealed class ZoomInAction : javax.swing.AbstractAction {
        private DocumentView panel;

        internal ZoomInAction(DocumentView panel) : base() {
            this.panel = panel;
        }

        public override void actionPerformed(java.awt.@event.ActionEvent e) {
            try {
                panel.StepZoom(true);
            } catch (ViewerException ex) {
                ViewerUtils.Debug(new java.lang.StringBuffer().append(java.lang.Throwable.instancehelper_toString(ex)).append(" - zoomIn Keystroke").toString());
            }
        }
    }

    sealed class FirstPageAction : javax.swing.AbstractAction {
        private DocumentView panel;

        internal FirstPageAction(DocumentView panel) : base() {
            this.panel = panel;
        }

        public override void actionPerformed(java.awt.@event.ActionEvent e) {
            panel.GoToPage(1);
        }
    }

    sealed class LastPageAction : javax.swing.AbstractAction {
        private DocumentView panel;

        internal LastPageAction(DocumentView panel) : base() {
            this.panel = panel;
        }

        public override void actionPerformed(java.awt.@event.ActionEvent e) {
            panel.GoToLastPage();
        }
    }

    sealed class SnapshotSelectionMouseListener : java.awt.@event.MouseAdapter {
        private DocumentView panel;

        /// <summary>
        /// Press position in the event's own coordinates; the panel's copy is shifted by the
        /// viewport panel's offset.
        /// </summary>
        private int pressedX;
        private int pressedY;
        internal SnapshotSelectionMouseListener(DocumentView panel) : base() {
            this.panel = panel;
            pressedX = 0;
            pressedY = 0;
        }

        public override void mousePressed(java.awt.@event.MouseEvent e) {
            ((javax.swing.JComponent)panel).requestFocusInWindow();
            if (e.isPopupTrigger())
                DocumentView.HandleMouseEvent(panel, e);
            else if (e.getButton() == 1) {
                // In mode 2 a left press first clears the page areas.
                if (panel.GetMode() == 2)
                    panel.ResetPageAreas();
                pressedX = e.getX();
                pressedY = e.getY();
                panel.SetPressedX(pressedX + ((javax.swing.JComponent)panel.GetViewportPanel()).getX());
                panel.SetPressedY(pressedY + ((javax.swing.JComponent)panel.GetViewportPanel()).getY());
                // Pan mode stays on until the left button is released.
                panel.SetPanMode(true);
            }
        }

        public override void mouseReleased(java.awt.@event.MouseEvent e) {
            if (e.isPopupTrigger())
                DocumentView.HandleMouseEvent(panel, e);
            else if (e.getButton() == 1) {
                java.awt.Rectangle bounds;
                java.awt.Rectangle visible;
                java.awt.image.BufferedImage image;
                // In mode 3 a release with a non-empty selection captures that screen area to the
                // clipboard. A selection that is empty in either dimension, and the selection in
                // any other mode, is replaced by an empty rectangle.
                if (panel.GetMode() == 3) {
                    try {
                        if (DocumentView.GetSelectionRect(panel).width != 0 && DocumentView.GetSelectionRect(panel).height != 0) {
                            // Dragging up or left leaves a negative size; this moves the origin so
                            // the rectangle runs from its top-left corner. Example: x 200, width
                            // -50 becomes x 150, width 50.
                            if (DocumentView.GetSelectionRect(panel).width < 0) {
                                DocumentView.GetSelectionRect(panel).x += DocumentView.GetSelectionRect(panel).width;
                                DocumentView.GetSelectionRect(panel).width = -DocumentView.GetSelectionRect(panel).width;
                            }
                            if (DocumentView.GetSelectionRect(panel).height < 0) {
                                DocumentView.GetSelectionRect(panel).y += DocumentView.GetSelectionRect(panel).height;
                                DocumentView.GetSelectionRect(panel).height = -DocumentView.GetSelectionRect(panel).height;
                            }
                            bounds = DocumentView.GetSelectionRect(panel).getBounds();
                            // Converts to screen coordinates with a 3-pixel inset, then trims 2
                            // pixels from each size larger than 2, which keeps the selection
                            // outline out of the capture.
                            bounds.x += ((java.awt.Component)panel).getLocationOnScreen().x + 3;
                            bounds.y += ((java.awt.Component)panel).getLocationOnScreen().y + 3;
                            if (bounds.width > 2)
                                bounds.width -= 2;
                            if (bounds.height > 2)
                                bounds.height -= 2;
                            // The capture is clipped to the visible part of the panel in screen
                            // coordinates, minus any visible scroll bar, so it never includes
                            // pixels outside the view.
                            visible = ((javax.swing.JComponent)panel).getVisibleRect();
                            visible.translate(((java.awt.Component)panel).getLocationOnScreen().x + 1, ((java.awt.Component)panel).getLocationOnScreen().y + 1);
                            if (((java.awt.Component)panel.getHorizontalScrollBar()).isVisible())
                                visible.height -= ((javax.swing.JComponent)panel.getHorizontalScrollBar()).getHeight();
                            if (((java.awt.Component)panel.getVerticalScrollBar()).isVisible())
                                visible.width -= ((javax.swing.JComponent)panel.getVerticalScrollBar()).getWidth();
                            bounds = bounds.intersection(visible);
                            DocumentView.SetMouseDragging(panel, true);
                            // The dragging flag is set and a ViewHolderTask thread is started
                            // before the screen is read.
                            new java.lang.Thread(new ViewHolderTask(this)).start();
                            // Robot construction or capture can throw AWTException, which is shown
                            // to the user and skips the clipboard copy and status message.
                            image = new java.awt.Robot().createScreenCapture(bounds);
                            ImageTransferable.CopyImageToClipboard(image);
                            DocumentView.GetReportViewOf(panel).GetStatusBar().InfoMessage = com.solrivik.viewer.i18n.Localizer.GetString("snapshot.successful");
                            // A separate thread is started with ClearStatusTask after the success
                            // message is set.
                            new java.lang.Thread(new ClearStatusTask(this)).start();
                        } else
                            DocumentView.SetSelectionRect(panel, new java.awt.Rectangle());
                    } catch (java.awt.AWTException ex) {
                        panel.ShowError(ex);
                    }
                } else
                    DocumentView.SetSelectionRect(panel, new java.awt.Rectangle());
                // All paths of a left release reset both press positions, repaint the viewport,
                // restore the mode cursor and leave pan mode.
                pressedY = 0;
                pressedX = 0;
                panel.SetPressedX(0);
                panel.SetPressedY(0);
                ((java.awt.Component)panel.GetViewportPanel()).repaint();
                ((java.awt.Component)panel).setCursor(panel.GetCursorForMode());
                panel.SetPanMode(false);
            }
        }

        public override void mouseClicked(java.awt.@event.MouseEvent e) {
            panel.ResetPageAreas();
            ((java.awt.Component)panel).repaint();
        }

        public override void mouseEntered(java.awt.@event.MouseEvent e) {
            ((java.awt.Component)panel).setCursor(panel.GetCursorForMode());
        }

        internal static DocumentView GetPanel(SnapshotSelectionMouseListener listener) {
            return listener.panel;
        }
    }

    sealed class NextPageAction : javax.swing.AbstractAction {
        private DocumentView panel;

        internal NextPageAction(DocumentView panel) : base() {
            this.panel = panel;
        }

        public override void actionPerformed(java.awt.@event.ActionEvent e) {
            // Acts only when this view is the viewer's current report view, so the key does not
            // move a hidden view.
            if (panel.GetReportView().GetSwingReportViewer().CurrentReportView == panel.GetReportView()) {
                javax.swing.JScrollBar scrollBar = panel.getVerticalScrollBar();
                // In single-page view, if the bar is at its end (value plus extent equals maximum)
                // and this is not the last page, it turns to the next page and scrolls to the top;
                // otherwise it scrolls down one block.
                if (!panel.IsContinuousView() && DocumentView.GetCurrentPageOf(panel) != DocumentView.GetPageCount(panel) && scrollBar.getModel().getValue() + scrollBar.getModel().getExtent() == scrollBar.getModel().getMaximum()) {
                    panel.NextPage();
                    scrollBar.getModel().setValue(0);
                } else
                    scrollBar.getModel().setValue(scrollBar.getModel().getValue() + scrollBar.getBlockIncrement(1));
            }
        }
    }

    sealed class PreviousPageAction : javax.swing.AbstractAction {
        private DocumentView panel;

        internal PreviousPageAction(DocumentView panel) : base() {
            this.panel = panel;
        }

        public override void actionPerformed(java.awt.@event.ActionEvent e) {
            if (panel.GetReportView().GetSwingReportViewer().CurrentReportView == panel.GetReportView()) {
                javax.swing.JScrollBar scrollBar = panel.getVerticalScrollBar();
                // The mirror of NextPageAction: at the top of any page but the first it turns to
                // the previous page and shows that page's bottom, maximum minus extent; otherwise
                // it scrolls up one block.
                if (!panel.IsContinuousView() && DocumentView.GetCurrentPageOf(panel) != 1 && scrollBar.getModel().getValue() == 0) {
                    panel.PrevPage();
                    scrollBar.getModel().setValue(scrollBar.getModel().getMaximum() - scrollBar.getModel().getExtent());
                } else
                    scrollBar.getModel().setValue(scrollBar.getModel().getValue() - scrollBar.getBlockIncrement(-1));
            }
        }
    }

    sealed class ScrollDownAction : javax.swing.AbstractAction {
        private DocumentView panel;

        internal ScrollDownAction(DocumentView panel) : base() {
            this.panel = panel;
        }

        public override void actionPerformed(java.awt.@event.ActionEvent e) {
            if (panel.GetReportView().GetSwingReportViewer().CurrentReportView == panel.GetReportView()) {
                javax.swing.JScrollBar scrollBar = panel.getVerticalScrollBar();
                // Scrolls down by the bar's unit increment, with no page turning.
                scrollBar.getModel().setValue(scrollBar.getModel().getValue() + scrollBar.getUnitIncrement());
            }
        }
    }
}
