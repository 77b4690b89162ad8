// Stand-in for IKVM's Java class library (javax.swing.JScrollPane, JViewport, JScrollBar, Scrollable): the viewport
// shows its view at the view position; the scroll bars' models follow the view size, viewport extent and position,
// and moving a scroll bar moves the view (firing adjustment and change events as Swing does).
using System.Collections.Generic;
using java.awt;
using java.awt.@event;
using javax.swing.@event;
using javax.swing.border;
using static javax.swing.ScrollPaneConstants.__Fields;

namespace javax.swing
{
	/// <summary>
	/// The scroll pane's private Synchronizer listens to the viewport and to both scroll bar models
	/// and copies each change across, with a busy flag that stops the copy from echoing back.
	/// ScrollPaneLayout reads the viewport, bars and headers straight from the pane instead of from
	/// components registered with it.
	/// </summary>
	public interface Scrollable
	{
		Dimension getPreferredScrollableViewportSize();
		int getScrollableUnitIncrement(Rectangle visibleRect, int orientation, int direction);
		int getScrollableBlockIncrement(Rectangle visibleRect, int orientation, int direction);
		bool getScrollableTracksViewportWidth();
		bool getScrollableTracksViewportHeight();
	}

	public class JViewport : JComponent
	{

		private readonly List<ChangeListener> changeListeners = new List<ChangeListener>();

		public JViewport()
		{
			setLayout(new ViewportLayout());
			setOpaque(true);
		}

		public override string getUIClassID() => "ViewportUI";

		public virtual Component getView() => getComponentCount() > 0 ? getComponent(0) : null;

		public virtual void setView(Component view)
		{
			int n = getComponentCount();
			for (int i = n - 1; i >= 0; i--) remove(getComponent(i));
			if (view != null)
			{
				base.addImpl(view, null, -1);
				view.setLocation(0, 0);
			}
			revalidate();
			repaint();
			fireStateChanged();
		}

		protected internal override void addImpl(Component child, object constraints, int index)
		{
			setView(child);
		}

		/// <summary>
		/// In this stub the view's current size is returned whenever either side is non-zero, and
		/// the preferred size only for a 0x0 view. Swing instead returns the preferred size until
		/// setViewSize has been called and the current size after that.
		/// </summary>
		public virtual Dimension getViewSize()
		{
			Component view = getView();
			if (view == null) return new Dimension(0, 0);
			Dimension size = view.getSize();
			return size.width > 0 || size.height > 0 ? size : view.getPreferredSize();
		}

		public virtual void setViewSize(Dimension newSize)
		{
			Component view = getView();
			if (view == null) return;
			Dimension old = view.getSize();
			if (old.width != newSize.width || old.height != newSize.height)
			{
				view.setSize(newSize.width, newSize.height);
				fireStateChanged();
			}
		}

		public virtual Point getViewPosition()
		{
			Component view = getView();
			if (view == null) return new Point(0, 0);
			Point p = view.getLocation();
			return new Point(-p.x, -p.y);
		}

		public virtual void setViewPosition(Point p)
		{
			Component view = getView();
			if (view == null) return;
			Point old = view.getLocation();
			if (old.x != -p.x || old.y != -p.y)
			{
				view.setLocation(-p.x, -p.y);
				fireStateChanged();
				repaint();
			}
		}

		public virtual Dimension getExtentSize() => getSize();

		public virtual Rectangle getViewRect()
		{
			Point p = getViewPosition();
			Dimension e = getExtentSize();
			return new Rectangle(p.x, p.y, e.width, e.height);
		}

		public override void scrollRectToVisible(Rectangle contentRect)
		{
			Component view = getView();
			if (view == null) return;
			validate();
			Dimension extent = getExtentSize();
			Point pos = getViewPosition();
			// contentRect is in this viewport's coordinates (the view's own origin is at -pos).
			int x = pos.x + contentRect.x;
			int y = pos.y + contentRect.y;
			int nx = pos.x;
			int ny = pos.y;
			if (x < nx) nx = x;
			else if (x + contentRect.width > nx + extent.width) nx = System.Math.Min(x, x + contentRect.width - extent.width);
			if (y < ny) ny = y;
			else if (y + contentRect.height > ny + extent.height) ny = System.Math.Min(y, y + contentRect.height - extent.height);
			Dimension viewSize = getViewSize();
			nx = System.Math.Max(0, System.Math.Min(nx, viewSize.width - extent.width));
			ny = System.Math.Max(0, System.Math.Min(ny, viewSize.height - extent.height));
			setViewPosition(new Point(nx, ny));
		}

