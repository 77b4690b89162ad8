// Stand-in for IKVM's Java class library (javax.swing labels and buttons: JLabel, AbstractButton, JButton,
// JToggleButton, JCheckBox, JRadioButton, JMenuItem, ButtonModel, DefaultButtonModel, ButtonGroup).
// Buttons keep their state in a model; doClick arms, presses and releases the model, which fires the action
// (and, for toggles, item and change events) as Swing does. The screen text is the label or button text.
using System.Collections.Generic;
using java.awt;
using java.awt.@event;
using javax.swing.@event;
using javax.swing.plaf;
using static javax.swing.SwingConstants.__Fields;

namespace javax.swing
{
	public class JLabel : JComponent, SwingConstants
	{
		public new const int CENTER = 0;
		public new const int TOP = 1;
		public new const int LEFT = 2;
		public new const int BOTTOM = 3;
		public new const int RIGHT = 4;
		public new const int LEADING = 10;
		public new const int TRAILING = 11;

		private string text = "";
		private Icon defaultIcon;
		private Icon disabledIcon;
		private int horizontalAlignment = LEADING;
		private int verticalAlignment = CENTER;
		private int horizontalTextPosition = TRAILING;
		private int verticalTextPosition = CENTER;
		private int iconTextGap = 4;
		private int mnemonic = 0;
		private Component labelFor;

		public JLabel(string text, Icon icon, int horizontalAlignment)
		{
			this.text = text;
			defaultIcon = icon;
			this.horizontalAlignment = horizontalAlignment;
			setUI(new javax.swing.plaf.basic.BasicLabelUI());
			setAlignmentX(0f);
		}

		public JLabel(string text, int horizontalAlignment) : this(text, null, horizontalAlignment) { }
		public JLabel(string text) : this(text, null, LEADING) { }
		public JLabel(Icon image, int horizontalAlignment) : this(null, image, horizontalAlignment) { }
		public JLabel(Icon image) : this(null, image, CENTER) { }
		public JLabel() : this("", null, LEADING) { }

		protected JLabel(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : this() { }

		public virtual LabelUI getUI() => (LabelUI)ui;
		public virtual void setUI(LabelUI ui) => base.setUI(ui);
		/// <summary>
		/// Swing asks UIManager for the current look and feel's UI, while this stub always installs
		/// BasicLabelUI.
		/// </summary>
		public override void updateUI() => setUI(new javax.swing.plaf.basic.BasicLabelUI());
		public override string getUIClassID() => "LabelUI";

		public virtual string getText() => text;

		public virtual void setText(string text)
		{
			string old = this.text;
			this.text = text;
			firePropertyChange("text", old, text);
			if (text == null || old == null || !text.Equals(old))
			{
				revalidate();
				repaint();
			}
		}

		public virtual Icon getIcon() => defaultIcon;

		public virtual void setIcon(Icon icon)
		{
			Icon old = defaultIcon;
			defaultIcon = icon;
			if (icon != old) disabledIcon = null;
			firePropertyChange("icon", old, icon);
			revalidate();
			repaint();
		}

		/// <summary>
		/// When no disabled icon is set, Swing builds a grayed one from the default icon through
		/// the look and feel. This stub has no setter and returns the field, which only ever holds
		/// null.
		/// </summary>
		public virtual Icon getDisabledIcon() => disabledIcon;

		public virtual void setDisplayedMnemonic(int key)
		{
			int old = mnemonic;
			mnemonic = key;
			firePropertyChange("displayedMnemonic", old, key);
		}

		public virtual void setDisplayedMnemonic(char aChar)
		{
			setDisplayedMnemonic((int)char.ToUpperInvariant(aChar));
		}

		/// <summary>
		/// Swing throws IllegalArgumentException for a value that is not an alignment key. Here any
		/// int is stored, and the other alignment and text-position setters work the same way.
		/// </summary>
		public virtual void setHorizontalAlignment(int alignment)
		{
			int old = horizontalAlignment;
			horizontalAlignment = alignment;
			firePropertyChange("horizontalAlignment", old, alignment);
			repaint();
		}

		public virtual void setVerticalAlignment(int alignment)
		{
			int old = verticalAlignment;
			verticalAlignment = alignment;
			firePropertyChange("verticalAlignment", old, alignment);
		}

		public virtual void setHorizontalTextPosition(int textPosition)
		{
			int old = horizontalTextPosition;
			horizontalTextPosition = textPosition;
			firePropertyChange("horizontalTextPosition", old, textPosition);
		}

		public virtual void setVerticalTextPosition(int textPosition)
		{
			int old = verticalTextPosition;
			verticalTextPosition = textPosition;
			firePropertyChange("verticalTextPosition", old, textPosition);
		}

		public virtual int getIconTextGap() => iconTextGap;

		public virtual void setIconTextGap(int iconTextGap)
		{
			int old = this.iconTextGap;
			this.iconTextGap = iconTextGap;
			firePropertyChange("iconTextGap", old, iconTextGap);
		}

		public virtual void setLabelFor(Component c)
		{
			Component old = labelFor;
			labelFor = c;
			firePropertyChange("labelFor", old, c);
		}

		internal override string PictureText() => javax.swing.plaf.basic.TextMeasure.PlainText(text);
	}

