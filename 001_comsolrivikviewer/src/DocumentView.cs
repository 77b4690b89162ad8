using ikvm.@internal;
using ikvm.lang;
using IKVM.Runtime;
using java.awt;
using java.awt.datatransfer;
using java.awt.@event;
using java.awt.image;
using java.lang;
using java.util;
using java.util.concurrent.atomic;
using javax.accessibility;
using javax.swing;
using java.io;
using com.solrivik.viewer;
namespace com.solrivik.viewer{
internal sealed class ScrollUpAction : javax.swing.AbstractAction{
internal ScrollUpAction(DocumentView view):base(){
this.view = view;
}
public override void actionPerformed(java.awt.@event.ActionEvent e){
// Acts only when this view is the viewer's current report view, so key bindings on views that are
// not current do nothing.
if(this.view.GetReportView().GetSwingReportViewer().CurrentReportView==this.view.GetReportView()){
javax.swing.JScrollBar bar=this.view.getVerticalScrollBar();
// getUnitIncrement(-1) asks for the upward increment. The model clamps the value, so repeated
// presses stop at the edge.
bar.getModel().setValue(bar.getModel().getValue()-bar.getUnitIncrement(-1));
}
}
private DocumentView view;
protected ScrollUpAction(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context):base(info, context) {
}
}
internal sealed class ScrollRightAction : javax.swing.AbstractAction{
internal ScrollRightAction(DocumentView view):base(){
this.view = view;
}
public override void actionPerformed(java.awt.@event.ActionEvent e){
if(this.view.GetReportView().GetSwingReportViewer().CurrentReportView==this.view.GetReportView()){
javax.swing.JScrollBar bar=this.view.getHorizontalScrollBar();
bar.getModel().setValue(bar.getModel().getValue()+bar.getUnitIncrement());
}
}
private DocumentView view;
protected ScrollRightAction(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context):base(info, context) {
}
}
internal sealed class ScrollLeftAction : javax.swing.AbstractAction{
internal ScrollLeftAction(DocumentView view):base(){
this.view = view;
}
public override void actionPerformed(java.awt.@event.ActionEvent e){
if(this.view.GetReportView().GetSwingReportViewer().CurrentReportView==this.view.GetReportView()){
javax.swing.JScrollBar bar=this.view.getHorizontalScrollBar();
bar.getModel().setValue(bar.getModel().getValue()-bar.getUnitIncrement(-1));
}
}
private DocumentView view;
protected ScrollLeftAction(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context):base(info, context) {
}
}
internal sealed class DisableWheelScrollAction : javax.swing.AbstractAction{
internal DisableWheelScrollAction(DocumentView view):base(){
this.view = view;
}
public override void actionPerformed(java.awt.@event.ActionEvent e){
// Swing's own wheel scrolling and the custom-wheel flag are switched together and must stay
// opposite.
this.view.setWheelScrollingEnabled(false);
DocumentView.SetCustomWheel(this.view, true);
}
private DocumentView view;
protected DisableWheelScrollAction(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context):base(info, context) {
}
}
internal sealed class EnableWheelScrollAction : javax.swing.AbstractAction{
internal EnableWheelScrollAction(DocumentView view):base(){
this.view = view;
}
public override void actionPerformed(java.awt.@event.ActionEvent e){
this.view.setWheelScrollingEnabled(true);
DocumentView.SetCustomWheel(this.view, false);
}
private DocumentView view;
protected EnableWheelScrollAction(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context):base(info, context) {
}
}
internal sealed class DimmingImageFilter : java.awt.image.RGBImageFilter{
internal DimmingImageFilter():base() {
}
public override void setDimensions(int width, int height){
// The reported size is always 32x32, whatever the source size is.
base.setDimensions(32, 32);
}
public override int filterRGB(int x, int y, int rgb){
// Pixels in the top-left 17x17 block (0..16 inclusive) stay unchanged. Elsewhere only the low byte
// is kept and alpha becomes 0, so 0xFF336699 turns into 0x00000099, which is transparent under
// ARGB.
return x<=16 && y<=16?rgb:rgb&255;
}
}
internal sealed class ScrollToRectTask : java.lang.Object,java.lang.Runnable{
internal ScrollToRectTask(DocumentView view, java.awt.Rectangle target){
this.view = view;
this.target = target;
}
public void run(){
this.view.SetScrollTarget(this.target);
// The panel is rebuilt after the target is stored and before any scrolling.
this.view.RebuildPanel(true);
((javax.swing.JComponent)this.view.GetViewportPanel()).scrollRectToVisible(this.target);
// setViewPosition runs after scrollRectToVisible, so the computed point sets the final position.
java.awt.Point point=DocumentView.ComputeScrollPoint(this.view, this.target);
this.view.getViewport().setViewPosition(point);
DocumentView.SetScrollingProgram(this.view, false);
this.view.SetScrolling(false);
this.view.SetFitting(false);
((java.awt.Component)this.view).repaint();
}
private DocumentView view;
private java.awt.Rectangle target;
}
internal sealed class ViewHolderTask : java.lang.Object,java.lang.Runnable{
internal ViewHolderTask(SnapshotSelectionMouseListener listener){
this.listener = listener;
}
public void run(){
// Repaints the view so the snapshot rectangle is gone before the screen is captured.
javax.swing.SwingUtilities.invokeLater(new RepaintViewTask(this));
}
internal static SnapshotSelectionMouseListener GetPanel(ViewHolderTask task){
return task.listener;
}
private SnapshotSelectionMouseListener listener;
}
internal sealed class ViewerUpdateTask : java.lang.Object,java.lang.Runnable{
internal ViewerUpdateTask(DocumentView view):base(){
this.view = view;
}
public void run(){
DocumentView.RefreshLayoutOf(this.view);
}
private DocumentView view;
}
internal sealed class DeferredActionTask : java.lang.Object,java.lang.Runnable{
internal DeferredActionTask(DocumentView view, PageLayer layer){
this.view = view;
this.layer = layer;
}
public void run(){
this.layer.RefreshImage();
}
private DocumentView view;
private PageLayer layer;
}
internal sealed class SetReportTitleTask : java.lang.Object,java.lang.Runnable{
internal SetReportTitleTask(DocumentView view):base(){
this.view = view;
}
public void run(){
var reportView=this.view.GetReportView();
var title=DocumentView.GetRenderData(this.view).ReportTitle;
// Falls back to the render info title when the render data has none.
if(title==null){
title=this.view.GetRenderInfo().title;
}
try{
reportView.SetReportTitle(title);
}
catch(System.Exception ex){
java.lang.Exception mapped=ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
// Only Java exceptions are printed and swallowed; anything else is rethrown.
if(mapped==null){
throw;
}
ViewerUtils.PrintStackTrace(mapped);
}
}
private DocumentView view;
}
internal sealed class ViewRefreshListener : java.lang.Object,java.util.EventListener,java.awt.@event.ActionListener{
internal ViewRefreshListener(DocumentView view):base(){
this.view = view;
}
public void actionPerformed(java.awt.@event.ActionEvent e){
this.view.CopyToClipboard();
}
private DocumentView view;
}
internal sealed class ResetAndRepaintListener : java.lang.Object,java.util.EventListener,java.awt.@event.ActionListener{
internal ResetAndRepaintListener(DocumentView view):base(){
this.view = view;
}
public void actionPerformed(java.awt.@event.ActionEvent e){
this.view.ResetPageAreas();
((java.awt.Component)this.view).repaint();
}
private DocumentView view;
}
internal sealed class PromptOnRefreshTask : java.lang.Object,java.lang.Runnable{
internal PromptOnRefreshTask(DocumentView view, RenderData renderData, bool promptOnRefresh, string propertyValue){
this.view = view;
this.renderData = renderData;
this.promptOnRefresh = promptOnRefresh;
this.propertyValue = propertyValue;
}
public void run(){
this.renderData.PromptOnRefresh = this.promptOnRefresh;
this.renderData.SetReportProperty("promptonrefresh", this.propertyValue);
}
private DocumentView view;
private RenderData renderData;
private bool promptOnRefresh;
private string propertyValue;
}
internal sealed class RepaintViewTask : java.lang.Object,java.lang.Runnable{
internal RepaintViewTask(ViewHolderTask holder){
this.holder = holder;
}
public void run(){
((java.awt.Component)SnapshotSelectionMouseListener.GetPanel(ViewHolderTask.GetPanel(this.holder))).repaint();
}
private ViewHolderTask holder;
}
internal sealed class ClearStatusTask : java.lang.Object,java.lang.Runnable{
internal ClearStatusTask(SnapshotSelectionMouseListener listener){
this.listener = listener;
}
public void run(){
try{
// Blocks the thread running this task for 3 seconds. If interrupted, the message is not cleared.
java.lang.Thread.sleep(3000L);
DocumentView.GetReportViewOf(SnapshotSelectionMouseListener.GetPanel(this.listener)).GetStatusBar().ClearInfoMessage();
}
catch(java.lang.InterruptedException){
}
}
private SnapshotSelectionMouseListener listener;
}
internal sealed class PageWheelListener : java.lang.Object,java.util.EventListener,java.awt.@event.MouseWheelListener{
internal PageWheelListener(DocumentView view){
this.view = view;
this.lastEdgeTime = 0L;
}
public void mouseWheelMoved(java.awt.@event.MouseWheelEvent e){
if(((java.awt.@event.InputEvent)e).isConsumed()){
return;
}
if(!this.view.IsFinishedLoading()){
return;
}
// Bit value 2 is InputEvent.CTRL_MASK, so Ctrl+wheel zooms. Upward scrolling (negative units)
// passes true, and the event is consumed so the view does not also scroll.
if((((java.awt.@event.InputEvent)e).getModifiers()&2)>0){
this.view.StepZoom(e.getUnitsToScroll()<0);
((java.awt.@event.InputEvent)e).consume();
}
else if(this.view.GetViewMode()==1 || this.view.GetViewMode()==2){
int down=e.getUnitsToScroll()>0?1:0;
int value=this.view.getVerticalScrollBar().getModel().getValue();
int extent=this.view.getVerticalScrollBar().getModel().getExtent();
int maximum=this.view.getVerticalScrollBar().getModel().getMaximum();
int minimum=this.view.getVerticalScrollBar().getModel().getMinimum();
long now=java.lang.System.currentTimeMillis();
// Turning forward is allowed only while the current page is below pageCount - pagesPerRow + 1, so
// a full row can follow; with 10 pages and 2 per row, that means pages below 9.
if(down!=0 && value+extent==maximum && DocumentView.GetCurrentPageOf(this.view)<DocumentView.GetPageCount(this.view)-this.view.GetPagesPerRow()+1){
// A page turn needs two wheel ticks at the same edge within PageTurnDelay ms: the first only
// records the time and the second turns. lastEdgeTime is not reset after a turn.
if(now-this.lastEdgeTime<PageTurnDelay){
this.view.GoToPage(DocumentView.GetCurrentPageOf(this.view)+this.view.GetPagesPerRow());
// Deferred so that the scroll runs after the current event has finished, behind the page change.
javax.swing.SwingUtilities.invokeLater((java.lang.Runnable)new ScrollToTopTask(this));
((java.awt.@event.InputEvent)e).consume();
}
else{
this.lastEdgeTime = now;
}
}
else if(down==0 && value==minimum && DocumentView.GetCurrentPageOf(this.view)>this.view.GetPagesPerRow()){
if(now-this.lastEdgeTime<PageTurnDelay){
this.view.GoToPage(DocumentView.GetCurrentPageOf(this.view)-this.view.GetPagesPerRow());
// maximum was read before GoToPage, so this scrolls toward the bottom of the previous row and not
// its top.
javax.swing.SwingUtilities.invokeLater((java.lang.Runnable)new ScrollToRowTask(this, maximum));
((java.awt.@event.InputEvent)e).consume();
}
else{
this.lastEdgeTime = now;
}
}
else{
// Any tick away from an edge clears the timer, so the two edge ticks must follow each other.
this.lastEdgeTime = 0L;
}
}
}
private DocumentView view;
private long lastEdgeTime;
private const long PageTurnDelay = 800L;
internal static DocumentView GetViewer(PageWheelListener listener){
return listener.view;
}
}
internal sealed class ScrollToTopTask : java.lang.Object,java.lang.Runnable{
internal ScrollToTopTask(PageWheelListener wheelListener):base(){
this.wheelListener = wheelListener;
}
public void run(){
((javax.swing.JComponent)PageWheelListener.GetViewer(this.wheelListener).GetViewportPanel()).scrollRectToVisible(new java.awt.Rectangle(0, 0, 1, 1));
}
private PageWheelListener wheelListener;
}
internal sealed class ScrollToRowTask : java.lang.Object,java.lang.Runnable{
internal ScrollToRowTask(PageWheelListener wheelListener, int row):base(){
this.wheelListener = wheelListener;
this.row = row;
}
public void run(){
javax.swing.JPanel panel=PageWheelListener.GetViewer(this.wheelListener).GetViewportPanel();
((javax.swing.JComponent)panel).scrollRectToVisible(new java.awt.Rectangle(0, this.row, 1, 1));
}
private PageWheelListener wheelListener;
private int row;
}
/// <summary>
/// The page area of a report view: a scroll pane over the pages of the report. It owns the page
/// cache (PageLayer per page number), the report loader that fetches pages off the event
/// thread, the paint worker, the current page and the page count, the zoom (factor and
/// automatic type: 1 page width, 2 page height, 3 whole page), the view mode (1 single page, 2
/// double page, 4 continuous, 8 double continuous), the mouse mode (1 hand, 2 text select, 3
/// snapshot), the loading status, the selection and the timers.
/// </summary>
[System.Serializable]
public class DocumentView : javax.swing.JScrollPane, IReportViewController {
	/// <summary>The page size in pixels used until the first page tells its own (A4 at 96 dpi).</summary>
	internal static readonly java.awt.Dimension DefaultPageSize = new java.awt.Dimension(794, 1123);

