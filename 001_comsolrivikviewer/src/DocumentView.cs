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
}
