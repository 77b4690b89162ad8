// Stand-in for IKVM's Java class library (javax.swing text components: JTextField, JPasswordField, JFormattedTextField,
// JTextArea, and the formatters of javax.swing.text): Enter in a field posts its action event (Swing's
// notify-field-accept, enabled while the field has action listeners); formatted fields parse and format their value
// through java.text.Format.
using System.Collections.Generic;
using java.awt;
using java.awt.@event;
using javax.swing.@event;
using javax.swing.text;
using static javax.swing.SwingConstants.__Fields;

namespace javax.swing
{
	public class JTextField : JTextComponent, SwingConstants
	{
		public const string notifyAction = "notify-field-accept";

		private int columns;
		private int horizontalAlignment = LEADING;
		private string command;
		private Action action;
		private readonly List<ActionListener> actionListeners = new List<ActionListener>();

		public JTextField() : this(null, null, 0) { }
		public JTextField(string text) : this(null, text, 0) { }
		public JTextField(int columns) : this(null, null, columns) { }
		public JTextField(string text, int columns) : this(null, text, columns) { }

		public JTextField(Document doc, string text, int columns)
		{
			this.columns = columns;
			if (doc == null) doc = createDefaultModel();
			setDocument(doc);
			if (text != null) setText(text);
			getInputMap(WHEN_FOCUSED).put(KeyStroke.getKeyStroke(KeyEvent.VK_ENTER, 0), notifyAction);
			getActionMap().put(notifyAction, new NotifyAction(this));
			setBorder(UIManager.getBorder("TextField.border"));
		}

		protected JTextField(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : this() { }

		public override string getUIClassID() => "TextFieldUI";

		protected internal virtual Document createDefaultModel() => new PlainDocument();

		/// <summary>
		/// A negative count is stored as it is, unlike Swing, which throws IllegalArgumentException
		/// for columns below zero.
		/// </summary>
		public virtual void setColumns(int columns)
		{
			int old = this.columns;
			if (columns != old)
			{
				this.columns = columns;
				invalidate();
			}
		}

		protected internal virtual int getColumnWidth() => ColumnWidth();

		public virtual void setHorizontalAlignment(int alignment)
		{
			if (alignment == horizontalAlignment) return;
			int old = horizontalAlignment;
			horizontalAlignment = alignment;
			firePropertyChange("horizontalAlignment", old, alignment);
			repaint();
		}

		public virtual void setActionCommand(string command) => this.command = command;

		public virtual void addActionListener(ActionListener l) { if (l != null) lock (actionListeners) actionListeners.Add(l); }
		public virtual void removeActionListener(ActionListener l) { lock (actionListeners) actionListeners.Remove(l); }
		public virtual ActionListener[] getActionListeners() { lock (actionListeners) return actionListeners.ToArray(); }

		internal bool HasActionListener()
		{
			lock (actionListeners) return actionListeners.Count > 0;
		}

		public virtual Action getAction() => action;

		/// <summary>
		/// Unlike Swing, no property listener is attached to the action, so later changes to its
		/// enabled state, description or command are not copied to the field; only the values read
		/// here take effect.
		/// </summary>
		public virtual void setAction(Action a)
		{
			Action old = action;
			if (old == a) return;
			if (old != null) removeActionListener(old);
			action = a;
			if (a != null)
			{
				setEnabled(a.isEnabled());
				setToolTipText(a.getValue(Action.SHORT_DESCRIPTION) as string);
				setActionCommand(a.getValue(Action.ACTION_COMMAND_KEY) as string);
				bool listening;
				lock (actionListeners) listening = actionListeners.Contains(a);
				if (!listening) addActionListener(a);
			}
			firePropertyChange("action", old, a);
		}

		protected internal virtual void fireActionPerformed()
		{
			ActionListener[] copy = getActionListeners();
			ActionEvent e = new ActionEvent(this, ActionEvent.ACTION_PERFORMED, command ?? getText(), java.lang.System.currentTimeMillis(), 0);
			for (int i = copy.Length - 1; i >= 0; i--) copy[i].actionPerformed(e);
		}

		public virtual void postActionEvent() => fireActionPerformed();

		public override Dimension getPreferredSize()
		{
			if (isPreferredSizeSet()) return base.getPreferredSize();
			Dimension size = base.getPreferredSize();
			if (columns != 0)
			{
				Insets i = getInsets();
				size.width = columns * getColumnWidth() + i.left + i.right;
			}
			size.height = System.Math.Max(size.height, RowHeight() + getInsets().top + getInsets().bottom);
			return size;
		}

		/// <summary>
		/// Unlike Swing, where a text field's maximum height is unbounded and box layouts stretch
		/// it, this stub caps the height at the preferred height.
		/// </summary>
		public override Dimension getMaximumSize() => isMaximumSizeSet() ? base.getMaximumSize() : new Dimension(short.MaxValue, getPreferredSize().height);

		public override bool getScrollableTracksViewportWidth() => true;

		// Swing's notify-field-accept: enabled only while the field has action listeners, so Enter otherwise
		// reaches the root pane's default button.
		private sealed class NotifyAction : AbstractAction
		{
			private readonly JTextField field;

			internal NotifyAction(JTextField field) : base(notifyAction)
			{
				this.field = field;
			}

			public override bool isEnabled() => field.HasActionListener() || field is JFormattedTextField;

			public override void actionPerformed(ActionEvent e)
			{
				if (field is JFormattedTextField ftf)
				{
					ftf.CommitOnAction();
					if (!field.HasActionListener()) return;
				}
				field.postActionEvent();
			}
		}
	}

