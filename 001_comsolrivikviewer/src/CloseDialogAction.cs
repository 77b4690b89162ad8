/*
 * Swing action that closes its error dialog by disposing it, which releases the window rather than
 * just hiding it.
 */
using System;
using System.Runtime.Serialization;
using java.awt;
using java.awt.@event;
using javax.swing;

namespace com.solrivik.viewer
{
	[Serializable]
	internal sealed class CloseDialogAction : AbstractAction
	{
		private JErrorDialog errorDialog;

		internal CloseDialogAction(JErrorDialog errorDialog)
		{
			this.errorDialog = errorDialog;
		}

		public override void actionPerformed(ActionEvent e)
		{
			this.errorDialog.dispose();
		}

		/// <summary>
		/// Deserialization constructor that defers entirely to the base action.
		/// </summary>
		protected CloseDialogAction(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
