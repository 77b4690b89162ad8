// Stand-in for IKVM's Java class library (java.awt.Font, FontMetrics), headless AWT.
// Metrics are plain sizes from the font size: char width 0.6*size, ascent 0.8*size, descent 0.2*size, no leading.
using System.Collections.Generic;

namespace java.awt
{
	public class Font : java.lang.Object, java.io.Serializable
	{
		public const int PLAIN = 0, BOLD = 1, ITALIC = 2;
		public const int TRUETYPE_FONT = 0, TYPE1_FONT = 1;
		public const string DIALOG = "Dialog";

		protected string name;
		protected int style;
		protected int size;
		protected float pointSize;
		private java.awt.geom.AffineTransform transform;
		private bool underline, strikethrough;

		public Font(string name, int style, int size)
		{
			this.name = name ?? "Default";
			this.style = (style & ~0x03) == 0 ? style : 0;
			this.size = size;
			pointSize = size;
		}

		public Font(java.util.Map attributes) : this("Default", PLAIN, 12)
		{
			Apply(attributes);
		}

		protected Font(Font font)
		{
			name = font.name; style = font.style; size = font.size; pointSize = font.pointSize;
			transform = font.transform; underline = font.underline; strikethrough = font.strikethrough;
		}

		private void Apply(java.util.Map attributes)
		{
			if (attributes == null) return;
			object f = attributes.get(java.awt.font.TextAttribute.FONT);
			if (f is Font font)
			{
				name = font.name; style = font.style; size = font.size; pointSize = font.pointSize;
				transform = font.transform; underline = font.underline; strikethrough = font.strikethrough;
				return;
			}
			object v;
			if ((v = attributes.get(java.awt.font.TextAttribute.FAMILY)) != null) name = v.ToString();
			if ((v = attributes.get(java.awt.font.TextAttribute.SIZE)) != null) { pointSize = ToFloat(v); size = (int)(pointSize + 0.5); }
			if (attributes.containsKey(java.awt.font.TextAttribute.WEIGHT))
			{
				v = attributes.get(java.awt.font.TextAttribute.WEIGHT);
				style = v != null && ToFloat(v) >= 2.0f ? style | BOLD : style & ~BOLD;
			}
			if (attributes.containsKey(java.awt.font.TextAttribute.POSTURE))
			{
				v = attributes.get(java.awt.font.TextAttribute.POSTURE);
				style = v != null && ToFloat(v) >= 0.2f ? style | ITALIC : style & ~ITALIC;
			}
			if (attributes.containsKey(java.awt.font.TextAttribute.UNDERLINE))
			{
				v = attributes.get(java.awt.font.TextAttribute.UNDERLINE);
				underline = v != null && ToFloat(v) >= 0;
			}
			if (attributes.containsKey(java.awt.font.TextAttribute.STRIKETHROUGH))
			{
				v = attributes.get(java.awt.font.TextAttribute.STRIKETHROUGH);
				strikethrough = v is bool b ? b : v is java.lang.Boolean jb && jb.booleanValue();
			}
			if ((v = attributes.get(java.awt.font.TextAttribute.TRANSFORM)) is java.awt.geom.AffineTransform at) transform = new java.awt.geom.AffineTransform(at);
		}

		internal static float ToFloat(object v)
		{
			if (v is java.lang.Number n) return n.floatValue();
			if (v is float f) return f;
			if (v is double d) return (float)d;
			if (v is int i) return i;
			return 0f;
		}

		// Reads the family name from the font file's 'name' table; the font comes back at size 1, as in Java.
		public static Font createFont(int fontFormat, java.io.InputStream fontStream)
		{
			var ms = new System.IO.MemoryStream();
			var buf = new byte[8192];
			int n;
			while ((n = fontStream.read(buf, 0, buf.Length)) > 0) ms.Write((byte[])(object)buf, 0, n);
			return new Font(FontFileName(ms.ToArray(), fontFormat), PLAIN, 1);
		}