	public class JPasswordField : JTextField
	{
		private char echoChar = '*';

		public JPasswordField() : this(null, null, 0) { }
		public JPasswordField(string text, int columns) : this(null, text, columns) { }
		public JPasswordField(Document doc, string txt, int columns) : base(doc, txt, columns) { }

		public override string getUIClassID() => "PasswordFieldUI";

		public virtual char[] getPassword()
		{
			Document doc = getDocument();
			return doc.getText(0, doc.getLength()).ToCharArray();
		}

		internal override string PictureText()
		{
			string t = getText() ?? "";
			return echoChar == 0 ? t : new string(echoChar, t.Length);
		}
	}

	public class JFormattedTextField : JTextField
	{
		public const int COMMIT = 0;
		public const int COMMIT_OR_REVERT = 1;
		public const int REVERT = 2;

		private object value;
		private AbstractFormatterFactory factory;
		private AbstractFormatter formatter;
		private int focusLostBehavior = COMMIT_OR_REVERT;
		private bool edited;
		private bool settingText;
		private readonly EditTracker editTracker;

		public JFormattedTextField()
		{
			editTracker = new EditTracker(this);
			getDocument().addDocumentListener(editTracker);
			addFocusListener(new FocusLostHandler(this));
			getInputMap(WHEN_FOCUSED).put(KeyStroke.getKeyStroke(KeyEvent.VK_ESCAPE, 0), "reset-field-edit");
			getActionMap().put("reset-field-edit", new CancelAction(this));
		}

		public JFormattedTextField(object value) : this()
		{
			setValue(value);
		}

		public JFormattedTextField(java.text.Format format) : this()
		{
			setFormatterFactory(new DefaultFormatterFactory(FormatterFor(format)));
		}

		public JFormattedTextField(AbstractFormatter formatter) : this(new DefaultFormatterFactory(formatter)) { }

		public JFormattedTextField(AbstractFormatterFactory factory) : this()
		{
			setFormatterFactory(factory);
		}

		public JFormattedTextField(AbstractFormatterFactory factory, object currentValue) : this(currentValue)
		{
			setFormatterFactory(factory);
		}

