/*
 * On each resize, sets the view's automatic zoom type again to its current value and then
 * reapplies the viewport; a ViewerException from the zoom step is swallowed so the viewport is
 * still reapplied.
 */
using global::com.solrivik.viewer;

namespace com.solrivik.viewer {
    internal sealed class ResizeZoomListener : global::java.awt.@event.ComponentAdapter {
        private DocumentView view;

        internal ResizeZoomListener(DocumentView view) {
            this.view = view;
        }

        public override void componentResized(global::java.awt.@event.ComponentEvent e) {
            try {
                this.view.SetAutomaticZoomType(DocumentView.GetAutomaticZoomTypeOf(view));
            }
            catch (global::com.solrivik.viewer.ViewerException) {
            }
            this.view.ReapplyViewport();
        }
    }
}