		private static string FontFileName(byte[] d, int format)
		{
			if (format == TYPE1_FONT)
			{
				string text = System.Text.Encoding.Latin1.GetString(d, 0, System.Math.Min(d.Length, 4096));
				int i = text.IndexOf("/FamilyName");
				if (i < 0) throw new FontFormatException("Unsupported font format");
				int a = text.IndexOf('(', i), b = a < 0 ? -1 : text.IndexOf(')', a);
				return a >= 0 && b > a ? text.Substring(a + 1, b - a - 1) : "Type1";
			}
			int U16(int o) => (d[o] << 8) | d[o + 1];
			long U32(int o) => ((long)d[o] << 24) | ((long)d[o + 1] << 16) | ((long)d[o + 2] << 8) | d[o + 3];
			if (d.Length < 12) throw new FontFormatException("Font too small");
			long tag = U32(0);
			int dir = 0;
			if (tag == 0x74746366) dir = (int)U32(12); // 'ttcf': first font of the collection
			tag = d.Length >= dir + 12 ? U32(dir) : 0;
			if (tag != 0x00010000 && tag != 0x4F54544F && tag != 0x74727565) throw new FontFormatException("Unsupported sfnt " + tag.ToString("x"));
			int numTables = U16(dir + 4);
			for (int t = 0; t < numTables; t++)
			{
				int rec = dir + 12 + t * 16;
				if (rec + 16 > d.Length) break;
				if (U32(rec) != 0x6E616D65) continue; // 'name'
				int off = (int)U32(rec + 8);
				int count = U16(off + 2), strings = off + U16(off + 4);
				string best = null;
				int bestScore = -1;
				for (int r = 0; r < count; r++)
				{
					int nr = off + 6 + r * 12;
					int platform = U16(nr), nameId = U16(nr + 6), len = U16(nr + 8), pos = strings + U16(nr + 10);
					if (nameId != 1 || pos + len > d.Length) continue;
					int score = platform == 3 ? 2 : platform == 0 ? 1 : 0;
					if (score <= bestScore) continue;
					best = platform == 1 ? System.Text.Encoding.Latin1.GetString(d, pos, len) : System.Text.Encoding.BigEndianUnicode.GetString(d, pos, len);
					bestScore = score;
				}
				if (best != null) return best;
			}
			throw new FontFormatException("Font has no family name");
		}

		public virtual string getName() { return name; }
		/// <summary>
		/// The family is the stored name exactly as given. Java resolves the name against its
		/// fonts, so a name it does not know reports the Dialog family.
		/// </summary>
		public virtual string getFamily() { return name; }
		public virtual int getStyle() { return style; }
		public virtual int getSize() { return size; }
		public virtual float getSize2D() { return pointSize; }
		public virtual bool isBold() { return (style & BOLD) != 0; }
		public virtual bool isItalic() { return (style & ITALIC) != 0; }

		public virtual java.awt.geom.AffineTransform getTransform()
		{
			return transform == null ? new java.awt.geom.AffineTransform() : new java.awt.geom.AffineTransform(transform);
		}

		public virtual Font deriveFont(float size) { var f = new Font(this); f.pointSize = size; f.size = (int)(size + 0.5); return f; }
		public virtual Font deriveFont(int style) { var f = new Font(this); f.style = style & 0x03; return f; }
		public virtual Font deriveFont(java.util.Map attributes) { var f = new Font(this); f.Apply(attributes); return f; }

		// Plain metrics from the size.
		internal float CharWidth => pointSize * 0.6f;
		internal float Ascent => pointSize * 0.8f;
		internal float Descent => pointSize * 0.2f;
		internal float TextWidth(string s) { return (s == null ? 0 : s.Length) * CharWidth; }

		/// <summary>
		/// The render context is ignored here and the width is always the fixed per-character
		/// width. In Java, the context's transform and hints can change the bounds.
		/// </summary>
		public virtual java.awt.geom.Rectangle2D getStringBounds(string str, java.awt.font.FontRenderContext frc)
		{
			return new java.awt.geom.Rectangle2D.Float(0, -Ascent, TextWidth(str), Ascent + Descent);
		}

		public virtual java.awt.font.LineMetrics getLineMetrics(string str, java.awt.font.FontRenderContext frc)
		{
			return new java.awt.font.PlainLineMetrics(this, str == null ? 0 : str.Length);
		}

		public override bool equals(object obj)
		{
			return obj is Font f && f.name == name && f.style == style && f.pointSize == pointSize && f.underline == underline
				&& f.strikethrough == strikethrough && f.getTransform().equals(getTransform());
		}

		public override int hashCode() { return (name ?? "").GetHashCode() ^ style * 31 ^ pointSize.GetHashCode() * 131; }

		public override string toString()
		{
			string s = isBold() ? (isItalic() ? "bolditalic" : "bold") : (isItalic() ? "italic" : "plain");
			return GetType().FullName + "[family=" + getFamily() + ",name=" + name + ",style=" + s + ",size=" + size + "]";
		}
	}

	public class FontFormatException : java.lang.Exception
	{
		public FontFormatException(string reason) : base(reason) { }
	}

	public abstract class FontMetrics : java.lang.Object, java.io.Serializable
	{
		protected Font font;

		protected FontMetrics(Font font) { this.font = font; }

		public virtual int getAscent() { return (int)System.Math.Round(font.Ascent); }
		public virtual int getDescent() { return (int)System.Math.Round(font.Descent); }
		public virtual int getLeading() { return 0; }
		public virtual int getHeight() { return getAscent() + getDescent() + getLeading(); }
		public virtual int stringWidth(string str) { return str == null ? 0 : (int)System.Math.Round(font.TextWidth(str)); }

		public virtual java.awt.geom.Rectangle2D getStringBounds(string str, Graphics context)
		{
			return font.getStringBounds(str, null);
		}

		public override string toString() { return GetType().FullName + "[font=" + font + "ascent=" + getAscent() + ", descent=" + getDescent() + ", height=" + getHeight() + "]"; }
	}

	internal sealed class PlainFontMetrics : FontMetrics
	{
		internal PlainFontMetrics(Font font) : base(font ?? new Font(Font.DIALOG, Font.PLAIN, 12)) { }
	}
}
