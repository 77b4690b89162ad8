namespace com.solrivik.viewer
{
    /// <summary>
    /// The page information of token 6: page number, content size and margins in twips, the
    /// orientation (2 is landscape) and the report timestamp. The setters are called in stream
    /// order by ReportRenderer; each setter fills the getter of the same letter position
    /// (o-R, p-S, q-T, r-U, s-V, t-W, u-X, v-Y, a-Z).
    /// </summary>
    public class RotationProvider : java.lang.Object
    {
        private int pageNumber;

        private int contentWidth;

        private int contentHeight;

        private int leftMargin;

        private int topMargin;

        private int rightMargin;

        private int bottomMargin;

        private int orientation;

        private long timestamp;

        public RotationProvider()
        {
        }

        internal virtual void o(int value)
        {
            pageNumber = value;
        }

        internal virtual void p(int value)
        {
            contentWidth = value;
        }

        internal virtual void q(int value)
        {
            contentHeight = value;
        }

        internal virtual void r(int value)
        {
            leftMargin = value;
        }

        internal virtual void s(int value)
        {
            topMargin = value;
        }

        internal virtual void t(int value)
        {
            rightMargin = value;
        }

        internal virtual void u(int value)
        {
            bottomMargin = value;
        }

        internal virtual void v(int value)
        {
            orientation = value;
        }

        internal virtual void a(long value)
        {
            timestamp = value;
        }

        /// <summary>The page number.</summary>
        public virtual int R()
        {
            return pageNumber;
        }

        /// <summary>The content width in twips, without margins.</summary>
        public virtual int S()
        {
            return contentWidth;
        }

        /// <summary>The content height in twips, without margins.</summary>
        public virtual int T()
        {
            return contentHeight;
        }

        /// <summary>The left margin in twips.</summary>
        public virtual int U()
        {
            return leftMargin;
        }

        /// <summary>The top margin in twips.</summary>
        public virtual int V()
        {
            return topMargin;
        }

        /// <summary>The right margin in twips.</summary>
        public virtual int W()
        {
            return rightMargin;
        }

        /// <summary>The bottom margin in twips.</summary>
        public virtual int X()
        {
            return bottomMargin;
        }

        /// <summary>The orientation: 2 is landscape, anything else portrait.</summary>
        public virtual int Y()
        {
            return orientation;
        }

        /// <summary>The report timestamp; a newer one makes the view reload.</summary>
        public virtual long Z()
        {
            return timestamp;
        }
    }
}