		public virtual void addChangeListener(ChangeListener l) { if (l != null) lock (changeListeners) changeListeners.Add(l); }
		public virtual void removeChangeListener(ChangeListener l) { lock (changeListeners) changeListeners.Remove(l); }
		public virtual ChangeListener[] getChangeListeners() { lock (changeListeners) return changeListeners.ToArray(); }

		protected internal virtual void fireStateChanged()
		{
			ChangeListener[] copy = getChangeListeners();
			ChangeEvent e = new ChangeEvent(this);
			for (int i = copy.Length - 1; i >= 0; i--) copy[i].stateChanged(e);
		}

		public override void setBounds(int x, int y, int w, int h)
		{
			Dimension old = getSize();
			base.setBounds(x, y, w, h);
			if (old.width != w || old.height != h) fireStateChanged();
		}
	}

	public class ViewportLayout : java.lang.Object, LayoutManager, java.io.Serializable
	{
		public virtual void addLayoutComponent(string name, Component c) { }
		public virtual void removeLayoutComponent(Component c) { }

		public virtual Dimension preferredLayoutSize(Container parent)
		{
			Component view = ((JViewport)parent).getView();
			if (view == null) return new Dimension(0, 0);
			if (view is Scrollable s) return s.getPreferredScrollableViewportSize();
			return view.getPreferredSize();
		}

		public virtual Dimension minimumLayoutSize(Container parent) => new Dimension(4, 4);

		public virtual void layoutContainer(Container parent)
		{
			JViewport vp = (JViewport)parent;
			Component view = vp.getView();
			if (view == null) return;
			Scrollable sv = view as Scrollable;
			Dimension pref = view.getPreferredSize();
			Dimension extent = vp.getExtentSize();
			Dimension size = new Dimension(pref.width, pref.height);
			if (sv != null)
			{
				if (sv.getScrollableTracksViewportWidth()) size.width = extent.width;
				if (sv.getScrollableTracksViewportHeight()) size.height = extent.height;
			}
			else
			{
				// A view smaller than the viewport is stretched to fill it.
				size.width = System.Math.Max(size.width, extent.width);
				size.height = System.Math.Max(size.height, extent.height);
			}
			Point pos = vp.getViewPosition();
			if (pos.x + extent.width > size.width) pos.x = System.Math.Max(0, size.width - extent.width);
			if (pos.y + extent.height > size.height) pos.y = System.Math.Max(0, size.height - extent.height);
			vp.setViewPosition(pos);
			vp.setViewSize(size);
		}
	}

	public class JScrollBar : JComponent, Adjustable
	{
		public const int HORIZONTAL = 0;
		public const int VERTICAL = 1;

		protected internal BoundedRangeModel model;
		protected internal int orientation;
		protected internal int unitIncrement = 1;
		protected internal int blockIncrement;
		private readonly List<AdjustmentListener> adjustmentListeners = new List<AdjustmentListener>();
		private readonly ModelListener modelListener;

		/// <summary>
		/// The orientation is stored without checking it. Swing throws IllegalArgumentException for
		/// anything other than HORIZONTAL or VERTICAL, here and in setOrientation.
		/// </summary>
		public JScrollBar(int orientation, int value, int extent, int min, int max)
		{
			modelListener = new ModelListener(this);
			this.orientation = orientation;
			blockIncrement = extent == 0 ? 1 : extent;
			setModel(new DefaultBoundedRangeModel(value, extent, min, max));
		}

		public JScrollBar(int orientation) : this(orientation, 0, 10, 0, 100) { }
		public JScrollBar() : this(VERTICAL) { }

		public override string getUIClassID() => "ScrollBarUI";

		public virtual int getOrientation() => orientation;

