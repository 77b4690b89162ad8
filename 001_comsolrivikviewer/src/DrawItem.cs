namespace com.solrivik.viewer
{
    /// <summary>
    /// An active area of a page in twips: a tooltip (token 30 or the tooltip of a URL link), a
    /// URL link or a subreport-on-demand link (token 29).
    /// </summary>
    public class DrawItem : java.lang.Object
    {
        internal int x;

        internal int y;

        internal int width;

        internal int height;

        /// <summary>The link type: 0 subreport on demand, 1 URL; -1 for a tooltip.</summary>
        internal int linkType;

        /// <summary>The subreport-on-demand target.</summary>
        internal string subreportTarget;

        /// <summary>The tooltip of a subreport link, used as the title of the new report view.</summary>
        internal string subreportTitle;

        /// <summary>The text shown for the item: the tooltip text, the URL or the subreport tooltip.</summary>
        internal string text;

        internal java.net.URL url;

        /// <summary>A tooltip area.</summary>
        public DrawItem(int x, int y, int width, int height, string text)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
            this.linkType = -1;
            this.text = text;
        }

        /// <summary>A subreport-on-demand link.</summary>
        public DrawItem(int x, int y, int width, int height, int type, string target, string tooltip)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
            this.linkType = type;
            this.subreportTarget = target;
            this.subreportTitle = tooltip;
            this.text = tooltip;
        }

        /// <summary>A URL link.</summary>
        public DrawItem(int x, int y, int width, int height, int type, java.net.URL url)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
            this.linkType = type;
            this.url = url;
            this.text = url.toString();
        }

        private DrawItem(DrawItem item, float zoom)
        {
            this.x = (int)(item.x * zoom);
            this.y = (int)(item.y * zoom);
            this.width = (int)(item.width * zoom);
            this.height = (int)(item.height * zoom);
            this.linkType = item.linkType;
            this.subreportTarget = item.subreportTarget;
            this.subreportTitle = item.subreportTitle;
            this.text = item.text;
            this.url = item.url;
        }

        /// <summary>
        /// A copy with the area multiplied by the zoom factor.
        /// </summary>
        internal virtual DrawItem Scale(float zoom)
        {
            return new DrawItem(this, zoom);
        }

        /// <summary>
        /// Whether the point lies inside the area.
        /// </summary>
        internal virtual bool Contains(int px, int py)
        {
            return px >= x && py >= y && px < x + width && py < y + height;
        }
    }
}
