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
	}

	public class JLayeredPane : JComponent
	{
		public static readonly java.lang.Integer FRAME_CONTENT_LAYER = java.lang.Integer.valueOf(-30000);

		private readonly Dictionary<Component, int> layers = new Dictionary<Component, int>();

		public JLayeredPane()
		{
			setLayout(null);
		}

		public virtual int getLayer(Component c)
		{
			lock (layers) return layers.TryGetValue(c, out int layer) ? layer : 0;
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

	}

	public class JRootPane : JComponent
	{
		private Container contentPane;
		private JLayeredPane layeredPane;
		private Component glassPane;
		private JButton defaultButton;

		public JRootPane()
		{
			JPanel glass = new JPanel();
			glass.setOpaque(false);
			glass.setVisible(false);
			glassPane = glass;
			add(glass);
			setLayeredPane(new JLayeredPane());
			setContentPane(new JPanel(new BorderLayout()));
			setLayout(new PaneLayout(this));
			// Enter anywhere in the window clicks the default button.
			getInputMap(WHEN_IN_FOCUSED_WINDOW).put(KeyStroke.getKeyStroke(KeyEvent.VK_ENTER, 0, false), "press");
			getActionMap().put("press", new DefaultButtonAction(this));
		}

		public override string getUIClassID() => "RootPaneUI";

		public virtual Container getContentPane() => contentPane;

		public virtual void setContentPane(Container content)
		{
			if (contentPane != null) layeredPane.remove(contentPane);
			contentPane = content;
			layeredPane.add(content, JLayeredPane.FRAME_CONTENT_LAYER);
		}

		public virtual JLayeredPane getLayeredPane() => layeredPane;

		public virtual void setLayeredPane(JLayeredPane layered)
		{
			if (layeredPane != null) remove(layeredPane);
			layeredPane = layered;
			add(layered);
		}

		public virtual Component getGlassPane() => glassPane;

		// The glass pane stays on top; a new one shows or hides as the one it replaces did.
		public virtual void setGlassPane(Component glass)
		{
			bool shown = glassPane.isVisible();
			remove(glassPane);
			glassPane = glass;
			glass.setVisible(shown);
			add(glass, 0);
			if (shown) repaint();
		}

		public virtual void setDefaultButton(JButton button)
		{
			JButton old = defaultButton;
			defaultButton = button;
			firePropertyChange("defaultButton", old, button);
		}

		public override JRootPane getRootPane() => this;

		private sealed class DefaultButtonAction : AbstractAction
		{
			private readonly JRootPane root;

			internal DefaultButtonAction(JRootPane root)
			{
				this.root = root;
			}

			public override bool isEnabled() => root.defaultButton != null && root.defaultButton.isEnabled();

			public override void actionPerformed(ActionEvent e)
			{
				JButton b = root.defaultButton;
				if (b != null && b.isEnabled()) b.doClick();
			}
		}

		// Layered and glass pane fill the root pane inside its insets; the content pane fills the layered pane.
		private sealed class PaneLayout : java.lang.Object, LayoutManager
		{
			private readonly JRootPane root;

			internal PaneLayout(JRootPane root)
			{
				this.root = root;
			}

			public Dimension preferredLayoutSize(Container parent) => WithInsets(root.contentPane.getPreferredSize());
			public Dimension minimumLayoutSize(Container parent) => WithInsets(root.contentPane.getMinimumSize());

			private Dimension WithInsets(Dimension d)
			{
				Insets i = root.getInsets();
				return new Dimension(d.width + i.left + i.right, d.height + i.top + i.bottom);
			}

			public void layoutContainer(Container parent)
			{
				Insets i = root.getInsets();
				int w = root.getWidth() - i.left - i.right;
				int h = root.getHeight() - i.top - i.bottom;
				root.layeredPane.setBounds(i.left, i.top, w, h);
				root.glassPane.setBounds(i.left, i.top, w, h);
				root.contentPane.setBounds(0, 0, w, h);
			}

			public void addLayoutComponent(string name, Component comp) { }
			public void removeLayoutComponent(Component comp) { }
		}
	}

	/// <summary>What JFrame, JDialog and JWindow share: putting the root pane in place and the close operation.</summary>
	internal static class RootPaneSupport
	{
		// Called while the window's own rootPane field is still null, so its add and setLayout act on the
		// window itself; once the field is set they go to the content pane.
		internal static JRootPane Install(Container window)
		{
			window.setLayout(new BorderLayout());
			JRootPane root = new JRootPane();
			root.setOpaque(true);
			window.add(root, BorderLayout.CENTER);
			return root;
		}

		internal static void SetCloseOperation(Component window, ref int field, int operation)
		{
			int old = field;
			field = operation;
			window.firePropertyChange("defaultCloseOperation", old, operation);
		}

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
		public new const int EXIT_ON_CLOSE = 3;

		private JRootPane rootPane;
		private int defaultCloseOperation = WindowConstants.HIDE_ON_CLOSE;

		public JFrame() : this("") { }

		public JFrame(string title) : base(title)
		{
			rootPane = RootPaneSupport.Install(this);
		}

		protected JFrame(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}

		/// <summary>
		/// There is no check on the value here. The real JFrame throws IllegalArgumentException for
		/// anything but the four WindowConstants operations, while this stub stores any int, fires
		/// it as a property change, and RootPaneSupport.Close then does nothing for it.
		/// </summary>
		public virtual void setDefaultCloseOperation(int operation) => RootPaneSupport.SetCloseOperation(this, ref defaultCloseOperation, operation);

		protected internal override void processWindowEvent(WindowEvent e)
		{
			base.processWindowEvent(e);
			if (e.getID() == WindowEvent.WINDOW_CLOSING) RootPaneSupport.Close(this, defaultCloseOperation);
		}

		protected internal override void addImpl(Component comp, object constraints, int index)
		{
			if (rootPane == null) base.addImpl(comp, constraints, index);
			else getContentPane().add(comp, constraints, index);
		}

		public override void remove(Component comp)
		{
			if (comp == rootPane) base.remove(comp);
			else getContentPane().remove(comp);
		}

		public override void setLayout(LayoutManager manager)
		{
			if (rootPane == null) base.setLayout(manager);
			else getContentPane().setLayout(manager);
		}

		public virtual JRootPane getRootPane() => rootPane;
		public virtual Container getContentPane() => rootPane.getContentPane();
		public virtual Component getGlassPane() => rootPane.getGlassPane();
		public virtual void setGlassPane(Component glassPane) => rootPane.setGlassPane(glassPane);
	}

	public class JDialog : Dialog, WindowConstants, RootPaneContainer
	{
		private static bool defaultLookAndFeelDecorated;

		private JRootPane rootPane;
		private int defaultCloseOperation = WindowConstants.HIDE_ON_CLOSE;

		public JDialog(Frame owner, bool modal) : this(owner, "", modal) { }

		public JDialog(Frame owner, string title, bool modal) : base(owner, title, modal)
		{
			rootPane = RootPaneSupport.Install(this);
		}

		public JDialog(Dialog owner, bool modal) : this(owner, "", modal) { }

		public JDialog(Dialog owner, string title, bool modal) : base(owner, title, modal)
		{
			rootPane = RootPaneSupport.Install(this);
		}

		protected JDialog(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}

		public static void setDefaultLookAndFeelDecorated(bool b) => defaultLookAndFeelDecorated = b;
		public static bool isDefaultLookAndFeelDecorated() => defaultLookAndFeelDecorated;

		/// <summary>
		/// As in JFrame, any value is stored without the IllegalArgumentException the real JDialog
		/// throws for an operation it does not accept.
		/// </summary>
		public virtual void setDefaultCloseOperation(int operation) => RootPaneSupport.SetCloseOperation(this, ref defaultCloseOperation, operation);

		protected internal override void processWindowEvent(WindowEvent e)
		{
			base.processWindowEvent(e);
			if (e.getID() == WindowEvent.WINDOW_CLOSING) RootPaneSupport.Close(this, defaultCloseOperation);
		}

		protected internal override void addImpl(Component comp, object constraints, int index)
		{
			if (rootPane == null) base.addImpl(comp, constraints, index);
			else getContentPane().add(comp, constraints, index);
		}

		public override void remove(Component comp)
		{
			if (comp == rootPane) base.remove(comp);
			else getContentPane().remove(comp);
		}

		public override void setLayout(LayoutManager manager)
		{
			if (rootPane == null) base.setLayout(manager);
			else getContentPane().setLayout(manager);
		}

		public virtual JRootPane getRootPane() => rootPane;
		public virtual Container getContentPane() => rootPane.getContentPane();
		public virtual Component getGlassPane() => rootPane.getGlassPane();
		public virtual void setGlassPane(Component glassPane) => rootPane.setGlassPane(glassPane);
	}

	public class JWindow : Window, RootPaneContainer
	{
		private JRootPane rootPane;

		public JWindow(Window owner) : base(owner)
		{
			rootPane = RootPaneSupport.Install(this);
		}

		protected internal override void addImpl(Component comp, object constraints, int index)
		{
			if (rootPane == null) base.addImpl(comp, constraints, index);
			else getContentPane().add(comp, constraints, index);
		}

		public override void remove(Component comp)
		{
			if (comp == rootPane) base.remove(comp);
			else getContentPane().remove(comp);
		}

		public override void setLayout(LayoutManager manager)
		{
			if (rootPane == null) base.setLayout(manager);
			else getContentPane().setLayout(manager);
		}

		public virtual JRootPane getRootPane() => rootPane;
		public virtual Container getContentPane() => rootPane.getContentPane();
	}
}
