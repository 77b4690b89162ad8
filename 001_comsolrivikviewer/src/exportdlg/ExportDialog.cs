/*
 * Shows a modal export dialog where the user picks an output format from a list, sets options on a
 * card that follows the list selection, and names a target file. InitComponents builds the list
 * and eight option cards. Each nested panel creates its controls, stores them in the dialog's
 * private fields through the static Set accessors, and presets them from the shared settings
 * Properties. ApplyAndClose validates the path and the values, then copies the chosen options into
 * exportProperties for the caller. It also writes the same choices, mostly as indexes or radio
 * names, back into settings, and the panels read these to preselect controls the next time the
 * dialog opens. Callers read the outcome after the modal dialog closes, through GetStatus and
 * GetExportSettings.
 */
using com.solrivik.viewer;
using com.solrivik.viewer.i18n;
using com.solrivik.viewer.widgets;
using java.awt;
using java.awt.@event;
using java.io;
using java.lang;
using java.net;
using java.nio.charset;
using java.util;
using javax.swing;
using javax.swing.border;
using javax.swing.@event;

namespace com.solrivik.viewer.exportdlg
{
    /// <summary>
    /// The dialog is its own listener for window events, for keys in the save-as field, for list
    /// selection, and for every button and radio the panels register it on. All user actions
    /// therefore reach valueChanged, actionPerformed, keyPressed or windowClosing.
    /// </summary>
    public class ExportDialog : JDialog, EventListener, ActionListener, KeyListener, WindowListener, ListSelectionListener
    {
        /// <summary>
        /// Equal to the status values that ApplyAndClose stores: 100 after a successful apply and
        /// 200 on cancel. Callers compare GetStatus against them.
        /// </summary>
        public const int ResultOk = 100;
        public const int ResultCancel = 200;
        /// <summary>
        /// These key names match the literal strings that ApplyAndClose puts into exportProperties.
        /// For example, DelimiterKey is "delimiter", ExportFormatKey is "export_fmt" and NavViewKey
        /// is "navview", so callers can look up results without repeating literals.
        /// </summary>
        public const string ExportFormatKey = "export_fmt";
        public const string LayoutKey = "layout";
        public const string DelimiterKey = "delimiter";
        public const string QuoteCharKey = "quotechar";
        public const string NavViewKey = "navview";
        public const string PdfAKey = "pdfa";
        public const string NavigationKey = "navigation";
        public const string NewlineKey = "newline";
        public const string PageBreakKey = "pagebreak";
        public const string EncodingKey = "encoding";
        public const string ColsWidthKey = "colswidth";
        public const string CellTruncateKey = "celltruncate";
        public const string CellDistributionKey = "celldistribution";
        public const string FirstGroupAsSheetsKey = "firstgroupassheets";
        public const string GroupLevelKey = "grouplevel";
        public const string ColumnNamesKey = "columnnames";
        public const string ImageSizeKey = "imagesize";
        public const string BackgroundKey = "background";
        public const string ZoomKey = "zoom";
        public const string WidthKey = "width";
        public const string HeightKey = "height";

        /// <summary>
        /// Holds the ViewerUtils Class, loaded by name the first time the help button is pressed
        /// and reused afterwards. Help URLs are resolved relative to where this class was loaded
        /// from.
        /// </summary>
        internal static Class viewerUtilsClass;

        /// <summary>
        /// A single chooser shared by every dialog instance. GetFileChooser creates it lazily and
        /// gives it a title, and later browses reuse the same object.
        /// </summary>
        private static JFileChooser fileChooser;
        /// <summary>
        /// Parallel lists filled once by the static constructor. The first 13 extensions line up
        /// index by index with the 13 display names. The four extra extensions have no name and
        /// only let AdjustExtension recognise those suffixes as known formats.
        /// </summary>
        private static ArrayList formatExtensions;
        private static ArrayList formatNames;
        /// <summary>
        /// The formats offered by the current dialog, filtered by InitFormats. A position in
        /// formatList indexes both arrays. They are static, so constructing another dialog replaces
        /// them for all instances.
        /// </summary>
        private static object[] availableExtensions;
        private static object[] availableNames;
        private static EmptyBorder listBorder;
        private static EmptyBorder panelBorder;
        /// <summary>
        /// The PostScript level radios are static rather than per dialog. Each
        /// PostScriptOptionsPanel replaces them, and ApplyAndClose reads whichever set was created
        /// last.
        /// </summary>
        private static JRadioButton psLevel1Radio;
        private static JRadioButton psLevel2Radio;
        private static JRadioButton psLevel3Radio;

        private JButton okButton;
        /// <summary>
        /// The result for the caller: the target file plus the format's options, keyed by the names
        /// in the public constants. Each instance gets a fresh object in its constructor.
        /// </summary>
        private Properties exportProperties;
        private Component parentComponent;
        private JButton cancelButton;
        private string defaultPath;
        /// <summary>
        /// Preferences passed in by the caller and kept as the same object. ApplyAndClose writes
        /// the user's choices into it, and every option panel reads it back through GetSettings to
        /// preselect its controls.
        /// </summary>
        private Properties settings;
        /// <summary>
        /// Supplies the allowed formats through Items and the title or Comment used for the default
        /// file name. It may be null, in which case every format is offered and the name falls back
        /// to "Report1".
        /// </summary>
        private ViewerOptions options;
        /// <summary>
        /// Used only by the help button, either to open the computed help page or to show the
        /// IOException raised while building its URL.
        /// </summary>
        private ViewerContext viewerContext;
        private JButton helpButton;
        private JLabel saveAsLabel;
        private JTextField saveAsField;
        private JButton browseButton;
        private JCheckBox exportInApplicationCheckBox;
        private JPanel optionsPanel;
        private CardLayout optionsLayout;
        private JList formatList;
        private JRadioButton otherDelimiterRadio;
        private JRadioButton tabRadio;
        private JRadioButton commaRadio;
        private JRadioButton semicolonRadio;
        private JRadioButton fixedWidthRadio;
        private JRadioButton pageBreakLineRadio;
        private JRadioButton pageBreakFormFeedRadio;
        private JRadioButton pageBreakOtherRadio;
        private JRadioButton zoomRadio;
        private JRadioButton imageWidthRadio;
        private JRadioButton imageHeightRadio;
        private JComboBox pdfNavigationCombo;
        private JCheckBox pdfaCheckBox;
        private JTextField delimiterOtherField;
        private JTextField textDelimiterField;
        private JCheckBox csvDataOnlyCheckBox;
        private JCheckBox columnNamesCheckBox;
        private JTextField csvCodepageField;
        private JTextField colsWidthField;
        private JCheckBox multiplePagesCheckBox;
        private JCheckBox concatHeaderFooterCheckBox;
        private JComboBox navigationCombo;
        private JComboBox cellTruncateCombo;
        private JComboBox cellDistributionCombo;
        private JCheckBox firstGroupAsSheetsCheckBox;
        private JComboBox groupLevelCombo;
        private JTextField pageBreakOtherField;
        private JComboBox encodingCombo;
        private JComboBox newlineCombo;
        private JComboBox zoomCombo;
        private JTextField imageWidthField;
        private JTextField imageHeightField;
        private JTextField backgroundField;
        /// <summary>
        /// Set to 100 or 200 by ApplyAndClose just before dispose. It stays 0 while the dialog is
        /// open or if neither path has run.
        /// </summary>
        private int status;

        /// <summary>
        /// Both constructors record their arguments before calling InitComponents, because building
        /// the list and the panels reads settings, options and defaultPath. The two constructors
        /// differ only in whether the modal owner is a Dialog or a Frame, which also becomes the
        /// parent for message boxes.
        /// </summary>
        public ExportDialog(Dialog dialog, ViewerContext vc, ViewerOptions aa, string str, Properties p)
            : base(dialog, Localizer.GetString("export.title"), true)
        {
            exportProperties = new Properties();
            optionsLayout = new CardLayout();
            parentComponent = dialog;
            viewerContext = vc;
            options = aa;
            defaultPath = str;
            settings = p;
            InitComponents();
        }

        public ExportDialog(Frame f, ViewerContext vc, ViewerOptions aa, string str, Properties p)
            : base(f, Localizer.GetString("export.title"), true)
        {
            exportProperties = new Properties();
            optionsLayout = new CardLayout();
            parentComponent = f;
            viewerContext = vc;
            options = aa;
            defaultPath = str;
            settings = p;
            InitComponents();
        }

        /// <summary>
        /// Read after the modal dialog returns. ResultOk means exportProperties holds a complete
        /// set of entries for the chosen format.
        /// </summary>
        public virtual int GetStatus()
        {
            return status;
        }

        /// <summary>
        /// Only ApplyAndClose writes entries here. A rejected image value returns after the file
        /// and some options are already stored, so callers should check GetStatus before using
        /// these settings.
        /// </summary>
        public virtual Properties GetExportSettings()
        {
            return exportProperties;
        }

        /// <summary>
        /// A static bridge to the private ApplyAndClose for code that holds only a dialog
        /// reference. Passing true closes the dialog as cancelled and skips every check.
        /// </summary>
        internal static void RequestSaveAndClose(ExportDialog dialog, bool cancel)
        {
            dialog.ApplyAndClose(cancel);
        }

