// Stand-in for IKVM's Java class library (java.awt.font: TextAttribute, FontRenderContext, LineMetrics, GlyphVector,
// TextLayout, TextHitInfo), headless AWT. Plain sizes from the font size: advance 0.6*size per char,
// ascent 0.8*size, descent 0.2*size, no leading. TextLayout.draw records its text in the Graphics.
namespace java.awt.font
{
	public sealed class TextAttribute : java.text.AttributedCharacterIterator.Attribute
	{
		private TextAttribute(string name) : base(name) { }

		public static readonly TextAttribute FAMILY = new TextAttribute("family");
		public static readonly TextAttribute WEIGHT = new TextAttribute("weight");
		public static readonly TextAttribute WIDTH = new TextAttribute("width");
		public static readonly TextAttribute POSTURE = new TextAttribute("posture");
		public static readonly TextAttribute SIZE = new TextAttribute("size");
		public static readonly TextAttribute TRANSFORM = new TextAttribute("transform");
		public static readonly TextAttribute SUPERSCRIPT = new TextAttribute("superscript");
		public static readonly TextAttribute FONT = new TextAttribute("font");
		public static readonly TextAttribute FOREGROUND = new TextAttribute("foreground");
		public static readonly TextAttribute BACKGROUND = new TextAttribute("background");
		public static readonly TextAttribute UNDERLINE = new TextAttribute("underline");
		public static readonly TextAttribute STRIKETHROUGH = new TextAttribute("strikethrough");
		public static readonly TextAttribute RUN_DIRECTION = new TextAttribute("run_direction");
		public static readonly TextAttribute KERNING = new TextAttribute("kerning");
		public static readonly TextAttribute TRACKING = new TextAttribute("tracking");
		public static readonly TextAttribute LIGATURES = new TextAttribute("ligatures");

		public static readonly java.lang.Float WEIGHT_EXTRA_LIGHT = new java.lang.Float(0.5f);
		public static readonly java.lang.Float WEIGHT_LIGHT = new java.lang.Float(0.75f);
		public static readonly java.lang.Float WEIGHT_REGULAR = new java.lang.Float(1.0f);
		public static readonly java.lang.Float WEIGHT_SEMIBOLD = new java.lang.Float(1.25f);
		public static readonly java.lang.Float WEIGHT_MEDIUM = new java.lang.Float(1.5f);
		public static readonly java.lang.Float WEIGHT_BOLD = new java.lang.Float(2.0f);
		public static readonly java.lang.Float WEIGHT_HEAVY = new java.lang.Float(2.25f);
		public static readonly java.lang.Float WEIGHT_EXTRABOLD = new java.lang.Float(2.5f);
		public static readonly java.lang.Float WEIGHT_ULTRABOLD = new java.lang.Float(2.75f);
		public static readonly java.lang.Float POSTURE_REGULAR = new java.lang.Float(0.0f);
		public static readonly java.lang.Float POSTURE_OBLIQUE = new java.lang.Float(0.20f);
		public static readonly java.lang.Integer UNDERLINE_ON = java.lang.Integer.valueOf(0);
		public static readonly java.lang.Boolean STRIKETHROUGH_ON = java.lang.Boolean.TRUE;
		public static readonly java.lang.Boolean RUN_DIRECTION_LTR = java.lang.Boolean.FALSE;
		public static readonly java.lang.Boolean RUN_DIRECTION_RTL = java.lang.Boolean.TRUE;
	}

	public class FontRenderContext : java.lang.Object
	{
		private readonly java.awt.geom.AffineTransform tx;
		private readonly bool antiAliased, fractionalMetrics;

		protected FontRenderContext() : this(null, false, false) { }

		public FontRenderContext(java.awt.geom.AffineTransform tx, bool isAntiAliased, bool usesFractionalMetrics)
		{
			this.tx = tx == null ? null : new java.awt.geom.AffineTransform(tx);
			antiAliased = isAntiAliased;
			fractionalMetrics = usesFractionalMetrics;
		}

		public FontRenderContext(java.awt.geom.AffineTransform tx, object aaHint, object fmHint)
			: this(tx, aaHint == java.awt.RenderingHints.VALUE_TEXT_ANTIALIAS_ON, fmHint == java.awt.RenderingHints.VALUE_FRACTIONALMETRICS_ON) { }

		public virtual java.awt.geom.AffineTransform getTransform() { return tx == null ? new java.awt.geom.AffineTransform() : new java.awt.geom.AffineTransform(tx); }
		public virtual bool isTransformed() { return tx != null && !tx.isIdentity(); }
		public virtual bool isAntiAliased() { return antiAliased; }
		public virtual bool usesFractionalMetrics() { return fractionalMetrics; }

		public override bool equals(object obj)
		{
			return obj is FontRenderContext f && f.antiAliased == antiAliased && f.fractionalMetrics == fractionalMetrics && f.getTransform().equals(getTransform());
		}

		public override int hashCode() { return getTransform().hashCode() ^ (antiAliased ? 1 : 0) ^ (fractionalMetrics ? 2 : 0); }
	}