		protected JFormattedTextField(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : this() { }

		private static AbstractFormatter FormatterFor(java.text.Format format)
		{
			if (format is java.text.DateFormat df) return new DateFormatter(df);
			if (format is java.text.NumberFormat nf) return new NumberFormatter(nf);
			return new InternationalFormatter(format);
		}

		public override string getUIClassID() => "FormattedTextFieldUI";

		/// <summary>
		/// Any value is stored unchecked, unlike Swing, which throws IllegalArgumentException for
		/// anything but COMMIT, COMMIT_OR_REVERT, REVERT and PERSIST; here an unknown value makes a
		/// focus loss leave both text and value alone.
		/// </summary>
		public virtual void setFocusLostBehavior(int behavior)
		{
			focusLostBehavior = behavior;
		}

		public virtual void setFormatterFactory(AbstractFormatterFactory tf)
		{
			AbstractFormatterFactory old = factory;
			factory = tf;
			firePropertyChange("formatterFactory", old, tf);
			setFormatter(tf?.getFormatter(this));
			RefreshText();
		}

		protected internal virtual void setFormatter(AbstractFormatter format)
		{
			AbstractFormatter old = formatter;
			old?.uninstall();
			formatter = format;
			format?.install(this);
			firePropertyChange("textFormatter", old, format);
		}

		public virtual AbstractFormatter getFormatter() => formatter;

		public virtual void setValue(object value)
		{
			if (value != null && factory == null)
			{
				setFormatterFactory(new DefaultFormatterFactory(DefaultFormatterFor(value)));
			}
			SetValueInternal(value, true);
		}

		private static AbstractFormatter DefaultFormatterFor(object value)
		{
			if (value is java.util.Date) return new DateFormatter();
			if (value is java.lang.Number) return new NumberFormatter();
			return new DefaultFormatter();
		}

		private void SetValueInternal(object value, bool updateText)
		{
			object old = this.value;
			this.value = value;
			if (updateText) RefreshText();
			edited = false;
			firePropertyChange("value", old, value);
		}

		private void RefreshText()
		{
			if (formatter == null) return;
			settingText = true;
			try
			{
				setText(formatter.valueToString(value));
			}
			catch (java.text.ParseException)
			{
			}
			finally
			{
				settingText = false;
			}
			edited = false;
		}

		public virtual object getValue() => value;

		/// <summary>
		/// With no formatter this returns quietly, unlike Swing, which throws ParseException in
		/// that case.
		/// </summary>
		public virtual void commitEdit()
		{
			AbstractFormatter format = getFormatter();
			if (format != null)
			{
				SetValueInternal(format.stringToValue(getText()), false);
			}
		}

		internal void CommitOnAction()
		{
			try
			{
				commitEdit();
			}
			catch (java.text.ParseException)
			{
				invalidEdit();
			}
		}

		/// <summary>
		/// Beeps through the toolkit, where Swing asks the current look and feel for its error
		/// feedback.
		/// </summary>
		protected internal virtual void invalidEdit()
		{
			java.awt.Toolkit.getDefaultToolkit().beep();
		}

		internal void OnFocusLost()
		{
			switch (focusLostBehavior)
			{
				case COMMIT:
				case COMMIT_OR_REVERT:
					try
					{
						commitEdit();
						RefreshText();
					}
					catch (java.text.ParseException)
					{
						if (focusLostBehavior == COMMIT_OR_REVERT) RefreshText();
					}
					break;
				case REVERT:
					RefreshText();
					break;
			}
		}

		internal void OnEdited()
		{
			if (settingText) return;
			edited = true;
			if (formatter is DefaultFormatter df && df.getCommitsOnValidEdit())
			{
				try
				{
					SetValueInternal(formatter.stringToValue(getText()), false);
				}
				catch (java.text.ParseException)
				{
				}
			}
		}

		private sealed class EditTracker : java.lang.Object, DocumentListener
		{
			private readonly JFormattedTextField field;
			internal EditTracker(JFormattedTextField field) { this.field = field; }
			public void insertUpdate(DocumentEvent e) => field.OnEdited();
			public void removeUpdate(DocumentEvent e) => field.OnEdited();
			public void changedUpdate(DocumentEvent e) { }
		}

		private sealed class FocusLostHandler : java.lang.Object, FocusListener
		{
			private readonly JFormattedTextField field;
			internal FocusLostHandler(JFormattedTextField field) { this.field = field; }
			public void focusGained(FocusEvent e) { }
			public void focusLost(FocusEvent e) { if (!e.isTemporary()) field.OnFocusLost(); }
		}

		private sealed class CancelAction : AbstractAction
		{
			private readonly JFormattedTextField field;
			internal CancelAction(JFormattedTextField field) : base("reset-field-edit") { this.field = field; }
			public override bool isEnabled() => field.edited;
			public override void actionPerformed(ActionEvent e) => field.RefreshText();
		}

		public abstract class AbstractFormatter : java.lang.Object, java.io.Serializable
		{
			private JFormattedTextField ftf;

			public virtual void install(JFormattedTextField ftf)
			{
				this.ftf = ftf;
			}

			public virtual void uninstall()
			{
				ftf = null;
			}

			protected internal virtual void invalidEdit()
			{
				ftf?.invalidEdit();
			}

			public abstract object stringToValue(string text);

			public abstract string valueToString(object value);
		}

		public abstract class AbstractFormatterFactory : java.lang.Object
		{
			public abstract AbstractFormatter getFormatter(JFormattedTextField tf);
		}
	}

