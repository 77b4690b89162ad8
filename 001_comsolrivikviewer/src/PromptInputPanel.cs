/*
 * Builds a Swing input panel for a prompt and models range prompt values. PromptInputPanel's
 * constructor stores its flags and then calls InitComponents, which picks one of four editors:
 * password field, editable combo box, autocomplete list, or plain text field. The choice is
 * recorded in `type`, and later calls such as GetValue, SetValue, SetColumns and AddOption branch
 * on it. Range holds two endpoints, wrapping raw values as TypedPromptValue, plus a start and an
 * end exclusivity flag; RangePromptValue exposes a Range as a PromptValue with string forms and
 * equality. Two small listeners keep a combo's enabled state in step with its editor field and
 * close a validation popup on click.
 */
using System;
using System.Runtime.Serialization;
using System.Security;
using IKVM.Runtime;
using java.awt;
using java.awt.@event;
using java.beans;
using java.util;
using javax.swing;
using javax.swing.@event;
using javax.swing.text;

namespace com.solrivik.viewer
{
	/// <summary>
	/// Registered on the combo editor's "enabled" property, so that disabling or enabling the text
	/// field also disables or enables the whole combo box.
	/// </summary>
	internal sealed class ComboEnabledSync : java.lang.Object, PropertyChangeListener, EventListener
	{
		internal ComboEnabledSync(PromptInputPanel panel, JComboBox comboBox)
		{
			this.panel = panel;
			this.comboBox = comboBox;
		}

		public void propertyChange(PropertyChangeEvent evt)
		{
			// Reads the field's current state through the panel rather than from the event's new
			// value.
			comboBox.setEnabled(PromptInputPanel.TextFieldOf(panel).isEnabled());
		}

		private readonly JComboBox comboBox;

		private readonly PromptInputPanel panel;
	}

	[Serializable]
	public class PromptInputPanel : JPanel
	{
		public static void EnsureInitialized()
		{
		}

		internal static JTextField TextFieldOf(PromptInputPanel panel)
		{
			return panel.textField;
		}

		/// <summary>
		/// List mode never creates a textHelper, so it must read the field directly; every other
		/// mode reads through the helper.
		/// </summary>
		public virtual string GetText()
		{
			if (IsListMode())
			{
				return GetEditorTextField().getText();
			}
			return textHelper.GetText();
		}

		private void InitComponents(bool withOptions, bool password)
		{
			setLayout(new BorderLayout());
			// These four strokes are removed from the field's keymap below, in non-list mode only,
			// so the field no longer binds them.
			var keyStroke = KeyStroke.getKeyStroke(10, 0);
			var keyStroke2 = KeyStroke.getKeyStroke(10, ViewerUtils.GetMenuShortcutMask());
			var keyStroke3 = KeyStroke.getKeyStroke(38, 0);
			var keyStroke4 = KeyStroke.getKeyStroke(40, 0);
			// Password takes precedence over withOptions; the list-mode autocomplete box is used
			// only when withOptions is set and listMode is on.
			if (password)
			{
				textField = new JPasswordField();
				editorComponent = textField;
				type = 2;
			}
			else if (withOptions)
			{
				if (IsListMode())
				{
					var autoCompleteBox = new AutoCompleteBox();
					textField = autoCompleteBox.GetTextField();
					editorComponent = autoCompleteBox;
					RealtimeValidationPopup.Touch();
					new RealtimeValidationPopup(textField, null, valueType, false);
					type = 3;
				}
				else
				{
					var jComboBox = new JComboBox();
					editorComponent = jComboBox;
					// The combo's own editor component becomes textField, so text reads and
					// document listeners see what the user types into the combo.
					textField = (JTextField)jComboBox.getEditor().getEditorComponent();
					textField.addPropertyChangeListener("enabled", new ComboEnabledSync(this, jComboBox));
					RealtimeValidationPopup.Touch();
					new RealtimeValidationPopup(textField, jComboBox, valueType, false);
					type = 0;
				}
			}
			else
			{
				textField = new JTextField();
				RealtimeValidationPopup.Touch();
				new RealtimeValidationPopup(textField, null, valueType, false);
				editorComponent = textField;
				type = 1;
			}
			// In list mode the editor is added bare and textHelper stays null; otherwise the
			// helper wraps the editor and is what gets laid out.
			if (IsListMode())
			{
				add(editorComponent, "Center");
			}
			else
			{
				var keymap = textField.getKeymap();
				keymap.removeKeyStrokeBinding(keyStroke);
				keymap.removeKeyStrokeBinding(keyStroke2);
				keymap.removeKeyStrokeBinding(keyStroke3);
				keymap.removeKeyStrokeBinding(keyStroke4);
				PromptTextHelper.InitializeStatics();
				textHelper = new PromptTextHelper(textField, editorComponent);
				// Relies on the constructor having assigned nullable before calling
				// InitComponents; valueType and listMode are read above for the same reason.
				textHelper.SetNullable(nullable);
				add(textHelper, "Center");
			}
			textField.setName("promptDialog.inputBox");
		}