	/// <summary>Space in pixels around and between pages.</summary>
	private const int Gap = 10;

	/// <summary>Interval of the keep-alive timer that resets the server's cache timeout.</summary>
	private const int KeepAliveInterval = 120000;

	private SwingReportView reportView;
	private com.solrivik.viewer.props.ISettingsStore settings;
	private ViewerContext context;
	private RenderData renderData;

	/// <summary>Page number (Integer) to PageLayer.</summary>
	private java.util.HashMap pageCache;
	/// <summary>The layers placed in the page panel.</summary>
	private java.util.ArrayList pagesList;
	/// <summary>Page numbers (Integer) whose data was asked from the report loader since the last load.</summary>
	private java.util.ArrayList visiblePages;
	/// <summary>Fonts loaded for the pages (see ViewerUtils.GetFont).</summary>
	private java.util.ArrayList extraItems;
	private PageLayer thumbnailPage;
	private ReportLoader reportLoader;
	private TaskQueueWorker renderTask;

	private PaintOverlayPanel viewportPanel;
	private javax.swing.JPanel pagesPanel;

	private int currentPage;
	private int pageCount;
	private float zoomFactor;
	private int automaticZoomType;
	private int viewMode;
	private int mode;
	private java.awt.Dimension defaultCellSize;
	private java.awt.Dimension scaledPageSize;

	private volatile bool loading;
	private volatile bool loadCanceled;
	private volatile bool finishedLoading;
	private volatile bool pendingFlag;
	private volatile bool refreshRequested;
	private volatile bool promptShowing;
	private bool atEnd;

	private ViewerOptions renderInfo;
	private readonly object renderInfoLock = new java.lang.Object();
	private long timestamp;

	private java.awt.Rectangle selectionRect;
	private java.awt.Rectangle scrollTarget;
	private int pressedX;
	private int pressedY;
	private bool panMode;
	private bool mouseDragging;
	private bool customWheel;
	private bool scrollingProgram;
	private bool scrolling;
	private bool fitting;
	private volatile bool highlighting;
	private int scrollStep;
	private long refreshTick;

	/// <summary>The group whose area is marked: first and last page, start and end y in pixels at zoom 1 (-2 when none).</summary>
	private GroupTreeNode selectedNode;
	private int markFirstPage;
	private int markLastPage;
	private float markStartY;
	private float markEndY;

	private javax.swing.Timer scrollTimer;
	private javax.swing.Timer refreshTimer;
	private SelectionDragHandler motionHandler;
	private SnapshotSelectionMouseListener mouseListener;
	private java.awt.@event.ActionListener cursorBlinkListener;
	private java.lang.Runnable scrollTask;
	private java.lang.Runnable refreshTask;
	private java.lang.Runnable layoutTask;
	private java.lang.Runnable layoutDoneTask;
	private PageQueueWaiter updateTask;