	public class JTextArea : JTextComponent
	{
		private int rows;
		private int columns;
		private bool wrap;
		private bool word;

		public JTextArea() : this(null, null, 0, 0) { }
		public JTextArea(string text, int rows, int columns) : this(null, text, rows, columns) { }

		public JTextArea(Document doc, string text, int rows, int columns)
		{
			this.rows = rows;
			this.columns = columns;
			setDocument(doc ?? createDefaultModel());
			if (text != null) setText(text);
		}

		protected JTextArea(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : this() { }

		public override string getUIClassID() => "TextAreaUI";

		protected internal virtual Document createDefaultModel() => new PlainDocument();

		/// <summary>
		/// Negative rows, and negative columns in setColumns below, are kept as they are, unlike
		/// Swing's JTextArea, which throws IllegalArgumentException for values below zero.
		/// </summary>
		public virtual void setRows(int rows)
		{
			int old = this.rows;
			if (rows != old)
			{
				this.rows = rows;
				invalidate();
			}
		}

		public virtual void setColumns(int columns)
		{
			int old = this.columns;
			if (columns != old)
			{
				this.columns = columns;
				invalidate();
			}
		}

		public virtual void setLineWrap(bool wrap) { bool old = this.wrap; this.wrap = wrap; firePropertyChange("lineWrap", old, wrap); }
		public virtual void setWrapStyleWord(bool word) { bool old = this.word; this.word = word; firePropertyChange("wrapStyleWord", old, word); }

		public virtual void append(string str)
		{
			Document doc = getDocument();
			if (doc != null && str != null) doc.insertString(doc.getLength(), str, null);
		}

		public virtual void insert(string str, int pos)
		{
			Document doc = getDocument();
			if (doc != null) doc.insertString(pos, str, null);
		}

		public override Dimension getPreferredSize()
		{
			if (isPreferredSizeSet()) return base.getPreferredSize();
			Dimension d = base.getPreferredSize();
			Insets i = getInsets();
			if (columns != 0) d.width = System.Math.Max(d.width, columns * ColumnWidth() + i.left + i.right);
			if (rows != 0) d.height = System.Math.Max(d.height, rows * RowHeight() + i.top + i.bottom);
			return d;
		}

		public override Dimension getPreferredScrollableViewportSize()
		{
			Dimension size = base.getPreferredScrollableViewportSize();
			Insets i = getInsets();
			if (columns != 0) size.width = columns * ColumnWidth() + i.left + i.right;
			if (rows != 0) size.height = rows * RowHeight() + i.top + i.bottom;
			return size;
		}

		public override bool getScrollableTracksViewportWidth() => wrap || base.getScrollableTracksViewportWidth();
	}
}

namespace javax.swing.text
{
	public class DefaultFormatter : JFormattedTextField.AbstractFormatter, java.lang.Cloneable
	{
		private bool allowsInvalid = true;
		private bool overwriteMode = true;
		private bool commitOnEdit;

		public DefaultFormatter()
		{
		}

		public virtual void setCommitsOnValidEdit(bool commit) => commitOnEdit = commit;
		public virtual bool getCommitsOnValidEdit() => commitOnEdit;
		/// <summary>
		/// Overwrite mode and allowsInvalid are only stored and change nothing in this stub, unlike
		/// Swing, where they control typing over characters and rejecting invalid edits.
		/// </summary>
		public virtual void setOverwriteMode(bool overwriteMode) => this.overwriteMode = overwriteMode;
		public virtual void setAllowsInvalid(bool allowsInvalid) => this.allowsInvalid = allowsInvalid;