		internal virtual JTextField GetEditorTextField()
		{
			return textField;
		}

		public virtual bool IsListMode()
		{
			return listMode;
		}

		public virtual void AddDocumentListener(DocumentListener dl)
		{
			textField.getDocument().addDocumentListener(dl);
		}

		public const int TypeCombo = 0;

		public const int TypeTextField = 1;

		public const int TypePassword = 2;

		public const int TypeList = 3;

		private int type;

		private JComponent editorComponent;

		private JTextField textField;

		private readonly int valueType;

		private PromptTextHelper textHelper;

		private readonly bool nullable;

		private readonly bool listMode;

		public PromptInputPanel(bool withOptions, bool password, int valueType, bool nullable, bool listMode)
		{
			type = 0;
			this.valueType = valueType;
			this.nullable = nullable;
			this.listMode = listMode;
			InitComponents(withOptions, password);
		}

		public override bool requestFocusInWindow()
		{
			// Combo and list editors take focus themselves. For text and password fields the caret
			// is set at the end and then moved to 0, so the whole text is selected when focus
			// arrives.
			if (type == 0 || type == 3)
			{
				return editorComponent.requestFocusInWindow();
			}
			var jTextField = (JTextField)editorComponent;
			jTextField.setCaretPosition(jTextField.getDocument().getLength());
			jTextField.moveCaretPosition(0);
			return jTextField.requestFocusInWindow();
		}

		public virtual void SetColumns(int columns)
		{
			// The list editor ignores column hints; text and password fields set columns directly.
			if (type != 0)
			{
				if (type == 3)
				{
					return;
				}
				((JTextField)editorComponent).setColumns(columns);
			}
			else if (!IsListMode())
			{
				try
				{
					// An array of `columns` empty Character slots is set as the combo's prototype
					// display value, so its size comes from that prototype rather than from its
					// items.
					var prototypeDisplayValue = new java.lang.Character[columns];
					((JComboBox)editorComponent).setPrototypeDisplayValue(prototypeDisplayValue);
				}
				catch (Exception ex)
				{
					// Exceptions that map to a Java exception are printed and swallowed; any
					// exception that does not map is rethrown unchanged.
					var mapped = ByteCodeHelper.MapException<java.lang.Exception>(ex,
						ByteCodeHelper.MapFlags.None);
					if (mapped == null)
					{
						throw;
					}
					ViewerUtils.PrintStackTrace(mapped);
				}
			}
		}

		public virtual void AddOption(TypedPromptValue option)
		{
			// Options only apply to the combo and list editors; for text and password fields the
			// call is ignored.
			if (type == 0)
			{
				((JComboBox)editorComponent).addItem(option);
			}
			else if (type == 3)
			{
				((AutoCompleteBox)editorComponent).AddItem(option);
			}
		}

		public virtual void SetValue(TypedPromptValue value)
		{
			// List mode returns before textHelper is touched, since no helper exists in that mode.
			if (IsListMode())
			{
				((AutoCompleteBox)editorComponent).GetTextField().setText((value != null) ? value.ToString() : "");
				return;
			}
			// A null value, or one wrapping null, switches the helper to its null state only when
			// the panel is nullable; otherwise it falls through and a text field gets "".
			if ((value == null || value.GetValue() == null) && nullable)
			{
				textHelper.SetNull(true);
				return;
			}
			textHelper.SetNull(false);
			if (type == 0)
			{
				((JComboBox)editorComponent).setSelectedItem(value);
			}
			if (type == 1)
			{
				((JTextField)editorComponent).setText((value != null) ? value.ToString() : "");
			}
		}

		public virtual void SetEditable(bool editable)
		{
			if (type == 0)
			{
				((JComboBox)editorComponent).setEditable(editable);
			}
			else if (type == 3)
			{
				// The autocomplete box's inner text field is what gets made editable, not the box.
				GetEditorTextField().setEditable(editable);
			}
			else
			{
				textField.setEditable(editable);
			}
		}

