/*
 * Swing border that draws a dashed rectangle inset on the left by the indent plus three pixels,
 * with no insets reserved.
 */
using System;

namespace com.solrivik.viewer
{
    public class DashedBorder : java.lang.Object, javax.swing.border.Border
    {
        private readonly int indent;

        public DashedBorder(int indent)
        {
            this.indent = indent;
        }

        public virtual bool isBorderOpaque()
        {
            return true;
        }

        public virtual void paintBorder(java.awt.Component c, java.awt.Graphics g, int x, int y, int width, int height)
        {
            // With x 0, indent 10 and width 100, the rectangle starts at 13 and is 87 wide, so its
            // right edge stays at x + width.
            javax.swing.plaf.basic.BasicGraphicsUtils.drawDashedRect(g, x + indent + 3, y, width - indent - 3, height);
        }

        public virtual java.awt.Insets getBorderInsets(java.awt.Component c)
        {
            return new java.awt.Insets(0, 0, 0, 0);
        }
    }
}
