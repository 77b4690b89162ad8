// Stand-in for IKVM's Java class library (javax.swing.JOptionPane, JFileChooser, javax.swing.filechooser.FileFilter):
// the show...Dialog methods build a modal JDialog holding the message and one JButton per option (awt's Dialog blocks
// the caller until it is hidden), so a person's part is played by finding the window through Window.getWindows() and
// clicking a button; the file chooser's dialog ends with approveSelection or cancelSelection.
using System.Collections.Generic;
using java.awt;
using java.awt.@event;
using java.beans;

namespace javax.swing.filechooser
{
	public abstract class FileFilter : java.lang.Object
	{
		public abstract bool accept(java.io.File f);

		public abstract string getDescription();
	}
}

namespace javax.swing
{
	using javax.swing.filechooser;

	public class JOptionPane : JComponent
	{
		public static readonly object UNINITIALIZED_VALUE = "uninitializedValue";
		public const int DEFAULT_OPTION = -1;
		public const int YES_NO_OPTION = 0;
		public const int YES_NO_CANCEL_OPTION = 1;
		public const int OK_CANCEL_OPTION = 2;
		public const int YES_OPTION = 0;
		public const int NO_OPTION = 1;
		public const int CANCEL_OPTION = 2;
		public const int OK_OPTION = 0;
		public const int CLOSED_OPTION = -1;
		public const int ERROR_MESSAGE = 0;
		public const int INFORMATION_MESSAGE = 1;
		public const int WARNING_MESSAGE = 2;
		public const int QUESTION_MESSAGE = 3;
		public const int PLAIN_MESSAGE = -1;
		public const string ICON_PROPERTY = "icon";
		public const string MESSAGE_PROPERTY = "message";
		public const string VALUE_PROPERTY = "value";
		public const string OPTIONS_PROPERTY = "options";
		public const string INITIAL_VALUE_PROPERTY = "initialValue";
		public const string MESSAGE_TYPE_PROPERTY = "messageType";
		public const string OPTION_TYPE_PROPERTY = "optionType";
		public const string SELECTION_VALUES_PROPERTY = "selectionValues";
		public const string INITIAL_SELECTION_VALUE_PROPERTY = "initialSelectionValue";
		public const string INPUT_VALUE_PROPERTY = "inputValue";
		public const string WANTS_INPUT_PROPERTY = "wantsInput";

		private static Frame rootFrame;

		protected internal Icon icon;
		protected internal object message;
		protected internal object[] options;
		protected internal object initialValue;
		protected internal int messageType;
		protected internal int optionType;
		protected internal object value = UNINITIALIZED_VALUE;
		protected internal object[] selectionValues;
		protected internal object inputValue = UNINITIALIZED_VALUE;
		protected internal object initialSelectionValue;
		protected internal bool wantsInput;
		private Component inputComponent;

		public JOptionPane() : this("JOptionPane message") { }
		public JOptionPane(object message) : this(message, PLAIN_MESSAGE) { }
		public JOptionPane(object message, int messageType) : this(message, messageType, DEFAULT_OPTION) { }
		public JOptionPane(object message, int messageType, int optionType) : this(message, messageType, optionType, null) { }
		public JOptionPane(object message, int messageType, int optionType, Icon icon) : this(message, messageType, optionType, icon, null) { }
		public JOptionPane(object message, int messageType, int optionType, Icon icon, object[] options) : this(message, messageType, optionType, icon, options, null) { }

		public JOptionPane(object message, int messageType, int optionType, Icon icon, object[] options, object initialValue)
		{
			this.message = message;
			this.options = options;
			this.initialValue = initialValue;
			this.icon = icon;
			this.messageType = messageType;
			this.optionType = optionType;
			value = UNINITIALIZED_VALUE;
			inputValue = UNINITIALIZED_VALUE;
			Rebuild();
		}

		public override string getUIClassID() => "OptionPaneUI";

		public virtual object getMessage() => message;
		public virtual void setMessage(object newMessage) { object old = message; message = newMessage; firePropertyChange(MESSAGE_PROPERTY, old, newMessage); Rebuild(); }
		public virtual Icon getIcon() => icon;
		public virtual void setIcon(Icon newIcon) { Icon old = icon; icon = newIcon; firePropertyChange(ICON_PROPERTY, old, newIcon); Rebuild(); }
		public virtual object getValue() => value;