	public interface ButtonModel : ItemSelectable
	{
		bool isArmed();
		bool isSelected();
		bool isEnabled();
		bool isPressed();
		bool isRollover();
		void setArmed(bool b);
		void setSelected(bool b);
		void setEnabled(bool b);
		void setPressed(bool b);
		void setRollover(bool b);
		void setMnemonic(int key);
		int getMnemonic();
		void setActionCommand(string s);
		string getActionCommand();
		void setGroup(ButtonGroup group);
		void addActionListener(ActionListener l);
		void removeActionListener(ActionListener l);
		void addChangeListener(ChangeListener l);
		void removeChangeListener(ChangeListener l);
	}

	public class DefaultButtonModel : java.lang.Object, ButtonModel, java.io.Serializable
	{
		public const int ARMED = 1;
		public const int SELECTED = 2;
		public const int PRESSED = 4;
		public const int ENABLED = 8;
		public const int ROLLOVER = 16;

		protected internal int stateMask = ENABLED;
		protected internal string actionCommand;
		protected internal ButtonGroup group;
		protected internal int mnemonic;
		private readonly List<ActionListener> actionListeners = new List<ActionListener>();
		private readonly List<ItemListener> itemListeners = new List<ItemListener>();
		private readonly List<ChangeListener> changeListeners = new List<ChangeListener>();

		public DefaultButtonModel()
		{
		}

		protected bool Has(int flag) => (stateMask & flag) != 0;

		protected void Set(int flag, bool b)
		{
			if (b) stateMask |= flag;
			else stateMask &= ~flag;
		}

		public virtual bool isArmed() => Has(ARMED);
		public virtual bool isSelected() => Has(SELECTED);
		public virtual bool isEnabled() => Has(ENABLED);
		public virtual bool isPressed() => Has(PRESSED);
		public virtual bool isRollover() => Has(ROLLOVER);

		public virtual void setArmed(bool b)
		{
			if (isArmed() == b || !isEnabled()) return;
			Set(ARMED, b);
			fireStateChanged();
		}

		public virtual void setEnabled(bool b)
		{
			if (isEnabled() == b) return;
			Set(ENABLED, b);
			if (!b)
			{
				Set(PRESSED, false);
				Set(ARMED, false);
			}
			fireStateChanged();
		}

		public virtual void setSelected(bool b)
		{
			if (isSelected() == b) return;
			Set(SELECTED, b);
			fireStateChanged();
			fireItemStateChanged(new ItemEvent(this, ItemEvent.ITEM_STATE_CHANGED, this, b ? ItemEvent.SELECTED : ItemEvent.DESELECTED));
		}

		public virtual void setPressed(bool b)
		{
			if (isPressed() == b || !isEnabled()) return;
			Set(PRESSED, b);
			if (!b && isArmed())
			{
				// Swing gives this event the time and modifiers of the current input event. Here
				// the time comes from the system clock and the modifiers are always 0.
				fireActionPerformed(new ActionEvent(this, ActionEvent.ACTION_PERFORMED, getActionCommand(), java.lang.System.currentTimeMillis(), 0));
			}
			fireStateChanged();
		}