	internal DocumentView(SwingReportView reportView, com.solrivik.viewer.props.ISettingsStore settings, ViewerContext context) : base() {
		this.reportView = reportView;
		this.settings = settings;
		this.context = context;
		pageCache = new java.util.HashMap();
		pagesList = new java.util.ArrayList();
		visiblePages = new java.util.ArrayList();
		extraItems = new java.util.ArrayList();
		currentPage = 0;
		pageCount = ReportView.TOTAL_PAGE_COUNT_UNKNOWN;
		zoomFactor = 1f;
		automaticZoomType = 0;
		viewMode = 1;
		mode = 1;
		markStartY = -2f;
		markEndY = -2f;
		selectionRect = new java.awt.Rectangle();
		setName("Vpnl_DocumentView");

		pagesPanel = new javax.swing.JPanel();
		pagesPanel.setLayout(null);
		pagesPanel.setOpaque(false);
		viewportPanel = new PaintOverlayPanel(this);
		viewportPanel.setLayout(null);
		viewportPanel.setBackground(java.awt.Color.GRAY);
		viewportPanel.add(pagesPanel);
		setViewportView(viewportPanel);
		getVerticalScrollBar().setUnitIncrement(16);
		getHorizontalScrollBar().setUnitIncrement(16);

		motionHandler = new SelectionDragHandler(this);
		mouseListener = new SnapshotSelectionMouseListener(this);
		viewportPanel.addMouseListener(mouseListener);
		viewportPanel.addMouseMotionListener(motionHandler);
		getVerticalScrollBar().addAdjustmentListener(new ScrollPositionListener(this));
		getHorizontalScrollBar().addAdjustmentListener(new ScrollPageListener(this));
		addMouseWheelListener(new PageWheelListener(this));
		addComponentListener(new ResizeZoomListener(this));

		cursorBlinkListener = new DelayedStopListener(this);
		scrollTimer = new javax.swing.Timer(50, null);
		refreshTimer = new javax.swing.Timer(KeepAliveInterval, new ReportActionListener(this));
		scrollTask = new ExecuteRefreshRunnable(this);
		refreshTask = new ViewerUpdateTask(this);
		layoutTask = new PageCountTask(this);
		layoutDoneTask = new ViewEndNotifier(this);
		updateTask = new PageQueueWaiter(this);
		RegisterKeys();
	}

	private void RegisterKeys() {
		javax.swing.InputMap inputs = getInputMap(javax.swing.JComponent.WHEN_ANCESTOR_OF_FOCUSED_COMPONENT);
		javax.swing.ActionMap actions = getActionMap();
		int menuMask = ViewerUtils.GetMenuShortcutMask();
		BindKey(inputs, actions, javax.swing.KeyStroke.getKeyStroke(java.awt.@event.KeyEvent.VK_UP, 0), "scrollUp", new ScrollUpAction(this));
		BindKey(inputs, actions, javax.swing.KeyStroke.getKeyStroke(java.awt.@event.KeyEvent.VK_DOWN, 0), "scrollDown", new ScrollDownAction(this));
		BindKey(inputs, actions, javax.swing.KeyStroke.getKeyStroke(java.awt.@event.KeyEvent.VK_LEFT, 0), "scrollLeft", new ScrollLeftAction(this));
		BindKey(inputs, actions, javax.swing.KeyStroke.getKeyStroke(java.awt.@event.KeyEvent.VK_RIGHT, 0), "scrollRight", new ScrollRightAction(this));
		BindKey(inputs, actions, javax.swing.KeyStroke.getKeyStroke(java.awt.@event.KeyEvent.VK_PAGE_DOWN, 0), "nextPage", new NextPageAction(this));
		BindKey(inputs, actions, javax.swing.KeyStroke.getKeyStroke(java.awt.@event.KeyEvent.VK_PAGE_UP, 0), "previousPage", new PreviousPageAction(this));
		BindKey(inputs, actions, javax.swing.KeyStroke.getKeyStroke(java.awt.@event.KeyEvent.VK_HOME, menuMask), "firstPage", new FirstPageAction(this));
		BindKey(inputs, actions, javax.swing.KeyStroke.getKeyStroke(java.awt.@event.KeyEvent.VK_END, menuMask), "lastPage", new LastPageAction(this));
		BindKey(inputs, actions, javax.swing.KeyStroke.getKeyStroke(java.awt.@event.KeyEvent.VK_C, menuMask), "copy", new RefreshAction(this));
		BindKey(inputs, actions, javax.swing.KeyStroke.getKeyStroke(java.awt.@event.KeyEvent.VK_ADD, menuMask), "zoomIn", new ZoomInAction(this));
		BindKey(inputs, actions, javax.swing.KeyStroke.getKeyStroke(java.awt.@event.KeyEvent.VK_SUBTRACT, menuMask), "zoomOut", new ZoomOutAction(this));
		// While Ctrl is held the wheel zooms (PageWheelListener), so Swing's own wheel scrolling is off.
		BindKey(inputs, actions, javax.swing.KeyStroke.getKeyStroke(java.awt.@event.KeyEvent.VK_CONTROL, java.awt.@event.InputEvent.CTRL_MASK, false), "wheelZoomOn", new DisableWheelScrollAction(this));
		BindKey(inputs, actions, javax.swing.KeyStroke.getKeyStroke(java.awt.@event.KeyEvent.VK_CONTROL, 0, true), "wheelZoomOff", new EnableWheelScrollAction(this));
	}

	private static void BindKey(javax.swing.InputMap inputs, javax.swing.ActionMap actions, javax.swing.KeyStroke key, string name, javax.swing.Action action) {
		inputs.put(key, name);
		actions.put(name, action);
	}

	// ---- loading ----

	/// <summary>
	/// Starts showing the report: the navigation view gets the data, page 1 becomes the
	/// thumbnail page and the report loader runs the PageLoader.
	/// </summary>
	internal virtual void Init(RenderData data) {
		renderData = data;
		// The group tree loads once the first page is in (ApplyRenderInfo): a report that asks
		// for prompts asks only through the page.
		navigationPending = true;
		// The navigation view with the group tree shows unless the viewer or view turned it off.
		reportView.SetGroupTreeEnabled(true);
		StartLoading();
		refreshTimer.start();
	}

	/// <summary>
	/// Queues a new load of the report on the report loader. A load that is running stops at
	/// its next check (IsLoading), and the queued LoadResetTask clears the flags before the new
	/// PageLoader runs.
	/// </summary>
	private void StartLoading() {
		if (renderData == null) {
			return;
		}
		if (thumbnailPage == null) {
			PageLayer.EnsureInitialized();
			thumbnailPage = new PageLayer(this, renderData, 1);
			pageCache.put(new java.lang.Integer(1), thumbnailPage);
		}
		loading = true;
		ReportLoader loader = GetLiveLoader();
		loader.GetPendingTasks().clear();
		loader.Enqueue(new LoadResetTask(this));
		loader.Enqueue(new PageLoader(this));
	}

	/// <summary>The report loader, made anew when the old one was canceled or has ended.</summary>
	private ReportLoader GetLiveLoader() {
		lock (pageCache) {
			if (reportLoader == null || reportLoader.IsFinished()) {
				reportLoader = new ReportLoader(this, reportView);
				reportLoader.StartProgress();
			}
			return reportLoader;
		}
	}

	public virtual void Reload() {
		StartLoading();
	}

	/// <summary>
	/// Fetches the report again: the server runs it anew (the first page is fetched with a
	/// refresh request), then the view reloads.
	/// </summary>
	public virtual void Refresh() {
		refreshRequested = true;
		StartLoading();
	}

	/// <summary>Auto-refresh timer tick: refreshes unless a load is still running.</summary>
	internal virtual void AutoRefresh() {
		if (GetLoadingStatus() != ReportView.STATUS_LOADING) {
			Refresh();
		}
	}

	/// <summary>
	/// Reloads the group tree when a page reports a newer timestamp than the one already known
	/// (a known timestamp of 0 means the first pages of a load, which need no reload).
	/// </summary>
	internal virtual void RefreshGroupTree(bool later) {
		if (timestamp == 0L) {
			return;
		}
		if (later) {
			javax.swing.SwingUtilities.invokeLater(new GroupTreeReloadTask(reportView));
		} else {
			reportView.GetSwingNavigationView().Reload();
		}
	}

	/// <summary>The page count to use for the count the report loader found (0: not known).</summary>
	internal virtual int ApplyPromptValues(int count) {
		return count > 0 ? count : ReportView.TOTAL_PAGE_COUNT_UNKNOWN;
	}

