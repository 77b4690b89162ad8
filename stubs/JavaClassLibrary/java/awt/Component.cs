// Stand-in for IKVM's Java class library (java.awt.Component), headless AWT.
// A component keeps its state (parent, bounds, sizes, visibility, colours, font, listeners); state changes fire the
// listeners the way AWT does (component/focus events go through the one event thread), and repaint() schedules a paint
// of its window on that thread, which refreshes the window's text picture on standard output.
using System.Collections.Generic;
using System.Runtime.Serialization;
using java.awt.@event;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("CR-Viewer")]

namespace java.awt
{
	public abstract class Component : java.lang.Object, java.awt.image.ImageObserver, MenuContainer, java.io.Serializable
	{
		public const float CENTER_ALIGNMENT = 0.5f;

		private static readonly object treeLock = new object();
		// What a look and feel or a window peer would give a component that has no colours or font of its own up its tree.
		private static readonly Font WindowFont = new Font(Font.DIALOG, Font.PLAIN, 12);

		internal Container parent;
		internal int x, y, width, height;
		private Dimension prefSize, minSize, maxSize;
		internal bool visible = true;
		private bool enabled = true;
		private bool focusable = true;
		private bool ignoreRepaint;
		internal bool valid;
		internal bool displayable;
		private string name;
		private Cursor cursor;
		private Font font;
		private Color foreground, background;
		private java.util.Locale locale;
		private ComponentOrientation orientation = ComponentOrientation.UNKNOWN;
		private long eventMask;

		private readonly List<MouseListener> mouseListeners = new List<MouseListener>();
		private readonly List<MouseMotionListener> mouseMotionListeners = new List<MouseMotionListener>();
		private readonly List<MouseWheelListener> mouseWheelListeners = new List<MouseWheelListener>();
		private readonly List<KeyListener> keyListeners = new List<KeyListener>();
		private readonly List<FocusListener> focusListeners = new List<FocusListener>();
		private readonly List<ComponentListener> componentListeners = new List<ComponentListener>();
		private readonly List<HierarchyListener> hierarchyListeners = new List<HierarchyListener>();
		private readonly List<KeyValuePair<string, java.beans.PropertyChangeListener>> propertyListeners = new List<KeyValuePair<string, java.beans.PropertyChangeListener>>();

		protected Component()
		{
		}

		protected Component(SerializationInfo info, StreamingContext context)
		{
		}

		// ---- text picture hook: Swing components answer with their visible text ----

		internal virtual string PictureText() { return null; }

		// ---- tree ----

		public object getTreeLock() { return treeLock; }
		internal static object TreeLock => treeLock;

		public virtual Container getParent() { return parent; }

		public virtual string getName() { return name; }

		public virtual void setName(string name)
		{
			string old = this.name;
			this.name = name;
			firePropertyChange("name", old, name);
		}

		internal Window WindowAncestor()
		{
			for (Component c = this; c != null; c = c.parent)
			{
				if (c is Window w) return w;
			}
			return null;
		}

		// ---- displayability (peers): addNotify when the top-level becomes displayable, removeNotify on dispose/removal ----

		public virtual void addNotify()
		{
			displayable = true;
			invalidate();
		}

		public virtual void removeNotify()
		{
			if (focusOwner == this) focusOwner = null;
			displayable = false;
		}

		public virtual bool isDisplayable() { return displayable; }

		private java.awt.peer.ComponentPeer peer;

		// A displayable component has a (headless) peer, as addNotify gives one in AWT.
		[System.Obsolete]
		public virtual java.awt.peer.ComponentPeer getPeer()
		{
			if (!displayable) return null;
			return peer ??= new java.awt.peer.HeadlessPeer(this);
		}

		public virtual bool isShowing()
		{
			if (!visible || !displayable) return false;
			if (this is Window) return true;
			// AWT counts a displayable, visible component with no parent as showing; here only a
			// Window can be showing without a parent.
			Container p = parent;
			return p != null && p.isShowing();
		}

