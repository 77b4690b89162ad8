/*
 * Swing icon that draws a 16 by 16 cross, optionally inside a bevelled frame, with a second
 * optional icon to its right. The reported width covers both icons. The status field picks the
 * frame style, and the last painted position is kept for GetBounds.
 */
using System;

namespace com.solrivik.viewer
{
	sealed class StatusIcon : java.lang.Object, javax.swing.Icon
	{
		public StatusIcon(javax.swing.Icon icon, bool showIcon):base()
		{
			this.status = 1;
			this.visible = true;
			this.fileIcon = icon;
			this.width = 16;
			this.height = 16;
			this.visible = showIcon;
		}
		
		public void  paintIcon(java.awt.Component c, java.awt.Graphics g, int x, int y)
		{
			// A hidden icon paints nothing and leaves the last position unchanged.
			if (!this.visible)
				return ;
			this.lastX = x;
			this.lastY = y;
			java.awt.Color color = g.getColor();
			// Drawing starts 2 pixels below y.
			int i = y + 2;
			if (this.status == 2)
			{
				// Status 2 draws dark edges at the top and left and white edges at the bottom and
				// right, then shifts the cross 1 pixel right and down.
				g.setColor(java.awt.Color.gray);
				g.drawLine(x, i, x + 15, i);
				g.drawLine(x, i, x, i + 15);
				g.setColor(java.awt.Color.darkGray);
				g.drawLine(x + 1, i + 1, x + 14, i + 1);
				g.drawLine(x + 1, i + 1, x + 1, i + 14);
				g.setColor(java.awt.Color.white);
				g.drawLine(x + 1, i + 15, x + 14, i + 15);
				g.drawLine(x + 2, i + 14, x + 14, i + 14);
				g.drawLine(x + 15, i + 1, x + 15, i + 15);
				g.drawLine(x + 14, i + 2, x + 14, i + 15);
				g.setColor(java.awt.Color.black);
				x++;
				i++;
			}
			else if (this.status == 3)
			{
				// Status 3 draws the opposite shading and does not shift the cross.
				g.setColor(java.awt.Color.white);
				g.drawLine(x, i, x + 15, i);
				g.drawLine(x, i, x, i + 14);
				g.drawLine(x + 1, i + 1, x + 14, i + 1);
				g.drawLine(x + 1, i + 1, x + 1, i + 14);
				g.setColor(java.awt.Color.darkGray);
				g.drawLine(x, i + 15, x + 15, i + 15);
				g.drawLine(x + 15, i, x + 15, i + 15);
				g.setColor(java.awt.Color.gray);
				g.drawLine(x + 1, i + 14, x + 14, i + 14);
				g.drawLine(x + 14, i + 1, x + 14, i + 14);
				g.setColor(java.awt.Color.black);
			}
			else if (this.status == 0)
			{
				// Status 0 draws nothing at all, not even the second icon.
				g.setColor(color);
				return ;
			}
			// Status 1 reaches this point with no frame, and its cross is drawn in the caller's
			// current color, because only statuses 2 and 3 switch to black.
			x++;
			g.drawLine(x + 3, i + 3, x + 10, i + 10);
			g.drawLine(x + 3, i + 4, x + 9, i + 10);
			g.drawLine(x + 4, i + 3, x + 10, i + 9);
			g.drawLine(x + 10, i + 3, x + 3, i + 10);
			g.drawLine(x + 10, i + 4, x + 4, i + 10);
			g.drawLine(x + 9, i + 3, x + 3, i + 9);
			g.drawRect(x + 9, i + 3, 1, 1);
			g.setColor(color);
			if (this.fileIcon != null)
			{
				// The second icon starts at the shifted x plus 16.
				this.fileIcon.paintIcon(c, g, x + this.width, i);
			}
		}
		
		public int  getIconWidth()
		{
			return this.width + ((this.fileIcon == null)?0:this.fileIcon.getIconWidth());
		}
		public int  getIconHeight()
		{
			return this.height;
		}
		public java.awt.Rectangle  GetBounds()
		{
			// The bounds cover only the 16 by 16 cross area, not the second icon.
			return new java.awt.Rectangle(this.lastX, this.lastY, this.width, this.height);
		}
		internal const int None = 0;
		internal const int Normal = 1;
		internal const int Raised = 2;
		internal const int Sunken = 3;
		private javax.swing.Icon fileIcon;
		internal int status;
		private int width;
		private int height;
		private int lastX;
		private int lastY;
		internal bool visible;
	}
}