		public virtual void setOrientation(int orientation)
		{
			int old = this.orientation;
			this.orientation = orientation;
			firePropertyChange("orientation", old, orientation);
			revalidate();
		}

		public virtual BoundedRangeModel getModel() => model;

		public virtual void setModel(BoundedRangeModel newModel)
		{
			BoundedRangeModel old = model;
			old?.removeChangeListener(modelListener);
			model = newModel;
			newModel?.addChangeListener(modelListener);
			firePropertyChange("model", old, newModel);
		}

		public virtual int getUnitIncrement(int direction) => unitIncrement;
		public virtual int getUnitIncrement() => unitIncrement;
		public virtual void setUnitIncrement(int unitIncrement) { int old = this.unitIncrement; this.unitIncrement = unitIncrement; firePropertyChange("unitIncrement", old, unitIncrement); }
		public virtual int getBlockIncrement(int direction) => blockIncrement;
		public virtual void setBlockIncrement(int blockIncrement) { int old = this.blockIncrement; this.blockIncrement = blockIncrement; firePropertyChange("blockIncrement", old, blockIncrement); }
		public virtual int getValue() => model.getValue();
		public virtual void setValue(int value) => model.setValue(value);
		public virtual int getVisibleAmount() => model.getExtent();
		public virtual int getMinimum() => model.getMinimum();
		public virtual void setMinimum(int minimum) => model.setMinimum(minimum);
		public virtual int getMaximum() => model.getMaximum();
		public virtual void setMaximum(int maximum) => model.setMaximum(maximum);
		public virtual bool getValueIsAdjusting() => model.getValueIsAdjusting();
		public virtual void setValueIsAdjusting(bool b) => model.setValueIsAdjusting(b);

		public virtual void setValues(int newValue, int newExtent, int newMin, int newMax)
		{
			model.setRangeProperties(newValue, newExtent, newMin, newMax, model.getValueIsAdjusting());
		}

		public virtual void addAdjustmentListener(AdjustmentListener l) { if (l != null) lock (adjustmentListeners) adjustmentListeners.Add(l); }
		public virtual AdjustmentListener[] getAdjustmentListeners() { lock (adjustmentListeners) return adjustmentListeners.ToArray(); }

		protected internal virtual void fireAdjustmentValueChanged(int id, int type, int value)
		{
			AdjustmentListener[] copy = getAdjustmentListeners();
			if (copy.Length == 0) return;
			AdjustmentEvent e = new AdjustmentEvent(this, id, type, value, getValueIsAdjusting());
			for (int i = copy.Length - 1; i >= 0; i--) copy[i].adjustmentValueChanged(e);
		}

		public override Dimension getPreferredSize()
		{
			if (isPreferredSizeSet()) return base.getPreferredSize();
			// A fixed 17-pixel thickness and 48-pixel length are used. In Swing the unset
			// preferred size comes from the installed look and feel's scroll bar UI.
			return orientation == VERTICAL ? new Dimension(17, 48) : new Dimension(48, 17);
		}

		public override Dimension getMinimumSize() => isMinimumSizeSet() ? base.getMinimumSize() : getPreferredSize();

		public override Dimension getMaximumSize()
		{
			if (isMaximumSizeSet()) return base.getMaximumSize();
			return orientation == VERTICAL ? new Dimension(17, short.MaxValue) : new Dimension(short.MaxValue, 17);
		}

		private sealed class ModelListener : java.lang.Object, ChangeListener
		{
			private readonly JScrollBar bar;

			internal ModelListener(JScrollBar bar)
			{
				this.bar = bar;
			}

			public void stateChanged(ChangeEvent e)
			{
				bar.fireAdjustmentValueChanged(AdjustmentEvent.ADJUSTMENT_VALUE_CHANGED, AdjustmentEvent.TRACK, bar.getValue());
				bar.repaint();
			}
		}
	}

	public class JScrollPane : JComponent, ScrollPaneConstants
	{
		public const int VERTICAL_SCROLLBAR_AS_NEEDED = 20;
		public const int VERTICAL_SCROLLBAR_NEVER = 21;
		public const int VERTICAL_SCROLLBAR_ALWAYS = 22;
		public const int HORIZONTAL_SCROLLBAR_AS_NEEDED = 30;
		public const int HORIZONTAL_SCROLLBAR_NEVER = 31;
		public const int HORIZONTAL_SCROLLBAR_ALWAYS = 32;