		public virtual void setRollover(bool b)
		{
			if (isRollover() == b || !isEnabled()) return;
			Set(ROLLOVER, b);
			fireStateChanged();
		}

		public virtual void setMnemonic(int key)
		{
			mnemonic = key;
			fireStateChanged();
		}

		public virtual int getMnemonic() => mnemonic;
		public virtual void setActionCommand(string s) => actionCommand = s;
		public virtual string getActionCommand() => actionCommand;
		public virtual void setGroup(ButtonGroup group) => this.group = group;
		public virtual ButtonGroup getGroup() => group;

		public virtual void addActionListener(ActionListener l) { lock (actionListeners) actionListeners.Add(l); }
		public virtual void removeActionListener(ActionListener l) { lock (actionListeners) actionListeners.Remove(l); }
		public virtual ActionListener[] getActionListeners() { lock (actionListeners) return actionListeners.ToArray(); }
		public virtual void addItemListener(ItemListener l) { lock (itemListeners) itemListeners.Add(l); }
		public virtual void removeItemListener(ItemListener l) { lock (itemListeners) itemListeners.Remove(l); }
		public virtual ItemListener[] getItemListeners() { lock (itemListeners) return itemListeners.ToArray(); }
		public virtual void addChangeListener(ChangeListener l) { lock (changeListeners) changeListeners.Add(l); }
		public virtual void removeChangeListener(ChangeListener l) { lock (changeListeners) changeListeners.Remove(l); }
		public virtual ChangeListener[] getChangeListeners() { lock (changeListeners) return changeListeners.ToArray(); }

		public virtual object[] getSelectedObjects() => null;

		protected internal virtual void fireStateChanged()
		{
			ChangeListener[] copy = getChangeListeners();
			if (copy.Length == 0) return;
			ChangeEvent e = new ChangeEvent(this);
			for (int i = copy.Length - 1; i >= 0; i--) copy[i].stateChanged(e);
		}

		protected internal virtual void fireActionPerformed(ActionEvent e)
		{
			ActionListener[] copy = getActionListeners();
			for (int i = copy.Length - 1; i >= 0; i--) copy[i].actionPerformed(e);
		}

		protected internal virtual void fireItemStateChanged(ItemEvent e)
		{
			ItemListener[] copy = getItemListeners();
			for (int i = copy.Length - 1; i >= 0; i--) copy[i].itemStateChanged(e);
		}
	}

	// At most one button of a group is selected: choosing one unselects the one chosen before.
	public class ButtonGroup : java.lang.Object, java.io.Serializable
	{
		private ButtonModel selection;

		// A selected button that joins a group which already has its choice is unselected.
		public virtual void add(AbstractButton b)
		{
			// Swing ignores a null button and keeps a list of its buttons for remove, getElements
			// and getButtonCount. Here a null button throws NullReferenceException, and only the
			// selected model is kept.
			ButtonModel m = b.getModel();
			if (m.isSelected())
			{
				if (selection == null) selection = m;
				else m.setSelected(false);
			}
			m.setGroup(this);
		}

		public virtual bool isSelected(ButtonModel m) => m == selection;

		internal void Choose(ButtonModel m)
		{
			if (m == selection) return;
			ButtonModel old = selection;
			selection = m;
			old?.setSelected(false);
		}
	}

	public abstract class AbstractButton : JComponent, ItemSelectable, SwingConstants
	{
		public const string MODEL_CHANGED_PROPERTY = "model";
		public const string TEXT_CHANGED_PROPERTY = "text";
		public const string ICON_CHANGED_PROPERTY = "icon";

