// Stand-in for IKVM's Java class library (javax.swing.JComponent): the headless Swing base component.
// It keeps its border, opacity, tooltip, client properties, key bindings and UI delegate as plain state,
// paints through awt's recording Graphics (paint calls paintComponent, paintBorder, paintChildren) and
// runs key bindings (input maps to action map) on key events the way Swing does.
using System.Collections.Generic;
using java.awt;
using java.awt.@event;
using javax.swing.border;
using javax.swing.plaf;

namespace javax.swing
{
	public abstract class JComponent : Container, java.io.Serializable
	{
		public const int WHEN_FOCUSED = 0;
		public const int WHEN_ANCESTOR_OF_FOCUSED_COMPONENT = 1;
		public const int WHEN_IN_FOCUSED_WINDOW = 2;
		public const string TOOL_TIP_TEXT_KEY = "ToolTipText";

		protected internal ComponentUI ui;
		private Border border;
		private bool opaque;
		private string toolTipText;
		private bool requestFocusEnabled = true;
		private bool doubleBuffered;
		private bool inheritsPopupMenu;
		private JPopupMenu componentPopupMenu;
		private float alignmentX = -1f;
		private float alignmentY = -1f;
		private bool alignmentXSet;
		private bool alignmentYSet;
		private readonly Dictionary<object, object> clientProperties = new Dictionary<object, object>();
		private InputMap focusInputMap;
		private InputMap ancestorInputMap;
		private InputMap windowInputMap;
		private ActionMap actionMap;

		// Every Swing component hands out an accessible context that keeps its name and description.
		public override javax.accessibility.AccessibleContext getAccessibleContext()
		{
			return accessibleContext ??= new AccessibleJComponent(this);
		}

		[System.Serializable]
		public class AccessibleJComponent : AccessibleAWTContainer
		{
			private readonly JComponent owner;

			protected internal AccessibleJComponent(JComponent component) : base(component)
			{
				owner = component;
			}

			/// <summary>
			/// The role here is picked by the owner's type, which covers buttons, labels, text
			/// components, root panes and panels; in Swing each of those components supplies its
			/// own accessible subclass that reports its role.
			/// </summary>
			public override javax.accessibility.AccessibleRole getAccessibleRole()
			{
				switch (owner)
				{
					case AbstractButton _: return javax.accessibility.AccessibleRole.PUSH_BUTTON;
					case JLabel _: return javax.accessibility.AccessibleRole.LABEL;
					case javax.swing.text.JTextComponent _: return javax.accessibility.AccessibleRole.TEXT;
					case JRootPane _: return javax.accessibility.AccessibleRole.ROOT_PANE;
					case JPanel _: return javax.accessibility.AccessibleRole.PANEL;
					default: return base.getAccessibleRole();
				}
			}

			public override string getAccessibleName()
			{
				if (accessibleName != null) return accessibleName;
				if (owner is AbstractButton b && !string.IsNullOrEmpty(b.getText())) return b.getText();
				if (owner is JLabel l && !string.IsNullOrEmpty(l.getText())) return l.getText();
				return base.getAccessibleName();
			}

		}

		private static java.util.Locale defaultLocale;

		public JComponent()
		{
			InstallDefaults();
		}

		// What the look and feel installs when a component is made: its font and colours from UIManager under the
		// component's UI class name (e.g. "TextArea.font"). The awt setters are called directly so subclasses'
		// overrides do not run before their constructors.
		private void InstallDefaults()
		{
			string id = getUIClassID();
			if (id == null || !id.EndsWith("UI") || id == "ComponentUI") return;
			string prefix = id.Substring(0, id.Length - 2);
			Font f = UIManager.getFont(prefix + ".font");
			if (f != null && !isFontSet()) base.setFont(f);
			Color bg = UIManager.getColor(prefix + ".background");
			if (bg != null && !isBackgroundSet()) base.setBackground(bg);
			Color fg = UIManager.getColor(prefix + ".foreground");
			if (fg != null && !isForegroundSet()) base.setForeground(fg);
		}

