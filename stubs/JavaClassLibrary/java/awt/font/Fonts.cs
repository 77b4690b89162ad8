// Stand-in for IKVM's Java class library (java.awt.font: TextAttribute, FontRenderContext, LineMetrics,
// TextLayout, TextHitInfo), headless AWT. Plain sizes from the font size: advance 0.6*size per char,
// ascent 0.8*size, descent 0.2*size, no leading. TextLayout.draw records its text in the Graphics.
namespace java.awt.font
{
	public sealed class TextAttribute : java.text.AttributedCharacterIterator.Attribute
	{
		private TextAttribute(string name) : base(name) { }

		public static readonly TextAttribute FAMILY = new TextAttribute("family");
		public static readonly TextAttribute WEIGHT = new TextAttribute("weight");
		public static readonly TextAttribute POSTURE = new TextAttribute("posture");
		public static readonly TextAttribute SIZE = new TextAttribute("size");
		public static readonly TextAttribute TRANSFORM = new TextAttribute("transform");
		public static readonly TextAttribute FONT = new TextAttribute("font");
		public static readonly TextAttribute UNDERLINE = new TextAttribute("underline");
		public static readonly TextAttribute STRIKETHROUGH = new TextAttribute("strikethrough");

		public static readonly java.lang.Float WEIGHT_BOLD = new java.lang.Float(2.0f);
		public static readonly java.lang.Float POSTURE_OBLIQUE = new java.lang.Float(0.20f);
		public static readonly java.lang.Integer UNDERLINE_ON = java.lang.Integer.valueOf(0);
		public static readonly java.lang.Boolean STRIKETHROUGH_ON = java.lang.Boolean.TRUE;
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

		public virtual java.awt.geom.AffineTransform getTransform() { return tx == null ? new java.awt.geom.AffineTransform() : new java.awt.geom.AffineTransform(tx); }

		public override bool equals(object obj)
		{
			return obj is FontRenderContext f && f.antiAliased == antiAliased && f.fractionalMetrics == fractionalMetrics && f.getTransform().equals(getTransform());
		}

		public override int hashCode() { return getTransform().hashCode() ^ (antiAliased ? 1 : 0) ^ (fractionalMetrics ? 2 : 0); }
	}

	public abstract class LineMetrics : java.lang.Object
	{
		protected LineMetrics() { }
		/// <summary>
		/// Only ascent and descent are declared. Java's LineMetrics also has abstract getHeight,
		/// getLeading, getNumChars and baseline methods, so calls to those do not compile against
		/// this stub.
		/// </summary>
		public abstract float getAscent();
		public abstract float getDescent();
	}

	internal sealed class PlainLineMetrics : LineMetrics
	{
		private readonly float size;
		private readonly int chars;

		internal PlainLineMetrics(java.awt.Font font, int chars) { size = font.getSize2D(); this.chars = chars; }

		public override float getAscent() { return size * 0.8f; }
		public override float getDescent() { return size * 0.2f; }
	}

	public sealed class TextHitInfo : java.lang.Object
	{
		private readonly int charIndex;
		private readonly bool isLeading;

		private TextHitInfo(int charIndex, bool leading) { this.charIndex = charIndex; isLeading = leading; }

		public static TextHitInfo leading(int charIndex) { return new TextHitInfo(charIndex, true); }
		public static TextHitInfo trailing(int charIndex) { return new TextHitInfo(charIndex, false); }
		public int getInsertionIndex() { return isLeading ? charIndex : charIndex + 1; }
		public override bool equals(object obj) { return obj is TextHitInfo h && h.charIndex == charIndex && h.isLeading == isLeading; }
		public override int hashCode() { return charIndex * 2 + (isLeading ? 1 : 0); }
		public override string toString() { return "TextHitInfo[" + charIndex + (isLeading ? "L" : "T") + "]"; }
	}

	public sealed class TextLayout : java.lang.Object, java.lang.Cloneable
	{
		private readonly string text;
		private readonly java.awt.Font font;
		private readonly FontRenderContext frc;

		/// <summary>
		/// Nothing is checked here: Java throws IllegalArgumentException for a null or empty string
		/// or a null font, while here a null text fails only later. frc is stored but never read.
		/// </summary>
		public TextLayout(string text, java.awt.Font font, FontRenderContext frc)
		{
			this.text = text;
			this.font = font;
			this.frc = frc;
		}

		private float CharWidth => font.getSize2D() * 0.6f;

		public float getAscent() { return font.getSize2D() * 0.8f; }
		public float getDescent() { return font.getSize2D() * 0.2f; }
		public float getLeading() { return 0f; }
		public float getAdvance() { return text.Length * CharWidth; }

		/// <summary>
		/// Endpoints are clamped to 0..text length, whereas Java throws IllegalArgumentException
		/// for an endpoint outside that range.
		/// </summary>
		public java.awt.Shape getLogicalHighlightShape(int firstEndpoint, int secondEndpoint)
		{
			int a = System.Math.Max(0, System.Math.Min(firstEndpoint, secondEndpoint));
			int b = System.Math.Min(text.Length, System.Math.Max(firstEndpoint, secondEndpoint));
			return new java.awt.geom.Rectangle2D.Float(a * CharWidth, -getAscent(), (b - a) * CharWidth, getAscent() + getDescent() + getLeading());
		}

		public TextHitInfo hitTestChar(float x, float y)
		{
			if (x <= 0) return TextHitInfo.leading(0);
			if (x >= getAdvance()) return TextHitInfo.trailing(text.Length - 1);
			int index = (int)(x / CharWidth);
			float within = x - index * CharWidth;
			return within < CharWidth / 2 ? TextHitInfo.leading(index) : TextHitInfo.trailing(index);
		}

		public override string toString() { return "TextLayout[" + text + "]"; }
	}
}
