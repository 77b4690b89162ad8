/*
 * Edits page margins for a print dialog and turns them into a MediaPrintableArea request
 * attribute. The constructor builds a form-print checkbox and four formatted margin fields.
 * Pressing Enter in a field or leaving it calls CommitMarginFields, which rotates the on-screen
 * values into page order, passes them to ComputePrintableArea and redraws them through
 * ShowMargins. ComputePrintableArea clamps or derives the margins from the page size, the
 * printer's supported area and the form-print flag, stores them in the four Float fields and
 * writes the new area into the dialog's shared attribute set. UpdateInfo resyncs the panel from
 * that set, and the static Class fields cache attribute categories loaded on first use through
 * LoadClass.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using com.solrivik.viewer.print;
using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;
using java.awt;
using javax.print.attribute;
using javax.print.attribute.standard;
using javax.swing;
using javax.swing.border;
using javax.swing.text;
using Object = System.Object;

namespace com.solrivik.viewer.print
{
	[Implements(new String[] { "java.awt.event.ActionListener", "java.awt.event.FocusListener" })]
	[SourceFile("SourceFile")]
	[Modifiers(Modifiers.Super)]
	[Serializable]
	sealed class PageMarginPanel : JPanel, java.util.EventListener, java.awt.@event.ActionListener, java.awt.@event.FocusListener
	{
		// Cached Class for the Media category; null until first needed, then filled by LoadClass
		// so later calls reuse it.
		internal static java.lang.Class MediaClass;
		
		// Cached Class for the OrientationRequested category, filled lazily by GetOrientation.
		internal static java.lang.Class OrientationClass;
		
		// Cached Class for the MediaPrintableArea category, filled lazily by ComputePrintableArea.
		internal static java.lang.Class PrintableAreaClass;

		// Checkbox that mirrors whether a FormPrint attribute is present in the dialog's request
		// attributes.
		private JCheckBox formPrintCheckBox;
		
		private JFormattedTextField topMarginField;
		
		private JFormattedTextField bottomMarginField;
		
		private JFormattedTextField leftMarginField;
		
		private JFormattedTextField rightMarginField;
		
		// Unit code passed to every javax.print size getter and constructor here. It is set once
		// from the locale default in the constructor, and the value 1000 selects the millimetre
		// label and format.
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private int units;
		
		// Margins kept in page order, as for portrait, in units. All four stay null until
		// ComputePrintableArea first succeeds; only after that are they reused in place of the
		// current printable area.
		private java.lang.Float topMargin;
		
		private java.lang.Float rightMargin;
		
		private java.lang.Float leftMargin;
		
		private java.lang.Float bottomMargin;
		
		// Cached Class for the FormPrint category, shared by ComputePrintableArea and UpdateInfo.
		internal static java.lang.Class FormPrintClass;
		
		// Owning dialog. Its printRequestAttributes set is read and changed here, and its
		// printService and docFlavor supply default and supported values.
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private PrintDialog dialog;

		// Empty; nothing in this class needs static setup.
		[SpecialName]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void InitStatics()
		{
		}

		// Works out four margins and stores them with a matching MediaPrintableArea. Any negative
		// argument means no input: the stored margins are reused, or, if any of them is null,
		// margins are derived from the current printable area. Without form printing, each margin
		// is raised to at least the printer's supported minimum. With form printing, the current
		// area size is kept and two margins are derived from the other two. If the result leaves a
		// negative width or height, nothing is stored.
		[LineNumberTable(new byte[]
		                 	{
		                 		160, 155, 127, 0, 119, 99, 151, 98, 
		                 		130, 127, 22, 109, 159, 22, 109, 105, 
		                 		136, 99, 181, 100, 114, 138, 127, 1, 
		                 		116, 202, 99, 191, 15, 110, 142, 191, 
		                 		23, 159, 9, 159, 1, 109, 109, 109, 
		                 		175, 110, 110, 118, 214, 103, 110, 110, 
		                 		108, 110, 110, 140, 102, 164, 102, 164, 
		                 		102, 164, 106, 201, 104, 105, 118, 123, 
		                 		105, 118, 124, 105, 118, 121, 105, 118, 
		                 		182, 108, 105, 129, 109, 105, 161, 109, 
		                 		109, 109, 142, 127, 5
		                 	})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void ComputePrintableArea(float left, float right, float top, float bottom)
		{
			// The category is looked up lazily and cached in the static field, so later calls skip
			// LoadClass.
			java.lang.Class areaClass;
			if (PrintableAreaClass == null)
			{
				var loadedAreaClass = LoadClass("javax.print.attribute.standard.MediaPrintableArea");
				areaClass = loadedAreaClass;
				PrintableAreaClass = loadedAreaClass;
			}
			else
			{
				areaClass = PrintableAreaClass;
			}
			// The current printable area is the one already requested, or else the service
			// default.
			var mediaPrintableArea =
				(javax.print.attribute.standard.MediaPrintableArea) ((HashAttributeSet) dialog.printRequestAttributes).get(areaClass);
			if ((Object) mediaPrintableArea == null)
			{
				mediaPrintableArea =
					(javax.print.attribute.standard.MediaPrintableArea) dialog.printService.getDefaultAttributeValue(areaClass);
			}
			javax.print.attribute.standard.MediaPrintableArea supportedArea = null;
			MediaSize mediaSize = null;
			HashPrintRequestAttributeSet attributes = dialog.printRequestAttributes;
			java.lang.Class mediaClass;
			if (MediaClass == null)
			{
				var loadedMediaClass = LoadClass("javax.print.attribute.standard.Media");
				mediaClass = loadedMediaClass;
				MediaClass = loadedMediaClass;
			}
			else
			{
				mediaClass = MediaClass;
			}
			// Only a MediaSizeName maps to a MediaSize, so any other Media, or none at all, is
			// replaced by the service's default medium.
			var media = (Media) ((HashAttributeSet) attributes).get(mediaClass);
			if (media == null || !(media is javax.print.attribute.standard.MediaSizeName))
			{
				var printService = dialog.printService;
				java.lang.Class defaultMediaClass;
				if (MediaClass == null)
				{
					var loadedMediaClass = LoadClass("javax.print.attribute.standard.Media");
					defaultMediaClass = loadedMediaClass;
					MediaClass = loadedMediaClass;
				}
				else
				{
					defaultMediaClass = MediaClass;
				}
				media = (Media) printService.getDefaultAttributeValue(defaultMediaClass);
			}
			if (media != null && media is javax.print.attribute.standard.MediaSizeName)
			{
				var mediaSizeName = (javax.print.attribute.standard.MediaSizeName) media;
				mediaSize = MediaSize.getMediaSizeForName(mediaSizeName);
			}
			// Fallback page of 8.5 by 11 in unit 25400, used when no size could be found for the
			// medium.
			if (mediaSize == null)
			{
				mediaSize = new MediaSize(8.5f, 11f, 25400);
			}
			// Asks the service which printable areas it supports for this medium. The query uses a
			// new set built from the request attributes, so adding the medium leaves the dialog's
			// own set unchanged. Only the first supported area is used.
			if (media != null)
			{
				var mediaAttributes = new HashPrintRequestAttributeSet(dialog.printRequestAttributes);
				((PrintRequestAttributeSet) mediaAttributes).add(media);
				var supportedAttributeValues = dialog.printService.getSupportedAttributeValues(areaClass, dialog.docFlavor,
					mediaAttributes);
				if (supportedAttributeValues is javax.print.attribute.standard.MediaPrintableArea[] &&
				    ((javax.print.attribute.standard.MediaPrintableArea[]) supportedAttributeValues).Length > 0)
				{
					supportedArea = ((javax.print.attribute.standard.MediaPrintableArea[]) supportedAttributeValues)
						[0];
				}
			}
			// If the service gives no supported area, the whole page counts as printable, so the
			// clamp below becomes a minimum of zero on every side.
			if (supportedArea == null)
			{
				supportedArea = new javax.print.attribute.standard.MediaPrintableArea(0f, 0f, mediaSize.getX(units),
					mediaSize.getY(units), units);
			}
			var pageWidth = mediaSize.getX(units);
			var pageHeight = mediaSize.getY(units);
			HashPrintRequestAttributeSet formAttributes = dialog.printRequestAttributes;
			java.lang.Class formPrintClass;
			if (FormPrintClass == null)
			{
				var loadedFormPrintClass = LoadClass("com.solrivik.viewer.print.FormPrint");
				formPrintClass = loadedFormPrintClass;
				FormPrintClass = loadedFormPrintClass;
			}
			else
			{
				formPrintClass = FormPrintClass;
			}
			// Form printing is on whenever a FormPrint attribute is in the request set.
			var formPrint = ((HashAttributeSet) formAttributes).get(formPrintClass) != null;
			// A single negative argument discards all four, as UpdateInfo does by passing -1 for
			// each.
			if (left < 0f || right < 0f || top < 0f || bottom < 0f)
			{
				if (leftMargin != null && rightMargin != null && topMargin != null && bottomMargin != null)
				{
					left = leftMargin.floatValue();
					top = topMargin.floatValue();
					right = rightMargin.floatValue();
					bottom = bottomMargin.floatValue();
				}
				else
				{
					// Right and bottom are what remains of the page beyond the area. For example,
					// page height 11, y 0.5 and height 10 give a bottom margin of 0.5.
					left = mediaPrintableArea.getX(units);
					top = mediaPrintableArea.getY(units);
					right = (pageWidth - left) - mediaPrintableArea.getWidth(units);
					bottom = (pageHeight - top) - mediaPrintableArea.getHeight(units);
				}
			}
			// The supported area's edges set minimum margins. For example, page width 210,
			// supported x 5 and width 195 give a minimum left of 5 and a minimum right of 10, so a
			// requested right of 3 becomes 10.
			if (!formPrint)
			{
				var x = supportedArea.getX(units);
				var width = supportedArea.getWidth(units);
				var minRight = (pageWidth - x) - width;
				var y = supportedArea.getY(units);
				var height = supportedArea.getHeight(units);
				var minBottom = (pageHeight - y) - height;
				if (left < x)
				{
					left = x;
				}
				if (top < y)
				{
					top = y;
				}
				if (right < minRight)
				{
					right = minRight;
				}
				if (bottom < minBottom)
				{
					bottom = minBottom;
				}
			}
			else
			{
				// Form printing keeps the current area's width and height fixed and derives two
				// margins from the other two. In each orientation, the derived pair is the one
				// that ShowMargins puts in the disabled right and bottom fields. Portrait example:
				// page width 8.5, area width 7 and left 1 give right 0.5.
				var orientationRequested = GetOrientation();
				if (orientationRequested == OrientationRequested.PORTRAIT)
				{
					right = (pageWidth - mediaPrintableArea.getWidth(units)) - left;
					bottom = (pageHeight - mediaPrintableArea.getHeight(units)) - top;
				}
				else if (orientationRequested == OrientationRequested.REVERSE_PORTRAIT)
				{
					left = (pageWidth - mediaPrintableArea.getWidth(units)) - right;
					top = (pageHeight - mediaPrintableArea.getHeight(units)) - bottom;
				}
				else if (orientationRequested == OrientationRequested.LANDSCAPE)
				{
					right = (pageWidth - mediaPrintableArea.getWidth(units)) - left;
					top = (pageHeight - mediaPrintableArea.getHeight(units)) - bottom;
				}
				else if (orientationRequested == OrientationRequested.REVERSE_LANDSCAPE)
				{
					left = (pageWidth - mediaPrintableArea.getWidth(units)) - right;
					bottom = (pageHeight - mediaPrintableArea.getHeight(units)) - top;
				}
			}
			// A negative printable size returns early, leaving the stored margins and the request
			// attribute as they were; the caller then redraws the fields from those stored values.
			var printableWidth = (pageWidth - left) - right;
			if (printableWidth < 0f)
			{
				return;
			}
			var printableHeight = (pageHeight - top) - bottom;
			if (printableHeight < 0f)
			{
				return;
			}
			// The stored margins and the new area are written together, so later calls with
			// negative arguments reuse exactly these values.
			leftMargin = new java.lang.Float(left);
			rightMargin = new java.lang.Float(right);
			topMargin = new java.lang.Float(top);
			bottomMargin = new java.lang.Float(bottom);
			((HashAttributeSet) dialog.printRequestAttributes).add(new javax.print.attribute.standard.MediaPrintableArea(left, top, printableWidth, printableHeight, units));
		}

		// Copies the stored page-order margins into the four fields, rotated to match how the page
		// is shown in the given orientation. This is the inverse of the swap in
		// CommitMarginFields; for example, in landscape the left field shows the bottom margin. An
		// orientation other than the four listed leaves the fields unchanged.
		[LineNumberTable(new byte[]
		                 	{
		                 		161, 31, 104, 113, 113, 113, 118, 104, 
		                 		113, 113, 113, 118, 104, 113, 113, 113, 
		                 		115, 104, 113, 113, 113, 145
		                 	})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ShowMargins(OrientationRequested orientation)
		{
			if (orientation == OrientationRequested.PORTRAIT)
			{
				leftMarginField.setValue(leftMargin);
				rightMarginField.setValue(rightMargin);
				topMarginField.setValue(topMargin);
				bottomMarginField.setValue(bottomMargin);
				return;
			}
			if (orientation == OrientationRequested.REVERSE_PORTRAIT)
			{
				leftMarginField.setValue(rightMargin);
				rightMarginField.setValue(leftMargin);
				topMarginField.setValue(bottomMargin);
				bottomMarginField.setValue(topMargin);
				return;
			}
			if (orientation == OrientationRequested.LANDSCAPE)
			{
				leftMarginField.setValue(bottomMargin);
				rightMarginField.setValue(topMargin);
				topMarginField.setValue(leftMargin);
				bottomMarginField.setValue(rightMargin);
				return;
			}
			if (orientation == OrientationRequested.REVERSE_LANDSCAPE)
			{
				leftMarginField.setValue(topMargin);
				rightMarginField.setValue(bottomMargin);
				topMarginField.setValue(rightMargin);
				bottomMarginField.setValue(leftMargin);
			}
		}

		// Resolves a class by name using this class's caller id, and rethrows
		// ClassNotFoundException as NoClassDefFoundError carrying the same message.
		[LineNumberTable(269)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static java.lang.Class LoadClass(string className)
		{
			try
			{
				return java.lang.Class.forName(className, GetCallerId());
			}
			catch (java.lang.ClassNotFoundException ex)
			{
				var message = java.lang.Throwable.instancehelper_getMessage(ex);
				throw new java.lang.NoClassDefFoundError(message);
			}
		}

		// Syncs the FormPrint attribute and the field states with the checkbox. When it is
		// selected, the right and bottom fields are disabled because in form-print mode
		// ComputePrintableArea derives the margins shown there.
		[LineNumberTable(new byte[]
		                 	{
		                 		160, 88, 109, 118, 108, 142, 118, 108, 
		                 		140
		                 	})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void ApplyFormPrintToggle()
		{
			if (formPrintCheckBox.isSelected())
			{
				((HashAttributeSet) dialog.printRequestAttributes).add(new FormPrint());
				rightMarginField.setEnabled(false);
				bottomMarginField.setEnabled(false);
				return;
			}
			((HashAttributeSet) dialog.printRequestAttributes).remove(new FormPrint());
			rightMarginField.setEnabled(true);
			bottomMarginField.setEnabled(true);
		}

		// Reads the four fields, which show margins as the page is oriented, and rotates them back
		// to page order before computing. Each field value is expected to be a Float. LANDSCAPE
		// example with fields left a, right b, top c, bottom d: the stored values become left c,
		// top b, right d, bottom a, which ShowMargins turns back into a, b, c, d.
		[LineNumberTable(new byte[]
		                 	{
		                 		160, 106, 118, 118, 118, 150, 136, 105,
		                 		99, 98, 99, 99, 98, 101, 105, 99,
		                 		98, 98, 98, 101, 105, 99, 98, 98,
		                 		98, 131, 106, 104
		                 	})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void CommitMarginFields()
		{
			var left = ((java.lang.Float) leftMarginField.getValue()).floatValue();
			var right = ((java.lang.Float) rightMarginField.getValue()).floatValue();
			var top = ((java.lang.Float) topMarginField.getValue()).floatValue();
			var bottom = ((java.lang.Float) bottomMarginField.getValue()).floatValue();
			var orientationRequested = GetOrientation();
			// Portrait needs no change; REVERSE_PORTRAIT swaps the opposite sides.
			if (orientationRequested == OrientationRequested.REVERSE_PORTRAIT)
			{
				var swap = left;
				left = right;
				right = swap;
				swap = top;
				top = bottom;
				bottom = swap;
			}
			else if (orientationRequested == OrientationRequested.LANDSCAPE)
			{
				var swap = left;
				left = top;
				top = right;
				right = bottom;
				bottom = swap;
			}
			else if (orientationRequested == OrientationRequested.REVERSE_LANDSCAPE)
			{
				var swap = left;
				left = bottom;
				bottom = right;
				right = top;
				top = swap;
			}
			// The redraw runs after computing, so clamped or derived values, or the previous
			// values after a rejected entry, replace what was typed.
			ComputePrintableArea(left, right, top, bottom);
			ShowMargins(orientationRequested);
		}

		// Takes the orientation from the request attributes, or else from the service default. Any
		// other value, including null, matches none of the orientation branches in the callers, so
		// no rotation is applied.
		[LineNumberTable(new byte[]
		                 	{
		                 		161, 60, 127, 0, 119, 99, 151
		                 	})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private OrientationRequested GetOrientation()
		{
			java.lang.Class orientationClass;
			if (OrientationClass == null)
			{
				var loadedOrientationClass = LoadClass("javax.print.attribute.standard.OrientationRequested");
				orientationClass = loadedOrientationClass;
				OrientationClass = loadedOrientationClass;
			}
			else
			{
				orientationClass = OrientationClass;
			}
			var orientationRequested =
				(OrientationRequested) ((HashAttributeSet) dialog.printRequestAttributes).get(orientationClass);
			if (orientationRequested == null)
			{
				return (OrientationRequested) dialog.printService.getDefaultAttributeValue(orientationClass);
			}
			return orientationRequested;
		}

		// Builds the panel: one number formatter, the form-print checkbox and four margin fields
		// that report Enter and focus loss to this panel. It then lays them out on a grid-bag as
		// rows of two labels, each row followed by a row of the two matching fields.
		[LineNumberTable(new byte[]
		                 	{
		                 		8, 104, 135, 102, 102, 103, 108, 108,
		                 		139, 103, 155, 171, 109, 107, 103, 148,
		                 		107, 103, 178, 103, 103, 103, 103, 103,
		                 		104, 113, 113, 104, 136, 127, 18, 112,
		                 		109, 112, 108, 108, 127, 1, 109, 112,
		                 		108, 108, 127, 1, 109, 112, 108, 108,
		                 		127, 1, 109, 112, 108, 108, 159, 1,
		                 		103, 174, 141, 103, 127, 31, 119, 109,
		                 		138, 103, 159, 31, 119, 109, 138, 103,
		                 		142, 103, 174, 141, 103, 127, 31, 119,
		                 		109, 138, 103, 127, 31, 119, 109, 138,
		                 		103, 142, 103, 110
		                 	})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal PageMarginPanel(PrintDialog printDialog)
		{
			dialog = printDialog;
			GridBagLayout gridBagLayout = new GridBagLayout();
			GridBagConstraints gridBagConstraints = new GridBagConstraints();
			// Fill 2 is HORIZONTAL, so with weightx 1 each component stretches across its cell.
			gridBagConstraints.fill = 2;
			gridBagConstraints.weightx = 1f;
			gridBagConstraints.weighty = 0f;
			gridBagConstraints.insets = PrintDialog.CompactInsets;
			setLayout(gridBagLayout);
			setBorder(BorderFactory.createTitledBorder(dialog.GetResourceString("border.margins")));
			units = PrintDialog.GetLocaleDefaultUnit();
			java.text.DecimalFormat decimalFormat;
			string unitLabel;
			// Three integer digits for millimetres and two otherwise; both formats show one or two
			// decimals and always show the separator.
			if (units == 1000)
			{
				decimalFormat = new java.text.DecimalFormat("###.##");
				decimalFormat.setMaximumIntegerDigits(3);
				unitLabel = dialog.GetResourceString("label.millimetres");
			}
			else
			{
				decimalFormat = new java.text.DecimalFormat("##.##");
				decimalFormat.setMaximumIntegerDigits(2);
				unitLabel = dialog.GetResourceString("label.inches");
			}
			decimalFormat.setMinimumFractionDigits(1);
			decimalFormat.setMaximumFractionDigits(2);
			decimalFormat.setMinimumIntegerDigits(1);
			decimalFormat.setParseIntegerOnly(false);
			decimalFormat.setDecimalSeparatorAlwaysShown(true);
			// One formatter serves all four fields. It bounds values to 0 through 999 but lets
			// invalid text stand while typing, and commits each valid edit.
			var numberFormatter = new NumberFormatter(decimalFormat);
			numberFormatter.setMinimum(new java.lang.Float(0f));
			numberFormatter.setMaximum(new java.lang.Float(999f));
			numberFormatter.setAllowsInvalid(true);
			numberFormatter.setCommitsOnValidEdit(true);
			formPrintCheckBox = PrintDialog.CreateCheckBox("checkbox.formprint", dialog.GetResourceString("checkbox.formprint"),
				dialog.GetMnemonicChar("checkbox.formprint.mnemonic"), this);
			formPrintCheckBox.setName("Vcb_formprint");
			leftMarginField = new JFormattedTextField(numberFormatter);
			leftMarginField.setName("Vtf_leftMarginField");
			leftMarginField.addFocusListener(this);
			leftMarginField.addActionListener(this);
			leftMarginField.getAccessibleContext().setAccessibleName(dialog.GetResourceString("label.leftmargin"));
			rightMarginField = new JFormattedTextField(numberFormatter);
			rightMarginField.setName("Vtf_rightMarginField");
			rightMarginField.addFocusListener(this);
			rightMarginField.addActionListener(this);
			rightMarginField.getAccessibleContext().setAccessibleName(dialog.GetResourceString("label.rightmargin"));
			topMarginField = new JFormattedTextField(numberFormatter);
			topMarginField.setName("Vtf_topMarginField");
			topMarginField.addFocusListener(this);
			topMarginField.addActionListener(this);
			topMarginField.getAccessibleContext().setAccessibleName(dialog.GetResourceString("label.topmargin"));
			bottomMarginField = new JFormattedTextField(numberFormatter);
			bottomMarginField.setName("Vtf_bottomMarginField");
			bottomMarginField.addFocusListener(this);
			bottomMarginField.addActionListener(this);
			bottomMarginField.getAccessibleContext().setAccessibleName(dialog.GetResourceString("label.bottommargin"));
			// Gridwidth 0 (REMAINDER) ends a row, and -1 (RELATIVE) places a component next to
			// last, so each label pair or field pair fills one row; the empty JPanels act as
			// spacer rows.
			gridBagConstraints.gridwidth = 0;
			PrintDialog.AddToLayout(formPrintCheckBox, this, gridBagLayout, gridBagConstraints);
			PrintDialog.AddToLayout(new JPanel(), this, gridBagLayout, gridBagConstraints);
			gridBagConstraints.gridwidth = -1;
			// Alignment 10 is LEADING; setLabelFor ties each label's mnemonic to its field.
			JLabel jLabel = new JLabel(dialog.GetResourceString("label.leftmargin") + " " + unitLabel, 10);
			jLabel.setDisplayedMnemonic(dialog.GetMnemonicChar("label.leftmargin.mnemonic"));
			jLabel.setLabelFor(leftMarginField);
			PrintDialog.AddToLayout(jLabel, this, gridBagLayout, gridBagConstraints);
			gridBagConstraints.gridwidth = 0;
			JLabel jLabel2 = new JLabel(dialog.GetResourceString("label.rightmargin") + " " + unitLabel, 10);
			jLabel2.setDisplayedMnemonic(dialog.GetMnemonicChar("label.rightmargin.mnemonic"));
			jLabel2.setLabelFor(rightMarginField);
			PrintDialog.AddToLayout(jLabel2, this, gridBagLayout, gridBagConstraints);
			gridBagConstraints.gridwidth = -1;
			PrintDialog.AddToLayout(leftMarginField, this, gridBagLayout, gridBagConstraints);
			gridBagConstraints.gridwidth = 0;
			PrintDialog.AddToLayout(rightMarginField, this, gridBagLayout, gridBagConstraints);
			PrintDialog.AddToLayout(new JPanel(), this, gridBagLayout, gridBagConstraints);
			gridBagConstraints.gridwidth = -1;
			JLabel jLabel3 = new JLabel(dialog.GetResourceString("label.topmargin") + " " + unitLabel, 10);
			jLabel3.setDisplayedMnemonic(dialog.GetMnemonicChar("label.topmargin.mnemonic"));
			jLabel3.setLabelFor(topMarginField);
			PrintDialog.AddToLayout(jLabel3, this, gridBagLayout, gridBagConstraints);
			gridBagConstraints.gridwidth = 0;
			JLabel jLabel4 = new JLabel(dialog.GetResourceString("label.bottommargin") + " " + unitLabel, 10);
			jLabel4.setDisplayedMnemonic(dialog.GetMnemonicChar("label.bottommargin.mnemonic"));
			jLabel4.setLabelFor(bottomMarginField);
			PrintDialog.AddToLayout(jLabel4, this, gridBagLayout, gridBagConstraints);
			gridBagConstraints.gridwidth = -1;
			PrintDialog.AddToLayout(topMarginField, this, gridBagLayout, gridBagConstraints);
			gridBagConstraints.gridwidth = 0;
			PrintDialog.AddToLayout(bottomMarginField, this, gridBagLayout, gridBagConstraints);
		}

		// An event from the checkbox toggles form printing; an event from any other source commits
		// all four margins.
		[LineNumberTable(new byte[]
		                 	{
		                 		121, 103, 105, 136, 134
		                 	})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void actionPerformed(java.awt.@event.ActionEvent e)
		{
			var source = e.getSource();
			if (source == formPrintCheckBox)
			{
				ApplyFormPrintToggle();
				return;
			}
			CommitMarginFields();
		}

		// Leaving a margin field commits all four margins, so values typed without pressing Enter
		// still apply.
		[LineNumberTable(new byte[]
		                 	{
		                 		160, 71, 102
		                 	})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void focusLost(java.awt.@event.FocusEvent e)
		{
			CommitMarginFields();
		}

		public void focusGained(java.awt.@event.FocusEvent e)
		{
		}

		// Resyncs the panel with the dialog's attributes. The checkbox is set first because
		// ApplyFormPrintToggle reads it. Passing -1 for every margin then makes
		// ComputePrintableArea reuse the stored margins or derive them from the current area, and
		// the fields are redrawn for the current orientation.
		[LineNumberTable(new byte[]
		                 	{
		                 		161, 18, 127, 32, 102, 154, 108
		                 	})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void UpdateInfo()
		{
			var jCheckBox = formPrintCheckBox;
			HashPrintRequestAttributeSet hashPrintRequestAttributeSet = dialog.printRequestAttributes;
			java.lang.Class formPrintClass;
			if (FormPrintClass == null)
			{
				var loadedFormPrintClass = LoadClass("com.solrivik.viewer.print.FormPrint");
				formPrintClass = loadedFormPrintClass;
				FormPrintClass = loadedFormPrintClass;
			}
			else
			{
				formPrintClass = FormPrintClass;
			}
			jCheckBox.setSelected(((HashAttributeSet) hashPrintRequestAttributeSet).get(formPrintClass) != null);
			ApplyFormPrintToggle();
			ComputePrintableArea(-1f, -1f, -1f, -1f);
			ShowMargins(GetOrientation());
		}

		// Lazily creates the CallerIdImpl that LoadClass passes to Class.forName, then returns the
		// cached one.
		[SpecialName]
		private static CallerID GetCallerId()
		{
			if (callerId == null)
			{
				callerId = new CallerIdImpl();
			}
			return callerId;
		}

		// Serialization constructor; only the JPanel base restores state.
		[HideFromJava]
		protected PageMarginPanel(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		// Caller id type for this class, used only through GetCallerId.
		private sealed class CallerIdImpl : CallerID
		{
			internal CallerIdImpl()
			{
			}
		}

		// Cache for GetCallerId; null until its first call.
		[SpecialName]
		private static ikvm.@internal.CallerID callerId;
	}
}
