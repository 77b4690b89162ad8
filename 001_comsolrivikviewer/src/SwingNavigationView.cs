/*
 * Hosts navigation tabs in a Swing tabbed pane beside a SwingReportView, and tells that view
 * whenever its own visibility changes. Each tab is named after its title when inserted, so
 * GetNavigationTabIndex can look it up by name. Removing the last tab hides the pane unless
 * keepVisibleWhenEmpty is set. Init stores the RenderData and queues a GroupTreeRebuilder on the
 * Swing event thread, and the internal static helpers let other classes read and set the private
 * fields. Group hits and errors are passed on to the report view.
 */
using System;

namespace com.solrivik.viewer
{
    [Serializable]
    public class SwingNavigationView : javax.swing.JTabbedPane, ViewerComponent, NavigationView
    {
        private RenderData renderData;
        private readonly SwingReportView reportView;
        /// <summary>
        /// When true, RemoveNavigationTab leaves the pane visible after its last tab is removed;
        /// SetHideWhenEmpty writes this flag.
        /// </summary>
        private bool keepVisibleWhenEmpty;
        private NavigationTab selectedTab;

        public virtual NavigationTab GetNavigationTab(int i)
        {
            return (NavigationTab)base.getComponentAt(i);
        }

        internal virtual SwingReportView GetReportView()
        {
            return reportView;
        }

        public virtual void ShowError(Exception t)
        {
            reportView.ShowError(t);
        }

        /// <summary>
        /// Does nothing while the report view has no core; otherwise the core shows the group for
        /// node.
        /// </summary>
        internal virtual void RelayHit(GroupTreeNode node)
        {
            if (reportView.GetCore() != null)
            {
                reportView.GetCore().ShowGroup(node);
            }
        }

        /// <summary>
        /// Linear scan that returns the index of the first tab whose component name equals str,
        /// skipping tabs with a null name, or -1 if none match.
        /// </summary>
        public virtual int GetNavigationTabIndex(string str)
        {
            int count = GetNavigationTabsCount();
            int index = 0;
            while (true)
            {
                if (index >= count)
                {
                    break;
                }
                NavigationTab tab = GetNavigationTab(index);
                if (tab.getName() != null && java.lang.String.instancehelper_equals(tab.getName(), (object)str))
                {
                    return index;
                }
                index++;
            }
            return -1;
        }

        public virtual int GetNavigationTabsCount()
        {
            return base.getTabCount();
        }

        public virtual void RemoveNavigationTab(int i)
        {
            base.removeTabAt(i);
            // Hides the pane only when the count reaches zero; with keepVisibleWhenEmpty set, the
            // empty pane stays on screen.
            if (getTabCount() == 0 && isVisible() && !keepVisibleWhenEmpty)
            {
                setVisible(false);
            }
        }

        internal static SwingReportView GetReportViewOf(SwingNavigationView view)
        {
            return view.reportView;
        }

        internal static NavigationTab SetSelectedTab(SwingNavigationView view, NavigationTab tab)
        {
            view.selectedTab = tab;
            return tab;
        }

        /// <summary>
        /// Inserts at any index and, unlike AddNavigationTab, leaves the divider location alone.
        /// </summary>
        internal static void AddTabFor(SwingNavigationView view, string name, NavigationTab tab, int index)
        {
            view.InsertNavigationTab(name, tab, index);
        }

        internal static bool SetHideWhenEmpty(SwingNavigationView view, bool value)
        {
            view.keepVisibleWhenEmpty = value;
            return value;
        }

        internal static NavigationTab GetSelectedTab(SwingNavigationView view)
        {
            return view.selectedTab;
        }

        internal static RenderData GetReportDataOf(SwingNavigationView view)
        {
            return view.renderData;
        }

        private void InsertNavigationTab(string name, NavigationTab tab, int index)
        {
            ((java.awt.Component)tab).setName(name);
            base.insertTab(name, null, (java.awt.Component)tab, null, index);
        }

        public override bool isVisible()
        {
            return base.isVisible();
        }

        public override void setVisible(bool b)
        {
            // The report view is told only when visibility actually changes, and before the pane
            // itself is shown or hidden.
            if (b != isVisible())
            {
                reportView.SetNavigationVisible(b);
            }
            base.setVisible(b);
        }

        internal SwingNavigationView(SwingReportView reportView)
            : base(1, 0)
        {
            this.reportView = reportView;
            setMinimumSize(new java.awt.Dimension(0, 0));
            // Calls the base setter directly so that construction bypasses the override and does
            // not notify the report view.
            base.setVisible(false);
        }

        internal virtual void Init(RenderData data)
        {
            renderData = data;
            // renderData is assigned first so it is already in place when the queued rebuilder
            // later runs on the event thread.
            javax.swing.SwingUtilities.invokeLater(new GroupTreeRebuilder(this));
        }

        public virtual void Reload()
        {
            int index = 0;
            while (true)
            {
                // The tab count is read again on each pass, and the tabs reload in index order.
                if (index >= GetNavigationTabsCount())
                {
                    break;
                }
                NavigationTab tab = GetNavigationTab(index);
                tab.Reload();
                index++;
            }
        }

        public virtual RenderData GetReportData()
        {
            return renderData;
        }

        public virtual void AddNavigationTab(string str, NavigationTab nt)
        {
            InsertNavigationTab(str, nt, GetNavigationTabsCount());
            // New tabs always go at the end, and then the report view recomputes its divider.
            reportView.UpdateDividerLocation();
        }

        public virtual java.awt.Component GetComponent()
        {
            return this;
        }

        public virtual void ShowNavigationTab(int i)
        {
            setSelectedIndex(i);
        }
    }
}
