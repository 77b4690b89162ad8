/*
 * Builds the media part of the print dialog: a paper-size combo box with read-only width and
 * height fields, and a paper-source combo box whose first entry is an automatic choice. UpdateInfo
 * rebuilds both lists from what the dialog's print service supports, picks an initial selection
 * and writes it into the dialog's shared request attribute set. itemStateChanged then pushes each
 * later user choice into that same set. Afterwards the registered PageMarginPanel, if any, is told
 * to refresh.
 */
using System;
using System.Runtime.Serialization;
using com.solrivik.viewer;
using ikvm.@internal;
using IKVM.Runtime;
using java.awt;
using java.awt.@event;
using java.util;
using javax.print.attribute.standard;
using javax.swing;
using sun.print;

namespace com.solrivik.viewer.print
{
	[Serializable]
	internal sealed class MediaPanel : JPanel, EventListener, ItemListener
	{
		private sealed class MediaCallerId : CallerID
		{
			internal MediaCallerId()
			{
			}
		}

		private PrintDialog dialog;

		private JLabel sizeLabel;

		private JLabel sourceLabel;

		private JComboBox sizeComboBox;

		private JComboBox sourceComboBox;

		/// <summary>
		/// Size names in the same order as the sizeComboBox entries, so a combo index is also an
		/// index here.
		/// </summary>
		private Vector mediaSizes;

		private PageMarginPanel infoListener;

		/// <summary>
		/// Loaded on first use through LoadClass and then cached for every instance.
		/// </summary>
		internal static java.lang.Class alternateMediaClass;

		private JTextField widthField;

		private JTextField heightField;

		private string title;

		/// <summary>
		/// Trays behind sourceComboBox entries; combo index i maps to entry i - 1 because index 0
		/// is the auto-select entry.
		/// </summary>
		private Vector sources;

		private static CallerID callerId;

		internal static java.lang.Class mediaClass;

		/// <summary>
		/// Returns standard dimensions when known. Otherwise it returns the first custom name whose
		/// lower-cased text contains the requested lower-cased text, for example "abc" matching
		/// "xabcx". It returns null when neither lookup matches.
		/// </summary>
		private MediaSize GetMediaSizeForName(MediaSizeName n)
		{
			MediaSize mediaSizeForName = MediaSize.getMediaSizeForName(n);
			if (mediaSizeForName != null)
			{
				return mediaSizeForName;
			}
			string text = n.ToString().ToLower();
			MediaSizeName[] array = CustomMediaSize.GetMediaSizeValues();
			for (int i = 0; i < array.Length; i++)
			{
				MediaSizeName n2 = array[i];
				string text2 = n2.ToString().ToLower();
				if (text2.IndexOf(text, StringComparison.Ordinal) >= 0)
				{
					return MediaSize.getMediaSizeForName(n2);
				}
			}
			return null;
		}

		/// <summary>
		/// Shows the size in the locale default unit from PrintDialog. A Java runtime exception,
		/// such as one from a name with no dimensions, is reported with the name and then rethrown.
		/// </summary>
		private void ShowMediaSize(MediaSizeName n)
		{
			try
			{
				MediaSize mediaSizeForName = GetMediaSizeForName(n);
				int val = PrintDialog.GetLocaleDefaultUnit();
				widthField.setText(java.lang.String.valueOf(mediaSizeForName.getX(val)));
				heightField.setText(java.lang.String.valueOf(mediaSizeForName.getY(val)));
			}
			catch (System.Exception x_)
			{
				// Exceptions that are not Java runtime exceptions are rethrown without reporting.
				if (ByteCodeHelper.MapException<java.lang.RuntimeException>(x_, ByteCodeHelper.MapFlags.None) == null)
				{
					throw;
				}
				ViewerUtils.Error(java.lang.String.valueOf(n));
				throw;
			}
		}

		/// <summary>
		/// Resolves the class with this type's caller identity. A missing class surfaces as
		/// NoClassDefFoundError with the same message.
		/// </summary>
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

