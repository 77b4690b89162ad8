namespace com.solrivik.viewer
{
    /// <summary>
    /// Toolbar action for the page navigation group: mode 3 first page, 4 previous page, 5 next
    /// page, 6 last page.
    /// </summary>
    [global::System.Serializable]
    internal sealed class PageNavigationAction : ViewerAction
    {
        internal PageNavigationAction(ReportViewer viewer, string textKey, string iconName, int keyCode, int type, int mode, ActionPool pool) : base(viewer, textKey, iconName, keyCode, type, mode, pool)
        {
        }

        public override void actionPerformed(java.awt.@event.ActionEvent e)
        {
            if (this.View == null)
            {
                return;
            }
            switch (this.GetActionMode())
            {
                case 3:
                    this.View.GoToPage(1);
                    break;
                case 4:
                    this.View.PrevPage();
                    break;
                case 5:
                    this.View.NextPage();
                    break;
                case 6:
                    this.View.GoToLastPage();
                    break;
            }
        }

        /// <summary>
        /// First and previous need a current page above 1; next and last need one below the
        /// total (an unknown total, int.MaxValue, still allows next but not last). Nothing is
        /// active before the first page is there (loading status 0).
        /// </summary>
        internal override void UpdateActiveState()
        {
            if (this.View == null)
            {
                this.SetActive(false);
                return;
            }
            int currentPage = this.View.GetCurrentPage();
            int totalPages = this.View.GetTotalPages();
            int loadingStatus = ((SwingReportView)this.View).GetLoadingStatus();
            if (loadingStatus == 0 || currentPage <= 0)
            {
                this.SetActive(false);
                return;
            }
            switch (this.GetActionMode())
            {
                case 3:
                case 4:
                    this.SetActive(currentPage > 1);
                    break;
                case 5:
                    this.SetActive(currentPage < totalPages);
                    break;
                case 6:
                    this.SetActive(totalPages != int.MaxValue && currentPage < totalPages);
                    break;
            }
        }

        private PageNavigationAction(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }
    }
}