	/// <summary>
	/// The server asks for prompt values: the context shows the prompt dialog; OK reloads the
	/// report and its group tree with the new values (a load that is no refresh, so the server
	/// does not ask again), cancel stops loading.
	/// </summary>
	internal virtual void ApplyPromptValues(PromptData[] prompts) {
		bool accepted;
		promptShowing = true;
		try {
			accepted = context.ShowPrompts(prompts, renderData);
		} finally {
			promptShowing = false;
		}
		if (accepted) {
			refreshRequested = false;
			Reload();
		} else {
			int oldStatus = GetLoadingStatus();
			loadCanceled = true;
			((javax.swing.JComponent)reportView).firePropertyChange("LoadingStatus", oldStatus, GetLoadingStatus());
		}
	}

	/// <summary>
	/// Token 5 of a page: keeps the report info, wakes WaitForRenderInfo and sets the tab title.
	/// A report whose info arrived can be exported; Export checks the formats it allows.
	/// </summary>
	private bool navigationPending;

	internal virtual bool ApplyRenderInfo(ViewerOptions options) {
		reportView.SetExportEnabled(true);
		lock (renderInfoLock) {
			renderInfo = options;
			System.Threading.Monitor.PulseAll(renderInfoLock);
		}
		if (navigationPending) {
			navigationPending = false;
			reportView.InitNavigation(renderData);
		}
		javax.swing.SwingUtilities.invokeLater(new SetReportTitleTask(this));
		return true;
	}

	internal virtual ViewerOptions GetRenderInfo() {
		return renderInfo;
	}

	internal virtual ViewerOptions GetOptions() {
		return renderInfo;
	}

	/// <summary>Waits until the first page delivered the report info, or loading stopped.</summary>
	internal virtual ViewerOptions WaitForRenderInfo() {
		lock (renderInfoLock) {
			while (renderInfo == null && !loading && !loadCanceled) {
				try {
					java.lang.Object.instancehelper_wait(renderInfoLock, 100L);
				} catch (java.lang.InterruptedException) {
					break;
				}
			}
			return renderInfo;
		}
	}

	public virtual RenderData GetReportData() {
		return renderData;
	}

	internal virtual SwingReportView GetReportView() {
		return reportView;
	}

	/// <summary>The report view that holds this page area.</summary>
	internal virtual SwingReportView GetSwingReportView() {
		return reportView;
	}

	internal virtual java.util.ArrayList GetExtraItems() {
		return extraItems;
	}

	internal virtual bool IsLoading() {
		return loading;
	}

	internal virtual void SetLoading(bool value) {
		loading = value;
	}

	internal virtual bool IsLoadCanceled() {
		return loadCanceled;
	}

	/// <summary>Marks the load as canceled by the user.</summary>
	internal virtual void SetLoadCanceled(bool canceled) {
		loadCanceled = canceled;
	}

	/// <summary>Sets whether the first page is in (see GetLoadingStatus).</summary>
	internal virtual void SetPendingFlag(bool value) {
		pendingFlag = value;
	}

	/// <summary>After a canceled load: tells the listeners the new loading status and repaints.</summary>
	internal virtual void NotifyLoadCanceled() {
		((javax.swing.JComponent)reportView).firePropertyChange("LoadingStatus", ReportView.STATUS_LOADING, GetLoadingStatus());
		viewportPanel.repaint();
	}

	internal virtual bool IsFinishedLoading() {
		return finishedLoading;
	}

	/// <summary>Whether the next first-page fetch is a refresh (the server runs the report again).</summary>
	internal virtual bool IsFitToWindow() {
		return refreshRequested;
	}

	internal virtual void SetFitToWindow(bool value) {
		refreshRequested = value;
	}

	/// <summary>0 initialized, 1 loading (first page there), 2 finished (page count known), -1 canceled.</summary>
	public virtual int GetLoadingStatus() {
		if (loadCanceled) {
			return ReportView.STATUS_CANCELED;
		}
		if (finishedLoading) {
			return ReportView.STATUS_FINISHED;
		}
		if (pendingFlag) {
			return ReportView.STATUS_LOADING;
		}
		return ReportView.STATUS_INITIALIZED;
	}

	internal virtual bool IsPromptShowing() {
		return promptShowing;
	}

	/// <summary>Pages are printed by PrinterJobProgress with renderers of its own, never by the page layers.</summary>
	internal virtual bool IsPrinting() {
		return false;
	}

	/// <summary>Whether text is fitted to the width the server gave it.</summary>
	internal virtual bool IsAutoRefreshing() {
		return true;
	}

	internal virtual long GetTimestamp() {
		return timestamp;
	}

	internal virtual void SetTimestamp(long value) {
		timestamp = value;
	}

	/// <summary>
	/// Search results of the given report timestamp arrived: true when they are newer than the
	/// report shown, so results found before are stale.
	/// </summary>
	internal virtual bool IsOlderThanSearch(long searchTimestamp) {
		return timestamp != 0L && searchTimestamp > timestamp;
	}

	internal virtual TaskQueueWorker GetRenderTask() {
		return renderTask;
	}

	internal virtual void SetPaintWorker(TaskQueueWorker worker) {
		renderTask = worker;
	}

	/// <summary>A started worker that renders pages one after another.</summary>
	internal static TaskQueueWorker CreatePaintWorker(ReportView view, javax.swing.JComponent owner) {
		TaskQueueWorker worker = new TaskQueueWorker(view, owner, ProgressTask.TYPE_INVISIBLE);
		worker.SetName("Worker - Painter");
		worker.StartProgress();
		return worker;
	}

	public virtual void ShowError(System.Exception t) {
		reportView.ShowError(t);
	}

	public virtual void ShowMessage(string text) {
		context.ShowStatusMessage(reportView, text, false);
	}

	// ---- pages ----

	internal virtual int GetCurrentPage() {
		return currentPage;
	}

	internal virtual int GetMaxPage() {
		return pageCount;
	}

	/// <summary>
	/// The layer of the page in the list, or else the cached or a new layer for it.
	/// </summary>
	internal virtual PageLayer GetPageInListOrCreate(int page, java.util.ArrayList list) {
		PageLayer layer = FindPageInList(page, list);
		return layer != null ? layer : GetOrCreatePage(page);
	}

	internal virtual PageLayer FindPageInList(int page, java.util.ArrayList list) {
		for (int i = 0; i < list.size(); i++) {
			PageLayer layer = (PageLayer)list.get(i);
			if (layer.GetCurrentPageIndex() == page) {
				return layer;
			}
		}
		return null;
	}

	/// <summary>The cached layers, ordered by page number.</summary>
	internal virtual java.util.ArrayList GetCachedPages() {
		lock (pageCache) {
			java.util.ArrayList list = new java.util.ArrayList(pageCache.values());
			java.util.Collections.sort(list);
			return list;
		}
	}

	internal virtual PageLayer GetOrCreateCurrentPage() {
		return GetOrCreatePage(currentPage < 1 ? 1 : currentPage);
	}

	private PageLayer GetOrCreatePage(int page) {
		lock (pageCache) {
			java.lang.Integer key = new java.lang.Integer(page);
			PageLayer layer = (PageLayer)pageCache.get(key);
			if (layer == null) {
				PageLayer.EnsureInitialized();
				layer = new PageLayer(this, renderData, page);
				pageCache.put(key, layer);
			}
			return layer;
		}
	}

	/// <summary>Drops the cached pages that are not shown (memory ran short).</summary>
	internal virtual void ReleaseUnusedPages() {
		java.util.ArrayList layers = GetCachedPages();
		for (int i = 0; i < layers.size(); i++) {
			PageLayer layer = (PageLayer)layers.get(i);
			if (layer != thumbnailPage && !pagesList.contains(layer)) {
				layer.SetActive(false);
				layer.LoadData((byte[])null);
				lock (pageCache) {
					pageCache.remove(new java.lang.Integer(layer.GetCurrentPageIndex()));
				}
			}
		}
	}

	internal virtual int GetPagesPerRow() {
		return viewMode == 2 || viewMode == 8 ? 2 : 1;
	}

	internal virtual bool IsContinuousView() {
		return viewMode == 4 || viewMode == 8;
	}

	/// <summary>The first page of the row that holds the page.</summary>
	private int RowStart(int page) {
		int perRow = GetPagesPerRow();
		return (java.lang.Math.max(page, 1) - 1) / perRow * perRow + 1;
	}