		public static java.util.Locale getDefaultLocale() => defaultLocale ?? java.util.Locale.getDefault();

		protected JComponent(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
		}

		// ---- UI delegate ----

		protected internal virtual void setUI(ComponentUI newUI)
		{
			ComponentUI old = ui;
			if (old != null) old.uninstallUI(this);
			ui = newUI;
			if (ui != null) ui.installUI(this);
			firePropertyChange("UI", old, newUI);
			revalidate();
			repaint();
		}

		public virtual void updateUI()
		{
		}

		public virtual string getUIClassID() => "ComponentUI";

		// ---- border, insets, opacity ----

		public virtual void setBorder(Border border)
		{
			Border old = this.border;
			this.border = border;
			firePropertyChange("border", old, border);
			if (old != border)
			{
				revalidate();
				repaint();
			}
		}

		public virtual Border getBorder() => border;

		public override Insets getInsets()
		{
			if (border != null)
			{
				return border.getBorderInsets(this);
			}
			return base.getInsets();
		}

		public override bool isOpaque() => opaque;

		public virtual void setOpaque(bool isOpaque)
		{
			bool old = opaque;
			opaque = isOpaque;
			firePropertyChange("opaque", old, isOpaque);
		}

		public virtual void setDoubleBuffered(bool flag)
		{
			doubleBuffered = flag;
		}

		public override bool isDoubleBuffered() => doubleBuffered;

		public virtual void setRequestFocusEnabled(bool requestFocusEnabled)
		{
			this.requestFocusEnabled = requestFocusEnabled;
		}

		public virtual bool isRequestFocusEnabled() => requestFocusEnabled;

		public override float getAlignmentX() => alignmentXSet ? alignmentX : base.getAlignmentX();

		public virtual void setAlignmentX(float alignmentX)
		{
			this.alignmentX = System.Math.Max(0f, System.Math.Min(1f, alignmentX));
			alignmentXSet = true;
		}

		public override float getAlignmentY() => alignmentYSet ? alignmentY : base.getAlignmentY();

		public virtual JPopupMenu getComponentPopupMenu()
		{
			if (componentPopupMenu == null && inheritsPopupMenu && getParent() is JComponent parent)
			{
				return parent.getComponentPopupMenu();
			}
			return componentPopupMenu;
		}

		// ---- sizes: a UI delegate may answer before the awt defaults ----

		public override Dimension getPreferredSize()
		{
			if (!isPreferredSizeSet() && ui != null)
			{
				Dimension d = ui.getPreferredSize(this);
				if (d != null) return d;
			}
			return base.getPreferredSize();
		}

		public override Dimension getMinimumSize()
		{
			if (!isMinimumSizeSet() && ui != null)
			{
				Dimension d = ui.getMinimumSize(this);
				if (d != null) return d;
			}
			return base.getMinimumSize();
		}

		public override Dimension getMaximumSize()
		{
			if (!isMaximumSizeSet() && ui != null)
			{
				Dimension d = ui.getMaximumSize(this);
				if (d != null) return d;
			}
			return base.getMaximumSize();
		}

		// ---- tooltips ----

		public virtual void setToolTipText(string text)
		{
			string old = toolTipText;
			toolTipText = text;
			putClientProperty(TOOL_TIP_TEXT_KEY, text);
			if (text != null) ToolTipManager.sharedInstance().registerComponent(this);
			else ToolTipManager.sharedInstance().unregisterComponent(this);
		}

		public virtual string getToolTipText() => toolTipText;

		public virtual string getToolTipText(MouseEvent e) => getToolTipText();

		public virtual Point getToolTipLocation(MouseEvent e) => null;

		// ---- client properties ----

		public object getClientProperty(object key)
		{
			lock (clientProperties)
			{
				return key != null && clientProperties.TryGetValue(key, out object v) ? v : null;
			}
		}

		public void putClientProperty(object key, object value)
		{
			object old;
			lock (clientProperties)
			{
				clientProperties.TryGetValue(key, out old);
				if (value != null) clientProperties[key] = value;
				else clientProperties.Remove(key);
			}
			if (key is string name)
			{
				firePropertyChange(name, old, value);
			}
		}

