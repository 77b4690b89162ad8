using System;
using System.Runtime.Serialization;
using java.awt;
using java.awt.@event;
using javax.swing;
using com.solrivik.viewer.i18n;
using com.solrivik.viewer.widgets;

namespace com.solrivik.viewer
{
	[Serializable]
	public class VersionDialog : JDialog
	{
		/// <summary>
		/// Becomes the root pane's default button, so Enter triggers it.
		/// </summary>
		private JButton okButton;

		private JLabel ccVersionLabel;

		private JLabel ccVersionValue;

		private JLabel viewerVersionLabel;

		private JLabel viewerVersionValue;

		private JLabel javaVersionLabel;

		private JLabel javaVersionValue;

		private JLabel javaVmLabel;

		private JLabel javaVmValue;

		private JLabel protocolVersionLabel;

		private JLabel protocolVersionValue;

		private JLabel copyrightLabel;

		/// <summary>
		/// Bound to Escape in InitializeComponents; it hides the dialog rather than disposing it.
		/// </summary>
		private javax.swing.Action escapeAction;

		public override void setVisible(bool visible)
		{
			// The versions are reread only when showing, so a version that was null at
			// construction is now replaced, for example by "unknown".
			if (visible)
			{
				if (ViewerUtils.GetCCVersion() != null)
				{
					this.ccVersionValue.setText(ViewerUtils.GetCCVersion());
				}
				else
				{
					this.ccVersionValue.setText("unknown");
				}
				if (ViewerUtils.GetProtocolVersion() != null)
				{
					this.protocolVersionValue.setText(ViewerUtils.GetProtocolVersion());
				}
				else
				{
					this.protocolVersionValue.setText("unknown");
				}
				// Centred again on every show, so the dialog follows the owner's current position.
				this.setLocationRelativeTo(this.getParent());
			}
			base.setVisible(visible);
		}

		private void InitializeComponents()
		{
			this.setTitle(Localizer.GetString("info"));
			JPanel jpanel = new JPanel();
			jpanel.setLayout(new GridBagLayout());
			JPanel jpanel2 = new JPanel();
			jpanel2.setLayout(new GridBagLayout());
			// Shared by every version row: 5 pixels above, and 10 to the left and right.
			Insets insets = new Insets(5, 10, 0, 10);
			this.ccVersionLabel.setName("VlblCCVersion");
			this.viewerVersionLabel.setName("VlblViewerVersion");
			this.ccVersionValue.setName("ccVersionValue");
			this.javaVersionLabel.setName("VlblJavaVersion");
			this.protocolVersionValue.setName("VlblprotocolVersion");
			this.copyrightLabel.setName("VlblCopyright");
			// Reading system properties can throw a SecurityException under a security manager.
			// The text then stays empty, and the row is left out below. If only the VM line fails,
			// the Java version row still appears.
			try
			{
				this.javaVersionValue.setText(java.lang.System.getProperty("java.version") + " (" + java.lang.System.getProperty("java.vendor") + ")");
				this.javaVmValue.setText(java.lang.System.getProperty("java.vm.version") + " (" + java.lang.System.getProperty("java.vm.name") + ")");
			}
			catch (System.Exception ex)
			{
				ViewerUtils.PrintStackTrace(ex);
			}
			// Column 0 holds labels and column 1 values. Anchor 18 is NORTHWEST and fill 0 is
			// NONE, so each cell sits at the top left of its area.
			jpanel2.add(this.ccVersionLabel, new GridBagConstraints(0, 1, 1, 1, 1.0, 0.0, 18, 0, insets, 0, 0));
			jpanel2.add(this.ccVersionValue, new GridBagConstraints(1, 1, 1, 1, 1.0, 0.0, 18, 0, insets, 0, 0));
			jpanel2.add(this.viewerVersionLabel, new GridBagConstraints(0, 2, 1, 1, 1.0, 0.0, 18, 0, insets, 0, 0));
			jpanel2.add(this.viewerVersionValue, new GridBagConstraints(1, 2, 1, 1, 1.0, 0.0, 18, 0, insets, 0, 0));
			jpanel2.add(this.protocolVersionValue, new GridBagConstraints(1, 3, 1, 1, 1.0, 0.0, 18, 0, insets, 0, 0));
			jpanel2.add(this.protocolVersionLabel, new GridBagConstraints(0, 3, 1, 1, 1.0, 0.0, 18, 0, insets, 0, 0));
			// Example: if both properties are unreadable, javaVersionValue stays "", rows 4 and 5
			// are never added, and the grid ends at row 3.
			if (this.javaVersionValue.getText().Length != 0)
			{
				jpanel2.add(this.javaVersionLabel, new GridBagConstraints(0, 4, 1, 1, 1.0, 0.0, 18, 0, insets, 0, 0));
				jpanel2.add(this.javaVersionValue, new GridBagConstraints(1, 4, 1, 1, 1.0, 0.0, 18, 0, insets, 0, 0));
			}
			if (this.javaVmValue.getText().Length != 0)
			{
				jpanel2.add(this.javaVmLabel, new GridBagConstraints(0, 5, 1, 1, 1.0, 0.0, 18, 0, insets, 0, 0));
				jpanel2.add(this.javaVmValue, new GridBagConstraints(1, 5, 1, 1, 1.0, 0.0, 18, 0, insets, 0, 0));
			}
			jpanel.add(jpanel2, new GridBagConstraints(0, 2, 1, 1, 1.0, 0.0, 10, 0, new Insets(5, 0, 0, 0), 0, 0));
			jpanel.add(this.copyrightLabel, new GridBagConstraints(0, 3, 1, 1, 1.0, 1.0, 16, 0, new Insets(20, 10, 3, 10), 0, 0));
			jpanel.add(new TitledSeparator(), new GridBagConstraints(0, 4, 1, 1, 1.0, 0.0, 10, 2, new Insets(0, 10, 0, 10), 0, 0));
			jpanel.add(this.okButton, new GridBagConstraints(0, 5, 1, 1, 1.0, 0.0, 13, 0, new Insets(10, 10, 10, 10), 0, 0));
			this.okButton.setDefaultCapable(true);
			this.okButton.addActionListener(new ViewerHideListener(this));
			// Key code 27 is Escape, and input map 2 is WHEN_IN_FOCUSED_WINDOW, so Escape works
			// whichever component has focus.
			KeyStroke keyStroke = KeyStroke.getKeyStroke(27, 0);
			InputMap inputMap = jpanel.getInputMap(2);
			inputMap.put(keyStroke, "escape");
			jpanel.getActionMap().put("escape", this.escapeAction);
			// This must come before the getRootPane call below, because the button has a root pane
			// only once its panel is inside the dialog.
			base.getContentPane().add(jpanel);
			this.okButton.getRootPane().setDefaultButton(this.okButton);
			// Packing first gives the dialog its size before it is centred on its owner.
			this.pack();
			this.setLocationRelativeTo(this.getParent());
		}