		protected internal int verticalScrollBarPolicy;
		protected internal int horizontalScrollBarPolicy;
		protected internal JViewport viewport;
		protected internal JScrollBar verticalScrollBar;
		protected internal JScrollBar horizontalScrollBar;
		protected internal JViewport columnHeader;
		protected internal JViewport rowHeader;
		private Border viewportBorder;
		private bool wheelScrollingEnabled = true;
		private readonly Synchronizer sync;

		public JScrollPane(Component view, int vsbPolicy, int hsbPolicy)
		{
			sync = new Synchronizer(this);
			setLayout(new ScrollPaneLayout());
			setVerticalScrollBarPolicy(vsbPolicy);
			setHorizontalScrollBarPolicy(hsbPolicy);
			setViewport(createViewport());
			setVerticalScrollBar(createVerticalScrollBar());
			setHorizontalScrollBar(createHorizontalScrollBar());
			if (view != null) setViewportView(view);
			setBorder(UIManager.getBorder("ScrollPane.border"));
			setOpaque(true);
		}

		public JScrollPane(Component view) : this(view, VERTICAL_SCROLLBAR_AS_NEEDED, HORIZONTAL_SCROLLBAR_AS_NEEDED) { }
		public JScrollPane(int vsbPolicy, int hsbPolicy) : this(null, vsbPolicy, hsbPolicy) { }
		public JScrollPane() : this(null, VERTICAL_SCROLLBAR_AS_NEEDED, HORIZONTAL_SCROLLBAR_AS_NEEDED) { }

