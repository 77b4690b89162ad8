/*
 * Tracks the pointer over a PageLayer to drive the tooltip, the status message, the cursor and the
 * queued link that a click will follow. mouseMoved makes three passes. First, the canvas items,
 * hit-tested at coordinates divided by the zoom factor, set the active link and the tooltip.
 * Second, the scaled items, hit-tested without that division, set the queued link, the hand cursor
 * and the message. Third, the cached bounds set the load-completed flag and may override the
 * cursor. mouseDragged only shifts each event by the layer and parent offsets and forwards it to
 * the report controller's drag handler.
 */
using IKVM.Runtime;

namespace com.solrivik.viewer
{
    internal sealed class ViewerMouseMotionHandler : java.awt.@event.MouseMotionAdapter
    {
        private readonly PageLayer pageLayer;

        internal ViewerMouseMotionHandler(PageLayer pageLayer)
        {
            this.pageLayer = pageLayer;
        }

        public override void mouseMoved(java.awt.@event.MouseEvent e)
        {
            java.util.ArrayList itemsLock = PageLayer.GetPageCanvas(pageLayer).GetItems();

            // The list's monitor is held for the whole scan, so code that synchronizes on the same
            // list cannot change it meanwhile. An empty list leaves the active link and the
            // tooltip untouched.
            lock (itemsLock)
            {
                java.util.ArrayList items = PageLayer.GetPageCanvas(pageLayer).GetItems();
                if (items.size() > 0)
                {
                    bool found = false;
                    // Scanning from the last item down means a later item wins where items
                    // overlap.
                    int index = items.size() - 1;
                    while (true)
                    {
                        if (index < 0)
                        {
                            break;
                        }
                        DrawItem item = (DrawItem)items.@get(index);
                        // The mouse position is multiplied by 15 and divided by the zoom factor
                        // before truncation; at x = 40 and zoom 1.5 the test uses 400.
                        if (item.Contains(ByteCodeHelper.f2i(e.getX() * 15f / pageLayer.GetReportController().GetZoomFactor()), ByteCodeHelper.f2i(e.getY() * 15f / pageLayer.GetReportController().GetZoomFactor())))
                        {
                            if (PageLayer.GetActiveLink(pageLayer) != item)
                            {
                                PageLayer.SetActiveLink(pageLayer, item);
                            }
                            // The tooltip anchor is set only once, 15 pixels right of and below
                            // the pointer, and is kept while the tooltip stays shown.
                            if (!PageLayer.IsToolTipShown(pageLayer))
                            {
                                PageLayer.SetToolTipPoint(pageLayer, e.getPoint());
                                PageLayer.GetToolTipPoint(pageLayer).translate(15, 15);
                            }
                            found = true;
                            break;
                        }
                        index += -1;
                    }
                    if (!found)
                    {
                        pageLayer.setToolTipText((string)null);
                        PageLayer.SetToolTipPoint(pageLayer, (java.awt.Point)null);
                        PageLayer.SetToolTipShown(pageLayer, false);
                        PageLayer.SetActiveLink(pageLayer, (DrawItem)null);
                    }
                    else
                    {
                        pageLayer.setToolTipText(PageLayer.GetActiveLink(pageLayer).text);
                    }
                }
            }

            bool overLink = false;
            java.util.ArrayList scaledItemsLock = PageLayer.GetPageCanvas(pageLayer).GetScaledItems();

            lock (scaledItemsLock)
            {
                java.util.ArrayList scaledItems = PageLayer.GetPageCanvas(pageLayer).GetScaledItems();
                if (scaledItems.size() > 0)
                {
                    // The queued link is cleared before the scan only when the scaled list has
                    // items; with an empty list the previous queued link remains.
                    PageLayer.SetQueuedLink(pageLayer, (DrawItem)null);
                    int index = scaledItems.size() - 1;
                    while (true)
                    {
                        if (index < 0)
                        {
                            break;
                        }
                        DrawItem item = (DrawItem)scaledItems.@get(index);
                        // Scaled items are tested at the position times 15 with no zoom division,
                        // so x = 40 tests 600.
                        if (item.Contains(ByteCodeHelper.f2i(e.getX() * 15f), ByteCodeHelper.f2i(e.getY() * 15f)))
                        {
                            PageLayer.SetQueuedLink(pageLayer, item);
                            overLink = true;
                            PageLayer.GetController(pageLayer).setCursor(PageLayer.HandCursor);
                            if (item.url != null)
                            {
                                pageLayer.GetReportController().ShowMessage(item.url.toString());
                            }
                            // When subreportTarget is set, the item's text replaces the URL just passed to ShowMessage.
                            if (item.subreportTarget == null)
                            {
                                break;
                            }
                            pageLayer.GetReportController().ShowMessage(item.text);
                            break;
                        }
                        index += -1;
                    }
                    // If no scaled item was hit, the cursor goes back to GetPageCursor() and the status text is cleared.
                    if (PageLayer.GetQueuedLink(pageLayer) == null)
                    {
                        PageLayer.GetController(pageLayer).setCursor(PageLayer.GetController(pageLayer).GetPageCursor());
                        pageLayer.GetReportController().ShowMessage((string)null);
                    }
                }
            }

            bool inBounds = PageLayer.GetCachedBounds(pageLayer).contains(e.getX(), e.getY());
            // Inside the cached bounds with no active link, the flag is set and cursor 12 replaces
            // whatever the scaled pass chose, including the hand cursor. In every other case, the
            // page cursor returns and the flag clears only when no scaled item was hit, so a hand
            // cursor set above survives.
            if (inBounds && PageLayer.GetActiveLink(pageLayer) == null)
            {
                PageLayer.SetLoadCompleted(pageLayer, true);
                PageLayer.GetController(pageLayer).setCursor(java.awt.Cursor.getPredefinedCursor(12));
            }
            else if (!overLink)
            {
                PageLayer.GetController(pageLayer).setCursor(PageLayer.GetController(pageLayer).GetPageCursor());
                PageLayer.SetLoadCompleted(pageLayer, false);
            }
        }

        public override void mouseDragged(java.awt.@event.MouseEvent e)
        {
            java.awt.Point location = pageLayer.getLocation();
            // Only the layer's and its parent's locations are added, not the page panel's; a layer
            // at (10,20) in a parent at (5,5) turns an event at (3,4) into (18,29).
            java.awt.Point offset = new java.awt.Point(location.x + pageLayer.getParent().getLocation().x, location.y + pageLayer.getParent().getLocation().y);
            // The copy keeps the source, id, time, modifiers, click count and popup flag; only the
            // coordinates differ.
            java.awt.@event.MouseEvent translated = new java.awt.@event.MouseEvent((java.awt.Component)e.getSource(), e.getID(), e.getWhen(), e.getModifiers(), e.getX() + offset.x, e.getY() + offset.y, e.getClickCount(), e.isPopupTrigger());
            pageLayer.GetReportController().GetDragHandler().mouseDragged(translated);
        }
    }
}