		/// <summary>
		/// Returns the text itself, unlike Swing's DefaultFormatter, which builds an instance of
		/// the value class through a constructor taking a string.
		/// </summary>
		public override object stringToValue(string @string) => @string;

		public override string valueToString(object value) => value?.ToString() ?? "";
	}

	public class InternationalFormatter : DefaultFormatter
	{
		private java.text.Format format;
		private java.lang.Comparable min;
		private java.lang.Comparable max;

		public InternationalFormatter()
		{
			setOverwriteMode(false);
			setAllowsInvalid(true);
		}

		public InternationalFormatter(java.text.Format format) : this()
		{
			setFormat(format);
		}

		public virtual void setFormat(java.text.Format format) => this.format = format;
		public virtual java.text.Format getFormat() => format;
		public virtual void setMinimum(java.lang.Comparable minimum) => min = minimum;
		public virtual java.lang.Comparable getMinimum() => min;
		public virtual void setMaximum(java.lang.Comparable maximum) => max = maximum;
		public virtual java.lang.Comparable getMaximum() => max;

		public override string valueToString(object value)
		{
			if (value == null) return "";
			java.text.Format f = getFormat();
			return f == null ? value.ToString() : f.format(value);
		}

		public override object stringToValue(string text)
		{
			java.text.Format f = getFormat();
			object value = f == null ? text : f.parseObject(text);
			value = ConvertValue(value);
			bool tooLow = value != null && min != null && min.compareTo(value) > 0;
			bool tooHigh = value != null && max != null && max.compareTo(value) < 0;
			if (tooLow || tooHigh) throw new java.text.ParseException(text + " is out of range", 0);
			return value;
		}

		/// <summary>Hook for subclasses that convert a parsed value to the class of the bounds.</summary>
		internal virtual object ConvertValue(object value) => value;
	}

	public class NumberFormatter : InternationalFormatter
	{
		public NumberFormatter() : this(java.text.NumberFormat.getNumberInstance()) { }

		public NumberFormatter(java.text.NumberFormat format) : base(format)
		{
		}

		// Parsed numbers take the class of the bounds (as Swing takes the value class), so compareTo works.
		internal override object ConvertValue(object value)
		{
			if (!(value is java.lang.Number n)) return value;
			object bound = (object)getMinimum() ?? getMaximum();
			switch (bound)
			{
				case java.lang.Float _: return new java.lang.Float(n.floatValue());
				case java.lang.Double _: return new java.lang.Double(n.doubleValue());
				case java.lang.Integer _: return java.lang.Integer.valueOf(n.intValue());
				case java.lang.Long _: return java.lang.Long.valueOf(n.longValue());
				default: return value;
			}
		}
	}

	public class DateFormatter : InternationalFormatter
	{
		public DateFormatter() : this(java.text.DateFormat.getDateInstance()) { }

		public DateFormatter(java.text.DateFormat format) : base(format)
		{
		}
	}

	public class DefaultFormatterFactory : JFormattedTextField.AbstractFormatterFactory, java.io.Serializable
	{
		private JFormattedTextField.AbstractFormatter defaultFormat;
		private JFormattedTextField.AbstractFormatter displayFormat;
		private JFormattedTextField.AbstractFormatter editFormat;
		private JFormattedTextField.AbstractFormatter nullFormat;

		public DefaultFormatterFactory()
		{
		}

		public DefaultFormatterFactory(JFormattedTextField.AbstractFormatter defaultFormat) : this(defaultFormat, null, null, null) { }

		public DefaultFormatterFactory(JFormattedTextField.AbstractFormatter defaultFormat, JFormattedTextField.AbstractFormatter displayFormat, JFormattedTextField.AbstractFormatter editFormat, JFormattedTextField.AbstractFormatter nullFormat)
		{
			this.defaultFormat = defaultFormat;
			this.displayFormat = displayFormat;
			this.editFormat = editFormat;
			this.nullFormat = nullFormat;
		}

		public override JFormattedTextField.AbstractFormatter getFormatter(JFormattedTextField source)
		{
			if (source == null) return null;
			if (source.getValue() == null && nullFormat != null) return nullFormat;
			if (source.hasFocus()) return editFormat ?? defaultFormat;
			return displayFormat ?? defaultFormat;
		}
	}
}
