namespace com.solrivik.viewer
{
    /// <summary>
    /// A drawn string (token 31) as laid out on the page, kept for text selection and search
    /// highlighting. The layout is one TextLayout, or an ArrayList of one TextLayout per
    /// character for per-character text. Shapes and metrics are returned through the text
    /// transform, that is in pixels at zoom 1 (twips / 15); hit positions are in layout units.
    /// </summary>
    public class TextRun : java.lang.Object
    {
        private readonly object layout;

        private readonly java.awt.geom.AffineTransform transform;

        /// <summary>The x position of the run in twips.</summary>
        internal int x;

        /// <summary>The y position (baseline) of the run in twips.</summary>
        internal int y;

        /// <summary>The page number of the run.</summary>
        internal int page;

        /// <summary>The text of the run.</summary>
        internal string text;

        /// <summary>The rotation of the run in degrees.</summary>
        internal int angle;

        private readonly int direction;

        public TextRun(object layout, java.awt.geom.AffineTransform transform, int x, int y, int page, string text, int angle, int direction)
        {
            this.layout = layout;
            this.transform = transform;
            this.x = x;
            this.y = y;
            this.page = page;
            this.text = text;
            this.angle = angle;
            this.direction = direction;
        }

        /// <summary>The text direction the run was drawn with.</summary>
        internal virtual int GetDirection()
        {
            return direction;
        }

        /// <summary>The layout: a TextLayout or an ArrayList of them.</summary>
        internal virtual object GetLayout()
        {
            return layout;
        }

        internal virtual java.awt.geom.AffineTransform GetTransform()
        {
            return transform;
        }

        private java.awt.font.TextLayout[] GetLayouts()
        {
            if (layout is java.util.ArrayList)
            {
                java.util.ArrayList list = (java.util.ArrayList)layout;
                java.awt.font.TextLayout[] layouts = new java.awt.font.TextLayout[list.size()];
                for (int i = 0; i < layouts.Length; i++)
                {
                    layouts[i] = (java.awt.font.TextLayout)list.get(i);
                }
                return layouts;
            }
            return new java.awt.font.TextLayout[] { (java.awt.font.TextLayout)layout };
        }

        /// <summary>
        /// The length scale of the transform (its rotation left out).
        /// </summary>
        private float GetScale()
        {
            return (float)java.lang.Math.sqrt(java.lang.Math.abs(transform.getDeterminant()));
        }

        /// <summary>The advance of the whole run in pixels at zoom 1.</summary>
        internal virtual float GetAdvance()
        {
            float advance = 0f;
            java.awt.font.TextLayout[] layouts = GetLayouts();
            for (int i = 0; i < layouts.Length; i++)
            {
                advance += layouts[i].getAdvance();
            }
            return advance * GetScale();
        }

        internal virtual float GetAscent()
        {
            return GetLayouts()[0].getAscent() * GetScale();
        }

        internal virtual float GetDescent()
        {
            return GetLayouts()[0].getDescent() * GetScale();
        }

        /// <summary>
        /// The highlight shape of the characters start to end (exclusive), through the text
        /// transform. Per-character layouts are placed one after another.
        /// </summary>
        internal virtual java.awt.Shape GetLogicalHighlightShape(int start, int end)
        {
            java.awt.font.TextLayout[] layouts = GetLayouts();
            java.awt.geom.Area area = new java.awt.geom.Area();
            if (layouts.Length == 1)
            {
                area.add(new java.awt.geom.Area(layouts[0].getLogicalHighlightShape(start, end)));
            }
            else
            {
                float offset = 0f;
                for (int i = 0; i < layouts.Length; i++)
                {
                    if (i >= start && i < end)
                    {
                        java.awt.geom.Area part = new java.awt.geom.Area(layouts[i].getLogicalHighlightShape(0, 1));
                        part.transform(java.awt.geom.AffineTransform.getTranslateInstance(offset, 0.0));
                        area.add(part);
                    }
                    offset += layouts[i].getAdvance();
                }
            }
            return transform.createTransformedShape(area);
        }

        /// <summary>
        /// The index of the character boundary nearest to the point given in layout units.
        /// </summary>
        internal virtual int GetCharIndexAt(float px, float py)
        {
            java.awt.font.TextLayout[] layouts = GetLayouts();
            if (layouts.Length == 1)
            {
                return layouts[0].hitTestChar(px, py).getInsertionIndex();
            }
            float offset = 0f;
            for (int i = 0; i < layouts.Length; i++)
            {
                float advance = layouts[i].getAdvance();
                if (px < offset + advance / 2f)
                {
                    return i;
                }
                offset += advance;
            }
            return layouts.Length;
        }

        /// <summary>
        /// Runs are equal when they show the same text at the same place of the same page.
        /// </summary>
        public override bool equals(object obj)
        {
            if (!(obj is TextRun))
            {
                return false;
            }
            TextRun other = (TextRun)obj;
            return other.x == x && other.y == y && other.page == page && other.angle == angle && string.Equals(other.text, text);
        }

        public override int hashCode()
        {
            return ((x * 31 + y) * 31 + page) * 31 + (text == null ? 0 : text.GetHashCode());
        }
    }
}