		// ---- visibility, enabled state ----

		public virtual bool isVisible() { return visible; }

		public virtual void setVisible(bool b)
		{
			if (b) show(); else hide();
		}

		[System.Obsolete]
		public virtual void show()
		{
			if (visible) return;
			visible = true;
			if (parent != null) parent.invalidate();
			repaint();
			if (componentListeners.Count > 0 || (eventMask & AWTEvent.COMPONENT_EVENT_MASK) != 0)
			{
				EventQueue.PostEvent(new ComponentEvent(this, ComponentEvent.COMPONENT_SHOWN));
			}
			if (parent != null) parent.repaint();
		}

		[System.Obsolete]
		public virtual void hide()
		{
			if (!visible) return;
			visible = false;
			if (focusOwner != null && (focusOwner == this || isAncestorOf(focusOwner))) focusOwner = null;
			if (parent != null)
			{
				parent.invalidate();
				parent.repaint();
			}
			if (componentListeners.Count > 0 || (eventMask & AWTEvent.COMPONENT_EVENT_MASK) != 0)
			{
				EventQueue.PostEvent(new ComponentEvent(this, ComponentEvent.COMPONENT_HIDDEN));
			}
		}

		private bool isAncestorOf(Component c)
		{
			for (Component p = c; p != null; p = p.parent)
			{
				if (p == this) return true;
			}
			return false;
		}

		public virtual bool isEnabled() { return enabled; }

		public virtual void setEnabled(bool b)
		{
			if (enabled == b) return;
			enabled = b;
			// AWT moves focus elsewhere, with a FOCUS_LOST event, when the owner is disabled; here
			// ownership is just dropped and no event is posted, as also in hide, setFocusable and
			// removeNotify.
			if (!b && focusOwner == this) focusOwner = null;
			repaint();
		}

		/// <summary>
		/// In AWT this comes from the peer, so Panel, Canvas and other heavyweight components are
		/// not lightweight; here every component except a Window counts as lightweight, and
		/// isOpaque follows from that.
		/// </summary>
		public virtual bool isLightweight() { return !(this is Window); }
		public virtual bool isOpaque() { return !isLightweight(); }
		public virtual bool isDoubleBuffered() { return false; }
		public virtual bool isValid() { return valid && displayable; }

		// ---- colours, font, cursor, locale: unset values come from the parent ----

		public virtual Color getForeground()
		{
			if (foreground != null) return foreground;
			if (parent != null) return parent.getForeground();
			// AWT returns null for an unset foreground with no parent; black here is the stub's
			// own default, as white is for the background below.
			return Color.black;
		}

		public virtual void setForeground(Color c)
		{
			Color old = foreground;
			foreground = c;
			firePropertyChange("foreground", old, c);
			repaint();
		}

		public virtual bool isForegroundSet() { return foreground != null; }

		public virtual Color getBackground()
		{
			if (background != null) return background;
			if (parent != null) return parent.getBackground();
			return Color.white;
		}

		public virtual void setBackground(Color c)
		{
			Color old = background;
			background = c;
			firePropertyChange("background", old, c);
			repaint();
		}

		public virtual bool isBackgroundSet() { return background != null; }

		public virtual Font getFont()
		{
			if (font != null) return font;
			if (parent != null) return parent.getFont();
			// AWT's getFont returns null for a component with no font of its own and no parent;
			// here that case yields WindowFont.
			return WindowFont;
		}

		public virtual void setFont(Font f)
		{
			Font old = font;
			font = f;
			firePropertyChange("font", old, f);
			if (old != f && (old == null || !old.equals(f)))
			{
				invalidate();
				repaint();
			}
		}

		public virtual bool isFontSet() { return font != null; }

		public virtual FontMetrics getFontMetrics(Font f) { return new PlainFontMetrics(f); }

		public virtual Cursor getCursor()
		{
			if (cursor != null) return cursor;
			return parent != null ? parent.getCursor() : Cursor.getDefaultCursor();
		}