		public virtual void setValue(object newValue)
		{
			object old = value;
			value = newValue;
			firePropertyChange(VALUE_PROPERTY, old, newValue);
		}

		public virtual object[] getOptions() => options == null ? null : (object[])options.Clone();
		public virtual void setOptions(object[] newOptions) { object[] old = options; options = newOptions; firePropertyChange(OPTIONS_PROPERTY, old, newOptions); Rebuild(); }
		public virtual object getInitialValue() => initialValue;
		public virtual void setInitialValue(object newInitialValue) { object old = initialValue; initialValue = newInitialValue; firePropertyChange(INITIAL_VALUE_PROPERTY, old, newInitialValue); }
		public virtual int getMessageType() => messageType;
		public virtual void setMessageType(int newType) { int old = messageType; messageType = newType; firePropertyChange(MESSAGE_TYPE_PROPERTY, old, newType); Rebuild(); }
		public virtual int getOptionType() => optionType;
		public virtual void setOptionType(int newType) { int old = optionType; optionType = newType; firePropertyChange(OPTION_TYPE_PROPERTY, old, newType); Rebuild(); }
		public virtual object[] getSelectionValues() => selectionValues;

		public virtual void setSelectionValues(object[] newValues)
		{
			object[] old = selectionValues;
			selectionValues = newValues;
			firePropertyChange(SELECTION_VALUES_PROPERTY, old, newValues);
			if (newValues != null) setWantsInput(true);
			Rebuild();
		}

		public virtual object getInitialSelectionValue() => initialSelectionValue;
		public virtual void setInitialSelectionValue(object newValue) { object old = initialSelectionValue; initialSelectionValue = newValue; firePropertyChange(INITIAL_SELECTION_VALUE_PROPERTY, old, newValue); Rebuild(); }
		public virtual object getInputValue() => inputValue;
		public virtual void setInputValue(object newValue) { object old = inputValue; inputValue = newValue; firePropertyChange(INPUT_VALUE_PROPERTY, old, newValue); }
		public virtual bool getWantsInput() => wantsInput;
		public virtual void setWantsInput(bool newValue) { bool old = wantsInput; wantsInput = newValue; firePropertyChange(WANTS_INPUT_PROPERTY, old, newValue); Rebuild(); }

		public virtual void selectInitialValue()
		{
			if (inputComponent != null) inputComponent.requestFocus();
		}

		// The option buttons: the given options, or the standard ones for the option type with their answer codes.
		private List<(object label, object answer)> Buttons()
		{
			List<(object, object)> list = new List<(object, object)>();
			if (options != null && options.Length > 0)
			{
				foreach (object o in options) list.Add((o, o));
				return list;
			}
			switch (optionType)
			{
				case YES_NO_OPTION:
					list.Add(("Yes", java.lang.Integer.valueOf(YES_OPTION)));
					list.Add(("No", java.lang.Integer.valueOf(NO_OPTION)));
					break;
				case YES_NO_CANCEL_OPTION:
					list.Add(("Yes", java.lang.Integer.valueOf(YES_OPTION)));
					list.Add(("No", java.lang.Integer.valueOf(NO_OPTION)));
					list.Add(("Cancel", java.lang.Integer.valueOf(CANCEL_OPTION)));
					break;
				case OK_CANCEL_OPTION:
					list.Add(("OK", java.lang.Integer.valueOf(OK_OPTION)));
					list.Add(("Cancel", java.lang.Integer.valueOf(CANCEL_OPTION)));
					break;
				default:
					list.Add(("OK", java.lang.Integer.valueOf(OK_OPTION)));
					break;
			}
			return list;
		}

