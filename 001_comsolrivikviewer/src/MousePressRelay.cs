/*
 * Mouse listener that fires the given action with a null event on every press, ignoring position
 * and button.
 */
namespace com.solrivik.viewer
{
	internal sealed class MousePressRelay : java.awt.@event.MouseAdapter
	{
		private AutoCompleteBox box;

		private java.awt.@event.ActionListener action;

		internal MousePressRelay(AutoCompleteBox box, java.awt.@event.ActionListener action)
		{
			this.box = box;
			this.action = action;
		}

		public override void mousePressed(java.awt.@event.MouseEvent e)
		{
			action.actionPerformed(null);
		}
	}
}