	public abstract class LineMetrics : java.lang.Object
	{
		protected LineMetrics() { }
		public abstract int getNumChars();
		public abstract float getAscent();
		public abstract float getDescent();
		public abstract float getLeading();
		public abstract float getHeight();
		public abstract int getBaselineIndex();
		public abstract float[] getBaselineOffsets();
		public abstract float getStrikethroughOffset();
		public abstract float getStrikethroughThickness();
		public abstract float getUnderlineOffset();
		public abstract float getUnderlineThickness();
	}

	internal sealed class PlainLineMetrics : LineMetrics
	{
		private readonly float size;
		private readonly int chars;

		internal PlainLineMetrics(java.awt.Font font, int chars) { size = font.getSize2D(); this.chars = chars; }

		public override int getNumChars() { return chars; }
		public override float getAscent() { return size * 0.8f; }
		public override float getDescent() { return size * 0.2f; }
		public override float getLeading() { return 0f; }
		public override float getHeight() { return getAscent() + getDescent() + getLeading(); }
		public override int getBaselineIndex() { return java.awt.Font.ROMAN_BASELINE; }
		public override float[] getBaselineOffsets() { return new[] { 0f, -size * 0.4f, -size * 0.8f }; }
		public override float getStrikethroughOffset() { return -size * 0.3f; }
		public override float getStrikethroughThickness() { return System.Math.Max(1f, size / 12f); }
		public override float getUnderlineOffset() { return size / 12f; }
		public override float getUnderlineThickness() { return System.Math.Max(1f, size / 12f); }
	}

	public abstract class GlyphVector : java.lang.Object
	{
		protected GlyphVector() { }
		internal abstract string Text { get; }
		public abstract java.awt.Font getFont();
		public abstract FontRenderContext getFontRenderContext();
		public abstract int getNumGlyphs();
		public abstract java.awt.geom.Rectangle2D getLogicalBounds();
		public abstract java.awt.geom.Rectangle2D getVisualBounds();
		public abstract java.awt.Shape getOutline();
		public abstract java.awt.Shape getOutline(float x, float y);
		public abstract java.awt.geom.Point2D getGlyphPosition(int glyphIndex);
		public virtual java.awt.Rectangle getPixelBounds(FontRenderContext frc, float x, float y)
		{
			var b = getVisualBounds();
			return new java.awt.geom.Rectangle2D.Double(b.getX() + x, b.getY() + y, b.getWidth(), b.getHeight()).getBounds();
		}
	}

	internal sealed class PlainGlyphVector : GlyphVector
	{
		private readonly java.awt.Font font;
		private readonly string text;
		private readonly FontRenderContext frc;

		internal PlainGlyphVector(java.awt.Font font, string text, FontRenderContext frc) { this.font = font; this.text = text ?? ""; this.frc = frc; }

		internal override string Text => text;
		public override java.awt.Font getFont() { return font; }
		public override FontRenderContext getFontRenderContext() { return frc; }
		public override int getNumGlyphs() { return text.Length; }
		public override java.awt.geom.Rectangle2D getLogicalBounds() { return font.getStringBounds(text, frc); }
		public override java.awt.geom.Rectangle2D getVisualBounds() { return font.getStringBounds(text, frc); }
		public override java.awt.Shape getOutline() { return getOutline(0, 0); }

		public override java.awt.Shape getOutline(float x, float y)
		{
			var b = getVisualBounds();
			return new java.awt.geom.Rectangle2D.Double(b.getX() + x, b.getY() + y, b.getWidth(), b.getHeight());
		}

		public override java.awt.geom.Point2D getGlyphPosition(int glyphIndex)
		{
			return new java.awt.geom.Point2D.Float(glyphIndex * font.getSize2D() * 0.6f, 0);
		}
	}

	public sealed class TextHitInfo : java.lang.Object
	{
		private readonly int charIndex;
		private readonly bool isLeading;

		private TextHitInfo(int charIndex, bool leading) { this.charIndex = charIndex; isLeading = leading; }

		public static TextHitInfo leading(int charIndex) { return new TextHitInfo(charIndex, true); }
		public static TextHitInfo trailing(int charIndex) { return new TextHitInfo(charIndex, false); }
		public static TextHitInfo beforeOffset(int offset) { return new TextHitInfo(offset - 1, false); }
		public static TextHitInfo afterOffset(int offset) { return new TextHitInfo(offset, true); }
		public int getCharIndex() { return charIndex; }
		public bool isLeadingEdge() { return isLeading; }
		public int getInsertionIndex() { return isLeading ? charIndex : charIndex + 1; }
		public TextHitInfo getOtherHit() { return isLeading ? trailing(charIndex - 1) : leading(charIndex + 1); }
		public override bool equals(object obj) { return obj is TextHitInfo h && h.charIndex == charIndex && h.isLeading == isLeading; }
		public override int hashCode() { return charIndex * 2 + (isLeading ? 1 : 0); }
		public override string toString() { return "TextHitInfo[" + charIndex + (isLeading ? "L" : "T") + "]"; }
	}