		private void Rebuild()
		{
			removeAll();
			setLayout(new BorderLayout());
			JPanel body = new JPanel(new BorderLayout(8, 8));
			if (icon != null || messageType != PLAIN_MESSAGE)
			{
				Icon shown = icon ?? UIManager.getIcon(IconKey(messageType));
				if (shown != null) body.add(new JLabel(shown), BorderLayout.WEST);
			}
			JPanel messages = new JPanel();
			messages.setLayout(new BoxLayout(messages, BoxLayout.Y_AXIS));
			AddMessage(messages, message);
			inputComponent = null;
			if (wantsInput)
			{
				if (selectionValues != null)
				{
					JComboBox combo = new JComboBox(selectionValues);
					if (initialSelectionValue != null) combo.setSelectedItem(initialSelectionValue);
					inputComponent = combo;
				}
				else
				{
					JTextField field = new JTextField(initialSelectionValue?.ToString() ?? "", 20);
					field.addActionListener(new ButtonAction(this, null, true));
					inputComponent = field;
				}
				messages.add(inputComponent);
			}
			body.add(messages, BorderLayout.CENTER);
			body.setBorder(BorderFactory.createEmptyBorder(10, 10, 5, 10));
			add(body, BorderLayout.CENTER);
			JPanel buttons = new JPanel(new FlowLayout(FlowLayout.CENTER));
			foreach (var (label, answer) in Buttons())
			{
				Component c;
				if (label is Component comp)
				{
					c = comp;
				}
				else
				{
					JButton b = label is Icon bi ? new JButton(bi) : new JButton(label?.ToString() ?? "");
					b.addActionListener(new ButtonAction(this, answer, false));
					c = b;
				}
				buttons.add(c);
			}
			add(buttons, BorderLayout.SOUTH);
			revalidate();
		}

		private static string IconKey(int messageType)
		{
			switch (messageType)
			{
				case ERROR_MESSAGE: return "OptionPane.errorIcon";
				case INFORMATION_MESSAGE: return "OptionPane.informationIcon";
				case WARNING_MESSAGE: return "OptionPane.warningIcon";
				case QUESTION_MESSAGE: return "OptionPane.questionIcon";
				default: return null;
			}
		}

		private static void AddMessage(Container target, object msg)
		{
			if (msg == null) return;
			if (msg is object[] many)
			{
				foreach (object m in many) AddMessage(target, m);
			}
			else if (msg is Component c)
			{
				target.add(c);
			}
			else if (msg is Icon i)
			{
				target.add(new JLabel(i));
			}
			else
			{
				string s = msg.ToString();
				if (s.StartsWith("<html", System.StringComparison.OrdinalIgnoreCase))
				{
					target.add(new JLabel(s));
				}
				else
				{
					foreach (string line in s.Replace("\r\n", "\n").Split('\n')) target.add(new JLabel(line));
				}
			}
		}

		private sealed class ButtonAction : java.lang.Object, ActionListener
		{
			private readonly JOptionPane pane;
			private readonly object answer;
			private readonly bool fromInput;

			internal ButtonAction(JOptionPane pane, object answer, bool fromInput)
			{
				this.pane = pane;
				this.answer = answer;
				this.fromInput = fromInput;
			}

			public void actionPerformed(ActionEvent e)
			{
				if (pane.wantsInput && pane.inputComponent != null)
				{
					bool cancelled = !fromInput && answer is java.lang.Integer i && (i.intValue() == CANCEL_OPTION || i.intValue() == NO_OPTION) && pane.options == null;
					if (!cancelled)
					{
						if (pane.inputComponent is JTextField tf) pane.setInputValue(tf.getText());
						else if (pane.inputComponent is JComboBox cb) pane.setInputValue(cb.getSelectedItem());
					}
				}
				pane.setValue(fromInput ? java.lang.Integer.valueOf(OK_OPTION) : answer);
			}
		}

		public virtual JDialog createDialog(Component parentComponent, string title)
		{
			Window window = getWindowForComponent(parentComponent);
			JDialog dialog = window is Frame f ? new JDialog(f, title, true) : window is Dialog d ? new JDialog(d, title, true) : new JDialog(getRootFrame(), title, true);
			dialog.setDefaultCloseOperation(JDialog.DISPOSE_ON_CLOSE);
			dialog.setResizable(false);
			Container contentPane = dialog.getContentPane();
			contentPane.setLayout(new BorderLayout());
			contentPane.add(this, BorderLayout.CENTER);
			dialog.pack();
			dialog.setLocationRelativeTo(parentComponent);
			DialogCloser closer = new DialogCloser(this, dialog);
			dialog.addWindowListener(closer);
			addPropertyChangeListener(closer);
			return dialog;
		}

		public virtual JDialog createDialog(string title) => createDialog(null, title);

		private sealed class DialogCloser : WindowAdapter, PropertyChangeListener
		{
			private readonly JOptionPane pane;
			private readonly JDialog dialog;
			private bool gotFocus;

			internal DialogCloser(JOptionPane pane, JDialog dialog)
			{
				this.pane = pane;
				this.dialog = dialog;
			}

