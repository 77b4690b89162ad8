using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using ikvm.@internal;
using IKVM.Runtime;
using java.awt;
using java.awt.@event;
using java.awt.print;
using java.util;
using javax.print;
using javax.print.attribute;
using javax.print.attribute.standard;
using javax.swing;
using javax.swing.@event;

namespace com.solrivik.viewer.print
{
	/// <summary>
	/// Modal print dialog: the printer, the pages to print (all, or a list such as "1-3,5"), and
	/// the page setup panels for media, margins, pages per sheet and colour. Every choice is
	/// written into the request attribute set the caller passed in. "OK" puts the chosen printer
	/// on the PrinterJob and closes with status 1; "Cancel", Escape or closing the window leave
	/// GetPrintService null.
	/// </summary>
	[Serializable]
	public class PrintDialog : JDialog, EventListener, ActionListener, DocumentListener
	{
		private sealed class PrintDialogCallerId : CallerID
		{
			internal PrintDialogCallerId()
			{
			}
		}

		private const int StatusWaiting = 0;

		private const int StatusApprove = 1;

		/// <summary>Small gaps between the controls of the panels.</summary>
		internal static Insets CompactInsets = new Insets(2, 4, 2, 4);

		/// <summary>Class cache of PrinterCheckThread's media query.</summary>
		internal static java.lang.Class UnusedClassCache;

		internal static java.lang.Class PageRangesClass;

		private static ResourceBundle currentResources;

		private static bool initialized;

		private static CallerID callerId;

		internal HashPrintRequestAttributeSet printRequestAttributes;

		internal PrintService printService;

		internal DocFlavor docFlavor;

		internal ResourceBundle resources;

		private PrinterJob printerJob;

		private PrintService[] services;

		private int formatHandling;

		private int status;

		private JComboBox printerComboBox;

		private JRadioButton allPagesButton;

		private JRadioButton pageRangeButton;

		private JTextField pageRangeField;

		private JButton okButton;

		private JButton cancelButton;

		private MediaPanel mediaPanel;

		private PageMarginPanel marginPanel;

		private NumberUpPanel numberUpPanel;

		private ChromaticityPanel chromaticityPanel;

		private PrintDialog(Frame owner, PrinterJob job, HashPrintRequestAttributeSet attributes, int formatHandling) : base(owner, true)
		{
			this.Initialize(job, attributes, formatHandling);
		}

		private PrintDialog(Dialog owner, PrinterJob job, HashPrintRequestAttributeSet attributes, int formatHandling) : base(owner, true)
		{
			this.Initialize(job, attributes, formatHandling);
		}

		/// <summary>
		/// Runs once per process: the texts and icons are loaded bit by bit on the event thread,
		/// and a throw-away dialog is built on a thread of its own, so the first real dialog opens
		/// quickly.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public static void EnsureInitialized()
		{
			if (initialized)
			{
				return;
			}
			initialized = true;
			SwingUtilities.invokeLater(new IconLoader());
			PrinterCheckThread.InitializeStatics();
			new PrinterCheckThread("PrinterCheckThread").start();
		}

		/// <summary>
		/// Builds the dialog for the window that holds the component, without showing it.
		/// </summary>
		public static PrintDialog Create(Component parent, PrinterJob job, HashPrintRequestAttributeSet attributes, int formatHandling)
		{
			Window window = (parent != null) ? ViewerWidgets.FindParentWindow(parent) : null;
			if (window is Dialog)
			{
				return new PrintDialog((Dialog)window, job, attributes, formatHandling);
			}
			return new PrintDialog((Frame)window, job, attributes, formatHandling);
		}

		/// <summary>
		/// Builds the dialog and shows it; returns once it is closed.
		/// </summary>
		public static PrintDialog CreateAndShow(Component parent, PrinterJob job, HashPrintRequestAttributeSet attributes, int formatHandling)
		{
			PrintDialog dialog = Create(parent, job, attributes, formatHandling);
			dialog.setVisible(true);
			return dialog;
		}