	/// <summary>The pages laid out in the page panel: all known pages when continuous, else the current row.</summary>
	private int LastLaidOutPage() {
		int perRow = GetPagesPerRow();
		if (IsContinuousView()) {
			if (pageCount != ReportView.TOTAL_PAGE_COUNT_UNKNOWN) {
				return pageCount;
			}
			return java.lang.Math.max(RowStart(currentPage) + perRow - 1, 1);
		}
		return java.lang.Math.min(RowStart(currentPage) + perRow - 1, pageCount);
	}

	private java.awt.Dimension GetPageSize() {
		if (scaledPageSize != null) {
			return scaledPageSize;
		}
		return new java.awt.Dimension((int)(DefaultPageSize.width * zoomFactor), (int)(DefaultPageSize.height * zoomFactor));
	}

	/// <summary>The size of one page cell: the page with its border and the gap.</summary>
	internal virtual java.awt.Dimension GetPageCellSize() {
		java.awt.Dimension page = GetPageSize();
		return new java.awt.Dimension(page.width + 3 + Gap, page.height + 3 + Gap);
	}

	/// <summary>The y of the page's row in the page panel.</summary>
	internal virtual int GetRowY(int page) {
		if (!IsContinuousView()) {
			return Gap;
		}
		return Gap + (RowStart(page) - 1) / GetPagesPerRow() * GetPageCellSize().height;
	}

	private java.awt.Point GetPageLocation(int page) {
		int column = (page - 1) % GetPagesPerRow();
		return new java.awt.Point(Gap + column * GetPageCellSize().width, GetRowY(page));
	}

	/// <summary>The page under the point (view coordinates of the page area).</summary>
	internal virtual int GetPageAtPoint(int px, int py) {
		java.awt.Dimension cell = GetPageCellSize();
		int perRow = GetPagesPerRow();
		int column = java.lang.Math.min(java.lang.Math.max(px - pagesPanel.getX(), 0) / cell.width, perRow - 1);
		int page;
		if (IsContinuousView()) {
			int row = java.lang.Math.max(py - pagesPanel.getY(), 0) / cell.height;
			page = row * perRow + column + 1;
		} else {
			page = RowStart(currentPage) + column;
		}
		return ClampPage(page);
	}

	/// <summary>The first page of the row under the point.</summary>
	internal virtual int GetPageAtScroll(int px, int py) {
		return RowStart(GetPageAtPoint(0, py));
	}

	private int ClampPage(int page) {
		if (pageCount != ReportView.TOTAL_PAGE_COUNT_UNKNOWN && page > pageCount) {
			page = pageCount;
		}
		return page < 1 ? 1 : page;
	}

	public virtual void GoToPage(int page) {
		ShowPage(page, true);
	}

	/// <summary>
	/// Makes the page the current page and shows it; with scroll, a continuous view also
	/// scrolls to it.
	/// </summary>
	internal virtual void ShowPage(int page, bool scroll) {
		page = ClampPage(page);
		int oldPage = currentPage;
		currentPage = page;
		if (!javax.swing.SwingUtilities.isEventDispatchThread()) {
			javax.swing.SwingUtilities.invokeLater(scrollTask);
		} else {
			scrollingProgram = true;
			RebuildPanel(true);
			if (scroll) {
				getViewport().setViewPosition(new java.awt.Point(getViewport().getViewPosition().x, IsContinuousView() ? GetRowY(page) - Gap : 0));
			}
			scrollingProgram = false;
			RefreshLayout();
		}
		if (oldPage != page) {
			((javax.swing.JComponent)reportView).firePropertyChange("CurrentPage", oldPage, page);
		}
	}

	public virtual void NextPage() {
		GoToPage(RowStart(currentPage) + GetPagesPerRow());
	}

	public virtual void PrevPage() {
		GoToPage(RowStart(currentPage) - GetPagesPerRow());
	}

	internal virtual void GoToLastPage() {
		if (pageCount != ReportView.TOTAL_PAGE_COUNT_UNKNOWN) {
			GoToPage(pageCount);
		}
	}

	/// <summary>Whether the last page is shown.</summary>
	internal virtual bool IsLastPageShown() {
		return pageCount != ReportView.TOTAL_PAGE_COUNT_UNKNOWN && RowStart(currentPage) + GetPagesPerRow() - 1 >= pageCount;
	}

	// ---- layout ----

	internal virtual javax.swing.JPanel GetViewportPanel() {
		return viewportPanel;
	}

	/// <summary>The component the pages are shown in (the viewport's view).</summary>
	internal virtual javax.swing.JComponent GetPagePanel() {
		return viewportPanel;
	}

	/// <summary>The page size in pixels at zoom 1, known once a page was drawn.</summary>
	internal virtual java.awt.Dimension GetDefaultCellSize() {
		return defaultCellSize;
	}

	/// <summary>The page size in pixels at the current zoom, known once a page was drawn.</summary>
	internal virtual java.awt.Dimension GetScaledPageSize() {
		return scaledPageSize;
	}

	/// <summary>A page told its size (pixels at zoom 1).</summary>
	internal virtual void ResizeCells(java.awt.Dimension size) {
		if (size.equals(defaultCellSize)) {
			return;
		}
		defaultCellSize = new java.awt.Dimension(size);
		scaledPageSize = new java.awt.Dimension((int)(size.width * zoomFactor), (int)(size.height * zoomFactor));
		javax.swing.SwingUtilities.invokeLater(new DeferredTaskRunnable(this));
		javax.swing.SwingUtilities.invokeLater(scrollTask);
	}

	private void SizeLayer(PageLayer layer) {
		java.awt.Dimension page = GetPageSize();
		java.awt.Dimension size = new java.awt.Dimension(page.width + 3, page.height + 3);
		layer.setSize(size);
		layer.setPreferredSize(size);
		layer.setMinimumSize(size);
		layer.setMaximumSize(size);
	}

	/// <summary>
	/// Lays the pages out again (sizes of the page panel and the view) and then places the
	/// visible pages. With validateNow the viewport is validated at once, so scrolling can
	/// follow right away.
	/// </summary>
	internal virtual void RebuildPanel(bool validateNow) {
		java.awt.Dimension cell = GetPageCellSize();
		int perRow = GetPagesPerRow();
		int first = IsContinuousView() ? 1 : RowStart(currentPage);
		int last = java.lang.Math.max(LastLaidOutPage(), first);
		int rows = (last - first) / perRow + 1;
		java.awt.Dimension pagesSize = new java.awt.Dimension(perRow * cell.width + Gap, rows * cell.height + Gap);
		java.awt.Dimension extent = getViewport().getExtentSize();
		int x = java.lang.Math.max(0, (extent.width - pagesSize.width) / 2);
		pagesPanel.setBounds(x, 0, pagesSize.width, pagesSize.height);
		pagesPanel.setPreferredSize(pagesSize);
		java.awt.Dimension viewSize = new java.awt.Dimension(java.lang.Math.max(pagesSize.width, extent.width), pagesSize.height);
		viewportPanel.setPreferredSize(viewSize);
		viewportPanel.setSize(viewSize);
		RefreshLayout();
		if (validateNow) {
			getViewport().validate();
		} else {
			revalidate();
		}
		repaint();
	}

	/// <summary>
	/// Places the pages that are in view into the page panel, starts fetching those without
	/// data and lets the others go.
	/// </summary>
	private void RefreshLayout() {
		if (renderData == null || currentPage < 1) {
			return;
		}
		java.awt.Rectangle view = viewportPanel.getVisibleRect();
		int first;
		int last;
		if (IsContinuousView()) {
			first = GetPageAtScroll(view.x, view.y);
			last = java.lang.Math.min(GetPageAtScroll(view.x, view.y + view.height) + GetPagesPerRow() - 1, LastLaidOutPage());
		} else {
			first = RowStart(currentPage);
			last = LastLaidOutPage();
		}
		java.util.ArrayList shown = new java.util.ArrayList();
		for (int page = first; page <= last; page++) {
			PageLayer layer = GetOrCreatePage(page);
			shown.add(layer);
			SizeLayer(layer);
			java.awt.Point location = GetPageLocation(page);
			layer.setLocation(location);
			if (layer.getParent() != pagesPanel) {
				pagesPanel.add(layer);
			}
			layer.SetActive(true);
			FetchPage(layer);
		}
		for (int i = 0; i < pagesList.size(); i++) {
			PageLayer layer = (PageLayer)pagesList.get(i);
			if (!shown.contains(layer)) {
				pagesPanel.remove(layer);
				layer.SetActive(false);
			}
		}
		pagesList.clear();
		pagesList.addAll(shown);
		pagesPanel.repaint();
	}