		public virtual void setCursor(Cursor c) { cursor = c; }

		public virtual java.util.Locale getLocale()
		{
			if (locale != null) return locale;
			if (parent != null) return parent.getLocale();
			// AWT throws IllegalComponentStateException when neither this component nor any parent
			// has a locale; here the default locale is returned.
			return java.util.Locale.getDefault();
		}

		public virtual void setLocale(java.util.Locale l)
		{
			java.util.Locale old = locale;
			locale = l;
			firePropertyChange("locale", old, l);
		}

		public virtual ComponentOrientation getComponentOrientation() { return orientation; }

		public virtual void setComponentOrientation(ComponentOrientation o)
		{
			ComponentOrientation old = orientation;
			orientation = o;
			firePropertyChange("componentOrientation", old, o);
			invalidate();
		}

		public virtual void applyComponentOrientation(ComponentOrientation o)
		{
			setComponentOrientation(o);
			if (this is Container c)
			{
				foreach (Component child in c.getComponents()) child.applyComponentOrientation(o);
			}
		}

		public virtual float getAlignmentX() { return CENTER_ALIGNMENT; }
		public virtual float getAlignmentY() { return CENTER_ALIGNMENT; }

		// ---- bounds ----

		public virtual int getX() { return x; }
		public virtual int getY() { return y; }
		public virtual int getWidth() { return width; }
		public virtual int getHeight() { return height; }
		public virtual Point getLocation() { return new Point(x, y); }

		public virtual Dimension getSize() { return new Dimension(width, height); }

		public virtual Rectangle getBounds() { return new Rectangle(x, y, width, height); }

		public virtual void setLocation(int x, int y) { setBounds(x, y, width, height); }
		public virtual void setLocation(Point p) { setLocation(p.x, p.y); }
		public virtual void setSize(int w, int h) { setBounds(x, y, w, h); }
		public virtual void setSize(Dimension d) { setSize(d.width, d.height); }
		public virtual void setBounds(Rectangle r) { setBounds(r.x, r.y, r.width, r.height); }

		public virtual void setBounds(int x, int y, int w, int h) { reshape(x, y, w, h); }

		[System.Obsolete]
		public virtual void reshape(int nx, int ny, int nw, int nh)
		{
			bool resized = nw != width || nh != height;
			bool moved = nx != x || ny != y;
			if (!resized && !moved) return;
			if (parent != null && visible) parent.repaint();
			x = nx; y = ny; width = nw; height = nh;
			if (resized) invalidate();
			repaint();
			if (componentListeners.Count > 0 || (eventMask & AWTEvent.COMPONENT_EVENT_MASK) != 0)
			{
				if (resized) EventQueue.PostEvent(new ComponentEvent(this, ComponentEvent.COMPONENT_RESIZED));
				if (moved) EventQueue.PostEvent(new ComponentEvent(this, ComponentEvent.COMPONENT_MOVED));
			}
		}

		public virtual bool contains(int px, int py) { return inside(px, py); }

		[System.Obsolete]
		public virtual bool inside(int px, int py) { return px >= 0 && px < width && py >= 0 && py < height; }

		public virtual Point getLocationOnScreen()
		{
			if (!isShowing()) throw new IllegalComponentStateException("not on the screen, so it has no screen location");
			return LocationOnScreen();
		}

		internal Point LocationOnScreen()
		{
			int sx = 0, sy = 0;
			for (Component c = this; c != null; c = c.parent)
			{
				sx += c.x; sy += c.y;
				if (c is Window) break;
			}
			return new Point(sx, sy);
		}

		// ---- sizes ----

		public virtual Dimension getPreferredSize()
		{
			if (prefSize != null) return new Dimension(prefSize);
			return getMinimumSize();
		}

		public virtual void setPreferredSize(Dimension d)
		{
			Dimension old = prefSize;
			prefSize = d == null ? null : new Dimension(d);
			firePropertyChange("preferredSize", old, d);
			invalidate();
		}