		protected JScrollPane(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : this() { }

		public override string getUIClassID() => "ScrollPaneUI";

		protected internal virtual JViewport createViewport() => new JViewport();

		public virtual JScrollBar createVerticalScrollBar() => new ScrollBar(this, JScrollBar.VERTICAL);

		public virtual JScrollBar createHorizontalScrollBar() => new ScrollBar(this, JScrollBar.HORIZONTAL);

		public virtual int getVerticalScrollBarPolicy() => verticalScrollBarPolicy;

		/// <summary>
		/// Any int is accepted here. Swing throws IllegalArgumentException for a value other than
		/// the three VERTICAL_SCROLLBAR_* constants, and setHorizontalScrollBarPolicy does the same
		/// with the HORIZONTAL_SCROLLBAR_* constants.
		/// </summary>
		public virtual void setVerticalScrollBarPolicy(int policy)
		{
			int old = verticalScrollBarPolicy;
			verticalScrollBarPolicy = policy;
			firePropertyChange("verticalScrollBarPolicy", old, policy);
			revalidate();
			repaint();
		}

		public virtual int getHorizontalScrollBarPolicy() => horizontalScrollBarPolicy;

		public virtual void setHorizontalScrollBarPolicy(int policy)
		{
			int old = horizontalScrollBarPolicy;
			horizontalScrollBarPolicy = policy;
			firePropertyChange("horizontalScrollBarPolicy", old, policy);
			revalidate();
			repaint();
		}

		public virtual JViewport getViewport() => viewport;

		public virtual void setViewport(JViewport newViewport)
		{
			JViewport old = viewport;
			if (old != null)
			{
				old.removeChangeListener(sync);
				remove(old);
			}
			viewport = newViewport;
			if (newViewport != null)
			{
				add(newViewport, "VIEWPORT");
				newViewport.addChangeListener(sync);
			}
			firePropertyChange("viewport", old, newViewport);
			revalidate();
			repaint();
		}

		public virtual void setViewportView(Component view)
		{
			if (getViewport() == null) setViewport(createViewport());
			getViewport().setView(view);
		}

		public virtual JScrollBar getVerticalScrollBar() => verticalScrollBar;

		public virtual void setVerticalScrollBar(JScrollBar bar)
		{
			JScrollBar old = verticalScrollBar;
			if (old != null)
			{
				old.getModel().removeChangeListener(sync);
				remove(old);
			}
			verticalScrollBar = bar;
			if (bar != null)
			{
				add(bar, "VERTICAL_SCROLLBAR");
				bar.getModel().addChangeListener(sync);
			}
			firePropertyChange("verticalScrollBar", old, bar);
			revalidate();
		}

		public virtual JScrollBar getHorizontalScrollBar() => horizontalScrollBar;

		public virtual void setHorizontalScrollBar(JScrollBar bar)
		{
			JScrollBar old = horizontalScrollBar;
			if (old != null)
			{
				old.getModel().removeChangeListener(sync);
				remove(old);
			}
			horizontalScrollBar = bar;
			if (bar != null)
			{
				add(bar, "HORIZONTAL_SCROLLBAR");
				bar.getModel().addChangeListener(sync);
			}
			firePropertyChange("horizontalScrollBar", old, bar);
			revalidate();
		}

		public virtual Border getViewportBorder() => viewportBorder;

		public virtual void setViewportBorder(Border border)
		{
			Border old = viewportBorder;
			viewportBorder = border;
			firePropertyChange("viewportBorder", old, border);
		}

		public virtual void setWheelScrollingEnabled(bool handleWheel)
		{
			bool old = wheelScrollingEnabled;
			wheelScrollingEnabled = handleWheel;
			firePropertyChange("wheelScrollingEnabled", old, handleWheel);
		}

		public virtual JViewport getRowHeader() => rowHeader;
		public virtual JViewport getColumnHeader() => columnHeader;

		protected internal override void processMouseWheelEvent(MouseWheelEvent e)
		{
			// The stub always moves the vertical bar by unit increments, whatever the event's
			// scroll type and even if that bar is hidden. In Swing the look and feel's wheel
			// handler also does block scrolling and scrolls the horizontal bar when no vertical
			// bar is shown.
			base.processMouseWheelEvent(e);
			if (!wheelScrollingEnabled || e.isConsumed() || verticalScrollBar == null) return;
			int units = e.getUnitsToScroll();
			verticalScrollBar.setValue(verticalScrollBar.getValue() + units * verticalScrollBar.getUnitIncrement(units > 0 ? 1 : -1));
			e.consume();
		}

		/// <summary>Keeps the viewport position and the scroll bar models in step.</summary>
		private sealed class Synchronizer : java.lang.Object, ChangeListener
		{
			private readonly JScrollPane pane;
			private bool busy;

			internal Synchronizer(JScrollPane pane)
			{
				this.pane = pane;
			}

			public void stateChanged(ChangeEvent e)
			{
				if (busy) return;
				busy = true;
				try
				{
					JViewport vp = pane.viewport;
					if (vp == null) return;
					if (e.getSource() == vp)
					{
						SyncBars(vp);
					}
					else
					{
						Point p = vp.getViewPosition();
						if (pane.verticalScrollBar != null && e.getSource() == pane.verticalScrollBar.getModel()) p.y = pane.verticalScrollBar.getValue();
						if (pane.horizontalScrollBar != null && e.getSource() == pane.horizontalScrollBar.getModel()) p.x = pane.horizontalScrollBar.getValue();
						vp.setViewPosition(p);
					}
				}
				finally
				{
					busy = false;
				}
			}

			private void SyncBars(JViewport vp)
			{
				Dimension extent = vp.getExtentSize();
				Dimension view = vp.getViewSize();
				Point pos = vp.getViewPosition();
				if (pane.verticalScrollBar != null)
				{
					int ext = System.Math.Max(0, System.Math.Min(extent.height, view.height));
					pane.verticalScrollBar.setValues(System.Math.Max(0, System.Math.Min(pos.y, view.height - ext)), ext, 0, view.height);
				}
				if (pane.horizontalScrollBar != null)
				{
					int ext = System.Math.Max(0, System.Math.Min(extent.width, view.width));
					pane.horizontalScrollBar.setValues(System.Math.Max(0, System.Math.Min(pos.x, view.width - ext)), ext, 0, view.width);
				}
			}
		}

		/// <summary>The scroll bar a scroll pane makes: its increments come from a Scrollable view.</summary>
		protected internal class ScrollBar : JScrollBar
		{
			private readonly JScrollPane pane;
			private bool unitIncrementSet;
			private bool blockIncrementSet;

			public ScrollBar(JScrollPane pane, int orientation) : base(orientation)
			{
				this.pane = pane;
			}

			public override void setUnitIncrement(int unitIncrement)
			{
				unitIncrementSet = true;
				base.setUnitIncrement(unitIncrement);
			}

			public override void setBlockIncrement(int blockIncrement)
			{
				blockIncrementSet = true;
				base.setBlockIncrement(blockIncrement);
			}

			public override int getUnitIncrement(int direction)
			{
				JViewport vp = pane?.getViewport();
				if (!unitIncrementSet && vp != null && vp.getView() is Scrollable s)
				{
					return s.getScrollableUnitIncrement(vp.getViewRect(), getOrientation(), direction);
				}
				return base.getUnitIncrement(direction);
			}

			public override int getBlockIncrement(int direction)
			{
				JViewport vp = pane?.getViewport();
				if (vp == null) return base.getBlockIncrement(direction);
				if (!blockIncrementSet && vp.getView() is Scrollable s)
				{
					return s.getScrollableBlockIncrement(vp.getViewRect(), getOrientation(), direction);
				}
				if (!blockIncrementSet)
				{
					Dimension extent = vp.getExtentSize();
					return getOrientation() == VERTICAL ? extent.height : extent.width;
				}
				return base.getBlockIncrement(direction);
			}
		}
	}