		private void Initialize(PrinterJob job, HashPrintRequestAttributeSet attributes, int formatHandling)
		{
			this.printerJob = job;
			this.printRequestAttributes = attributes;
			this.formatHandling = formatHandling;
			this.docFlavor = DocFlavor.SERVICE_FORMATTED.PAGEABLE;
			this.status = StatusWaiting;
			if (GetCurrentResources() == null)
			{
				SetCurrentResources(LoadResources());
			}
			this.resources = GetCurrentResources();
			setTitle(GetResourceString("dialog.printtitle"));
			this.services = PrinterJob.lookupPrintServices();
			if (this.services == null)
			{
				this.services = new PrintService[0];
			}
			this.printService = job.getPrintService();
			if (this.printService == null && this.services.Length > 0)
			{
				this.printService = this.services[0];
			}
			this.BuildLayout();
			this.UpdatePanels();
			getRootPane().setDefaultButton(this.okButton);
			// 27 is Escape; map 2 is WHEN_IN_FOCUSED_WINDOW, so it works from every control.
			((JComponent)getRootPane()).getInputMap(2).put(KeyStroke.getKeyStroke(27, 0), "cancel");
			((JComponent)getRootPane()).getActionMap().put("cancel", new DisposeAction(this));
			pack();
			setLocationRelativeTo(getOwner());
		}

		private static ResourceBundle LoadResources()
		{
			try
			{
				return ResourceBundle.getBundle("com.solrivik.viewer.print.LanguageResources", GetCallerId());
			}
			catch (MissingResourceException)
			{
				return null;
			}
		}