		public virtual bool isPreferredSizeSet() { return prefSize != null; }

		public virtual Dimension getMinimumSize()
		{
			if (minSize != null) return new Dimension(minSize);
			return getSize();
		}

		public virtual void setMinimumSize(Dimension d)
		{
			Dimension old = minSize;
			minSize = d == null ? null : new Dimension(d);
			firePropertyChange("minimumSize", old, d);
			invalidate();
		}

		public virtual bool isMinimumSizeSet() { return minSize != null; }

		public virtual Dimension getMaximumSize()
		{
			if (maxSize != null) return new Dimension(maxSize);
			return new Dimension(short.MaxValue, short.MaxValue);
		}

		public virtual void setMaximumSize(Dimension d)
		{
			Dimension old = maxSize;
			maxSize = d == null ? null : new Dimension(d);
			firePropertyChange("maximumSize", old, d);
			invalidate();
		}

		public virtual bool isMaximumSizeSet() { return maxSize != null; }

		// ---- layout ----

		public virtual void invalidate()
		{
			valid = false;
			Container p = parent;
			if (p != null && p.valid) p.invalidate();
		}

		public virtual void validate()
		{
			valid = true;
		}

		public virtual void revalidate()
		{
			invalidate();
			Component root = this;
			while (root.parent != null && !(root is Window)) root = root.parent;
			// AWT's Component.revalidate validates synchronously from the nearest validate root;
			// here validation and a repaint of the topmost ancestor (a Window or a parentless
			// component) are deferred to the event thread.
			EventQueue.invokeLater(new RunnableTask(() =>
			{
				root.validate();
				root.repaint();
			}));
		}

		public virtual void doLayout() { }

		// ---- painting ----

		public virtual void paint(Graphics g) { }
		public virtual void update(Graphics g) { paint(g); }

		public virtual void repaint() { repaint(0L, 0, 0, width, height); }

		public virtual void repaint(long tm, int x, int y, int w, int h)
		{
			// The delay and rectangle are ignored: any repaint request schedules a repaint of the
			// whole window, and a component with no Window ancestor repaints nothing.
			if (ignoreRepaint) return;
			Window win = WindowAncestor();
			if (win != null) Screen.ScheduleRepaint(win);
		}

		public virtual bool imageUpdate(Image img, int infoflags, int x, int y, int w, int h)
		{
			if ((infoflags & (java.awt.image.ImageObserver.ALLBITS | java.awt.image.ImageObserver.FRAMEBITS)) != 0) repaint();
			return (infoflags & (java.awt.image.ImageObserver.ALLBITS | java.awt.image.ImageObserver.ABORT)) == 0;
		}

		// ---- focus ----

		private static volatile Component focusOwner;
		internal static Component FocusOwner => focusOwner;

		public virtual bool isFocusable() { return focusable; }

		public virtual void setFocusable(bool b)
		{
			bool old = focusable;
			focusable = b;
			if (!b && focusOwner == this) focusOwner = null;
			firePropertyChange("focusable", old, b);
		}

		public virtual bool isFocusOwner() { return focusOwner == this; }
		public virtual bool hasFocus() { return focusOwner == this; }

		public virtual void requestFocus() { RequestFocusCore(false); }
		public virtual bool requestFocusInWindow() { return RequestFocusCore(false); }

		private bool RequestFocusCore(bool temporary)
		{
			// Unlike AWT, where the focus manager changes the owner asynchronously after checking
			// that every ancestor is visible, ownership here changes at once and only this
			// component's own flags are tested; both callers pass false for temporary.
			if (!focusable || !enabled || !visible || !displayable) return false;
			Component old = focusOwner;
			if (old == this) return true;
			focusOwner = this;
			if (old != null) EventQueue.PostEvent(new FocusEvent(old, FocusEvent.FOCUS_LOST, temporary, this));
			EventQueue.PostEvent(new FocusEvent(this, FocusEvent.FOCUS_GAINED, temporary, old));
			return true;
		}