	public class ScrollPaneLayout : java.lang.Object, LayoutManager, ScrollPaneConstants, java.io.Serializable
	{
		/// <summary>
		/// This body is empty, so the layout keeps no record of the components added under VIEWPORT
		/// or the scroll bar keys. Swing's ScrollPaneLayout stores each component under its key and
		/// throws for an unknown key.
		/// </summary>
		public virtual void addLayoutComponent(string name, Component comp) { }
		public virtual void removeLayoutComponent(Component comp) { }

		public virtual Dimension preferredLayoutSize(Container parent)
		{
			JScrollPane sp = (JScrollPane)parent;
			Insets i = sp.getInsets();
			int w = i.left + i.right;
			int h = i.top + i.bottom;
			Dimension extent = null;
			Dimension view = null;
			JViewport vp = sp.getViewport();
			if (vp != null)
			{
				extent = vp.getPreferredSize();
				Component v = vp.getView();
				view = v?.getPreferredSize() ?? new Dimension(0, 0);
			}
			if (extent != null)
			{
				w += extent.width;
				h += extent.height;
			}
			Border vb = sp.getViewportBorder();
			if (vb != null)
			{
				Insets bi = vb.getBorderInsets(parent);
				w += bi.left + bi.right;
				h += bi.top + bi.bottom;
			}
			if (sp.getColumnHeader() != null && sp.getColumnHeader().isVisible()) h += sp.getColumnHeader().getPreferredSize().height;
			if (sp.getRowHeader() != null && sp.getRowHeader().isVisible()) w += sp.getRowHeader().getPreferredSize().width;
			JScrollBar vsb = sp.getVerticalScrollBar();
			if (vsb != null && sp.getVerticalScrollBarPolicy() != VERTICAL_SCROLLBAR_NEVER)
			{
				if (sp.getVerticalScrollBarPolicy() == VERTICAL_SCROLLBAR_ALWAYS || (view != null && extent != null && view.height > extent.height && !TracksHeight(vp)))
				{
					w += vsb.getPreferredSize().width;
				}
			}
			JScrollBar hsb = sp.getHorizontalScrollBar();
			if (hsb != null && sp.getHorizontalScrollBarPolicy() != HORIZONTAL_SCROLLBAR_NEVER)
			{
				if (sp.getHorizontalScrollBarPolicy() == HORIZONTAL_SCROLLBAR_ALWAYS || (view != null && extent != null && view.width > extent.width && !TracksWidth(vp)))
				{
					h += hsb.getPreferredSize().height;
				}
			}
			return new Dimension(w, h);
		}

		private static bool TracksWidth(JViewport vp) => vp?.getView() is Scrollable s && s.getScrollableTracksViewportWidth();
		private static bool TracksHeight(JViewport vp) => vp?.getView() is Scrollable s && s.getScrollableTracksViewportHeight();

