/*
 * Provides the pages-per-sheet part of the print dialog: a fixed combo box of counts and a preview
 * image. Choosing a count stores a NumberUp attribute in the dialog's shared request set.
 * UpdateInfo then reads that attribute back to sync the combo box and the image, and it can also
 * be called to reflect a value set elsewhere.
 */
using System;
using System.Runtime.Serialization;
using ikvm.@internal;
using java.awt;
using java.awt.@event;
using java.util;
using javax.print.attribute.standard;
using javax.swing;

namespace com.solrivik.viewer.print
{
	[Serializable]
	internal sealed class NumberUpPanel : JPanel, EventListener, ActionListener
	{
		private sealed class NumberUpCallerId : CallerID
		{
			internal NumberUpCallerId()
			{
			}
		}

		private JComboBox numberUpComboBox;

		private JLabel previewLabel;

		private PrintDialog dialog;

		private static CallerID callerId;

		internal static java.lang.Class numberUpClass;

		/// <summary>
		/// A missing NumberUp counts as 1. The preview file name is built from the count, so 4
		/// gives "multipage4.gif".
		/// </summary>
		public void UpdateInfo()
		{
			object obj = dialog.printRequestAttributes.get((numberUpClass == null) ? (numberUpClass = LoadClass("javax.print.attribute.standard.NumberUp")) : numberUpClass);
			int num = ((obj != null) ? ((NumberUp)obj).getValue() : 1);
			string text = java.lang.String.valueOf(num);
			// Reselecting only on a difference ends the round trip, because a selection change
			// raises actionPerformed, which calls back here.
			if (!text.Equals(numberUpComboBox.getSelectedItem()))
			{
				numberUpComboBox.setSelectedItem(text);
			}
			previewLabel.setIcon(PrintDialog.GetImageIcon("multipage" + text + ".gif"));
		}

		internal static java.lang.Class LoadClass(string n)
		{
			try
			{
				return java.lang.Class.forName(n, GetCallerId());
			}
			catch (java.lang.ClassNotFoundException ex)
			{
				string message = ex.getMessage();
				throw new java.lang.NoClassDefFoundError(message);
			}
		}

		public NumberUpPanel(PrintDialog dialog)
		{
			this.dialog = dialog;
			GridBagLayout layout = new GridBagLayout();
			GridBagConstraints gridBagConstraints = new GridBagConstraints();
			setLayout(layout);
			setBorder(BorderFactory.createTitledBorder(dialog.GetResourceString("border.multipage")));
			// 0 is GridBagConstraints.NONE, so the combo box and the preview keep their natural
			// sizes.
			gridBagConstraints.fill = 0;
			gridBagConstraints.insets = PrintDialog.CompactInsets;
			gridBagConstraints.weighty = 1.0;
			numberUpComboBox = new JComboBox(new object[6] { "1", "2", "4", "8", "9", "16" });
			numberUpComboBox.setName("Vcobo_multipage");
			numberUpComboBox.setSelectedItem("1");
			numberUpComboBox.addActionListener(this);
			PrintDialog.AddToLayout(numberUpComboBox, this, layout, gridBagConstraints);
			previewLabel = new JLabel();
			PrintDialog.AddToLayout(previewLabel, this, layout, gridBagConstraints);
		}

		public void actionPerformed(ActionEvent e)
		{
			// Items are the fixed numeric strings from the constructor, so parsing yields one of
			// those counts.
			int value = java.lang.Integer.parseInt((string)numberUpComboBox.getSelectedItem());
			dialog.printRequestAttributes.add(new NumberUp(value));
			UpdateInfo();
		}

		/// <summary>
		/// Creates one shared instance lazily, with no locking.
		/// </summary>
		private static CallerID GetCallerId()
		{
			if (callerId == null)
			{
				callerId = new NumberUpCallerId();
			}
			return callerId;
		}

		private NumberUpPanel(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