		protected internal ButtonModel model;
		private string text = "";
		private Icon defaultIcon;
		private Icon disabledIcon;
		private Insets margin = new Insets(2, 14, 2, 14);
		private bool borderPainted = true;
		private bool rolloverEnabled;
		private int horizontalAlignment = CENTER;
		private int verticalAlignment = CENTER;
		private int horizontalTextPosition = TRAILING;
		private int verticalTextPosition = CENTER;
		private int iconTextGap = 4;
		private Action action;
		private PropertyChangeRelay actionPropertyChangeListener;
		private readonly List<ActionListener> actionListeners = new List<ActionListener>();
		private readonly List<ItemListener> itemListeners = new List<ItemListener>();
		private readonly List<ChangeListener> changeListeners = new List<ChangeListener>();
		private readonly ModelRelay relay;

		protected AbstractButton()
		{
			relay = new ModelRelay(this);
		}

		protected AbstractButton(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : this() { }

		protected internal virtual void init(string text, Icon icon)
		{
			// Swing's init also installs the UI through updateUI and sets both alignments. This
			// stub sets only the text and the icon.
			if (text != null) setText(text);
			if (icon != null) setIcon(icon);
		}

		// ---- model ----

		public virtual ButtonModel getModel() => model;

		public virtual void setModel(ButtonModel newModel)
		{
			ButtonModel old = model;
			if (old != null)
			{
				old.removeChangeListener(relay);
				old.removeActionListener(relay);
				old.removeItemListener(relay);
			}
			model = newModel;
			if (newModel != null)
			{
				newModel.addChangeListener(relay);
				newModel.addActionListener(relay);
				newModel.addItemListener(relay);
				if (!isEnabled()) newModel.setEnabled(false);
			}
			firePropertyChange(MODEL_CHANGED_PROPERTY, old, newModel);
			repaint();
		}

		public virtual bool isSelected() => model != null && model.isSelected();

		public virtual void setSelected(bool b)
		{
			model?.setSelected(b);
		}

		public virtual void doClick() => doClick(68);

		public virtual void doClick(int pressTime)
		{
			// Swing paints the pressed button and waits pressTime milliseconds before releasing
			// it. This stub ignores pressTime and runs the four model steps at once.
			model.setArmed(true);
			model.setPressed(true);
			model.setPressed(false);
			model.setArmed(false);
		}

		public override void setEnabled(bool b)
		{
			if (!b && model != null && model.isRollover()) model.setRollover(false);
			base.setEnabled(b);
			model?.setEnabled(b);
		}

		// ---- text and icons ----

		public virtual string getText() => text;

		public virtual void setText(string text)
		{
			string old = this.text;
			this.text = text;
			firePropertyChange(TEXT_CHANGED_PROPERTY, old, text);
			if (text == null || old == null || !text.Equals(old))
			{
				revalidate();
				repaint();
			}
		}

		public virtual Icon getIcon() => defaultIcon;

		public virtual void setIcon(Icon icon)
		{
			Icon old = defaultIcon;
			defaultIcon = icon;
			if (icon != old) disabledIcon = null;
			firePropertyChange(ICON_CHANGED_PROPERTY, old, icon);
			revalidate();
			repaint();
		}

		/// <summary>
		/// Only the field is returned, and it only ever holds null, while Swing derives a grayed
		/// icon through the look and feel.
		/// </summary>
		public virtual Icon getDisabledIcon() => disabledIcon;

		public virtual void setMargin(Insets m)
		{
			Insets old = margin;
			margin = m;
			firePropertyChange("margin", old, m);
			revalidate();
		}

		public virtual void setBorderPainted(bool b) { bool old = borderPainted; borderPainted = b; firePropertyChange("borderPainted", old, b); }
		public virtual void setRolloverEnabled(bool b) { bool old = rolloverEnabled; rolloverEnabled = b; firePropertyChange("rolloverEnabled", old, b); }
		public virtual void setHorizontalAlignment(int alignment) { int old = horizontalAlignment; horizontalAlignment = alignment; firePropertyChange("horizontalAlignment", old, alignment); repaint(); }
		public virtual void setVerticalAlignment(int alignment) { int old = verticalAlignment; verticalAlignment = alignment; firePropertyChange("verticalAlignment", old, alignment); }
		public virtual void setHorizontalTextPosition(int textPosition) { int old = horizontalTextPosition; horizontalTextPosition = textPosition; firePropertyChange("horizontalTextPosition", old, textPosition); }
		public virtual void setVerticalTextPosition(int textPosition) { int old = verticalTextPosition; verticalTextPosition = textPosition; firePropertyChange("verticalTextPosition", old, textPosition); }
		public virtual int getIconTextGap() => iconTextGap;
		public virtual void setIconTextGap(int gap) { int old = iconTextGap; iconTextGap = gap; firePropertyChange("iconTextGap", old, gap); revalidate(); }

		public virtual void setMnemonic(int mnemonic)
		{
			// Swing also stores the mnemonic on the button and fires a "mnemonic" property change,
			// then revalidates and repaints. This stub only passes the key to the model.
			model?.setMnemonic(mnemonic);
		}

		/// <summary>
		/// Swing raises only a to z to capitals, while ToUpperInvariant also raises other letters,
		/// such as é to É.
		/// </summary>
		public virtual void setMnemonic(char mnemonic) => setMnemonic((int)char.ToUpperInvariant(mnemonic));

		public virtual int getMnemonic() => model?.getMnemonic() ?? 0;

		public virtual void setActionCommand(string actionCommand) => model?.setActionCommand(actionCommand);

		public virtual string getActionCommand() => model?.getActionCommand() ?? getText();

		// ---- actions ----

		public virtual Action getAction() => action;

		public virtual void setAction(Action a)
		{
			Action old = action;
			if (old == a) return;
			if (old != null)
			{
				removeActionListener(old);
				old.removePropertyChangeListener(actionPropertyChangeListener);
				actionPropertyChangeListener = null;
			}
			action = a;
			configurePropertiesFromAction(a);
			if (a != null)
			{
				if (!isListener(a)) addActionListener(a);
				actionPropertyChangeListener = new PropertyChangeRelay(this);
				a.addPropertyChangeListener(actionPropertyChangeListener);
			}
			firePropertyChange("action", old, a);
		}

		private bool isListener(ActionListener a)
		{
			lock (actionListeners) return actionListeners.Contains(a);
		}

		// The button shows what the action says: enabled state, text (unless hidden), icon, tooltip, command, mnemonic.
		protected internal virtual void configurePropertiesFromAction(Action a)
		{
			setEnabled(a == null || a.isEnabled());
			setToolTipText(a?.getValue(Action.SHORT_DESCRIPTION) as string);
			setText(hideActionText ? null : a?.getValue(Action.NAME) as string);
			// Swing's AbstractButton takes LARGE_ICON_KEY first and falls back to SMALL_ICON,
			// while only SMALL_ICON is read here.
			setIcon(a?.getValue(Action.SMALL_ICON) as Icon);
			setActionCommand(a?.getValue(Action.ACTION_COMMAND_KEY) as string);
			// Swing sets the mnemonic to 0 when the action has none. Here an action without an
			// Integer under MNEMONIC_KEY leaves the previous mnemonic, and a later change of that
			// key does the same.
			if (a?.getValue(Action.MNEMONIC_KEY) is java.lang.Integer m) setMnemonic(m.intValue());
		}

		private bool hideActionText;

		public virtual void setHideActionText(bool hide)
		{
			if (hide == hideActionText) return;
			hideActionText = hide;
			if (action != null) setText(hide ? null : action.getValue(Action.NAME) as string);
			firePropertyChange("hideActionText", !hide, hide);
		}

		// A later change to the action shows on the button the same way.
		protected internal virtual void actionPropertyChanged(Action a, string propertyName)
		{
			switch (propertyName)
			{
				case "enabled": setEnabled(a.isEnabled()); break;
				case Action.NAME: if (!hideActionText) setText(a.getValue(Action.NAME) as string); break;
				case Action.SMALL_ICON: setIcon(a.getValue(Action.SMALL_ICON) as Icon); break;
				case Action.SHORT_DESCRIPTION: setToolTipText(a.getValue(Action.SHORT_DESCRIPTION) as string); break;
				case Action.ACTION_COMMAND_KEY: setActionCommand(a.getValue(Action.ACTION_COMMAND_KEY) as string); break;
				case Action.MNEMONIC_KEY: if (a.getValue(Action.MNEMONIC_KEY) is java.lang.Integer m) setMnemonic(m.intValue()); break;
			}
		}

		private sealed class PropertyChangeRelay : java.lang.Object, java.beans.PropertyChangeListener
		{
			private readonly AbstractButton button;

			internal PropertyChangeRelay(AbstractButton button)
			{
				this.button = button;
			}

			public void propertyChange(java.beans.PropertyChangeEvent e)
			{
				if (e.getSource() is Action a) button.actionPropertyChanged(a, e.getPropertyName());
			}
		}

		// ---- listeners ----

		public virtual void addActionListener(ActionListener l) { if (l != null) lock (actionListeners) actionListeners.Add(l); }
		/// <summary>
		/// In Swing, removing the button's own action this way calls setAction(null). Here the
		/// action only leaves the listener list and stays set.
		/// </summary>
		public virtual void removeActionListener(ActionListener l) { lock (actionListeners) actionListeners.Remove(l); }
		public virtual ActionListener[] getActionListeners() { lock (actionListeners) return actionListeners.ToArray(); }
		public virtual void addItemListener(ItemListener l) { if (l != null) lock (itemListeners) itemListeners.Add(l); }
		public virtual void removeItemListener(ItemListener l) { lock (itemListeners) itemListeners.Remove(l); }
		public virtual ItemListener[] getItemListeners() { lock (itemListeners) return itemListeners.ToArray(); }
		public virtual void addChangeListener(ChangeListener l) { if (l != null) lock (changeListeners) changeListeners.Add(l); }
		public virtual void removeChangeListener(ChangeListener l) { lock (changeListeners) changeListeners.Remove(l); }
		public virtual ChangeListener[] getChangeListeners() { lock (changeListeners) return changeListeners.ToArray(); }

		public virtual object[] getSelectedObjects() => isSelected() ? new object[] { getText() } : null;

		protected internal virtual void fireActionPerformed(ActionEvent e)
		{
			ActionListener[] copy = getActionListeners();
			if (copy.Length == 0) return;
			string command = e.getActionCommand() ?? getActionCommand();
			ActionEvent ae = new ActionEvent(this, ActionEvent.ACTION_PERFORMED, command, e.getWhen(), e.getModifiers());
			for (int i = copy.Length - 1; i >= 0; i--) copy[i].actionPerformed(ae);
		}

		protected internal virtual void fireItemStateChanged(ItemEvent e)
		{
			ItemListener[] copy = getItemListeners();
			ItemEvent ie = new ItemEvent(this, ItemEvent.ITEM_STATE_CHANGED, this, e.getStateChange());
			for (int i = copy.Length - 1; i >= 0; i--) copy[i].itemStateChanged(ie);
		}

		protected internal virtual void fireStateChanged()
		{
			ChangeListener[] copy = getChangeListeners();
			if (copy.Length == 0) return;
			ChangeEvent e = new ChangeEvent(this);
			for (int i = copy.Length - 1; i >= 0; i--) copy[i].stateChanged(e);
		}

		private sealed class ModelRelay : java.lang.Object, ChangeListener, ActionListener, ItemListener
		{
			private readonly AbstractButton button;

			internal ModelRelay(AbstractButton button)
			{
				this.button = button;
			}

			public void stateChanged(ChangeEvent e)
			{
				button.fireStateChanged();
				button.repaint();
			}

			public void actionPerformed(ActionEvent e) => button.fireActionPerformed(e);

			public void itemStateChanged(ItemEvent e)
			{
				button.fireItemStateChanged(e);
				button.repaint();
			}
		}

		// ---- mouse: the look and feel's button listener arms and presses the model, so a release clicks ----

		protected internal override void processMouseEvent(MouseEvent e)
		{
			if (model != null && isEnabled() && SwingUtilities.isLeftMouseButton(e))
			{
				switch (e.getID())
				{
					case MouseEvent.MOUSE_PRESSED:
						if (isRequestFocusEnabled() && isFocusable()) requestFocus();
						model.setArmed(true);
						model.setPressed(true);
						break;
					// Swing's button listener disarms the model when the mouse leaves while
					// pressed, so releasing outside does not click. No exit or drag is handled
					// here, so a release after a press always fires the action.
					case MouseEvent.MOUSE_RELEASED:
						model.setPressed(false);
						model.setArmed(false);
						break;
				}
			}
			base.processMouseEvent(e);
		}

		// ---- size and screen ----

		public override Dimension getPreferredSize()
		{
			// Swing asks the UI for this size. Here the width is the icon, the gap (only when
			// there is both an icon and text), the text and the check mark side by side. The
			// height is the tallest of the icon, the text and one font line. Insets are added, and
			// the margin is added only when there is no border.
			if (isPreferredSizeSet()) return base.getPreferredSize();
			Dimension text = javax.swing.plaf.basic.TextMeasure.TextSize(this, getText());
			Icon icon = getIcon();
			int iw = icon?.getIconWidth() ?? 0;
			int ih = icon?.getIconHeight() ?? 0;
			int gap = icon != null && text.width > 0 ? iconTextGap : 0;
			int w = iw + gap + text.width + MarkWidth();
			int h = System.Math.Max(ih, System.Math.Max(text.height, javax.swing.plaf.basic.TextMeasure.Height(javax.swing.plaf.basic.TextMeasure.Metrics(this))));
			Insets insets = getInsets();
			Insets m = getBorder() == null && margin != null ? margin : new Insets(0, 0, 0, 0);
			return new Dimension(w + insets.left + insets.right + m.left + m.right, h + insets.top + insets.bottom + m.top + m.bottom);
		}

		public override Dimension getMinimumSize() => isMinimumSizeSet() ? base.getMinimumSize() : getPreferredSize();

		internal virtual int MarkWidth() => 0;

		internal override string PictureText() => javax.swing.plaf.basic.TextMeasure.PlainText(getText());
	}

