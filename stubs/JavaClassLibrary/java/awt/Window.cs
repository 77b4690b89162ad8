// Stand-in for IKVM's Java class library (java.awt.Window, Frame, Dialog, Panel), headless AWT.
// A window becomes displayable on pack()/setVisible(true) (addNotify runs through its tree), fires its window events on the
// event thread, and while shown prints its text picture (see Screen.cs). Window.getWindows() lists the open (displayable) windows.
// A modal Dialog's setVisible(true) blocks its caller until it is hidden; on the event thread it pumps events meanwhile.
using System.Collections.Generic;
using System.Runtime.Serialization;
using java.awt.@event;

namespace java.awt
{
	public class Window : Container
	{
		private static readonly List<Window> allWindows = new List<Window>();

		private Window owner;
		private readonly List<Window> ownedWindows = new List<Window>();
		private readonly List<WindowListener> windowListeners = new List<WindowListener>();
		private readonly List<WindowFocusListener> windowFocusListeners = new List<WindowFocusListener>();
		private readonly List<WindowStateListener> windowStateListeners = new List<WindowStateListener>();
		private bool opened;
		private bool focusableWindowState = true;
		private List<Image> icons = new List<Image>();
		private static Window activeWindow;
		internal Component mostRecentFocusOwner;

		internal Window()
		{
			visible = false;
			setLayout(new BorderLayout());
		}

		public Window(Window owner) : this()
		{
			this.owner = owner;
			if (owner != null) lock (owner.ownedWindows) owner.ownedWindows.Add(this);
		}

		protected Window(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			visible = false;
		}

		// ---- the open windows ----

		public static Window[] getWindows()
		{
			// Only displayable windows are listed in this stub, unlike Java, which also returns
			// windows that were never shown or were disposed, until they are garbage-collected.
			lock (allWindows) return allWindows.FindAll(w => w.displayable).ToArray();
		}

		internal static bool AnyDisplayable()
		{
			lock (allWindows) return allWindows.Exists(w => w.displayable);
		}

		internal static Window[] Showing()
		{
			lock (allWindows) return allWindows.FindAll(w => w.displayable && w.visible).ToArray();
		}

		public virtual Window getOwner() { return owner; }

		public virtual Window[] getOwnedWindows()
		{
			lock (ownedWindows) return ownedWindows.ToArray();
		}

		// Title shown in the text picture; Frame and Dialog answer with their title.
		internal virtual string PictureTitle() { return null; }

		// ---- showing and hiding ----

		public override void addNotify()
		{
			if (displayable) return;
			base.addNotify();
			lock (allWindows) if (!allWindows.Contains(this)) allWindows.Add(this);
			EventQueue.UpdateKeepAlive();
		}

		public override void removeNotify()
		{
			base.removeNotify();
			lock (allWindows) allWindows.Remove(this);
			EventQueue.UpdateKeepAlive();
		}

		public virtual void pack()
		{
			if (owner != null && !owner.displayable) owner.addNotify();
			if (!displayable) addNotify();
			Dimension d = getPreferredSize();
			setSize(System.Math.Max(d.width, 1), System.Math.Max(d.height, 1));
			validate();
		}

		[System.Obsolete]
		public override void show()
		{
			if (!displayable) addNotify();
			if (width <= 0 || height <= 0)
			{
				Dimension d = getPreferredSize();
				if (width <= 0 || height <= 0) setSize(System.Math.Max(d.width, 1), System.Math.Max(d.height, 1));
			}
			validate();
			if (visible)
			{
				toFront();
				return;
			}
			base.show();
			Window previous = activeWindow;
			if (focusableWindowState) activeWindow = this;
			if (!opened)
			{
				opened = true;
				EventQueue.PostEvent(new WindowEvent(this, WindowEvent.WINDOW_OPENED));
			}
			if (previous != null && previous != this && focusableWindowState)
			{
				EventQueue.PostEvent(new WindowEvent(previous, WindowEvent.WINDOW_DEACTIVATED, this));
				EventQueue.PostEvent(new WindowEvent(previous, WindowEvent.WINDOW_LOST_FOCUS, this));
			}
			if (focusableWindowState)
			{
				EventQueue.PostEvent(new WindowEvent(this, WindowEvent.WINDOW_ACTIVATED, previous));
				EventQueue.PostEvent(new WindowEvent(this, WindowEvent.WINDOW_GAINED_FOCUS, previous));
				EventQueue.invokeLater(new RunnableTask(() =>
				{
					if (visible && Component.FocusOwner == null) FocusFirst();
				}));
			}
			Screen.WindowShown(this);
		}

		private void FocusFirst()
		{
			Component target = mostRecentFocusOwner;
			if (target == null || !target.isShowing())
			{
				target = FirstFocusable(this);
			}
			target?.requestFocus();
		}

