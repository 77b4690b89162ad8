// Stand-in for IKVM's Java class library (javax.swing top-level containers: JRootPane, JLayeredPane, RootPaneContainer,
// JFrame, JDialog, JWindow): a root pane holds the layered pane (with the content pane) and the glass pane; children
// added to a frame or dialog go to its content pane; the default close operation runs on WINDOW_CLOSING; Enter in the
// window clicks the root pane's default button. Showing, hiding and modality come from awt's Window and Dialog.
using System.Collections.Generic;
using java.awt;
using java.awt.@event;

namespace javax.swing
{
	public interface RootPaneContainer
	{
		JRootPane getRootPane();
		void setContentPane(Container contentPane);
		Container getContentPane();
		void setLayeredPane(JLayeredPane layeredPane);
		JLayeredPane getLayeredPane();
		void setGlassPane(Component glassPane);
		Component getGlassPane();
	}

	public class JLayeredPane : JComponent
	{
		public static readonly java.lang.Integer FRAME_CONTENT_LAYER = java.lang.Integer.valueOf(-30000);
		public static readonly java.lang.Integer DEFAULT_LAYER = java.lang.Integer.valueOf(0);
		public static readonly java.lang.Integer PALETTE_LAYER = java.lang.Integer.valueOf(100);
		public static readonly java.lang.Integer MODAL_LAYER = java.lang.Integer.valueOf(200);
		public static readonly java.lang.Integer POPUP_LAYER = java.lang.Integer.valueOf(300);
		public static readonly java.lang.Integer DRAG_LAYER = java.lang.Integer.valueOf(400);
		public const string LAYER_PROPERTY = "layeredContainerLayer";

		private readonly Dictionary<Component, int> layers = new Dictionary<Component, int>();

		public JLayeredPane()
		{
			setLayout(null);
		}

		public virtual int getLayer(Component c)
		{
			lock (layers) return layers.TryGetValue(c, out int layer) ? layer : 0;
		}

		public virtual void setLayer(Component c, int layer) => setLayer(c, layer, -1);

		public virtual void setLayer(Component c, int layer, int position)
		{
			lock (layers) layers[c] = layer;
			if (c.getParent() == this)
			{
				base.remove(c);
				addImpl(c, java.lang.Integer.valueOf(layer), position);
			}
		}

		protected internal override void addImpl(Component comp, object constraints, int index)
		{
			int layer;
			if (constraints is java.lang.Integer li)
			{
				layer = li.intValue();
				lock (layers) layers[comp] = layer;
			}
			else
			{
				layer = getLayer(comp);
				lock (layers) layers[comp] = layer;
			}
			// Higher layers come first (they paint on top); within a layer -1 means the back.
			Component[] comps = getComponents();
			int insertAt = comps.Length;
			int seen = 0;
			for (int i = 0; i < comps.Length; i++)
			{
				if (comps[i] == comp) continue;
				int l = getLayer(comps[i]);
				if (l < layer || (l == layer && index >= 0 && seen >= index))
				{
					insertAt = i;
					break;
				}
				if (l == layer) seen++;
			}
			base.addImpl(comp, constraints, System.Math.Min(insertAt, getComponentCount()));
		}

		public override void remove(int index)
		{
			Component c = getComponent(index);
			base.remove(index);
			lock (layers) layers.Remove(c);
		}

		public virtual void moveToFront(Component c) => setLayer(c, getLayer(c), 0);

		public virtual void moveToBack(Component c) => setLayer(c, getLayer(c), -1);

		public virtual int highestLayer()
		{
			Component[] comps = getComponents();
			return comps.Length > 0 ? getLayer(comps[0]) : 0;
		}

		public virtual int lowestLayer()
		{
			Component[] comps = getComponents();
			return comps.Length > 0 ? getLayer(comps[comps.Length - 1]) : 0;
		}

		public virtual Component[] getComponentsInLayer(int layer)
		{
			List<Component> list = new List<Component>();
			foreach (Component c in getComponents())
			{
				if (getLayer(c) == layer) list.Add(c);
			}
			return list.ToArray();
		}

		public static JLayeredPane getLayeredPaneAbove(Component c)
		{
			for (Container p = c?.getParent(); p != null; p = p.getParent())
			{
				if (p is JLayeredPane lp) return lp;
			}
			return null;
		}

		public override bool isOptimizedDrawingEnabled() => getComponentCount() <= 1;
	}

