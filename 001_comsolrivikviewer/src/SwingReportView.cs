namespace com.solrivik.viewer {
    using System;

    /// <summary>
    /// SwingReportView is the default implementation of the report view for
    /// Java's SwingReportViewer bean. It contains a <seealso cref="ReportViewer"/> , a <seealso cref="NavigationView"/> and
    /// displays the <seealso cref="StatusBar"/>.
    /// </summary>
    [Serializable]
    public class SwingReportView :  javax.swing.JPanel,  ViewerComponent,  ReportView
    {
        /// <summary>
        /// Empty on purpose: calling it makes sure the class is initialized before a view is built.
        /// </summary>
        public static void EnsureLoaded()
        {
        }

        /// <summary>
        /// A flag indicating that a page limit has been exceed.
        /// </summary>
        private bool pageLimitExceeded;

        /// <summary>
        /// Cached class of the print attribute Media.
        /// </summary>
        internal static java.lang.Class mediaClass;

        /// <summary>
        /// Cached class of the print attribute OrientationRequested.
        /// </summary>
        internal static java.lang.Class orientationClass;

        /// <summary>
        /// Cached class of the print attribute MediaPrintableArea.
        /// </summary>
        internal static java.lang.Class printableAreaClass;

        /// <summary>
        /// The <seealso cref="SwingNavigationView"/> of this viewer.
        /// </summary>
        private SwingNavigationView navigationView;

        /// <summary>
        /// The <seealso cref="SwingStatusBar"/> of this viewer.
        /// </summary>
        private SwingStatusBar statusBar;

        /// <summary>
        /// The <seealso cref="SwingReportViewer"/> of this viewer.
        /// </summary>
        private SwingReportViewer reportViewer;

        /// <summary>
        /// The SplitPane contains the navigation view and the report viewer.
        /// </summary>
        private javax.swing.JSplitPane splitPane;

        /// <summary>
        /// Flag if the NavigationView is visible. </summary>
        private bool navigationVisible;

        /// <summary>
        /// Flag if the NavigationView was replaced.
        /// </summary>
        private bool navigationReplaced;

        /// <summary>
        /// Export is enabled or not
        /// </summary>
        private bool exportEnabled;

        /// <summary>
        /// DefaultSetting that determines whether drill-down is enabled.
        /// </summary>
        private bool drilldownEnabled;

        /// <summary>
        /// Defaults for creating a new export to file.
        /// </summary>
        private java.util.Properties exportDefaults;

        /// <summary>
        /// Flag if the group tree should be visible.
        /// </summary>
        private bool groupTreeEnabled;

        /// <summary>
        /// Flag if the group tree is available.
        /// </summary>
        private java.lang.Boolean groupTreeAvailable;

        /// <summary>
        /// The GridBagConstraints that positions the status bar within the
        /// JPanel of this Viewer.
        /// </summary>
        private java.awt.GridBagConstraints statusBarConstraints;

        /// <summary>
        /// The GridBagConstraints that positions the splitpanel or NavigationView
        /// within the JPanel of this Viewer.
        /// </summary>
        private java.awt.GridBagConstraints contentConstraints;

        /// <summary>
        /// Some Components loose their correct prefferedSize after removing and
        /// readding. In this case we save these sizes with a runnable.
        /// </summary>
        private java.lang.Runnable preferredSizeResetter;

        /// <summary>
        /// prefered width needed for components
        /// </summary>
        private int preferredWidth;

        /// <summary>
        /// Callback for the refresh timer
        /// </summary>
        private java.awt.@event.ActionListener refreshListener;

        /// <summary>
        /// Timer for autorefresh.
        /// </summary>
        private javax.swing.Timer refreshTimer;

        /// <summary>
        /// last selected PrintService.
        /// </summary>
        private static javax.print.PrintService lastPrintService;

        /// <summary>
        /// Cached class of the print attribute JobName.
        /// </summary>
        internal static java.lang.Class jobNameClass;

        /// <summary>
        /// The <seealso cref="DocumentView"/> of this viewer.
        /// </summary>
        private DocumentView documentView;

        /// <summary>
        /// maximum percentage of the page width used by group tree
        /// </summary>
        private const double MaxGroupTreeRatio = 0.4d;
        /// <summary>
        /// width in pixel of the border between group and pagelist.
        /// </summary>
        private const int DividerWidth = 6;
        /// <summary>
        /// space between width of grouptext and left border of panel
        /// </summary>
        private const double GroupTextSpacing = 10d;

        /// <summary>
        /// Returns the controller of this viewer.
        /// </summary>
        internal virtual IReportViewController GetViewerCore()
        {
            return documentView;
        }

        /// <summary>
        /// {@inheritDoc}
        /// </summary>
        public virtual ReportViewer GetReportViewer()
        {
            return GetSwingReportViewer();
        }

        /// <summary>
        /// {@inheritDoc}
        /// </summary>
        public virtual NavigationView GetNavigationView()
        {
            return navigationView;
        }

        /// <summary>
        /// Returns the <seealso cref="SwingNavigationView"/> that was used to construct and
        /// initialize this SwingViewer object.
        /// </summary>
        internal virtual SwingNavigationView GetSwingNavigationView()
        {
            return navigationView;
        }

        /// <summary>
        /// {@inheritDoc}
        /// </summary>
        public virtual int GetLoadingStatus()
        {
            return documentView.GetLoadingStatus();
        }

        /// <summary>
        /// Access to the <seealso cref="DocumentView"/> of this viewer.
        /// </summary>
        internal virtual DocumentView GetCore()
        {
            return documentView;
        }

        internal virtual void SetCoreFlag(bool enabled)
        {
            documentView.StepZoom(enabled);
        }

        /// <summary>
        /// Set the default options for printing into <i>attributes</i>.
        /// </summary>
        internal static void ApplyPageAttributes(RotationProvider page, javax.print.attribute.PrintRequestAttributeSet attributes)
        {
            if (page == null)
            {
                return;
            }
            // Any rotation value other than 2 is treated as portrait. Only 2 selects landscape,
            // which also switches the area and size arithmetic below.
            bool portrait = page.GetOrientation() != 2;

            // The attribute classes are looked up once and cached in statics shared by every view.
            if (orientationClass == null)
            {
                orientationClass = LoadClass("javax.print.attribute.standard.OrientationRequested");
            }

            // Each attribute is added only when the set holds none of its class yet, so values
            // already placed by the caller or the print dialog are never overwritten.
            if (attributes.get(orientationClass) == null)
            {
                attributes.add(portrait ? javax.print.attribute.standard.OrientationRequested.PORTRAIT : javax.print.attribute.standard.OrientationRequested.LANDSCAPE);
            }

            if (printableAreaClass == null)
            {
                printableAreaClass = LoadClass("javax.print.attribute.standard.MediaPrintableArea");
            }

            if (attributes.get(printableAreaClass) == null)
            {
                if (portrait)
                {
                    // Page values are in units of 1/1440 inch, so 720 becomes 0.5 inch. In
                    // portrait, U and V are passed as the area's x and y, and S and T as its width
                    // and height.
                    attributes.add(new javax.print.attribute.standard.MediaPrintableArea(page.GetLeftMargin() / 1440f, page.GetTopMargin() / 1440f, page.GetContentWidth() / 1440f, page.GetContentHeight() / 1440f, javax.print.attribute.standard.MediaPrintableArea.INCH));
                }
                else
                {
                    // In landscape, V and W are passed as x and y, and T and S swap into width and
                    // height.
                    attributes.add(new javax.print.attribute.standard.MediaPrintableArea(page.GetTopMargin() / 1440f, page.GetRightMargin() / 1440f, page.GetContentHeight() / 1440f, page.GetContentWidth() / 1440f, javax.print.attribute.standard.MediaPrintableArea.INCH));
                }
            }

            if (mediaClass == null)
            {
                mediaClass = LoadClass("javax.print.attribute.standard.Media");
            }

            if (attributes.get(mediaClass) == null)
            {
                // The sheet size is the sum of U, W and S across and V, X and T down, in units of
                // 1/1440 inch. For example, 720 + 720 + 10800 = 12240 units, or 8.5 inches.
                float width = (page.GetLeftMargin() + page.GetRightMargin() + page.GetContentWidth()) / 1440f;
                float height = (page.GetTopMargin() + page.GetBottomMargin() + page.GetContentHeight()) / 1440f;

                // For landscape the two sums are exchanged before the media lookup, so the lookup
                // and any custom size use the swapped order.
                if (!portrait)
                {
                    float swap = width;
                    width = height;
                    height = swap;
                }

                // findMedia returns the closest standard size even when it is far off, so the
                // result is checked against the exact page size below.
                javax.print.attribute.standard.MediaSizeName mediaName = javax.print.attribute.standard.MediaSize.findMedia(width, height, javax.print.attribute.Size2DSyntax.INCH);
                javax.print.attribute.standard.MediaSize mediaSize = javax.print.attribute.standard.MediaSize.getMediaSizeForName(mediaName);

                // A standard size is kept only when both sides are within 1%. Otherwise a custom
                // size with the exact dimensions is added, so a near-miss standard size never
                // changes the sheet.
                if (mediaName == null || mediaSize == null || !MatchesMediaSize(width, height, mediaSize))
                {
                    mediaName = new com.solrivik.viewer.print.CustomMediaSize(width, height, javax.print.attribute.Size2DSyntax.INCH);
                }

                attributes.add(mediaName);
            }
        }

        /// <summary>
        /// Set the options for a report into <i>attributes</i>.
        /// </summary>
        internal static void ApplyJobAttributes(ViewerOptions options, javax.print.attribute.PrintRequestAttributeSet attributes)
        {
            if (options == null)
            {
                return;
            }

            if (jobNameClass == null)
            {
                jobNameClass = LoadClass("javax.print.attribute.standard.JobName");
            }

            if (attributes.get(jobNameClass) == null)
            {
                // A null locale makes JobName use the default locale.
                attributes.add(new javax.print.attribute.standard.JobName(java.lang.String.valueOf(options.title), null));
            }
        }

        /// <summary>
        /// Starts calculating of a new optimal width for the NavigationView, i.e.
        /// group tree, if the NavigationView is visible at the moment.
        /// </summary>
        internal virtual void UpdateDividerLocation()
        {
            if (navigationView == null || !navigationVisible)
            {
                return;
            }

            double location = GetSplitPane().getDividerLocation();

            NavigationTab tab;
            double tabWidth;
            for (int index = 0; index < navigationView.GetNavigationTabsCount(); index++)
            {
                tab = navigationView.GetNavigationTab(index);
                tabWidth = tab.GetComponent().getPreferredSize().getWidth();

                if (tabWidth > 0.0d)
                {
                    // The divider only widens here. It stays at least at its current place and
                    // grows to the widest tab plus 10 pixels of text spacing.
                    location = Math.Max(location, tabWidth + 10.0d);
                }
            }

            // The width is capped at 40% of the viewer width, and the cap wins over the tab width.
            // A 1000 pixel viewer with a 500 pixel tab gets 400. A width of 0 leaves the value
            // uncapped.
            double maxWidth = GetSwingReportViewer().getWidth() * 0.4d;

            if (maxWidth > 0.0d)
            {
                location = Math.Min(maxWidth, location);
            }

            // The width is only stored here. The preferred size resetter applies it later on the
            // event dispatch thread.
            preferredWidth = IKVM.Runtime.ByteCodeHelper.d2i(location);
            javax.swing.SwingUtilities.invokeLater(preferredSizeResetter);
        }

        /// <summary>
        /// Returns the <seealso cref="SwingReportViewer"/> of this viewer object. This method is
        /// for use in viewer subclasses only and is the only mechanism by which these
        /// subclasses may retrieve a reference to the original bean.
        /// </summary>
        internal virtual SwingReportViewer GetSwingReportViewer()
        {
            return reportViewer;
        }


        /// <returns> true, if the DefaultSetting is enabled that allows Drill-Down
        /// Feature. </returns>
        /// <summary>
        /// Sets the DefaultSetting that allows a report to be viewed by clicking an URL in the document.
        /// </summary>
        public virtual bool DrilldownEnabled
        {
            get
            {
                return drilldownEnabled;
            }
            set
            {
                drilldownEnabled = value;
            }
        }

        /// <summary>
        /// Changes the display between the native wieving mode and a navigable
        /// viewing mode supporting the group tree, find options etc.
        /// </summary>
        internal virtual void SetNavigationVisible(bool visible)
        {
            navigationVisible = visible;

            // Once the navigation view was extracted or replaced, this falls to the else branch
            // even for visible = true and shows the document view alone.
            if (visible && !navigationReplaced)
            {
                // The document view leaves this panel and goes into a freshly built split pane,
                // which then takes the content cell.
                this.remove(documentView);
                SetupSplitPane(navigationView, documentView);
                this.add(splitPane, contentConstraints);
            }
            else
            {
                this.remove(splitPane);
                this.add(documentView, contentConstraints);
            }

            javax.swing.SwingUtilities.invokeLater(preferredSizeResetter);
            revalidate();
            repaint();
        }

        /// <summary>
        /// {@inheritDoc}
        /// </summary>
        public virtual void ShowError(Exception t)
        {
            GetSwingReportViewer().ShowError(t, this);
        }

        /// <returns> PageLimit. </returns>
        /// <summary>
        /// Set the DefaultSetting if a page limit has been exceed so that the status
        /// bar can inform the user.
        /// </summary>
        public virtual bool PageLimitExceeded
        {
            set
            {
                pageLimitExceeded = value;
            }
            get
            {
                return pageLimitExceeded;
            }
        }

        /// <summary>
        /// {@inheritDoc}
        /// </summary>
        public virtual bool IsPageLimitExceeded()
        {
            return pageLimitExceeded;
        }

        /// <summary>
        /// {@inheritDoc}
        /// </summary>
        public virtual StatusBar GetStatusBar()
        {
            return statusBar;
        }

        /// <summary>
        /// This method replaces the use of the java method setName() of
        /// JApplet/JFram/JPanel/..., that is exposed public and burdens the script
        /// level.
        /// </summary>
        internal virtual void SetReportTitle(string title)
        {
            // Null becomes empty, so the bean and setName never receive null.
            if (title == null)
            {
                title = "";
            }

            reportViewer.SetReportTitle(this, title);
            this.setName(title);
        }

        /// <summary>
        /// Set the DefaultSetting if export is enabled.
        /// </summary>
        internal virtual void SetExportEnabled(bool enabled)
        {
            exportEnabled = enabled;
        }

        /// <summary>
        /// Enables or disables the group tree of this viewer. The navigation view is
        /// shown or hidden later on the event dispatch thread.
        /// </summary>
        internal virtual void SetGroupTreeEnabled(bool enabled)
        {
            groupTreeEnabled = enabled;

            if (GetNavigationView() != null)
            {
                // Showing or hiding runs later on the event dispatch thread, so isVisible does not
                // reflect this call until then.
                if ((!enabled || !HasGroupTree()) && GetNavigationView().isVisible())
                {
                    javax.swing.SwingUtilities.invokeLater(new TreeTabRemover(this));
                }
                else if (enabled && HasGroupTree() && !GetNavigationView().isVisible())
                {
                    javax.swing.SwingUtilities.invokeLater(new NavigationShower(this));
                }
            }
        }

        /// <summary>
        /// {@inheritDoc}
        /// </summary>
        public virtual bool HasGroupTree()
        {
            // Returns false if either this view or the viewer bean holds an explicit FALSE. When
            // both are unset (null), a group tree is assumed.
            return (groupTreeAvailable != null && !groupTreeAvailable.booleanValue() || GetSwingReportViewer().GetGroupTreeValue() != null && !GetSwingReportViewer().GetGroupTreeValue().booleanValue()) ? false : true;
        }

        /// <summary>
        /// Replaces the RenderData object of the navigation view.
        /// </summary>
        internal virtual void InitNavigation(RenderData data)
        {
            navigationView.Init(data);
        }

        /// <returns> displayNavView. </returns>
        internal virtual bool IsGroupTreeEnabled()
        {
            return groupTreeEnabled;
        }

        internal static javax.swing.JSplitPane AccessSplitPane(SwingReportView view)
        {
            return view.splitPane;
        }

        internal static int AccessDividerLocation(SwingReportView view)
        {
            return view.preferredWidth;
        }

        internal static DocumentView AccessViewerCore(SwingReportView view)
        {
            return view.documentView;
        }

        /// <summary>
        /// {@inheritDoc}
        /// </summary>
        public virtual ProgressTask Export(java.util.Properties p)
        {
            // The map must hold "export_fmt", or ToLower fails. "data" is checked as CSV. Every
            // "ps" and "htm" variant, such as "ps3" or "htmsales", is reduced to its base name for
            // the enabled-format check only; the map itself goes on unchanged.
            string format = ((string)p.get("export_fmt")).ToLower();
            if (format.Equals("data"))
            {
                format = "csv";
            }
            else if (format.StartsWith("ps"))
            {
                format = "ps";
            }
            else if (format.StartsWith("htm"))
            {
                format = "htm";
            }
            ViewerOptions viewCpr = documentView.GetRenderInfo();
            // A missing or empty format list restricts no format.
            if (viewCpr != null && viewCpr.Items.size() > 0 && !documentView.GetRenderInfo().Items.contains(format))
            {
                ShowError(new ViewerException(com.solrivik.viewer.i18n.Localizer.GetString("export.ExportFormat_not_enabled")));
                return null;
            }
            // The export runs in a progress task that is started here and returned so the caller
            // can follow it.
            ExportProgress ep = new ExportProgress(this, documentView.GetReportData(), p);
            ep.StartProgress();
            return ep;
        }

        /// <summary>
        /// Removes the NavigationView from the SplitPane or the viewer. If the
        /// NavigationView is larger than the report page it is dependent from the
        /// layout manager and the current state weather the navigation view is
        /// resized to the report view or not.
        /// </summary>
        public virtual NavigationView ExtractNavigationView()
        {
            if (navigationVisible)
            {
                SetNavigationVisible(false);
            }
            // This is set after hiding, so later SetNavigationVisible(true) calls keep showing the
            // document view alone. That lasts until ReplaceNavigationView is handed this view's
            // own navigation view.
            navigationReplaced = true;
            return GetNavigationView();
        }

        /// <summary>
        /// Removes the StatusBar from the viewer.
        /// </summary>
        public virtual StatusBar ExtractStatusBar()
        {
            this.remove(statusBar);
            revalidate();
            repaint();
            return GetStatusBar();
        }

        /// <summary>
        /// Returns a required default attribute set. Note that the returned Object
        /// is not cloned from a defaultAttributeSet.
        /// </summary>
        public virtual javax.print.attribute.HashPrintRequestAttributeSet GetDefaultAttributeSet(int i1, int i2)
        {
            javax.print.attribute.HashPrintRequestAttributeSet hpras = new javax.print.attribute.HashPrintRequestAttributeSet();
            ViewerOptions viewCpr = documentView.WaitForRenderInfo();

            if (viewCpr.Option1)
            {
                hpras.add(new com.solrivik.viewer.print.FormPrint());
            }

            PageLayer ra = documentView.GetOrCreateCurrentPage();
            RotationProvider pageCpr = ra.GetPageInfo();

            // An end page of 0 or less, or int.MaxValue, means up to the last page. For example,
            // start 3 and end 0 on a 10 page report give pages 3 to 10.
            if (i2 <= 0 || i2 == int.MaxValue)
            {
                i2 = GetTotalPages();
            }

            // When the end lies before the start, no PageRanges is added. When a range is added,
            // PageRanges rejects a start below 1.
            if (i2 >= i1)
            {
                hpras.add(new javax.print.attribute.standard.PageRanges(i1, i2));
            }

            // Page attributes come from the current page, created if needed, and apply to the
            // whole job.
            ApplyPageAttributes(pageCpr, hpras);
            ApplyJobAttributes(viewCpr, hpras);
            return hpras;
        }

        /// <summary>
        /// Returns a reference to the SplitPane if visible.
        /// </summary>
        internal virtual javax.swing.JSplitPane GetSplitPane()
        {
            return splitPane;
        }

        /// <returns> totalPages. </returns>
        public virtual int GetTotalPages()
        {
            return documentView.GetMaxPage();
        }

        /// <summary>
        /// Helper to convert viewer parameters into printer parameters and starts the
        /// printer thread. SwingReportView manages for the Viewer the access to the
        /// PrinterJob instance and the settings for the printer job.
        /// </summary>
        public virtual ProgressTask Print(java.awt.print.PrinterJob pj, javax.print.attribute.PrintRequestAttributeSet pras)
        {
            // Printing runs in a progress task over the current report data, started before it is
            // returned.
            PrinterJobProgress pjp = new PrinterJobProgress(this, pj, pras, documentView.GetReportData());
            pjp.StartProgress();
            return pjp;
        }

        /// <summary>
        /// Replaces the StatuBar with an other component. If <i>c</i> is null the
        /// status bar is removed.
        /// </summary>
        public virtual void ReplaceStatusBar(java.awt.Component c)
        {
            this.remove(statusBar);

            if (c != null)
            {
                this.add(c, statusBarConstraints);
            }

            revalidate();
            repaint();
        }

        /// <summary>
        /// Helper to create a print dialog from viewer parameters for printer
        /// parameters. SwingReportView manages for the Viewer the
        /// access to the PrinterJob instance and the settings for the printer job.
        /// </summary>
        public static bool ShowPrintDialog(java.awt.Component c, java.awt.print.PrinterJob pj, javax.print.attribute.HashPrintRequestAttributeSet hpras)
        {
            java.awt.Component component = c;
            int formatHandling = 0;

            // The walk continues to the top without stopping, so the outermost SwingReportViewer
            // ancestor decides the format handling. If there is none, 0 is used.
            while (component is java.awt.Container)
            {
                if (component is SwingReportViewer)
                {
                    formatHandling = ((SwingReportViewer)component).PrinterDefaultFormatHandling;
                }

                component = component.getParent();
            }

            // True only when the dialog ends with a print service chosen.
            return com.solrivik.viewer.print.PrintDialog.CreateAndShow(c, pj, hpras, formatHandling).GetPrintService() != null;
        }

        /// <summary>
        /// Checks whether the given size matches the media size within one percent.
        /// </summary>
        private static bool MatchesMediaSize(float width, float height, javax.print.attribute.standard.MediaSize mediaSize)
        {
            // Ratios from 0.99 to 1.01 count as a match. For example, 8.55 inches against 8.5
            // gives 1.0059 and matches, while 8.6 gives 1.0118 and does not.
            float ratio = width / mediaSize.getX(javax.print.attribute.Size2DSyntax.INCH);

            if (ratio < 0.99f || 1.01f < ratio)
            {
                return false;
            }

            ratio = height / mediaSize.getY(javax.print.attribute.Size2DSyntax.INCH);

            if (ratio < 0.99f || 1.01f < ratio)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Setup the splitpanel and all values that depend on it.
        /// </summary>
        private void SetupSplitPane(java.awt.Component navigation, java.awt.Component content)
        {
            splitPane = new javax.swing.JSplitPane(javax.swing.JSplitPane.HORIZONTAL_SPLIT, navigation, content);
            splitPane.setOneTouchExpandable(true);
            // The divider is DividerWidth pixels wide. Its location is set afterwards on the event
            // dispatch thread.
            splitPane.setDividerSize(6);

            javax.swing.SwingUtilities.invokeLater(new DividerResetter(this));
        }

        internal static java.lang.Class LoadClass(string className)
        {
            try
            {
                return java.lang.Class.forName(className);
            }
            catch (java.lang.ClassNotFoundException e)
            {
                string message = e.getMessage();
                // The checked ClassNotFoundException is rethrown as an Error, so callers need not
                // declare or catch it.
                throw new java.lang.NoClassDefFoundError(message);
            }
        }

        /// <summary>
        /// This constructor builds the SwingReportView with an optional navigation
        /// view and optional statusbar.
        /// 
        /// SwingReportView contains the necessary NavigationView, ReportViewer, and
        /// StatusBar.
        /// </summary>
        internal SwingReportView(SwingReportViewer viewer, com.solrivik.viewer.props.ISettingsStore settings, ViewerContext context) : base()
        {
            navigationVisible = true;
            navigationReplaced = false;
            exportEnabled = false;
            drilldownEnabled = true;

            exportDefaults = new java.util.Properties();

            // The status bar sits in row 1 with no weight and stretches only horizontally. The
            // content in row 0 carries all the weight and takes every extra pixel.
            statusBarConstraints = new java.awt.GridBagConstraints(0, 1, 2, 1, 0.0d, 0.0d, java.awt.GridBagConstraints.EAST, java.awt.GridBagConstraints.HORIZONTAL, new java.awt.Insets(0, 0, 0, 0), 0, 0);
            contentConstraints = new java.awt.GridBagConstraints(0, 0, 2, 1, 1.0d, 1.0d, java.awt.GridBagConstraints.WEST, java.awt.GridBagConstraints.BOTH, new java.awt.Insets(0, 0, 0, 0), 0, 0);

            preferredSizeResetter = new PreferredSizeResetter(this);

            preferredWidth = 0;
            refreshListener = new ReportActionListener2(this);
            // With delay 0 the timer is created inactive. Reload and Refresh leave it alone until
            // SetAutoRefresh sets a non-zero delay.
            refreshTimer = new javax.swing.Timer(0, refreshListener);
            reportViewer = viewer;
            // Any stored value other than the disabled one enables drill-down, replacing the
            // default set above.
            drilldownEnabled = !(settings.GetSetting(com.solrivik.viewer.props.DefaultSetting.DEFAULT_DRILLDOWN_ENABLED) == com.solrivik.viewer.props.DefaultSetting.VALUE_DRILLDOWN_DISABLED);

            this.setLayout(new java.awt.GridBagLayout());
            this.setPreferredSize(SwingReportViewer.DefaultSize);

            navigationView = new SwingNavigationView(this);
            documentView = new DocumentView(this, settings, context);
            statusBar = new SwingStatusBar(this);
            SetupSplitPane(navigationView, documentView);

            // The document view starts alone in the content cell. The split pane built above is
            // added only by SetNavigationVisible or ReplaceNavigationView.
            this.add(documentView, contentConstraints);

            if (reportViewer.HasStatusBar())
            {
                this.add(statusBar, statusBarConstraints);
            }

            com.solrivik.viewer.print.PrintDialog.EnsureInitialized();
        }

        /// <summary>
        /// Starts the load the report page processing.
        /// </summary>
        internal virtual void Init(RenderData data)
        {
            documentView.Init(data);
            javax.swing.SwingUtilities.invokeLater(preferredSizeResetter);
        }

        /// <summary>
        /// {@inheritDoc}
        /// </summary>
        public virtual void Reload()
        {
            // A manual reload restarts the timer, so the next automatic refresh is a full interval
            // away. With delay 0 the timer stays stopped. restart also starts a timer that
            // Unregister stopped.
            if (refreshTimer.getDelay() != 0)
            {
                refreshTimer.restart();
            }

            documentView.Reload();
            navigationView.Reload();
        }

        /// <summary>
        /// {@inheritDoc}
        /// </summary>
        public virtual void Refresh()
        {
            // As in Reload, the timer restarts. The navigation view is reloaded, not refreshed.
            if (refreshTimer.getDelay() != 0)
            {
                refreshTimer.restart();
            }

            documentView.Refresh();
            navigationView.Reload();
        }

        /// <summary>
        /// {@inheritDoc}
        /// </summary>
        public virtual void NextPage()
        {
            documentView.NextPage();
        }

        /// <summary>
        /// {@inheritDoc}
        /// </summary>
        public virtual void PrevPage()
        {
            documentView.PrevPage();
        }

        /// <summary>
        /// {@inheritDoc}
        /// </summary>
        public virtual void GoToPage(int i)
        {
            documentView.GoToPage(i);
        }

        /// <summary>
        /// {@inheritDoc}
        /// </summary>
        public virtual void GoToLastPage()
        {
            documentView.GoToLastPage();
        }

        /// <summary>
        /// {@inheritDoc}
        /// </summary>
        public virtual ProgressTask Print(int i1, int i2, bool b)
        {
            javax.print.attribute.HashPrintRequestAttributeSet attributes = GetDefaultAttributeSet(i1, i2);
            java.awt.print.PrinterJob job = java.awt.print.PrinterJob.getPrinterJob();

            if (b)
            {
                // The last chosen service is static and shared by every view. If it can no longer
                // be set, the failure is logged and the dialog still opens.
                if (lastPrintService != null)
                {
                    try
                    {
                        job.setPrintService(lastPrintService);
                    }
                    catch (java.awt.print.PrinterException e)
                    {
                        ViewerUtils.Debug("PrintService: '" + lastPrintService + "'");
                        ViewerUtils.PrintStackTrace(e);
                    }
                }

                if (!ShowPrintDialog(this, job, attributes))
                {
                    // Cancelling returns null without printing. The service is remembered only
                    // after the dialog is accepted.
                    return null;
                }

                lastPrintService = job.getPrintService();
            }

            return Print(job, attributes);
        }

        /// <summary>
        /// {@inheritDoc}
        /// </summary>
        public virtual ProgressTask Print(int i1, int i2, java.awt.print.PrinterJob pj)
        {
            return Print(pj, GetDefaultAttributeSet(i1, i2));
        }

        /// <summary>
        /// {@inheritDoc}
        /// </summary>
        public virtual ProgressTask Export()
        {
            java.awt.Window window = ViewerWidgets.FindParentWindow(this);
            ViewerOptions viewCpr = documentView.WaitForRenderInfo();

            // When "java" is the only enabled format, there is no file format to offer.
            if (viewCpr.Items.size() == 1 && ((string)viewCpr.Items.get(0)).Equals("java", StringComparison.OrdinalIgnoreCase))
            {
                ShowError(new ViewerException(com.solrivik.viewer.i18n.Localizer.GetString("export.No_ExportFormat_enabled")));
                return null;
            }

            com.solrivik.viewer.exportdlg.ExportDialog dialog;

            if (window is java.awt.Frame)
            {
                // The window found for this view must be a Frame or a Dialog to own the export
                // dialog.
                dialog = new com.solrivik.viewer.exportdlg.ExportDialog((java.awt.Frame)window, GetSwingReportViewer().ViewerContext, viewCpr, GetSwingReportViewer().GetExportDirectory(), exportDefaults);
            }
            else
            {
                dialog = new com.solrivik.viewer.exportdlg.ExportDialog((java.awt.Dialog)window, GetSwingReportViewer().ViewerContext, viewCpr, GetSwingReportViewer().GetExportDirectory(), exportDefaults);
            }

            dialog.setVisible(true);

            // Status 200 ends without exporting and returns null.
            if (dialog.GetStatus() == 200)
            {
                return null;
            }

            return Export(dialog.GetExportSettings());
        }

        /// <summary>
        /// {@inheritDoc}
        /// </summary>
        public virtual ProgressTask Export(int i, string str)
        {
            java.util.Properties properties = new java.util.Properties();

            properties.setProperty("file", str);

            switch (i)
            {
                case 4: // export.CSV
                    properties.setProperty("export_fmt", "csv");
                    break;
                case 5: // export.DIF
                    // DIF is passed as "data", which Export(Properties) checks as CSV.
                    properties.setProperty("export_fmt", "data");
                    break;
                case 2: // export.HTML
                    // The name between the last '/' and the last '.' is appended to "htm", so
                    // "/tmp/sales.htm" gives "htmsales". Without a slash the text before the first
                    // '.' is used. The name must contain a '.', or Substring throws.
                    int slash = str.LastIndexOf('/');
                    string name;

                    if (slash > 0)
                    {
                        name = str.Substring(slash + 1, str.LastIndexOf('.') - (slash + 1));
                    }
                    else
                    {
                        name = str.Substring(0, str.IndexOf('.'));
                    }

                    properties.setProperty("export_fmt", "htm" + name);
                    break;
                case 1: // export.PDF
                    properties.setProperty("export_fmt", "pdf");
                    break;
                case 6: // export.PS
                    properties.setProperty("export_fmt", "ps");
                    break;
                case 7: // export.PS2
                    properties.setProperty("export_fmt", "ps2");
                    break;
                case 8: // export.PS3
                    properties.setProperty("export_fmt", "ps3");
                    break;
                case 10: // export.SVG
                    properties.setProperty("export_fmt", "svg");
                    break;
                case 9: // export.TEXT
                    properties.setProperty("export_fmt", "txt");
                    break;
                case 3: // export.XLS
                    properties.setProperty("export_fmt", "xls");
                    break;
                case 11: // export.XML
                    properties.setProperty("export_fmt", "xml");
                    break;
                case 12: // export.RTF
                    properties.setProperty("export_fmt", "rtf");
                    break;
                default:
                    // Any other code fails with the localized message followed by the code number.
                    string message = com.solrivik.viewer.i18n.Localizer.GetString("error.export.unsupported_export_format") + " " + i;
                    throw new ViewerException(message);
            }

            return Export(properties);
        }

        /// <returns> exportEnabled. </returns>
        public virtual bool IsExportEnabled()
        {
            return exportEnabled;
        }

        /// <summary>
        /// Set the DefaultSetting if the group tree should be visible or not.
        /// </summary>
        public virtual void SetHasGroupTree(bool b)
        {
            // A Boolean object is stored so HasGroupTree can tell "set to false" from "never set".
            groupTreeAvailable = !b ? java.lang.Boolean.FALSE : java.lang.Boolean.TRUE;
            SetGroupTreeEnabled(b);
        }

        /// <summary>
        /// This method shows the status bar or not. The status bar is only
        /// visible when it is activated and it is not within an other component tree
        /// as the viewer.
        /// </summary>
        internal virtual void SetStatusBarVisible(bool visible)
        {
            // The isAncestorOf checks make repeated calls with the same value do nothing.
            if (!visible && this.isAncestorOf(statusBar))
            {
                ExtractStatusBar();
            }
            else if (visible && !this.isAncestorOf(statusBar))
            {
                ReplaceStatusBar(statusBar);
            }
        }

        /// <returns> zoomFactor. </returns>
        public virtual float ZoomFactor
        {
            get
            {
                return documentView.GetZoomFactor();
            }
            set
            {
                documentView.SetZoomFactor(value);
            }
        }

        /// <summary>
        /// {@inheritDoc}
        /// </summary>
        public virtual int GetCurrentPage()
        {
            return documentView.GetCurrentPage();
        }

        /// <summary>
        /// Returns the Component of this view.
        /// </summary>
        public virtual java.awt.Component GetComponent()
        {
            return this;
        }

        /// <summary>
        /// Replaces the NavigaitonView with an other component. If <i>c</i> is null
        /// the NavigationView is removed.
        /// </summary>
        public virtual void ReplaceNavigationView(java.awt.Component c)
        {
            if (c == null)
            {
                ExtractNavigationView();
                return;
            }

            // Remove whichever component holds the content cell: the split pane when navigation is
            // shown, otherwise the document view.
            if (navigationVisible)
            {
                this.remove(splitPane);
            }
            else
            {
                this.remove(documentView);
            }

            SetupSplitPane(c, documentView);
            navigationVisible = true;

            // Only handing back this view's own navigation view clears the replaced flag. Any
            // other component leaves it set.
            if (c == navigationView)
            {
                navigationReplaced = false;
            }

            this.add(splitPane, contentConstraints);
            javax.swing.SwingUtilities.invokeLater(preferredSizeResetter);
            revalidate();
            repaint();
        }

        /// <returns> viewMode. </returns>
        public virtual int ViewMode
        {
            get
            {
                return documentView.GetViewMode();
            }
            set
            {
                documentView.SetViewMode(value);
            }
        }

        /// <returns> automaticZoomType. </returns>
        public virtual int AutomaticZoomType
        {
            get
            {
                return documentView.GetAutomaticZoomType();
            }
            set
            {
                documentView.SetAutomaticZoomType(value);
            }
        }

        /// <returns> mouseActionMode. </returns>
        /// <summary>
        /// Set the mouse mode to the new value.
        /// </summary>
        public virtual int MouseActionMode
        {
            get
            {
                return documentView.GetMode();
            }
            set
            {
                documentView.SetMode(value);
            }
        }

        /// <summary>
        /// Releases the listeners and stops the refresh timer.
        /// </summary>
        internal virtual void Unregister()
        {
            statusBar.Unregister();
            documentView.Unregister();
            // Register does not start the timer again. Only SetAutoRefresh with a non-zero delay,
            // or a Reload or Refresh, does.
            refreshTimer.stop();
        }

        /// <summary>
        /// Registers the listeners again.
        /// </summary>
        internal virtual void Register()
        {
            statusBar.Register();
            documentView.Register();
        }

        /// <summary>
        /// {@inheritDoc}
        /// </summary>
        public virtual RenderData GetReportData()
        {
            return documentView.GetReportData();
        }

        /// <summary>
        /// Returns the titel of the report.
        /// </summary>
        public virtual string GetReportTitle()
        {
            return this.getName();
        }

        /// <summary>
        /// Returns the <seealso cref="SwingStatusBar"/> that was used to construct and
        /// initialize this SwingViewer object.
        /// </summary>
        internal virtual SwingStatusBar GetSwingStatusBar()
        {
            return statusBar;
        }

        /// <summary>
        /// Sets the DefaultSetting that is used as timer for the AutoRefresh feature.
        /// </summary>
        public virtual void SetAutoRefresh(int i)
        {
            // The delay is in milliseconds and also becomes the initial delay. 0 stops the timer,
            // and any other value starts it if it is not running.
            refreshTimer.setInitialDelay(i);
            refreshTimer.setDelay(i);

            if (i == 0)
            {
                refreshTimer.stop();
            }
            else if (!refreshTimer.isRunning())
            {
                refreshTimer.start();
            }
        }
    }

}