		/// <summary>
		/// Builds a resource key by turning spaces into hyphens and '#' into 'n', so "Custom
		/// Format" looks up "Custom-Format". Unknown keys fall back to the raw text.
		/// </summary>
		private string Translate(string n)
		{
			try
			{
				string key = n.Replace(' ', '-');
				key = key.Replace('#', 'n');
				return dialog.resources.getString(key);
			}
			catch (MissingResourceException)
			{
				return n;
			}
		}

		/// <summary>
		/// The controls stay empty until UpdateInfo fills them and attaches the item listeners.
		/// </summary>
		public MediaPanel(PrintDialog dialog)
		{
			mediaSizes = new Vector();
			sources = new Vector();
			infoListener = null;
			this.dialog = dialog;
			title = dialog.GetResourceString("border.media");
			GridBagLayout layout = new GridBagLayout();
			GridBagConstraints gridBagConstraints = new GridBagConstraints();
			setLayout(layout);
			setBorder(BorderFactory.createTitledBorder(title));
			sizeComboBox = new JComboBox();
			sizeComboBox.setName("Vcobo_Size");
			sourceComboBox = new JComboBox();
			sourceComboBox.setName("Vcobo_Source");
			// 1 is GridBagConstraints.BOTH, so the controls stretch to fill their cells.
			gridBagConstraints.fill = 1;
			gridBagConstraints.insets = PrintDialog.CompactInsets;
			gridBagConstraints.weighty = 1.0;
			gridBagConstraints.weightx = 0.0;
			// 11 is SwingConstants.TRAILING, which aligns the label text toward the combo box.
			sizeLabel = new JLabel(dialog.GetResourceString("label.size"), 11);
			sizeLabel.setDisplayedMnemonic(dialog.GetMnemonicChar("label.size.mnemonic"));
			sizeLabel.setLabelFor(sizeComboBox);
			PrintDialog.AddToLayout(sizeLabel, this, layout, gridBagConstraints);
			gridBagConstraints.weightx = 1.0;
			PrintDialog.AddToLayout(sizeComboBox, this, layout, gridBagConstraints);
			widthField = new JTextField();
			widthField.setEditable(false);
			PrintDialog.AddToLayout(widthField, this, layout, gridBagConstraints);
			// gridx -1 (RELATIVE) puts height after width, and gridwidth 0 (REMAINDER) ends the
			// first row.
			gridBagConstraints.gridx = -1;
			gridBagConstraints.gridwidth = 0;
			heightField = new JTextField();
			heightField.setEditable(false);
			PrintDialog.AddToLayout(heightField, this, layout, gridBagConstraints);
			// Resets the constraints so the source label takes one cell with no extra width,
			// starting the second row.
			gridBagConstraints.weightx = 0.0;
			gridBagConstraints.gridwidth = 1;
			sourceLabel = new JLabel(dialog.GetResourceString("label.source"), 11);
			sourceLabel.setDisplayedMnemonic(dialog.GetMnemonicChar("label.source.mnemonic"));
			sourceLabel.setLabelFor(sourceComboBox);
			PrintDialog.AddToLayout(sourceLabel, this, layout, gridBagConstraints);
			gridBagConstraints.gridwidth = 0;
			PrintDialog.AddToLayout(sourceComboBox, this, layout, gridBagConstraints);
		}

