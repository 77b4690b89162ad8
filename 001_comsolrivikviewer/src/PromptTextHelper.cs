using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using java.awt;
using java.awt.@event;
using javax.swing;

namespace com.solrivik.viewer
{
	/// <summary>
	/// Holds the editor of a PromptInputPanel and, for a prompt that may be left without a value,
	/// a check box that sets the value to null. While that box is ticked the text field is
	/// disabled and GetText gives null.
	/// </summary>
	[Serializable]
	public class PromptTextHelper : JPanel, java.util.EventListener, ItemListener
	{
		private readonly JTextField textField;

		private readonly JComponent editor;

		private readonly JCheckBox nullCheckBox;

		private bool nullable;

		/// <summary>
		/// Empty on purpose. Calling it runs the class initialization before the first instance.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void InitializeStatics()
		{
		}

		public PromptTextHelper(JTextField textField, JComponent editor) : base(new BorderLayout())
		{
			this.textField = textField;
			this.editor = editor;
			this.nullCheckBox = new JCheckBox(com.solrivik.viewer.i18n.Localizer.GetString("prompt.null_value"));
			((Component)this.nullCheckBox).setName("promptDialog.nullValue");
			((JComponent)this.nullCheckBox).setVisible(false);
			((AbstractButton)this.nullCheckBox).addItemListener(this);
			add(editor, "Center");
			add(nullCheckBox, "East");
		}

		/// <summary>
		/// The text of the editor, or null while the null box is ticked.
		/// </summary>
		public virtual string GetText()
		{
			if (nullable && ((AbstractButton)nullCheckBox).isSelected())
			{
				return null;
			}
			return textField.getText();
		}

		/// <summary>
		/// Shows the null box when the prompt may stay without a value. Otherwise the box is hidden
		/// and cleared.
		/// </summary>
		internal virtual void SetNullable(bool nullable)
		{
			this.nullable = nullable;
			((JComponent)nullCheckBox).setVisible(nullable);
			if (!nullable)
			{
				SetNull(false);
			}
		}

		/// <summary>
		/// Ticks or clears the null box; the editor follows through itemStateChanged.
		/// </summary>
		internal virtual void SetNull(bool isNull)
		{
			((AbstractButton)nullCheckBox).setSelected(isNull && nullable);
			UpdateEditor();
		}

		public virtual void itemStateChanged(ItemEvent e)
		{
			UpdateEditor();
			if (!((AbstractButton)nullCheckBox).isSelected())
			{
				((JComponent)textField).requestFocusInWindow();
			}
		}

		private void UpdateEditor()
		{
			bool isNull = nullable && ((AbstractButton)nullCheckBox).isSelected();
			((JComponent)textField).setEnabled(!isNull);
			if (editor != textField)
			{
				((JComponent)editor).setEnabled(!isNull);
			}
		}

		protected PromptTextHelper(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
