/*
 * Shows a modal error dialog for a Swing component, and also holds three small helpers that act on
 * a report progress panel. The public ShowError overloads choose a viewer context and the owning
 * Frame or Dialog, then build and show the dialog. Construction runs the string form of
 * InitDialog, which lays out an icon, an optional error code, the message, the buttons and a
 * hidden stack-trace pane, and records the texts in a Properties set. The exception form of
 * InitDialog works out the code, message and trace, hands them to the string form, and then adds
 * extra properties taken from a ViewerException. actionPerformed closes the dialog, toggles the
 * trace pane, or sends the properties to the context's ShowUrl after the user answers Yes.
 */
using IKVM.Attributes;
using IKVM.Runtime;
using java.awt;
using java.awt.@event;
using java.io;
using java.lang;
using javax.swing;
using javax.swing.@event;
using System.Runtime.CompilerServices;
namespace com.solrivik.viewer
{
	/// <summary>
	/// The dialog is the ActionListener for all three of its buttons. Every constructor passes true
	/// to the base, so the dialog is modal and setVisible(true) in ShowError blocks until it
	/// closes.
	/// </summary>
	[Implements(new string[] { "java.awt.event.ActionListener" })]
	[SourceFile("SourceFile")]
	[System.Serializable]
	public sealed class JErrorDialog : JDialog, java.util.EventListener, ActionListener
	{
		private JButton okButton;

		private JButton moreInfoButton;

		private JButton detailsButton;

		private JScrollPane stackTraceScrollPane;

		// A new set is built on each call to the string form of InitDialog. It holds message,
		// stacktrace and errnumber, plus extra keys when the error is a ViewerException, and the
		// whole set is passed to ShowUrl from the More Info button.
		private java.util.Properties errorProperties;

		// Used to centre the dialog and as the parent when an error raised inside actionPerformed
		// is reported.
		private Component parentComponent;

		private JScrollPane messageScrollPane;

		private ViewerContext viewerContext;

		// These static accessors expose private fields to other code in the assembly that has a
		// reference to the dialog.
		[LineNumberTable(50)]
		internal static ViewerContext GetViewerContext(JErrorDialog dialog)
		{
			return dialog.viewerContext;
		}

		[LineNumberTable(50)]
		internal static JButton GetOkButton(JErrorDialog dialog)
		{
			return dialog.okButton;
		}

		[LineNumberTable(50)]
		internal static JScrollPane GetMessageScrollPane(JErrorDialog dialog)
		{
			return dialog.messageScrollPane;
		}

		[LineNumberTable(50)]
		internal static JScrollPane GetStackTraceScrollPane(JErrorDialog dialog)
		{
			return dialog.stackTraceScrollPane;
		}