		private static Component FirstFocusable(Container c)
		{
			foreach (Component child in c.getComponents())
			{
				if (!child.isVisible() || !child.isEnabled()) continue;
				if (child is Container cc && cc.getComponentCount() > 0 && child.PictureText() == null)
				{
					Component f = FirstFocusable(cc);
					if (f != null) return f;
				}
				else if (child.isFocusable())
				{
					return child;
				}
			}
			return null;
		}

		[System.Obsolete]
		public override void hide()
		{
			if (!visible) return;
			Component fo = Component.FocusOwner;
			if (fo != null && fo.WindowAncestor() == this) mostRecentFocusOwner = fo;
			foreach (Window w in getOwnedWindows())
			{
				if (w.visible) w.hide();
			}
			base.hide();
			if (activeWindow == this)
			{
				activeWindow = null;
				EventQueue.PostEvent(new WindowEvent(this, WindowEvent.WINDOW_LOST_FOCUS));
				EventQueue.PostEvent(new WindowEvent(this, WindowEvent.WINDOW_DEACTIVATED));
				if (owner != null && owner.visible)
				{
					activeWindow = owner;
					EventQueue.PostEvent(new WindowEvent(owner, WindowEvent.WINDOW_ACTIVATED, this));
					EventQueue.PostEvent(new WindowEvent(owner, WindowEvent.WINDOW_GAINED_FOCUS, this));
				}
			}
			Screen.WindowHidden(this);
			OnHidden();
		}

		// Dialog wakes its blocked caller here.
		internal virtual void OnHidden() { }

		public virtual void dispose()
		{
			foreach (Window w in getOwnedWindows()) w.dispose();
			bool wasDisplayable = displayable;
			if (visible) hide();
			if (wasDisplayable)
			{
				removeNotify();
				EventQueue.PostEvent(new WindowEvent(this, WindowEvent.WINDOW_CLOSED));
			}
			opened = false;
			Screen.WindowDisposed(this);
		}

		public virtual void toFront()
		{
			if (!visible) return;
			if (activeWindow != this && focusableWindowState)
			{
				Window previous = activeWindow;
				activeWindow = this;
				if (previous != null) EventQueue.PostEvent(new WindowEvent(previous, WindowEvent.WINDOW_DEACTIVATED, this));
				EventQueue.PostEvent(new WindowEvent(this, WindowEvent.WINDOW_ACTIVATED, previous));
			}
		}

		public override bool isShowing() { return visible && displayable; }

		public virtual void setIconImage(Image image) { icons = new List<Image> { image }; }

		public virtual void setLocationRelativeTo(Component c)
		{
			Dimension size = getSize();
			int cx, cy;
			if (c == null || !c.isShowing())
			{
				cx = Toolkit.ScreenWidth / 2;
				cy = Toolkit.ScreenHeight / 2;
			}
			else
			{
				Point p = c.getLocationOnScreen();
				cx = p.x + c.getWidth() / 2;
				cy = p.y + c.getHeight() / 2;
			}
			int nx = System.Math.Max(0, System.Math.Min(cx - size.width / 2, Toolkit.ScreenWidth - size.width));
			int ny = System.Math.Max(0, System.Math.Min(cy - size.height / 2, Toolkit.ScreenHeight - size.height));
			setLocation(nx, ny);
		}

		/// <summary>
		/// Returns the stored position even when the window is not showing, unlike Java, which
		/// throws IllegalComponentStateException in that case.
		/// </summary>
		public override Point getLocationOnScreen() { return new Point(x, y); }

		// ---- window listeners ----

		public virtual void addWindowListener(WindowListener l) { if (l != null) lock (windowListeners) windowListeners.Add(l); }
		public virtual WindowListener[] getWindowListeners() { lock (windowListeners) return windowListeners.ToArray(); }
		public virtual WindowFocusListener[] getWindowFocusListeners() { lock (windowFocusListeners) return windowFocusListeners.ToArray(); }
		public virtual WindowStateListener[] getWindowStateListeners() { lock (windowStateListeners) return windowStateListeners.ToArray(); }

		protected internal override void processEvent(AWTEvent e)
		{
			if (e is WindowEvent we)
			{
				switch (we.getID())
				{
					case WindowEvent.WINDOW_GAINED_FOCUS:
					case WindowEvent.WINDOW_LOST_FOCUS:
						processWindowFocusEvent(we);
						return;
					case WindowEvent.WINDOW_STATE_CHANGED:
						processWindowStateEvent(we);
						return;
					default:
						processWindowEvent(we);
						return;
				}
			}
			base.processEvent(e);
		}