			public override void windowClosing(WindowEvent we)
			{
				pane.setValue(null);
			}

			public override void windowClosed(WindowEvent e)
			{
				pane.removePropertyChangeListener(this);
			}

			public override void windowGainedFocus(WindowEvent we)
			{
				if (!gotFocus)
				{
					pane.selectInitialValue();
					gotFocus = true;
				}
			}

			public void propertyChange(PropertyChangeEvent evt)
			{
				if (dialog.isVisible() && evt.getSource() == pane && evt.getPropertyName() == VALUE_PROPERTY && evt.getNewValue() != null && evt.getNewValue() != UNINITIALIZED_VALUE)
				{
					dialog.setVisible(false);
				}
			}
		}

		public static Window getWindowForComponent(Component parentComponent)
		{
			if (parentComponent == null) return getRootFrame();
			if (parentComponent is Frame || parentComponent is Dialog) return (Window)parentComponent;
			return getWindowForComponent(parentComponent.getParent());
		}

		public static Frame getFrameForComponent(Component parentComponent)
		{
			if (parentComponent == null) return getRootFrame();
			if (parentComponent is Frame f) return f;
			return getFrameForComponent(parentComponent.getParent());
		}

		public static Frame getRootFrame()
		{
			if (rootFrame == null) rootFrame = new Frame();
			return rootFrame;
		}

		public static void setRootFrame(Frame newRootFrame) => rootFrame = newRootFrame;

		// ---- the static dialogs ----

		public static void showMessageDialog(Component parentComponent, object message) => showMessageDialog(parentComponent, message, "Message", INFORMATION_MESSAGE);

		public static void showMessageDialog(Component parentComponent, object message, string title, int messageType) => showMessageDialog(parentComponent, message, title, messageType, null);

		public static void showMessageDialog(Component parentComponent, object message, string title, int messageType, Icon icon)
		{
			showOptionDialog(parentComponent, message, title, DEFAULT_OPTION, messageType, icon, null, null);
		}

		public static int showConfirmDialog(Component parentComponent, object message) => showConfirmDialog(parentComponent, message, "Select an Option", YES_NO_CANCEL_OPTION);

		public static int showConfirmDialog(Component parentComponent, object message, string title, int optionType) => showConfirmDialog(parentComponent, message, title, optionType, QUESTION_MESSAGE);

		public static int showConfirmDialog(Component parentComponent, object message, string title, int optionType, int messageType) => showConfirmDialog(parentComponent, message, title, optionType, messageType, null);

		public static int showConfirmDialog(Component parentComponent, object message, string title, int optionType, int messageType, Icon icon)
		{
			return showOptionDialog(parentComponent, message, title, optionType, messageType, icon, null, null);
		}

		public static int showOptionDialog(Component parentComponent, object message, string title, int optionType, int messageType, Icon icon, object[] options, object initialValue)
		{
			JOptionPane pane = new JOptionPane(message, messageType, optionType, icon, options, initialValue);
			pane.setInitialValue(initialValue);
			pane.setComponentOrientation((parentComponent ?? getRootFrame()).getComponentOrientation());
			JDialog dialog = pane.createDialog(parentComponent, title);
			pane.selectInitialValue();
			dialog.show();
			dialog.dispose();
			object selectedValue = pane.getValue();
			if (selectedValue == null) return CLOSED_OPTION;
			if (options == null)
			{
				return selectedValue is java.lang.Integer i ? i.intValue() : CLOSED_OPTION;
			}
			for (int counter = 0; counter < options.Length; counter++)
			{
				if (options[counter].Equals(selectedValue)) return counter;
			}
			return CLOSED_OPTION;
		}

		public static string showInputDialog(object message) => showInputDialog(null, message);

		public static string showInputDialog(object message, object initialSelectionValue) => showInputDialog(null, message, initialSelectionValue);

		public static string showInputDialog(Component parentComponent, object message) => showInputDialog(parentComponent, message, "Input", QUESTION_MESSAGE);

		public static string showInputDialog(Component parentComponent, object message, object initialSelectionValue)
		{
			return (string)showInputDialog(parentComponent, message, "Input", QUESTION_MESSAGE, null, null, initialSelectionValue);
		}

		public static string showInputDialog(Component parentComponent, object message, string title, int messageType)
		{
			return (string)showInputDialog(parentComponent, message, title, messageType, null, null, null);
		}

