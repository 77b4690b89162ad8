namespace com.solrivik.viewer
{
    /// <summary>
    /// The page information of token 6: page number, content size and margins in twips, the
    /// orientation (2 is landscape) and the report timestamp. The setters are called in stream
    /// order by ReportRenderer.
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

        internal virtual void SetPageNumber(int value)
        {
            pageNumber = value;
        }

        internal virtual void SetContentWidth(int value)
        {
            contentWidth = value;
        }

        internal virtual void SetContentHeight(int value)
        {
            contentHeight = value;
        }

        internal virtual void SetLeftMargin(int value)
        {
            leftMargin = value;
        }

        internal virtual void SetTopMargin(int value)
        {
            topMargin = value;
        }

        internal virtual void SetRightMargin(int value)
        {
            rightMargin = value;
        }

        internal virtual void SetBottomMargin(int value)
        {
            bottomMargin = value;
        }

        internal virtual void SetOrientation(int value)
        {
            orientation = value;
        }

        internal virtual void SetTimestamp(long value)
        {
            timestamp = value;
        }

        /// <summary>The page number.</summary>
        public virtual int GetPageNumber()
        {
            return pageNumber;
        }

        /// <summary>The content width in twips, without margins.</summary>
        public virtual int GetContentWidth()
        {
            return contentWidth;
        }

        /// <summary>The content height in twips, without margins.</summary>
        public virtual int GetContentHeight()
        {
            return contentHeight;
        }

        /// <summary>The left margin in twips.</summary>
        public virtual int GetLeftMargin()
        {
            return leftMargin;
        }

        /// <summary>The top margin in twips.</summary>
        public virtual int GetTopMargin()
        {
            return topMargin;
        }

        /// <summary>The right margin in twips.</summary>
        public virtual int GetRightMargin()
        {
            return rightMargin;
        }

        /// <summary>The bottom margin in twips.</summary>
        public virtual int GetBottomMargin()
        {
            return bottomMargin;
        }

        /// <summary>The orientation: 2 is landscape, anything else portrait.</summary>
        public virtual int GetOrientation()
        {
            return orientation;
        }

        /// <summary>The report timestamp; a newer one makes the view reload.</summary>
        public virtual long GetTimestamp()
        {
            return timestamp;
        }
    }
}