		public virtual object GetValue()
		{
			if (type == 2)
			{
				// Builds a string from the password's char array.
				return new string(((JPasswordField)editorComponent).getPassword());
			}
			if (type == 0)
			{
				var jComboBox = (JComboBox)editorComponent;
				object obj = jComboBox.getSelectedItem();
				// If the user has typed text that differs from the selected PromptValue's string
				// form, the typed text wins. For example, with item "A" selected and "AB" typed,
				// "AB" is returned.
				if (textField != null && jComboBox.isEditable() && obj is PromptValue &&
				    !((PromptValue)obj).ToString().Equals(GetText()))
				{
					return GetText();
				}
				if (obj == null)
				{
					obj = "";
				}
				return obj;
			}
			if (type == 3)
			{
				var autoCompleteBox = (AutoCompleteBox)editorComponent;
				var array = autoCompleteBox.GetSelectedItems();
				// A single selection is returned as the item itself; zero or several selections
				// are wrapped in a PromptValueList with the panel's valueType, so an empty
				// selection gives an empty list.
				if (array.Length == 1)
				{
					return array[0];
				}
				var vector = new Vector();
				vector.addAll(Arrays.asList(array));
				PromptValueList.DoNothing();
				return new PromptValueList(vector, null, valueType);
			}
			else
			{
				// For the plain text field textField is always set, so GetText is used; the later
				// branches are only reached when no field exists.
				if (textField != null)
				{
					return GetText();
				}
				if (type == 1)
				{
					return ((JTextField)editorComponent).getText();
				}
				return null;
			}
		}

		protected PromptInputPanel(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}

	[Serializable]
	public class Range : java.lang.Object, java.io.Serializable.__Interface, ISerializable
	{
		public Range(object start, object end, bool startExclusive, bool endExclusive)
		{
			// Endpoints that are not already PromptValues are wrapped as TypedPromptValue with an
			// empty description and a type from GetValueType. A null endpoint gets type -1 and
			// wraps null.
			if (!(start is PromptValue))
			{
				var startType = GetValueType(start);
				// A java.util.Date is converted to a Calendar before wrapping.
				if (startType == 9)
				{
					var calendar = java.util.Calendar.getInstance();
					calendar.setTime((java.util.Date)start);
					start = calendar;
				}
				start = new TypedPromptValue(start, "", startType);
			}
			if (!(end is PromptValue))
			{
				var endType = GetValueType(end);
				if (endType == 9)
				{
					var calendar2 = java.util.Calendar.getInstance();
					calendar2.setTime((java.util.Date)end);
					end = calendar2;
				}
				end = new TypedPromptValue(end, "", endType);
			}
			this.start = start;
			this.end = end;
			this.startExclusive = startExclusive;
			this.endExclusive = endExclusive;
		}

		/// <summary>
		/// Order matters: java.sql.Time is a subclass of java.util.Date, so it is tested first and
		/// gets 10, while any other Date gets 9. Any type not listed, including null, gives -1.
		/// </summary>
		private int GetValueType(object obj)
		{
			if (obj is string)
			{
				return 11;
			}
			if (obj is java.lang.Double)
			{
				return 6;
			}
			if (obj is java.sql.Time)
			{
				return 10;
			}
			if (obj is java.util.Date)
			{
				return 9;
			}
			if (obj is byte[])
			{
				return 14;
			}
			return -1;
		}

		internal bool IsEndExclusive()
		{
			return endExclusive;
		}

		internal void SetEndExclusive(bool exclusive)
		{
			endExclusive = exclusive;
		}

		internal bool IsStartExclusive()
		{
			return startExclusive;
		}

		internal void SetStartExclusive(bool exclusive)
		{
			startExclusive = exclusive;
		}

		internal object GetEnd()
		{
			return end;
		}

		internal void SetEnd(TypedPromptValue value)
		{
			end = value;
		}

		internal object GetStart()
		{
			return start;
		}

		internal void SetStart(TypedPromptValue value)
		{
			start = value;
		}

		[SecurityCritical]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Uses IKVM's Java-style serialization for the Java fields; the protected constructor
			// below reads them back in the same way.
			ikvm.@internal.Serialization.writeObject(this, info);
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			GetObjectData(info, context);
		}

		protected Range(SerializationInfo info, StreamingContext context)
		{
			ikvm.@internal.Serialization.readObject(this, info);
		}

		private object start;

		private object end;

		private bool startExclusive;

		private bool endExclusive;
	}

	[Serializable]
	public class RangePromptValue : PromptValue
	{
		public virtual TypedPromptValue GetEnd()
		{
			return (TypedPromptValue)range.GetEnd();
		}

		public virtual TypedPromptValue GetStart()
		{
			return (TypedPromptValue)range.GetStart();
		}

		internal RangePromptValue(int valueType) : base(valueType)
		{
			// Starts with null endpoints, which the Range constructor wraps, and then
			// InitializeDisplay replaces both with fresh TypedPromptValue instances.
			range = new Range(null, null, false, false);
			InitializeDisplay();
		}