		public virtual Dimension minimumLayoutSize(Container parent)
		{
			JScrollPane sp = (JScrollPane)parent;
			Insets i = sp.getInsets();
			int w = i.left + i.right + 4;
			int h = i.top + i.bottom + 4;
			if (sp.getVerticalScrollBarPolicy() == VERTICAL_SCROLLBAR_ALWAYS && sp.getVerticalScrollBar() != null) w += sp.getVerticalScrollBar().getMinimumSize().width;
			if (sp.getHorizontalScrollBarPolicy() == HORIZONTAL_SCROLLBAR_ALWAYS && sp.getHorizontalScrollBar() != null) h += sp.getHorizontalScrollBar().getMinimumSize().height;
			return new Dimension(w, h);
		}

		public virtual void layoutContainer(Container parent)
		{
			JScrollPane sp = (JScrollPane)parent;
			Insets i = sp.getInsets();
			Rectangle avail = new Rectangle(i.left, i.top, sp.getWidth() - i.left - i.right, sp.getHeight() - i.top - i.bottom);
			JViewport colHead = sp.getColumnHeader();
			if (colHead != null && colHead.isVisible())
			{
				int ch = colHead.getPreferredSize().height;
				colHead.setBounds(avail.x, avail.y, avail.width, ch);
				avail.y += ch;
				avail.height -= ch;
			}
			JViewport rowHead = sp.getRowHeader();
			if (rowHead != null && rowHead.isVisible())
			{
				int rw = rowHead.getPreferredSize().width;
				rowHead.setBounds(avail.x, avail.y, rw, avail.height);
				avail.x += rw;
				avail.width -= rw;
			}
			Border vb = sp.getViewportBorder();
			Insets vbi = vb != null ? vb.getBorderInsets(parent) : new Insets(0, 0, 0, 0);
			JViewport vp = sp.getViewport();
			Component view = vp?.getView();
			Dimension viewPref = view?.getPreferredSize() ?? new Dimension(0, 0);
			JScrollBar vsb = sp.getVerticalScrollBar();
			JScrollBar hsb = sp.getHorizontalScrollBar();
			int vsbWidth = vsb != null ? vsb.getPreferredSize().width : 0;
			int hsbHeight = hsb != null ? hsb.getPreferredSize().height : 0;
			int policyV = sp.getVerticalScrollBarPolicy();
			int policyH = sp.getHorizontalScrollBarPolicy();
			bool showV = vsb != null && (policyV == VERTICAL_SCROLLBAR_ALWAYS || (policyV == VERTICAL_SCROLLBAR_AS_NEEDED && !TracksHeight(vp) && viewPref.height > avail.height - vbi.top - vbi.bottom));
			bool showH = hsb != null && (policyH == HORIZONTAL_SCROLLBAR_ALWAYS || (policyH == HORIZONTAL_SCROLLBAR_AS_NEEDED && !TracksWidth(vp) && viewPref.width > avail.width - vbi.left - vbi.right - (showV ? vsbWidth : 0)));
			if (!showV && showH && vsb != null && policyV == VERTICAL_SCROLLBAR_AS_NEEDED && !TracksHeight(vp) && viewPref.height > avail.height - vbi.top - vbi.bottom - hsbHeight)
			{
				showV = true;
			}
			int vpw = avail.width - (showV ? vsbWidth : 0);
			int vph = avail.height - (showH ? hsbHeight : 0);
			if (vp != null)
			{
				vp.setBounds(avail.x + vbi.left, avail.y + vbi.top, System.Math.Max(0, vpw - vbi.left - vbi.right), System.Math.Max(0, vph - vbi.top - vbi.bottom));
				vp.validate();
			}
			if (vsb != null)
			{
				vsb.setVisible(showV);
				if (showV) vsb.setBounds(avail.x + vpw, avail.y, vsbWidth, vph);
			}
			if (hsb != null)
			{
				hsb.setVisible(showH);
				if (showH) hsb.setBounds(avail.x, avail.y + vph, vpw, hsbHeight);
			}
		}
	}
}