		// ---- property change overloads Swing makes public ----

		public new virtual void firePropertyChange(string propertyName, bool oldValue, bool newValue)
		{
			if (oldValue != newValue) firePropertyChange(propertyName, (object)java.lang.Boolean.valueOf(oldValue), (object)java.lang.Boolean.valueOf(newValue));
		}

		public new virtual void firePropertyChange(string propertyName, int oldValue, int newValue)
		{
			if (oldValue != newValue) firePropertyChange(propertyName, (object)java.lang.Integer.valueOf(oldValue), (object)java.lang.Integer.valueOf(newValue));
		}

		// ---- key bindings ----

		public InputMap getInputMap(int condition)
		{
			return getInputMap(condition, true);
		}

		internal InputMap getInputMap(int condition, bool create)
		{
			switch (condition)
			{
				case WHEN_FOCUSED:
					if (focusInputMap == null && create) focusInputMap = new InputMap();
					return focusInputMap;
				case WHEN_ANCESTOR_OF_FOCUSED_COMPONENT:
					if (ancestorInputMap == null && create) ancestorInputMap = new InputMap();
					return ancestorInputMap;
				case WHEN_IN_FOCUSED_WINDOW:
					if (windowInputMap == null && create) windowInputMap = new ComponentInputMap(this);
					return windowInputMap;
				default:
					return null;
			}
		}

		public ActionMap getActionMap()
		{
			if (actionMap == null) actionMap = new ActionMap();
			return actionMap;
		}

		public virtual void registerKeyboardAction(java.awt.@event.ActionListener anAction, string aCommand, KeyStroke aKeyStroke, int aCondition)
		{
			InputMap im = getInputMap(aCondition);
			ActionListenerAction bound = new ActionListenerAction(anAction, aCommand);
			im.put(aKeyStroke, bound);
			getActionMap().put(bound, bound);
		}

		protected internal override void processKeyEvent(KeyEvent e)
		{
			base.processKeyEvent(e);
			if (!e.isConsumed())
			{
				processKeyBindings(e);
			}
		}

		private void processKeyBindings(KeyEvent e)
		{
			KeyStroke ks = KeyStroke.getKeyStrokeForEvent(e);
			if (ks == null) return;
			bool pressed = e.getID() != KeyEvent.KEY_RELEASED;
			if (processKeyBinding(ks, e, WHEN_FOCUSED, pressed)) return;
			for (Container p = getParent(); p != null; p = p.getParent())
			{
				if (p is JComponent jc && jc.processKeyBinding(ks, e, WHEN_ANCESTOR_OF_FOCUSED_COMPONENT, pressed)) return;
				if (p is Window) break;
			}
			Container top = this;
			while (top.getParent() != null && !(top is Window)) top = top.getParent();
			processWindowBindings(top, ks, e, pressed);
		}