	public class JButton : AbstractButton
	{
		private bool defaultCapable = true;

		public JButton() : this(null, null) { }
		public JButton(Icon icon) : this(null, icon) { }
		public JButton(string text) : this(text, null) { }

		public JButton(Action a) : this()
		{
			setAction(a);
		}

		public JButton(string text, Icon icon)
		{
			setModel(new DefaultButtonModel());
			init(text, icon);
			setAlignmentX(0f);
		}

		protected JButton(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : this() { }

		public override string getUIClassID() => "ButtonUI";

		public virtual void setDefaultCapable(bool defaultCapable)
		{
			bool old = this.defaultCapable;
			this.defaultCapable = defaultCapable;
			firePropertyChange("defaultCapable", old, defaultCapable);
		}

	}

	public class JToggleButton : AbstractButton
	{
		public class ToggleButtonModel : DefaultButtonModel
		{
			public ToggleButtonModel()
			{
			}

			public override bool isSelected() => Has(SELECTED);

			// In a group the chosen button stays selected until another one is chosen (which unselects it first).
			public override void setSelected(bool b)
			{
				ButtonGroup g = getGroup();
				if (g != null && !b && g.isSelected(this)) return;
				if (isSelected() == b) return;
				if (b) g?.Choose(this);
				Set(SELECTED, b);
				fireStateChanged();
				fireItemStateChanged(new ItemEvent(this, ItemEvent.ITEM_STATE_CHANGED, this, b ? ItemEvent.SELECTED : ItemEvent.DESELECTED));
			}

