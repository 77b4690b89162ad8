/*
 * Shows a titled panel in the print dialog for choosing monochrome or color output plus a
 * transparency option, and keeps those choices in the dialog's shared printRequestAttributes set.
 * actionPerformed writes each click into that set. UpdateInfo works the other way: it enables the
 * buttons according to what the dialog's printService supports and selects them from the set's
 * current values. SetDefaultChromaticity fills in a chromaticity only when none is present. The
 * Chromaticity and Transparency classes used as attribute keys are loaded by name once and cached
 * in static fields.
 */
using java.awt;
using java.awt.@event;
using java.lang;
using java.util;
using javax.print.attribute;
using javax.print.attribute.standard;
using javax.swing;


namespace com.solrivik.viewer.print
{
	[System.Serializable]
	internal sealed class ChromaticityPanel : JPanel, ActionListener
	{
		public static void InitializeStatics()
		{
		}

		/// <summary>
		/// Monochrome starts selected, and both radio buttons share a ButtonGroup, so selecting one
		/// deselects the other. Every control gets this panel as its listener, which is how clicks
		/// reach actionPerformed.
		/// </summary>
		public ChromaticityPanel(PrintDialog dialog)
		{
			this.printDialog = dialog;
			this.title = dialog.GetResourceString("border.chromaticity");
			GridBagLayout gridBagLayout = new GridBagLayout();
			GridBagConstraints gridBagConstraints = new GridBagConstraints();
			this.setLayout(gridBagLayout);
			this.setBorder(BorderFactory.createTitledBorder(this.title));
			gridBagConstraints.fill = GridBagConstraints.BOTH;
			gridBagConstraints.gridwidth = GridBagConstraints.REMAINDER;
			gridBagConstraints.weighty = 1f;
			ButtonGroup buttonGroup = new ButtonGroup();
			this.monochromeButton = PrintDialog.CreateRadioButton("radiobutton.monochrome", dialog.GetResourceString("radiobutton.monochrome"), dialog.GetMnemonicChar("radiobutton.monochrome.mnemonic"), this);
			this.monochromeButton.setSelected(true);
			buttonGroup.@add(this.monochromeButton);
			PrintDialog.AddToLayout(this.monochromeButton, this, gridBagLayout, gridBagConstraints);
			this.colorButton = PrintDialog.CreateRadioButton("radiobutton.color", dialog.GetResourceString("radiobutton.color"), dialog.GetMnemonicChar("radiobutton.color.mnemonic"), this);
			buttonGroup.@add(this.colorButton);
			PrintDialog.AddToLayout(this.colorButton, this, gridBagLayout, gridBagConstraints);
			this.transparencyCheckBox = PrintDialog.CreateCheckBox("checkbox.transparency", dialog.GetResourceString("checkbox.transparency"), dialog.GetMnemonicChar("checkbox.transparency.mnemonic"), this);
			PrintDialog.AddToLayout(this.transparencyCheckBox, this, gridBagLayout, gridBagConstraints);
		}

		/// <summary>
		/// Adding a Chromaticity replaces any earlier one, because the attribute set holds one
		/// value per category. Unchecking transparency removes the entry stored under the
		/// Transparency class instead of adding a value.
		/// </summary>
		public void actionPerformed(ActionEvent e)
		{
			object source = e.getSource();
			if (source == this.monochromeButton)
			{
				this.printDialog.printRequestAttributes.@add(Chromaticity.MONOCHROME);
				return;
			}
			if (source == this.colorButton)
			{
				this.printDialog.printRequestAttributes.@add(Chromaticity.COLOR);
				return;
			}
			if (source == this.transparencyCheckBox)
			{
				if (this.transparencyCheckBox.isSelected())
				{
					this.printDialog.printRequestAttributes.@add(new Transparency());
					return;
				}
				HashPrintRequestAttributeSet attributes = this.printDialog.printRequestAttributes;
				Class key;
				if ((key = TransparencyClass) == null)
				{
					key = (TransparencyClass = LoadClass("com.solrivik.viewer.print.Transparency"));
				}
				attributes.@remove(key);
			}
		}

