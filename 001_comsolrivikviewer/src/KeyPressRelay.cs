/*
 * Key listener that forwards each key press and each typed key to the given action, always passing
 * a null event.
 */
namespace com.solrivik.viewer
{
	internal sealed class KeyPressRelay : java.awt.@event.KeyAdapter
	{
		private AutoCompleteBox box;

		private java.awt.@event.ActionListener action;

		internal KeyPressRelay(AutoCompleteBox box, java.awt.@event.ActionListener action)
		{
			this.box = box;
			this.action = action;
		}

		public override void keyPressed(java.awt.@event.KeyEvent e)
		{
			action.actionPerformed(null);
		}

		/// <summary>
		/// A character key therefore fires the action twice, once on press and once on typed.
		/// </summary>
		public override void keyTyped(java.awt.@event.KeyEvent e)
		{
			action.actionPerformed(null);
		}
	}
}