			public override void setPressed(bool b)
			{
				if (isPressed() == b || !isEnabled()) return;
				if (!b && isArmed()) setSelected(!isSelected());
				Set(PRESSED, b);
				fireStateChanged();
				if (!isPressed() && isArmed())
				{
					fireActionPerformed(new ActionEvent(this, ActionEvent.ACTION_PERFORMED, getActionCommand(), java.lang.System.currentTimeMillis(), 0));
				}
			}
		}

		public JToggleButton() : this(null, null, false) { }
		public JToggleButton(Icon icon) : this(null, icon, false) { }
		public JToggleButton(string text) : this(text, null, false) { }

		public JToggleButton(Action a) : this()
		{
			setAction(a);
		}

		public JToggleButton(string text, Icon icon, bool selected)
		{
			setModel(new ToggleButtonModel());
			model.setSelected(selected);
			init(text, icon);
			setAlignmentX(0f);
		}

		protected JToggleButton(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : this() { }

		public override string getUIClassID() => "ToggleButtonUI";

		internal override string PictureText()
		{
			return (isSelected() ? "[x] " : "[ ] ") + (base.PictureText() ?? "");
		}
	}

	public class JCheckBox : JToggleButton
	{
		public JCheckBox() : this(null, null, false) { }
		public JCheckBox(Icon icon) : this(null, icon, false) { }
		public JCheckBox(string text) : this(text, null, false) { }

