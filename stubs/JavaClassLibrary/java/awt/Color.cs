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
		public static readonly Color darkGray = new Color(64, 64, 64), DARK_GRAY = darkGray;
		public static readonly Color black = new Color(0, 0, 0), BLACK = black;
		public static readonly Color red = new Color(255, 0, 0), RED = red;
		public static readonly Color pink = new Color(255, 175, 175), PINK = pink;
		public static readonly Color orange = new Color(255, 200, 0), ORANGE = orange;
		public static readonly Color yellow = new Color(255, 255, 0), YELLOW = yellow;
		public static readonly Color green = new Color(0, 255, 0), GREEN = green;
		public static readonly Color magenta = new Color(255, 0, 255), MAGENTA = magenta;
		public static readonly Color cyan = new Color(0, 255, 255), CYAN = cyan;
		public static readonly Color blue = new Color(0, 0, 255), BLUE = blue;

		internal readonly int value; // ARGB

		public Color(int r, int g, int b) : this(r, g, b, 255) { }

		public Color(int r, int g, int b, int a)
		{
			if ((r | g | b | a) < 0 || r > 255 || g > 255 || b > 255 || a > 255)
				throw new System.ArgumentException("Color parameter outside of expected range");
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

		public virtual float[] getRGBComponents(float[] comps)
		{
			comps ??= new float[4];
			comps[0] = getRed() / 255f; comps[1] = getGreen() / 255f; comps[2] = getBlue() / 255f; comps[3] = getAlpha() / 255f;
			return comps;
		}

		public virtual float[] getRGBColorComponents(float[] comps)
		{
			comps ??= new float[3];
			comps[0] = getRed() / 255f; comps[1] = getGreen() / 255f; comps[2] = getBlue() / 255f;
			return comps;
		}

		public virtual Color brighter()
		{
			int r = getRed(), g = getGreen(), b = getBlue(), a = getAlpha();
			int i = (int)(1.0 / (1.0 - 0.7));
			if (r == 0 && g == 0 && b == 0) return new Color(i, i, i, a);
			if (r > 0 && r < i) r = i;
			if (g > 0 && g < i) g = i;
			if (b > 0 && b < i) b = i;
			return new Color(System.Math.Min((int)(r / 0.7), 255), System.Math.Min((int)(g / 0.7), 255), System.Math.Min((int)(b / 0.7), 255), a);
		}

		public virtual Color darker()
		{
			return new Color(System.Math.Max((int)(getRed() * 0.7), 0), System.Math.Max((int)(getGreen() * 0.7), 0), System.Math.Max((int)(getBlue() * 0.7), 0), getAlpha());
		}

		public static Color decode(string nm)
		{
			int v = System.Convert.ToInt32(DecodeNumber(nm));
			return new Color((v >> 16) & 0xFF, (v >> 8) & 0xFF, v & 0xFF);
		}

		private static long DecodeNumber(string s)
		{
			s = s.Trim();
			bool neg = s.StartsWith("-");
			if (neg || s.StartsWith("+")) s = s.Substring(1);
			long v;
			if (s.StartsWith("0x") || s.StartsWith("0X")) v = System.Convert.ToInt64(s.Substring(2), 16);
			else if (s.StartsWith("#")) v = System.Convert.ToInt64(s.Substring(1), 16);
			else if (s.StartsWith("0") && s.Length > 1) v = System.Convert.ToInt64(s.Substring(1), 8);
			else v = long.Parse(s, System.Globalization.CultureInfo.InvariantCulture);
			return neg ? -v : v;
		}

		public static int HSBtoRGB(float hue, float saturation, float brightness)
		{
			int r = 0, g = 0, b = 0;
			if (saturation == 0)
			{
				r = g = b = (int)(brightness * 255.0f + 0.5f);
			}
			else
			{
				float h = (hue - (float)System.Math.Floor(hue)) * 6.0f;
				float f = h - (float)System.Math.Floor(h);
				float p = brightness * (1.0f - saturation);
				float q = brightness * (1.0f - saturation * f);
				float t = brightness * (1.0f - (saturation * (1.0f - f)));
				switch ((int)h)
				{
					case 0: r = (int)(brightness * 255 + 0.5f); g = (int)(t * 255 + 0.5f); b = (int)(p * 255 + 0.5f); break;
					case 1: r = (int)(q * 255 + 0.5f); g = (int)(brightness * 255 + 0.5f); b = (int)(p * 255 + 0.5f); break;
					case 2: r = (int)(p * 255 + 0.5f); g = (int)(brightness * 255 + 0.5f); b = (int)(t * 255 + 0.5f); break;
					case 3: r = (int)(p * 255 + 0.5f); g = (int)(q * 255 + 0.5f); b = (int)(brightness * 255 + 0.5f); break;
					case 4: r = (int)(t * 255 + 0.5f); g = (int)(p * 255 + 0.5f); b = (int)(brightness * 255 + 0.5f); break;
					default: r = (int)(brightness * 255 + 0.5f); g = (int)(p * 255 + 0.5f); b = (int)(q * 255 + 0.5f); break;
				}
			}
			return unchecked((int)0xff000000) | (r << 16) | (g << 8) | b;
		}

		public static float[] RGBtoHSB(int r, int g, int b, float[] hsb)
		{
			hsb ??= new float[3];
			int max = System.Math.Max(r, System.Math.Max(g, b)), min = System.Math.Min(r, System.Math.Min(g, b));
			float brightness = max / 255.0f;
			float saturation = max != 0 ? (float)(max - min) / max : 0;
			float hue = 0;
			if (saturation != 0)
			{
				float rc = (float)(max - r) / (max - min), gc = (float)(max - g) / (max - min), bc = (float)(max - b) / (max - min);
				if (r == max) hue = bc - gc;
				else if (g == max) hue = 2.0f + rc - bc;
				else hue = 4.0f + gc - rc;
				hue /= 6.0f;
				if (hue < 0) hue += 1.0f;
			}
			hsb[0] = hue; hsb[1] = saturation; hsb[2] = brightness;
			return hsb;
		}

		public static Color getHSBColor(float h, float s, float b) { return new Color(HSBtoRGB(h, s, b)); }

		public override bool equals(object obj) { return obj is Color c && c.getRGB() == getRGB(); }
		public override int hashCode() { return value; }
		public override string toString() { return GetType().FullName + "[r=" + getRed() + ",g=" + getGreen() + ",b=" + getBlue() + "]"; }
	}

	public sealed class SystemColor : Color
	{
		private SystemColor(int rgb) : base(rgb) { }

		public static readonly SystemColor desktop = new SystemColor(0x005C5C);
		public static readonly SystemColor activeCaption = new SystemColor(0x000080);
		public static readonly SystemColor activeCaptionText = new SystemColor(0xFFFFFF);
		public static readonly SystemColor inactiveCaption = new SystemColor(0x808080);
		public static readonly SystemColor inactiveCaptionText = new SystemColor(0xC0C0C0);
		public static readonly SystemColor window = new SystemColor(0xFFFFFF);
		public static readonly SystemColor windowBorder = new SystemColor(0x000000);
		public static readonly SystemColor windowText = new SystemColor(0x000000);
		public static readonly SystemColor menu = new SystemColor(0xC0C0C0);
		public static readonly SystemColor menuText = new SystemColor(0x000000);
		public static readonly SystemColor text = new SystemColor(0xC0C0C0);
		public static readonly SystemColor textText = new SystemColor(0x000000);
		public static readonly SystemColor textHighlight = new SystemColor(0x000080);
		public static readonly SystemColor textHighlightText = new SystemColor(0xFFFFFF);
		public static readonly SystemColor control = new SystemColor(0xC0C0C0);
		public static readonly SystemColor controlText = new SystemColor(0x000000);
		public static readonly SystemColor controlHighlight = new SystemColor(0xFFFFFF);
		public static readonly SystemColor controlLtHighlight = new SystemColor(0xE0E0E0);
		public static readonly SystemColor controlShadow = new SystemColor(0x808080);
		public static readonly SystemColor controlDkShadow = new SystemColor(0x000000);
		public static readonly SystemColor info = new SystemColor(0xE0E000);
		public static readonly SystemColor infoText = new SystemColor(0x000000);
	}

	public class GradientPaint : java.lang.Object, Paint
	{
		private readonly java.awt.geom.Point2D p1, p2;
		private readonly Color color1, color2;
		private readonly bool cyclic;

		public GradientPaint(float x1, float y1, Color c1, float x2, float y2, Color c2) : this(x1, y1, c1, x2, y2, c2, false) { }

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
		public virtual bool isCyclic() { return cyclic; }
		public virtual int getTransparency() { return color1.getAlpha() == 255 && color2.getAlpha() == 255 ? Transparency.OPAQUE : Transparency.TRANSLUCENT; }
	}
}
