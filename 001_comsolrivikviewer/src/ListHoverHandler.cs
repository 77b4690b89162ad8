/*
 * Mouse-motion listener that makes the list's selection follow the pointer, so the row under it is
 * highlighted.
 */
namespace com.solrivik.viewer
{
	internal sealed class ListHoverHandler : java.awt.@event.MouseMotionAdapter
	{
		private AutoCompleteBox box;

		internal ListHoverHandler(AutoCompleteBox box)
		{
			this.box = box;
		}

		public override void mouseMoved(java.awt.@event.MouseEvent e)
		{
			int index = AutoCompleteBox.GetList(box).locationToIndex(e.getPoint());
			// When no row is found (-1), the selection is left as it was.
			if (index != -1)
			{
				AutoCompleteBox.GetList(box).setSelectedIndex(index);
				((java.awt.Component) AutoCompleteBox.GetList(box)).repaint();
			}
		}
	}
}