		public virtual void transferFocus() { TransferFocus(1); }

		private void TransferFocus(int step)
		{
			Window w = WindowAncestor();
			if (w == null) return;
			var all = new List<Component>();
			CollectFocusable(w, all);
			if (all.Count == 0) return;
			int i = all.IndexOf(this);
			// AWT picks the next component through the window's focus traversal policy; here it is
			// the next candidate in tree order, wrapping around (three candidates with this at
			// index 2 gives (2+1)%3 = 0), or the first candidate when this component isn't one.
			int next = i < 0 ? 0 : ((i + step) % all.Count + all.Count) % all.Count;
			all[next].requestFocus();
		}

		private static void CollectFocusable(Component c, List<Component> into)
		{
			if (!c.visible || !c.enabled) return;
			if (c.focusable && !(c is Window) && (!(c is Container cc) || cc.getComponentCount() == 0 || c.PictureText() != null)) into.Add(c);
			if (c is Container cont)
			{
				foreach (Component child in cont.getComponents()) CollectFocusable(child, into);
			}
		}

		// ---- listeners ----

		private static void Add<T>(List<T> list, T l)
		{
			if (l == null) return;
			lock (list) list.Add(l);
		}

		private static void Remove<T>(List<T> list, T l)
		{
			if (l == null) return;
			lock (list) list.Remove(l);
		}

		private static T[] Snapshot<T>(List<T> list)
		{
			lock (list) return list.ToArray();
		}

		public virtual void addMouseListener(MouseListener l) { Add(mouseListeners, l); }
		public virtual void removeMouseListener(MouseListener l) { Remove(mouseListeners, l); }
		public virtual MouseListener[] getMouseListeners() { return Snapshot(mouseListeners); }
		public virtual void addMouseMotionListener(MouseMotionListener l) { Add(mouseMotionListeners, l); }
		public virtual void removeMouseMotionListener(MouseMotionListener l) { Remove(mouseMotionListeners, l); }
		public virtual void addMouseWheelListener(MouseWheelListener l) { Add(mouseWheelListeners, l); }
		public virtual MouseWheelListener[] getMouseWheelListeners() { return Snapshot(mouseWheelListeners); }
		public virtual void addKeyListener(KeyListener l) { Add(keyListeners, l); }
		public virtual void addFocusListener(FocusListener l) { Add(focusListeners, l); }
		public virtual void removeFocusListener(FocusListener l) { Remove(focusListeners, l); }
		public virtual void addComponentListener(ComponentListener l) { Add(componentListeners, l); }
		public virtual void removeComponentListener(ComponentListener l) { Remove(componentListeners, l); }
		public virtual ComponentListener[] getComponentListeners() { return Snapshot(componentListeners); }

		public virtual void addPropertyChangeListener(java.beans.PropertyChangeListener l)
		{
			if (l != null) lock (propertyListeners) propertyListeners.Add(new KeyValuePair<string, java.beans.PropertyChangeListener>(null, l));
		}

		public virtual void addPropertyChangeListener(string propertyName, java.beans.PropertyChangeListener l)
		{
			if (l != null) lock (propertyListeners) propertyListeners.Add(new KeyValuePair<string, java.beans.PropertyChangeListener>(propertyName, l));
		}

		public virtual void removePropertyChangeListener(java.beans.PropertyChangeListener l)
		{
			lock (propertyListeners)
			{
				int i = propertyListeners.FindIndex(e => e.Key == null && e.Value == l);
				if (i >= 0) propertyListeners.RemoveAt(i);
			}
		}

		protected internal virtual void firePropertyChange(string propertyName, object oldValue, object newValue)
		{
			if (oldValue != null && newValue != null && oldValue.Equals(newValue)) return;
			KeyValuePair<string, java.beans.PropertyChangeListener>[] ls;
			lock (propertyListeners)
			{
				if (propertyListeners.Count == 0) return;
				ls = propertyListeners.ToArray();
			}
			var ev = new java.beans.PropertyChangeEvent(this, propertyName, oldValue, newValue);
			foreach (var e in ls)
			{
				if (e.Key == null || e.Key == propertyName) e.Value.propertyChange(ev);
			}
		}