	public class JRootPane : JComponent
	{
		public const int NONE = 0;
		public const int FRAME = 1;
		public const int PLAIN_DIALOG = 2;
		public const int INFORMATION_DIALOG = 3;
		public const int ERROR_DIALOG = 4;
		public const int COLOR_CHOOSER_DIALOG = 5;
		public const int FILE_CHOOSER_DIALOG = 6;
		public const int QUESTION_DIALOG = 7;
		public const int WARNING_DIALOG = 8;

		protected internal Container contentPane;
		protected internal JLayeredPane layeredPane;
		protected internal Component glassPane;
		protected internal JButton defaultButton;
		private int windowDecorationStyle;

		public JRootPane()
		{
			setGlassPane(createGlassPane());
			setLayeredPane(createLayeredPane());
			setContentPane(createContentPane());
			setLayout(createRootLayout());
			setDoubleBuffered(true);
			getInputMap(WHEN_IN_FOCUSED_WINDOW).put(KeyStroke.getKeyStroke(KeyEvent.VK_ENTER, 0, false), "press");
			getActionMap().put("press", new DefaultButtonAction(this));
		}

		protected internal virtual Container createContentPane()
		{
			JPanel c = new JPanel();
			c.setName((getName() ?? "null") + ".contentPane");
			c.setLayout(new BorderLayout());
			return c;
		}

		protected internal virtual Component createGlassPane()
		{
			JPanel c = new JPanel();
			c.setName((getName() ?? "null") + ".glassPane");
			c.setVisible(false);
			c.setOpaque(false);
			return c;
		}

		protected internal virtual JLayeredPane createLayeredPane()
		{
			JLayeredPane p = new JLayeredPane();
			p.setName((getName() ?? "null") + ".layeredPane");
			return p;
		}

		protected internal virtual LayoutManager createRootLayout() => new RootLayout(this);

		public override string getUIClassID() => "RootPaneUI";

		public virtual int getWindowDecorationStyle() => windowDecorationStyle;

		public virtual void setWindowDecorationStyle(int style)
		{
			int old = windowDecorationStyle;
			windowDecorationStyle = style;
			firePropertyChange("windowDecorationStyle", old, style);
		}

		public virtual void setContentPane(Container content)
		{
			if (content == null) throw new IllegalComponentStateException("contentPane cannot be set to null.");
			if (contentPane != null && contentPane.getParent() == layeredPane) layeredPane.remove(contentPane);
			contentPane = content;
			layeredPane.add(contentPane, JLayeredPane.FRAME_CONTENT_LAYER);
		}

		public virtual Container getContentPane() => contentPane;

		public virtual void setLayeredPane(JLayeredPane layered)
		{
			if (layered == null) throw new IllegalComponentStateException("layeredPane cannot be set to null.");
			if (layeredPane != null && layeredPane.getParent() == this) remove(layeredPane);
			layeredPane = layered;
			add(layeredPane, -1);
		}

		public virtual JLayeredPane getLayeredPane() => layeredPane;

		public virtual void setGlassPane(Component glass)
		{
			if (glass == null) throw new java.lang.NullPointerException("glassPane cannot be set to null.");
			bool visible = false;
			if (glassPane != null && glassPane.getParent() == this)
			{
				remove(glassPane);
				visible = glassPane.isVisible();
			}
			glass.setVisible(visible);
			glassPane = glass;
			add(glassPane, 0);
			if (visible) repaint();
		}

		public virtual Component getGlassPane() => glassPane;

		public virtual void setDefaultButton(JButton defaultButton)
		{
			JButton old = this.defaultButton;
			if (old != defaultButton)
			{
				this.defaultButton = defaultButton;
				old?.repaint();
				defaultButton?.repaint();
			}
			firePropertyChange("defaultButton", old, defaultButton);
		}

		public virtual JButton getDefaultButton() => defaultButton;

		public override JRootPane getRootPane() => this;

		public override bool isValidateRoot() => true;

		private sealed class DefaultButtonAction : AbstractAction
		{
			private readonly JRootPane root;

			internal DefaultButtonAction(JRootPane root)
			{
				this.root = root;
			}

			public override bool isEnabled()
			{
				JButton b = root.defaultButton;
				return b != null && b.isEnabled() && b.getModel().isEnabled();
			}

			public override void actionPerformed(ActionEvent e)
			{
				JButton b = root.defaultButton;
				if (b != null && b.isEnabled()) b.doClick();
			}
		}

		protected internal class RootLayout : java.lang.Object, LayoutManager2, java.io.Serializable
		{
			private readonly JRootPane root;

			public RootLayout(JRootPane root)
			{
				this.root = root;
			}

			public virtual Dimension preferredLayoutSize(Container parent)
			{
				Insets i = root.getInsets();
				Dimension d = root.contentPane != null ? root.contentPane.getPreferredSize() : parent.getSize();
				return new Dimension(d.width + i.left + i.right, d.height + i.top + i.bottom);
			}

