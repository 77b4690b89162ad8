/*
 * Key listener that turns an unmodified Enter or Space press into a synthetic mouse press on the
 * list's selected row, which the given click handler then handles like a click.
 */
namespace com.solrivik.viewer
{
	internal sealed class EnterKeyClickHandler : java.awt.@event.KeyAdapter
	{
		private AutoCompleteBox box;

		private java.awt.@event.MouseAdapter clickHandler;

		internal EnterKeyClickHandler(AutoCompleteBox box, java.awt.@event.MouseAdapter clickHandler)
		{
			this.box = box;
			this.clickHandler = clickHandler;
		}

		public override void keyPressed(java.awt.@event.KeyEvent e)
		{
			if (e.getKeyCode() == 10 || e.getKeyCode() == 32)
			{
				// A press with any modifier held, such as Shift+Enter, is ignored.
				if (e.getModifiers() == 0)
				{
					java.awt.Point location = AutoCompleteBox.GetList(box).indexToLocation(AutoCompleteBox.GetList(box).getSelectedIndex());
					if (location != null)
					{
						clickHandler.mousePressed(new java.awt.@event.MouseEvent(AutoCompleteBox.GetList(box), 501, java.lang.System.currentTimeMillis(), 0, location.x, location.y, 1, false, 1));
					}
				}
			}
		}
	}
}