		private void BuildLayout()
		{
			JPanel generalPanel = new JPanel();
			GridBagLayout generalLayout = new GridBagLayout();
			GridBagConstraints c = new GridBagConstraints();
			generalPanel.setLayout(generalLayout);
			c.fill = GridBagConstraints.BOTH;
			c.insets = CompactInsets;
			c.weightx = 0.0;
			this.printerComboBox = new JComboBox();
			this.printerComboBox.setName("Vcobo_printer");
			for (int i = 0; i < this.services.Length; i++)
			{
				this.printerComboBox.addItem(this.services[i].getName());
			}
			int selected = IndexOfService(this.printService);
			if (selected >= 0)
			{
				this.printerComboBox.setSelectedIndex(selected);
			}
			this.printerComboBox.addActionListener(this);
			JLabel printerLabel = new JLabel(GetResourceString("label.printer"), 11);
			printerLabel.setDisplayedMnemonic(GetMnemonicChar("label.printer.mnemonic"));
			printerLabel.setLabelFor(this.printerComboBox);
			AddToLayout(printerLabel, generalPanel, generalLayout, c);
			c.weightx = 1.0;
			c.gridwidth = GridBagConstraints.REMAINDER;
			AddToLayout(this.printerComboBox, generalPanel, generalLayout, c);

			JPanel rangePanel = new JPanel();
			GridBagLayout rangeLayout = new GridBagLayout();
			GridBagConstraints rc = new GridBagConstraints();
			rangePanel.setLayout(rangeLayout);
			rangePanel.setBorder(BorderFactory.createTitledBorder(GetResourceString("border.printrange")));
			rc.fill = GridBagConstraints.BOTH;
			rc.insets = CompactInsets;
			ButtonGroup group = new ButtonGroup();
			this.allPagesButton = CreateRadioButton("Vrb_allPages", GetResourceString("radiobutton.rangeall"), GetMnemonicChar("radiobutton.rangeall.mnemonic"), this);
			group.add(this.allPagesButton);
			rc.gridwidth = GridBagConstraints.REMAINDER;
			AddToLayout(this.allPagesButton, rangePanel, rangeLayout, rc);
			this.pageRangeButton = CreateRadioButton("Vrb_pageRange", GetResourceString("radiobutton.rangepages"), GetMnemonicChar("radiobutton.rangepages.mnemonic"), this);
			group.add(this.pageRangeButton);
			rc.gridwidth = 1;
			AddToLayout(this.pageRangeButton, rangePanel, rangeLayout, rc);
			this.pageRangeField = new JTextField(12);
			this.pageRangeField.setName("Vtf_pageRange");
			rc.weightx = 1.0;
			rc.gridwidth = GridBagConstraints.REMAINDER;
			AddToLayout(this.pageRangeField, rangePanel, rangeLayout, rc);
			PageRanges ranges = (PageRanges)this.printRequestAttributes.get(GetPageRangesClass());
			if (ranges != null)
			{
				this.pageRangeField.setText(FormatPageRanges(ranges.getMembers()));
				this.pageRangeButton.setSelected(true);
			}
			else
			{
				this.allPagesButton.setSelected(true);
			}
			// Added after the field is filled: from now on typing a range selects "Pages".
			this.pageRangeField.getDocument().addDocumentListener(this);
			AddToLayout(rangePanel, generalPanel, generalLayout, c);

			JPanel setupPanel = new JPanel(new GridLayout(2, 2));
			this.mediaPanel = new MediaPanel(this);
			this.marginPanel = new PageMarginPanel(this);
			this.numberUpPanel = new NumberUpPanel(this);
			ChromaticityPanel.InitializeStatics();
			this.chromaticityPanel = new ChromaticityPanel(this);
			this.mediaPanel.SetInfoListener(this.marginPanel);
			setupPanel.add(this.mediaPanel);
			setupPanel.add(this.marginPanel);
			setupPanel.add(this.numberUpPanel);
			setupPanel.add(this.chromaticityPanel);

			JPanel buttonPanel = new JPanel(new FlowLayout(FlowLayout.RIGHT));
			this.okButton = new JButton(com.solrivik.viewer.i18n.Localizer.GetString("ok"));
			this.okButton.setName("Vbtn_ok");
			this.okButton.addActionListener(this);
			this.cancelButton = new JButton(com.solrivik.viewer.i18n.Localizer.GetString("cancel"));
			this.cancelButton.setName("Vbtn_cancel");
			this.cancelButton.addActionListener(this);
			buttonPanel.add(this.okButton);
			buttonPanel.add(this.cancelButton);

			Container content = getContentPane();
			content.setLayout(new BorderLayout());
			content.add(generalPanel, "North");
			content.add(setupPanel, "Center");
			content.add(buttonPanel, "South");
		}