			public virtual Dimension minimumLayoutSize(Container parent)
			{
				Insets i = root.getInsets();
				Dimension d = root.contentPane != null ? root.contentPane.getMinimumSize() : parent.getSize();
				return new Dimension(d.width + i.left + i.right, d.height + i.top + i.bottom);
			}

			public virtual Dimension maximumLayoutSize(Container target) => new Dimension(int.MaxValue, int.MaxValue);

			public virtual void layoutContainer(Container parent)
			{
				Rectangle b = parent.getBounds();
				Insets i = root.getInsets();
				int w = b.width - i.right - i.left;
				int h = b.height - i.top - i.bottom;
				root.layeredPane?.setBounds(i.left, i.top, w, h);
				root.glassPane?.setBounds(i.left, i.top, w, h);
				root.contentPane?.setBounds(0, 0, w, h);
			}

			public virtual void addLayoutComponent(string name, Component comp) { }
			public virtual void removeLayoutComponent(Component comp) { }
			public virtual void addLayoutComponent(Component comp, object constraints) { }
			public virtual float getLayoutAlignmentX(Container target) => 0f;
			public virtual float getLayoutAlignmentY(Container target) => 0f;
			public virtual void invalidateLayout(Container target) { }
		}
	}

	/// <summary>Shared plumbing of JFrame, JDialog and JWindow: root pane set-up and redirection to the content pane.</summary>
	internal static class RootPaneSupport
	{
		internal static void Close(Window w, int operation)
		{
			switch (operation)
			{
				case WindowConstants.HIDE_ON_CLOSE:
					w.setVisible(false);
					break;
				case WindowConstants.DISPOSE_ON_CLOSE:
					w.dispose();
					break;
				case WindowConstants.EXIT_ON_CLOSE:
					java.lang.System.exit(0);
					break;
			}
		}
	}

	public class JFrame : Frame, WindowConstants, RootPaneContainer
	{
		public new const int DO_NOTHING_ON_CLOSE = 0;
		public new const int HIDE_ON_CLOSE = 1;
		public new const int DISPOSE_ON_CLOSE = 2;
		public new const int EXIT_ON_CLOSE = 3;

		private static bool defaultLookAndFeelDecorated;

		protected internal JRootPane rootPane;
		protected internal bool rootPaneCheckingEnabled;
		private int defaultCloseOperation = HIDE_ON_CLOSE;

		public JFrame() : base("")
		{
			frameInit();
		}

		public JFrame(GraphicsConfiguration gc) : base(gc)
		{
			frameInit();
		}

		public JFrame(string title) : base(title)
		{
			frameInit();
		}

		public JFrame(string title, GraphicsConfiguration gc) : base(title, gc)
		{
			frameInit();
		}

		protected JFrame(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}

		protected internal virtual void frameInit()
		{
			setLayout(new BorderLayout());
			setRootPane(createRootPane());
			setRootPaneCheckingEnabled(true);
		}

		protected internal virtual JRootPane createRootPane()
		{
			JRootPane rp = new JRootPane();
			rp.setOpaque(true);
			return rp;
		}

		public static void setDefaultLookAndFeelDecorated(bool b) => defaultLookAndFeelDecorated = b;
		public static bool isDefaultLookAndFeelDecorated() => defaultLookAndFeelDecorated;

		protected internal virtual bool isRootPaneCheckingEnabled() => rootPaneCheckingEnabled;
		protected internal virtual void setRootPaneCheckingEnabled(bool enabled) => rootPaneCheckingEnabled = enabled;

		public virtual void setDefaultCloseOperation(int operation)
		{
			if (operation != DO_NOTHING_ON_CLOSE && operation != HIDE_ON_CLOSE && operation != DISPOSE_ON_CLOSE && operation != EXIT_ON_CLOSE)
			{
				throw new java.lang.IllegalArgumentException("defaultCloseOperation must be one of: DO_NOTHING_ON_CLOSE, HIDE_ON_CLOSE, DISPOSE_ON_CLOSE, or EXIT_ON_CLOSE");
			}
			int old = defaultCloseOperation;
			defaultCloseOperation = operation;
			firePropertyChange("defaultCloseOperation", old, operation);
		}

		public virtual int getDefaultCloseOperation() => defaultCloseOperation;

		protected internal override void processWindowEvent(WindowEvent e)
		{
			base.processWindowEvent(e);
			if (e.getID() == WindowEvent.WINDOW_CLOSING) RootPaneSupport.Close(this, defaultCloseOperation);
		}