	/// <summary>Queues the fetch of a page without data, once per load.</summary>
	private void FetchPage(PageLayer layer) {
		if (layer.GetReportBytes() != null || layer == thumbnailPage && !finishedLoading && !pendingFlag) {
			return;
		}
		java.lang.Integer key = new java.lang.Integer(layer.GetCurrentPageIndex());
		lock (visiblePages) {
			if (visiblePages.contains(key)) {
				return;
			}
			visiblePages.add(key);
		}
		GetLiveLoader().Enqueue(new PageFetchTask(this, layer));
	}

	/// <summary>The current page follows the scroll position; the pages in view are placed.</summary>
	internal virtual void ReapplyViewport() {
		RefreshLayout();
	}

	internal virtual void SetScrollTarget(java.awt.Rectangle target) {
		scrollTarget = target;
	}

	/// <summary>The view position that shows the target rectangle at the top left, kept inside the view.</summary>
	internal static java.awt.Point ComputeScrollPoint(DocumentView view, java.awt.Rectangle target) {
		java.awt.Dimension size = view.viewportPanel.getSize();
		java.awt.Dimension extent = view.getViewport().getExtentSize();
		int px = java.lang.Math.max(0, java.lang.Math.min(target.x, size.width - extent.width));
		int py = java.lang.Math.max(0, java.lang.Math.min(target.y, size.height - extent.height));
		return new java.awt.Point(px, py);
	}

	/// <summary>The scroll point for the wanted position, kept inside the view.</summary>
	internal virtual java.awt.Point GetScrollPoint(int px, int py) {
		return ComputeScrollPoint(this, new java.awt.Rectangle(px, py, 1, 1));
	}

	/// <summary>Scrolls to the point; with updatePage the current page follows.</summary>
	internal virtual void ScrollTo(java.awt.Point point, bool updatePage) {
		scrollingProgram = true;
		getViewport().setViewPosition(point);
		scrollingProgram = false;
		if (updatePage) {
			new ScrollPageUpdater(this).run();
		}
		RefreshLayout();
	}

	/// <summary>Scrolls so that the rectangle (view coordinates) is shown.</summary>
	internal virtual void ScrollToRect(java.awt.Rectangle target) {
		scrollingProgram = true;
		scrolling = true;
		fitting = true;
		javax.swing.SwingUtilities.invokeLater(new ScrollToRectTask(this, target));
	}

	internal virtual bool IsScrolling() {
		return scrolling;
	}

	internal virtual void SetScrolling(bool value) {
		scrolling = value;
	}

	internal virtual void SetFitting(bool value) {
		fitting = value;
	}

	/// <summary>Page tracking by the scroll listeners: off while a search hit is being shown.</summary>
	internal virtual void SetPageTracking(bool enabled) {
		scrolling = !enabled;
	}

	/// <summary>Sets whether a search hit is being highlighted.</summary>
	internal virtual void SetHighlighting(bool value) {
		highlighting = value;
	}

	/// <summary>Whether the view is ready for the next search hit (no highlighting under way).</summary>
	internal virtual bool IsReadyForHit() {
		return !highlighting;
	}

	/// <summary>Repaints the pages (after highlighting).</summary>
	internal virtual void RepaintPages() {
		for (int i = 0; i < pagesList.size(); i++) {
			((PageLayer)pagesList.get(i)).repaint();
		}
		viewportPanel.repaint();
	}

	// ---- zoom and modes ----

	internal virtual float GetZoomFactor() {
		return zoomFactor;
	}

	internal virtual void SetZoomFactor(float factor) {
		factor = java.lang.Math.max(ReportView.MIN_ZOOM_FACTOR, java.lang.Math.min(ReportView.MAX_ZOOM_FACTOR, factor));
		if (factor == zoomFactor) {
			return;
		}
		float oldZoom = zoomFactor;
		zoomFactor = factor;
		if (defaultCellSize != null) {
			scaledPageSize = new java.awt.Dimension((int)(defaultCellSize.width * factor), (int)(defaultCellSize.height * factor));
		}
		java.util.ArrayList layers = GetCachedPages();
		for (int i = 0; i < layers.size(); i++) {
			((PageLayer)layers.get(i)).SetZoomFactor(factor);
		}
		if (javax.swing.SwingUtilities.isEventDispatchThread()) {
			RebuildPanel(true);
			if (IsContinuousView()) {
				getViewport().setViewPosition(new java.awt.Point(getViewport().getViewPosition().x, GetRowY(currentPage) - Gap));
			}
		} else {
			javax.swing.SwingUtilities.invokeLater(scrollTask);
		}
		((javax.swing.JComponent)reportView).firePropertyChange("ZoomFactor", oldZoom, factor);
	}

	/// <summary>One zoom step in or out along the zoom box presets; also ends any automatic zoom.</summary>
	internal virtual void StepZoom(bool zoomIn) {
		automaticZoomType = 0;
		int[] presets = com.solrivik.viewer.widgets.ZoomComboBox.ZoomPresets;
		float next = zoomIn ? zoomFactor * 2f : zoomFactor / 2f;
		for (int i = 0; i < presets.Length; i++) {
			float preset = presets[i] / 100f;
			if (zoomIn && preset > zoomFactor + 0.001f && preset < next) {
				next = preset;
			} else if (!zoomIn && preset < zoomFactor - 0.001f && preset > next) {
				next = preset;
			}
		}
		SetZoomFactor(next);
	}

	internal virtual int GetAutomaticZoomType() {
		return automaticZoomType;
	}

	internal static int GetAutomaticZoomTypeOf(DocumentView view) {
		return view.automaticZoomType;
	}

	/// <summary>0 none, 1 page width, 2 page height, 3 whole page; the zoom follows the view size.</summary>
	internal virtual void SetAutomaticZoomType(int type) {
		automaticZoomType = type;
		ApplyAutomaticZoom();
	}

	private void ApplyAutomaticZoom() {
		if (automaticZoomType == 0 || defaultCellSize == null) {
			return;
		}
		java.awt.Dimension extent = getViewport().getExtentSize();
		if (extent.width <= 0 || extent.height <= 0) {
			return;
		}
		int perRow = GetPagesPerRow();
		float widthZoom = (extent.width - Gap * (perRow + 1) - 3 * perRow) / (float)(defaultCellSize.width * perRow);
		float heightZoom = (extent.height - Gap * 2 - 3) / (float)defaultCellSize.height;
		float zoom;
		switch (automaticZoomType) {
			case 1:
				zoom = widthZoom;
				break;
			case 2:
				zoom = heightZoom;
				break;
			default:
				zoom = java.lang.Math.min(widthZoom, heightZoom);
				break;
		}
		if (zoom > 0f) {
			SetZoomFactor(zoom);
		}
	}

	public virtual int GetViewMode() {
		return viewMode;
	}

	public virtual void SetViewMode(int newMode) {
		if (newMode != 1 && newMode != 2 && newMode != 4 && newMode != 8 || newMode == viewMode) {
			return;
		}
		int oldMode = viewMode;
		viewMode = newMode;
		ApplyAutomaticZoom();
		if (currentPage >= 1) {
			ShowPage(currentPage, true);
		}
		((javax.swing.JComponent)reportView).firePropertyChange("ViewMode", oldMode, newMode);
	}

	internal virtual int GetMode() {
		return mode;
	}

	/// <summary>The mouse mode: 1 hand, 2 text select, 3 snapshot. A new mode clears the selection.</summary>
	internal virtual void SetMode(int newMode) {
		mode = newMode;
		selectionRect = new java.awt.Rectangle();
		ClearTextSelection();
		setCursor(GetCursorForMode());
		viewportPanel.setCursor(GetCursorForMode());
	}

	internal virtual java.awt.Cursor GetCursorForMode() {
		switch (mode) {
			case 2:
				return java.awt.Cursor.getPredefinedCursor(java.awt.Cursor.TEXT_CURSOR);
			case 3:
				return java.awt.Cursor.getPredefinedCursor(java.awt.Cursor.CROSSHAIR_CURSOR);
			default:
				return java.awt.Cursor.getPredefinedCursor(java.awt.Cursor.HAND_CURSOR);
		}
	}

	/// <summary>The cursor over a page: the wait cursor until the first page is in, else the mode's cursor.</summary>
	internal virtual java.awt.Cursor GetPageCursor() {
		if (GetLoadingStatus() == ReportView.STATUS_INITIALIZED && renderData != null) {
			return java.awt.Cursor.getPredefinedCursor(java.awt.Cursor.WAIT_CURSOR);
		}
		return GetCursorForMode();
	}