		public void itemStateChanged(ItemEvent e)
		{
			object source = e.getSource();
			// 1 is ItemEvent.SELECTED; deselection events are ignored.
			if (e.getStateChange() != 1)
			{
				return;
			}
			if (source == sizeComboBox)
			{
				int selectedIndex = sizeComboBox.getSelectedIndex();
				if (selectedIndex >= 0 && selectedIndex < mediaSizes.size())
				{
					// A size picked while a specific tray is chosen is paired with that tray as
					// alternate media before the size itself is added.
					if (sourceComboBox.getItemCount() > 1 && sourceComboBox.getSelectedIndex() >= 1)
					{
						int index = sourceComboBox.getSelectedIndex() - 1;
						MediaTray obj = (MediaTray)sources.get(index);
						dialog.printRequestAttributes.add(new SunAlternateMedia(obj));
					}
					MediaSizeName mediaSizeName = (MediaSizeName)mediaSizes.get(selectedIndex);
					dialog.printRequestAttributes.add(mediaSizeName);
					ShowMediaSize(mediaSizeName);
				}
			}
			else if (source == sourceComboBox)
			{
				int selectedIndex2 = sourceComboBox.getSelectedIndex();
				if (selectedIndex2 >= 1 && selectedIndex2 < sources.size() + 1)
				{
					try
					{
						// Drops any alternate media pairing before the tray becomes the media
						// choice. A SecurityException is only logged.
						dialog.printRequestAttributes.remove((alternateMediaClass == null) ? (alternateMediaClass = LoadClass("sun.print.SunAlternateMedia")) : alternateMediaClass);
					}
					catch (java.lang.SecurityException ex2)
					{
						ViewerUtils.PrintStackTrace(ex2);
					}
					// Trays and size names share the Media category, so adding the tray displaces
					// the chosen size in the set.
					dialog.printRequestAttributes.add((MediaTray)sources.get(selectedIndex2 - 1));
				}
				else if (selectedIndex2 == 0)
				{
					try
					{
						dialog.printRequestAttributes.remove((alternateMediaClass == null) ? (alternateMediaClass = LoadClass("sun.print.SunAlternateMedia")) : alternateMediaClass);
					}
					catch (java.lang.SecurityException ex4)
					{
						ViewerUtils.PrintStackTrace(ex4);
					}
					if (sizeComboBox.getItemCount() > 0)
					{
						int selectedIndex3 = sizeComboBox.getSelectedIndex();
						dialog.printRequestAttributes.add((MediaSizeName)mediaSizes.get(selectedIndex3));
					}
				}
			}
			if (infoListener != null)
			{
				infoListener.UpdateInfo();
			}
		}

		public void SetInfoListener(PageMarginPanel listener)
		{
			infoListener = listener;
		}

