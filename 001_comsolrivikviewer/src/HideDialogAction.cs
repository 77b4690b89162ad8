/*
 * Swing action that hides a version dialog without disposing it, so the same dialog object can be
 * shown again.
 */
using System;
using System.Runtime.Serialization;
using java.awt.@event;
using javax.swing;

namespace com.solrivik.viewer
{
	[Serializable]
	internal sealed class HideDialogAction : AbstractAction
	{
		private VersionDialog dialog;

		internal HideDialogAction(VersionDialog dialog)
		{
			this.dialog = dialog;
		}

		public override void actionPerformed(ActionEvent e)
		{
			// Hiding the modal dialog ends the wait in its setVisible(true) call.
			this.dialog.setVisible(false);
		}

		protected HideDialogAction(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