		protected internal virtual void processWindowEvent(WindowEvent e)
		{
			foreach (WindowListener l in getWindowListeners())
			{
				switch (e.getID())
				{
					case WindowEvent.WINDOW_OPENED: l.windowOpened(e); break;
					case WindowEvent.WINDOW_CLOSING: l.windowClosing(e); break;
					case WindowEvent.WINDOW_CLOSED: l.windowClosed(e); break;
					case WindowEvent.WINDOW_ICONIFIED: l.windowIconified(e); break;
					case WindowEvent.WINDOW_DEICONIFIED: l.windowDeiconified(e); break;
					case WindowEvent.WINDOW_ACTIVATED: l.windowActivated(e); break;
					case WindowEvent.WINDOW_DEACTIVATED: l.windowDeactivated(e); break;
				}
			}
		}

		protected internal virtual void processWindowFocusEvent(WindowEvent e)
		{
			foreach (WindowFocusListener l in getWindowFocusListeners())
			{
				if (e.getID() == WindowEvent.WINDOW_GAINED_FOCUS) l.windowGainedFocus(e); else l.windowLostFocus(e);
			}
		}

		protected internal virtual void processWindowStateEvent(WindowEvent e)
		{
			foreach (WindowStateListener l in getWindowStateListeners()) l.windowStateChanged(e);
		}
	}

	public class Frame : Window, MenuContainer
	{
		private string title = "";
		private bool resizable = true;
		private Image iconImage;

		public Frame() : this("") { }

		public Frame(string title) : base()
		{
			this.title = title ?? "";
		}

		protected Frame(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		internal override string PictureTitle() { return title; }

		public override void setIconImage(Image image) { iconImage = image; base.setIconImage(image); }

		protected internal override string paramString() { return base.paramString() + ",title=" + title + (resizable ? ",resizable" : ""); }
	}

	public class Dialog : Window
	{
		/// <summary>
		/// Only two modality types exist in this stub; Java also has DOCUMENT_MODAL and
		/// TOOLKIT_MODAL.
		/// </summary>
		public enum ModalityType { MODELESS, APPLICATION_MODAL }

		public static readonly ModalityType DEFAULT_MODALITY_TYPE = ModalityType.APPLICATION_MODAL;

		private string title = "";
		private bool resizable = true;
		private bool undecorated;
		private ModalityType modality = ModalityType.MODELESS;
		private readonly object modalLock = new object();
		private int shownGeneration;

		public Dialog(Frame owner, string title, bool modal) : this((Window)owner, title, modal ? DEFAULT_MODALITY_TYPE : ModalityType.MODELESS) { }
		public Dialog(Dialog owner, string title, bool modal) : this((Window)owner, title, modal ? DEFAULT_MODALITY_TYPE : ModalityType.MODELESS) { }

		public Dialog(Window owner, string title, ModalityType modalityType) : base(owner)
		{
			this.title = title ?? "";
			modality = modalityType;
		}

		protected Dialog(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		internal override string PictureTitle() { return title; }

		public virtual string getTitle() { return title; }

		public virtual void setTitle(string t)
		{
			string old = title;
			title = t ?? "";
			firePropertyChange("title", old, title);
			repaint();
		}

		public virtual bool isModal() { return modality != ModalityType.MODELESS; }
		public virtual void setModal(bool modal) { modality = modal ? DEFAULT_MODALITY_TYPE : ModalityType.MODELESS; }
		public virtual void setResizable(bool b) { resizable = b; }
		public virtual void setUndecorated(bool b) { undecorated = b; }

		[System.Obsolete]
		public override void show()
		{
			bool wasVisible = visible;
			int generation;
			lock (modalLock) generation = ++shownGeneration;
			base.show();
			if (wasVisible || !isModal()) return;
			// Modal: block until hidden. On the event thread the events keep flowing through a nested loop.
			if (EventQueue.isDispatchThread())
			{
				EventQueue.PumpUntil(() => !visible || shownGeneration != generation);
			}
			else
			{
				lock (modalLock)
				{
					while (visible && shownGeneration == generation) System.Threading.Monitor.Wait(modalLock, 200);
				}
			}
		}

		internal override void OnHidden()
		{
			lock (modalLock)
			{
				shownGeneration++;
				System.Threading.Monitor.PulseAll(modalLock);
			}
			EventQueue.Wake();
		}

		protected internal override string paramString() { return base.paramString() + ",title=" + title + (isModal() ? ",modal" : ",modeless"); }
	}

	public class Panel : Container
	{
		public Panel() : this(new FlowLayout()) { }

		public Panel(LayoutManager layout)
		{
			setLayout(layout);
		}

		protected Panel(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		public override javax.accessibility.AccessibleContext getAccessibleContext()
		{
			return accessibleContext ??= new AccessibleAWTPanel(this);
		}

		[System.Serializable]
		public class AccessibleAWTPanel : AccessibleAWTContainer
		{
			protected internal AccessibleAWTPanel(Panel panel) : base(panel) { }

			public override javax.accessibility.AccessibleRole getAccessibleRole() { return javax.accessibility.AccessibleRole.PANEL; }
		}
	}
}