        /// <summary>
        /// Validates the target path, then branches on the selected extension to copy that format's
        /// controls into exportProperties and settings. Each failed check shows an error box,
        /// focuses the offending control and returns with the dialog still open, so the user can
        /// correct the value. Only the final statements set status 100 and dispose, so reaching
        /// them means every check for the chosen format passed.
        /// </summary>
        private void ApplyAndClose(bool cancel)
        {
            // selectedIndex is a position in the filtered availableExtensions array, not in
            // formatExtensions. For example, with only pdf and csv offered, index 1 is csv.
            int selectedIndex = formatList.getSelectedIndex();
            string format = (string)availableExtensions[selectedIndex];
            string path = saveAsField.getText().Trim();
            // Cancel skips all validation and writes nothing to either map during this call.
            if (cancel)
            {
                status = 200;
                dispose();
                return;
            }
            // Trim has already run, so a path made only of spaces counts as missing. Message type
            // 0 passed to showMessageDialog is the error style.
            if (path == null || path.Length == 0)
            {
                JOptionPane.showMessageDialog(parentComponent, Localizer.GetString("export.no_export_file"), Localizer.GetString("Error"), 0);
                saveAsField.requestFocus();
                return;
            }
            // Only the last path segment is checked for the nine reserved characters. On Windows,
            // File treats both slashes as separators, so they cannot appear in the name there; on
            // other systems a backslash stays in the name and is rejected. For example,
            // "out/a?b.pdf" gives the name "a?b.pdf", which fails on '?'.
            string fileName = new File(path).getName();
            if (fileName.IndexOf('\\') != -1 || fileName.IndexOf('/') != -1 || fileName.IndexOf(':') != -1 || fileName.IndexOf('*') != -1 || fileName.IndexOf('?') != -1 || fileName.IndexOf('"') != -1 || fileName.IndexOf('<') != -1 || fileName.IndexOf('>') != -1 || fileName.IndexOf('|') != -1)
            {
                JOptionPane.showMessageDialog(parentComponent, Localizer.GetString("export.invalidCharacters"), Localizer.GetString("Error"), 0);
                saveAsField.requestFocus();
                return;
            }
            // Relative names are resolved against the working directory before the overwrite
            // check, so the stored file and the saved folder preference are absolute.
            path = new File(path).getAbsolutePath();
            // ConfirmOverwrite may append the format's extension. It returns null when the user
            // declines an overwrite, which leaves the dialog open for another name.
            string confirmedPath = ConfirmOverwrite(path, format);
            if (confirmedPath != null)
            {
                path = confirmedPath;
            }
            else
            {
                return;
            }
            // Remembers the target's folder under the paths/savePath preference, which
            // InitSavePath reads first on the next opening. For example, "/home/u/out/Report1.pdf"
            // stores "/home/u/out".
            if (path.Length > 0)
            {
                ViewerUtils.SetStringPref("paths", "savePath", new File(path).getParentFile().getAbsolutePath());
            }
            // The result gets an exportInApplication entry only when the box is checked. settings
            // always record true or false, so the checkbox can restore its state next time.
            if (exportInApplicationCheckBox.isSelected())
            {
                settings.put("exportInApplication", "true");
                exportProperties.put("exportInApplication", "true");
            }
            else
            {
                settings.put("exportInApplication", "false");
            }
            // selected_exp_format stores the list position that InitComponents restores. If a
            // later dialog offers a different set of formats, the same position can select a
            // different format.
            exportProperties.put("file", path);
            settings.put("selected_exp_format", Integer.toString(selectedIndex));
            // PDF: combo index 0 maps to "bookmarks" and index 1 to "pages". Index 2, the third
            // item, adds no navview entry at all. settings keep the raw index for PdfOptionsPanel.
            if (format.Equals("pdf", System.StringComparison.OrdinalIgnoreCase))
            {
                int navigationIndex = pdfNavigationCombo.getSelectedIndex();
                switch (navigationIndex)
                {
                    case 0:
                        exportProperties.put("navview", "bookmarks");
                        break;
                    case 1:
                        exportProperties.put("navview", "pages");
                        break;
                }
                // PDF/A is written as an explicit "true" or "false" into both maps, unlike
                // exportInApplication.
                if (pdfaCheckBox.isSelected())
                {
                    exportProperties.put("pdfa", "true");
                    settings.put("pdfa", "true");
                }
                else
                {
                    exportProperties.put("pdfa", "false");
                    settings.put("pdfa", "false");
                }
                settings.put("navview", Integer.toString(navigationIndex));
                exportProperties.put("export_fmt", format);
            }
            else
            {
                // CSV: the delimiter comes from whichever radio in the group is selected. settings
                // store that radio's component name, such as "Vrb_DelimiterTab", which
                // CsvOptionsPanel compares against to reselect the same radio.
                if (format.Equals("csv", System.StringComparison.OrdinalIgnoreCase))
                {
                    if (commaRadio.isSelected())
                    {
                        exportProperties.put("delimiter", ",");
                        settings.put("delimiter", commaRadio.getName());
                    }
                    else
                    {
                        if (semicolonRadio.isSelected())
                        {
                            exportProperties.put("delimiter", ";");
                            settings.put("delimiter", semicolonRadio.getName());
                        }
                        else
                        {
                            if (tabRadio.isSelected())
                            {
                                exportProperties.put("delimiter", "\t");
                                settings.put("delimiter", tabRadio.getName());
                            }
                            else
                            {
                                // For the "other" option the field text is used exactly as typed,
                                // with no length or emptiness check. The text is also kept under
                                // delimiter_other so the field can be refilled next time.
                                if (otherDelimiterRadio.isSelected())
                                {
                                    try
                                    {
                                        exportProperties.put("delimiter", delimiterOtherField.getText());
                                    }
                                    catch (NullPointerException)
                                    {
                                        exportProperties.put("delimiter", ",");
                                    }
                                    settings.put("delimiter", otherDelimiterRadio.getName());
                                    settings.put("delimiter_other", delimiterOtherField.getText());
                                }
                                else
                                {
                                    // Fixed width stores the raw column-width text in both maps;
                                    // its content is not parsed or checked here.
                                    if (fixedWidthRadio.isSelected())
                                    {
                                        string colsWidth = colsWidthField.getText();
                                        try
                                        {
                                            exportProperties.put("colswidth", colsWidth);
                                        }
                                        catch (NullPointerException)
                                        {
                                            exportProperties.put("colswidth", "");
                                        }
                                        settings.put("delimiter", fixedWidthRadio.getName());
                                        settings.put("colswidth", colsWidth);
                                    }
                                }
                            }
                        }
                    }
                    // No quote character is written for fixed-width output, which matches
                    // actionPerformed disabling the quote field when that radio is chosen.
                    if (!fixedWidthRadio.isSelected())
                    {
                        try
                        {
                            exportProperties.put("quotechar", textDelimiterField.getText());
                        }
                        catch (NullPointerException)
                        {
                            exportProperties.put("quotechar", "\"");
                        }
                        // Reading the value back from exportProperties keeps settings identical to
                        // whatever value actually went into the result.
                        settings.put("quotechar", exportProperties.getProperty("quotechar"));
                    }
                    // The codepage text is passed on without checking that a charset with that
                    // name exists.
                    try
                    {
                        exportProperties.put("encoding", csvCodepageField.getText());
                    }
                    catch (NullPointerException)
                    {
                        // The fallback is the platform default encoding reported by an
                        // OutputStreamWriter on standard output, the same default that
                        // CsvOptionsPanel shows in the field.
                        exportProperties.put("encoding", new OutputStreamWriter(java.lang.System.@out).getEncoding());
                    }
                    settings.put("encoding", exportProperties.getProperty("encoding"));
                    // With data-only checked, the export_fmt value changes from "csv" to "data",
                    // and only in that case is a columnnames entry written. Otherwise export_fmt
                    // keeps the list extension.
                    if (csvDataOnlyCheckBox.isSelected())
                    {
                        exportProperties.put("export_fmt", "data");
                        settings.put("data_only", "true");
                        if (columnNamesCheckBox.isSelected())
                        {
                            exportProperties.put("columnnames", "true");
                            settings.put("data_with_columnNames", "true");
                        }
                        else
                        {
                            exportProperties.put("columnnames", "false");
                            settings.put("data_with_columnNames", "false");
                        }
                    }
                    else
                    {
                        exportProperties.put("export_fmt", format);
                        settings.put("data_only", "false");
                    }
                }
                else
                {
                    // HTML: getSelectedObjects returns null for an unchecked checkbox. With
                    // multiple pages off, the layout becomes "single", or "concat" when
                    // header/footer concatenation is checked. With multiple pages on, no layout
                    // entry is written.
                    if (format.Equals("htm", System.StringComparison.OrdinalIgnoreCase))
                    {
                        object[] multiplePages = multiplePagesCheckBox.getSelectedObjects();
                        if (multiplePages == null)
                        {
                            settings.put("multiplePages", "false");
                            object[] concatHeaderFooter = concatHeaderFooterCheckBox.getSelectedObjects();
                            if (concatHeaderFooter == null)
                            {
                                exportProperties.put("layout", "single");
                                settings.put("concatHF", "false");
                            }
                            else
                            {
                                exportProperties.put("layout", "concat");
                                settings.put("concatHF", "true");
                            }
                        }
                        else
                        {
                            settings.put("multiplePages", "true");
                        }
                        // Navigation indexes 0 to 3 map to both, top, bottom and none, in the same
                        // order as HtmlOptionsPanel's items. The combo is read even while
                        // disabled; HtmlOptionsPanel then holds it at index 3, so single-page
                        // output always gets "none".
                        selectedIndex = navigationCombo.getSelectedIndex();
                        switch (selectedIndex)
                        {
                            case 0:
                                exportProperties.put("navigation", "both");
                                break;
                            case 1:
                                exportProperties.put("navigation", "top");
                                break;
                            case 2:
                                exportProperties.put("navigation", "bottom");
                                break;
                            case 3:
                                exportProperties.put("navigation", "none");
                                break;
                        }
                        settings.put("navigationIndex", Integer.toString(selectedIndex));
                        // The file's base name is appended to the extension to form export_fmt.
                        // ConfirmOverwrite has passed the path through AdjustExtension, which
                        // turns backslashes into '/' whenever the path contains a dot. For
                        // example, "/home/u/Report1.htm" has its last '/' at 7 and its last '.' at
                        // 15, so the base name is "Report1" and export_fmt is "htmReport1".
                        int slash = path.LastIndexOf('/');
                        string baseName;
                        if (slash > 0)
                        {
                            baseName = path.Substring(slash + 1, path.LastIndexOf('.') - (slash + 1));
                        }
                        else
                        {
                            // When there is no '/' after the first character, everything before
                            // the first dot is taken. For example, "Report1.htm" gives "Report1".
                            baseName = path.Substring(0, path.IndexOf('.'));
                        }
                        exportProperties.put("export_fmt", format + baseName);
                    }
                    else
                    {
                        int index;
                        // XLS: truncation index 0 writes "true" and index 1 writes "false". Index
                        // 2, the server-default item, writes no celltruncate entry. settings keep
                        // the index in every case.
                        if (format.Equals("xls", System.StringComparison.OrdinalIgnoreCase))
                        {
                            selectedIndex = cellTruncateCombo.getSelectedIndex();
                            switch (selectedIndex)
                            {
                                case 0:
                                    exportProperties.put("celltruncate", "true");
                                    break;
                                case 1:
                                    exportProperties.put("celltruncate", "false");
                                    break;
                            }
                            settings.put("celltruncate", Integer.toString(selectedIndex));
                            // Distribution indexes 0 to 5 follow the order of XlsOptionsPanel's
                            // items. Index 6, the server-default item, falls through the switch
                            // and writes no entry.
                            selectedIndex = cellDistributionCombo.getSelectedIndex();
                            switch (selectedIndex)
                            {
                                case 0:
                                    exportProperties.put("celldistribution", "staticlayout");
                                    break;
                                case 1:
                                    exportProperties.put("celldistribution", "oneline");
                                    break;
                                case 2:
                                    exportProperties.put("celldistribution", "linebreak");
                                    break;
                                case 3:
                                    exportProperties.put("celldistribution", "multicells");
                                    break;
                                case 4:
                                    exportProperties.put("celldistribution", "mergecells");
                                    break;
                                case 5:
                                    exportProperties.put("celldistribution", "singlecell");
                                    break;
                            }
                            settings.put("celldistribution", Integer.toString(selectedIndex));
                            // firstgroupassheets reaches the result only when the box is checked;
                            // settings store both states.
                            if (firstGroupAsSheetsCheckBox.isSelected())
                            {
                                exportProperties.put("firstgroupassheets", "true");
                                settings.put("firstGroupAsSheets", "true");
                            }
                            else
                            {
                                settings.put("firstGroupAsSheets", "false");
                            }
                            // Group level index 0 writes nothing to either map, so an earlier
                            // groupLevelIndex stays in settings. For indexes 1 to 7 the index
                            // string equals the combo label; for example, index 3 writes "3" to
                            // both maps.
                            index = groupLevelCombo.getSelectedIndex();
                            if (index > 0)
                            {
                                exportProperties.put("grouplevel", new Integer(index).toString());
                                settings.put("groupLevelIndex", exportProperties.get("grouplevel"));
                            }
                            exportProperties.put("export_fmt", format);
                        }
                        else
                        {
                            // PostScript: the level sets export_fmt to "ps", "ps2" or "ps3". When
                            // neither level 1 nor level 2 is selected, level 3 is assumed.
                            // settings keep the level digit for PostScriptOptionsPanel.
                            if (format.Equals("ps", System.StringComparison.OrdinalIgnoreCase))
                            {
                                if (psLevel1Radio.isSelected())
                                {
                                    exportProperties.put("export_fmt", "ps");
                                    settings.put("level", "1");
                                }
                                else
                                {
                                    if (psLevel2Radio.isSelected())
                                    {
                                        exportProperties.put("export_fmt", "ps2");
                                        settings.put("level", "2");
                                    }
                                    else
                                    {
                                        exportProperties.put("export_fmt", "ps3");
                                        settings.put("level", "3");
                                    }
                                }
                            }
                            else
                            {
                                // RTF, SVG and XML have no option card, so only the extension is
                                // passed on as export_fmt.
                                if (format.Equals("rtf", System.StringComparison.OrdinalIgnoreCase))
                                {
                                    exportProperties.put("export_fmt", format);
                                }
                                else
                                {
                                    // Text: newline indexes 0, 1 and 2 give CRLF, CR and LF. Any
                                    // other index leaves the value as an empty string. settings
                                    // keep the index for TextOptionsPanel.
                                    if (format.Equals("txt", System.StringComparison.OrdinalIgnoreCase))
                                    {
                                        string newline = "";
                                        index = newlineCombo.getSelectedIndex();
                                        switch (index)
                                        {
                                            case 0:
                                                newline = "\r\n";
                                                break;
                                            case 1:
                                                newline = "\r";
                                                break;
                                            case 2:
                                                newline = "\n";
                                                break;
                                        }
                                        exportProperties.put("newline", newline);
                                        settings.put("newline", Integer.toString(index));
                                        // pageBreak stays null for the line option, so no
                                        // pagebreak entry is written in that case. Form feed
                                        // writes a form-feed character, and "other" writes the
                                        // field text. settings record the mode as 0, 1 or 2.
                                        string pageBreak = null;
                                        if (pageBreakLineRadio.isSelected())
                                        {
                                            settings.put("pagebreak", "0");
                                        }
                                        else
                                        {
                                            if (pageBreakFormFeedRadio.isSelected())
                                            {
                                                pageBreak = "\f";
                                                settings.put("pagebreak", "1");
                                            }
                                            else
                                            {
                                                if (pageBreakOtherRadio.isSelected())
                                                {
                                                    try
                                                    {
                                                        pageBreak = pageBreakOtherField.getText();
                                                    }
                                                    catch (NullPointerException)
                                                    {
                                                        exportProperties.put("pagebreak", "");
                                                    }
                                                    settings.put("pagebreak", "2");
                                                    settings.put("pagebreak_Other", pageBreak);
                                                }
                                            }
                                        }
                                        if (pageBreak != null)
                                        {
                                            exportProperties.put("pagebreak", pageBreak);
                                        }
                                        // The selected item of the combo is stored as the
                                        // encoding. If nothing is selected, Properties rejects the
                                        // null value with a NullPointerException, and the platform
                                        // default encoding is used instead.
                                        try
                                        {
                                            exportProperties.put("encoding", encodingCombo.getSelectedItem());
                                        }
                                        catch (NullPointerException)
                                        {
                                            exportProperties.put("encoding", new OutputStreamWriter(java.lang.System.@out).getEncoding());
                                        }
                                        settings.put("encoding", exportProperties.getProperty("encoding"));
                                        exportProperties.put("export_fmt", format);
                                    }
                                    else
                                    {
                                        if (format.Equals("svg", System.StringComparison.OrdinalIgnoreCase))
                                        {
                                            exportProperties.put("export_fmt", format);
                                        }
                                        else
                                        {
                                            if (format.Equals("xml", System.StringComparison.OrdinalIgnoreCase))
                                            {
                                                exportProperties.put("export_fmt", format);
                                            }
                                            else
                                            {
                                                // Images: exactly one of zoom, width or height is
                                                // taken, depending on the selected radio, and it is
                                                // checked as a positive integer before being
                                                // written. settings imagesize records 0, 1 or 2 so
                                                // ImageOptionsPanel can restore the mode.
                                                if (format.Equals("jpg", System.StringComparison.OrdinalIgnoreCase) || format.Equals("png", System.StringComparison.OrdinalIgnoreCase) || format.Equals("bmp", System.StringComparison.OrdinalIgnoreCase) || format.Equals("gif", System.StringComparison.OrdinalIgnoreCase))
                                                {
                                                    string value;
                                                    if (zoomRadio.isSelected())
                                                    {
                                                        // Zoom items end in '%', so the last character is
                                                        // dropped before parsing. For example, "150%" checks
                                                        // 150. A value parsing to 0 or less shows the
                                                        // no-negative message.
                                                        value = (string)zoomCombo.getSelectedItem();
                                                        try
                                                        {
                                                            if (Integer.parseInt(value.Substring(0, value.Length - 1)) <= 0)
                                                            {
                                                                JOptionPane.showMessageDialog(parentComponent, Localizer.GetString("export.no_negative_value"), Localizer.GetString("Error"), 0);
                                                                zoomCombo.requestFocus();
                                                                return;
                                                            }
                                                        }
                                                        catch (NumberFormatException)
                                                        {
                                                            JOptionPane.showMessageDialog(parentComponent, Localizer.GetString("export.number_value_only"), Localizer.GetString("Error"), 0);
                                                            zoomCombo.requestFocus();
                                                            return;
                                                        }
                                                        // The stored zoom keeps its percent sign, for
                                                        // example "150%", in both maps.
                                                        exportProperties.put("zoom", value);
                                                        settings.put("zoom", value);
                                                        settings.put("imagesize", "0");
                                                    }
                                                    else
                                                    {
                                                        if (imageWidthRadio.isSelected())
                                                        {
                                                            // Width must be non-empty and parse to a positive
                                                            // int. "0" or "-5" shows the no-negative message;
                                                            // "abc" or an empty field shows the number-only
                                                            // message.
                                                            value = imageWidthField.getText();
                                                            if (value != null && value.Length > 0)
                                                            {
                                                                try
                                                                {
                                                                    if (Integer.parseInt(value) <= 0)
                                                                    {
                                                                        JOptionPane.showMessageDialog(parentComponent, Localizer.GetString("export.no_negative_value"), Localizer.GetString("Error"), 0);
                                                                        imageWidthField.requestFocus();
                                                                        return;
                                                                    }
                                                                }
                                                                catch (NumberFormatException)
                                                                {
                                                                    JOptionPane.showMessageDialog(parentComponent, Localizer.GetString("export.number_value_only"), Localizer.GetString("Error"), 0);
                                                                    imageWidthField.requestFocus();
                                                                    return;
                                                                }
                                                                // Width enters the result only after passing both
                                                                // checks. settings get it next, together with
                                                                // imagesize "1".
                                                                exportProperties.put("width", value);
                                                            }
                                                            else
                                                            {
                                                                JOptionPane.showMessageDialog(parentComponent, Localizer.GetString("export.number_value_only"), Localizer.GetString("Error"), 0);
                                                                imageWidthField.requestFocus();
                                                                return;
                                                            }
                                                            settings.put("width", value);
                                                            settings.put("imagesize", "1");
                                                        }
                                                        else
                                                        {
                                                            if (imageHeightRadio.isSelected())
                                                            {
                                                                // Height follows the same rules as width and is
                                                                // stored with imagesize "2".
                                                                value = imageHeightField.getText();
                                                                if (value != null && value.Length > 0)
                                                                {
                                                                    try
                                                                    {
                                                                        if (Integer.parseInt(value) <= 0)
                                                                        {
                                                                            JOptionPane.showMessageDialog(parentComponent, Localizer.GetString("export.no_negative_value"), Localizer.GetString("Error"), 0);
                                                                            imageHeightField.requestFocus();
                                                                            return;
                                                                        }
                                                                    }
                                                                    catch (NumberFormatException)
                                                                    {
                                                                        JOptionPane.showMessageDialog(parentComponent, Localizer.GetString("export.number_value_only"), Localizer.GetString("Error"), 0);
                                                                        imageHeightField.requestFocus();
                                                                        return;
                                                                    }
                                                                    exportProperties.put("height", value);
                                                                }
                                                                else
                                                                {
                                                                    JOptionPane.showMessageDialog(parentComponent, Localizer.GetString("export.number_value_only"), Localizer.GetString("Error"), 0);
                                                                    imageHeightField.requestFocus();
                                                                    return;
                                                                }
                                                                settings.put("height", value);
                                                                settings.put("imagesize", "2");
                                                            }
                                                        }
                                                    }
                                                    // Background is optional. Integer.decode accepts
                                                    // decimal, "0x" or "#" hexadecimal, and leading-zero
                                                    // octal, so "#FFFFFF" passes as 16777215; only
                                                    // negative results are rejected. An empty field adds
                                                    // no background entry to the result.
                                                    value = backgroundField.getText();
                                                    if (value != null && value.Length > 0)
                                                    {
                                                        try
                                                        {
                                                            if (Integer.decode(value).intValue() < 0)
                                                            {
                                                                JOptionPane.showMessageDialog(parentComponent, Localizer.GetString("export.no_negative_value"), Localizer.GetString("Error"), 0);
                                                                backgroundField.requestFocus();
                                                                return;
                                                            }
                                                        }
                                                        catch (NumberFormatException)
                                                        {
                                                            JOptionPane.showMessageDialog(parentComponent, Localizer.GetString("export.number_value_only"), Localizer.GetString("Error"), 0);
                                                            backgroundField.requestFocus();
                                                            return;
                                                        }
                                                        exportProperties.put("background", value);
                                                    }
                                                    // settings take the background text even when it is
                                                    // empty, replacing any earlier saved value.
                                                    settings.put("background", value);
                                                    exportProperties.put("export_fmt", format);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Reached only when every check for the chosen format has passed.
            status = 100;
            dispose();
        }

        /// <summary>
        /// Makes sure the file ends in the extension for type. With checkForExist true, a known
        /// extension from formatExtensions that does not start with type is removed first, so
        /// switching formats swaps the suffix; for example, "C:\out\Report1.pdf" with type "htm"
        /// becomes "C:/out/Report1.htm". With checkForExist false, any extension after the last '/'
        /// is kept unchanged. SVG always gets ".svg.htm".
        /// </summary>
        private string AdjustExtension(string file, string type, bool checkForExist)
        {
            int dot = file.LastIndexOf('.');
            if (dot != -1)
            {
                // Backslashes become '/' only when the name contains a dot. The length does not
                // change, so dot stays a valid index, and the later '/' search relies on this
                // conversion.
                file = file.Replace('\\', '/');
                if (checkForExist)
                {
                    string extension = file.Substring(dot + 1);
                    // The EndsWith test covers SVG names when switching to HTML. For example,
                    // "out/R.svg.htm" with type "htm" has its whole double suffix removed and ends
                    // as "out/R.htm". Extension matching is case-sensitive.
                    if (formatExtensions.contains(extension) && (!extension.StartsWith(type) || file.EndsWith(".svg.htm")))
                    {
                        file = file.Substring(0, dot);
                        // After removing "htm", a remaining "svg" segment is removed too, so
                        // "out/R.svg.htm" becomes "out/R" before the new type is appended.
                        if (extension.StartsWith("htm") && file.Substring(file.LastIndexOf('.') + 1) == "svg")
                        {
                            file = file.Substring(0, file.LastIndexOf('.'));
                        }
                    }
                }
                else
                {
                    dot = file.LastIndexOf('.');
                    // A dot counts as an extension only when it lies after the last '/'. For
                    // example, "/home/j.doe/Report1" still gets the suffix appended.
                    if (dot > -1 && dot > file.LastIndexOf('/'))
                    {
                        return file;
                    }
                }
            }
            // SVG output is named with a double ".svg.htm" suffix, which matches the "htm" filter
            // that the browse button uses for SVG.
            if (type == "svg")
            {
                type = "svg.htm";
            }
            file = file + "." + type;
            return file;
        }

        /// <summary>
        /// Turns the checked ClassNotFoundException into a NoClassDefFoundError carrying the same
        /// message, so the help handler needs no catch for it.
        /// </summary>
        internal static Class LoadClassByName(string className)
        {
            try
            {
                return Class.forName(className);
            }
            catch (ClassNotFoundException ex)
            {
                throw new NoClassDefFoundError(ex.getMessage());
            }
        }

        /// <summary>
        /// Builds the whole dialog, and the order of steps matters. InitFormats must fill the
        /// static format arrays before the list uses them. The option cards must exist before any
        /// selection so their controls are in this dialog's fields. The stored format is selected
        /// before InitSavePath, because that method reads the list selection. Packing and placement
        /// come last, once the size is known.
        /// </summary>
        private void InitComponents()
        {
            getContentPane().setLayout(new GridBagLayout());
            addWindowListener(this);
            InitFormats();
            formatList = new JList();
            formatList.setName("Vlst_ExportFormats");
            // Selection mode 0 is single selection, so getSelectedIndex identifies exactly one
            // format.
            formatList.setSelectionMode(0);
            // The list is first filled with all 13 names to measure a preferred width that fits
            // any format, widened by 30 pixels, and then refilled with only the offered names. The
            // scroll pane keeps that measured size even when fewer formats are shown. The visible
            // row count is 13 plus 2.
            formatList.setVisibleRowCount(formatNames.size() + 2);
            formatList.setListData(formatNames.toArray());
            Dimension viewportSize = formatList.getPreferredScrollableViewportSize();
            viewportSize.width += 30;
            formatList.setListData(availableNames);
            formatList.addListSelectionListener(this);
            JScrollPane listScrollPane = new JScrollPane(formatList);
            listScrollPane.setPreferredSize(viewportSize);
            listScrollPane.setMinimumSize(viewportSize);
            listScrollPane.setBorder(listBorder);
            listScrollPane.setViewportBorder(null);
            JPanel resultPanel = new JPanel(new GridBagLayout());
            resultPanel.setBorder(panelBorder);
            saveAsLabel = new JLabel(Localizer.GetString("export.save_as"));
            saveAsField = new JTextField(50);
            saveAsField.setName("Vtf_SaveAs");
            saveAsField.addKeyListener(this);
            browseButton = new JButton("...");
            browseButton.addActionListener(this);
            exportInApplicationCheckBox = new JCheckBox(Localizer.GetString("export.inApplication"));
            // The checkbox starts from the saved exportInApplication value. Any value other than
            // "true", compared without regard to case, gives false.
            exportInApplicationCheckBox.setSelected(new Boolean(settings.getProperty("exportInApplication", "false")).booleanValue());
            // GridBagConstraints anchor 11 is NORTH and fill 2 is HORIZONTAL. Only the save-as
            // field has weightx 1.0, so it takes all extra width in its row.
            resultPanel.add(new TitledSeparator(Localizer.GetString("export.result")), new GridBagConstraints(0, 0, 4, 1, 1.0, 0.0, 11, 2, new Insets(0, 0, 10, 0), 0, 0));
            resultPanel.add(saveAsLabel, new GridBagConstraints(0, 1, 1, 1, 0.0, 0.0, 11, 2, new Insets(0, 10, 5, 5), 0, 0));
            resultPanel.add(saveAsField, new GridBagConstraints(1, 1, 1, 1, 1.0, 0.0, 11, 2, new Insets(0, 0, 5, 0), 0, 0));
            resultPanel.add(browseButton, new GridBagConstraints(2, 1, 1, 1, 0.0, 0.0, 11, 2, new Insets(0, 0, 5, 0), 0, 0));
            resultPanel.add(exportInApplicationCheckBox, new GridBagConstraints(0, 2, 3, 1, 0.0, 1.0, 11, 2, new Insets(5, 10, 0, 5), 0, 0));
            // Each card is registered under the name that valueChanged passes to
            // optionsLayout.show. Constructing the panels also creates the format controls, stores
            // them in this dialog's fields, and registers the dialog as their ActionListener.
            optionsPanel = new JPanel();
            optionsPanel.setLayout(optionsLayout);
            optionsPanel.add(new ScrollContainer(this, new EmptyOptionsPanel(this, this)), "emptyCard");
            optionsPanel.add(new ScrollContainer(this, new PdfOptionsPanel(this, this)), "pdfCard");
            optionsPanel.add(new ScrollContainer(this, new CsvOptionsPanel(this, this)), "csvCard");
            optionsPanel.add(new ScrollContainer(this, new HtmlOptionsPanel(this, this)), "htmlCard");
            optionsPanel.add(new ScrollContainer(this, new XlsOptionsPanel(this, this)), "xlsCard");
            optionsPanel.add(new ScrollContainer(this, new PostScriptOptionsPanel(this, this)), "psCard");
            optionsPanel.add(new ScrollContainer(this, new TextOptionsPanel(this, this)), "txtCard");
            optionsPanel.add(new ScrollContainer(this, new ImageOptionsPanel(this, this)), "imgCard");
            // BoxLayout axis 1 is Y_AXIS, which stacks the option cards above the result panel.
            JPanel centerPanel = new JPanel();
            centerPanel.setLayout(new BoxLayout(centerPanel, 1));
            centerPanel.add(optionsPanel);
            centerPanel.add(resultPanel);
            // FlowLayout alignment 2 is RIGHT, so OK and Cancel sit at the right edge; the help
            // panel uses 0, LEFT.
            JPanel okCancelPanel = new JPanel(new FlowLayout(2, 10, 10));
            okButton = new JButton(Localizer.GetString("ok"));
            okButton.addActionListener(this);
            cancelButton = new JButton(Localizer.GetString("cancel"));
            cancelButton.addActionListener(this);
            helpButton = new JButton(Localizer.GetString("help"));
            helpButton.addActionListener(this);
            // The order of the array after SortButtons decides which of OK and Cancel is added
            // first.
            JButton[] buttons = new JButton[]
            {
                okButton,
                cancelButton
            };
            ViewerWidgets.SortButtons(buttons);
            okCancelPanel.add(buttons[0]);
            okCancelPanel.add(buttons[1]);
            JPanel helpPanel = new JPanel(new FlowLayout(0, 10, 10));
            helpPanel.add(helpButton);
            JPanel buttonPanel = new JPanel(new BorderLayout());
            buttonPanel.add(helpPanel, "West");
            buttonPanel.add(okCancelPanel, "Center");
            // The format list sits at column 0, row 1. The options and result panel occupy column
            // 1 across rows 0 and 1. A separator and the button row then span both columns. Anchor
            // 12 is NORTHEAST and 15 is SOUTH.
            getContentPane().add(listScrollPane, new GridBagConstraints(0, 1, 1, 1, 0.0, 1.0, 12, 1, new Insets(0, 0, 0, 0), 0, 0));
            getContentPane().add(centerPanel, new GridBagConstraints(1, 0, 1, 2, 0.0, 0.0, 12, 1, new Insets(0, 0, 0, 0), 0, 0));
            getContentPane().add(new TitledSeparator((string)null), new GridBagConstraints(0, 2, 2, 1, 1.0, 0.0, 11, 2, new Insets(0, 10, 0, 10), 0, 0));
            getContentPane().add(buttonPanel, new GridBagConstraints(0, 3, 2, 1, 1.0, 0.0, 15, 2, new Insets(0, 0, 0, 0), 0, 0));
            // Restores the saved list position, and an index past the offered list falls back to
            // the first format. Setting the selection fires valueChanged, which shows the matching
            // card while the save-as field is still empty.
            int selectedFormat = new Integer(settings.getProperty("selected_exp_format", "0")).intValue();
            if (selectedFormat < availableNames.Length)
            {
                formatList.setSelectedIndex(selectedFormat);
            }
            else
            {
                formatList.setSelectedIndex(0);
            }
            // Must run after the selection is set, because the default path gets the selected
            // format's extension.
            InitSavePath();
            // pack sizes the window from the preferred sizes set above; placement depends on that
            // size, so it follows.
            pack();
            setLocationRelativeTo(parentComponent);
            RegisterCancelKey();
            RegisterOkKey();
        }

        /// <summary>
        /// Binds Escape, key code 27, to an EnableAction under the name "cancel". Input map 2 is
        /// WHEN_IN_FOCUSED_WINDOW, so the key works whichever component of the window has focus.
        /// </summary>
        private void RegisterCancelKey()
        {
            EnableAction cancelAction = new EnableAction(this);
            KeyStroke keyStroke = KeyStroke.getKeyStroke(27, 0);
            InputMap inputMap = cancelButton.getInputMap(2);
            ActionMap actionMap = cancelButton.getActionMap();
            if (inputMap != null && actionMap != null)
            {
                inputMap.put(keyStroke, "cancel");
                actionMap.put("cancel", (Action)cancelAction);
            }
        }

        /// <summary>
        /// Binds Enter, key code 10, to a DisableAction under the name "ok" in the same window-wide
        /// input map.
        /// </summary>
        private void RegisterOkKey()
        {
            DisableAction okAction = new DisableAction(this);
            KeyStroke keyStroke = KeyStroke.getKeyStroke(10, 0);
            InputMap inputMap = okButton.getInputMap(2);
            ActionMap actionMap = okButton.getActionMap();
            if (inputMap != null && actionMap != null)
            {
                inputMap.put(keyStroke, "ok");
                actionMap.put("ok", (Action)okAction);
            }
        }

        /// <summary>
        /// Fills the save-as field with a folder, the default name and the selected format's
        /// extension. The folder is the first available of: the savePath preference, the caller's
        /// defaultPath, the user.home property, and the canonical working directory. A
        /// SecurityException in that last step, or any IOException, leaves just the bare default
        /// name in the field.
        /// </summary>
        private void InitSavePath()
        {
            string defaultName = GetDefaultFileName();
            string path;
            try
            {
                path = ViewerUtils.GetStringPref("paths", "savePath", null);
                if (path == null || path.Length == 0)
                {
                    if (defaultPath != null && defaultPath.Length > 0)
                    {
                        path = defaultPath;
                    }
                    else
                    {
                        try
                        {
                            // If reading user.home throws, the current directory is tried next.
                            path = java.lang.System.getProperty("user.home");
                        }
                        catch (System.Exception)
                        {
                            try
                            {
                                // getCanonicalPath can also throw IOException; the outer catch
                                // handles it and uses the bare default name.
                                path = new File(".").getCanonicalPath();
                            }
                            catch (SecurityException ex)
                            {
                                ViewerUtils.PrintStackTrace(ex);
                                path = GetDefaultFileName();
                                saveAsField.setText(path);
                                return;
                            }
                        }
                    }
                }
                // A directory is used as it is. Otherwise its parent is used, so a saved file path
                // also works. A bare name without a parent is made absolute.
                File file = new File(path);
                if (file.isDirectory())
                {
                    path = file.getAbsolutePath();
                }
                else
                {
                    if (file.getParentFile() != null)
                    {
                        path = file.getParentFile().getAbsolutePath();
                    }
                    else
                    {
                        path = file.getAbsolutePath();
                    }
                }
                // A separator is added only when the folder does not already end in one. For
                // example, folder "/home/u/exports" and title "Q3 Sales" give "/home/u/exports/Q3
                // Sales", which has no dot, so AdjustExtension appends ".pdf" for the PDF entry.
                if (path.EndsWith("/") || path.EndsWith("\\"))
                {
                    path = path + defaultName;
                }
                else
                {
                    path = path + File.separator + defaultName;
                }
                path = AdjustExtension(path, (string)availableExtensions[formatList.getSelectedIndex()], true);
            }
            catch (IOException ex)
            {
                ViewerUtils.PrintStackTrace(ex);
                path = GetDefaultFileName();
            }
            saveAsField.setText(path);
        }

        /// <summary>
        /// Derives the name from the title, else the comment, else "Report1". It then replaces the
        /// nine characters that ApplyAndClose rejects with look-alike characters, so a default name
        /// never fails that check. For example, "A/B: Q?" becomes "A_B; Q!".
        /// </summary>
        private string GetDefaultFileName()
        {
            string text = null;
            if (options != null)
            {
                // The length test runs before Trim, so a title of only spaces gives an empty name
                // rather than falling through to Comment or "Report1".
                if (options.title != null && options.title.Length > 0)
                {
                    text = options.title.Trim();
                }
                else
                {
                    if (options.Comment != null && options.Comment.Length > 0)
                    {
                        text = options.Comment.Trim();
                    }
                }
            }
            if (text == null)
            {
                text = "Report1";
            }
            text = text.Replace('\\', '_');
            text = text.Replace('/', '_');
            text = text.Replace(':', ';');
            text = text.Replace('*', 'x');
            text = text.Replace('?', '!');
            text = text.Replace('"', '\'');
            text = text.Replace('<', '(');
            text = text.Replace('>', ')');
            text = text.Replace('|', 'I');
            return text;
        }

        /// <summary>
        /// Restricts the offered formats to those named in options.Items, keeping the order of the
        /// static lists. Items entries are compared with the extension strings, such as "pdf" or
        /// "csv". The result is written into the static available arrays that the list, the cards
        /// and ApplyAndClose all index by list position.
        /// </summary>
        private void InitFormats()
        {
            int count = 0;
            int size = 0;
            if (options != null)
            {
                // With null options, size stays 0 and every format is offered.
                size = options.Items.size();
            }
            if (size == 0)
            {
                // The full lists are copied, giving 17 extensions but 13 names. The list shows the
                // names, so positions 13 to 16 of the extension array are never selected.
                availableExtensions = formatExtensions.toArray();
                availableNames = formatNames.toArray();
                return;
            }
            // "java" may appear in Items but is not a listed format, so it is not counted. For
            // example, Items pdf, csv, java give size 2 and arrays holding pdf and csv.
            if (options.Items.contains("java"))
            {
                size--;
            }
            availableExtensions = new object[size];
            availableNames = new object[size];
            // Only the 13 named formats are checked, so html, ps1, ps2 or ps3 in Items are never
            // offered.
            for (int i = 0; i < formatNames.size(); i++)
            {
                if (options.Items.contains(formatExtensions.get(i)))
                {
                    availableExtensions[count] = formatExtensions.get(i);
                    availableNames[count] = formatNames.get(i);
                    count++;
                }
            }
            // Items entries that match no format, and duplicate entries, leave unused slots. The
            // arrays are therefore trimmed to the matched count, which can be 0.
            if (count < availableExtensions.Length)
            {
                availableExtensions = Arrays.copyOf(availableExtensions, count);
                availableNames = Arrays.copyOf(availableNames, count);
            }
        }

        /// <summary>
        /// Reuses the shared chooser and preselects the given file. A name without a parent is made
        /// absolute first, so the chooser is given the working directory as the file's folder.
        /// </summary>
        private JFileChooser GetFileChooser(File file)
        {
            if (fileChooser == null)
            {
                fileChooser = new JFileChooser();
                fileChooser.setDialogTitle(Localizer.GetString("export.save_as_Title"));
            }
            JFileChooser chooser = fileChooser;
            if (file != null)
            {
                if (file.getParent() == null)
                {
                    file = file.getAbsoluteFile();
                }
                chooser.setSelectedFile(file);
            }
            return chooser;
        }

        /// <summary>
        /// Appends the extension where the path has none, then asks before overwriting an existing
        /// file. showConfirmDialog with option type 0, Yes/No, returns 0 for Yes; 1 for No, 2 for
        /// Cancel or -1 for a closed dialog all abort with null.
        /// </summary>
        private string ConfirmOverwrite(string path, string extension)
        {
            path = AdjustExtension(path, extension, false);
            if (new File(path).exists())
            {
                int answer = JOptionPane.showConfirmDialog(parentComponent, Localizer.FormatMessage("export.File_exists_overwrite", (object)path), Localizer.GetString("export.File_exists_Title"), 0);
                if (answer == 1 || answer == 2 || answer == -1)
                {
                    return null;
                }
            }
            // For "html" or "svg", the path without its last extension names a companion
            // directory; if an ordinary file sits there, the user must confirm again. For example,
            // "/out/R.svg.htm" checks "/out/R.svg". From ApplyAndClose the extension comes from
            // the 13 listed formats, so only svg reaches this branch.
            if (extension.Equals("html", System.StringComparison.OrdinalIgnoreCase) || extension.Equals("svg", System.StringComparison.OrdinalIgnoreCase))
            {
                File directory = new File(path.Substring(0, path.LastIndexOf('.')));
                if (directory.exists() && !directory.isDirectory())
                {
                    // This confirmation uses the default option set, which includes Cancel; the
                    // same three answers abort.
                    int answer2 = JOptionPane.showConfirmDialog(parentComponent, Localizer.FormatMessage("export.Directory_exists_overwrite", (object)directory.getName()));
                    if (answer2 == 1 || answer2 == 2 || answer2 == -1)
                    {
                        return null;
                    }
                }
            }
            return path;
        }

        public virtual void keyReleased(KeyEvent ke)
        {
        }

        public virtual void keyTyped(KeyEvent ke)
        {
        }

        /// <summary>
        /// Enter pressed in the save-as field, the only component this listener is attached to,
        /// applies the dialog the same way OK does.
        /// </summary>
        public virtual void keyPressed(KeyEvent ke)
        {
            if (ke.getKeyCode() == 10)
            {
                ApplyAndClose(false);
            }
        }

        /// <summary>
        /// Ignores intermediate events while the selection is still adjusting. On each settled
        /// change it swaps the extension in a non-empty save-as field and shows the options card
        /// for the format. rtf, svg and xml fall through to the empty card.
        /// </summary>
        public virtual void valueChanged(ListSelectionEvent lse)
        {
            object source = lse.getSource();
            if (!lse.getValueIsAdjusting())
            {
                string text = saveAsField.getText();
                if (text != null && text.Length > 0)
                {
                    // For example, with "C:/out/Report1.pdf" in the field, choosing CSV turns it
                    // into "C:/out/Report1.csv".
                    saveAsField.setText(AdjustExtension(text, (string)availableExtensions[formatList.getSelectedIndex()], true));
                }
                string format = (string)availableExtensions[formatList.getSelectedIndex()];
                // The format list is the only component that registers this listener, so the check
                // passes for every event that gets this far.
                if (source == formatList)
                {
                    if (format.Equals("pdf", System.StringComparison.OrdinalIgnoreCase))
                    {
                        optionsLayout.show(optionsPanel, "pdfCard");
                        return;
                    }
                    if (format.Equals("csv", System.StringComparison.OrdinalIgnoreCase))
                    {
                        optionsLayout.show(optionsPanel, "csvCard");
                        return;
                    }
                    if (format.Equals("htm", System.StringComparison.OrdinalIgnoreCase))
                    {
                        optionsLayout.show(optionsPanel, "htmlCard");
                        return;
                    }
                    if (format.Equals("xls", System.StringComparison.OrdinalIgnoreCase))
                    {
                        optionsLayout.show(optionsPanel, "xlsCard");
                        return;
                    }
                    if (format.Equals("ps", System.StringComparison.OrdinalIgnoreCase))
                    {
                        optionsLayout.show(optionsPanel, "psCard");
                        return;
                    }
                    if (format.Equals("txt", System.StringComparison.OrdinalIgnoreCase))
                    {
                        optionsLayout.show(optionsPanel, "txtCard");
                        return;
                    }
                    if (format.Equals("jpg", System.StringComparison.OrdinalIgnoreCase) || format.Equals("png", System.StringComparison.OrdinalIgnoreCase) || format.Equals("bmp", System.StringComparison.OrdinalIgnoreCase) || format.Equals("gif", System.StringComparison.OrdinalIgnoreCase))
                    {
                        optionsLayout.show(optionsPanel, "imgCard");
                        return;
                    }
                    optionsLayout.show(optionsPanel, "emptyCard");
                }
            }
        }

        /// <summary>
        /// Dispatches on the event source: first the Cancel, Browse, OK and Help buttons, then the
        /// radios of the CSV, text and image cards. Each radio enables only the text fields that
        /// belong to the chosen option.
        /// </summary>
        public virtual void actionPerformed(ActionEvent ae)
        {
            object source = ae.getSource();
            if (source == cancelButton)
            {
                ApplyAndClose(true);
            }
            else
            {
                if (source == browseButton)
                {
                    // Browse starts from the path currently in the save-as field. An empty field
                    // gives a File with no parent, which GetFileChooser makes absolute.
                    int selectedIndex = formatList.getSelectedIndex();
                    File selectedFile = new File(saveAsField.getText());
                    JFileChooser chooser = GetFileChooser(selectedFile);
                    ExtensionFileFilter filter;
                    // SVG exports are named ".svg.htm", so the chooser filter for SVG matches
                    // "htm" files and is labelled SVG.
                    if ("svg".Equals(availableExtensions[selectedIndex]))
                    {
                        filter = new ExtensionFileFilter("htm", "SVG");
                    }
                    else
                    {
                        filter = new ExtensionFileFilter((string)availableExtensions[selectedIndex], (string)availableNames[selectedIndex]);
                    }
                    // Removes filters left over from earlier browses, so only the current format's
                    // filter is added to the chooser's default list.
                    chooser.resetChoosableFileFilters();
                    chooser.setFileFilter(filter);
                    int result = chooser.showSaveDialog(parentComponent);
                    // Result 0 is APPROVE_OPTION. AdjustExtension with checkForExist false keeps
                    // any extension the user typed and appends one only when it is missing.
                    if (result == 0)
                    {
                        string path = chooser.getSelectedFile().getPath().Trim();
                        path = AdjustExtension(path, (string)availableExtensions[selectedIndex], false);
                        saveAsField.setText(path);
                    }
                }
                else
                {
                    if (source == okButton)
                    {
                        ApplyAndClose(false);
                    }
                    else
                    {
                        if (source == helpButton)
                        {
                            // Maps the format to a help page. rtf, svg and xml share the general
                            // page, the four image formats share "/image", and the others use
                            // their own extension; for example, pdf opens export-formats/pdf.html.
                            int selectedIndex = formatList.getSelectedIndex();
                            string helpPage = (string)availableExtensions[selectedIndex];
                            if (helpPage == "rtf" || helpPage == "svg" || helpPage == "xml")
                            {
                                helpPage = "";
                            }
                            else
                            {
                                if (helpPage == "gif" || helpPage == "jpg" || helpPage == "png" || helpPage == "bmp")
                                {
                                    helpPage = "/image";
                                }
                                else
                                {
                                    helpPage = "/" + helpPage;
                                }
                            }
                            Class utilsClass;
                            // The class is looked up by name only once; later presses reuse the
                            // cached value.
                            if (viewerUtilsClass == null)
                            {
                                utilsClass = LoadClassByName("com.solrivik.viewer.ViewerUtils");
                                viewerUtilsClass = utilsClass;
                            }
                            else
                            {
                                utilsClass = viewerUtilsClass;
                            }
                            // The help location is worked out from where the ViewerUtils class was
                            // loaded. Class.getResource resolves "images/save.gif" inside the
                            // com/solrivik/viewer package.
                            URL url = utilsClass.getResource("images/save.gif");
                            try
                            {
                                // Both branches end at the folder that holds the class root or the
                                // jar. From a directory, the resource lies under
                                // com/solrivik/viewer/images, so four ".." steps climb to the
                                // class root. From a jar, the jar file's own URL is taken. The
                                // next relative step resolves beside that folder; for example,
                                // "/app/lib/viewer.jar" leads to
                                // "/app/client/documentation/viewer/en/export-formats/pdf.html".
                                if ("jar".Equals(url.getProtocol()))
                                {
                                    url = ((JarURLConnection)url.openConnection()).getJarFileURL();
                                }
                                else
                                {
                                    url = new URL(url, "../../../../");
                                }
                                url = new URL(url, "../client/documentation/viewer/en/export-formats" + helpPage + ".html");
                                viewerContext.ShowUrl(url.toString(), null);
                            }
                            catch (IOException ex)
                            {
                                // A MalformedURLException is also an IOException, so bad URLs and
                                // connection failures both go to the viewer's error display.
                                viewerContext.ShowError(ex, this);
                            }
                        }
                        else
                        {
                            // The "other" delimiter enables its own field and the quote field, and
                            // disables the column-width field.
                            if (source == otherDelimiterRadio)
                            {
                                delimiterOtherField.setEditable(true);
                                delimiterOtherField.setEnabled(true);
                                colsWidthField.setEditable(false);
                                colsWidthField.setEnabled(false);
                                textDelimiterField.setEditable(true);
                                textDelimiterField.setEnabled(true);
                            }
                            else
                            {
                                // The three fixed delimiters need no text of their own but still
                                // allow a quote character.
                                if (source == tabRadio || source == commaRadio || source == semicolonRadio)
                                {
                                    delimiterOtherField.setEditable(false);
                                    delimiterOtherField.setEnabled(false);
                                    colsWidthField.setEditable(false);
                                    colsWidthField.setEnabled(false);
                                    textDelimiterField.setEditable(true);
                                    textDelimiterField.setEnabled(true);
                                }
                                else
                                {
                                    // Fixed width enables only the column-width field. The quote
                                    // field is disabled because ApplyAndClose writes no quotechar
                                    // in this mode.
                                    if (source == fixedWidthRadio)
                                    {
                                        colsWidthField.setEditable(true);
                                        colsWidthField.setEnabled(true);
                                        delimiterOtherField.setEditable(false);
                                        delimiterOtherField.setEnabled(false);
                                        textDelimiterField.setEditable(false);
                                        textDelimiterField.setEnabled(false);
                                    }
                                    else
                                    {
                                        // Text page break: only the "other" radio enables its
                                        // free-text field; the line and form-feed radios disable
                                        // it again.
                                        if (source == pageBreakOtherRadio)
                                        {
                                            pageBreakOtherField.setEditable(true);
                                            pageBreakOtherField.setEnabled(true);
                                        }
                                        else
                                        {
                                            if (source == pageBreakLineRadio || source == pageBreakFormFeedRadio)
                                            {
                                                pageBreakOtherField.setEditable(false);
                                                pageBreakOtherField.setEnabled(false);
                                            }
                                            else
                                            {
                                                // Image size: the selected radio enables its own
                                                // input and disables the other two, matching the
                                                // single value that ApplyAndClose validates for that
                                                // mode.
                                                if (source == zoomRadio)
                                                {
                                                    zoomCombo.setEnabled(true);
                                                    imageWidthField.setEditable(false);
                                                    imageWidthField.setEnabled(false);
                                                    imageHeightField.setEditable(false);
                                                    imageHeightField.setEnabled(false);
                                                }
                                                else
                                                {
                                                    if (source == imageWidthRadio)
                                                    {
                                                        zoomCombo.setEnabled(false);
                                                        imageWidthField.setEditable(true);
                                                        imageWidthField.setEnabled(true);
                                                        imageHeightField.setEditable(false);
                                                        imageHeightField.setEnabled(false);
                                                    }
                                                    else
                                                    {
                                                        if (source == imageHeightRadio)
                                                        {
                                                            zoomCombo.setEnabled(false);
                                                            imageWidthField.setEditable(false);
                                                            imageWidthField.setEnabled(false);
                                                            imageHeightField.setEditable(true);
                                                            imageHeightField.setEnabled(true);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Closing the window from its frame counts as cancel, so the status becomes ResultCancel.
        /// </summary>
        public virtual void windowClosing(WindowEvent we)
        {
            ApplyAndClose(true);
        }

        public virtual void windowActivated(WindowEvent we)
        {
        }

        public virtual void windowClosed(WindowEvent we)
        {
        }

        public virtual void windowDeactivated(WindowEvent we)
        {
        }

        public virtual void windowDeiconified(WindowEvent we)
        {
        }

        public virtual void windowIconified(WindowEvent we)
        {
        }

        public virtual void windowOpened(WindowEvent we)
        {
        }

        /// <summary>
        /// All option panels share this padding of 10 pixels at the bottom and right.
        /// </summary>
        internal static EmptyBorder GetPanelBorder()
        {
            return panelBorder;
        }

        /// <summary>
        /// These static accessors let the nested panels reach the dialog's private fields. Each Set
        /// stores a control the panel created and returns it; each Get hands the control back to
        /// the panel or its listener.
        /// </summary>
        internal static JComboBox SetPdfNavigationCombo(ExportDialog dialog, JComboBox comboBox)
        {
            return dialog.pdfNavigationCombo = comboBox;
        }

        internal static JComboBox GetPdfNavigationCombo(ExportDialog dialog)
        {
            return dialog.pdfNavigationCombo;
        }

        /// <summary>
        /// Returns the caller's settings object itself, so the panels read the same instance that
        /// ApplyAndClose writes to.
        /// </summary>
        internal static Properties GetSettings(ExportDialog dialog)
        {
            return dialog.settings;
        }

        internal static JCheckBox SetPdfaCheckBox(ExportDialog dialog, JCheckBox checkBox)
        {
            return dialog.pdfaCheckBox = checkBox;
        }

        internal static JCheckBox GetPdfaCheckBox(ExportDialog dialog)
        {
            return dialog.pdfaCheckBox;
        }

        internal static JRadioButton SetCommaRadio(ExportDialog dialog, JRadioButton radioButton)
        {
            return dialog.commaRadio = radioButton;
        }

        internal static JRadioButton GetCommaRadio(ExportDialog dialog)
        {
            return dialog.commaRadio;
        }

        internal static JRadioButton SetSemicolonRadio(ExportDialog dialog, JRadioButton radioButton)
        {
            return dialog.semicolonRadio = radioButton;
        }

        internal static JRadioButton GetSemicolonRadio(ExportDialog dialog)
        {
            return dialog.semicolonRadio;
        }

        internal static JRadioButton SetTabRadio(ExportDialog dialog, JRadioButton radioButton)
        {
            return dialog.tabRadio = radioButton;
        }

        internal static JRadioButton GetTabRadio(ExportDialog dialog)
        {
            return dialog.tabRadio;
        }

        internal static JRadioButton SetOtherDelimiterRadio(ExportDialog dialog, JRadioButton radioButton)
        {
            return dialog.otherDelimiterRadio = radioButton;
        }

        internal static JRadioButton GetOtherDelimiterRadio(ExportDialog dialog)
        {
            return dialog.otherDelimiterRadio;
        }

        internal static JRadioButton SetFixedWidthRadio(ExportDialog dialog, JRadioButton radioButton)
        {
            return dialog.fixedWidthRadio = radioButton;
        }

        internal static JRadioButton GetFixedWidthRadio(ExportDialog dialog)
        {
            return dialog.fixedWidthRadio;
        }

        internal static JTextField SetDelimiterOtherField(ExportDialog dialog, JTextField textField)
        {
            return dialog.delimiterOtherField = textField;
        }

        internal static JTextField GetDelimiterOtherField(ExportDialog dialog)
        {
            return dialog.delimiterOtherField;
        }

        internal static JTextField SetTextDelimiterField(ExportDialog dialog, JTextField textField)
        {
            return dialog.textDelimiterField = textField;
        }

        internal static JTextField GetTextDelimiterField(ExportDialog dialog)
        {
            return dialog.textDelimiterField;
        }

        internal static JTextField SetCsvCodepageField(ExportDialog dialog, JTextField textField)
        {
            return dialog.csvCodepageField = textField;
        }

        internal static JTextField GetCsvCodepageField(ExportDialog dialog)
        {
            return dialog.csvCodepageField;
        }

        internal static JTextField SetColsWidthField(ExportDialog dialog, JTextField textField)
        {
            return dialog.colsWidthField = textField;
        }

        internal static JTextField GetColsWidthField(ExportDialog dialog)
        {
            return dialog.colsWidthField;
        }

        internal static JCheckBox SetCsvDataOnlyCheckBox(ExportDialog dialog, JCheckBox checkBox)
        {
            return dialog.csvDataOnlyCheckBox = checkBox;
        }

        internal static JCheckBox GetCsvDataOnlyCheckBox(ExportDialog dialog)
        {
            return dialog.csvDataOnlyCheckBox;
        }

        internal static JCheckBox SetColumnNamesCheckBox(ExportDialog dialog, JCheckBox checkBox)
        {
            return dialog.columnNamesCheckBox = checkBox;
        }

        internal static JCheckBox GetColumnNamesCheckBox(ExportDialog dialog)
        {
            return dialog.columnNamesCheckBox;
        }

        internal static JCheckBox SetMultiplePagesCheckBox(ExportDialog dialog, JCheckBox checkBox)
        {
            return dialog.multiplePagesCheckBox = checkBox;
        }

        internal static JCheckBox GetMultiplePagesCheckBox(ExportDialog dialog)
        {
            return dialog.multiplePagesCheckBox;
        }

        internal static JCheckBox SetConcatHeaderFooterCheckBox(ExportDialog dialog, JCheckBox checkBox)
        {
            return dialog.concatHeaderFooterCheckBox = checkBox;
        }

        internal static JCheckBox GetConcatHeaderFooterCheckBox(ExportDialog dialog)
        {
            return dialog.concatHeaderFooterCheckBox;
        }

        internal static JComboBox SetNavigationCombo(ExportDialog dialog, JComboBox comboBox)
        {
            return dialog.navigationCombo = comboBox;
        }

        internal static JComboBox GetNavigationCombo(ExportDialog dialog)
        {
            return dialog.navigationCombo;
        }

        internal static JComboBox SetCellTruncateCombo(ExportDialog dialog, JComboBox comboBox)
        {
            return dialog.cellTruncateCombo = comboBox;
        }

        internal static JComboBox GetCellTruncateCombo(ExportDialog dialog)
        {
            return dialog.cellTruncateCombo;
        }

        internal static JComboBox SetCellDistributionCombo(ExportDialog dialog, JComboBox comboBox)
        {
            return dialog.cellDistributionCombo = comboBox;
        }

        internal static JComboBox GetCellDistributionCombo(ExportDialog dialog)
        {
            return dialog.cellDistributionCombo;
        }

        internal static JCheckBox SetFirstGroupAsSheetsCheckBox(ExportDialog dialog, JCheckBox checkBox)
        {
            return dialog.firstGroupAsSheetsCheckBox = checkBox;
        }

        internal static JCheckBox GetFirstGroupAsSheetsCheckBox(ExportDialog dialog)
        {
            return dialog.firstGroupAsSheetsCheckBox;
        }

        internal static JComboBox SetGroupLevelCombo(ExportDialog dialog, JComboBox comboBox)
        {
            return dialog.groupLevelCombo = comboBox;
        }

        internal static JComboBox GetGroupLevelCombo(ExportDialog dialog)
        {
            return dialog.groupLevelCombo;
        }

        /// <summary>
        /// The PostScript accessors take no dialog argument because the level radios are static
        /// fields.
        /// </summary>
        internal static JRadioButton SetPsLevel1Radio(JRadioButton radioButton)
        {
            return psLevel1Radio = radioButton;
        }

        internal static JRadioButton GetPsLevel1Radio()
        {
            return psLevel1Radio;
        }

        internal static JRadioButton SetPsLevel2Radio(JRadioButton radioButton)
        {
            return psLevel2Radio = radioButton;
        }

        internal static JRadioButton GetPsLevel2Radio()
        {
            return psLevel2Radio;
        }

        internal static JRadioButton SetPsLevel3Radio(JRadioButton radioButton)
        {
            return psLevel3Radio = radioButton;
        }

        internal static JRadioButton GetPsLevel3Radio()
        {
            return psLevel3Radio;
        }

        internal static JComboBox SetNewlineCombo(ExportDialog dialog, JComboBox comboBox)
        {
            return dialog.newlineCombo = comboBox;
        }

        internal static JComboBox GetNewlineCombo(ExportDialog dialog)
        {
            return dialog.newlineCombo;
        }

        internal static JRadioButton SetPageBreakLineRadio(ExportDialog dialog, JRadioButton radioButton)
        {
            return dialog.pageBreakLineRadio = radioButton;
        }

        internal static JRadioButton GetPageBreakLineRadio(ExportDialog dialog)
        {
            return dialog.pageBreakLineRadio;
        }

        internal static JRadioButton SetPageBreakFormFeedRadio(ExportDialog dialog, JRadioButton radioButton)
        {
            return dialog.pageBreakFormFeedRadio = radioButton;
        }

        internal static JRadioButton GetPageBreakFormFeedRadio(ExportDialog dialog)
        {
            return dialog.pageBreakFormFeedRadio;
        }

        internal static JRadioButton SetPageBreakOtherRadio(ExportDialog dialog, JRadioButton radioButton)
        {
            return dialog.pageBreakOtherRadio = radioButton;
        }

        internal static JRadioButton GetPageBreakOtherRadio(ExportDialog dialog)
        {
            return dialog.pageBreakOtherRadio;
        }

        internal static JTextField SetPageBreakOtherField(ExportDialog dialog, JTextField textField)
        {
            return dialog.pageBreakOtherField = textField;
        }

        internal static JTextField GetPageBreakOtherField(ExportDialog dialog)
        {
            return dialog.pageBreakOtherField;
        }

        internal static JComboBox SetEncodingCombo(ExportDialog dialog, JComboBox comboBox)
        {
            return dialog.encodingCombo = comboBox;
        }

        internal static JComboBox GetEncodingCombo(ExportDialog dialog)
        {
            return dialog.encodingCombo;
        }

        internal static JRadioButton SetZoomRadio(ExportDialog dialog, JRadioButton radioButton)
        {
            return dialog.zoomRadio = radioButton;
        }

        internal static JRadioButton GetZoomRadio(ExportDialog dialog)
        {
            return dialog.zoomRadio;
        }

        internal static JRadioButton SetImageWidthRadio(ExportDialog dialog, JRadioButton radioButton)
        {
            return dialog.imageWidthRadio = radioButton;
        }

        internal static JRadioButton GetImageWidthRadio(ExportDialog dialog)
        {
            return dialog.imageWidthRadio;
        }

        internal static JRadioButton SetImageHeightRadio(ExportDialog dialog, JRadioButton radioButton)
        {
            return dialog.imageHeightRadio = radioButton;
        }

        internal static JRadioButton GetImageHeightRadio(ExportDialog dialog)
        {
            return dialog.imageHeightRadio;
        }

        internal static JComboBox SetZoomCombo(ExportDialog dialog, JComboBox comboBox)
        {
            return dialog.zoomCombo = comboBox;
        }

        internal static JComboBox GetZoomCombo(ExportDialog dialog)
        {
            return dialog.zoomCombo;
        }

        internal static JTextField SetImageWidthField(ExportDialog dialog, JTextField textField)
        {
            return dialog.imageWidthField = textField;
        }

        internal static JTextField GetImageWidthField(ExportDialog dialog)
        {
            return dialog.imageWidthField;
        }

        internal static JTextField SetImageHeightField(ExportDialog dialog, JTextField textField)
        {
            return dialog.imageHeightField = textField;
        }

        internal static JTextField GetImageHeightField(ExportDialog dialog)
        {
            return dialog.imageHeightField;
        }

        internal static JTextField SetBackgroundField(ExportDialog dialog, JTextField textField)
        {
            return dialog.backgroundField = textField;
        }

        internal static JTextField GetBackgroundField(ExportDialog dialog)
        {
            return dialog.backgroundField;
        }

        /// <summary>
        /// Runs once, before the class is first used, and fixes the format order. That order
        /// decides list positions, which selected_exp_format stores.
        /// </summary>
        static ExportDialog()
        {
            formatExtensions = new ArrayList();
            formatExtensions.add("pdf");
            formatExtensions.add("htm");
            formatExtensions.add("ps");
            formatExtensions.add("rtf");
            formatExtensions.add("xls");
            formatExtensions.add("csv");
            formatExtensions.add("txt");
            formatExtensions.add("xml");
            formatExtensions.add("svg");
            formatExtensions.add("jpg");
            formatExtensions.add("png");
            formatExtensions.add("bmp");
            formatExtensions.add("gif");
            // These four extensions have no display names. They exist so that AdjustExtension
            // recognises such suffixes and replaces them.
            formatExtensions.add("html");
            formatExtensions.add("ps1");
            formatExtensions.add("ps2");
            formatExtensions.add("ps3");
            formatNames = new ArrayList();
            formatNames.add("Adobe PDF");
            formatNames.add("HTML");
            formatNames.add("PostScript");
            formatNames.add("RTF (Rich Text Format)");
            formatNames.add("MS Excel");
            formatNames.add("CSV (Comma Separated Values)");
            formatNames.add("Text");
            formatNames.add("XML");
            formatNames.add("SVG");
            formatNames.add("JPEG");
            formatNames.add("PNG");
            formatNames.add("BMP");
            formatNames.add("GIF");
            // listBorder pads the format list by 10 pixels on every side; panelBorder is the
            // padding that GetPanelBorder hands out.
            listBorder = new EmptyBorder(new Insets(10, 10, 10, 10));
            panelBorder = new EmptyBorder(new Insets(0, 0, 10, 10));
        }

        /// <summary>
        /// Wraps each option card in a scroll pane without borders, so a card taller than the
        /// available space can scroll without adding a frame of its own.
        /// </summary>
        internal sealed class ScrollContainer : JScrollPane
        {
            private ExportDialog owner;

            public ScrollContainer(ExportDialog owner, Component view)
                : base(view)
            {
                this.owner = owner;
                setBorder(null);
                setViewportBorder(null);
            }
        }

        /// <summary>
        /// Builds the CSV card: five exclusive delimiter radios with their text fields, plus quote
        /// character, codepage and data-only options. Every control is stored in the dialog's
        /// fields and preset from settings.
        /// </summary>
        internal sealed class CsvOptionsPanel : JPanel, ItemListener
        {
            private ExportDialog owner;
            private ButtonGroup delimiterGroup;

            public CsvOptionsPanel(ExportDialog owner, ActionListener listener)
            {
                this.owner = owner;
                Properties settings = GetSettings(owner);
                setLayout(new GridBagLayout());
                setBorder(GetPanelBorder());
                // Comma is selected first as a fallback and is replaced below by the saved choice.
                // The dialog's actionPerformed handles clicks on all five radios.
                SetCommaRadio(owner, new JRadioButton(Localizer.GetString("export.comma")));
                GetCommaRadio(owner).setName("Vrb_DelimiterComma");
                GetCommaRadio(owner).setSelected(true);
                GetCommaRadio(owner).addActionListener(listener);
                SetSemicolonRadio(owner, new JRadioButton(Localizer.GetString("export.semicolon")));
                GetSemicolonRadio(owner).setName("Vrb_DelimiterSemicolon");
                GetSemicolonRadio(owner).addActionListener(listener);
                SetTabRadio(owner, new JRadioButton(Localizer.GetString("export.tab")));
                GetTabRadio(owner).setName("Vrb_DelimiterTab");
                GetTabRadio(owner).addActionListener(listener);
                SetOtherDelimiterRadio(owner, new JRadioButton(Localizer.GetString("export.other")));
                GetOtherDelimiterRadio(owner).setName("Vrb_DelimiterOther");
                GetOtherDelimiterRadio(owner).addActionListener(listener);
                SetFixedWidthRadio(owner, new JRadioButton(Localizer.GetString("export.colswidth")));
                GetFixedWidthRadio(owner).setName("Vrb_DelimiterFixedWidth");
                GetFixedWidthRadio(owner).addActionListener(listener);
                // The group keeps at most one delimiter radio selected, and comma starts selected.
                delimiterGroup = new ButtonGroup();
                delimiterGroup.add(GetCommaRadio(owner));
                delimiterGroup.add(GetSemicolonRadio(owner));
                delimiterGroup.add(GetTabRadio(owner));
                delimiterGroup.add(GetOtherDelimiterRadio(owner));
                delimiterGroup.add(GetFixedWidthRadio(owner));
                SetDelimiterOtherField(owner, new JTextField());
                GetDelimiterOtherField(owner).setName("Vtf_DelimiterOther");
                GetDelimiterOtherField(owner).setColumns(2);
                GetDelimiterOtherField(owner).setEditable(false);
                GetDelimiterOtherField(owner).setEnabled(false);
                // The quote field starts with the saved quotechar, or a double quote when none is
                // saved.
                SetTextDelimiterField(owner, new JTextField(settings.getProperty("quotechar", "\"")));
                GetTextDelimiterField(owner).setName("Vtf_TextDelimiter");
                GetTextDelimiterField(owner).setColumns(2);
                GetTextDelimiterField(owner).setMinimumSize(GetTextDelimiterField(owner).getPreferredSize());
                SetCsvCodepageField(owner, new JTextField());
                GetCsvCodepageField(owner).setName("Vtf_CodepageCsv");
                GetCsvCodepageField(owner).setColumns(8);
                // The codepage defaults to the platform encoding reported by an OutputStreamWriter
                // on standard output.
                GetCsvCodepageField(owner).setText(settings.getProperty("encoding", new OutputStreamWriter(java.lang.System.@out).getEncoding()));
                GetCsvCodepageField(owner).setMinimumSize(GetCsvCodepageField(owner).getPreferredSize());
                SetColsWidthField(owner, new JTextField());
                GetColsWidthField(owner).setName("Vtf_ColsWidthCsv");
                GetColsWidthField(owner).setColumns(18);
                // Each field's minimum size is its preferred size, so GridBagLayout does not
                // shrink it when space runs short.
                GetColsWidthField(owner).setMinimumSize(GetColsWidthField(owner).getPreferredSize());
                GetColsWidthField(owner).setEditable(false);
                GetColsWidthField(owner).setEnabled(false);
                // The saved value is the component name of the chosen radio, as ApplyAndClose
                // wrote it, and C# == compares string contents. Any value that does not match,
                // including the other-radio's own name, selects "other" and restores
                // delimiter_other.
                string delimiter = settings.getProperty("delimiter", "Vrb_DelimiterComma");
                if (delimiter == "Vrb_DelimiterComma")
                {
                    GetCommaRadio(owner).setSelected(true);
                }
                else if (delimiter == "Vrb_DelimiterSemicolon")
                {
                    GetSemicolonRadio(owner).setSelected(true);
                }
                else if (delimiter == "Vrb_DelimiterTab")
                {
                    GetTabRadio(owner).setSelected(true);
                }
                else if (delimiter == "Vrb_DelimiterFixedWidth")
                {
                    // Fixed width restores its column text and disables the quote field, the same
                    // state that actionPerformed sets.
                    GetFixedWidthRadio(owner).setSelected(true);
                    GetColsWidthField(owner).setText(settings.getProperty("colswidth"));
                    GetColsWidthField(owner).setEditable(true);
                    GetColsWidthField(owner).setEnabled(true);
                    GetTextDelimiterField(owner).setEditable(false);
                    GetTextDelimiterField(owner).setEnabled(false);
                }
                else
                {
                    GetOtherDelimiterRadio(owner).setSelected(true);
                    GetDelimiterOtherField(owner).setText(settings.getProperty("delimiter_other"));
                    GetDelimiterOtherField(owner).setEditable(true);
                    GetDelimiterOtherField(owner).setEnabled(true);
                }
                GetDelimiterOtherField(owner).setMinimumSize(GetDelimiterOtherField(owner).getPreferredSize());
                // Column names can be changed only while data-only is checked, and
                // itemStateChanged keeps the two in step. Column names default to on when no value
                // has been saved.
                bool dataOnly = new Boolean(settings.getProperty("data_only", "false")).booleanValue();
                SetCsvDataOnlyCheckBox(owner, new JCheckBox(Localizer.GetString("export.csvDataOnly")));
                GetCsvDataOnlyCheckBox(owner).setName("Vcb_CsvDataOnly");
                GetCsvDataOnlyCheckBox(owner).setSelected(dataOnly);
                GetCsvDataOnlyCheckBox(owner).addItemListener(this);
                SetColumnNamesCheckBox(owner, new JCheckBox(Localizer.GetString("export.csvDataColumnNames")));
                GetColumnNamesCheckBox(owner).setName("Vcb_CsvData_ColumnNames");
                GetColumnNamesCheckBox(owner).setSelected(new Boolean(settings.getProperty("data_with_columnNames", "true")).booleanValue());
                GetColumnNamesCheckBox(owner).setEnabled(dataOnly);
                // Row 1 holds the four delimiter radios and the "other" field; row 2 holds the
                // fixed-width radio and the column-width field. The quote, codepage and data-only
                // sections stack below in rows 3 to 9. Anchor 10 is CENTER and 18 is NORTHWEST.
                add(new TitledSeparator(Localizer.GetString("export.delimiter")), new GridBagConstraints(0, 0, 5, 1, 1.0, 0.0, 10, 2, new Insets(10, 0, 0, 0), 0, 0));
                add(GetCommaRadio(owner), new GridBagConstraints(0, 1, 1, 1, 0.0, 0.0, 10, 2, new Insets(10, 10, 0, 10), 0, 0));
                add(GetSemicolonRadio(owner), new GridBagConstraints(1, 1, 1, 1, 0.0, 0.0, 10, 2, new Insets(10, 0, 0, 10), 0, 0));
                add(GetTabRadio(owner), new GridBagConstraints(2, 1, 1, 1, 0.0, 0.0, 10, 2, new Insets(10, 0, 0, 10), 0, 0));
                add(GetOtherDelimiterRadio(owner), new GridBagConstraints(3, 1, 1, 1, 0.0, 0.0, 10, 2, new Insets(10, 0, 0, 0), 0, 0));
                add(GetDelimiterOtherField(owner), new GridBagConstraints(4, 1, 1, 1, 1.0, 0.0, 10, 2, new Insets(10, 0, 0, 0), 0, 0));
                add(GetFixedWidthRadio(owner), new GridBagConstraints(0, 2, 4, 1, 1.0, 0.0, 10, 2, new Insets(10, 10, 0, 0), 0, 0));
                add(GetColsWidthField(owner), new GridBagConstraints(4, 2, 1, 1, 0.0, 0.0, 10, 2, new Insets(10, 0, 0, 0), 0, 0));
                add(new TitledSeparator(Localizer.GetString("export.quotechar")), new GridBagConstraints(0, 3, 5, 1, 0.0, 0.0, 18, 2, new Insets(10, 0, 0, 0), 0, 0));
                add(GetTextDelimiterField(owner), new GridBagConstraints(0, 4, 5, 1, 0.0, 0.0, 18, 0, new Insets(10, 14, 0, 0), 0, 0));
                add(new TitledSeparator(Localizer.GetString("export.codepage")), new GridBagConstraints(0, 5, 5, 1, 0.0, 0.0, 18, 2, new Insets(10, 0, 0, 0), 0, 0));
                add(GetCsvCodepageField(owner), new GridBagConstraints(0, 6, 5, 1, 0.0, 0.0, 18, 0, new Insets(10, 14, 0, 0), 0, 0));
                add(new TitledSeparator(Localizer.GetString("export.data_only")), new GridBagConstraints(0, 7, 5, 1, 0.0, 0.0, 18, 2, new Insets(10, 0, 0, 0), 0, 0));
                add(GetCsvDataOnlyCheckBox(owner), new GridBagConstraints(0, 8, 5, 1, 0.0, 0.0, 18, 2, new Insets(10, 11, 0, 0), 0, 0));
                add(GetColumnNamesCheckBox(owner), new GridBagConstraints(0, 9, 5, 1, 0.0, 0.0, 18, 2, new Insets(5, 21, 0, 0), 0, 0));
            }

            /// <summary>
            /// ItemEvent state 1 is SELECTED. Any other change disables the column-names box
            /// without changing whether it is checked.
            /// </summary>
            public void itemStateChanged(ItemEvent e)
            {
                if (e.getSource() == GetCsvDataOnlyCheckBox(owner))
                {
                    if (e.getStateChange() == 1)
                    {
                        GetColumnNamesCheckBox(owner).setEnabled(true);
                    }
                    else
                    {
                        GetColumnNamesCheckBox(owner).setEnabled(false);
                    }
                }
            }
        }

        /// <summary>
        /// The card for formats without options, shown for rtf, svg and xml; it holds only a
        /// separator titled with the no-property text.
        /// </summary>
        internal sealed class EmptyOptionsPanel : JPanel
        {
            private ExportDialog owner;

            public EmptyOptionsPanel(ExportDialog owner, ActionListener listener)
            {
                this.owner = owner;
                setBorder(GetPanelBorder());
                setLayout(new GridBagLayout());
                add(new TitledSeparator(Localizer.GetString("export.noProperty")), new GridBagConstraints(0, 0, 5, 1, 1.0, 1.0, 11, 2, new Insets(7, 0, 0, 0), 0, 0));
            }
        }

        /// <summary>
        /// Builds the HTML card. A multiple-pages checkbox governs both the header/footer checkbox
        /// and the navigation combo through itemStateChanged.
        /// </summary>
        internal sealed class HtmlOptionsPanel : JPanel, ItemListener
        {
            private ExportDialog owner;
            private JLabel descriptionLabel;
            private string[] navigationItems;

            public HtmlOptionsPanel(ExportDialog owner, ActionListener listener)
            {
                this.owner = owner;
                Properties settings = GetSettings(owner);
                // The item order both, top, bottom, none must match the indexes 0 to 3 that
                // ApplyAndClose maps.
                navigationItems = new string[]
                {
                    Localizer.GetString("export.both"),
                    Localizer.GetString("export.top"),
                    Localizer.GetString("export.bottom"),
                    Localizer.GetString("export.none")
                };
                setLayout(new GridBagLayout());
                setBorder(GetPanelBorder());
                SetMultiplePagesCheckBox(owner, new JCheckBox(Localizer.GetString("export.multiplePages")));
                GetMultiplePagesCheckBox(owner).setName("Vcb_MultiplePages");
                GetMultiplePagesCheckBox(owner).addItemListener(this);
                SetConcatHeaderFooterCheckBox(owner, new JCheckBox(Localizer.GetString("export.concatHeaderFooter")));
                GetConcatHeaderFooterCheckBox(owner).setName("Vcb_ConcatHF");
                SetNavigationCombo(owner, new JComboBox(navigationItems));
                GetNavigationCombo(owner).setName("Vcobo_navigation");
                GetNavigationCombo(owner).setMinimumSize(GetNavigationCombo(owner).getPreferredSize());
                descriptionLabel = new JLabel(Localizer.GetString("export.navigation_description"));
                add(new TitledSeparator(Localizer.GetString("export.layout")), new GridBagConstraints(0, 0, 2, 1, 1.0, 0.0, 18, 2, new Insets(7, 0, 0, 0), 0, 0));
                add(GetMultiplePagesCheckBox(owner), new GridBagConstraints(0, 1, 2, 1, 0.0, 0.0, 18, 2, new Insets(5, 10, 0, 0), 0, 0));
                add(GetConcatHeaderFooterCheckBox(owner), new GridBagConstraints(0, 2, 2, 1, 0.0, 0.0, 18, 2, new Insets(5, 20, 0, 0), 0, 0));
                add(GetNavigationCombo(owner), new GridBagConstraints(0, 4, 1, 1, 0.0, 0.0, 18, 0, new Insets(10, 23, 0, 0), 0, 0));
                add(descriptionLabel, new GridBagConstraints(1, 4, 1, 1, 0.0, 1.0, 18, 0, new Insets(12, 10, 0, 5), 0, 0));
                // Multiple pages defaults to on. When it is off, header/footer concatenation is
                // editable and navigation is forced to "none" and disabled. When it is on, the
                // saved navigationIndex is restored.
                bool multiplePages = new Boolean(settings.getProperty("multiplePages", "true")).booleanValue();
                GetMultiplePagesCheckBox(owner).setSelected(multiplePages);
                GetConcatHeaderFooterCheckBox(owner).setSelected(new Boolean(settings.getProperty("concatHF", "false")).booleanValue());
                GetConcatHeaderFooterCheckBox(owner).setEnabled(!multiplePages);
                if (multiplePages)
                {
                    GetNavigationCombo(owner).setSelectedIndex(new Integer(settings.getProperty("navigationIndex", "0")).intValue());
                }
                else
                {
                    GetNavigationCombo(owner).setSelectedIndex(3);
                    GetNavigationCombo(owner).setEnabled(false);
                    descriptionLabel.setEnabled(false);
                }
            }

            /// <summary>
            /// Checking multiple pages clears and disables concatenation and resets navigation to
            /// index 1, "top". Unchecking enables concatenation and locks navigation at index 3,
            /// "none".
            /// </summary>
            public void itemStateChanged(ItemEvent e)
            {
                if (e.getSource() == GetMultiplePagesCheckBox(owner))
                {
                    if (e.getStateChange() == 1)
                    {
                        GetConcatHeaderFooterCheckBox(owner).setSelected(false);
                        GetConcatHeaderFooterCheckBox(owner).setEnabled(false);
                        GetNavigationCombo(owner).setSelectedIndex(1);
                        GetNavigationCombo(owner).setEnabled(true);
                        descriptionLabel.setEnabled(true);
                        return;
                    }
                    GetConcatHeaderFooterCheckBox(owner).setEnabled(true);
                    GetNavigationCombo(owner).setSelectedIndex(3);
                    GetNavigationCombo(owner).setEnabled(false);
                    descriptionLabel.setEnabled(false);
                }
            }
        }

        /// <summary>
        /// Builds the image card: three exclusive size modes, zoom, width or height, each with its
        /// own input, plus an optional background value.
        /// </summary>
        internal sealed class ImageOptionsPanel : JPanel
        {
            private ExportDialog owner;
            private ButtonGroup sizeGroup;

            public ImageOptionsPanel(ExportDialog owner, ActionListener listener)
            {
                this.owner = owner;
                Properties settings = GetSettings(owner);
                setLayout(new GridBagLayout());
                setBorder(GetPanelBorder());
                SetZoomRadio(owner, new JRadioButton(Localizer.GetString("export.zoom_")));
                GetZoomRadio(owner).setName("Vrb_Zoom");
                GetZoomRadio(owner).addActionListener(listener);
                SetImageWidthRadio(owner, new JRadioButton(Localizer.GetString("export.imagewidth_")));
                GetImageWidthRadio(owner).setName("Vrb_ImageWidth");
                GetImageWidthRadio(owner).addActionListener(listener);
                SetImageHeightRadio(owner, new JRadioButton(Localizer.GetString("export.imageheight_")));
                GetImageHeightRadio(owner).setName("Vrb_ImageHeight");
                GetImageHeightRadio(owner).addActionListener(listener);
                sizeGroup = new ButtonGroup();
                sizeGroup.add(GetZoomRadio(owner));
                sizeGroup.add(GetImageWidthRadio(owner));
                sizeGroup.add(GetImageHeightRadio(owner));
                // Zoom items end in '%', which ApplyAndClose strips before parsing.
                string[] zoomValues = new string[] { "200%", "150%", "100%", "75%", "50%", "25%", "10%" };
                SetZoomCombo(owner, new JComboBox(zoomValues));
                GetZoomCombo(owner).setName("Vcb_Zoom");
                GetZoomCombo(owner).setToolTipText(Localizer.GetString("export.zoomToolTip"));
                GetZoomCombo(owner).setEnabled(false);
                SetImageWidthField(owner, new JTextField());
                GetImageWidthField(owner).setName("Vtf_Width");
                GetImageWidthField(owner).setToolTipText(Localizer.GetString("export.imagewidthToolTip"));
                GetImageWidthField(owner).setEnabled(false);
                // The width field takes the zoom combo's preferred size as its minimum, so the two
                // line up in the same column.
                GetImageWidthField(owner).setMinimumSize(GetZoomCombo(owner).getPreferredSize());
                SetImageHeightField(owner, new JTextField());
                GetImageHeightField(owner).setName("Vtf_Height");
                GetImageHeightField(owner).setToolTipText(Localizer.GetString("export.imageheightToolTip"));
                GetImageHeightField(owner).setColumns(10);
                GetImageHeightField(owner).setEnabled(false);
                GetImageHeightField(owner).setMinimumSize(GetImageHeightField(owner).getPreferredSize());
                // imagesize 1 restores width mode and 2 restores height mode. A value of 0, a
                // missing key or unparsable text selects zoom with the saved value or "100%". Only
                // the input of the chosen mode is enabled.
                int imageSize;
                try
                {
                    imageSize = Integer.parseInt(settings.getProperty("imagesize", "0"));
                }
                catch (NumberFormatException)
                {
                    imageSize = 0;
                }
                switch (imageSize)
                {
                    case 1:
                        GetImageWidthRadio(owner).setSelected(true);
                        GetImageWidthField(owner).setText(settings.getProperty("width", ""));
                        GetImageWidthField(owner).setEnabled(true);
                        break;
                    case 2:
                        GetImageHeightRadio(owner).setSelected(true);
                        GetImageHeightField(owner).setText(settings.getProperty("height", ""));
                        GetImageHeightField(owner).setEnabled(true);
                        break;
                    default:
                        GetZoomRadio(owner).setSelected(true);
                        GetZoomCombo(owner).setSelectedItem(settings.getProperty("zoom", "100%"));
                        GetZoomCombo(owner).setEnabled(true);
                        break;
                }
                SetBackgroundField(owner, new JTextField());
                GetBackgroundField(owner).setName("Vtf_Background");
                GetBackgroundField(owner).setToolTipText(Localizer.GetString("export.backgroundToolTip"));
                GetBackgroundField(owner).setColumns(10);
                // Without a saved background, setText receives null and the field stays empty.
                GetBackgroundField(owner).setText(settings.getProperty("background"));
                GetBackgroundField(owner).setMinimumSize(GetBackgroundField(owner).getPreferredSize());
                // The size radios sit in column 0 and their inputs in column 1; the background
                // field spans both columns in the last row, whose weighty 1.0 keeps the content at
                // the top.
                add(new TitledSeparator(Localizer.GetString("export.imagesize")), new GridBagConstraints(0, 0, 3, 1, 1.0, 0.0, 18, 2, new Insets(10, 0, 0, 0), 0, 0));
                add(GetZoomRadio(owner), new GridBagConstraints(0, 1, 1, 1, 0.0, 0.0, 18, 2, new Insets(10, 10, 0, 0), 0, 0));
                add(GetZoomCombo(owner), new GridBagConstraints(1, 1, 1, 1, 0.0, 0.0, 18, 2, new Insets(10, 0, 0, 0), 0, 0));
                add(GetImageWidthRadio(owner), new GridBagConstraints(0, 2, 1, 1, 0.0, 0.0, 18, 2, new Insets(10, 10, 0, 0), 0, 0));
                add(GetImageWidthField(owner), new GridBagConstraints(1, 2, 1, 1, 0.0, 0.0, 18, 2, new Insets(10, 0, 0, 0), 0, 0));
                add(GetImageHeightRadio(owner), new GridBagConstraints(0, 3, 1, 1, 0.0, 0.0, 18, 2, new Insets(10, 10, 0, 0), 0, 0));
                add(GetImageHeightField(owner), new GridBagConstraints(1, 3, 1, 1, 0.0, 0.0, 18, 2, new Insets(10, 0, 0, 0), 0, 0));
                add(new JLabel(), new GridBagConstraints(2, 1, 1, 1, 0.0, 0.0, 18, 2, new Insets(10, 0, 0, 0), 0, 0));
                add(new TitledSeparator(Localizer.GetString("export.background")), new GridBagConstraints(0, 4, 3, 1, 1.0, 0.0, 18, 2, new Insets(10, 0, 0, 0), 0, 0));
                add(GetBackgroundField(owner), new GridBagConstraints(0, 5, 2, 1, 0.0, 1.0, 18, 0, new Insets(10, 14, 0, 0), 0, 0));
            }
        }

        /// <summary>
        /// Builds the PDF card: a navigation view combo and a PDF/A checkbox, both preset from
        /// settings.
        /// </summary>
        internal sealed class PdfOptionsPanel : JPanel
        {
            private ExportDialog owner;
            private string[] navigationItems;
            private JLabel descriptionLabel;

            public PdfOptionsPanel(ExportDialog owner, ActionListener listener)
            {
                this.owner = owner;
                Properties settings = GetSettings(owner);
                navigationItems = new string[]
                {
                    Localizer.GetString("export.bookmarks"),
                    Localizer.GetString("export.pages"),
                    Localizer.GetString("export.none")
                };
                setLayout(new GridBagLayout());
                setBorder(GetPanelBorder());
                SetPdfNavigationCombo(owner, new JComboBox(navigationItems));
                GetPdfNavigationCombo(owner).setToolTipText(Localizer.GetString("export.pdfNavigationToolTip"));
                GetPdfNavigationCombo(owner).setMinimumSize(GetPdfNavigationCombo(owner).getPreferredSize());
                descriptionLabel = new JLabel(Localizer.GetString("export.pdfNavigationDescription"));
                int navView;
                try
                {
                    // A missing navview makes parseInt throw NumberFormatException, so index 2,
                    // the third item, is the default.
                    navView = Integer.parseInt(settings.getProperty("navview"));
                }
                catch (NumberFormatException)
                {
                    navView = 2;
                }
                GetPdfNavigationCombo(owner).setSelectedIndex(navView);
                // PDF/A stays off unless settings hold "true".
                bool pdfa = new Boolean(settings.getProperty("pdfa", "false")).booleanValue();
                SetPdfaCheckBox(owner, new JCheckBox(Localizer.GetString("export.pdfA")));
                GetPdfaCheckBox(owner).setName("Vcb_PdfA");
                GetPdfaCheckBox(owner).setSelected(pdfa);
                add(new TitledSeparator(Localizer.GetString("export.pdfNavigation")), new GridBagConstraints(0, 0, 2, 1, 1.0, 0.0, 18, 2, new Insets(7, 0, 0, 0), 0, 0));
                add(GetPdfNavigationCombo(owner), new GridBagConstraints(0, 1, 1, 1, 0.0, 0.0, 18, 0, new Insets(10, 14, 0, 0), 0, 0));
                add(descriptionLabel, new GridBagConstraints(1, 1, 2, 1, 0.0, 0.0, 18, 0, new Insets(14, 10, 0, 0), 0, 0));
                add(new TitledSeparator(Localizer.GetString("export.pdfa-titel")), new GridBagConstraints(0, 2, 2, 1, 1.0, 0.0, 18, 2, new Insets(7, 0, 0, 0), 0, 0));
                add(GetPdfaCheckBox(owner), new GridBagConstraints(0, 3, 2, 1, 0.0, 1.0, 18, 2, new Insets(10, 11, 0, 0), 0, 0));
            }
        }

        /// <summary>
        /// Builds the PostScript card with three exclusive level radios stored in the static
        /// fields. The saved level is selected, and level 3 is used when the value is missing,
        /// unparsable or not 1 or 2. The radios get no listener because no other control depends on
        /// them.
        /// </summary>
        internal sealed class PostScriptOptionsPanel : JPanel
        {
            private ButtonGroup group;
            private ExportDialog owner;

            public PostScriptOptionsPanel(ExportDialog owner, ActionListener listener)
            {
                this.owner = owner;
                setLayout(new GridBagLayout());
                setBorder(GetPanelBorder());
                SetPsLevel1Radio(new JRadioButton(Localizer.GetString("export.psLevel1")));
                GetPsLevel1Radio().setName("Vrb_PsLevel1");
                SetPsLevel2Radio(new JRadioButton(Localizer.GetString("export.psLevel2")));
                GetPsLevel2Radio().setName("Vrb_PsLevel2");
                SetPsLevel3Radio(new JRadioButton(Localizer.GetString("export.psLevel3")));
                GetPsLevel3Radio().setName("Vrb_PsLevel3");
                int level;
                try
                {
                    level = Integer.parseInt(GetSettings(owner).getProperty("level", "3"));
                }
                catch (NumberFormatException)
                {
                    level = 3;
                }
                switch (level)
                {
                    case 1:
                        GetPsLevel1Radio().setSelected(true);
                        break;
                    case 2:
                        GetPsLevel2Radio().setSelected(true);
                        break;
                    default:
                        GetPsLevel3Radio().setSelected(true);
                        break;
                }
                // The group is formed after one radio has been selected; ButtonGroup accepts this
                // because only one button is selected.
                group = new ButtonGroup();
                group.add(GetPsLevel1Radio());
                group.add(GetPsLevel2Radio());
                group.add(GetPsLevel3Radio());
                add(new TitledSeparator(Localizer.GetString("export.psLevel")), new GridBagConstraints(0, 0, 1, 1, 1.0, 0.0, 18, 2, new Insets(7, 0, 0, 0), 0, 0));
                add(GetPsLevel1Radio(), new GridBagConstraints(0, 1, 1, 1, 0.0, 0.0, 18, 2, new Insets(5, 10, 0, 0), 0, 0));
                add(GetPsLevel2Radio(), new GridBagConstraints(0, 2, 1, 1, 0.0, 0.0, 18, 2, new Insets(5, 10, 0, 0), 0, 0));
                add(GetPsLevel3Radio(), new GridBagConstraints(0, 3, 1, 1, 0.0, 1.0, 18, 2, new Insets(5, 10, 0, 0), 0, 0));
            }
        }

        /// <summary>
        /// Builds the text card: newline style, a page-break mode with a free-text option, and an
        /// encoding combo listing every charset name and alias.
        /// </summary>
        internal sealed class TextOptionsPanel : JPanel
        {
            private ExportDialog owner;
            private ButtonGroup pageBreakGroup;
            private string[] newlineItems;

            public TextOptionsPanel(ExportDialog owner, ActionListener listener)
            {
                this.owner = owner;
                Properties settings = GetSettings(owner);
                // The item order matches the CRLF, CR and LF mapping in ApplyAndClose.
                newlineItems = new string[] { "Windows", "Mac OS", "Unix" };
                setLayout(new GridBagLayout());
                setBorder(GetPanelBorder());
                SetNewlineCombo(owner, new JComboBox(newlineItems));
                GetNewlineCombo(owner).setMinimumSize(GetNewlineCombo(owner).getPreferredSize());
                // A missing newline setting makes parseInt throw, which gives -1 and triggers
                // detection from os.name: "win" selects Windows, "mac" selects Mac OS, and
                // anything else selects Unix. For example, "Windows 11" becomes "windows 11" and
                // selects index 0.
                int newline;
                try
                {
                    newline = Integer.parseInt(settings.getProperty("newline"));
                }
                catch (NumberFormatException)
                {
                    newline = -1;
                }
                if (newline != -1)
                {
                    GetNewlineCombo(owner).setSelectedIndex(newline);
                }
                else
                {
                    string osName;
                    try
                    {
                        osName = java.lang.System.getProperty("os.name").ToLower();
                    }
                    catch (System.Exception)
                    {
                        // If os.name cannot be read or is absent, the Windows style is chosen.
                        osName = "win";
                    }
                    if (osName.IndexOf("win") != -1)
                    {
                        GetNewlineCombo(owner).setSelectedIndex(0);
                    }
                    else if (osName.IndexOf("mac") != -1)
                    {
                        GetNewlineCombo(owner).setSelectedIndex(1);
                    }
                    else
                    {
                        GetNewlineCombo(owner).setSelectedIndex(2);
                    }
                }
                // All three page-break radios report clicks to the dialog, which enables the
                // "other" field only for the "other" radio.
                SetPageBreakLineRadio(owner, new JRadioButton(Localizer.GetString("export.pageBreak_Line")));
                GetPageBreakLineRadio(owner).setName("Vrb_PageBreakLine");
                GetPageBreakLineRadio(owner).addActionListener(listener);
                SetPageBreakFormFeedRadio(owner, new JRadioButton(Localizer.GetString("export.pageBreak_StrgL")));
                GetPageBreakFormFeedRadio(owner).setName("Vrb_PageBreakStrgL");
                GetPageBreakFormFeedRadio(owner).addActionListener(listener);
                SetPageBreakOtherRadio(owner, new JRadioButton(Localizer.GetString("export.other")));
                GetPageBreakOtherRadio(owner).setName("Vrb_PageBreakOther");
                GetPageBreakOtherRadio(owner).addActionListener(listener);
                pageBreakGroup = new ButtonGroup();
                pageBreakGroup.add(GetPageBreakLineRadio(owner));
                pageBreakGroup.add(GetPageBreakFormFeedRadio(owner));
                pageBreakGroup.add(GetPageBreakOtherRadio(owner));
                SetPageBreakOtherField(owner, new JTextField());
                GetPageBreakOtherField(owner).setName("Vtf_PageBreakOther");
                GetPageBreakOtherField(owner).setColumns(10);
                GetPageBreakOtherField(owner).setEditable(false);
                GetPageBreakOtherField(owner).setEnabled(false);
                GetPageBreakOtherField(owner).setMinimumSize(GetPageBreakOtherField(owner).getPreferredSize());
                // pagebreak 1 selects form feed. pagebreak 2 selects "other" with its saved text
                // and an enabled field. 0, a missing value or an unparsable value selects the line
                // option.
                int pageBreak;
                try
                {
                    pageBreak = Integer.parseInt(settings.getProperty("pagebreak", "0"));
                }
                catch (NumberFormatException)
                {
                    pageBreak = 0;
                }
                switch (pageBreak)
                {
                    case 1:
                        GetPageBreakFormFeedRadio(owner).setSelected(true);
                        break;
                    case 2:
                        GetPageBreakOtherRadio(owner).setSelected(true);
                        GetPageBreakOtherField(owner).setText(settings.getProperty("pagebreak_Other", ""));
                        GetPageBreakOtherField(owner).setEditable(true);
                        GetPageBreakOtherField(owner).setEnabled(true);
                        break;
                    default:
                        GetPageBreakLineRadio(owner).setSelected(true);
                        break;
                }
                // The HashSet drops names that appear both as a display name and as an alias.
                // Sorting uses the natural String order, so uppercase names come before lowercase
                // ones.
                HashSet encodingNames = new HashSet();
                // Charset.availableCharsets lists every charset that the running Java runtime
                // supports.
                Iterator iterator = Charset.availableCharsets().entrySet().iterator();
                while (iterator.hasNext())
                {
                    Map.Entry entry = (Map.Entry)iterator.next();
                    Charset charset = (Charset)entry.getValue();
                    encodingNames.add(charset.displayName());
                    encodingNames.addAll(charset.aliases());
                }
                object[] encodings = encodingNames.toArray();
                Arrays.sort(encodings);
                SetEncodingCombo(owner, new JComboBox(encodings));
                new AutoCompleteBinder(GetEncodingCombo(owner));
                GetEncodingCombo(owner).setName("Vtf_Codepage");
                // Preselects the saved encoding, or the platform default when none is saved.
                GetEncodingCombo(owner).setSelectedItem(settings.getProperty("encoding", new OutputStreamWriter(java.lang.System.@out).getEncoding()));
                GetEncodingCombo(owner).setMinimumSize(GetEncodingCombo(owner).getPreferredSize());
                add(new TitledSeparator(Localizer.GetString("export.newline")), new GridBagConstraints(0, 0, 4, 1, 1.0, 0.0, 18, 2, new Insets(7, 0, 0, 0), 0, 0));
                add(GetNewlineCombo(owner), new GridBagConstraints(0, 1, 2, 1, 0.0, 0.0, 18, 0, new Insets(10, 14, 0, 0), 0, 0));
                add(new TitledSeparator(Localizer.GetString("export.pagebreak")), new GridBagConstraints(0, 2, 4, 1, 1.0, 0.0, 18, 2, new Insets(10, 0, 0, 0), 0, 0));
                add(GetPageBreakLineRadio(owner), new GridBagConstraints(0, 3, 1, 1, 0.0, 0.0, 10, 2, new Insets(10, 10, 0, 0), 0, 0));
                add(GetPageBreakFormFeedRadio(owner), new GridBagConstraints(1, 3, 1, 1, 0.0, 0.0, 10, 2, new Insets(10, 10, 0, 0), 0, 0));
                add(GetPageBreakOtherRadio(owner), new GridBagConstraints(2, 3, 1, 1, 0.0, 0.0, 10, 2, new Insets(10, 10, 0, 0), 0, 0));
                add(GetPageBreakOtherField(owner), new GridBagConstraints(3, 3, 1, 1, 1.0, 0.0, 17, 0, new Insets(10, 0, 0, 0), 0, 0));
                add(new TitledSeparator(Localizer.GetString("export.codepage")), new GridBagConstraints(0, 4, 4, 1, 1.0, 0.0, 18, 2, new Insets(10, 0, 0, 0), 0, 0));
                add(GetEncodingCombo(owner), new GridBagConstraints(0, 5, 4, 1, 0.0, 1.0, 18, 0, new Insets(10, 14, 0, 0), 0, 0));
            }
        }

        /// <summary>
        /// Builds the spreadsheet card: truncation, cell distribution, first group as sheets, and
        /// outline group level, all preset from settings.
        /// </summary>
        internal sealed class XlsOptionsPanel : JPanel
        {
            private ExportDialog owner;
            private JLabel groupLevelLabel;
            private JLabel cellTruncateLabel;
            private JLabel cellDistributionLabel;
            private string[] truncateItems;
            private string[] distributionItems;
            private string[] groupLevels;

            public XlsOptionsPanel(ExportDialog owner, ActionListener listener)
            {
                this.owner = owner;
                Properties settings = GetSettings(owner);
                // The last item of each combo is the server default: index 2 for truncation and 6
                // for distribution. It is used when no value is saved, and ApplyAndClose writes no
                // entry for it.
                truncateItems = new string[]
                {
                    Localizer.GetString("yes"),
                    Localizer.GetString("no"),
                    Localizer.GetString("export.serverdefault")
                };
                distributionItems = new string[]
                {
                    Localizer.GetString("export.staticlayout"),
                    Localizer.GetString("export.oneline"),
                    Localizer.GetString("export.linebreak"),
                    Localizer.GetString("export.multicells"),
                    Localizer.GetString("export.mergecells"),
                    Localizer.GetString("export.singlecell"),
                    Localizer.GetString("export.serverdefault")
                };
                // Each group level is labelled with its own index, so index and label always
                // agree.
                groupLevels = new string[] { "0", "1", "2", "3", "4", "5", "6", "7" };
                setLayout(new GridBagLayout());
                setBorder(GetPanelBorder());
                cellTruncateLabel = new JLabel(Localizer.GetString("export.cellTruncatingBehaviour"));
                cellTruncateLabel.setToolTipText(Localizer.GetString("export.cellTruncatingBehaviourToolTip"));
                SetCellTruncateCombo(owner, new JComboBox(truncateItems));
                GetCellTruncateCombo(owner).setToolTipText(Localizer.GetString("export.cellTruncatingBehaviourToolTip"));
                GetCellTruncateCombo(owner).setMinimumSize(GetCellTruncateCombo(owner).getPreferredSize());
                cellDistributionLabel = new JLabel(Localizer.GetString("export.cellDistribution"));
                cellDistributionLabel.setToolTipText(Localizer.GetString("export.cellDistributionToolTip"));
                SetCellDistributionCombo(owner, new JComboBox(distributionItems));
                GetCellDistributionCombo(owner).setToolTipText(Localizer.GetString("export.cellDistributionToolTip"));
                GetCellDistributionCombo(owner).setMinimumSize(GetCellDistributionCombo(owner).getPreferredSize());
                SetFirstGroupAsSheetsCheckBox(owner, new JCheckBox(Localizer.GetString("export.firstGroupAsSheets")));
                GetFirstGroupAsSheetsCheckBox(owner).setToolTipText(Localizer.GetString("export.firstGroupAsSheetsToolTip"));
                GetFirstGroupAsSheetsCheckBox(owner).setName("Vcb_FirstGroupAsSheets");
                groupLevelLabel = new JLabel(Localizer.GetString("export.groupLevels"));
                groupLevelLabel.setToolTipText(Localizer.GetString("export.groupLevelsToolTip"));
                SetGroupLevelCombo(owner, new JComboBox(groupLevels));
                GetGroupLevelCombo(owner).setToolTipText(Localizer.GetString("export.groupLevelsToolTip"));
                GetGroupLevelCombo(owner).setMinimumSize(GetGroupLevelCombo(owner).getPreferredSize());
                int cellTruncate;
                try
                {
                    // A missing celltruncate makes parseInt throw NumberFormatException, so the
                    // server-default index 2 is chosen.
                    cellTruncate = Integer.parseInt(settings.getProperty("celltruncate"));
                }
                catch (NumberFormatException)
                {
                    cellTruncate = 2;
                }
                GetCellTruncateCombo(owner).setSelectedIndex(cellTruncate);
                int cellDistribution;
                try
                {
                    // Likewise, a missing celldistribution selects index 6, the server default.
                    cellDistribution = Integer.parseInt(settings.getProperty("celldistribution"));
                }
                catch (NumberFormatException)
                {
                    cellDistribution = 6;
                }
                GetCellDistributionCombo(owner).setSelectedIndex(cellDistribution);
                GetFirstGroupAsSheetsCheckBox(owner).setSelected(new Boolean(settings.getProperty("firstGroupAsSheets", "false")).booleanValue());
                int groupLevel;
                try
                {
                    // A missing groupLevelIndex gives level 0, for which ApplyAndClose writes
                    // nothing.
                    groupLevel = Integer.parseInt(settings.getProperty("groupLevelIndex"));
                }
                catch (NumberFormatException)
                {
                    groupLevel = 0;
                }
                GetGroupLevelCombo(owner).setSelectedIndex(groupLevel);
                // Labels sit in column 0 and the combos start at column 4, so all three combos
                // line up. Anchor 18 is NORTHWEST, and weighty 1.0 on the last row takes up the
                // extra height.
                add(new TitledSeparator(Localizer.GetString("export.layout")), new GridBagConstraints(0, 0, 5, 1, 1.0, 0.0, 18, 2, new Insets(7, 0, 0, 0), 0, 0));
                add(cellTruncateLabel, new GridBagConstraints(0, 1, 1, 1, 0.0, 0.0, 18, 0, new Insets(13, 10, 0, 5), 0, 0));
                add(GetCellTruncateCombo(owner), new GridBagConstraints(4, 1, 3, 1, 0.0, 0.0, 18, 0, new Insets(10, 14, 0, 0), 0, 0));
                add(cellDistributionLabel, new GridBagConstraints(0, 2, 1, 1, 0.0, 0.0, 18, 0, new Insets(13, 10, 0, 5), 0, 0));
                add(GetCellDistributionCombo(owner), new GridBagConstraints(4, 2, 3, 1, 0.0, 0.0, 18, 0, new Insets(10, 14, 0, 0), 0, 0));
                add(GetFirstGroupAsSheetsCheckBox(owner), new GridBagConstraints(0, 3, 5, 1, 0.0, 0.0, 18, 2, new Insets(5, 10, 0, 0), 0, 0));
                add(new TitledSeparator(Localizer.GetString("export.outline")), new GridBagConstraints(0, 4, 5, 1, 1.0, 0.0, 18, 2, new Insets(7, 0, 0, 0), 0, 0));
                add(groupLevelLabel, new GridBagConstraints(0, 5, 3, 1, 0.0, 0.0, 18, 0, new Insets(13, 10, 0, 5), 0, 0));
                add(GetGroupLevelCombo(owner), new GridBagConstraints(4, 5, 1, 1, 0.0, 1.0, 18, 0, new Insets(10, 14, 0, 0), 0, 0));
            }
        }
    }
}