		public override void update(Graphics g) => paint(g);

		protected internal override void addImpl(Component comp, object constraints, int index)
		{
			if (isRootPaneCheckingEnabled()) getContentPane().add(comp, constraints, index);
			else base.addImpl(comp, constraints, index);
		}

		public override void remove(Component comp)
		{
			if (comp == rootPane) base.remove(comp);
			else getContentPane().remove(comp);
		}

		public override void setLayout(LayoutManager manager)
		{
			if (isRootPaneCheckingEnabled()) getContentPane().setLayout(manager);
			else base.setLayout(manager);
		}

		public virtual JRootPane getRootPane() => rootPane;

		protected internal virtual void setRootPane(JRootPane root)
		{
			if (rootPane != null) base.remove(rootPane);
			rootPane = root;
			if (rootPane != null)
			{
				bool checking = isRootPaneCheckingEnabled();
				try
				{
					setRootPaneCheckingEnabled(false);
					add(rootPane, BorderLayout.CENTER);
				}
				finally
				{
					setRootPaneCheckingEnabled(checking);
				}
			}
		}

		public virtual Container getContentPane() => getRootPane().getContentPane();
		public virtual void setContentPane(Container contentPane) => getRootPane().setContentPane(contentPane);
		public virtual JLayeredPane getLayeredPane() => getRootPane().getLayeredPane();
		public virtual void setLayeredPane(JLayeredPane layeredPane) => getRootPane().setLayeredPane(layeredPane);
		public virtual Component getGlassPane() => getRootPane().getGlassPane();
		public virtual void setGlassPane(Component glassPane) => getRootPane().setGlassPane(glassPane);
	}

	public class JDialog : Dialog, WindowConstants, RootPaneContainer
	{
		public new const int DO_NOTHING_ON_CLOSE = 0;
		public new const int HIDE_ON_CLOSE = 1;
		public new const int DISPOSE_ON_CLOSE = 2;

		private static bool defaultLookAndFeelDecorated;

		protected internal JRootPane rootPane;
		protected internal bool rootPaneCheckingEnabled;
		private int defaultCloseOperation = HIDE_ON_CLOSE;

		public JDialog() : this((Frame)null, false) { }
		public JDialog(Frame owner) : this(owner, false) { }
		public JDialog(Frame owner, bool modal) : this(owner, "", modal) { }
		public JDialog(Frame owner, string title) : this(owner, title, false) { }

		public JDialog(Frame owner, string title, bool modal) : base(owner, title, modal)
		{
			dialogInit();
		}

		public JDialog(Dialog owner) : this(owner, false) { }
		public JDialog(Dialog owner, bool modal) : this(owner, "", modal) { }
		public JDialog(Dialog owner, string title) : this(owner, title, false) { }

		public JDialog(Dialog owner, string title, bool modal) : base(owner, title, modal)
		{
			dialogInit();
		}

		public JDialog(Window owner) : this(owner, "", Dialog.ModalityType.MODELESS) { }
		public JDialog(Window owner, Dialog.ModalityType modalityType) : this(owner, "", modalityType) { }
		public JDialog(Window owner, string title) : this(owner, title, Dialog.ModalityType.MODELESS) { }

		public JDialog(Window owner, string title, Dialog.ModalityType modalityType) : base(owner, title, modalityType)
		{
			dialogInit();
		}

		protected JDialog(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}

		protected internal virtual void dialogInit()
		{
			setLayout(new BorderLayout());
			setRootPane(createRootPane());
			setRootPaneCheckingEnabled(true);
		}

		protected internal virtual JRootPane createRootPane()
		{
			JRootPane rp = new JRootPane();
			rp.setOpaque(true);
			return rp;
		}

		public static void setDefaultLookAndFeelDecorated(bool b) => defaultLookAndFeelDecorated = b;
		public static bool isDefaultLookAndFeelDecorated() => defaultLookAndFeelDecorated;

		protected internal virtual bool isRootPaneCheckingEnabled() => rootPaneCheckingEnabled;
		protected internal virtual void setRootPaneCheckingEnabled(bool enabled) => rootPaneCheckingEnabled = enabled;

		public virtual void setDefaultCloseOperation(int operation)
		{
			if (operation != DO_NOTHING_ON_CLOSE && operation != HIDE_ON_CLOSE && operation != DISPOSE_ON_CLOSE)
			{
				throw new java.lang.IllegalArgumentException("defaultCloseOperation must be one of: DO_NOTHING_ON_CLOSE, HIDE_ON_CLOSE, or DISPOSE_ON_CLOSE");
			}
			int old = defaultCloseOperation;
			defaultCloseOperation = operation;
			firePropertyChange("defaultCloseOperation", old, operation);
		}

