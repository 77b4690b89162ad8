using System;
using System.Runtime.Serialization;
using java.awt;
using javax.swing;

namespace com.solrivik.viewer
{
	/// <summary>
	/// The text field of an AutoCompleteBox. While several entries are ticked the box empties the
	/// field and stores their count on it as a client property; the field then shows the
	/// localized summary, e.g. "3 selected", in grey where the text would be.
	/// </summary>
	[Serializable]
	public class HintTextField : JTextField
	{
		private readonly AutoCompleteBox box;

		public HintTextField(AutoCompleteBox box)
		{
			this.box = box;
		}

		/// <summary>
		/// The summary text, or null when the field shows its own text.
		/// </summary>
		internal virtual string GetHintText()
		{
			string template = AutoCompleteBox.GetSelectionSummaryTemplate();
			object count = getClientProperty(template);
			if (count == null || getText().Length > 0)
			{
				return null;
			}
			// Only the first "{0}" is replaced, as in the box's own summary label.
			int index = template.IndexOf("{0}", StringComparison.Ordinal);
			if (index < 0)
			{
				return template;
			}
			return template.Substring(0, index) + count.ToString() + template.Substring(index + 3);
		}

		protected override void paintComponent(Graphics g)
		{
			base.paintComponent(g);
			string hint = GetHintText();
			if (hint != null)
			{
				Insets insets = getInsets();
				FontMetrics metrics = g.getFontMetrics();
				g.setColor(Color.GRAY);
				g.drawString(hint, insets.left, insets.top + metrics.getAscent());
			}
		}

		protected HintTextField(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
