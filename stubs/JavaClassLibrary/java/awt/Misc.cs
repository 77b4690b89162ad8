// Stand-in for IKVM's Java class library (java.awt Label, KeyboardFocusManager, Robot, Desktop), headless AWT.
namespace java.awt
{
	public class Label : Component
	{
		public const int LEFT = 0;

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
		private static KeyboardFocusManager current = new DefaultKeyboardFocusManager();
		private FocusTraversalPolicy defaultPolicy = new ContainerOrderFocusTraversalPolicy();

		public static KeyboardFocusManager getCurrentKeyboardFocusManager() { return current; }

		public virtual FocusTraversalPolicy getDefaultFocusTraversalPolicy() { return defaultPolicy; }
	}

	public class DefaultKeyboardFocusManager : KeyboardFocusManager
	{
	}

	// Children in container order, depth first, visible, enabled and focusable.
	public class ContainerOrderFocusTraversalPolicy : FocusTraversalPolicy, java.io.Serializable
	{
		private static void Collect(Container c, System.Collections.Generic.List<Component> into)
		{
			foreach (Component child in c.getComponents())
			{
				if (!child.isVisible() || !child.isEnabled()) continue;
				if (child.isFocusable() && (!(child is Container cc) || cc.getComponentCount() == 0 || child.PictureText() != null)) into.Add(child);
				if (child is Container cont) Collect(cont, into);
			}
		}
	}

	// No screen to capture: captures come back as blank images of the asked size.
	public class Robot : java.lang.Object
	{
		public Robot() { }

		public virtual java.awt.image.BufferedImage createScreenCapture(Rectangle screenRect)
		{
			return new java.awt.image.BufferedImage(System.Math.Max(screenRect.width, 1), System.Math.Max(screenRect.height, 1), java.awt.image.BufferedImage.TYPE_INT_RGB);
		}
	}

	// Headless: there is no desktop to hand files or pages to.
	public class Desktop : java.lang.Object
	{
		public enum Action { OPEN, EDIT, PRINT, MAIL, BROWSE }

		private Desktop() { }

		public static bool isDesktopSupported() { return false; }
		public static Desktop getDesktop() { throw new HeadlessException(); }
		public virtual bool isSupported(Action action) { return false; }
		public virtual void open(java.io.File file) { throw new java.lang.UnsupportedOperationException("no desktop to open files with"); }
		public virtual void browse(java.net.URI uri) { throw new java.lang.UnsupportedOperationException("no desktop to browse with"); }
	}
}
