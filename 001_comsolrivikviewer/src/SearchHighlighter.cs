/*
 * Highlights a set of search hits on the first hit's page and scrolls the view to centre the first
 * matching hit. run holds a static lock so passes never overlap, turns page tracking off for the
 * pass and back on in the finally block, and stops early when the search tab is missing or the
 * hits are no longer the selected results. It clears every cached page's clip area and listeners,
 * rebuilds them for matching text runs and repaints.
 */
using IKVM.Runtime;
using com.solrivik.viewer.i18n;
using java.awt.geom;
using java.awt;
using java.util;
using javax.swing;
using Math = java.lang.Math;
namespace com.solrivik.viewer
{
    public class SearchHighlighter : java.lang.Object, java.lang.Runnable
    {
        private readonly SearchHit[] hits;
        private static readonly object syncLock = new java.lang.Object();
        private readonly DocumentView view;
        /// <summary>
        /// Sentinel equal to Integer.MAX_VALUE, marking that no scroll target has been found yet.
        /// </summary>
        private const int NotSet = 2147483647;

        internal SearchHighlighter(DocumentView view, SearchHit[] hits)
            : base()
        {
            this.view = view;
            this.hits = hits;
        }

        public virtual void run()
        {
            try
            {
                lock (syncLock)
                {
                    view.SetPageTracking(false);
                    float zoom = view.GetZoomFactor();
                    JScrollBar verticalBar = view.getVerticalScrollBar();
                    JScrollBar horizontalBar = view.getHorizontalScrollBar();
                    // -1 means the navigation view has no search tab, so there is nothing to check
                    // the hits against.
                    int tabIndex = view.GetSwingReportView().GetNavigationView().GetNavigationTabIndex(SearchView.TAB_SEARCH);
                    if (tabIndex == -1)
                    {
                        return;
                    }

                    SwingSearchView searchView = (SwingSearchView)view.GetSwingReportView().GetSwingNavigationView().GetNavigationTab(tabIndex);
                    // The selected results are compared by reference; if they are no longer this
                    // array, this pass is stale and stops without touching any page.
                    if (searchView != null && hits != searchView.GetSelectedResults())
                    {
                        return;
                    }

                    view.SetHighlighting(true);
                    ArrayList layers = view.GetCachedPages();
                    // Old highlights are removed from every cached page, not just the target page,
                    // so hits from an earlier search disappear.
                    for (int i = 0; i < layers.size(); i++)
                    {
                        PageLayer layer = (PageLayer)layers.get(i);
                        layer.SetClipArea(new Area());
                        layer.GetListeners().clear();
                    }

                    if (hits != null)
                    {
                        // All hits are taken to lie on the first hit's page; runs on any other
                        // page are skipped below.
                        int page = hits[0].PageNumber;
                        PageLayer pageLayer = view.GetPageInListOrCreate(page, layers);
                        if (pageLayer != null && hits != null)
                        {
                            view.ShowPage(page, false);
                            try
                            {
                                // Waits so the renderer and its commands can be read below; an
                                // interrupt is only logged and the pass goes on.
                                pageLayer.WaitForRender();
                            }
                            catch (java.lang.InterruptedException)
                            {
                                ViewerUtils.Debug(Localizer.GetString("error.interrupted_text_selection"));
                            }

                            int scrollY = NotSet;
                            int scrollX = NotSet;
                            // Without a renderer there are no text runs to match, so highlighting
                            // is switched off and the pages repainted before returning.
                            if (pageLayer.GetRenderer() == null)
                            {
                                view.SetHighlighting(false);
                                view.RepaintPages();
                                return;
                            }

                            Iterator runs = pageLayer.GetRenderer().Commands.iterator();
                            while (runs.hasNext())
                            {
                                TextRun run = (TextRun)runs.next();
                                if (run.page != page)
                                {
                                    continue;
                                }

                                for (int i = 0; i < hits.Length; i++)
                                {
                                    // A hit belongs to a run only when its x and y equal the run's
                                    // position exactly.
                                    if (hits[i].x != run.x || hits[i].y != run.y)
                                    {
                                        continue;
                                    }

                                    Area area = new Area(run.GetLogicalHighlightShape(hits[i].startIndex, hits[i].endIndex));
                                    // Substring takes a length, so endIndex must not be less than
                                    // startIndex and must lie within run.text.
                                    TextRun highlighted = new TextRun(run.GetLayout(), (AffineTransform)run.GetTransform().clone(), run.x, run.y, run.page, run.text.Substring(hits[i].startIndex, hits[i].endIndex - hits[i].startIndex), run.angle, run.GetDirection());
                                    AffineTransform transform = AffineTransform.getTranslateInstance(run.x * zoom, run.y * zoom);
                                    // A shape point p maps to p times zoom times 15 plus the run's
                                    // zoomed position; the scroll math below divides area bounds
                                    // by 15 again.
                                    transform.scale(zoom * 15f, zoom * 15f);
                                    area.transform(transform);
                                    // angle holds the run's rotation in degrees; zero means unrotated
                                    // text, which needs no rotation.
                                    if (run.angle != 0)
                                    {
                                        Rectangle bounds = new Rectangle();
                                        // Java's float-to-int cast truncates, so a width of 0.6
                                        // becomes 0 and is raised to 1; the same floor keeps the
                                        // height from collapsing.
                                        bounds.width = ByteCodeHelper.f2i(run.GetAdvance() * zoom);
                                        if (bounds.width == 0)
                                        {
                                            bounds.width = 1;
                                        }
                                        bounds.height = ByteCodeHelper.f2i(run.GetAscent() * zoom);
                                        if (bounds.height == 0)
                                        {
                                            bounds.height = 1;
                                        }
                                        bounds.x = ByteCodeHelper.f2i(run.x * zoom);
                                        bounds.y = ByteCodeHelper.f2i(run.y * zoom - bounds.height + run.GetDescent());
                                        float centerX = bounds.x;
                                        // The pivot sits on the baseline at the run's left edge,
                                        // or at its horizontal middle when the run is turned 180
                                        // degrees.
                                        if (run.angle == 180)
                                        {
                                            centerX = (float)(centerX + bounds.width / 2d);
                                        }
                                        float centerY = bounds.y + bounds.height - run.GetDescent();
                                        // Degrees become radians with the sign flipped, so a run
                                        // at 90 is rotated by minus half pi about the pivot.
                                        AffineTransform rotation = AffineTransform.getRotateInstance(-(float)run.angle / 180f * Math.PI, centerX, centerY);
                                        area.transform(rotation);
                                    }

                                    if (scrollY == NotSet)
                                    {
                                        // Only the first matching hit sets the target, centring it
                                        // vertically: a hit top of 3000, height 150 and visible
                                        // height 400 give 200 - 200 + 5 = 5.
                                        int offset = area.getBounds().y / 15 - view.GetPagePanel().getVisibleRect().height / 2 + area.getBounds().height / 15 / 2;
                                        if (view.IsContinuousView())
                                        {
                                            // In continuous view the offset is relative to the
                                            // page, so the page row's Y is added; both branches
                                            // are capped at the scrollbar maximum.
                                            scrollY = Math.min(view.GetRowY(page) + offset, verticalBar.getMaximum());
                                        }
                                        else
                                        {
                                            scrollY = Math.min(offset, verticalBar.getMaximum());
                                        }
                                        int left = area.getBounds().x / 15;
                                        int columns = view.GetPagesPerRow();
                                        // -1 pages per row means column 0; otherwise page 5 with 3
                                        // per row lies in column (5 - 1) % 3 = 1, one page cell to
                                        // the right.
                                        int column = columns == -1 ? 0 : (page - 1) % columns;
                                        scrollX = left + column * view.GetPageCellSize().width - view.GetPagePanel().getVisibleRect().width / 2 + area.getBounds().width / 15 / 2;
                                    }

                                    // The substring run goes into the listener list and the shape
                                    // into the clip area, both emptied earlier in this pass.
                                    pageLayer.GetListeners().add(highlighted);
                                    pageLayer.GetClipArea().add(area);
                                }
                            }

                            if (scrollY != NotSet)
                            {
                                Rectangle visible = view.GetPagePanel().getVisibleRect();
                                // The visible rectangle is moved by the same delta as the scroll,
                                // so ScrollToRect asks for the area the view is scrolling to.
                                visible.translate(scrollX - horizontalBar.getValue(), scrollY - verticalBar.getValue());
                                view.ScrollTo(view.GetScrollPoint(scrollX, scrollY), false);
                                view.ScrollToRect(visible);
                            }
                        }

                        view.SetFitting(false);
                    }

                    view.SetHighlighting(false);
                    view.RepaintPages();
                }
            }
            finally
            {
                // Runs on every exit, including the early returns, so page tracking is never left
                // switched off.
                view.SetPageTracking(true);
            }
        }
    }
}