		public static object showInputDialog(Component parentComponent, object message, string title, int messageType, Icon icon, object[] selectionValues, object initialSelectionValue)
		{
			JOptionPane pane = new JOptionPane(message, messageType, OK_CANCEL_OPTION, icon, null, null);
			pane.setWantsInput(true);
			pane.setSelectionValues(selectionValues);
			pane.setInitialSelectionValue(initialSelectionValue);
			JDialog dialog = pane.createDialog(parentComponent, title);
			pane.selectInitialValue();
			dialog.show();
			dialog.dispose();
			object value = pane.getInputValue();
			return value == UNINITIALIZED_VALUE ? null : value;
		}
	}

	public class JFileChooser : JComponent
	{
		public const int OPEN_DIALOG = 0;
		public const int SAVE_DIALOG = 1;
		public const int CUSTOM_DIALOG = 2;
		public const int CANCEL_OPTION = 1;
		public const int APPROVE_OPTION = 0;
		public const int ERROR_OPTION = -1;
		public const int FILES_ONLY = 0;
		public const int DIRECTORIES_ONLY = 1;
		public const int FILES_AND_DIRECTORIES = 2;
		public const string CANCEL_SELECTION = "CancelSelection";
		public const string APPROVE_SELECTION = "ApproveSelection";
		public const string DIRECTORY_CHANGED_PROPERTY = "directoryChanged";
		public const string SELECTED_FILE_CHANGED_PROPERTY = "SelectedFileChangedProperty";
		public const string SELECTED_FILES_CHANGED_PROPERTY = "SelectedFilesChangedProperty";
		public const string FILE_FILTER_CHANGED_PROPERTY = "fileFilterChanged";
		public const string CHOOSABLE_FILE_FILTER_CHANGED_PROPERTY = "ChoosableFileFilterChangedProperty";
		public const string DIALOG_TITLE_CHANGED_PROPERTY = "DialogTitleChangedProperty";
		public const string DIALOG_TYPE_CHANGED_PROPERTY = "DialogTypeChangedProperty";
		public const string FILE_SELECTION_MODE_CHANGED_PROPERTY = "fileSelectionChanged";
		public const string MULTI_SELECTION_ENABLED_CHANGED_PROPERTY = "MultiSelectionEnabledChangedProperty";
		public const string APPROVE_BUTTON_TEXT_CHANGED_PROPERTY = "ApproveButtonTextChangedProperty";
		public const string ACCEPT_ALL_FILE_FILTER_USED_CHANGED_PROPERTY = "acceptAllFileFilterUsedChanged";

		private java.io.File currentDirectory;
		private java.io.File selectedFile;
		private java.io.File[] selectedFiles = new java.io.File[0];
		private readonly List<FileFilter> filters = new List<FileFilter>();
		private FileFilter fileFilter;
		private readonly FileFilter acceptAll = new AcceptAllFileFilter();
		private bool useAcceptAllFileFilter = true;
		private string dialogTitle;
		private int dialogType = OPEN_DIALOG;
		private string approveButtonText;
		private int fileSelectionMode = FILES_ONLY;
		private bool multiSelectionEnabled;
		private bool fileHidingEnabled = true;
		private JDialog dialog;
		private int returnValue = ERROR_OPTION;
		private readonly List<ActionListener> actionListeners = new List<ActionListener>();
		private readonly JLabel directoryLabel = new JLabel();
		private readonly JTextField fileNameField = new JTextField(24);
		private readonly JButton approveButton = new JButton();
		private readonly JButton cancelButton = new JButton("Cancel");

		public JFileChooser() : this((java.io.File)null) { }

		public JFileChooser(string currentDirectoryPath) : this(currentDirectoryPath == null ? null : new java.io.File(currentDirectoryPath)) { }

		public JFileChooser(java.io.File currentDirectory)
		{
			filters.Add(acceptAll);
			fileFilter = acceptAll;
			setLayout(new BorderLayout(4, 4));
			JPanel south = new JPanel(new BorderLayout(4, 4));
			JPanel nameRow = new JPanel(new BorderLayout(4, 4));
			nameRow.add(new JLabel("File Name:"), BorderLayout.WEST);
			nameRow.add(fileNameField, BorderLayout.CENTER);
			south.add(nameRow, BorderLayout.NORTH);
			JPanel buttons = new JPanel(new FlowLayout(FlowLayout.RIGHT));
			buttons.add(approveButton);
			buttons.add(cancelButton);
			south.add(buttons, BorderLayout.SOUTH);
			add(directoryLabel, BorderLayout.NORTH);
			add(south, BorderLayout.SOUTH);
			approveButton.addActionListener(new ChooserButton(this, true));
			cancelButton.addActionListener(new ChooserButton(this, false));
			fileNameField.addActionListener(new ChooserButton(this, true));
			setCurrentDirectory(currentDirectory);
			UpdateApproveText();
		}