		public JCheckBox(Action a) : this()
		{
			setAction(a);
		}

		public JCheckBox(string text, Icon icon, bool selected) : base(text, icon, selected)
		{
			setBorderPainted(false);
			setHorizontalAlignment(LEADING);
		}

		protected JCheckBox(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : this() { }

		public override string getUIClassID() => "CheckBoxUI";

		internal override int MarkWidth() => 17;

		internal override string PictureText() => (isSelected() ? "[x] " : "[ ] ") + (javax.swing.plaf.basic.TextMeasure.PlainText(getText()) ?? "");
	}

	public class JRadioButton : JToggleButton
	{
		public JRadioButton() : this(null, null, false) { }
		public JRadioButton(Icon icon) : this(null, icon, false) { }
		public JRadioButton(string text) : this(text, null, false) { }

		public JRadioButton(Action a) : this()
		{
			setAction(a);
		}

		public JRadioButton(string text, Icon icon, bool selected) : base(text, icon, selected)
		{
			setBorderPainted(false);
			setHorizontalAlignment(LEADING);
		}

		protected JRadioButton(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : this() { }

		public override string getUIClassID() => "RadioButtonUI";

		internal override int MarkWidth() => 17;

		internal override string PictureText() => (isSelected() ? "(o) " : "( ) ") + (javax.swing.plaf.basic.TextMeasure.PlainText(getText()) ?? "");
	}

