/*
 * A Swing panel that displays one report page, keeping the page's raw bytes and drawing them
 * through a renderer into an off-screen buffer that covers the visible part of the viewport plus a
 * margin. Rendering is queued as a RenderRunnable on the document view's task worker, and only the
 * most recently queued runnable does any work. That runnable promotes the buffer to the displayed
 * page image, keeps an unhighlighted copy, and wakes threads blocked in WaitForRender on the
 * shared lock. The renderer calls back through the IReportHost methods, such as CanDraw, to set
 * the page number, margins and cell size, and to start a reload when the page's timestamp is
 * newer. Highlighting shades everything outside a content rectangle that depends on the view's
 * padding and its page range, and static accessors expose the private fields to the nested
 * runnable.
 */
#pragma warning disable 1717
using com.solrivik.viewer;
using IKVM.Attributes;
using IKVM.Runtime;
using java.awt;
using java.awt.@event;
using java.awt.geom;
using java.awt.image;
using java.beans;
using java.lang;
using java.util;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using javax.swing;

namespace com.solrivik.viewer
{
	/// <summary>
	/// Pages sort by page number through compareTo, and any object that is not a PageLayer makes
	/// compareTo return -1.
	/// </summary>
	[Implements(new string[] { "com.solrivik.viewer.IReportHost", "java.lang.Comparable" })]
	[SourceFile("SourceFile")]
	[System.Serializable]
	public class PageLayer : JPanel, IReportHost, Comparable
	{
		// Created once in the static constructor and internal, so other viewer classes can reach
		// it.
		[Modifiers(IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final)]
		internal static Cursor HandCursor = null;

		// Report description given to the constructor; NavigateLink copies it for subreports, and
		// GetFont passes it on.
		[Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
		private RenderData renderData = null;

		[Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final)]
		private static Color ShadowColor = null;

		[Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final)]
		private static Color HighlightColor = null;