		public override string getUIClassID() => "FileChooserUI";

		private sealed class AcceptAllFileFilter : FileFilter
		{
			public override bool accept(java.io.File f) => true;
			public override string getDescription() => "All Files";
		}

		private sealed class ChooserButton : java.lang.Object, ActionListener
		{
			private readonly JFileChooser chooser;
			private readonly bool approve;
			internal ChooserButton(JFileChooser chooser, bool approve) { this.chooser = chooser; this.approve = approve; }

			public void actionPerformed(ActionEvent e)
			{
				if (approve) chooser.approveSelection();
				else chooser.cancelSelection();
			}
		}

		private void UpdateApproveText()
		{
			approveButton.setText(getApproveButtonText() ?? (dialogType == SAVE_DIALOG ? "Save" : "Open"));
		}

		// ---- directory and selection ----

		public virtual java.io.File getCurrentDirectory() => currentDirectory;

		public virtual void setCurrentDirectory(java.io.File dir)
		{
			java.io.File old = currentDirectory;
			if (dir != null && !dir.exists() && old != null) return;
			if (dir == null) dir = new java.io.File(java.lang.System.getProperty("user.home"));
			if (dir != null && !dir.isDirectory())
			{
				java.io.File parent = dir.getParentFile();
				if (parent != null) dir = parent;
			}
			currentDirectory = dir;
			directoryLabel.setText("Look In: " + (dir?.getPath() ?? ""));
			firePropertyChange(DIRECTORY_CHANGED_PROPERTY, old, currentDirectory);
		}

		public virtual void changeToParentDirectory()
		{
			java.io.File parent = currentDirectory?.getParentFile();
			if (parent != null) setCurrentDirectory(parent);
		}

		public virtual java.io.File getSelectedFile() => selectedFile;

		public virtual void setSelectedFile(java.io.File file)
		{
			java.io.File old = selectedFile;
			selectedFile = file;
			if (file != null)
			{
				java.io.File parent = file.getParentFile();
				if (file.isAbsolute() && parent != null && (currentDirectory == null || !parent.equals(currentDirectory)))
				{
					setCurrentDirectory(parent);
				}
				fileNameField.setText(file.getName());
			}
			else
			{
				fileNameField.setText("");
			}
			firePropertyChange(SELECTED_FILE_CHANGED_PROPERTY, old, selectedFile);
		}

		public virtual java.io.File[] getSelectedFiles() => (java.io.File[])selectedFiles.Clone();

		public virtual void setSelectedFiles(java.io.File[] files)
		{
			java.io.File[] old = selectedFiles;
			selectedFiles = files ?? new java.io.File[0];
			if (selectedFiles.Length > 0) setSelectedFile(selectedFiles[0]);
			firePropertyChange(SELECTED_FILES_CHANGED_PROPERTY, old, selectedFiles);
		}

		public virtual void ensureFileIsVisible(java.io.File f)
		{
		}

		public virtual void rescanCurrentDirectory()
		{
		}

		// ---- filters ----

		public virtual void addChoosableFileFilter(FileFilter filter)
		{
			if (filter != null && !filters.Contains(filter))
			{
				FileFilter[] old = getChoosableFileFilters();
				filters.Add(filter);
				firePropertyChange(CHOOSABLE_FILE_FILTER_CHANGED_PROPERTY, old, getChoosableFileFilters());
				if (fileFilter == null && filters.Count == 1) setFileFilter(filter);
			}
			setFileFilter(filter);
		}

		public virtual bool removeChoosableFileFilter(FileFilter f)
		{
			int index = filters.IndexOf(f);
			if (index < 0) return false;
			if (getFileFilter() == f)
			{
				FileFilter aaff = getAcceptAllFileFilter();
				if (isAcceptAllFileFilterUsed() && aaff != f) setFileFilter(aaff);
				else if (index > 0) setFileFilter(filters[0]);
				else if (filters.Count > 1) setFileFilter(filters[1]);
				else setFileFilter(null);
			}
			FileFilter[] old = getChoosableFileFilters();
			filters.Remove(f);
			firePropertyChange(CHOOSABLE_FILE_FILTER_CHANGED_PROPERTY, old, getChoosableFileFilters());
			return true;
		}