		private int IndexOfService(PrintService service)
		{
			for (int i = 0; i < this.services.Length; i++)
			{
				if (this.services[i] == service || (service != null && object.Equals(this.services[i], service)))
				{
					return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// Brings every panel in line with the chosen printer and the request attributes. Without
		/// a printer there is nothing to ask, so the panels and "OK" are disabled.
		/// </summary>
		internal void UpdatePanels()
		{
			bool hasService = this.printService != null;
			((JComponent)this.mediaPanel).setEnabled(hasService);
			((JComponent)this.marginPanel).setEnabled(hasService);
			((JComponent)this.numberUpPanel).setEnabled(hasService);
			((JComponent)this.chromaticityPanel).setEnabled(hasService);
			this.okButton.setEnabled(hasService);
			if (!hasService)
			{
				return;
			}
			this.mediaPanel.UpdateInfo();
			this.marginPanel.UpdateInfo();
			this.numberUpPanel.UpdateInfo();
			this.chromaticityPanel.UpdateInfo();
		}

		/// <summary>
		/// Closes the dialog with the given status: 1 accepts, 2 cancels.
		/// </summary>
		internal void Dispose(int status)
		{
			this.status = status;
			setVisible(false);
			dispose();
		}

		/// <summary>
		/// The chosen printer once the dialog was accepted, otherwise null.
		/// </summary>
		public virtual PrintService GetPrintService()
		{
			return (this.status == StatusApprove) ? this.printService : null;
		}

		internal int GetPrinterDefaultFormatHandling()
		{
			return this.formatHandling;
		}

		public virtual void actionPerformed(ActionEvent e)
		{
			object source = e.getSource();
			if (source == this.okButton)
			{
				this.Approve();
			}
			else if (source == this.cancelButton)
			{
				this.Dispose(2);
			}
			else if (source == this.printerComboBox)
			{
				int index = this.printerComboBox.getSelectedIndex();
				if (index >= 0 && index < this.services.Length && this.services[index] != this.printService)
				{
					this.printService = this.services[index];
					SwingUtilities.invokeLater(new PrintRunner(this));
				}
			}
		}

		/// <summary>
		/// Writes the page range and the colour choice, hands the printer to the job and closes.
		/// An unreadable range keeps the dialog open.
		/// </summary>
		private void Approve()
		{
			if (this.pageRangeButton.isSelected())
			{
				int[][] members = ParsePageRanges(this.pageRangeField.getText());
				if (members == null)
				{
					JOptionPane.showMessageDialog(this, GetResourceString("dialog.invalidpagerange"), getTitle(), 0);
					((JComponent)this.pageRangeField).requestFocusInWindow();
					return;
				}
				this.printRequestAttributes.add((members.Length == 1) ? new PageRanges(members[0][0], members[0][1]) : new PageRanges(members));
			}
			else
			{
				this.printRequestAttributes.remove(GetPageRangesClass());
			}
			this.chromaticityPanel.SetDefaultChromaticity();
			try
			{
				this.printerJob.setPrintService(this.printService);
			}
			catch (PrinterException ex)
			{
				ViewerUtils.PrintStackTrace(ex);
				JOptionPane.showMessageDialog(this, ex.getMessage(), getTitle(), 0);
				return;
			}
			this.Dispose(StatusApprove);
		}

		/// <summary>
		/// Reads a list such as "1-3, 5, 8-9" into ascending, non-overlapping [first, last] pairs.
		/// Returns null for empty text, a page below 1, a reversed range or anything else.
		/// </summary>
		internal static int[][] ParsePageRanges(string text)
		{
			if (text == null)
			{
				return null;
			}
			string[] parts = text.Split(',');
			System.Collections.Generic.List<int[]> ranges = new System.Collections.Generic.List<int[]>();
			foreach (string part in parts)
			{
				string item = part.Trim();
				if (item.Length == 0)
				{
					continue;
				}
				int dash = item.IndexOf('-');
				int first;
				int last;
				if (dash < 0)
				{
					if (!int.TryParse(item, out first))
					{
						return null;
					}
					last = first;
				}
				else if (!int.TryParse(item.Substring(0, dash).Trim(), out first) || !int.TryParse(item.Substring(dash + 1).Trim(), out last))
				{
					return null;
				}
				if (first < 1 || last < first)
				{
					return null;
				}
				ranges.Add(new int[] { first, last });
			}
			if (ranges.Count == 0)
			{
				return null;
			}
			ranges.Sort((a, b) => a[0].CompareTo(b[0]));
			System.Collections.Generic.List<int[]> merged = new System.Collections.Generic.List<int[]>();
			foreach (int[] range in ranges)
			{
				if (merged.Count > 0 && range[0] <= merged[merged.Count - 1][1] + 1)
				{
					merged[merged.Count - 1][1] = Math.Max(merged[merged.Count - 1][1], range[1]);
				}
				else
				{
					merged.Add(range);
				}
			}
			return merged.ToArray();
		}

		/// <summary>
		/// Writes ranges as the page field shows them, e.g. "1-3,5".
		/// </summary>
		internal static string FormatPageRanges(int[][] members)
		{
			System.Text.StringBuilder text = new System.Text.StringBuilder();
			for (int i = 0; i < members.Length; i++)
			{
				if (i > 0)
				{
					text.Append(',');
				}
				text.Append(members[i][0]);
				if (members[i][1] != members[i][0])
				{
					text.Append('-').Append(members[i][1]);
				}
			}
			return text.ToString();
		}

		public virtual void insertUpdate(DocumentEvent e)
		{
			this.pageRangeButton.setSelected(true);
		}

		public virtual void removeUpdate(DocumentEvent e)
		{
			this.pageRangeButton.setSelected(true);
		}

		public virtual void changedUpdate(DocumentEvent e)
		{
		}

		/// <summary>
		/// The text for the key in the print texts, or the key itself when there is none.
		/// </summary>
		internal string GetResourceString(string key)
		{
			if (this.resources != null)
			{
				try
				{
					return this.resources.getString(key);
				}
				catch (MissingResourceException)
				{
				}
			}
			return key;
		}

		/// <summary>
		/// The first letter of the mnemonic entry for the key, or 0 when there is none.
		/// </summary>
		internal char GetMnemonicChar(string key)
		{
			if (this.resources != null)
			{
				try
				{
					string text = this.resources.getString(key);
					if (text != null && text.Length > 0)
					{
						return text[0];
					}
				}
				catch (MissingResourceException)
				{
				}
			}
			return '\0';
		}

		internal static JCheckBox CreateCheckBox(string name, string text, char mnemonic, ActionListener listener)
		{
			JCheckBox checkBox = new JCheckBox(text);
			checkBox.setName(name);
			checkBox.setMnemonic(mnemonic);
			checkBox.addActionListener(listener);
			return checkBox;
		}

		internal static JRadioButton CreateRadioButton(string name, string text, char mnemonic, ActionListener listener)
		{
			JRadioButton radioButton = new JRadioButton(text);
			radioButton.setName(name);
			radioButton.setMnemonic(mnemonic);
			radioButton.addActionListener(listener);
			return radioButton;
		}

		/// <summary>
		/// Adds the component to the panel under the current constraints; the layout copies them,
		/// so the caller may change them for the next component.
		/// </summary>
		internal static void AddToLayout(Component component, Container panel, GridBagLayout layout, GridBagConstraints constraints)
		{
			layout.setConstraints(component, constraints);
			panel.add(component);
		}

		internal static ResourceBundle GetCurrentResources()
		{
			return currentResources;
		}

		internal static void SetCurrentResources(ResourceBundle bundle)
		{
			currentResources = bundle;
		}

		internal static ImageIcon GetImageIcon(string name)
		{
			return ViewerUtils.GetImageIcon(name);
		}

		/// <summary>
		/// Inches (Size2DSyntax.INCH) where Letter paper is the rule, the United States and Canada;
		/// millimetres (Size2DSyntax.MM) everywhere else.
		/// </summary>
		internal static int GetLocaleDefaultUnit()
		{
			string country = java.util.Locale.getDefault().getCountry();
			if ("US".Equals(country) || "CA".Equals(country))
			{
				return Size2DSyntax.INCH;
			}
			return Size2DSyntax.MM;
		}

		/// <summary>
		/// ClassNotFoundException is rethrown as NoClassDefFoundError with the same message.
		/// </summary>
		internal static java.lang.Class LoadClass(string name)
		{
			try
			{
				return java.lang.Class.forName(name, GetCallerId());
			}
			catch (java.lang.ClassNotFoundException ex)
			{
				throw new java.lang.NoClassDefFoundError(ex.getMessage());
			}
		}

		private static java.lang.Class GetPageRangesClass()
		{
			if (PageRangesClass == null)
			{
				PageRangesClass = LoadClass("javax.print.attribute.standard.PageRanges");
			}
			return PageRangesClass;
		}

		private static CallerID GetCallerId()
		{
			if (callerId == null)
			{
				callerId = new PrintDialogCallerId();
			}
			return callerId;
		}

		protected PrintDialog(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
