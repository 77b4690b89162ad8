namespace com.solrivik.viewer.widgets {
    [System.Serializable]
    public sealed class TitledSeparator : javax.swing.JComponent {
        /// <summary>
        /// Read only in the constructor, so a look-and-feel switch after construction does not
        /// recolor an existing separator.
        /// </summary>
        private java.awt.Color titleColor;
        private string text;

        public static void InitializeClass() {
        }

        /// <summary>
        /// A null label gives a bare etched line with a minimum size of 0 by 2.
        /// </summary>
        public TitledSeparator() : this((string)null) {
        }

        public TitledSeparator(string str) {
            titleColor = javax.swing.UIManager.getColor((object)"TitledBorder.titleColor");
            text = str;
            base.setFont(javax.swing.UIManager.getFont((object)"TitledBorder.font"));
        }

        /// <summary>
        /// With text, the size is exactly the label's width by the font height. Without text it is
        /// 0 by 2, just enough for the two one-pixel lines drawn at rows 0 and 1.
        /// </summary>
        public override java.awt.Dimension getMinimumSize() {
            if (text != null) {
                java.awt.FontMetrics metrics = this.getFontMetrics(base.getFont());
                return new java.awt.Dimension(metrics.stringWidth(text), metrics.getHeight());
            }
            return new java.awt.Dimension(0, 2);
        }

        /// <summary>
        /// Preferred equals minimum, so the line only extends past the label when a layout manager
        /// stretches the component wider than this.
        /// </summary>
        public override java.awt.Dimension getPreferredSize() {
            return getMinimumSize();
        }

        protected override void paintComponent(java.awt.Graphics g) {
            base.paintComponent(g);
            int x = 0;
            int y = 0;
            if (text != null) {
                java.awt.FontMetrics metrics = g.getFontMetrics();
                g.setColor(titleColor);
                // Drawing at the ascent puts the top of the tallest glyphs at row 0 of the
                // component.
                g.drawString(text, 0, metrics.getAscent());
                java.awt.geom.Rectangle2D bounds = metrics.getStringBounds(text, g);
                // The line starts 5 pixels after the label and sits at the label's vertical middle
                // plus one. For a font height of 15, y = 15/2 + 1 = 8, so the shadow is on row 8
                // and the highlight on row 9.
                x = (int)bounds.getWidth() + 5;
                y = metrics.getHeight() / 2 + 1;
            }
            // The highlight is drawn one row below the shadow to give the etched look. Without
            // text, x and y stay 0, so the shadow is on row 0 and the highlight on row 1.
            g.setColor(java.awt.SystemColor.controlLtHighlight);
            g.drawLine(x, y + 1, base.getSize().width, y + 1);
            g.setColor(java.awt.SystemColor.controlShadow);
            g.drawLine(x, y, base.getSize().width, y);
        }

        private TitledSeparator(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {
        }
    }

    [System.Serializable]
    public class ZoomComboBox : javax.swing.JComboBox, java.beans.PropertyChangeListener, java.util.EventListener, java.awt.@event.ItemListener {
        /// <summary>
        /// True while this box is writing to the view, so propertyChange ignores the ZoomFactor
        /// change that its own write causes.
        /// </summary>
        private bool updatingZoom;
        /// <summary>
        /// Percent values, listed in the order they appear in the drop-down.
        /// </summary>
        public static readonly int[] ZoomPresets = new int[]{400, 200, 150, 100, 75, 50, 25, 10};
        /// <summary>
        /// Null until SyncZoomFactor binds a view. itemStateChanged uses it without a null check,
        /// so binding must happen before the user can select anything.
        /// </summary>
        private ReportView reportView;
        /// <summary>
        /// Set only during setEnabled so itemStateChanged ignores any selection made there.
        /// </summary>
        private bool suppressEvents;

        public static void InitializeClass() {
        }

        public ZoomComboBox() {
            this.PopulateItems();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public virtual void SyncZoomFactor(ReportView rv) {
            reportView = rv;
            if (rv != null) {
                java.text.NumberFormat format = java.text.NumberFormat.getPercentInstance();
                format.setMinimumFractionDigits(0);
                format.setMaximumFractionDigits(2);
                // The listener is detached around the selection so that showing the view's own
                // factor does not feed back into itemStateChanged and write the same zoom again.
                removeItemListener((java.awt.@event.ItemListener)this);
                setSelectedItem((object)format.format((double)reportView.ZoomFactor));
                addItemListener((java.awt.@event.ItemListener)this);
            }
        }

        public override void setEnabled(bool enabled) {
            base.setEnabled(enabled);
            // Focus is switched off while the selection is changed programmatically and restored
            // afterwards.
            this.setFocusable(false);
            suppressEvents = true;
            try {
                // Enabling re-reads the factor from the bound view. Disabling blanks the editor
                // text instead.
                if (enabled) {
                    this.SyncZoomFactor(reportView);
                } else {
                    removeItemListener((java.awt.@event.ItemListener)this);
                    setSelectedItem((object)"");
                    addItemListener((java.awt.@event.ItemListener)this);
                }
            } finally {
                suppressEvents = false;
            }
            this.setFocusable(true);
        }

        /// <summary>
        /// Adds the eight presets, then three fit-mode items with type codes 1, 2 and 3.
        /// </summary>
        internal virtual void PopulateItems() {
            for (int i = 0; i < ZoomPresets.Length; i++) {
                addItem((object)new ZoomItem(this, ZoomPresets[i]));
            }
            setEditable(true);
            addItem((object)new ZoomItem(this, com.solrivik.viewer.i18n.Localizer.GetString("zoomBox.pageWidth"), 1));
            addItem((object)new ZoomItem(this, com.solrivik.viewer.i18n.Localizer.GetString("zoomBox.pageHeight"), 2));
            addItem((object)new ZoomItem(this, com.solrivik.viewer.i18n.Localizer.GetString("zoomBox.wholePage"), 3));
            // Index 3 is the 100 preset. It is selected before the listener is attached, so the
            // initial selection does not touch the still-null reportView.
            setSelectedIndex(3);
            addItemListener((java.awt.@event.ItemListener)this);
            // Eleven rows, the 8 presets plus the 3 fit modes, show every item without scrolling.
            setMaximumRowCount(11);
            this.setToolTipText(com.solrivik.viewer.i18n.Localizer.GetString("zoomBox.zoomLevel"));
        }

        public virtual void itemStateChanged(java.awt.@event.ItemEvent ie) {
            // Only SELECTED events act, because a selection change also fires a DESELECTED event
            // for the previous item.
            if (ie.getStateChange() == java.awt.@event.ItemEvent.SELECTED && !suppressEvents) {
                java.text.NumberFormat format = java.text.NumberFormat.getNumberInstance();
                if (getSelectedItem() is ZoomItem) {
                    ZoomItem item = (ZoomItem)getSelectedItem();
                    this.updatingZoom = true;
                    try {
                        // Fit-mode items pass their type code, 1 to 3, as AutomaticZoomType. Fixed
                        // presets first reset the type to 0 and then set the factor, for example
                        // 75 becomes 0.75f.
                        if (item.IsAutomatic()) {
                            reportView.AutomaticZoomType = item.GetValue();
                        } else {
                            reportView.AutomaticZoomType = 0;
                            reportView.ZoomFactor = (float)(item.GetValue() / 100d);
                        }
                    } finally {
                        this.updatingZoom = false;
                    }
                } else {
                    // Anything that is not a ZoomItem is editor text. NumberFormat.parse reads the
                    // leading number and ignores the rest, so "150%" gives 150 and then a factor
                    // of 1.5. The follow-up SyncZoomFactor rewrites the text in canonical percent
                    // form.
                    string text = getSelectedItem().ToString();
                    try {
                        java.lang.Number number = format.parse(text);
                        reportView.AutomaticZoomType = 0;
                        reportView.ZoomFactor = (float)(number.floatValue() / 100d);
                        this.SyncZoomFactor(reportView);
                    } catch (java.text.ParseException) {
                    } catch (System.Exception ex) {
                        // Other exceptions are converted to a Java exception and printed. Anything
                        // that does not map to one is rethrown unchanged.
                        java.lang.Exception mapped = ikvm.runtime.Util.mapException(ex) as java.lang.Exception;
                        if (mapped == null) {
                            throw;
                        }
                        ViewerUtils.PrintStackTrace(mapped);
                    }
                }
            }
        }

        public virtual void propertyChange(java.beans.PropertyChangeEvent pce) {
            // Only ZoomFactor changes are mirrored, and only when this box did not cause them
            // itself.
            if (pce.getPropertyName().Equals("ZoomFactor") && !this.updatingZoom) {
                this.SyncZoomFactor(reportView);
            }
        }

        protected ZoomComboBox(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {
        }

        /// <summary>
        /// Either a fixed zoom, where the value is a percent and the text is shown as "N%", or a
        /// fit mode, where the value is a type code and the description is shown.
        /// </summary>
        internal sealed class ZoomItem : java.lang.Object {
            internal string description;
            private bool automatic;
            private readonly ZoomComboBox owner;
            private int value;

            public ZoomItem(ZoomComboBox owner, int zoom) {
                this.owner = owner;
                automatic = false;
                SetValue(zoom);
                SetAutomatic(false);
            }

            public ZoomItem(ZoomComboBox owner, string description, int zoomType) {
                this.owner = owner;
                automatic = false;
                this.description = description;
                SetValue(zoomType);
                SetAutomatic(true);
            }

            internal int GetValue() {
                return value;
            }

            internal bool IsAutomatic() {
                return automatic;
            }

            internal void SetAutomatic(bool isAutomatic) {
                automatic = isAutomatic;
            }

            internal void SetValue(int newValue) {
                value = newValue;
            }

            /// <summary>
            /// Supplies the text the combo box displays for this item, for example "75%" for a
            /// preset or the localized description for a fit mode.
            /// </summary>
            public override string toString() {
                if (!this.IsAutomatic()) {
                    return new java.lang.StringBuffer().append(GetValue()).append("%").toString();
                }
                return description;
            }
        }
    }
}
namespace com.solrivik.viewer {
    /// <summary>
    /// Numeric tags identifying record kinds in the viewer's token stream, plus the protocol
    /// version. The values are not contiguous, so a new token needs a value not already used here.
    /// </summary>
    public interface ViewerTokenConstants {
        public static readonly byte[] SIGNATURE;
        public const int TOKEN_VERSION = 0;
        public const int TOKEN_ERROR_MESSAGE = 1;
        public const int TOKEN_PAGES = 4;
        public const int TOKEN_REPORT_INFO = 5;
        public const int TOKEN_PAGE_INFO = 6;
        public const int TOKEN_FONTS = 10;
        public const int TOKEN_ADORNMENTS = 12;
        public const int TOKEN_FONT = 13;
        public const int TOKEN_ADORNMENT = 15;
        public const int TOKEN_SETCURRFONT = 16;
        public const int TOKEN_SETCURRDRAWCOLOR = 17;
        public const int TOKEN_SETCURRFILLCOLOR = 18;
        public const int TOKEN_SETCURRADORNMENT = 19;
        public const int TOKEN_SETCURRDRAWPAINT = 20;
        public const int TOKEN_SETCURRFILLPAINT = 21;
        public const int TOKEN_RESET_CLIP = 28;
        public const int TOKEN_HYPERLINK = 29;
        public const int TOKEN_CLIP = 30;
        public const int TOKEN_DRAW_STRING = 31;
        public const int TOKEN_DRAW_LINE = 32;
        public const int TOKEN_DRAW_RECT = 33;
        public const int TOKEN_DRAW_FILL_RECT = 34;
        public const int TOKEN_FILL_RECT = 35;
        public const int TOKEN_DRAW_IMAGE = 36;
        public const int TOKEN_DRAW_POLYLINE = 37;
        public const int TOKEN_DRAW_POLYGON = 38;
        public const int TOKEN_FILL_POLYGON = 39;
        public const int TOKEN_DRAW_FILL_POLYGON = 40;
        public const int TOKEN_DRAW_OVAL = 41;
        public const int TOKEN_FILL_OVAL = 42;
        public const int TOKEN_DRAW_ARC = 43;
        public const int TOKEN_FILL_ARC = 44;
        public const int TOKEN_DRAW_LINE_ELEMENT = 45;
        public const int TOKEN_DRAW_ROUNDRECT = 46;
        public const int TOKEN_FILL_ROUNDRECT = 47;
        public const int TOKEN_FILL_RECT_SMOOTH = 48;
        public const int TOKEN_SEARCH_RESULT = 50;
        public const int TOKEN_SEARCH_STATUS = 51;
        public const int TOKEN_FONT_ID = 52;
        public const int TOKEN_FONT_REV = 53;
        public const int TOKEN_FONT_DATA = 54;
        public const int TOKEN_IMAGE = 78;
        public const int TOKEN_PROMPTS = 80;
        public const int TOKEN_PROMPT = 81;
        public const int TOKEN_GROUPTREE = 90;
        public const int TOKEN_GROUPTREE_NODE = 91;
        public const int TOKEN_CREATE = 100;
        public const int TOKEN_DISPOSE = 101;
        public const int TOKEN_CHANGE_GRAPHICS = 102;
        public const int TOKEN_TRANSFORM = 103;
        public const int TOKEN_SET_TRANSFORM = 104;
        public const int TOKEN_SET_CLIP_SHAPE = 105;
        public const int TOKEN_DRAW_SHAPE = 106;
        public const int TOKEN_FILL_SHAPE = 107;
        public const int TOKEN_SETSTROKE = 108;
        public const int TOKEN_SETCOMPOSITE = 109;
        public const int TOKEN_PING_INFO = 120;
        public const int TOKEN_PAGE_LIMIT = 121;
        /// <summary>
        /// The string and numeric forms state the same version and must be changed together.
        /// </summary>
        public const string PROTOCOL_VERSION = "2.1";
        public const double VIEWER_PROTOCOL_VERSION = 2.1;
    }

    public interface GroupView : ViewerComponent, NavigationTab {
        /// <summary>
        /// The localized tab label is looked up once, when the interface type is initialized.
        /// </summary>
        public static readonly string TAB_GROUP_TREE = com.solrivik.viewer.i18n.Localizer.GetString("grouptree");
        void CreateGroupTree(GroupTreeNode[] nodes, bool flag);
        RenderData GetReportData();
        void ShowError(System.Exception t);
    }

    public interface SearchView : ViewerComponent, NavigationTab {
        /// <summary>
        /// The localized tab label is looked up once, when the interface type is initialized.
        /// </summary>
        public static readonly string TAB_SEARCH = com.solrivik.viewer.i18n.Localizer.GetString("search");
        public const int FINISHED = -1;
        void AddSearchResult(string first, string second, string third, SearchHit[] hits);
        void EndSearch(int status, long time);
        void CancelSearch();
    }

    public interface IItemSource {
        java.util.Vector GetItems();
    }

    /// <summary>
    /// Wraps an input widget so callers can read its text and toggle enabled and focusable state
    /// without knowing its concrete type.
    /// </summary>
    public interface IInputComponent {
        java.awt.Component GetComponent();
        string GetText();
        void SetEnabled(bool enabled);
        void SetFocusable(bool focusable);
    }

    public interface CustomPromptEditor : ViewerComponent {
        object Value {
            get;
            set;
        }
    }

    public interface HasErrorCode {
        int GetErrorCode();
    }

    /// <summary>
    /// Common contract for side-panel tabs: Init receives the report's RenderData, Reload refreshes
    /// from it, and ShowError reports a failure inside the tab.
    /// </summary>
    public interface NavigationTab : ViewerComponent {
        void ShowError(System.Exception t);
        RenderData GetReportData();
        void Init(RenderData rd);
        void Reload();
        string getName();
    }
}
