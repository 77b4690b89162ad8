// Stand-in for IKVM's Java class library (java.awt Label, KeyboardFocusManager, Robot, Desktop), headless AWT.
namespace java.awt
{
	public class Label : Component
	{
		public const int LEFT = 0, CENTER = 1, RIGHT = 2;

		private string text;
		private int alignment;

		public Label() : this("", LEFT) { }
		public Label(string text) : this(text, LEFT) { }

		public Label(string text, int alignment)
		{
			this.text = text ?? "";
			this.alignment = alignment;
		}

		internal override string PictureText() { return text; }

		public virtual string getText() { return text; }

		public virtual void setText(string t)
		{
			t ??= "";
			if (t == text) return;
			text = t;
			invalidate();
			repaint();
		}

		public virtual int getAlignment() { return alignment; }
		public virtual void setAlignment(int a) { alignment = a; repaint(); }

		public override Dimension getPreferredSize()
		{
			if (isPreferredSizeSet()) return base.getPreferredSize();
			FontMetrics fm = getFontMetrics(getFont() ?? new Font(Font.DIALOG, Font.PLAIN, 12));
			return new Dimension(fm.stringWidth(text) + 8, fm.getHeight() + 4);
		}

		public override Dimension getMinimumSize() { return isMinimumSizeSet() ? base.getMinimumSize() : getPreferredSize(); }

		protected internal override string paramString() { return base.paramString() + ",align=" + alignment + ",text=" + text; }
	}

	// Focus bookkeeping lives on Component (the focus owner) and Window (the active window); this hands it out.
	public abstract class KeyboardFocusManager : java.lang.Object
	{
		public const int FORWARD_TRAVERSAL_KEYS = 0, BACKWARD_TRAVERSAL_KEYS = 1, UP_CYCLE_TRAVERSAL_KEYS = 2, DOWN_CYCLE_TRAVERSAL_KEYS = 3;

		private static KeyboardFocusManager current = new DefaultKeyboardFocusManager();
		private FocusTraversalPolicy defaultPolicy = new ContainerOrderFocusTraversalPolicy();

		public static KeyboardFocusManager getCurrentKeyboardFocusManager() { return current; }
		public static void setCurrentKeyboardFocusManager(KeyboardFocusManager m) { current = m ?? new DefaultKeyboardFocusManager(); }

		public virtual Component getFocusOwner() { return Component.FocusOwner; }
		public virtual Component getPermanentFocusOwner() { return Component.FocusOwner; }
		public virtual Window getActiveWindow() { return Window.ActiveWindow; }
		public virtual Window getFocusedWindow() { return Window.ActiveWindow; }
		public virtual FocusTraversalPolicy getDefaultFocusTraversalPolicy() { return defaultPolicy; }
		public virtual void setDefaultFocusTraversalPolicy(FocusTraversalPolicy p) { defaultPolicy = p; }
		public virtual void clearGlobalFocusOwner() { Component.ClearFocusOwner(); }
		public virtual void focusNextComponent(Component c) { c?.transferFocus(); }
		public virtual void focusPreviousComponent(Component c) { c?.transferFocusBackward(); }
		public virtual void focusNextComponent() { getFocusOwner()?.transferFocus(); }
		public virtual void focusPreviousComponent() { getFocusOwner()?.transferFocusBackward(); }
	}

	public class DefaultKeyboardFocusManager : KeyboardFocusManager
	{
	}

	// Children in container order, depth first, visible, enabled and focusable.
	public class ContainerOrderFocusTraversalPolicy : FocusTraversalPolicy, java.io.Serializable
	{
		private static System.Collections.Generic.List<Component> Order(Container root)
		{
			var list = new System.Collections.Generic.List<Component>();
			Collect(root, list);
			return list;
		}

		private static void Collect(Container c, System.Collections.Generic.List<Component> into)
		{
			foreach (Component child in c.getComponents())
			{
				if (!child.isVisible() || !child.isEnabled()) continue;
				if (child.isFocusable() && (!(child is Container cc) || cc.getComponentCount() == 0 || child.PictureText() != null)) into.Add(child);
				if (child is Container cont) Collect(cont, into);
			}
		}

		public override Component getComponentAfter(Container root, Component c)
		{
			var l = Order(root);
			if (l.Count == 0) return null;
			int i = l.IndexOf(c);
			return l[(i + 1) % l.Count];
		}

		public override Component getComponentBefore(Container root, Component c)
		{
			var l = Order(root);
			if (l.Count == 0) return null;
			int i = l.IndexOf(c);
			return l[((i < 0 ? 0 : i) - 1 + l.Count) % l.Count];
		}

		public override Component getFirstComponent(Container root) { var l = Order(root); return l.Count == 0 ? null : l[0]; }
		public override Component getLastComponent(Container root) { var l = Order(root); return l.Count == 0 ? null : l[l.Count - 1]; }
		public override Component getDefaultComponent(Container root) { return getFirstComponent(root); }
	}

	// No screen to capture: captures come back as blank images of the asked size.
	public class Robot : java.lang.Object
	{
		public Robot() { }
		public Robot(GraphicsDevice screen) { }

		public virtual java.awt.image.BufferedImage createScreenCapture(Rectangle screenRect)
		{
			return new java.awt.image.BufferedImage(System.Math.Max(screenRect.width, 1), System.Math.Max(screenRect.height, 1), java.awt.image.BufferedImage.TYPE_INT_RGB);
		}

		public virtual Color getPixelColor(int x, int y) { return Color.black; }
		public virtual void mouseMove(int x, int y) { }
		public virtual void mousePress(int buttons) { }
		public virtual void mouseRelease(int buttons) { }
		public virtual void keyPress(int keycode) { }
		public virtual void keyRelease(int keycode) { }
		public virtual void delay(int ms) { System.Threading.Thread.Sleep(ms); }
		public virtual void waitForIdle() { }
	}

	// Headless: there is no desktop to hand files or pages to.
	public class Desktop : java.lang.Object
	{
		public enum Action { OPEN, EDIT, PRINT, MAIL, BROWSE }

		private Desktop() { }

		public static bool isDesktopSupported() { return false; }
		public static Desktop getDesktop() { throw new HeadlessException(); }
		public virtual bool isSupported(Action action) { return false; }
		public virtual void open(java.io.File file) { throw new java.lang.UnsupportedOperationException("The OPEN action is not supported on the current platform!"); }
		public virtual void browse(java.net.URI uri) { throw new java.lang.UnsupportedOperationException("The BROWSE action is not supported on the current platform!"); }
	}
}
