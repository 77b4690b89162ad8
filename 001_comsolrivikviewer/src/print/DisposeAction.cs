/*
 * Swing action that, each time it fires, calls Dispose(2) on the PrintDialog it was built with.
 */
using System;
using System.Runtime.Serialization;
using javax.swing;
using java.awt.@event;

namespace com.solrivik.viewer.print
{
	[Serializable]
	internal sealed class DisposeAction : AbstractAction
	{
		private PrintDialog owner;

		internal DisposeAction(PrintDialog owner)
		{
			this.owner = owner;
		}

		public override void actionPerformed(ActionEvent e)
		{
			owner.Dispose(2);
		}

		/// <summary>
		/// Deserialization constructor; it restores only the base action's state and leaves owner
		/// unset.
		/// </summary>
		protected DisposeAction(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
