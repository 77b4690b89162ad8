// Stand-in for IKVM's Java class library (javax.swing.border): borders keep their insets, colours and titles and
// paint plain lines (and a titled border's title) through the recording Graphics.
using java.awt;

namespace javax.swing.border
{
	public interface Border
	{
		void paintBorder(Component c, Graphics g, int x, int y, int width, int height);
		Insets getBorderInsets(Component c);
		bool isBorderOpaque();
	}

	public abstract class AbstractBorder : java.lang.Object, Border, java.io.Serializable
	{
		public virtual void paintBorder(Component c, Graphics g, int x, int y, int width, int height)
		{
		}

		public virtual Insets getBorderInsets(Component c) => new Insets(0, 0, 0, 0);

		public virtual bool isBorderOpaque() => false;

	}

	public class EmptyBorder : AbstractBorder
	{
		protected internal int left;
		protected internal int right;
		protected internal int top;
		protected internal int bottom;

		public EmptyBorder(int top, int left, int bottom, int right)
		{
			this.top = top;
			this.left = left;
			this.bottom = bottom;
			this.right = right;
		}

		public EmptyBorder(Insets borderInsets) : this(borderInsets.top, borderInsets.left, borderInsets.bottom, borderInsets.right)
		{
		}

		public override Insets getBorderInsets(Component c) => new Insets(top, left, bottom, right);

		public override bool isBorderOpaque() => false;
	}

	public class LineBorder : AbstractBorder
	{
		protected internal int thickness;
		protected internal Color lineColor;
		protected internal bool roundedCorners;

		public LineBorder(Color color, int thickness) : this(color, thickness, false) { }

		public LineBorder(Color color, int thickness, bool roundedCorners)
		{
			lineColor = color;
			this.thickness = thickness;
			this.roundedCorners = roundedCorners;
		}

		public override void paintBorder(Component c, Graphics g, int x, int y, int width, int height)
		{
			Color old = g.getColor();
			g.setColor(lineColor);
			for (int i = 0; i < thickness; i++)
			{
				// roundedCorners is read only by isBorderOpaque: every ring is a square drawRect,
				// whereas the real LineBorder draws rounded rectangles when the flag is set.
				g.drawRect(x + i, y + i, width - i - i - 1, height - i - i - 1);
			}
			g.setColor(old);
		}

		public override Insets getBorderInsets(Component c) => new Insets(thickness, thickness, thickness, thickness);

		public override bool isBorderOpaque() => !roundedCorners;
	}

	public class BevelBorder : AbstractBorder
	{
		public const int RAISED = 0;
		public const int LOWERED = 1;

		protected internal int bevelType;
		// Unset colours come from the component's background.
		protected internal Color highlight;
		protected internal Color shadow;

		public BevelBorder(int bevelType)
		{
			this.bevelType = bevelType;
		}

		public BevelBorder(int bevelType, Color highlight, Color shadow)
		{
			this.bevelType = bevelType;
			this.highlight = highlight;
			this.shadow = shadow;
		}

		private Color Light(Component c) => highlight ?? c.getBackground()?.brighter()?.brighter() ?? Color.white;
		private Color Dark(Component c) => shadow ?? c.getBackground()?.darker()?.darker() ?? Color.darkGray;

		public override void paintBorder(Component c, Graphics g, int x, int y, int width, int height)
		{
			Color old = g.getColor();
			Color topLeft = bevelType == RAISED ? Light(c) : Dark(c);
			Color bottomRight = bevelType == RAISED ? Dark(c) : Light(c);
			// One line per side here. The real BevelBorder paints two per side, an outer and an
			// inner line in four colours, so only half of the 2-pixel insets gets painted in this
			// stub.
			g.setColor(topLeft);
			g.drawLine(x, y, x + width - 1, y);
			g.drawLine(x, y, x, y + height - 1);
			g.setColor(bottomRight);
			g.drawLine(x, y + height - 1, x + width - 1, y + height - 1);
			g.drawLine(x + width - 1, y, x + width - 1, y + height - 1);
			g.setColor(old);
		}

		public override Insets getBorderInsets(Component c) => new Insets(2, 2, 2, 2);

		public override bool isBorderOpaque() => true;
	}

	public class EtchedBorder : AbstractBorder
	{
		public const int RAISED = 0;
		public const int LOWERED = 1;

		protected internal int etchType;
		protected internal Color highlight;
		protected internal Color shadow;

		public EtchedBorder() : this(LOWERED) { }

		public EtchedBorder(int etchType) : this(etchType, null, null) { }

		public EtchedBorder(int etchType, Color highlight, Color shadow)
		{
			this.etchType = etchType;
			this.highlight = highlight;
			this.shadow = shadow;
		}

		public override void paintBorder(Component c, Graphics g, int x, int y, int width, int height)
		{
			Color old = g.getColor();
			// etchType is never read, and unset colours are a fixed gray and white. The real
			// EtchedBorder swaps the two colours for RAISED and takes unset colours from the
			// component's background, darkened and brightened.
			g.setColor(shadow ?? Color.gray);
			g.drawRect(x, y, width - 2, height - 2);
			g.setColor(highlight ?? Color.white);
			g.drawRect(x + 1, y + 1, width - 2, height - 2);
			g.setColor(old);
		}