		/// <summary>
		/// Listeners are detached during the rebuild so that removeAllItems and setSelectedIndex do
		/// not trigger itemStateChanged and write attributes midway. They are reattached at the
		/// end.
		/// </summary>
		public void UpdateInfo()
		{
			java.lang.Class @class = ((mediaClass == null) ? (mediaClass = LoadClass("javax.print.attribute.standard.Media")) : mediaClass);
			int num = 0;
			sizeComboBox.removeItemListener(this);
			sizeComboBox.removeAllItems();
			sourceComboBox.removeItemListener(this);
			sourceComboBox.removeAllItems();
			// The auto-select entry is added first so it keeps index 0, matching the offset used
			// for sources.
			sourceComboBox.addItem(Translate("auto-select"));
			mediaSizes.clear();
			sources.clear();
			if (dialog.printService.isAttributeCategorySupported(@class))
			{
				try
				{
					object supportedAttributeValues = dialog.printService.getSupportedAttributeValues(@class, dialog.docFlavor, dialog.printRequestAttributes);
					// Set once supported values were fetched. It gates enabling the combos and the
					// whole selection step below.
					num = 1;
					if (supportedAttributeValues is Media[])
					{
						Media[] array = (Media[])supportedAttributeValues;
						for (int num2 = 0; num2 < array.Length; num2++)
						{
							Media media = array[num2];
							if (media is MediaSizeName)
							{
								MediaSizeName n = (MediaSizeName)media;
								// Size names without dimensions are left out of the list.
								if (GetMediaSizeForName(n) != null)
								{
									mediaSizes.add(media);
									sizeComboBox.addItem(Translate(media.ToString()));
								}
							}
							else if (media is MediaTray)
							{
								sources.add(media);
								sourceComboBox.addItem(Translate(media.ToString()));
							}
						}
					}
				}
				catch (System.Exception x_)
				{
					// Unmapped exceptions are rethrown. The others are logged, leaving the lists
					// as filled so far.
					System.Exception ex = ByteCodeHelper.MapException<System.Exception>(x_, ByteCodeHelper.MapFlags.None);
					if (ex == null)
					{
						throw;
					}
					ViewerUtils.PrintStackTrace(ex);
				}
			}
			// Size controls need fetched values and at least one listed size, while the source
			// combo needs only fetched values.
			int num3 = ((num == 0 || mediaSizes.size() <= 0) ? 0 : 1);
			sizeLabel.setEnabled(num3 != 0);
			sizeComboBox.setEnabled(num3 != 0);
			sourceComboBox.setEnabled(num != 0);
			if (num != 0)
			{
				Media media = (Media)dialog.printRequestAttributes.get(@class);
				// A custom size is appended as a "Custom Format" entry at the end of the list, so
				// indexOf finds it below.
				if (media is CustomMediaSize)
				{
					mediaSizes.add(media);
					sizeComboBox.addItem(Translate("Custom Format"));
				}
				else if (media == null || !dialog.printService.isAttributeValueSupported(media, dialog.docFlavor, dialog.printRequestAttributes))
				{
					media = (Media)dialog.printService.getDefaultAttributeValue(@class);
					if (media == null && mediaSizes.size() > 0)
					{
						media = (Media)mediaSizes.get(0);
					}
					if (media != null)
					{
						dialog.printRequestAttributes.add(media);
					}
				}
				if (media != null)
				{
					if (media is MediaSizeName)
					{
						MediaSizeName mediaSizeName = (MediaSizeName)media;
						// With handling mode 0, A4 and Letter yield to the printer default; for
						// example, A4 requested with a Letter default selects Letter.
						if (dialog.GetPrinterDefaultFormatHandling() == 0)
						{
							object defaultAttributeValue = dialog.printService.getDefaultAttributeValue(@class);
							if (mediaSizeName == MediaSizeName.ISO_A4 && defaultAttributeValue == MediaSizeName.NA_LETTER)
							{
								mediaSizeName = MediaSizeName.NA_LETTER;
							}
							else if (mediaSizeName == MediaSizeName.NA_LETTER && defaultAttributeValue == MediaSizeName.ISO_A4)
							{
								mediaSizeName = MediaSizeName.ISO_A4;
							}
						}
						// A name not in the list gives index -1, which clears the selection.
						sizeComboBox.setSelectedIndex(mediaSizes.indexOf(mediaSizeName));
						ShowMediaSize(mediaSizeName);
					}
					else if (media is MediaTray)
					{
						MediaTray item = (MediaTray)media;
						// The +1 skips the auto entry, and an unlisted tray yields 0, which is
						// auto-select.
						sourceComboBox.setSelectedIndex(sources.indexOf(item) + 1);
					}
				}
				else
				{
					sizeComboBox.setSelectedIndex((mediaSizes.size() <= 0) ? (-1) : 0);
					sourceComboBox.setSelectedIndex(0);
				}
				try
				{
					// A stored alternate-media tray overrides the source selection made above.
					java.lang.Class key = ((alternateMediaClass != null) ? alternateMediaClass : (alternateMediaClass = LoadClass("sun.print.SunAlternateMedia")));
					SunAlternateMedia sunAlternateMedia = (SunAlternateMedia)dialog.printRequestAttributes.get(key);
					if (sunAlternateMedia != null)
					{
						Media media2 = sunAlternateMedia.getMedia();
						if (media2 is MediaTray)
						{
							MediaTray item2 = (MediaTray)media2;
							sourceComboBox.setSelectedIndex(sources.indexOf(item2) + 1);
						}
					}
				}
				catch (java.lang.SecurityException ex4)
				{
					ViewerUtils.PrintStackTrace(ex4);
				}
				// Writes the final combo choices back so the set matches the display. The tray is
				// written last, so a selected tray ends up as the Media attribute.
				int selectedIndex = sizeComboBox.getSelectedIndex();
				if (selectedIndex >= 0 && selectedIndex < mediaSizes.size())
				{
					dialog.printRequestAttributes.add((MediaSizeName)mediaSizes.get(selectedIndex));
				}
				selectedIndex = sourceComboBox.getSelectedIndex();
				if (selectedIndex >= 1 && selectedIndex < sources.size() + 1)
				{
					dialog.printRequestAttributes.add((MediaTray)sources.get(selectedIndex - 1));
				}
			}
			sizeComboBox.addItemListener(this);
			sourceComboBox.addItemListener(this);
		}

		/// <summary>
		/// Creates one shared instance lazily, with no locking.
		/// </summary>
		private static CallerID GetCallerId()
		{
			if (callerId == null)
			{
				callerId = new MediaCallerId();
			}
			return callerId;
		}

		private MediaPanel(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