	public class JMenuItem : AbstractButton
	{
		private KeyStroke accelerator;

		public JMenuItem() : this(null, null) { }
		public JMenuItem(Icon icon) : this(null, icon) { }
		public JMenuItem(string text) : this(text, null) { }

		public JMenuItem(Action a) : this()
		{
			setAction(a);
		}

		public JMenuItem(string text, int mnemonic) : this(text, null)
		{
			setMnemonic(mnemonic);
		}

		public JMenuItem(string text, Icon icon)
		{
			setModel(new DefaultButtonModel());
			init(text, icon);
			setHorizontalAlignment(LEADING);
			setFocusable(false);
		}

		protected JMenuItem(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : this() { }

		public override string getUIClassID() => "MenuItemUI";

		public virtual void setAccelerator(KeyStroke keyStroke)
		{
			KeyStroke old = accelerator;
			accelerator = keyStroke;
			firePropertyChange("accelerator", old, keyStroke);
		}

		protected internal override void configurePropertiesFromAction(Action a)
		{
			base.configurePropertiesFromAction(a);
			setAccelerator(a?.getValue(Action.ACCELERATOR_KEY) as KeyStroke);
		}

		public override void doClick(int pressTime)
		{
			// Swing clears the whole menu selection path before the click, which closes every open
			// menu. This stub clicks first and then hides only the nearest JPopupMenu above the
			// item.
			base.doClick(pressTime);
			// A chosen menu item closes the popup menu that holds it.
			for (Container p = getParent(); p != null; p = p.getParent())
			{
				if (p is JPopupMenu popup)
				{
					popup.setVisible(false);
					break;
				}
			}
		}
	}

	public class JCheckBoxMenuItem : JMenuItem
	{
		public JCheckBoxMenuItem() : this(null, null, false) { }

		public JCheckBoxMenuItem(string text, Icon icon, bool b) : base(text, icon)
		{
			setModel(new JToggleButton.ToggleButtonModel());
			setSelected(b);
		}

		internal override string PictureText() => (isSelected() ? "[x] " : "[ ] ") + (javax.swing.plaf.basic.TextMeasure.PlainText(getText()) ?? "");
	}
}
