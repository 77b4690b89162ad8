using java.awt;
using java.beans;
using javax.swing;

namespace com.solrivik.viewer
{
	/// <summary>
	/// The status bar under a SwingReportView: a message line and one progress panel per task type
	/// (0 loading, 1 printing, 2 export, 3 search). An info message, while set, is shown in place
	/// of the status message.
	/// </summary>
	[System.Serializable]
	public class SwingStatusBar : JPanel, StatusBar
	{
		private SwingReportView reportView;

		private JLabel messageLabel;

		private Color messageColor;

		private ReportProgressPanel[] progressPanels;

		private PropertyChangeSupport propertySupporter;

		private string statusMessage;

		private bool statusError;

		private string infoMessage;

		public SwingStatusBar(SwingReportView view)
		{
			reportView = view;
			propertySupporter = new PropertyChangeSupport(this);
			messageLabel = new JLabel(" ");
			messageLabel.setName("VlblStatusMessage");
			messageColor = messageLabel.getForeground();
			string[] icons = new string[] { "refresh.gif", "print.gif", "save.gif", "search.gif" };
			progressPanels = new ReportProgressPanel[icons.Length];
			for (int i = 0; i < icons.Length; i++)
			{
				progressPanels[i] = new ReportProgressPanel(view, i, ViewerUtils.GetImageIcon(icons[i]));
			}
			setLayout(new GridBagLayout());
			// The message takes all spare width; the progress panels keep their size.
			add(messageLabel, new GridBagConstraints(0, 0, 1, 1, 1.0, 0.0, GridBagConstraints.WEST, GridBagConstraints.HORIZONTAL, new Insets(2, 5, 2, 5), 0, 0));
			for (int i = 0; i < progressPanels.Length; i++)
			{
				add(progressPanels[i], new GridBagConstraints(i + 1, 0, 1, 1, 0.0, 0.0, GridBagConstraints.EAST, GridBagConstraints.NONE, new Insets(2, 0, 2, 2), 0, 0));
			}
			// Registered from the start; SwingReportView unregisters it when the view is closed or
			// the viewer leaves the screen, and registers it again when the viewer comes back.
			Register();
		}

		public virtual Component GetComponent()
		{
			return this;
		}

		/// <summary>
		/// The flag marks the message as an error, shown in red. A null message clears the line.
		/// </summary>
		public virtual void SetStatusMessage(string str, bool b)
		{
			string old = statusMessage;
			statusMessage = str;
			statusError = b;
			UpdateMessage();
			propertySupporter.firePropertyChange(ReportViewer.PROP_STATUS_MESSAGE, old, str);
		}

		public virtual void ClearStatusMessage()
		{
			SetStatusMessage(null, false);
		}

		public virtual string GetStatusMessage()
		{
			return statusMessage;
		}

		public virtual string InfoMessage
		{
			get
			{
				return infoMessage;
			}
			set
			{
				infoMessage = value;
				UpdateMessage();
			}
		}

		public virtual void ClearInfoMessage()
		{
			InfoMessage = null;
		}

		public virtual void AddStateChangeListener(PropertyChangeListener pcl)
		{
			propertySupporter.addPropertyChangeListener(pcl);
		}

		public virtual void RemoveStateChangeListener(PropertyChangeListener pcl)
		{
			propertySupporter.removePropertyChangeListener(pcl);
		}

		/// <summary>
		/// Lets the progress panels follow the tasks of the viewer's progress pool again.
		/// </summary>
		internal virtual void Register()
		{
			for (int i = 0; i < progressPanels.Length; i++)
			{
				progressPanels[i].Register();
			}
		}

		/// <summary>
		/// Detaches the progress panels from the progress pool.
		/// </summary>
		internal virtual void Unregister()
		{
			for (int i = 0; i < progressPanels.Length; i++)
			{
				progressPanels[i].Unregister();
			}
		}

		private void UpdateMessage()
		{
			string text;
			bool error;
			if (infoMessage != null)
			{
				text = infoMessage;
				error = false;
			}
			else
			{
				text = statusMessage;
				error = statusError;
			}
			// A blank keeps the line's height while there is nothing to show.
			messageLabel.setText(text == null || text.Length == 0 ? " " : text);
			messageLabel.setForeground(error ? Color.red : messageColor);
		}

		protected SwingStatusBar(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}
	}
}