		protected internal virtual void firePropertyChange(string propertyName, bool oldValue, bool newValue)
		{
			if (oldValue != newValue) firePropertyChange(propertyName, (object)java.lang.Boolean.valueOf(oldValue), java.lang.Boolean.valueOf(newValue));
		}

		protected internal virtual void firePropertyChange(string propertyName, int oldValue, int newValue)
		{
			if (oldValue != newValue) firePropertyChange(propertyName, (object)java.lang.Integer.valueOf(oldValue), java.lang.Integer.valueOf(newValue));
		}

		public virtual void firePropertyChange(string propertyName, float oldValue, float newValue)
		{
			if (oldValue != newValue) firePropertyChange(propertyName, (object)java.lang.Float.valueOf(oldValue), java.lang.Float.valueOf(newValue));
		}

		// ---- event dispatch ----

		protected internal void enableEvents(long eventsToEnable) { eventMask |= eventsToEnable; }

		public void dispatchEvent(AWTEvent e)
		{
			// As the focus manager does, key events sent to a window go to its focus owner.
			if (e is KeyEvent && this is Window && focusOwner != null && focusOwner != this && focusOwner.WindowAncestor() == this)
			{
				e.setSource(focusOwner);
				focusOwner.dispatchEvent(e);
				return;
			}
			// As AWT's lightweight dispatcher does, mouse events sent to a window go to the deepest component under the point
			// that listens for them.
			if (e is MouseEvent wme && this is Window win && RetargetMouse(win, wme)) return;
			if (e is MouseEvent me && !enabled && me.getID() != MouseEvent.MOUSE_ENTERED && me.getID() != MouseEvent.MOUSE_EXITED) return;
			if (e is KeyEvent && !enabled) return;
			processEvent(e);
		}

		private static bool RetargetMouse(Window win, MouseEvent e)
		{
			Component target = win.findComponentAt(e.getX(), e.getY());
			while (target != null && target != win && !target.ListensFor(e)) target = target.parent;
			if (target == null || target == win) return false;
			int x = e.getX(), y = e.getY();
			for (Component c = target; c != null && c != win; c = c.parent) { x -= c.x; y -= c.y; }
			MouseEvent moved = e is MouseWheelEvent we
				? new MouseWheelEvent(target, e.getID(), e.getWhen(), e.getModifiers() | e.getModifiersEx(), x, y, e.getClickCount(), e.isPopupTrigger(), we.getScrollType(), we.getScrollAmount(), we.getWheelRotation())
				: new MouseEvent(target, e.getID(), e.getWhen(), e.getModifiers() | e.getModifiersEx(), x, y, e.getClickCount(), e.isPopupTrigger(), e.getButton());
			target.dispatchEvent(moved);
			if (moved.isConsumed()) e.consume();
			return true;
		}

		private bool ListensFor(MouseEvent e)
		{
			if (e is MouseWheelEvent) return mouseWheelListeners.Count > 0 || (eventMask & AWTEvent.MOUSE_WHEEL_EVENT_MASK) != 0;
			if (e.getID() == MouseEvent.MOUSE_MOVED || e.getID() == MouseEvent.MOUSE_DRAGGED)
				return mouseMotionListeners.Count > 0 || (eventMask & AWTEvent.MOUSE_MOTION_EVENT_MASK) != 0;
			return mouseListeners.Count > 0 || (eventMask & AWTEvent.MOUSE_EVENT_MASK) != 0;
		}