		/// <summary>
		/// The true argument makes the dialog modal. The fields are set before
		/// InitializeComponents, which dereferences them.
		/// </summary>
		public VersionDialog(Dialog owner) : base(owner, true)
		{
			this.okButton = new JButton(Localizer.GetString("ok"));
			this.ccVersionLabel = new JLabel(Localizer.GetString("VersionInfo.cc"));
			this.ccVersionValue = new JLabel(ViewerUtils.GetCCVersion());
			this.viewerVersionLabel = new JLabel(Localizer.GetString("VersionInfo.viewer"));
			this.viewerVersionValue = new JLabel(SwingReportViewer.GetVersion());
			this.javaVersionLabel = new JLabel(Localizer.GetString("VersionInfo.java"));
			this.javaVersionValue = new JLabel("");
			this.javaVmLabel = new JLabel(Localizer.GetString("VersionInfo.javaVM"));
			this.javaVmValue = new JLabel("");
			this.protocolVersionLabel = new JLabel(Localizer.GetString("VersionInfo.protocol"));
			this.protocolVersionValue = new JLabel(ViewerUtils.GetProtocolVersion());
			this.copyrightLabel = new JLabel("Copyright 2002-2011 Sample Software, Example City");
			this.escapeAction = new HideDialogAction(this);
			this.InitializeComponents();
		}

		public VersionDialog(Frame owner) : base(owner, true)
		{
			this.okButton = new JButton(Localizer.GetString("ok"));
			this.ccVersionLabel = new JLabel(Localizer.GetString("VersionInfo.cc"));
			this.ccVersionValue = new JLabel(ViewerUtils.GetCCVersion());
			this.viewerVersionLabel = new JLabel(Localizer.GetString("VersionInfo.viewer"));
			this.viewerVersionValue = new JLabel(SwingReportViewer.GetVersion());
			this.javaVersionLabel = new JLabel(Localizer.GetString("VersionInfo.java"));
			this.javaVersionValue = new JLabel("");
			this.javaVmLabel = new JLabel(Localizer.GetString("VersionInfo.javaVM"));
			this.javaVmValue = new JLabel("");
			this.protocolVersionLabel = new JLabel(Localizer.GetString("VersionInfo.protocol"));
			this.protocolVersionValue = new JLabel(ViewerUtils.GetProtocolVersion());
			this.copyrightLabel = new JLabel("Copyright 2002-2011 Sample Software, Example City");
			this.escapeAction = new HideDialogAction(this);
			this.InitializeComponents();
		}

		public static void InitializeClass()
		{
		}

		/// <summary>
		/// Deserialization constructor that defers entirely to the base dialog.
		/// </summary>
		protected VersionDialog(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
