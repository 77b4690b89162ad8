// Stand-in for IKVM's Java class library (java.awt.Color, SystemColor, Paint, PaintContext-free paints, GradientPaint), headless AWT.
namespace java.awt
{
	public interface Paint : Transparency
	{
	}

	public class Color : java.lang.Object, Paint, java.io.Serializable
	{
		public static readonly Color white = new Color(255, 255, 255), WHITE = white;
		public static readonly Color lightGray = new Color(192, 192, 192), LIGHT_GRAY = lightGray;
		public static readonly Color gray = new Color(128, 128, 128), GRAY = gray;
		public static readonly Color darkGray = new Color(64, 64, 64);
		public static readonly Color black = new Color(0, 0, 0), BLACK = black;
		public static readonly Color red = new Color(255, 0, 0), RED = red;
		public static readonly Color blue = new Color(0, 0, 255), BLUE = blue;

		internal readonly int value; // ARGB

		public Color(int r, int g, int b) : this(r, g, b, 255) { }

		public Color(int r, int g, int b, int a)
		{
			// AWT rejects any component outside 0 to 255 with IllegalArgumentException; here
			// values are neither checked nor masked, so an out-of-range channel spills into its
			// neighbours' bits.
			value = (a << 24) | (r << 16) | (g << 8) | b;
		}

		public Color(int rgb) { value = unchecked((int)0xFF000000) | rgb; }
		public Color(int rgba, bool hasAlpha) { value = hasAlpha ? rgba : unchecked((int)0xFF000000) | rgba; }
		public Color(float r, float g, float b) : this((int)(r * 255 + 0.5), (int)(g * 255 + 0.5), (int)(b * 255 + 0.5)) { }
		public Color(float r, float g, float b, float a) : this((int)(r * 255 + 0.5), (int)(g * 255 + 0.5), (int)(b * 255 + 0.5), (int)(a * 255 + 0.5)) { }

		public virtual int getRed() { return (value >> 16) & 0xFF; }
		public virtual int getGreen() { return (value >> 8) & 0xFF; }
		public virtual int getBlue() { return value & 0xFF; }
		public virtual int getAlpha() { return (value >> 24) & 0xFF; }
		public virtual int getRGB() { return value; }
		public virtual int getTransparency() { int a = getAlpha(); return a == 255 ? Transparency.OPAQUE : a == 0 ? Transparency.BITMASK : Transparency.TRANSLUCENT; }

		// Lighter: each channel goes 30% of the way to white. Darker: each channel keeps 70% of itself.
		public virtual Color brighter() => new Color(Lighter(getRed()), Lighter(getGreen()), Lighter(getBlue()), getAlpha());
		public virtual Color darker() => new Color(getRed() * 7 / 10, getGreen() * 7 / 10, getBlue() * 7 / 10, getAlpha());
		/// <summary>
		/// AWT's brighter divides each channel by 0.7 (capped at 255) and lifts channels below 3 up
		/// to 3, so brighter colours here differ from Java's.
		/// </summary>
		private static int Lighter(int c) => c + (255 - c) * 3 / 10;

		public override bool equals(object obj) { return obj is Color c && c.getRGB() == getRGB(); }
		public override int hashCode() { return value; }
		public override string toString() { return GetType().FullName + "[r=" + getRed() + ",g=" + getGreen() + ",b=" + getBlue() + "]"; }
	}

	public sealed class SystemColor : Color
	{
		private SystemColor(int rgb) : base(rgb) { }

		public static readonly SystemColor controlLtHighlight = new SystemColor(0xE0E0E0);
		public static readonly SystemColor controlShadow = new SystemColor(0x808080);
	}

	public class GradientPaint : java.lang.Object, Paint
	{
		private readonly java.awt.geom.Point2D p1, p2;
		private readonly Color color1, color2;
		private readonly bool cyclic;

		public GradientPaint(float x1, float y1, Color c1, float x2, float y2, Color c2, bool cyclic)
		{
			p1 = new java.awt.geom.Point2D.Float(x1, y1); p2 = new java.awt.geom.Point2D.Float(x2, y2);
			color1 = c1; color2 = c2; this.cyclic = cyclic;
		}

		public GradientPaint(java.awt.geom.Point2D pt1, Color c1, java.awt.geom.Point2D pt2, Color c2) : this(pt1, c1, pt2, c2, false) { }

		public GradientPaint(java.awt.geom.Point2D pt1, Color c1, java.awt.geom.Point2D pt2, Color c2, bool cyclic)
		{
			p1 = new java.awt.geom.Point2D.Double(pt1.getX(), pt1.getY()); p2 = new java.awt.geom.Point2D.Double(pt2.getX(), pt2.getY());
			color1 = c1; color2 = c2; this.cyclic = cyclic;
		}

		public virtual java.awt.geom.Point2D getPoint1() { return p1; }
		public virtual java.awt.geom.Point2D getPoint2() { return p2; }
		public virtual Color getColor1() { return color1; }
		public virtual Color getColor2() { return color2; }
		public virtual int getTransparency() { return color1.getAlpha() == 255 && color2.getAlpha() == 255 ? Transparency.OPAQUE : Transparency.TRANSLUCENT; }
	}
}