	public sealed class TextLayout : java.lang.Object, java.lang.Cloneable
	{
		private readonly string text;
		private readonly java.awt.Font font;
		private readonly FontRenderContext frc;

		public TextLayout(string text, java.awt.Font font, FontRenderContext frc)
		{
			if (text == null) throw new java.lang.IllegalArgumentException("Null string passed to TextLayout constructor.");
			if (text.Length == 0) throw new java.lang.IllegalArgumentException("Zero length string passed to TextLayout constructor.");
			if (font == null) throw new java.lang.IllegalArgumentException("Null font passed to TextLayout constructor.");
			this.text = text;
			this.font = font;
			this.frc = frc;
		}

		public TextLayout(string text, java.util.Map attributes, FontRenderContext frc) : this(text, new java.awt.Font(attributes), frc) { }

		public TextLayout(java.text.AttributedCharacterIterator text, FontRenderContext frc) : this(Read(text, out java.awt.Font f), f, frc) { }

		private static string Read(java.text.AttributedCharacterIterator it, out java.awt.Font font)
		{
			var sb = new System.Text.StringBuilder();
			for (char c = it.first(); c != java.text.CharacterIterator.DONE; c = it.next()) sb.Append(c);
			it.first();
			font = it.getAttribute(TextAttribute.FONT) as java.awt.Font ?? new java.awt.Font(it.getAttributes());
			return sb.ToString();
		}

		internal string Text => text;
		internal java.awt.Font Font => font;
		private float CharWidth => font.getSize2D() * 0.6f;

		public float getAscent() { return font.getSize2D() * 0.8f; }
		public float getDescent() { return font.getSize2D() * 0.2f; }
		public float getLeading() { return 0f; }
		public float getAdvance() { return text.Length * CharWidth; }
		public float getVisibleAdvance() { return text.TrimEnd().Length * CharWidth; }
		public int getCharacterCount() { return text.Length; }
		public bool isLeftToRight() { return true; }
		public bool isVertical() { return false; }
		public byte getBaseline() { return (byte)java.awt.Font.ROMAN_BASELINE; }
		public float[] getBaselineOffsets() { return new[] { 0f, -getAscent() / 2, -getAscent() }; }

		public java.awt.geom.Rectangle2D getBounds()
		{
			return new java.awt.geom.Rectangle2D.Float(0, -getAscent(), getAdvance(), getAscent() + getDescent());
		}

		public java.awt.Rectangle getPixelBounds(FontRenderContext frc, float x, float y)
		{
			return new java.awt.geom.Rectangle2D.Float(x, y - getAscent(), getAdvance(), getAscent() + getDescent()).getBounds();
		}

		public java.awt.Shape getOutline(java.awt.geom.AffineTransform tx)
		{
			java.awt.Shape s = getBounds();
			return tx == null ? s : tx.createTransformedShape(s);
		}

		public java.awt.Shape getLogicalHighlightShape(int firstEndpoint, int secondEndpoint)
		{
			int a = System.Math.Max(0, System.Math.Min(firstEndpoint, secondEndpoint));
			int b = System.Math.Min(text.Length, System.Math.Max(firstEndpoint, secondEndpoint));
			return new java.awt.geom.Rectangle2D.Float(a * CharWidth, -getAscent(), (b - a) * CharWidth, getAscent() + getDescent() + getLeading());
		}

		public java.awt.Shape getLogicalHighlightShape(int firstEndpoint, int secondEndpoint, java.awt.geom.Rectangle2D bounds)
		{
			var r = (java.awt.geom.Rectangle2D)getLogicalHighlightShape(firstEndpoint, secondEndpoint);
			return new java.awt.geom.Rectangle2D.Double(r.getX(), bounds.getY(), r.getWidth(), bounds.getHeight());
		}

		public TextHitInfo hitTestChar(float x, float y)
		{
			if (x <= 0) return TextHitInfo.leading(0);
			if (x >= getAdvance()) return TextHitInfo.trailing(text.Length - 1);
			int index = (int)(x / CharWidth);
			float within = x - index * CharWidth;
			return within < CharWidth / 2 ? TextHitInfo.leading(index) : TextHitInfo.trailing(index);
		}

		public TextHitInfo hitTestChar(float x, float y, java.awt.geom.Rectangle2D bounds) { return hitTestChar(x, y); }

		public TextLayout getJustifiedLayout(float justificationWidth) { return this; }

		public void draw(java.awt.Graphics2D g2, float x, float y)
		{
			if (g2 is java.awt.RecordingGraphics rg) rg.RecordString(text, x, y, font);
			else
			{
				java.awt.Font old = g2.getFont();
				g2.setFont(font);
				g2.drawString(text, x, y);
				g2.setFont(old);
			}
		}

		public object clone() { return MemberwiseClone(); }
		public override string toString() { return "TextLayout[" + text + "]"; }
	}
}