		[Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final)]
		private static Color BackgroundColor = null;

		[Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final)]
		private static Color PageColor = null;

		[Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final)]
		private static Color BorderColor = null;

		[Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final)]
		private static Color MarkerColor = null;

		// Starts as the constructor's page argument and is overwritten by CanDraw from the
		// renderer's page info; it decides ordering and which highlight case UpdateContentBounds
		// takes.
		private int pageNumber = 0;

		// Zoom the current image was rendered for; SetActive compares it with the view's zoom
		// before re-rendering.
		private float zoomFactor = (float)0.0;

		[Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
		private DocumentView documentView = null;

		// Raw page bytes; while null, RequestRender does nothing, and WaitForRender starts a load.
		private byte[] pageData = null;

		// Created by StartRendering; RequestRender does nothing while it is null.
		private ReportRenderer renderer = null;

		[Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
		private PaintCanvas canvas = null;

		// Off-screen image being rendered into; RenderRunnable promotes it to pageImage and then
		// sets it to null.
		private BufferedImage pageBuffer = null;

		// Region of the page, in this component's pixels, that pageBuffer covers; it becomes
		// viewBounds once a render finishes.
		private Rectangle bufferBounds = null;

		// Image that paintComponent draws, with the highlight already painted into it.
		private Image pageImage = null;

		[Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final)]
		private static Image NotFoundImage = null;

		// Region that pageImage covers; paintComponent asks for a new render when the grown clip
		// is not inside it.
		private Rectangle viewBounds = null;

		// Active and queued links are set and read only through the static accessors below.
		private DrawItem activeLink = null;

		private DrawItem queuedLink = null;

		private bool active = false;

		private Rectangle cachedBounds = null;

		private bool loadCompleted = false;

		// Whether the last PaintHighlight call drew a highlight; HasContentBoundsChanged compares
		// it with the current padding state.
		private bool highlightVisible = false;

		private Point toolTipPoint = null;

		private bool toolTipShown = false;

		private MouseMotionListener mouseMotionListener = null;

		// Area shaded over the page image, held in twips and scaled by 1/15 when painted.
		private Area clipArea = null;

		private MouseListener mouseListener = null;

		private Vector listeners = null;

		[Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final)]
		private static Dimension DefaultSize = null;

		// Monitor shared by WaitForRender, which waits on it, and RenderRunnable, which notifies
		// it.
		private object syncLock = null;

		// Most recently queued runnable; an older runnable that finds it no longer matches returns
		// without rendering.
		private RenderRunnable renderRunnable = null;

		// Copy of the last rendered page without the highlight; RefreshImage paints a fresh
		// highlight onto a copy of it.
		private Image sourceImage = null;

		// Margins in twips, 20 on each side until CanDraw overwrites them in place.
		private Insets pageMargins = null;

		// Page info from the last CanDraw call; GetPageInfo waits for a render while it is null.
		private RotationProvider pageInfo = null;

		// Size used to stretch the old image after a zoom change until the re-render arrives; null
		// means draw at natural size.
		private Rectangle scaledBounds = null;

		[Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final)]
		private static Rectangle EmptyBounds = null;

		// Unzoomed content rectangle to highlight, or the shared EmptyBounds when this page is
		// outside the highlighted range.
		private Rectangle contentBounds = null;

		[Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final)]
		private static Stroke HighlightStroke = null;

		// When true, RenderRunnable drops errors instead of showing them.
		private bool suppressErrors = false;

		// One-shot flag: the next newer timestamp seen by CanDraw skips the Reload call and clears
		// the flag.
		private bool skipReload = false;

		private const int ToolTipInitialDelay = 800;
		private const int ToolTipReshowDelay = 1000;
		private const int LinkTypeUrl = 1;
		private const int LinkTypeSubreport = 2;
		private const int PassFirst = 1;
		private const int PassSecond = 2;
		private const int WaitInterval = 100;
		// The code below writes these values as literals: 15 twips per pixel appears as the
		// divisor 15 and the scale 0.0666…, and -1 marks an unspecified start or end.
		private const float TwipsPerPixel = (float)15.0;
		private const int PrefetchMargin = 150;
		internal const double DefaultScale = 6.0;
		private const int HorizontalTwips = 15;
		private const int VerticalTwips = 15;
		private const int DefaultMargin = 20;
		private const int Unspecified = -1;
		private const float HighlightStrokeWidth = (float)2.0;

		// Empty body; because the class has an explicit static constructor, calling this runs that
		// constructor if it has not run yet.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void EnsureInitialized()
		{
		}

		// Stores the given Area itself, so later changes the caller makes to it show on the next
		// paint.
		internal virtual void SetClipArea(Area area)
		{
			clipArea = area;
		}

		// Blocks under syncLock until pageImage exists or the view is loading or cancelled. On
		// each pass, an empty worker queue starts a load if no data is present and activates the
		// page, which queues a render. A non-empty queue on a finished worker has its next task
		// run on this thread. Each pass then waits up to 100 ms or until RenderRunnable notifies.
		[LineNumberTable(new byte[]
		{
			163, 204, 109, 127, 12, 113, 109, 227,
			69, 104, 167, 105, 242, 69, 145, 147,
			111
		}), Throws(new string[] { "java.lang.InterruptedException" }), MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void WaitForRender()
		{
			object obj = syncLock;
			System.Threading.Monitor.Enter(obj);
			try
			{
				while (pageImage == null && !GetReportController().IsLoading() && !GetReportController().IsLoadCanceled())
				{
					TaskQueueWorker worker = GetReportController().GetRenderTask();
					// num is 1 when the worker has no pending tasks.
					int num = worker.GetPendingTasks().size() != 0 ? 0 : 1;
					if (num != 0)
					{
						if (pageData == null)
						{
							// Creates the renderer so that the RequestRender call inside SetActive
							// has one to use.
							StartRendering(false);
						}
						SetActive(true);
					}
					else
					{
						// A finished worker will not drain its queue, so the pending task is run
						// inline here to keep the loop moving.
						if (GetReportController().GetRenderTask().IsFinished())
						{
							RunNextTask(GetReportController().GetRenderTask());
						}
					}
					// The wait releases syncLock while sleeping, so RenderRunnable can take it and
					// notify.
					java.lang.Object.instancehelper_wait(syncLock, 100L);
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(obj);
			}
		}

		internal virtual ReportRenderer GetRenderer()
		{
			return renderer;
		}

		internal virtual Area GetClipArea()
		{
			return clipArea;
		}

		public virtual Vector GetListeners()
		{
			return listeners;
		}

		// The renderer's run() is called directly, so loading happens on the caller's thread and
		// not on a new thread.
		[LineNumberTable(new byte[]
		{
			159, 17, 131, 127, 0, 116, 107
		}), MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void StartRendering(bool fullLoad)
		{
			ViewerUtils.Debug(new StringBuffer().append("load ").append((object)this).toString());
			renderer = new ReportRenderer(canvas, (IReportHost)(object)this, fullLoad, false);
			renderer.run();
		}

		// The static accessors below give the nested RenderRunnable and other package classes
		// access to private fields; each setter returns the value it stored.
		[LineNumberTable(46)]
		internal static PaintCanvas GetPageCanvas(PageLayer layer)
		{
			return layer.canvas;
		}

		[LineNumberTable(46)]
		internal static DrawItem SetActiveLink(PageLayer layer, DrawItem link)
		{
			layer.activeLink = link;
			return link;
		}

		[LineNumberTable(46)]
		internal static Point SetToolTipPoint(PageLayer layer, Point point)
		{
			layer.toolTipPoint = point;
			return point;
		}

		[LineNumberTable(46)]
		internal static bool SetToolTipShown(PageLayer layer, bool shown)
		{
			layer.toolTipShown = shown;
			return shown;
		}

		[LineNumberTable(46)]
		internal static DrawItem GetActiveLink(PageLayer layer)
		{
			return layer.activeLink;
		}

		[LineNumberTable(46)]
		internal static DrawItem SetQueuedLink(PageLayer layer, DrawItem link)
		{
			layer.queuedLink = link;
			return link;
		}

		[LineNumberTable(46)]
		internal static bool SetLoadCompleted(PageLayer layer, bool completed)
		{
			layer.loadCompleted = completed;
			return completed;
		}

		internal virtual DocumentView GetReportController()
		{
			return documentView;
		}

		[LineNumberTable(46)]
		internal static bool IsToolTipShown(PageLayer layer)
		{
			return layer.toolTipShown;
		}

		[LineNumberTable(46)]
		internal static Point GetToolTipPoint(PageLayer layer)
		{
			return layer.toolTipPoint;
		}

		[LineNumberTable(46)]
		internal static DocumentView GetController(PageLayer layer)
		{
			return layer.documentView;
		}

		[LineNumberTable(46)]
		internal static DrawItem GetQueuedLink(PageLayer layer)
		{
			return layer.queuedLink;
		}

		[LineNumberTable(46)]
		internal static Rectangle GetCachedBounds(PageLayer layer)
		{
			return layer.cachedBounds;
		}

		[LineNumberTable(46), MethodImpl(MethodImplOptions.NoInlining)]
		internal static void InvokeNavigateLink(PageLayer layer, DrawItem link)
		{
			layer.NavigateLink(link);
		}

		[LineNumberTable(46)]
		internal static bool IsLoaded(PageLayer layer)
		{
			return layer.loadCompleted;
		}

		[LineNumberTable(46)]
		internal static RenderData GetRenderData(PageLayer layer)
		{
			return layer.renderData;
		}

		// Takes the ratio before storing the new zoom. When an image exists and the view has a
		// cell size, the old image is stretched by that ratio until a forced re-render replaces
		// it. For example, a 600×800 image going from zoom 1 to 1.5 gives ratio 1.5 and
		// scaledBounds of 900×1200.
		[LineNumberTable(new byte[]
		{
			163, 16, 107, 109, 144, 103, 166, 104,
			104, 138, 108, 140, 103, 103, 255, 25,
			71, 136, 104, 167
		}), MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void SetZoomFactor(float factor)
		{
			float ratio = (float)((float)factor / zoomFactor);
			if (zoomFactor != (float)factor)
			{
				if (GetReportController().GetDefaultCellSize() != null)
				{
					Image image = pageImage;
					if (image != null)
					{
						int width;
						int height;
						// A second zoom before the re-render scales the already stretched size, so
						// 900 wide at a further ratio of 1.2 becomes 1080.
						if (scaledBounds == null)
						{
							width = image.getWidth(null);
							height = image.getHeight(null);
						}
						else
						{
							width = scaledBounds.width;
							height = scaledBounds.height;
						}
						float scaledWidth = (float)(width * ratio);
						float scaledHeight = (float)(height * ratio);
						scaledBounds = new Rectangle(viewBounds.x + 1, viewBounds.y + 1, (int)scaledWidth, (int)scaledHeight);
					}
				}
				zoomFactor = (float)factor;
				if (pageImage != null)
				{
					// Re-renders only when an image was already showing; otherwise SetActive will
					// render at the new zoom later.
					RequestRender(true);
				}
			}
		}

		[LineNumberTable(new byte[] { 161, 142, 108 }), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void ShowError(System.Exception t)
		{
			GetReportController().ShowError(t);
		}

		// Removes the first pending task, records it as the worker's currentTask and runs it on
		// the calling thread; an empty queue does nothing.
		[LineNumberTable(new byte[]
		{
			163, 236, 103, 105, 114, 139
		}), MethodImpl(MethodImplOptions.NoInlining)]
		private void RunNextTask(TaskQueueWorker worker)
		{
			List list = worker.GetPendingTasks();
			if (list.size() > 0)
			{
				worker.currentTask = (Runnable)list.remove(0);
				worker.currentTask.run();
			}
		}

		// Fills clipArea with translucent black at a scale of 1/15, turning twips into pixels,
		// then restores the saved transform so later painting is unaffected.
		[LineNumberTable(new byte[]
		{
			162, 58, 139, 167, 120, 103, 108, 135
		}), MethodImpl(MethodImplOptions.NoInlining)]
		private void PaintClipArea(Graphics2D graphics)
		{
			graphics.setColor(ShadowColor);
			AffineTransform transform = graphics.getTransform();
			AffineTransform scaleInstance = AffineTransform.getScaleInstance(0.06666666666666667, 0.06666666666666667);
			graphics.transform(scaleInstance);
			graphics.fill(GetClipArea());
			graphics.setTransform(transform);
		}

		// With scaledBounds set, the image is stretched to that width and height; otherwise it is
		// drawn at natural size, offset by one pixel from viewBounds to sit inside the border.
		[LineNumberTable(new byte[]
		{
			162, 38, 103, 131, 255, 28, 69, 110,
			142, 139
		}), MethodImpl(MethodImplOptions.NoInlining)]
		private void DrawPageImage(Graphics graphics, Image image)
		{
			Rectangle rectangle = scaledBounds;
			if (rectangle != null)
			{
				graphics.drawImage(image, rectangle.x + viewBounds.x, rectangle.y + viewBounds.y, rectangle.width, rectangle.height, this);
			}
			else
			{
				int x = viewBounds.x + 1;
				int y = viewBounds.y + 1;
				graphics.drawImage(image, x, y, this);
			}
		}

		// Builds the buffer the renderer draws into, covering the viewport's visible rectangle
		// translated into this panel's coordinates and padded by the prefetch margin.
		[LineNumberTable(new byte[]
		{
			161, 168, 135, 103, 99, 137, 200, 255,
			92, 72, 109, 112, 124, 112, 156, 104,
			104, 106, 104, 99, 131, 167, 255, 6,
			72, 226, 57, 97, 107, 101, 104, 139,
			176, 109, 141, 108, 141, 149, 109, 176,
			109
		}), MethodImpl(MethodImplOptions.NoInlining)]
		private void CreatePageBuffer()
		{
			Point location = getLocation();
			Container parent = getParent();
			Point point = ((parent == null) ? new Point(0, 0) : parent.getLocation());
			// Subtracting this panel's location and its parent's location turns the viewport's
			// visible rectangle into this panel's coordinates.
			Rectangle rectangle = new Rectangle(((JComponent)GetReportController().GetViewportPanel()).getVisibleRect().x - (location.x + point.x), ((JComponent)GetReportController().GetViewportPanel()).getVisibleRect().y - (location.y + point.y), ((JComponent)GetReportController().GetViewportPanel()).getVisibleRect().width, ((JComponent)GetReportController().GetViewportPanel()).getVisibleRect().height);
			if (GetReportController().GetScaledPageSize() != null)
			{
				// Grow and clip run twice, so a side that hits the page edge passes its margin on
				// to the other side. For example, visible (0,0,800,600) on a 1000×2000 page gives
				// (0,0,950,750) after the first round and (0,0,1000,900) after the second.
				rectangle.grow(150, 150);
				Rectangle rectangle2 = rectangle;
				rectangle = rectangle2.intersection(new Rectangle(GetReportController().GetScaledPageSize()));
				rectangle.grow(150, 150);
				Rectangle rectangle3 = rectangle;
				rectangle = rectangle3.intersection(new Rectangle(GetReportController().GetScaledPageSize()));
			}
			int width = rectangle.width;
			int height = rectangle.height;
			// A rectangle that is entirely off the page becomes 1×1, because BufferedImage rejects
			// zero or negative sizes.
			if (width <= 0 || height <= 0)
			{
				rectangle = new Rectangle(1, 1);
				width = 1;
				height = 1;
			}
			bufferBounds = rectangle;
			try
			{
				// Type 1 is BufferedImage.TYPE_INT_RGB, which has no alpha channel.
				pageBuffer = new BufferedImage(width, height, 1);
			}
			catch (System.Exception ex)
			{
				// Only OutOfMemoryError is handled: unused pages are released, a GC is requested
				// and the allocation is tried once more, and a second failure propagates.
				if (ByteCodeHelper.MapException<OutOfMemoryError>(ex, ByteCodeHelper.MapFlags.Unused) == null)
				{
					throw;
				}
				GetReportController().ReleaseUnusedPages();
				java.lang.System.gc();
				// Here pageBuffer still holds the previous buffer, because the failed allocation
				// was never assigned.
				if (pageBuffer != null)
				{
					pageBuffer.flush();
				}
				pageBuffer = new BufferedImage(width, height, 1);
			}
			Graphics2D create = pageBuffer.createGraphics();
			create.setClip(0, 0, width, height);
			create.setColor(Color.WHITE);
			create.fillRect(0, 0, width, height);
			// The translation lets the renderer draw in page coordinates while the buffer's origin
			// matches rectangle.x and rectangle.y.
			create.translate(-rectangle.x, -rectangle.y);
			// The canvas's previous Graphics is disposed before the new one replaces it.
			if (canvas.GetGraphics() != null)
			{
				canvas.GetGraphics().dispose();
			}
			canvas.SetGraphics(create);
		}

		// Frees both images, empties viewBounds so the next paint asks for a render, and detaches
		// the mouse listeners; SetActive(false) calls this.
		[LineNumberTable(new byte[]
		{
			162, 85, 135, 103, 135, 103, 103, 135,
			107, 102
		}), MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void ResetImages()
		{
			Image image = pageImage;
			FlushImage(image);
			pageImage = null;
			image = sourceImage;
			FlushImage(image);
			sourceImage = null;
			viewBounds = new Rectangle();
			RemoveListeners();
		}

		// Computes the content rectangle in unzoomed pixels relative to the image origin; -1 for a
		// start or end means use the top or bottom margin in its place. For example, a top margin
		// of 300 twips gives 20, and viewBounds.y of 100 at zoom 2 moves it to 20 - 50 = -30.
		[LineNumberTable(new byte[]
		{
			163, 54, 103, 103, 103, 103, 136, 120,
			127, 12, 122, 122, 215, 126, 221, 109,
			105, 127, 1, 141, 115
		}), MethodImpl(MethodImplOptions.NoInlining)]
		private void ComputeContentBounds(float startY, float endY)
		{
			Insets insets = GetPageMargins();
			int top = insets.top;
			int bottom = insets.bottom;
			int right = insets.right;
			int left = insets.left;
			float num = ((startY != -1f) ? startY : ((float)(top / 15f)));
			float num2 = (((float)endY != -1f) ? endY : ((float)GetReportController().GetDefaultCellSize().height - (float)(bottom / 15f)));
			num -= (float)(viewBounds.y / this.zoomFactor);
			num2 -= (float)(viewBounds.y / this.zoomFactor);
			float num3 = -((float)(viewBounds.x / this.zoomFactor));
			// Each side margin is at least 1/zoom, so after PaintHighlight scales by zoom the edge
			// sits at least one screen pixel in.
			float num4 = java.lang.Math.max((float)(left / 15f), 1f / this.zoomFactor);
			float num5 = java.lang.Math.max((float)(right / 15f), 1f / this.zoomFactor);
			int num6 = (int)(num4 + num3);
			int num7 = (int)num;
			// Width is the cell width minus both side margins, and height is the span between end
			// and start.
			int num8 = (int)((float)((float)GetReportController().GetDefaultCellSize().width - num5) - num4);
			int num9 = (int)(num2 - num);
			contentBounds = new Rectangle(num6, num7, num8, num9);
		}

		// Padding of -2 on either axis switches the highlight off, and the result is recorded in
		// highlightVisible. When on, everything outside the zoomed content rectangle is filled
		// with translucent gray and the rectangle is outlined with a 2-pixel red stroke.
		[LineNumberTable(new byte[]
		{
			163, 155, 159, 15, 171, 107, 159, 32,
			145, 153, 103, 103, 139, 107, 135, 109,
			225, 82
		}), MethodImpl(MethodImplOptions.NoInlining)]
		private void PaintHighlight(Graphics2D graphics)
		{
			this.highlightVisible = (GetReportController().GetHorizontalPadding() != -2f && GetReportController().GetVerticalPadding() != -2f) ? true : false;
			if (this.highlightVisible)
			{
				graphics.setColor(HighlightColor);
				Area area;
				if (GetReportController().GetScaledPageSize() != null)
				{
					area = new Area(new Rectangle(GetReportController().GetScaledPageSize()));
				}
				else
				{
					area = new Area(new Rectangle(getBounds()));
				}
				Area area2 = new Area(contentBounds);
				area2.transform(AffineTransform.getScaleInstance(this.zoomFactor, this.zoomFactor));
				area.subtract(area2);
				graphics.fill(area);
				graphics.setColor(MarkerColor);
				graphics.setStroke(HighlightStroke);
				graphics.draw(area2);
			}
		}

		// Draws the page outline one pixel short of the right and bottom edges, then two 1-pixel
		// strips along those edges as a darker edge. On a 100-pixel-wide panel, the outline ends
		// at x=98 and the strip starts at x=98.
		[LineNumberTable(new byte[] { 162, 26, 107, 127, 3, 127, 1, 127, 1 }), MethodImpl(MethodImplOptions.NoInlining)]
		private void PaintBorder(Graphics graphics)
		{
			graphics.setColor(BorderColor);
			graphics.drawRect(0, 0, getSize().width - 2, getSize().height - 2);
			graphics.drawRect(getSize().width - 2, 1, 1, getSize().height);
			graphics.drawRect(1, getSize().height - 2, getSize().width, 1);
		}

		[LineNumberTable(new byte[] { 162, 75, 99, 134 }), MethodImpl(MethodImplOptions.NoInlining)]
		private void FlushImage(Image image)
		{
			if (image != null)
			{
				image.flush();
			}
		}

		[LineNumberTable(new byte[] { 158, 59, 99, 108 }), MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void SetCanvasActive(bool flag)
		{
			canvas.SetFitText(flag);
		}

		// Recomputes contentBounds as a side effect. It returns true when the rectangle moved, or
		// when the highlight's on or off state no longer matches what was last painted.
		[LineNumberTable(new byte[]
		{
			163, 111, 103, 134, 130, 159, 5, 137,
			141
		}), MethodImpl(MethodImplOptions.NoInlining)]
		private bool HasContentBoundsChanged()
		{
			Rectangle rectangle = contentBounds;
			UpdateContentBounds();
			int num;
			if ((double)GetReportController().GetHorizontalPadding() == -2.0 && (double)GetReportController().GetVerticalPadding() == -2.0)
			{
				// num is 1 when the state differs: padding is off but a highlight was drawn, or
				// padding is on but none was drawn.
				num = (highlightVisible ? 1 : 0);
			}
			else
			{
				num = ((!highlightVisible) ? 1 : 0);
			}
			return (rectangle.equals(contentBounds) && num == 0) ? false : true;
		}

		// The two page values from the view bound the highlighted range of pages. For example,
		// with 2 and 5, page 2 takes the horizontal padding as its start, page 5 takes the
		// vertical padding as its end, pages 3 and 4 use the margins, and pages 1 and 6 get
		// EmptyBounds.
		[LineNumberTable(new byte[]
		{
			163, 129, 108, 140, 108, 140, 114, 109,
			105, 110, 105, 110, 114, 146, 139
		}), MethodImpl(MethodImplOptions.NoInlining)]
		private void UpdateContentBounds()
		{
			float num = GetReportController().GetHorizontalPadding();
			float num2 = GetReportController().GetVerticalPadding();
			int num3 = GetReportController().GetPageTopMargin();
			int num4 = GetReportController().GetPageLeftMargin();
			if (pageNumber == num3 && pageNumber == num4)
			{
				ComputeContentBounds(num, num2);
			}
			else if (pageNumber == num3)
			{
				ComputeContentBounds(num, -1f);
			}
			else if (pageNumber == num4)
			{
				ComputeContentBounds(-1f, num2);
			}
			else if (pageNumber > num3 && pageNumber < num4)
			{
				ComputeContentBounds(-1f, -1f);
			}
			else
			{
				contentBounds = EmptyBounds;
			}
		}

		// AWT ignores removing a null or unregistered listener, so this can run whether or not the
		// listeners are attached.
		[LineNumberTable(new byte[] { 164, 2, 108, 108 }), MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void RemoveListeners()
		{
			removeMouseListener(mouseListener);
			removeMouseMotionListener(mouseMotionListener);
		}

		internal virtual Insets GetPageMargins()
		{
			return pageMargins;
		}

		// Link type 1 opens link.text as a URL through the viewer context, and Java exceptions
		// from that go to ShowError while others are rethrown. Any other type opens a subreport in
		// a new report view built from a copy of renderData. The copy drops the "subreport"
		// property and carries the target and title of the link.
		[LineNumberTable(new byte[]
		{
			162, 104, 201, 108, 103, 191, 10, 5,
			97, 103, 162, 173, 146, 114, 109, 114,
			184
		}), MethodImpl(MethodImplOptions.NoInlining)]
		private void NavigateLink(DrawItem link)
		{
			if (link.linkType == 1)
			{
				try
				{
					SwingReportView swingReportView = GetReportController().GetReportView();
					SwingReportViewer swingReportViewer = swingReportView.GetSwingReportViewer();
					swingReportViewer.ViewerContext.ShowUrl(link.text, null);
				}
				catch (System.Exception ex)
				{
					java.lang.Exception error = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
					if (error == null)
					{
						throw;
					}
					ShowError(error);
				}
			}
			else
			{
				RenderData copy = renderData.GetCopy();
				((Hashtable)copy.GetProperties()).remove("subreport");
				copy.SetReportProperty("subreport_ondemand", link.subreportTarget);
				copy.ReportTitle = link.subreportTitle;
				if (GetReportController().GetReportView().GetSwingReportViewer() != null)
				{
					GetReportController().GetReportView().GetSwingReportViewer().AddNewReportView(copy);
				}
			}
		}

		// Needs an active page, a renderer and data, and unless forced it also skips when an image
		// already exists. Storing a new runnable makes any older queued runnable a no-op. A
		// missing or finished worker is replaced, keeping the old worker's owner component when
		// there was one.
		[LineNumberTable(new byte[]
		{
			158, 199, 131, 127, 2, 107, 172, 127,
			0, 159, 12, 182
		}), MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void RequestRender(bool force)
		{
			if (active && renderer != null && pageData != null)
			{
				if (force || pageImage == null)
				{
					renderRunnable = new RenderRunnable(this);
					if (GetReportController().GetRenderTask() == null || GetReportController().GetRenderTask().IsFinished())
					{
						TaskQueueWorker oldWorker = GetReportController().GetRenderTask();
						GetReportController().SetPaintWorker(DocumentView.CreatePaintWorker((ReportView)GetReportController().GetReportView(), oldWorker != null ? oldWorker.ownerComponent : (JComponent)GetReportController().GetReportView()));
					}
					GetReportController().GetRenderTask().Enqueue(renderRunnable);
				}
			}
		}

		// Activating a page with no image first syncs zoom to the view, then forces a render;
		// deactivating discards the images and listeners.
		[LineNumberTable(new byte[]
		{
			158, 178, 67, 103, 99, 112, 147, 145,
			169, 134
		}), MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void SetActive(bool isActive)
		{
			active = isActive;
			if (isActive)
			{
				if (pageImage == null && canvas != null)
				{
					if (GetReportController().GetZoomFactor() != zoomFactor)
					{
						SetZoomFactor(GetReportController().GetZoomFactor());
					}
					RequestRender(true);
				}
				return;
			}
			ResetImages();
		}

		// Makes sure the view has a running paint worker before anything else, then sizes the
		// panel to the scaled page plus 3 pixels for the border strips, or to the default size
		// times zoom. Preferred, minimum and maximum are set to the same size so layout managers
		// keep that size.
		[LineNumberTable(new byte[]
		{
			161, 75, 232, 158, 181, 235, 74, 235,
			97, 235, 69, 199, 231, 76, 203, 231,
			69, 231, 69, 231, 77, 236, 160, 90,
			235, 70, 236, 160, 68, 235, 75, 235,
			71, 231, 74, 243, 76, 231, 72, 235,
			93, 167, 107, 114, 167, 107, 103, 108,
			113, 103, 135, 103, 103, 140, 104, 159,
			6, 103, 103, 103, 137, 159, 28, 103,
			103, 103, 135, 111, 143
		}), MethodImpl(MethodImplOptions.NoInlining)]
		internal PageLayer(DocumentView view, RenderData data, int page)
		{
			canvas = new PaintCanvas();
			bufferBounds = new Rectangle();
			viewBounds = new Rectangle();
			activeLink = null;
			queuedLink = null;
			cachedBounds = new Rectangle();
			loadCompleted = false;
			highlightVisible = false;
			toolTipPoint = null;
			mouseMotionListener = new ViewerMouseMotionHandler(this);
			clipArea = new Area();
			mouseListener = new ViewerMouseHandler(this);
			listeners = new Vector();
			syncLock = new java.lang.Object();
			sourceImage = null;
			// Default margins of 20 twips apply until CanDraw supplies real ones.
			pageMargins = new Insets(20, 20, 20, 20);
			scaledBounds = null;
			contentBounds = EmptyBounds;
			TaskQueueWorker worker = view.GetRenderTask();
			if (worker == null || worker.IsFinished())
			{
				worker = DocumentView.CreatePaintWorker((ReportView)view.GetReportView(), (JComponent)view.GetReportView());
				view.SetPaintWorker(worker);
			}
			setName("Vpnl_SwingPageView");
			documentView = view;
			zoomFactor = view.GetZoomFactor();
			canvas.SetZoomFactor(zoomFactor);
			renderData = data;
			pageNumber = page;
			setRequestFocusEnabled(true);
			setFocusable(true);
			SetCanvasActive(view.IsAutoRefreshing());
			if (view.GetScaledPageSize() != null)
			{
				Dimension dimension;
				dimension = new Dimension(view.GetScaledPageSize().width + 3, view.GetScaledPageSize().height + 3);
				setSize(dimension);
				setPreferredSize(dimension);
				setMinimumSize(dimension);
				setMaximumSize(dimension);
			}
			else
			{
				Dimension dimension;
				dimension = new Dimension((int)(DefaultSize.width * zoomFactor), (int)(DefaultSize.height * zoomFactor));
				setSize(dimension);
				setPreferredSize(dimension);
				setMinimumSize(dimension);
				setMaximumSize(dimension);
			}
			// These delays go to the shared ToolTipManager, so they apply to every component in
			// the application.
			ToolTipManager.sharedInstance().setInitialDelay(800);
			ToolTipManager.sharedInstance().setReshowDelay(1000);
		}

		// Marks the tooltip as shown whenever there is tooltip text, and returns the stored point,
		// where null lets Swing choose the location.
		[LineNumberTable(new byte[] { 161, 119, 104, 135 }), MethodImpl(MethodImplOptions.NoInlining)]
		public override Point getToolTipLocation(MouseEvent me)
		{
			if (getToolTipText() != null)
			{
				toolTipShown = true;
			}
			return toolTipPoint;
		}

		public virtual RenderData GetReportData()
		{
			return renderData;
		}

		public virtual int GetCurrentPageIndex()
		{
			return pageNumber;
		}

		// On every paint, listeners registered on the default Toolkit under "VIEWER_PAGE_VIEW"
		// receive the current zoom. The panel fills the background, then the white page inset by
		// one pixel. It asks for a forced render when the clip, grown by 150 and limited to the
		// page, reaches past viewBounds, which is how scrolling brings in more of the page. The
		// border is painted last so it sits on top.
		[LineNumberTable(new byte[]
		{
			161, 233, 112, 103, 63, 10, 198, 107,
			113, 107, 127, 3, 107, 103, 144, 109,
			152, 135, 232, 69, 110, 231, 70, 168,
			100, 137, 110, 127, 3, 191, 36, 103
		}), MethodImpl(MethodImplOptions.NoInlining)]
		protected override void paintComponent(Graphics g)
		{
			PropertyChangeListener[] propertyChangeListeners = Toolkit.getDefaultToolkit().getPropertyChangeListeners("VIEWER_PAGE_VIEW");
			for (int i = 0; i < propertyChangeListeners.Length; i++)
			{
				PropertyChangeListener propertyChangeListener = propertyChangeListeners[i];
				string text = "VIEWER_PAGE_VIEW";
				propertyChangeListener.propertyChange(new PropertyChangeEvent(this, text, null, new Float(GetReportController().GetZoomFactor())));
			}
			g.setColor(BackgroundColor);
			((Graphics2D)g).fill(g.getClip());
			g.setColor(PageColor);
			g.fillRect(1, 1, getSize().width - 2, getSize().height - 2);
			if (renderer != null)
			{
				Rectangle clipBounds = g.getClipBounds();
				clipBounds.grow(150, 150);
				Rectangle rectangle;
				if (GetReportController().GetScaledPageSize() != null)
				{
					rectangle = new Rectangle(GetReportController().GetScaledPageSize());
				}
				else
				{
					rectangle = getBounds();
				}
				clipBounds = clipBounds.intersection(rectangle);
				if (!viewBounds.contains(clipBounds))
				{
					RequestRender(true);
				}
			}
			Image image = pageImage;
			if (image != null)
			{
				DrawPageImage(g, image);
				PaintClipArea((Graphics2D)g);
			}
			else if (pageData == null && (GetReportController().IsLoading() || GetReportController().IsLoadCanceled()))
			{
				g.drawImage(NotFoundImage, getSize().width / 2 - NotFoundImage.getWidth(this) / 2, getSize().height / 2 - NotFoundImage.getHeight(this) / 2, this);
			}
			PaintBorder(g);
		}

		// For page 3 this returns "Page #3".
		[LineNumberTable(760), MethodImpl(MethodImplOptions.NoInlining)]
		public override string toString()
		{
			return new StringBuffer().append("Page #").append(pageNumber).toString();
		}

		// Any previous data is dropped first, so a null argument just clears it. New bytes are
		// parsed by Loader before being stored, so if ReadTokens throws, pageData stays null; a
		// successful load forces a render.
		[LineNumberTable(new byte[]
		{
			162, 143, 136, 135, 99, 102, 103, 166,
			135, 135
		}), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void LoadData(byte[] barr)
		{
			if (pageData != null)
			{
				pageData = null;
			}
			if (barr != null)
			{
				Loader loader = new Loader();
				loader.data = barr;
				loader.ReadTokens();
				pageData = barr;
				RequestRender(true);
			}
		}

		public virtual byte[] GetReportBytes()
		{
			return pageData;
		}

		[LineNumberTable(822), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool CanDrawCell(ViewerOptions options)
		{
			return GetReportController().ApplyRenderInfo(options);
		}

		// Renderer callback that adopts the page number and copies the margins into the shared
		// Insets in place. The size in pixels is (content + margins) / 15, so 9000 + 300 + 300
		// twips gives 640. It resizes the view's cells and builds a fresh buffer. A newer
		// timestamp reloads the view unless skipReload is set, then refreshes the group tree and
		// stores the timestamp. It always returns true.
		[LineNumberTable(new byte[]
		{
			162, 205, 103, 108, 103, 108, 108, 108,
			108, 127, 3, 127, 3, 104, 108, 102,
			115, 104, 141, 135, 108, 145
		}), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool CanDraw(RotationProvider info)
		{
			pageInfo = info;
			pageNumber = info.GetPageNumber();
			Insets insets = GetPageMargins();
			insets.right = info.GetRightMargin();
			insets.left = info.GetLeftMargin();
			insets.top = info.GetTopMargin();
			insets.bottom = info.GetBottomMargin();
			int num = (int)((info.GetContentWidth() + info.GetLeftMargin() + info.GetRightMargin()) / 15.0f);
			int num2 = (int)((info.GetContentHeight() + info.GetTopMargin() + info.GetBottomMargin()) / 15.0f);
			Dimension dimension = new Dimension(num, num2);
			GetReportController().ResizeCells(dimension);
			CreatePageBuffer();
			if (GetReportController().GetTimestamp() < info.GetTimestamp())
			{
				if (!skipReload)
				{
					GetReportController().Reload();
				}
				else
				{
					skipReload = false;
				}
				GetReportController().RefreshGroupTree(true);
				GetReportController().SetTimestamp(info.GetTimestamp());
			}
			return true;
		}

		// The result comes straight from the view's IsPromptShowing.
		[LineNumberTable(861), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool IsReady()
		{
			return documentView.IsPromptShowing();
		}

		[LineNumberTable(new byte[] { 162, 243, 108 }), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void ShowPrompts(PromptData[] pdarr)
		{
			GetReportController().ApplyPromptValues(pdarr);
		}

		// Does nothing when neither the content rectangle nor the highlight state has changed.
		// Otherwise it copies the unhighlighted sourceImage into a new RGB image, paints the
		// current highlight onto it and shows that copy; the repaint happens even when there is no
		// source image.
		[LineNumberTable(new byte[]
		{
			163, 87, 104, 129, 103, 103, 99, 134,
			154, 108, 107, 103, 102, 135, 102
		}), MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void RefreshImage()
		{
			if (!HasContentBoundsChanged())
			{
				return;
			}
			Image image = sourceImage;
			if (image != null)
			{
				UpdateContentBounds();
				BufferedImage bufferedImage = new BufferedImage(image.getWidth(null), image.getHeight(null), 1);
				Graphics2D graphics = (Graphics2D)bufferedImage.getGraphics();
				graphics.drawImage(image, 0, 0, null);
				PaintHighlight(graphics);
				graphics.dispose();
				pageImage = bufferedImage;
			}
			repaint();
		}

		// Removing first means repeated add and remove cycles leave exactly one registration of
		// each listener.
		[LineNumberTable(new byte[] { 163, 248, 102, 108, 108, 102 }), MethodImpl(MethodImplOptions.NoInlining)]
		public override void addNotify()
		{
			RemoveListeners();
			addMouseListener(mouseListener);
			addMouseMotionListener(mouseMotionListener);
			base.addNotify();
		}

		// The listeners stay attached while the view is printing.
		[LineNumberTable(new byte[] { 164, 11, 109, 134, 102 }), MethodImpl(MethodImplOptions.NoInlining)]
		public override void removeNotify()
		{
			if (!GetReportController().IsPrinting())
			{
				RemoveListeners();
			}
			base.removeNotify();
		}

		// The base method is not called, so this panel's own key listeners and key bindings do not
		// see the event; the view handles it.
		[LineNumberTable(new byte[] { 164, 22, 108 }), MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void processKeyEvent(KeyEvent ke)
		{
			GetReportController().processKeyEvent(ke);
		}

		[LineNumberTable(1168), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Font GetFont(int i1, int i2)
		{
			return ViewerUtils.GetFont(GetReportController().GetExtraItems(), i1, i2, renderData);
		}

		// Subtracting page numbers orders pages ascending; page 3 against page 5 gives -2.
		[LineNumberTable(new byte[] { 164, 44, 104, 130, 103 })]
		public virtual int compareTo(object obj)
		{
			if (!(obj is PageLayer))
			{
				return -1;
			}
			PageLayer other = (PageLayer)obj;
			return pageNumber - other.pageNumber;
		}

		// The cursor comes from the document view, so the page shows whatever cursor the view
		// sets.
		[LineNumberTable(1313), MethodImpl(MethodImplOptions.NoInlining)]
		public override Cursor getCursor()
		{
			return ((Component)documentView).getCursor();
		}

		internal virtual void SetSkipReload(bool skip)
		{
			skipReload = skip;
		}

		// May block in WaitForRender. An interruption is only logged, so the result can still be
		// null.
		[LineNumberTable(new byte[] { 164, 197, 136, 184, 2, 97, 166 }), MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual RotationProvider GetPageInfo()
		{
			if (pageInfo == null)
			{
				try
				{
					WaitForRender();
				}
				catch (InterruptedException ex)
				{
					ViewerUtils.PrintStackTrace(ex);
				}
			}
			return pageInfo;
		}

		// Clears the view's extra items, which GetFont also reads.
		[LineNumberTable(new byte[] { 164, 211, 112 }), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void ClearState()
		{
			GetReportController().GetExtraItems().clear();
		}

		// The result comes straight from the view's IsLoading.
		[LineNumberTable(1364), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool HasPendingPrompts()
		{
			return documentView.IsLoading();
		}

		[LineNumberTable(46)]
		internal static RenderRunnable GetRenderRunnable(PageLayer layer)
		{
			return layer.renderRunnable;
		}

		[LineNumberTable(46)]
		internal static byte[] GetRawData(PageLayer layer)
		{
			return layer.pageData;
		}

		[LineNumberTable(46)]
		internal static BufferedImage GetPageBuffer(PageLayer layer)
		{
			return layer.pageBuffer;
		}

		[LineNumberTable(46)]
		internal static Image GetSourceImage(PageLayer layer)
		{
			return layer.sourceImage;
		}

		[LineNumberTable(46), MethodImpl(MethodImplOptions.NoInlining)]
		internal static void FlushSourceImage(PageLayer layer, Image image)
		{
			layer.FlushImage(image);
		}

		[LineNumberTable(46)]
		internal static Image SetSourceImage(PageLayer layer, Image image)
		{
			layer.sourceImage = image;
			return image;
		}

		[LineNumberTable(46)]
		internal static Rectangle SetViewBounds(PageLayer layer, Rectangle bounds)
		{
			layer.viewBounds = bounds;
			return bounds;
		}

		[LineNumberTable(46)]
		internal static Rectangle GetBufferBounds(PageLayer layer)
		{
			return layer.bufferBounds;
		}

		[LineNumberTable(46)]
		internal static Image SetPageImage(PageLayer layer, Image image)
		{
			layer.pageImage = image;
			return image;
		}

		[LineNumberTable(46), MethodImpl(MethodImplOptions.NoInlining)]
		internal static void UpdateHighlight(PageLayer layer)
		{
			layer.UpdateContentBounds();
		}

		[LineNumberTable(46), MethodImpl(MethodImplOptions.NoInlining)]
		internal static void PaintHighlightOn(PageLayer layer, Graphics2D graphics)
		{
			layer.PaintHighlight(graphics);
		}

		[LineNumberTable(46)]
		internal static BufferedImage SetPageBuffer(PageLayer layer, BufferedImage buffer)
		{
			layer.pageBuffer = buffer;
			return buffer;
		}

		[LineNumberTable(46)]
		internal static Rectangle SetScaledBounds(PageLayer layer, Rectangle bounds)
		{
			layer.scaledBounds = bounds;
			return bounds;
		}

		[LineNumberTable(46)]
		internal static object GetSyncLock(PageLayer layer)
		{
			return layer.syncLock;
		}

		[LineNumberTable(46)]
		internal static bool ShouldSuppressErrors(PageLayer layer)
		{
			return layer.suppressErrors;
		}

		[LineNumberTable(46)]
		internal static int GetPageNumberOf(PageLayer layer)
		{
			return layer.pageNumber;
		}

		// Sets up the shared colors, cursor, placeholder icon, default size, empty rectangle and
		// 2-pixel stroke. HighlightColor has an alpha of 64 out of 255, and ShadowColor is black
		// at 30% alpha.
		[LineNumberTable(new byte[]
		{
			159, 131, 165, 254, 78, 114, 106, 106,
			106, 234, 98, 236, 99, 244, 160, 240,
			234, 103, 234, 77
		})]
		static PageLayer()
		{
			ShadowColor = new Color(0f, 0f, 0f, 0.3f);
			HighlightColor = new Color(15, 15, 15, 64);
			BackgroundColor = Color.LIGHT_GRAY;
			PageColor = Color.WHITE;
			BorderColor = Color.BLACK;
			MarkerColor = Color.RED;
			HandCursor = new Cursor(Cursor.HAND_CURSOR);
			NotFoundImage = ViewerUtils.GetImageIcon("notfound.gif").getImage();
			DefaultSize = DocumentView.DefaultPageSize;
			EmptyBounds = new Rectangle();
			HighlightStroke = new BasicStroke(2f);
		}

		// Routes the .NET IComparable interface to the Java compareTo.
		[HideFromJava]
		int System.IComparable.CompareTo(object obj)
		{
			return compareTo(obj);
		}

		// Serialization constructor that only calls the base constructor.
		[HideFromJava]
		protected PageLayer(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		// One queued render pass for a page; RequestRender creates a new one for each request.
		[SourceFile("SourceFile")]
		[Implements(new string[] { "java.lang.Runnable" })]
		internal sealed class RenderRunnable : java.lang.Object, Runnable
		{
			[Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
			private PageLayer layer;

			[LineNumberTable(1202), MethodImpl(MethodImplOptions.NoInlining)]
			internal RenderRunnable(PageLayer owner)
			{
				layer = owner;
			}

			// Loads the page data into the renderer, which draws through the canvas into
			// pageBuffer. It then swaps the buffer in as the page image, clears zoom stretching,
			// repaints and notifies waiters. On failure, unless the page suppresses errors, it
			// shows the error and marks the view as loading.
			[LineNumberTable(new byte[]
			{
				164, 72, 145, 127, 1, 251, 97, 108,
				134, 98, 108, 140, 122, 113, 107, 102,
				255, 5, 72, 255, 13, 57, 97, 99,
				112, 101, 102, 191, 5, 119, 109, 107,
				108, 108, 102, 102, 159, 5, 119, 109,
				127, 0, 117, 144, 139, 115, 112, 255,
				51, 77, 229, 53, 98, 109, 103, 255,
				38, 69, 109, 177
			}), MethodImpl(MethodImplOptions.NoInlining)]
			public void run()
			{
				try
				{
					// A newer request has replaced this runnable, so this one returns without
					// rendering.
					if (PageLayer.GetRenderRunnable(layer) != this)
					{
						return;
					}
					// Zoom is taken when the runnable runs, not when it was queued.
					PageLayer.GetPageCanvas(layer).SetZoomFactor(layer.GetReportController().GetZoomFactor());
					layer.GetRenderer().LoadData(PageLayer.GetRawData(layer));
					BufferedImage buffer = PageLayer.GetPageBuffer(layer);
					// With no buffer, the image is not swapped, but viewBounds and scaledBounds
					// are still reset below.
					if (buffer != null)
					{
						Image source = PageLayer.GetSourceImage(layer);
						PageLayer.FlushSourceImage(layer, source);
						try
						{
							// An unhighlighted copy is saved before the highlight is painted onto
							// the buffer, so RefreshImage can later redraw the highlight from it.
							source = new BufferedImage(buffer.getWidth(null), buffer.getHeight(null), 1);
							Graphics2D copyGraphics = (Graphics2D)source.getGraphics();
							copyGraphics.drawImage(buffer, 0, 0, null);
							copyGraphics.dispose();
							PageLayer.SetSourceImage(layer, source);
						}
						catch (System.Exception ex)
						{
							// Only OutOfMemoryError is handled: pages are released, a GC is
							// requested and the copy is dropped. The page still shows, but
							// RefreshImage then has no source to redraw from.
							if (ByteCodeHelper.MapException<OutOfMemoryError>(ex, ByteCodeHelper.MapFlags.Unused) == null)
							{
								throw;
							}
							if (source != null)
							{
								layer.GetReportController().ReleaseUnusedPages();
								java.lang.System.gc();
								source.flush();
								PageLayer.SetSourceImage(layer, null);
							}
						}
						// viewBounds takes the buffer's region so DrawPageImage places the image
						// where it was rendered.
						PageLayer.SetViewBounds(layer, PageLayer.GetBufferBounds(layer));
						PageLayer.SetPageImage(layer, buffer);
						PageLayer.UpdateHighlight(layer);
						Graphics2D graphics = (Graphics2D)buffer.getGraphics();
						PageLayer.PaintHighlightOn(layer, graphics);
						graphics.dispose();
						buffer.flush();
						// The buffer now lives on as pageImage, so the field is cleared and the
						// next render needs a new buffer from CreatePageBuffer.
						PageLayer.SetPageBuffer(layer, null);
					}
					PageLayer.SetViewBounds(layer, PageLayer.GetBufferBounds(layer));
					// The new image matches the current zoom, so stretching stops.
					PageLayer.SetScaledBounds(layer, null);
					if (PageLayer.GetPageCanvas(layer) != null && PageLayer.GetPageCanvas(layer).GetGraphics() != null)
					{
						PageLayer.GetPageCanvas(layer).GetGraphics().dispose();
						PageLayer.GetPageCanvas(layer).ClearGraphics();
					}
					layer.repaint();
					object syncLock = PageLayer.GetSyncLock(layer);
					// The monitor is held so the notify is allowed; it wakes a thread waiting in
					// WaitForRender.
					lock (syncLock)
					{
						java.lang.Object.instancehelper_notify(syncLock);
					}
				}
				catch (System.Exception ex)
				{
					// SetLoading(true) also ends WaitForRender's loop, whose condition requires
					// IsLoading to be false.
					System.Exception error = ByteCodeHelper.MapException<System.Exception>(ex, ByteCodeHelper.MapFlags.None);
					if (!PageLayer.ShouldSuppressErrors(layer))
					{
						// When the viewer protocol is outdated, the error is wrapped with a note
						// about the newer protocol version before it is shown.
						if (ViewerUtils.IsProtocolOutdated())
						{
							error = new ViewerException(new StringBuffer().append("The report seems to use a newer version of the Viewer protocol (version ").append(ViewerUtils.GetProtocolVersion()).append("), this")
								.append(" may ")
								.append("cause problems...")
								.toString(), error);
						}
						layer.ShowError(error);
						layer.GetReportController().SetLoading(true);
					}
				}
			}

			// For page 3 this returns "RenderRunnable for page #3".
			[LineNumberTable(1304), MethodImpl(MethodImplOptions.NoInlining)]
			public override string toString()
			{
				return new StringBuffer().append("RenderRunnable for page #").append(PageLayer.GetPageNumberOf(layer)).toString();
			}
		}
	}
}