		[LineNumberTable(new byte[] { 76, 108, 103, 103, 107 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private JErrorDialog(ViewerContext context, Component parent, Dialog owner, string title, string message, string stackTrace)
			: base(owner, title, true)
		{
			this.viewerContext = context;
			this.parentComponent = parent;
			// Both fields must be set before InitDialog runs, because the layout code centres the
			// dialog on parentComponent.
			InitDialog(0, message, stackTrace);
		}

		[LineNumberTable(new byte[] { 41, 108, 103, 103, 104 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private JErrorDialog(ViewerContext context, Component parent, Dialog owner, string title, System.Exception exception)
			: base(owner, title, true)
		{
			this.viewerContext = context;
			this.parentComponent = parent;
			InitDialog(exception);
		}

		[LineNumberTable(new byte[] { 58, 108, 103, 103, 107, 107 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private JErrorDialog(ViewerContext context, Component parent, Frame owner, string title, string message, string stackTrace)
			: base(owner, title, true)
		{
			this.viewerContext = context;
			this.parentComponent = parent;
			((Component)this).setName("errordialog");
			InitDialog(0, message, stackTrace);
		}

		[LineNumberTable(new byte[] { 23, 108, 103, 103, 107, 104 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private JErrorDialog(ViewerContext context, Component parent, Frame owner, string title, System.Exception exception)
			: base(owner, title, true)
		{
			this.viewerContext = context;
			this.parentComponent = parent;
			((Component)this).setName("errordialog");
			InitDialog(exception);
		}

		[LineNumberTable(new byte[] { 121, 104, 142, 134, 103, 104, 159, 31, 159, 29 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void ShowError(Component c, string str1, string str2, string str3)
		{
			ViewerContext context;
			// Reuses the viewer's own context when the component is a SwingReportViewer; otherwise
			// a fresh SwingViewerContext is created.
			if (c is SwingReportViewer)
			{
				context = ((SwingReportViewer)c).ViewerContext;
			}
			else
			{
				context = new SwingViewerContext();
			}
			// A Frame owner goes to the Frame constructor. Any other result is cast to Dialog, so
			// that cast requires the window to be a Dialog.
			Window window = ViewerWidgets.FindParentWindow(c);
			JErrorDialog dialog;
			if (window is Frame)
			{
				dialog = new JErrorDialog(context, c, (Frame)window, str1, str2, str3);
			}
			else
			{
				dialog = new JErrorDialog(context, c, (Dialog)window, str1, str2, str3);
			}
			((Component)dialog).setVisible(true);
		}

		[LineNumberTable(new byte[] { 91, 104, 142, 134, 103, 104, 159, 26, 159, 24 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void ShowError(Component c, string str, System.Exception t)
		{
			ViewerContext context;
			if (c is SwingReportViewer)
			{
				context = ((SwingReportViewer)c).ViewerContext;
			}
			else
			{
				context = new SwingViewerContext();
			}
			Window window = ViewerWidgets.FindParentWindow(c);
			JErrorDialog dialog;
			if (window is Frame)
			{
				dialog = new JErrorDialog(context, c, (Frame)window, str, t);
			}
			else
			{
				dialog = new JErrorDialog(context, c, (Dialog)window, str, t);
			}
			((Component)dialog).setVisible(true);
		}

		[LineNumberTable(new byte[] { 110, 113 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void ShowError(Component c, System.Exception t)
		{
			// Uses the localized "errordialog.error" text as the title.
			ShowError(c, i18n.Localizer.GetString("errordialog.error"), t);
		}

		[LineNumberTable(new byte[] { 160, 146, 135, 105, 119, 251, 70, 103, 107, 138, 107, 99, 146, 99, 146, 105, 137, 117, 223, 1, 102, 119, 191, 45, 255, 16, 70, 255, 45, 70, 112, 103, 104, 108, 118, 237, 78, 118, 136, 214, 103, 104, 104, 104, 104, 141, 104, 105, 145, 177, 172, 223, 6, 103, 111, 191, 11, 122, 108, 108, 112, 142, 145, 122, 108, 110, 127, 20, 108, 121, 174, 135, 127, 6, 104, 104, 104, 104, 105, 177, 140, 191, 14, 134, 172, 235, 71 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private void InitDialog(int errorCode, string message, string stackTrace)
		{
			((JDialog)this).setDefaultCloseOperation(2);
			// Together with DISPOSE_ON_CLOSE, Escape is bound in the WHEN_IN_FOCUSED_WINDOW input
			// map, so it closes the dialog through CloseDialogAction whichever child has focus.
			KeyStroke keyStroke = KeyStroke.getKeyStroke(27, 0);
			((JComponent)((JDialog)this).getRootPane()).getInputMap(2)
				.put((object)keyStroke, (object)"escape");
			((JComponent)((JDialog)this).getRootPane()).getActionMap().put((object)"escape", (Action)new CloseDialogAction(this));
			Container contentPane = ((JDialog)this).getContentPane();
			contentPane.setLayout((LayoutManager)new GridBagLayout());
			// Insets of 8 pixels on the top, left and right, with none at the bottom, are shared
			// by most grid cells.
			Insets insets = new Insets(8, 8, 0, 8);
			errorProperties = new java.util.Properties();
			// These keys are stored only for non-null input, so a null message leaves "message"
			// absent from the properties while the dialog still shows an empty string.
			if (message != null)
			{
				errorProperties.setProperty("message", message);
			}
			if (stackTrace != null)
			{
				errorProperties.setProperty("stacktrace", stackTrace);
			}
			message = NullToEmpty(message);
			stackTrace = NullToEmpty(stackTrace);
			JLabel iconLabel = new JLabel(UIManager.getIcon((object)"OptionPane.errorIcon"));
			// The icon sits in column 1 and spans rows 1 to 3, anchored NORTH with no fill.
			contentPane.add((Component)iconLabel, (object)new GridBagConstraints(1, 1, 1, 3, (double)0f, (double)0f, 11, 0, insets, 0, 0));
			// A code of 0 means there is no error code, so the "Error: n" row is left out. For
			// example, a code of 42 adds the labels "Error:" and "42" in row 1 and the key
			// errnumber=42.
			if (errorCode != 0)
			{
				errorProperties.setProperty("errnumber", String.valueOf(errorCode));
				contentPane.add((Component)new JLabel(i18n.Localizer.GetString("errordialog.error") + ":"), (object)new GridBagConstraints(2, 1, 1, 1, (double)0f, (double)0f, 17, 0, insets, 0, 0));
				contentPane.add((Component)new JLabel(String.valueOf(errorCode)), (object)new GridBagConstraints(3, 1, 1, 1, (double)0f, (double)0f, 17, 0, insets, 0, 0));
			}
			contentPane.add((Component)new JLabel(i18n.Localizer.GetString("description") + ":"), (object)new GridBagConstraints(2, 3, 2, 1, (double)0f, (double)0f, 17, 0, insets, 0, 0));
			// The check is ordinal and case-sensitive, so only a message starting with lower-case
			// "<html>" is rendered as HTML; "<HTML>" goes to the plain text area.
			if (message.StartsWith("<html>", System.StringComparison.Ordinal))
			{
				JEditorPane editorPane = new JEditorPane();
				editorPane.setEditable(false);
				editorPane.setContentType("text/html");
				editorPane.setPreferredSize(new Dimension(500, 180));
				editorPane.addHyperlinkListener((HyperlinkListener)new HyperlinkHandler(this));
				// Tells the HTML editor kit to ignore a charset meta tag in the message instead of
				// trying to reload the document with that charset.
				editorPane.getDocument().putProperty((object)"IgnoreCharsetDirective", (object)java.lang.Boolean.TRUE);
				editorPane.setText(message);
				// The vertical scrollbar appears as needed and there is never a horizontal one.
				messageScrollPane = new JScrollPane((Component)editorPane, 20, 31);
			}
			else
			{
				JTextArea textArea = new JTextArea();
				textArea.setLineWrap(true);
				textArea.setWrapStyleWord(true);
				textArea.setText(message);
				textArea.setEditable(false);
				// Copying the label's background makes the read-only text area look like plain
				// dialog text rather than an input field.
				textArea.setBackground(iconLabel.getBackground());
				textArea.setRows(5);
				textArea.setColumns(45);
				textArea.setFont(UIManager.getFont((object)"OptionPane.messageFont"));
				messageScrollPane = new JScrollPane((Component)textArea, 20, 31);
				messageScrollPane.setBorder((javax.swing.border.Border)null);
			}
			// Row 4 spans columns 1 to 3 with fill BOTH and weight 1 on both axes, so the message
			// takes all extra space until the details pane is shown.
			contentPane.add((Component)messageScrollPane, (object)new GridBagConstraints(1, 4, 3, 1, (double)1f, (double)1f, 10, 1, insets, 0, 0));
			JPanel buttonPanel = new JPanel();
			// A right-aligned FlowLayout with 8-pixel gaps. The panel sits in row 5, anchored
			// EAST, with an 80-pixel left inset.
			buttonPanel.setLayout((LayoutManager)new FlowLayout(2, 8, 8));
			contentPane.add((Component)buttonPanel, (object)new GridBagConstraints(1, 5, 3, 1, (double)0f, (double)0f, 13, 0, new Insets(0, 80, 0, 0), 0, 0));
			okButton = new JButton(i18n.Localizer.GetString("ok"));
			okButton.addActionListener((ActionListener)this);
			okButton.setRequestFocusEnabled(true);
			((Component)okButton).setName("lib.solrivik.ok");
			buttonPanel.add((Component)okButton);
			((JDialog)this).getRootPane().setDefaultButton(okButton);
			moreInfoButton = new JButton(i18n.Localizer.GetString("errordialog.more_info"));
			moreInfoButton.addActionListener((ActionListener)this);
			buttonPanel.add((Component)moreInfoButton);
			detailsButton = new JButton(i18n.Localizer.GetString("errordialog.details") + " >>");
			detailsButton.addActionListener((ActionListener)this);
			// Details is enabled only when the trimmed trace has text, so a trace of only
			// whitespace such as "  \n" leaves it disabled.
			detailsButton.setEnabled(java.lang.String.instancehelper_trim(stackTrace).Length > 0);
			buttonPanel.add((Component)detailsButton);
			JTextArea stackTraceArea = new JTextArea();
			// A plain monospaced font two points smaller than the text area's default keeps trace
			// columns aligned.
			stackTraceArea.setFont(new Font("MONOSPACED", 0, ((Component)stackTraceArea).getFont().getSize() - 2));
			stackTraceArea.setText(stackTrace);
			stackTraceArea.setEditable(false);
			stackTraceArea.setBackground((Color)null);
			stackTraceArea.setRows(7);
			stackTraceArea.setColumns(45);
			// Unlike the message pane, this one allows a horizontal scrollbar so long trace lines
			// are not wrapped. The pane starts hidden, and actionPerformed toggles it.
			stackTraceScrollPane = new JScrollPane((Component)stackTraceArea, 20, 30);
			((JComponent)stackTraceScrollPane).setVisible(false);
			// Row 6 also has weight 1, so when the pane is visible it competes with the message
			// row for extra height.
			contentPane.add((Component)stackTraceScrollPane, (object)new GridBagConstraints(1, 6, 3, 1, (double)1f, (double)1f, 10, 1, new Insets(0, 8, 8, 8), 0, 0));
			((JDialog)this).pack();
			((JDialog)this).setLocationRelativeTo(parentComponent);
			// The dialog is packed and centred first; the scroll reset is then queued on the event
			// dispatch thread.
			SwingUtilities.invokeLater((java.lang.Runnable)new ScrollResetTask(this));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			160, 85, 167, 104, 142, 130, 107, 103, 136, 136,
			103, 99, 135, 110, 125, 125, 125, 125, 158, 147,
			102
		})]
		private void InitDialog(System.Exception exception)
		{
			((Component)this).setFocusable(true);
			// Exceptions that implement HasErrorCode supply their own code; any other exception
			// uses 0, which hides the code row.
			int errorCode;
			if (exception is HasErrorCode)
			{
				errorCode = ((HasErrorCode)exception).GetErrorCode();
			}
			else
			{
				errorCode = 0;
			}
			// For a ViewerException, the displayed message still comes from the wrapper, but
			// exception is replaced by its cause when one exists. That cause feeds the trace text
			// and the final PrintStackTrace. For example, a ViewerException wrapping an
			// IOException with a null ErrorVersion shows the wrapper's message with the
			// IOException's trace.
			if (exception is ViewerException)
			{
				ViewerException viewerException = (ViewerException)exception;
				if (Throwable.instancehelper_getCause(viewerException) != null)
				{
					exception = Throwable.instancehelper_getCause(viewerException);
				}
				// A non-null ErrorVersion is shown in the details pane in place of a generated
				// stack trace.
				string text = viewerException.ErrorVersion;
				if (text == null)
				{
					text = GetStackTraceText(exception);
				}
				InitDialog(errorCode, ViewerException.GetDisplayMessage(viewerException), text);
				// These properties must be set after InitDialog, because InitDialog replaces
				// errorProperties with a new set. The keys are written exactly as shown, each
				// paired with the member given here.
				errorProperties.setProperty("cc_version", NullToEmpty(viewerException.ErrorDetail));
				errorProperties.setProperty("format", NullToEmpty(viewerException.ErrorSource));
				errorProperties.setProperty("server_java_version", NullToEmpty(viewerException.ErrorContext));
				errorProperties.setProperty("os", NullToEmpty(viewerException.ErrorLocation));
				// String.valueOf stores the numeric ErrorLine as text.
				errorProperties.setProperty("cache", String.valueOf(viewerException.ErrorLine));
			}
			else
			{
				InitDialog(errorCode, ViewerException.GetDisplayMessage(exception), GetStackTraceText(exception));
			}
			// Prints the cause when it replaced the wrapper above, otherwise the original
			// exception.
			ViewerUtils.PrintStackTrace(exception);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 160, 132, 102, 103, 135 })]
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static string GetStackTraceText(System.Exception exception)
		{
			// Captures the Java-style printStackTrace output in memory and returns it as one
			// string.
			StringWriter stringWriter = new StringWriter();
			PrintWriter printWriter = new PrintWriter(stringWriter);
			Throwable.instancehelper_printStackTrace(exception, printWriter);
			return stringWriter.toString();
		}

		private string NullToEmpty(string value)
		{
			if (value == null)
			{
				return "";
			}
			return value;
		}

		[LineNumberTable(new byte[] { 160, 76, 114 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void ShowError(Component c, string str1, string str2)
		{
			// Uses the default localized title, with str1 as the message and str2 as the stack
			// trace.
			ShowError(c, i18n.Localizer.GetString("errordialog.error"), str1, str2);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			161, 40, 103, 105, 107, 172, 188, 102, 159, 66,
			159, 46, 102, 155, 108, 113, 109, 109, 127, 15,
			108, 142, 127, 15, 108, 140, 109, 218, 2, 98,
			141
		})]
		public void actionPerformed(ActionEvent ae)
		{
			try
			{
				object source = ae.getSource();
				// OK only disposes the dialog; nothing else is sent.
				if (source == okButton)
				{
					((Window)this).dispose();
					return;
				}
				if (source == moreInfoButton)
				{
					// A YES_NO confirm; a return of 0 is YES_OPTION, and any other answer returns
					// without sending anything.
					int answer = JOptionPane.showConfirmDialog((Component)this, i18n.Localizer.GetString("errordialog.confirm"), i18n.Localizer.GetString("errordialog.error"), 0);
					if (answer == 0)
					{
						// Adds the client's Java version, VM name, vendor and OS name and version
						// to the properties before they are passed to ShowUrl.
						errorProperties.setProperty("client_java_version", java.lang.System.getProperty("java.version") + "; " + java.lang.System.getProperty("java.vm.name", "") + "; " + java.lang.System.getProperty("java.vendor"));
						errorProperties.setProperty("client_os", java.lang.System.getProperty("os.name", "") + " " + java.lang.System.getProperty("os.version", ""));
						((Window)this).dispose();
						viewerContext.ShowUrl("http://support.example/external_services/cc_error/", errorProperties);
					}
					return;
				}
				if (source == detailsButton)
				{
					// GridBagLayout.getConstraints returns a copy, so the changed weighty only
					// takes effect through the setConstraints call below.
					GridBagLayout gridBagLayout = (GridBagLayout)((JDialog)this).getContentPane().getLayout();
					GridBagConstraints constraints = gridBagLayout.getConstraints((Component)messageScrollPane);
					if (((Component)stackTraceScrollPane).isVisible())
					{
						((AbstractButton)detailsButton).setText(i18n.Localizer.GetString("errordialog.details") + " >>");
						// Hiding the trace gives the message row its vertical weight of 1 back.
						constraints.weighty = 1.0;
						((JComponent)stackTraceScrollPane).setVisible(false);
					}
					else
					{
						((AbstractButton)detailsButton).setText(i18n.Localizer.GetString("errordialog.details") + " <<");
						// While the trace is shown, the message row's weight drops to 0, so the
						// extra height from pack goes to the trace pane.
						constraints.weighty = 0.0;
						((JComponent)stackTraceScrollPane).setVisible(true);
					}
					gridBagLayout.setConstraints((Component)messageScrollPane, constraints);
					((JDialog)this).pack();
				}
			}
			catch (System.Exception ex)
			{
				// Any failure while handling a button is mapped to a .NET exception and reported
				// in a new error dialog over the original parent component.
				System.Exception mapped = ByteCodeHelper.MapException<System.Exception>(ex, ByteCodeHelper.MapFlags.None);
				ShowError(parentComponent, mapped);
			}
		}
	}
	/// <summary>
	/// A Runnable that sets the progress bar maximum to 0, disables the status label and cancel
	/// button, then repaints the panel.
	/// </summary>
	[Implements(new string[] { "java.lang.Runnable" })]
	[SourceFile("SourceFile")]
	[Modifiers(Modifiers.Super)]
	internal sealed class DisableControlsTask : java.lang.Object, Runnable
	{
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private ReportProgressPanel progressPanel;

		[LineNumberTable(54)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal DisableControlsTask(ReportProgressPanel panel)
		{
			progressPanel = panel;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 5, 113, 113, 113, 107 })]
		public void run()
		{
			ReportProgressPanel.GetProgressBar(progressPanel).SetMaximum(0);
			((Component)ReportProgressPanel.GetStatusLabel(progressPanel)).setEnabled(false);
			((Component)ReportProgressPanel.GetCancelButton(progressPanel)).setEnabled(false);
			((Component)progressPanel).repaint();
		}
	}
	/// <summary>
	/// An action that cancels the most recently added running task, meaning the last element of the
	/// panel's list. It does nothing when the list is empty.
	/// </summary>
	[System.Serializable]
	[Modifiers(Modifiers.Super)]
	[SourceFile("SourceFile")]
	internal sealed class CancelLastActionCommand : ViewerAction
	{
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private ReportProgressPanel progressPanel;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(66)]
		internal CancelLastActionCommand(ReportProgressPanel panel, ReportViewer viewer, string text, string key, int type, int mnemonic, int accelerator, ActionPool pool)
			: base(viewer, text, key, type, mnemonic, accelerator, pool)
		{
			progressPanel = panel;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 17, 115, 159, 13 })]
		public override void actionPerformed(ActionEvent e)
		{
			if (ReportProgressPanel.GetRunningTasks(progressPanel).size() > 0)
			{
				((ProgressTask)ReportProgressPanel.GetRunningTasks(progressPanel).get(ReportProgressPanel.GetRunningTasks(progressPanel).size() - 1)).Cancel();
			}
		}
	}
	/// <summary>
	/// A Runnable that applies a progress maximum and enables the status label and cancel button
	/// only when that value is positive. For example, 5 sets the maximum to 5 and enables both; 0
	/// or a negative value disables them.
	/// </summary>
	[Implements(new string[] { "java.lang.Runnable" })]
	[SourceFile("SourceFile")]
	[Modifiers(Modifiers.Super)]
	internal sealed class SetControlsEnabledTask : java.lang.Object, Runnable
	{
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private ReportProgressPanel progressPanel;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private int progress;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(122)]
		internal SetControlsEnabledTask(ReportProgressPanel panel, int value)
		{
			progressPanel = panel;
			progress = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 73, 118, 121, 121 })]
		public void run()
		{
			ReportProgressPanel.GetProgressBar(progressPanel).SetMaximum(progress);
			((Component)ReportProgressPanel.GetStatusLabel(progressPanel)).setEnabled(progress > 0);
			((Component)ReportProgressPanel.GetCancelButton(progressPanel)).setEnabled(progress > 0);
		}
	}
}