	// ---- mouse, selection, marks ----

	internal virtual java.awt.@event.MouseListener GetMouseListener() {
		return mouseListener;
	}

	/// <summary>The drag handler (selection, snapshot, panning).</summary>
	internal virtual SelectionDragHandler GetDragHandler() {
		return motionHandler;
	}

	internal virtual void SetPressedX(int value) {
		pressedX = value;
	}

	internal virtual void SetPressedY(int value) {
		pressedY = value;
	}

	internal virtual int GetPressedY() {
		return pressedY;
	}

	/// <summary>The pressed x (view coordinates).</summary>
	internal virtual int GetPressedX() {
		return pressedX;
	}

	internal virtual void SetPanMode(bool value) {
		panMode = value;
	}

	/// <summary>Hand tool: scrolls by the distance the mouse moved since the last point.</summary>
	internal virtual void PanBy(java.awt.@event.MouseEvent e, int lastX, int lastY) {
		int px = e.getX() + viewportPanel.getX();
		int py = e.getY() + viewportPanel.getY();
		java.awt.Point position = getViewport().getViewPosition();
		getViewport().setViewPosition(GetScrollPoint(position.x + lastX - px, position.y + lastY - py));
	}

	/// <summary>Clears the text selection of every page.</summary>
	internal virtual void ClearTextSelection() {
		java.util.ArrayList layers = GetCachedPages();
		for (int i = 0; i < layers.size(); i++) {
			PageLayer layer = (PageLayer)layers.get(i);
			layer.SetClipArea(new java.awt.geom.Area());
			layer.GetListeners().clear();
			layer.repaint();
		}
	}

	/// <summary>Clears the marked group area, the selection and the highlights of all pages.</summary>
	internal virtual void ResetPageAreas() {
		selectedNode = null;
		markStartY = -2f;
		markEndY = -2f;
		markFirstPage = 0;
		markLastPage = 0;
		selectionRect = new java.awt.Rectangle();
		ClearTextSelection();
		java.util.ArrayList layers = GetCachedPages();
		for (int i = 0; i < layers.size(); i++) {
			javax.swing.SwingUtilities.invokeLater(new DeferredActionTask(this, (PageLayer)layers.get(i)));
		}
	}

	/// <summary>
	/// Moves the view to a group of the group tree and marks its area. The node's top and height
	/// are twips from the top of the report, whose pages follow one another.
	/// </summary>
	internal virtual void ShowGroup(GroupTreeNode node) {
		if (node == null) {
			return;
		}
		java.awt.Dimension size = defaultCellSize != null ? defaultCellSize : DefaultPageSize;
		float pageHeight = size.height * 15f;
		float top = node.GetTop();
		float bottom = top + node.GetHeight();
		selectedNode = node;
		markFirstPage = (int)(top / pageHeight) + 1;
		markStartY = (top - (markFirstPage - 1) * pageHeight) / 15f;
		markLastPage = (int)(bottom / pageHeight) + 1;
		markEndY = (bottom - (markLastPage - 1) * pageHeight) / 15f;
		ShowPage(markFirstPage, false);
		java.awt.Point page = GetPageLocation(markFirstPage);
		java.awt.Dimension extent = getViewport().getExtentSize();
		int targetX = pagesPanel.getX() + page.x + (int)(node.GetLeft() / 15f * zoomFactor) - Gap;
		int targetY = page.y + (int)(markStartY * zoomFactor) - Gap;
		ScrollToRect(new java.awt.Rectangle(targetX, targetY, extent.width, extent.height));
		java.util.ArrayList layers = GetCachedPages();
		for (int i = 0; i < layers.size(); i++) {
			javax.swing.SwingUtilities.invokeLater(new DeferredActionTask(this, (PageLayer)layers.get(i)));
		}
	}

	/// <summary>The group whose area is marked.</summary>
	internal virtual GroupTreeNode GetSelectedGroup() {
		return selectedNode;
	}

	/// <summary>The y (pixels at zoom 1) where the marked area starts on its first page; -2 when nothing is marked.</summary>
	internal virtual float GetHorizontalPadding() {
		return markStartY;
	}

	/// <summary>The y (pixels at zoom 1) where the marked area ends on its last page; -2 when nothing is marked.</summary>
	internal virtual float GetVerticalPadding() {
		return markEndY;
	}

	/// <summary>The first page of the marked area.</summary>
	internal virtual int GetPageTopMargin() {
		return markFirstPage;
	}

	/// <summary>The last page of the marked area.</summary>
	internal virtual int GetPageLeftMargin() {
		return markLastPage;
	}

	/// <summary>Shows the search hits: the first hit's page is highlighted and scrolled to, on a thread of its own.</summary>
	internal virtual void ShowSearchHits(SearchHit[] hits) {
		new java.lang.Thread(new SearchHighlighter(this, hits)).start();
	}

	/// <summary>
	/// Copies the selection: the selected text runs as text, or else the snapshot rectangle as
	/// an image.
	/// </summary>
	internal virtual void CopyToClipboard() {
		java.lang.StringBuffer text = new java.lang.StringBuffer();
		java.util.ArrayList layers = GetCachedPages();
		for (int i = 0; i < layers.size(); i++) {
			java.util.Vector runs = ((PageLayer)layers.get(i)).GetListeners();
			int lastY = int.MinValue;
			for (int j = 0; j < runs.size(); j++) {
				TextRun run = (TextRun)runs.get(j);
				if (text.length() > 0) {
					text.append(run.y == lastY ? " " : "\n");
				}
				text.append(run.text);
				lastY = run.y;
			}
		}
		if (text.length() > 0) {
			java.awt.datatransfer.StringSelection selection = new java.awt.datatransfer.StringSelection(text.toString());
			java.awt.Toolkit.getDefaultToolkit().getSystemClipboard().setContents(selection, selection);
			return;
		}
		java.awt.Rectangle area = new java.awt.Rectangle(selectionRect);
		if (area.width < 0) {
			area.x += area.width;
			area.width = -area.width;
		}
		if (area.height < 0) {
			area.y += area.height;
			area.height = -area.height;
		}
		if (area.width == 0 || area.height == 0) {
			return;
		}
		java.awt.image.BufferedImage image = new java.awt.image.BufferedImage(area.width, area.height, java.awt.image.BufferedImage.TYPE_INT_RGB);
		java.awt.Graphics2D g = image.createGraphics();
		g.translate(-(area.x - viewportPanel.getX() - pagesPanel.getX()), -(area.y - viewportPanel.getY() - pagesPanel.getY()));
		pagesPanel.paint(g);
		g.dispose();
		ImageTransferable.CopyImageToClipboard(image);
	}

	// ---- listeners and timers ----

	/// <summary>Starts the keep-alive timer again (the view became current).</summary>
	internal virtual void Register() {
		if (renderData != null && !refreshTimer.isRunning()) {
			refreshTimer.start();
		}
	}

	/// <summary>Stops the timers (the view is no longer current).</summary>
	internal virtual void Unregister() {
		refreshTimer.stop();
		scrollTimer.stop();
	}

	// ---- accessors for the helper classes ----

	internal static int GetCurrentPageOf(DocumentView view) {
		return view.currentPage;
	}

	internal static int SetCurrentPage(DocumentView view, int page) {
		view.currentPage = page;
		return page;
	}

	internal static int GetPageCount(DocumentView view) {
		return view.pageCount;
	}

	/// <summary>Sets the page count and tells the listeners.</summary>
	internal static void SetPageCount(DocumentView view, int count) {
		int oldCount = view.pageCount;
		view.pageCount = count;
		if (oldCount != count) {
			((javax.swing.JComponent)view.reportView).firePropertyChange("TotalPageCount", oldCount, count);
		}
	}

	internal static java.util.HashMap GetPageCache(DocumentView view) {
		return view.pageCache;
	}

	internal static java.util.ArrayList GetPagesList(DocumentView view) {
		return view.pagesList;
	}

	/// <summary>How many pages a selection can reach: the pages placed in the page panel (they follow the first one, see GetPageAtScroll).</summary>
	internal static int GetPagesListSize(DocumentView view) {
		return view.pagesList.size();
	}

	internal static java.util.ArrayList GetVisiblePages(DocumentView view) {
		return view.visiblePages;
	}

	internal static PageLayer GetThumbnailPage(DocumentView view) {
		return view.thumbnailPage;
	}