		public virtual void resetChoosableFileFilters()
		{
			FileFilter[] old = getChoosableFileFilters();
			setFileFilter(null);
			filters.Clear();
			if (isAcceptAllFileFilterUsed()) addChoosableFileFilter(getAcceptAllFileFilter());
			firePropertyChange(CHOOSABLE_FILE_FILTER_CHANGED_PROPERTY, old, getChoosableFileFilters());
		}

		public virtual FileFilter[] getChoosableFileFilters() => filters.ToArray();
		public virtual FileFilter getAcceptAllFileFilter() => acceptAll;
		public virtual bool isAcceptAllFileFilterUsed() => useAcceptAllFileFilter;

		public virtual void setAcceptAllFileFilterUsed(bool b)
		{
			bool old = useAcceptAllFileFilter;
			useAcceptAllFileFilter = b;
			if (!b) removeChoosableFileFilter(acceptAll);
			else
			{
				removeChoosableFileFilter(acceptAll);
				addChoosableFileFilter(acceptAll);
			}
			firePropertyChange(ACCEPT_ALL_FILE_FILTER_USED_CHANGED_PROPERTY, old, useAcceptAllFileFilter);
		}

		public virtual FileFilter getFileFilter() => fileFilter;

		public virtual void setFileFilter(FileFilter filter)
		{
			FileFilter old = fileFilter;
			fileFilter = filter;
			if (filter != null && selectedFile != null && !filter.accept(selectedFile) && !isMultiSelectionEnabled())
			{
				setSelectedFile(null);
			}
			firePropertyChange(FILE_FILTER_CHANGED_PROPERTY, old, fileFilter);
		}

		public virtual bool accept(java.io.File f) => f == null || fileFilter == null || fileFilter.accept(f);

		// ---- dialog settings ----

		public virtual void setDialogTitle(string dialogTitle)
		{
			string old = this.dialogTitle;
			this.dialogTitle = dialogTitle;
			dialog?.setTitle(dialogTitle);
			firePropertyChange(DIALOG_TITLE_CHANGED_PROPERTY, old, dialogTitle);
		}

		public virtual string getDialogTitle() => dialogTitle;

		public virtual void setDialogType(int dialogType)
		{
			if (this.dialogType == dialogType) return;
			if (dialogType != OPEN_DIALOG && dialogType != SAVE_DIALOG && dialogType != CUSTOM_DIALOG) throw new java.lang.IllegalArgumentException("Incorrect Dialog Type: " + dialogType);
			int old = this.dialogType;
			this.dialogType = dialogType;
			if (dialogType == OPEN_DIALOG || dialogType == SAVE_DIALOG) setApproveButtonText(null);
			firePropertyChange(DIALOG_TYPE_CHANGED_PROPERTY, old, dialogType);
			UpdateApproveText();
		}

		public virtual int getDialogType() => dialogType;

		public virtual void setApproveButtonText(string approveButtonText)
		{
			string old = this.approveButtonText;
			this.approveButtonText = approveButtonText;
			firePropertyChange(APPROVE_BUTTON_TEXT_CHANGED_PROPERTY, old, approveButtonText);
			UpdateApproveText();
		}

		public virtual string getApproveButtonText() => approveButtonText;

		public virtual void setFileSelectionMode(int mode)
		{
			if (mode != FILES_ONLY && mode != DIRECTORIES_ONLY && mode != FILES_AND_DIRECTORIES) throw new java.lang.IllegalArgumentException("Incorrect Mode for file selection: " + mode);
			int old = fileSelectionMode;
			fileSelectionMode = mode;
			firePropertyChange(FILE_SELECTION_MODE_CHANGED_PROPERTY, old, mode);
		}

