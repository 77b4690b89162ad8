using java.awt;
using javax.swing;

namespace com.solrivik.viewer.widgets
{
	/// <summary>
	/// A small button showing only a triangle arrow. The direction uses the SwingConstants values
	/// TOP (1), LEFT (2), BOTTOM (3) and RIGHT (4); any other value points down.
	/// </summary>
	[System.Serializable]
	public class DropDownButton : JButton
	{
		private int direction;

		private int arrowSize;

		public DropDownButton(int direction)
		{
			this.direction = direction;
			arrowSize = 4;
			setMargin(new Insets(0, 0, 0, 0));
			UpdateSize();
		}

		/// <summary>
		/// Sets the arrow size: the triangle is 2 * size - 1 pixels wide and size pixels high. The
		/// button's preferred size follows it.
		/// </summary>
		public virtual void SetArrowSize(int size)
		{
			arrowSize = java.lang.Math.max(1, size);
			UpdateSize();
			repaint();
		}

		public virtual int GetDirection()
		{
			return direction;
		}

		private void UpdateSize()
		{
			int side = arrowSize * 2 + 8;
			setPreferredSize(new Dimension(side, side));
			setMinimumSize(new Dimension(side, side));
		}

		protected override void paintComponent(Graphics g)
		{
			base.paintComponent(g);
			int centerX = getWidth() / 2;
			int centerY = getHeight() / 2;
			g.setColor(isEnabled() ? getForeground() : Color.gray);
			// Each line is one row (or column) of the triangle, from its base to its tip.
			for (int i = 0; i < arrowSize; i++)
			{
				int half = arrowSize - 1 - i;
				switch (direction)
				{
				case 1: // TOP
					g.drawLine(centerX - half, centerY + arrowSize / 2 - i, centerX + half, centerY + arrowSize / 2 - i);
					break;
				case 2: // LEFT
					g.drawLine(centerX + arrowSize / 2 - i, centerY - half, centerX + arrowSize / 2 - i, centerY + half);
					break;
				case 4: // RIGHT
					g.drawLine(centerX - arrowSize / 2 + i, centerY - half, centerX - arrowSize / 2 + i, centerY + half);
					break;
				default:
					g.drawLine(centerX - half, centerY - arrowSize / 2 + i, centerX + half, centerY - arrowSize / 2 + i);
					break;
				}
			}
		}

		protected DropDownButton(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}
	}
}
