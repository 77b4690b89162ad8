using javax.swing.@event;

namespace com.solrivik.viewer.widgets
{
	/// <summary>
	/// Recolours a DateField on every edit, so text that does not parse as a date shows the
	/// no-date tint while background validation is on.
	/// </summary>
	internal sealed class DateFieldDocumentListener : java.lang.Object, java.util.EventListener, DocumentListener
	{
		private readonly DateField field;

		internal DateFieldDocumentListener(DateField field)
		{
			this.field = field;
		}

		public void insertUpdate(DocumentEvent e)
		{
			DateField.RefreshBackground(field);
		}

		public void removeUpdate(DocumentEvent e)
		{
			DateField.RefreshBackground(field);
		}

		public void changedUpdate(DocumentEvent e)
		{
			DateField.RefreshBackground(field);
		}
	}
}