		/// <summary>
		/// A button stays disabled unless the printer reports its value, so an unsupported
		/// category, or a result that is not a Chromaticity array, disables both buttons.
		/// </summary>
		public void UpdateInfo()
		{
			Class chromaticityClass;
			if ((chromaticityClass = ChromaticityClass) == null)
			{
				chromaticityClass = (ChromaticityClass = LoadClass("javax.print.attribute.standard.Chromaticity"));
			}
			Class key = chromaticityClass;
			bool monochromeSupported = false;
			bool colorSupported = false;
			if (this.printDialog.printService.isAttributeCategorySupported(key))
			{
				object supportedAttributeValues = this.printDialog.printService.getSupportedAttributeValues(key, this.printDialog.docFlavor, this.printDialog.printRequestAttributes);
				if (supportedAttributeValues is Chromaticity[])
				{
					Chromaticity[] array = (Chromaticity[])supportedAttributeValues;
					for (int i = 0; i < array.Length; i++)
					{
						Chromaticity chromaticity = array[i];
						if (chromaticity == Chromaticity.MONOCHROME)
						{
							monochromeSupported = true;
						}
						else if (chromaticity == Chromaticity.COLOR)
						{
							colorSupported = true;
						}
					}
				}
			}
			this.monochromeButton.setEnabled(monochromeSupported);
			this.colorButton.setEnabled(colorSupported);
			// The selection comes from the request set's value first, then the printer default,
			// then MONOCHROME. Any value other than MONOCHROME selects the color button.
			Chromaticity selected = (Chromaticity)this.printDialog.printRequestAttributes.@get(key);
			if (selected == null)
			{
				selected = (Chromaticity)this.printDialog.printService.getDefaultAttributeValue(key);
				if (selected == null)
				{
					selected = Chromaticity.MONOCHROME;
				}
			}
			if (selected == Chromaticity.MONOCHROME)
			{
				this.monochromeButton.setSelected(true);
			}
			else
			{
				this.colorButton.setSelected(true);
			}
			JCheckBox checkBox = this.transparencyCheckBox;
			HashPrintRequestAttributeSet attributes = this.printDialog.printRequestAttributes;
			Class transparencyKey;
			if ((transparencyKey = TransparencyClass) == null)
			{
				transparencyKey = (TransparencyClass = LoadClass("com.solrivik.viewer.print.Transparency"));
			}
			checkBox.setSelected(attributes.@get(transparencyKey) != null);
		}

		/// <summary>
		/// Leaves an existing chromaticity untouched and otherwise records whichever radio button
		/// is selected, so the request carries a chromaticity after this call.
		/// </summary>
		public void SetDefaultChromaticity()
		{
			HashPrintRequestAttributeSet attributes = this.printDialog.printRequestAttributes;
			Class key;
			if ((key = ChromaticityClass) == null)
			{
				key = (ChromaticityClass = LoadClass("javax.print.attribute.standard.Chromaticity"));
			}
			Chromaticity chromaticity = (Chromaticity)attributes.@get(key);
			if (chromaticity == null)
			{
				if (this.monochromeButton.isSelected())
				{
					this.printDialog.printRequestAttributes.@add(Chromaticity.MONOCHROME);
					return;
				}
				this.printDialog.printRequestAttributes.@add(Chromaticity.COLOR);
			}
		}

		/// <summary>
		/// Converts ClassNotFoundException into NoClassDefFoundError and keeps its message, so a
		/// missing class surfaces as an error.
		/// </summary>
		internal static Class LoadClass(string name)
		{
			try
			{
				return Class.forName(name, GetCallerId());
			}
			catch (ClassNotFoundException e)
			{
				string message = Throwable.instancehelper_getMessage(e);
				throw new NoClassDefFoundError(message);
			}
		}

		/// <summary>
		/// Cached key class, filled on first use by UpdateInfo or SetDefaultChromaticity.
		/// </summary>
		internal static Class ChromaticityClass;

		private static ikvm.@internal.CallerID callerId;

		private readonly PrintDialog printDialog;

		private readonly string title;

		private JRadioButton monochromeButton;

		private JRadioButton colorButton;

		private JCheckBox transparencyCheckBox;

		/// <summary>
		/// Filled lazily like ChromaticityClass and used as the key for reading and removing the
		/// transparency attribute.
		/// </summary>
		internal static Class TransparencyClass;

		private static ikvm.@internal.CallerID GetCallerId()
		{
			if (callerId == null)
			{
				callerId = new PanelCallerIdHolder();
			}
			return callerId;
		}

		private sealed class PanelCallerIdHolder : ikvm.@internal.CallerID
		{
			internal PanelCallerIdHolder()
			{
			}
		}
	}
}