		private static bool processWindowBindings(Component c, KeyStroke ks, KeyEvent e, bool pressed)
		{
			if (c is JComponent jc && jc.isEnabled() && jc.processKeyBinding(ks, e, WHEN_IN_FOCUSED_WINDOW, pressed)) return true;
			if (c is Container cont)
			{
				foreach (Component child in cont.getComponents())
				{
					if (child.isVisible() && processWindowBindings(child, ks, e, pressed)) return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Swing also returns false here when the component is disabled; this stub does not check
		/// isEnabled, so focused and ancestor bindings run on disabled components, and only the
		/// window pass below checks it.
		/// </summary>
		protected internal virtual bool processKeyBinding(KeyStroke ks, KeyEvent e, int condition, bool pressed)
		{
			InputMap map = getInputMap(condition, false);
			if (map == null || actionMap == null) return false;
			object binding = map.get(ks);
			if (binding == null) return false;
			Action action = actionMap.get(binding);
			return SwingUtilities.notifyAction(action, ks, e, this, e.getModifiers());
		}

		// ---- painting through the recording Graphics ----

		public override void paint(Graphics g)
		{
			if (getWidth() <= 0 || getHeight() <= 0) return;
			paintComponent(g);
			paintBorder(g);
			paintChildren(g);
		}

		protected virtual void paintComponent(Graphics g)
		{
			if (ui != null)
			{
				Graphics sg = g.create();
				try
				{
					ui.update(sg, this);
				}
				finally
				{
					sg.dispose();
				}
			}
		}

		protected internal virtual void paintBorder(Graphics g)
		{
			if (border != null)
			{
				border.paintBorder(this, g, 0, 0, getWidth(), getHeight());
			}
		}

		protected internal virtual void paintChildren(Graphics g)
		{
			Component[] children = getComponents();
			for (int i = children.Length - 1; i >= 0; i--)
			{
				Component child = children[i];
				if (child == null || !child.isVisible() || child.getWidth() <= 0 || child.getHeight() <= 0) continue;
				Graphics cg = g.create(child.getX(), child.getY(), child.getWidth(), child.getHeight());
				try
				{
					child.paint(cg);
				}
				finally
				{
					cg.dispose();
				}
			}
		}

		// ---- layout ----

		public override void revalidate()
		{
			invalidate();
			Container root = this;
			while (root.getParent() != null && !(root is Window)) root = root.getParent();
			if (!(root is Window)) return;
			lock (pendingRoots)
			{
				if (!pendingRoots.Add(root)) return;
			}
			Container target = root;
			SwingUtilities.invokeLater(new RunnableAction(() =>
			{
				lock (pendingRoots) pendingRoots.Remove(target);
				target.validate();
				target.repaint();
			}));
		}

		private static readonly HashSet<Container> pendingRoots = new HashSet<Container>();

		public virtual JRootPane getRootPane() => SwingUtilities.getRootPane(this);

		public virtual Rectangle getVisibleRect()
		{
			Rectangle visible = new Rectangle(0, 0, getWidth(), getHeight());
			int dx = 0;
			int dy = 0;
			Component c = this;
			Container p = getParent();
			while (p != null && !(p is Window))
			{
				dx += c.getX();
				dy += c.getY();
				Rectangle pr = new Rectangle(-dx, -dy, p.getWidth(), p.getHeight());
				visible = visible.intersection(pr);
				c = p;
				p = p.getParent();
			}
			if (visible.width < 0) visible.width = 0;
			if (visible.height < 0) visible.height = 0;
			return visible;
		}

		public virtual void scrollRectToVisible(Rectangle aRect)
		{
			int dx = getX();
			int dy = getY();
			Container p = getParent();
			while (p != null && !(p is JComponent) && !(p is Window))
			{
				dx += p.getX();
				dy += p.getY();
				p = p.getParent();
			}
			if (p is JComponent jc)
			{
				jc.scrollRectToVisible(new Rectangle(aRect.x + dx, aRect.y + dy, aRect.width, aRect.height));
			}
		}

		protected internal override string paramString()
		{
			return base.paramString() + ",border=" + border + ",opaque=" + opaque;
		}
	}

	/// <summary>Runs a .NET delegate as a java.lang.Runnable (used internally to post work to the event thread).</summary>
	internal sealed class RunnableAction : java.lang.Object, java.lang.Runnable
	{
		private readonly System.Action body;

		internal RunnableAction(System.Action body)
		{
			this.body = body;
		}

		public void run()
		{
			body();
		}
	}

	/// <summary>An Action wrapping an ActionListener bound with registerKeyboardAction.</summary>
	internal sealed class ActionListenerAction : AbstractAction
	{
		private readonly java.awt.@event.ActionListener listener;
		private readonly string command;

		internal ActionListenerAction(java.awt.@event.ActionListener listener, string command)
		{
			this.listener = listener;
			this.command = command;
		}

		public override void actionPerformed(ActionEvent e)
		{
			listener.actionPerformed(command == null ? e : new ActionEvent(e.getSource(), e.getID(), command, e.getWhen(), e.getModifiers()));
		}
	}
}
