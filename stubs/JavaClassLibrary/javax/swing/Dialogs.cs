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

		private static Frame rootFrame;

		private JDialog dialog;
		// The button's answer code; stays CLOSED_OPTION when the window is closed instead.
		private int answer = CLOSED_OPTION;

		// The pane: the message type's icon, the message, and a row of buttons for the option type.
		private JOptionPane(object message, int messageType, int optionType)
		{
			setLayout(new BorderLayout());
			JPanel body = new JPanel(new BorderLayout(8, 8));
			Icon icon = IconKey(messageType) == null ? null : UIManager.getIcon(IconKey(messageType));
			if (icon != null) body.add(new JLabel(icon), BorderLayout.WEST);
			JPanel messages = new JPanel();
			messages.setLayout(new BoxLayout(messages, BoxLayout.Y_AXIS));
			AddMessage(messages, message);
			body.add(messages, BorderLayout.CENTER);
			body.setBorder(BorderFactory.createEmptyBorder(10, 10, 5, 10));
			add(body, BorderLayout.CENTER);
			JPanel buttons = new JPanel(new FlowLayout(FlowLayout.CENTER));
			foreach (var (label, code) in Buttons(optionType))
			{
				JButton b = new JButton(label);
				b.addActionListener(new Answer(this, code));
				buttons.add(b);
			}
			add(buttons, BorderLayout.SOUTH);
		}

		public override string getUIClassID() => "OptionPaneUI";

		private static (string, int)[] Buttons(int optionType)
		{
			switch (optionType)
			{
				case YES_NO_OPTION: return new[] { ("Yes", YES_OPTION), ("No", NO_OPTION) };
				case YES_NO_CANCEL_OPTION: return new[] { ("Yes", YES_OPTION), ("No", NO_OPTION), ("Cancel", CANCEL_OPTION) };
				case OK_CANCEL_OPTION: return new[] { ("OK", OK_OPTION), ("Cancel", CANCEL_OPTION) };
				default: return new[] { ("OK", OK_OPTION) };
			}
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

		// A message may be a component, an icon, text (one label per line, HTML as one label) or an array of these.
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

		private sealed class Answer : java.lang.Object, ActionListener
		{
			private readonly JOptionPane pane;
			private readonly int code;

			internal Answer(JOptionPane pane, int code)
			{
				this.pane = pane;
				this.code = code;
			}

			public void actionPerformed(ActionEvent e)
			{
				pane.answer = code;
				pane.dialog?.setVisible(false);
			}
		}

		/// <summary>The frame or dialog holding the component, or the shared root frame.</summary>
		public static Window getWindowForComponent(Component c)
		{
			while (c != null && !(c is Frame) && !(c is Dialog)) c = c.getParent();
			return c as Window ?? getRootFrame();
		}

		public static Frame getRootFrame()
		{
			if (rootFrame == null) rootFrame = new Frame();
			return rootFrame;
		}

		public static void showMessageDialog(Component parentComponent, object message, string title, int messageType)
		{
			Show(parentComponent, message, title, DEFAULT_OPTION, messageType);
		}

		public static int showConfirmDialog(Component parentComponent, object message) => showConfirmDialog(parentComponent, message, "Select an Option", YES_NO_CANCEL_OPTION);

		public static int showConfirmDialog(Component parentComponent, object message, string title, int optionType)
		{
			return Show(parentComponent, message, title, optionType, QUESTION_MESSAGE);
		}

		// Shows the pane in a modal dialog over the parent's window and returns the chosen button's code.
		private static int Show(Component parent, object message, string title, int optionType, int messageType)
		{
			JOptionPane pane = new JOptionPane(message, messageType, optionType);
			Window owner = getWindowForComponent(parent);
			JDialog dialog = owner is Dialog d ? new JDialog(d, title, true) : new JDialog((Frame)owner, title, true);
			dialog.setDefaultCloseOperation(WindowConstants.DISPOSE_ON_CLOSE);
			dialog.setResizable(false);
			dialog.getContentPane().add(pane, BorderLayout.CENTER);
			dialog.pack();
			dialog.setLocationRelativeTo(parent);
			pane.dialog = dialog;
			dialog.show();
			dialog.dispose();
			return pane.answer;
		}
	}

	public class JFileChooser : JComponent
	{
		public const int CANCEL_OPTION = 1;
		public const int APPROVE_OPTION = 0;
		public const int ERROR_OPTION = -1;
		public const string DIRECTORY_CHANGED_PROPERTY = "directoryChanged";
		public const string SELECTED_FILE_CHANGED_PROPERTY = "SelectedFileChangedProperty";
		public const string FILE_FILTER_CHANGED_PROPERTY = "fileFilterChanged";
		public const string CHOOSABLE_FILE_FILTER_CHANGED_PROPERTY = "ChoosableFileFilterChangedProperty";
		public const string DIALOG_TITLE_CHANGED_PROPERTY = "DialogTitleChangedProperty";
		public const string FILE_SELECTION_MODE_CHANGED_PROPERTY = "fileSelectionChanged";

		private java.io.File currentDirectory;
		private java.io.File selectedFile;
		private readonly List<FileFilter> filters = new List<FileFilter>();
		private FileFilter fileFilter;
		private readonly FileFilter acceptAll = new AcceptAllFileFilter();
		private string dialogTitle;
		// Headless: the chooser lists no files, so the mode is only kept.
		private int fileSelectionMode;
		private JDialog dialog;
		private int returnValue = ERROR_OPTION;
		private readonly JLabel directoryLabel = new JLabel();
		private readonly JTextField fileNameField = new JTextField(24);
		private readonly JButton approveButton = new JButton();

		// The chooser: the folder on top; the file name, the approve button and Cancel below.
		public JFileChooser()
		{
			filters.Add(acceptAll);
			fileFilter = acceptAll;
			setLayout(new BorderLayout(4, 4));
			JButton cancelButton = new JButton("Cancel");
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
			setCurrentDirectory(null);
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

		// ---- directory and selection ----

		// A missing folder is ignored once there is one; no folder means the home folder; a file means its folder.
		public virtual void setCurrentDirectory(java.io.File dir)
		{
			java.io.File old = currentDirectory;
			if (dir != null && !dir.exists() && old != null) return;
			if (dir == null) dir = new java.io.File(java.lang.System.getProperty("user.home"));
			if (!dir.isDirectory() && dir.getParentFile() != null) dir = dir.getParentFile();
			currentDirectory = dir;
			directoryLabel.setText("Look In: " + dir.getPath());
			firePropertyChange(DIRECTORY_CHANGED_PROPERTY, old, currentDirectory);
		}

		public virtual java.io.File getSelectedFile() => selectedFile;

		// Choosing a file by its full path also moves to its folder.
		public virtual void setSelectedFile(java.io.File file)
		{
			java.io.File old = selectedFile;
			selectedFile = file;
			java.io.File parent = file?.getParentFile();
			if (parent != null && file.isAbsolute() && !parent.equals(currentDirectory)) setCurrentDirectory(parent);
			fileNameField.setText(file?.getName() ?? "");
			firePropertyChange(SELECTED_FILE_CHANGED_PROPERTY, old, selectedFile);
		}

		// ---- filters ----

		// An added filter becomes the current one.
		public virtual void addChoosableFileFilter(FileFilter filter)
		{
			if (filter != null && !filters.Contains(filter))
			{
				FileFilter[] old = getChoosableFileFilters();
				filters.Add(filter);
				firePropertyChange(CHOOSABLE_FILE_FILTER_CHANGED_PROPERTY, old, getChoosableFileFilters());
			}
			setFileFilter(filter);
		}

		// If the removed filter was the current one, the first one left (or none) takes its place.
		public virtual bool removeChoosableFileFilter(FileFilter f)
		{
			if (!filters.Contains(f)) return false;
			FileFilter[] old = getChoosableFileFilters();
			filters.Remove(f);
			if (fileFilter == f) setFileFilter(filters.Count > 0 ? filters[0] : null);
			firePropertyChange(CHOOSABLE_FILE_FILTER_CHANGED_PROPERTY, old, getChoosableFileFilters());
			return true;
		}

		// Back to the accept-all filter alone.
		public virtual void resetChoosableFileFilters()
		{
			FileFilter[] old = getChoosableFileFilters();
			filters.Clear();
			filters.Add(acceptAll);
			setFileFilter(acceptAll);
			firePropertyChange(CHOOSABLE_FILE_FILTER_CHANGED_PROPERTY, old, getChoosableFileFilters());
		}

		public virtual FileFilter[] getChoosableFileFilters() => filters.ToArray();
		public virtual FileFilter getAcceptAllFileFilter() => acceptAll;
		public virtual FileFilter getFileFilter() => fileFilter;

		// A selected file the new filter does not accept is unselected.
		public virtual void setFileFilter(FileFilter filter)
		{
			FileFilter old = fileFilter;
			fileFilter = filter;
			if (filter != null && selectedFile != null && !filter.accept(selectedFile)) setSelectedFile(null);
			firePropertyChange(FILE_FILTER_CHANGED_PROPERTY, old, fileFilter);
		}

		// ---- dialog ----

		public virtual void setDialogTitle(string dialogTitle)
		{
			string old = this.dialogTitle;
			this.dialogTitle = dialogTitle;
			dialog?.setTitle(dialogTitle);
			firePropertyChange(DIALOG_TITLE_CHANGED_PROPERTY, old, dialogTitle);
		}

		public virtual void setFileSelectionMode(int mode)
		{
			int old = fileSelectionMode;
			fileSelectionMode = mode;
			firePropertyChange(FILE_SELECTION_MODE_CHANGED_PROPERTY, old, mode);
		}

		public virtual int showOpenDialog(Component parent) => Show(parent, "Open");
		public virtual int showSaveDialog(Component parent) => Show(parent, "Save");

		// Shows the chooser in a modal dialog over the parent's window; returns how the dialog ended.
		private int Show(Component parent, string action)
		{
			if (dialog != null) return ERROR_OPTION;
			approveButton.setText(action);
			Window owner = JOptionPane.getWindowForComponent(parent);
			dialog = owner is Dialog d ? new JDialog(d, dialogTitle ?? action, true) : new JDialog((Frame)owner, dialogTitle ?? action, true);
			dialog.setComponentOrientation(getComponentOrientation());
			dialog.getContentPane().add(this, BorderLayout.CENTER);
			dialog.pack();
			dialog.setLocationRelativeTo(parent);
			dialog.addWindowListener(new CloseAsCancel(this));
			returnValue = ERROR_OPTION;
			dialog.show();
			dialog.getContentPane().removeAll();
			dialog.dispose();
			dialog = null;
			return returnValue;
		}

		private sealed class CloseAsCancel : WindowAdapter
		{
			private readonly JFileChooser chooser;
			internal CloseAsCancel(JFileChooser chooser) { this.chooser = chooser; }
			public override void windowClosing(WindowEvent e) => chooser.returnValue = CANCEL_OPTION;
		}

		// A typed name (relative to the current folder) wins over the selected file.
		public virtual void approveSelection()
		{
			string typed = fileNameField.getText();
			if (typed.Length > 0 && (selectedFile == null || selectedFile.getName() != typed))
			{
				java.io.File f = new java.io.File(typed);
				selectedFile = f.isAbsolute() ? f : new java.io.File(currentDirectory, typed);
			}
			returnValue = APPROVE_OPTION;
			dialog?.setVisible(false);
		}

		public virtual void cancelSelection()
		{
			returnValue = CANCEL_OPTION;
			dialog?.setVisible(false);
		}

		internal override string PictureText() => fileFilter != null ? "filter: " + fileFilter.getDescription() : null;
	}
}
