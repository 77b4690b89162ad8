/*
 * Handles presses, releases and crossings over a PageLayer. A short left click follows the queued
 * link or opens a subreport, and popup triggers are handed to the controller's mouse listener.
 * mousePressed records the press point and turns on pan mode in the report controller.
 * mouseReleased compares the release against that point and then clears the stored press
 * coordinates. The press point lives only in this handler, so each release is judged against the
 * most recent left press.
 */
using IKVM.Runtime;

namespace com.solrivik.viewer
{
    internal sealed class ViewerMouseHandler : java.awt.@event.MouseAdapter
    {
        private java.awt.geom.Point2D.Double pressPoint;

        private readonly PageLayer pageLayer;

        internal ViewerMouseHandler(PageLayer pageLayer)
        {
            this.pageLayer = pageLayer;
            pressPoint = null;
        }

        public override void mouseExited(java.awt.@event.MouseEvent e)
        {
            // Leaving the layer drops any link queued by the motion handler and restores the
            // default cursor, so a later release has no queued link to follow.
            if (PageLayer.GetQueuedLink(pageLayer) != null)
            {
                PageLayer.SetQueuedLink(pageLayer, (DrawItem)null);
                PageLayer.GetController(pageLayer).setCursor(java.awt.Cursor.getDefaultCursor());
            }
            base.mouseExited(e);
        }

        public override void mousePressed(java.awt.@event.MouseEvent e)
        {
            if (e.isPopupTrigger())
            {
                PageLayer.GetController(pageLayer).GetMouseListener().mousePressed(e);

                return;
            }

            if (e.getButton() == 1)
            {
                pageLayer.requestFocusInWindow();

                // Mode 2 is the only mode in which a left press clears the current text selection.
                if (pageLayer.GetReportController().GetMode() == 2)
                {
                    pageLayer.GetReportController().ClearTextSelection();
                }

                pageLayer.invalidate();

                var pt = pageLayer.getLocation();
                var pt2 = pageLayer.getParent().getLocation();
                var pt3 = pageLayer.GetReportController().GetPagePanel().getLocation();
                // The press point is this layer's offset plus its parent's and GetPagePanel()'s locations.
                // mouseReleased builds the release point the same way so the two can be compared.
                var x = pt.x + e.getX() + pt2.x + pt3.x;
                var y = pt.y + e.getY() + pt2.y + pt3.y;
                pressPoint = new java.awt.geom.Point2D.Double(x, y);

                // The stored press coordinates are truncated to int, and mouseReleased resets them
                // to 0.
                pageLayer.GetReportController().SetPressedX(ByteCodeHelper.d2i(pressPoint.x));
                pageLayer.GetReportController().SetPressedY(ByteCodeHelper.d2i(pressPoint.y));
                pageLayer.GetReportController().SetPanMode(true);
            }
        }

        public override void mouseReleased(java.awt.@event.MouseEvent e)
        {
            if (e.isPopupTrigger())
            {
                PageLayer.GetController(pageLayer).GetMouseListener().mouseReleased(e);

                return;
            }

            if (e.getButton() == 1)
            {
                // The click test runs only when a link is queued or the layer is flagged as
                // loaded.
                if (PageLayer.GetQueuedLink(pageLayer) != null || PageLayer.IsLoaded(pageLayer))
                {
                    int x = e.getX() + pageLayer.getLocation().x;
                    int y = e.getY() + pageLayer.getLocation().y;

                    var parentLoc = pageLayer.getParent().getLocation();
                    x += parentLoc.x;
                    y += parentLoc.y;
                    x += pageLayer.GetReportController().GetPagePanel().getX();
                    y += pageLayer.GetReportController().GetPagePanel().getY();

                    var releasePoint = new java.awt.Point(x, y);

                    // A release within 6 pixels of the press counts as a click. A press at
                    // (100,200) and a release at (103,204) are 5 apart, so that is a click, while
                    // (106,200) is 6 apart and is not. A link and a subreport can both fire on the
                    // same click.
                    if (releasePoint.distance(pressPoint) < 6.0)
                    {
                        if (PageLayer.GetQueuedLink(pageLayer) != null)
                        {
                            PageLayer.InvokeNavigateLink(pageLayer, PageLayer.GetQueuedLink(pageLayer));
                        }

                        if (PageLayer.IsLoaded(pageLayer))
                        {
                            pageLayer.GetReportController().GetSwingReportView().GetSwingReportViewer().OpenSubreport(pageLayer.GetReportController().GetSelectedGroup(), PageLayer.GetRenderData(pageLayer));
                        }
                    }
                }

                // Runs on every left release, click or not, so the controller's pressed
                // coordinates are always cleared and its own listener sees the release.
                pageLayer.GetReportController().SetPressedX(0);
                pageLayer.GetReportController().SetPressedY(0);
                pageLayer.GetReportController().GetMouseListener().mouseReleased(e);
            }
        }

        public override void mouseEntered(java.awt.@event.MouseEvent e)
        {
            PageLayer.GetController(pageLayer).setCursor(PageLayer.GetController(pageLayer).GetPageCursor());
        }
    }
}