		protected internal virtual void processEvent(AWTEvent e)
		{
			switch (e)
			{
				case FocusEvent fe: processFocusEvent(fe); break;
				case MouseWheelEvent mwe: processMouseWheelEvent(mwe); break;
				case MouseEvent me:
					if (me.getID() == MouseEvent.MOUSE_MOVED || me.getID() == MouseEvent.MOUSE_DRAGGED) processMouseMotionEvent(me);
					else processMouseEvent(me);
					break;
				case KeyEvent ke: processKeyEvent(ke); break;
				case HierarchyEvent he: processHierarchyEvent(he); break;
				case ComponentEvent ce:
					if (ce.getID() >= ComponentEvent.COMPONENT_MOVED && ce.getID() <= ComponentEvent.COMPONENT_HIDDEN) processComponentEvent(ce);
					break;
				case InvocationEvent ie: ie.dispatch(); break;
			}
		}

		protected internal virtual void processComponentEvent(ComponentEvent e)
		{
			foreach (var l in Snapshot(componentListeners))
			{
				switch (e.getID())
				{
					case ComponentEvent.COMPONENT_RESIZED: l.componentResized(e); break;
					case ComponentEvent.COMPONENT_MOVED: l.componentMoved(e); break;
					case ComponentEvent.COMPONENT_SHOWN: l.componentShown(e); break;
					case ComponentEvent.COMPONENT_HIDDEN: l.componentHidden(e); break;
				}
			}
		}

		protected internal virtual void processFocusEvent(FocusEvent e)
		{
			foreach (var l in Snapshot(focusListeners))
			{
				if (e.getID() == FocusEvent.FOCUS_GAINED) l.focusGained(e); else l.focusLost(e);
			}
		}

		protected internal virtual void processKeyEvent(KeyEvent e)
		{
			foreach (var l in Snapshot(keyListeners))
			{
				switch (e.getID())
				{
					case KeyEvent.KEY_PRESSED: l.keyPressed(e); break;
					case KeyEvent.KEY_RELEASED: l.keyReleased(e); break;
					case KeyEvent.KEY_TYPED: l.keyTyped(e); break;
				}
			}
		}

		protected internal virtual void processMouseEvent(MouseEvent e)
		{
			foreach (var l in Snapshot(mouseListeners))
			{
				switch (e.getID())
				{
					case MouseEvent.MOUSE_PRESSED: l.mousePressed(e); break;
					case MouseEvent.MOUSE_RELEASED: l.mouseReleased(e); break;
					case MouseEvent.MOUSE_CLICKED: l.mouseClicked(e); break;
					case MouseEvent.MOUSE_ENTERED: l.mouseEntered(e); break;
					case MouseEvent.MOUSE_EXITED: l.mouseExited(e); break;
				}
			}
		}

		protected internal virtual void processMouseMotionEvent(MouseEvent e)
		{
			foreach (var l in Snapshot(mouseMotionListeners))
			{
				if (e.getID() == MouseEvent.MOUSE_DRAGGED) l.mouseDragged(e); else l.mouseMoved(e);
			}
		}

		protected internal virtual void processMouseWheelEvent(MouseWheelEvent e)
		{
			var ls = Snapshot(mouseWheelListeners);
			if (ls.Length == 0 && parent != null && !(this is Window))
			{
				// Like AWT, a wheel event nobody here listens to goes to the nearest ancestor that listens.
				for (Container p = parent; p != null; p = p.parent)
				{
					if (p.getMouseWheelListeners().Length > 0)
					{
						var pt = SwingLikeConvert(this, e.getX(), e.getY(), p);
						p.dispatchEvent(new MouseWheelEvent(p, e.getID(), e.getWhen(), e.getModifiers(), pt.x, pt.y, e.getClickCount(), e.isPopupTrigger(),
							e.getScrollType(), e.getScrollAmount(), e.getWheelRotation()));
						break;
					}
					if (p is Window) break;
				}
				return;
			}
			foreach (var l in ls) l.mouseWheelMoved(e);
		}

		private static Point SwingLikeConvert(Component from, int px, int py, Component to)
		{
			for (Component c = from; c != null && c != to; c = c.parent) { px += c.x; py += c.y; }
			return new Point(px, py);
		}