		public virtual int getDefaultCloseOperation() => defaultCloseOperation;

		protected internal override void processWindowEvent(WindowEvent e)
		{
			base.processWindowEvent(e);
			if (e.getID() == WindowEvent.WINDOW_CLOSING) RootPaneSupport.Close(this, defaultCloseOperation);
		}

		public override void update(Graphics g) => paint(g);

		protected internal override void addImpl(Component comp, object constraints, int index)
		{
			if (isRootPaneCheckingEnabled()) getContentPane().add(comp, constraints, index);
			else base.addImpl(comp, constraints, index);
		}

		public override void remove(Component comp)
		{
			if (comp == rootPane) base.remove(comp);
			else getContentPane().remove(comp);
		}

		public override void setLayout(LayoutManager manager)
		{
			if (isRootPaneCheckingEnabled()) getContentPane().setLayout(manager);
			else base.setLayout(manager);
		}

		public virtual JRootPane getRootPane() => rootPane;

		protected internal virtual void setRootPane(JRootPane root)
		{
			if (rootPane != null) base.remove(rootPane);
			rootPane = root;
			if (rootPane != null)
			{
				bool checking = isRootPaneCheckingEnabled();
				try
				{
					setRootPaneCheckingEnabled(false);
					add(rootPane, BorderLayout.CENTER);
				}
				finally
				{
					setRootPaneCheckingEnabled(checking);
				}
			}
		}

		public virtual Container getContentPane() => getRootPane().getContentPane();
		public virtual void setContentPane(Container contentPane) => getRootPane().setContentPane(contentPane);
		public virtual JLayeredPane getLayeredPane() => getRootPane().getLayeredPane();
		public virtual void setLayeredPane(JLayeredPane layeredPane) => getRootPane().setLayeredPane(layeredPane);
		public virtual Component getGlassPane() => getRootPane().getGlassPane();
		public virtual void setGlassPane(Component glassPane) => getRootPane().setGlassPane(glassPane);
	}

	public class JWindow : Window, RootPaneContainer
	{
		protected internal JRootPane rootPane;
		protected internal bool rootPaneCheckingEnabled;

		public JWindow() : this((Window)null) { }
		public JWindow(Frame owner) : this((Window)owner) { }

		public JWindow(Window owner) : base(owner)
		{
			windowInit();
		}

		protected internal virtual void windowInit()
		{
			setLayout(new BorderLayout());
			setRootPane(createRootPane());
			setRootPaneCheckingEnabled(true);
		}

		protected internal virtual JRootPane createRootPane()
		{
			JRootPane rp = new JRootPane();
			rp.setOpaque(true);
			return rp;
		}

		protected internal virtual bool isRootPaneCheckingEnabled() => rootPaneCheckingEnabled;
		protected internal virtual void setRootPaneCheckingEnabled(bool enabled) => rootPaneCheckingEnabled = enabled;

		public override void update(Graphics g) => paint(g);

		protected internal override void addImpl(Component comp, object constraints, int index)
		{
			if (isRootPaneCheckingEnabled()) getContentPane().add(comp, constraints, index);
			else base.addImpl(comp, constraints, index);
		}

		public override void remove(Component comp)
		{
			if (comp == rootPane) base.remove(comp);
			else getContentPane().remove(comp);
		}

		public override void setLayout(LayoutManager manager)
		{
			if (isRootPaneCheckingEnabled()) getContentPane().setLayout(manager);
			else base.setLayout(manager);
		}

		public virtual JRootPane getRootPane() => rootPane;

		protected internal virtual void setRootPane(JRootPane root)
		{
			if (rootPane != null) base.remove(rootPane);
			rootPane = root;
			if (rootPane != null)
			{
				bool checking = isRootPaneCheckingEnabled();
				try
				{
					setRootPaneCheckingEnabled(false);
					add(rootPane, BorderLayout.CENTER);
				}
				finally
				{
					setRootPaneCheckingEnabled(checking);
				}
			}
		}

		public virtual Container getContentPane() => getRootPane().getContentPane();
		public virtual void setContentPane(Container contentPane) => getRootPane().setContentPane(contentPane);
		public virtual JLayeredPane getLayeredPane() => getRootPane().getLayeredPane();
		public virtual void setLayeredPane(JLayeredPane layeredPane) => getRootPane().setLayeredPane(layeredPane);
		public virtual Component getGlassPane() => getRootPane().getGlassPane();
		public virtual void setGlassPane(Component glassPane) => getRootPane().setGlassPane(glassPane);
	}
}