		public virtual int getFileSelectionMode() => fileSelectionMode;
		public virtual bool isFileSelectionEnabled() => fileSelectionMode == FILES_ONLY || fileSelectionMode == FILES_AND_DIRECTORIES;
		public virtual bool isDirectorySelectionEnabled() => fileSelectionMode == DIRECTORIES_ONLY || fileSelectionMode == FILES_AND_DIRECTORIES;
		public virtual void setMultiSelectionEnabled(bool b) { bool old = multiSelectionEnabled; multiSelectionEnabled = b; firePropertyChange(MULTI_SELECTION_ENABLED_CHANGED_PROPERTY, old, b); }
		public virtual bool isMultiSelectionEnabled() => multiSelectionEnabled;
		public virtual bool isFileHidingEnabled() => fileHidingEnabled;
		public virtual void setFileHidingEnabled(bool b) { bool old = fileHidingEnabled; fileHidingEnabled = b; firePropertyChange("FileHidingChanged", old, b); }

		// ---- showing ----

		public virtual int showOpenDialog(Component parent)
		{
			setDialogType(OPEN_DIALOG);
			return showDialog(parent, null);
		}

		public virtual int showSaveDialog(Component parent)
		{
			setDialogType(SAVE_DIALOG);
			return showDialog(parent, null);
		}

		public virtual int showDialog(Component parent, string approveButtonText)
		{
			if (dialog != null) return ERROR_OPTION;
			if (approveButtonText != null)
			{
				setApproveButtonText(approveButtonText);
				setDialogType(CUSTOM_DIALOG);
			}
			dialog = createDialog(parent);
			dialog.addWindowListener(new CloseAsCancel(this));
			returnValue = ERROR_OPTION;
			rescanCurrentDirectory();
			dialog.show();
			firePropertyChange("JFileChooserDialogIsClosingProperty", dialog, null);
			dialog.getContentPane().removeAll();
			dialog.dispose();
			dialog = null;
			return returnValue;
		}

		private sealed class CloseAsCancel : WindowAdapter
		{
			private readonly JFileChooser chooser;
			internal CloseAsCancel(JFileChooser chooser) { this.chooser = chooser; }
			public override void windowClosing(WindowEvent e)
			{
				chooser.returnValue = CANCEL_OPTION;
			}
		}

		protected internal virtual JDialog createDialog(Component parent)
		{
			string title = getDialogTitle() ?? (dialogType == SAVE_DIALOG ? "Save" : "Open");
			Window window = JOptionPane.getWindowForComponent(parent);
			JDialog d = window is Frame f ? new JDialog(f, title, true) : window is Dialog dl ? new JDialog(dl, title, true) : new JDialog((Frame)null, title, true);
			d.setComponentOrientation(getComponentOrientation());
			Container contentPane = d.getContentPane();
			contentPane.setLayout(new BorderLayout());
			contentPane.add(this, BorderLayout.CENTER);
			d.pack();
			d.setLocationRelativeTo(parent);
			return d;
		}

		public virtual void approveSelection()
		{
			string typed = fileNameField.getText();
			if (typed != null && typed.Length > 0 && (selectedFile == null || selectedFile.getName() != typed))
			{
				java.io.File f = new java.io.File(typed);
				if (!f.isAbsolute() && currentDirectory != null) f = new java.io.File(currentDirectory, typed);
				selectedFile = f;
			}
			returnValue = APPROVE_OPTION;
			dialog?.setVisible(false);
			fireActionPerformed(APPROVE_SELECTION);
		}

		public virtual void cancelSelection()
		{
			returnValue = CANCEL_OPTION;
			dialog?.setVisible(false);
			fireActionPerformed(CANCEL_SELECTION);
		}

		public virtual void addActionListener(ActionListener l) { if (l != null) lock (actionListeners) actionListeners.Add(l); }
		public virtual void removeActionListener(ActionListener l) { lock (actionListeners) actionListeners.Remove(l); }
		public virtual ActionListener[] getActionListeners() { lock (actionListeners) return actionListeners.ToArray(); }

		protected internal virtual void fireActionPerformed(string command)
		{
			ActionListener[] copy = getActionListeners();
			ActionEvent e = new ActionEvent(this, ActionEvent.ACTION_PERFORMED, command, java.lang.System.currentTimeMillis(), 0);
			for (int i = copy.Length - 1; i >= 0; i--) copy[i].actionPerformed(e);
		}

		public virtual string getName(java.io.File f) => f?.getName();
		public virtual string getDescription(java.io.File f) => f?.getName();
		public virtual bool isTraversable(java.io.File f) => f != null && f.isDirectory();

		internal override string PictureText() => fileFilter != null ? "filter: " + fileFilter.getDescription() : null;
	}
}