		public virtual void SetEnd(TypedPromptValue value)
		{
			range.SetEnd(value);
		}

		public virtual void SetStart(TypedPromptValue value)
		{
			range.SetStart(value);
		}

		internal RangePromptValue(TypedPromptValue start, TypedPromptValue end, bool startExclusive, bool endExclusive, int valueType) : base("", valueType)
		{
			range = new Range(start, end, startExclusive, endExclusive);
		}

		public RangePromptValue(Range range, int valueType) : base("", valueType)
		{
			this.range = range;
		}

		public override object GetValue()
		{
			return this;
		}

		/// <summary>
		/// An underscore marks an inclusive side. Trace with start 1 and end 5, both inclusive:
		/// "1", "1 ", "1 _", "1 _to", "1 _to_", "1 _to_ ", then "1 _to_ 5"; with the start
		/// exclusive the result is "1 to_ 5".
		/// </summary>
		internal override string GetValueString()
		{
			var text = range.GetStart().ToString();
			text = new java.lang.StringBuffer().append(text).append(" ").ToString();
			if (!IsStartExclusive())
			{
				text = new java.lang.StringBuffer().append(text).append("_").ToString();
			}
			text = new java.lang.StringBuffer().append(text).append("to").ToString();
			if (!IsEndExclusive())
			{
				text = new java.lang.StringBuffer().append(text).append("_").ToString();
			}
			text = new java.lang.StringBuffer().append(text).append(" ").ToString();
			text = new java.lang.StringBuffer().append(text).append(range.GetEnd().ToString()).ToString();
			return text;
		}

		public override string GetStringRepresentation()
		{
			// Gives "null" only when both endpoint values are null; a range with one null side is
			// still formatted with the same markers as GetValueString.
			if (GetStart().GetValue() == null && GetEnd().GetValue() == null)
			{
				return "null";
			}
			return new java.lang.StringBuffer().append(GetStart().GetStringRepresentation()).append(" ").append(!IsStartExclusive() ? "_" : "")
				.append("to").append(!IsEndExclusive() ? "_" : "").append(" ").append(GetEnd().GetStringRepresentation())
				.ToString();
		}

		public override object GetSQLTypedValue()
		{
			return this;
		}

		public bool IsEndExclusive()
		{
			return range.IsEndExclusive();
		}

		public void SetEndExclusive(bool exclusive)
		{
			range.SetEndExclusive(exclusive);
		}

		public bool IsStartExclusive()
		{
			return range.IsStartExclusive();
		}

		public void SetStartExclusive(bool exclusive)
		{
			range.SetStartExclusive(exclusive);
		}

		public override bool equals(object obj)
		{
			if (obj is RangePromptValue)
			{
				var other = (RangePromptValue)obj;
				// Equal only when both flags, both endpoints, Description and OnlyDescription all
				// match.
				return other.IsEndExclusive() == IsEndExclusive() && other.IsStartExclusive() == IsStartExclusive() &&
				       other.GetEnd().equals(GetEnd()) && other.GetStart().equals(GetStart()) &&
				       other.Description.Equals(Description) &&
				       other.OnlyDescription == OnlyDescription;
			}
			return false;
		}

		public override int hashCode()
		{
			// Concatenates description, description flag, both endpoints' string forms and both
			// exclusivity flags, then hashes the resulting string.
			var text = new java.lang.StringBuffer().append(Description).append(OnlyDescription).append((object)GetStart())
				.append((object)GetEnd()).append(IsStartExclusive()).append(IsEndExclusive()).ToString();
			return java.lang.String.instancehelper_hashCode(text);
		}

		internal override void InitializeDisplay()
		{
			// Does nothing while range is still null.
			if (range != null)
			{
				TypedPromptValue.EnsureValueTypeLoaded();
				range.SetStart(new TypedPromptValue(GetType()));
				TypedPromptValue.EnsureValueTypeLoaded();
				range.SetEnd(new TypedPromptValue(GetType()));
			}
		}

		public static void EnsureInitialized2()
		{
		}

		private Range range;

		static RangePromptValue()
		{
			PromptValue.EnsureInitialized();
		}

		protected RangePromptValue(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}

	internal sealed class PopupCloseOnClick : MouseAdapter
	{
		internal PopupCloseOnClick(RealtimeValidationPopup popup)
		{
			this.popup = popup;
		}

		public override void mouseClicked(MouseEvent e)
		{
			// Consumes the click after hiding the popup, so the event is not processed further.
			popup.HidePopup();
			e.consume();
		}

		private readonly RealtimeValidationPopup popup;
	}
}