		public override Insets getBorderInsets(Component c) => new Insets(2, 2, 2, 2);

		public override bool isBorderOpaque() => true;
	}

	public class CompoundBorder : AbstractBorder
	{
		protected internal Border outsideBorder;
		protected internal Border insideBorder;

		public CompoundBorder()
		{
		}

		public CompoundBorder(Border outsideBorder, Border insideBorder)
		{
			this.outsideBorder = outsideBorder;
			this.insideBorder = insideBorder;
		}

		public virtual Border getInsideBorder() => insideBorder;

		public override void paintBorder(Component c, Graphics g, int x, int y, int width, int height)
		{
			if (outsideBorder != null)
			{
				outsideBorder.paintBorder(c, g, x, y, width, height);
				Insets i = outsideBorder.getBorderInsets(c);
				x += i.left;
				y += i.top;
				width -= i.left + i.right;
				height -= i.top + i.bottom;
			}
			insideBorder?.paintBorder(c, g, x, y, width, height);
		}

		public override Insets getBorderInsets(Component c)
		{
			Insets result = new Insets(0, 0, 0, 0);
			foreach (Border b in new[] { outsideBorder, insideBorder })
			{
				if (b == null) continue;
				Insets i = b.getBorderInsets(c);
				result.top += i.top;
				result.left += i.left;
				result.bottom += i.bottom;
				result.right += i.right;
			}
			return result;
		}

		public override bool isBorderOpaque() => (outsideBorder == null || outsideBorder.isBorderOpaque()) && (insideBorder == null || insideBorder.isBorderOpaque());
	}

	public class TitledBorder : AbstractBorder
	{
		public const int DEFAULT_POSITION = 0;
		public const int TOP = 2;
		public const int BOTTOM = 5;
		public const int LEFT = 1;
		public const int CENTER = 2;
		public const int RIGHT = 3;
		public const int LEADING = 4;
		public const int TRAILING = 5;

		protected internal string title;
		protected internal Border border;
		protected internal int titlePosition;
		protected internal int titleJustification;
		protected internal Font titleFont;
		protected internal Color titleColor;

		public TitledBorder(string title) : this(null, title) { }

		public TitledBorder(Border border) : this(border, "") { }

		public TitledBorder(Border border, string title) : this(border, title, LEADING, DEFAULT_POSITION, null, null) { }

		public TitledBorder(Border border, string title, int titleJustification, int titlePosition, Font titleFont, Color titleColor)
		{
			this.title = title;
			this.border = border ?? new EtchedBorder();
			this.titleJustification = titleJustification;
			this.titlePosition = titlePosition;
			this.titleFont = titleFont;
			this.titleColor = titleColor;
		}

		public virtual string getTitle() => title;
		public virtual void setTitle(string title) => this.title = title;
		public virtual Border getBorder() => border;
		public virtual void setBorder(Border border) => this.border = border;
		public virtual Font getTitleFont() => titleFont ?? javax.swing.UIManager.getFont("TitledBorder.font");
		public virtual Color getTitleColor() => titleColor ?? javax.swing.UIManager.getColor("TitledBorder.titleColor");

		public override void paintBorder(Component c, Graphics g, int x, int y, int width, int height)
		{
			// The title height is a fixed 16 and the title always sits at the top left, so
			// titlePosition and titleJustification have no effect here. The real TitledBorder
			// measures the title with its font and places it by both.
			int th = string.IsNullOrEmpty(title) ? 0 : 16;
			border?.paintBorder(c, g, x, y + th / 2, width, height - th / 2);
			if (th > 0)
			{
				Color old = g.getColor();
				Font oldFont = g.getFont();
				Font f = getTitleFont();
				if (f != null) g.setFont(f);
				g.setColor(getTitleColor() ?? Color.black);
				g.drawString(title, x + 8, y + 12);
				g.setColor(old);
				if (oldFont != null) g.setFont(oldFont);
			}
		}

		public override Insets getBorderInsets(Component c)
		{
			Insets i = border != null ? border.getBorderInsets(c) : new Insets(0, 0, 0, 0);
			int th = string.IsNullOrEmpty(title) ? 0 : 16;
			return new Insets(i.top + th + 2, i.left + 2, i.bottom + 2, i.right + 2);
		}

		public override bool isBorderOpaque() => false;
	}
}

namespace javax.swing
{
	using javax.swing.border;

	public class BorderFactory : java.lang.Object
	{
		private static readonly Border emptyBorder = new EmptyBorder(0, 0, 0, 0);

		private BorderFactory()
		{
		}

		public static Border createEmptyBorder() => emptyBorder;
		public static Border createEmptyBorder(int top, int left, int bottom, int right) => new EmptyBorder(top, left, bottom, right);
		public static Border createLineBorder(java.awt.Color color) => new LineBorder(color, 1);
		public static Border createLoweredBevelBorder() => new BevelBorder(BevelBorder.LOWERED);
		public static Border createBevelBorder(int type) => new BevelBorder(type);
		public static Border createBevelBorder(int type, java.awt.Color highlight, java.awt.Color shadow) => new BevelBorder(type, highlight, shadow);
		public static Border createEtchedBorder() => new EtchedBorder();
		public static TitledBorder createTitledBorder(string title) => new TitledBorder(title);
		public static TitledBorder createTitledBorder(Border border) => new TitledBorder(border);
	}
}