	internal static RenderData GetRenderData(DocumentView view) {
		return view.renderData;
	}

	internal static ReportLoader GetReportLoaderOf(DocumentView view) {
		return view.GetLiveLoader();
	}

	internal static SwingReportView GetReportViewOf(DocumentView view) {
		return view.reportView;
	}

	internal static bool IsLoadingOf(DocumentView view) {
		return view.loading;
	}

	internal static bool IsFinishedLoadingOf(DocumentView view) {
		return view.finishedLoading;
	}

	internal static void SetFinishedLoading(DocumentView view, bool value) {
		view.finishedLoading = value;
	}

	internal static void SetPendingFlag(DocumentView view, bool value) {
		view.pendingFlag = value;
	}

	internal static java.lang.Runnable GetScrollTask(DocumentView view) {
		return view.scrollTask;
	}

	internal static java.lang.Runnable GetRefreshTask(DocumentView view) {
		return view.refreshTask;
	}

	internal static java.lang.Runnable GetLayoutTask(DocumentView view) {
		return view.layoutTask;
	}

	internal static java.lang.Runnable GetLayoutDoneTask(DocumentView view) {
		return view.layoutDoneTask;
	}

	internal static java.lang.Runnable GetUpdateTask(DocumentView view) {
		return view.updateTask;
	}

	internal static javax.swing.Timer GetScrollTimer(DocumentView view) {
		return view.scrollTimer;
	}

	internal static javax.swing.Timer GetRefreshTimer(DocumentView view) {
		return view.refreshTimer;
	}

	internal static java.awt.@event.ActionListener GetCursorBlinkListener(DocumentView view) {
		return view.cursorBlinkListener;
	}

	internal static SelectionDragHandler GetMotionHandler(DocumentView view) {
		return view.motionHandler;
	}

	internal static long GetRefreshTickOf(DocumentView view) {
		return view.refreshTick;
	}

	internal static void SetRefreshTick(DocumentView view, long tick) {
		view.refreshTick = tick;
	}

	internal static int GetScrollStep(DocumentView view) {
		return view.scrollStep;
	}

	internal static void SetScrollStep(DocumentView view, int step) {
		view.scrollStep = step;
	}

	internal static bool IsScrollingProgramOf(DocumentView view) {
		return view.scrollingProgram;
	}

	internal static void SetScrollingProgram(DocumentView view, bool value) {
		view.scrollingProgram = value;
	}

	internal static java.awt.Rectangle GetSelectionRect(DocumentView view) {
		return view.selectionRect;
	}

	internal static void SetSelectionRect(DocumentView view, java.awt.Rectangle rect) {
		view.selectionRect = rect;
	}

	/// <summary>Sets the selection rectangle (view coordinates, size may be negative).</summary>
	internal static void SetSelectionRectAfterDrag(DocumentView view, java.awt.Rectangle rect) {
		view.selectionRect = rect;
		view.mouseDragging = false;
	}

	/// <summary>Clears the text selection of every page before it is built again.</summary>
	internal static void ClearTextSelectionOf(DocumentView view) {
		view.ClearTextSelection();
	}

	internal static void SetCustomWheel(DocumentView view, bool value) {
		view.customWheel = value;
	}

	internal static void SetMouseDragging(DocumentView view, bool value) {
		view.mouseDragging = value;
	}

	/// <summary>Whether listeners were last told that the end of the report is shown.</summary>
	internal static bool IsAtEnd(DocumentView view) {
		return view.atEnd;
	}

	internal static void SetAtEnd(DocumentView view, bool value) {
		view.atEnd = value;
	}

	internal static void RefreshLayoutOf(DocumentView view) {
		view.RefreshLayout();
	}

	/// <summary>The popup trigger on the page area: a menu to copy or clear the selection.</summary>
	internal static void HandleMouseEvent(DocumentView view, java.awt.@event.MouseEvent e) {
		javax.swing.JPopupMenu menu = new javax.swing.JPopupMenu();
		javax.swing.JMenuItem copy = new javax.swing.JMenuItem(com.solrivik.viewer.i18n.Localizer.GetString("popup.copy"));
		copy.addActionListener(new ViewRefreshListener(view));
		menu.add(copy);
		javax.swing.JMenuItem clear = new javax.swing.JMenuItem(com.solrivik.viewer.i18n.Localizer.GetString("popup.clear_selection"));
		clear.addActionListener(new ResetAndRepaintListener(view));
		menu.add(clear);
		menu.show(e.getComponent(), e.getX(), e.getY());
	}

	/// <summary>Draws the snapshot rectangle over the pages.</summary>
	internal static void PaintPage(DocumentView view, java.awt.Graphics g) {
		java.awt.Rectangle rect = view.selectionRect;
		// While a snapshot is taken (mouseDragging) the rectangle is left out of the picture.
		if (view.mode != 3 || view.mouseDragging || rect == null || rect.width == 0 && rect.height == 0) {
			return;
		}
		int left = java.lang.Math.min(rect.x, rect.x + rect.width) - view.viewportPanel.getX();
		int top = java.lang.Math.min(rect.y, rect.y + rect.height) - view.viewportPanel.getY();
		g.setColor(java.awt.Color.BLUE);
		g.drawRect(left, top, java.lang.Math.abs(rect.width), java.lang.Math.abs(rect.height));
	}

	protected DocumentView(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {
	}

	/// <summary>
	/// The report loader: runs the PageLoader, page fetches and the keep-alive task one after
	/// another; pageCount is the page count it found.
	/// </summary>
	internal sealed class ReportLoader : DataFetchWorker {
		internal int pageCount;

		internal ReportLoader(DocumentView view, javax.swing.JComponent owner) : base(view, owner) {
		}
	}

	/// <summary>Clears the load flags before a new PageLoader runs.</summary>
	private sealed class LoadResetTask : java.lang.Object, java.lang.Runnable {
		private readonly DocumentView view;

		internal LoadResetTask(DocumentView view) {
			this.view = view;
		}

		public void run() {
			int oldStatus = view.GetLoadingStatus();
			view.loading = false;
			view.loadCanceled = false;
			view.finishedLoading = false;
			view.pendingFlag = false;
			lock (view.visiblePages) {
				view.visiblePages.clear();
			}
			if (oldStatus != view.GetLoadingStatus()) {
				((javax.swing.JComponent)view.reportView).firePropertyChange("LoadingStatus", oldStatus, view.GetLoadingStatus());
			}
		}
	}

	/// <summary>Fetches and renders one page on the report loader.</summary>
	private sealed class PageFetchTask : java.lang.Object, java.lang.Runnable {
		private readonly DocumentView view;
		private readonly PageLayer layer;

		internal PageFetchTask(DocumentView view, PageLayer layer) {
			this.view = view;
			this.layer = layer;
		}

		public void run() {
			if (view.IsLoadCanceled() || view.IsLoading() || layer.GetReportBytes() != null) {
				return;
			}
			layer.StartRendering(false);
		}
	}

	/// <summary>
	/// Asks the render data for the page count (the server may answer only when the report is
	/// done), then marks loading finished.
	/// </summary>
	private sealed class PageCountTask : java.lang.Object, java.lang.Runnable {
		private readonly DocumentView view;

		internal PageCountTask(DocumentView view) {
			this.view = view;
		}

		public void run() {
			try {
				int count = view.renderData.GetPageCount();
				if (view.IsLoading() || view.IsLoadCanceled()) {
					return;
				}
				view.GetLiveLoader().pageCount = count;
				int oldStatus = view.GetLoadingStatus();
				DocumentView.SetPageCount(view, count);
				view.finishedLoading = true;
				((javax.swing.JComponent)view.reportView).firePropertyChange("LoadingStatus", oldStatus, view.GetLoadingStatus());
				javax.swing.SwingUtilities.invokeLater(view.scrollTask);
				javax.swing.SwingUtilities.invokeLater(view.layoutDoneTask);
			} catch (System.Exception ex) {
				if (!view.IsLoadCanceled()) {
					view.ShowError(ex);
				}
			}
		}
	}

	/// <summary>Reloads the tabs of the navigation view (group tree) on the event thread.</summary>
	private sealed class GroupTreeReloadTask : java.lang.Object, java.lang.Runnable {
		private readonly SwingReportView reportView;

		internal GroupTreeReloadTask(SwingReportView reportView) {
			this.reportView = reportView;
		}

		public void run() {
			reportView.GetSwingNavigationView().Reload();
		}
	}
}
}