		protected internal virtual void processHierarchyEvent(HierarchyEvent e)
		{
			foreach (var l in Snapshot(hierarchyListeners)) l.hierarchyChanged(e);
		}

		internal void FireHierarchyChanged(long flags, Component changed, Container changedParent)
		{
			if (hierarchyListeners.Count > 0)
			{
				processHierarchyEvent(new HierarchyEvent(this, HierarchyEvent.HIERARCHY_CHANGED, changed, changedParent, flags));
			}
			if (this is Container c)
			{
				foreach (Component child in c.getComponents()) child.FireHierarchyChanged(flags, changed, changedParent);
			}
		}

		// ---- misc ----

		protected internal javax.accessibility.AccessibleContext accessibleContext;

		public virtual javax.accessibility.AccessibleContext getAccessibleContext() { return accessibleContext; }

		// The accessible context of a plain AWT component: role and states read from the component.
		[System.Serializable]
		public abstract class AccessibleAWTComponent : javax.accessibility.AccessibleContext, java.io.Serializable
		{
			private readonly Component component;

			protected internal AccessibleAWTComponent(Component component) { this.component = component; }

			/// <summary>
			/// AWT's AccessibleAWTComponent reports AccessibleRole.AWT_COMPONENT; this stub reports
			/// UNKNOWN.
			/// </summary>
			public override javax.accessibility.AccessibleRole getAccessibleRole() { return javax.accessibility.AccessibleRole.UNKNOWN; }

			public override javax.accessibility.AccessibleStateSet getAccessibleStateSet()
			{
				var states = new javax.accessibility.AccessibleStateSet();
				if (component.isEnabled()) states.add(javax.accessibility.AccessibleState.ENABLED);
				if (component.isFocusable()) states.add(javax.accessibility.AccessibleState.FOCUSABLE);
				if (component.isVisible()) states.add(javax.accessibility.AccessibleState.VISIBLE);
				if (component.isShowing()) states.add(javax.accessibility.AccessibleState.SHOWING);
				if (component.isFocusOwner()) states.add(javax.accessibility.AccessibleState.FOCUSED);
				if (component.isOpaque()) states.add(javax.accessibility.AccessibleState.OPAQUE);
				return states;
			}

			public override string getAccessibleName() { return accessibleName ?? component.getName(); }

			public override javax.accessibility.Accessible getAccessibleParent()
			{
				return accessibleParent ?? component.getParent() as javax.accessibility.Accessible;
			}
		}

		internal void list(System.IO.TextWriter @out, int indent)
		{
			@out.WriteLine(new string(' ', indent) + toString());
			if (this is Container c)
			{
				foreach (Component child in c.getComponents()) child.list(@out, indent + 1);
			}
		}

		protected internal virtual string paramString()
		{
			string s = (name ?? "") + "," + x + "," + y + "," + width + "x" + height;
			if (!isValid()) s += ",invalid";
			if (!visible) s += ",hidden";
			if (!enabled) s += ",disabled";
			return s;
		}

		public override string toString() { return GetType().FullName + "[" + paramString() + "]"; }
	}

	// A .NET action as a Runnable, for work the stand-in posts to the event thread.
	internal sealed class RunnableTask : java.lang.Object, java.lang.Runnable
	{
		private readonly System.Action body;
		internal RunnableTask(System.Action body) { this.body = body; }
		public void run() { body(); }
	}

	public interface MenuContainer
	{
		Font getFont();
	}

	public sealed class ComponentOrientation : java.lang.Object, java.io.Serializable
	{
		public static readonly ComponentOrientation UNKNOWN = new ComponentOrientation(true, true);

		private readonly bool horizontal, leftToRight;

		private ComponentOrientation(bool horizontal, bool leftToRight) { this.horizontal = horizontal; this.leftToRight = leftToRight; }

		public bool isHorizontal() { return horizontal; }
		public bool isLeftToRight() { return leftToRight; }
	}
}
