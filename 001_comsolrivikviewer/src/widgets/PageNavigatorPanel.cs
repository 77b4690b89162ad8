/*
 * A small Swing panel that shows and edits the report viewer's page position as a current-page
 * field followed by a read-only total such as "/ 12". The owning viewer pushes state in through
 * SetCurrentPage and SetTotalPages, which store the numbers and redraw the text only while the
 * panel is enabled. setEnabled redraws from the stored values, so numbers set while disabled
 * appear once the panel is enabled again. When the user presses Enter in the current-page field,
 * actionPerformed either asks the viewer's current report view to go to that page or puts the
 * stored page number back.
 */
using global::System;
using global::System.Runtime.CompilerServices;
using global::com.solrivik.viewer.i18n;
using global::java.awt;
using global::java.awt.datatransfer;
using global::java.awt.@event;
using global::java.io;
using global::java.lang;
using global::java.util;
using global::java.util.concurrent;
using global::javax.swing;
using global::javax.swing.border;
using global::javax.swing.@event;
namespace com.solrivik.viewer.widgets
{
    [global::IKVM.Attributes.SourceFile("SourceFile")]
    [global::System.Serializable]
    [global::IKVM.Attributes.ImplementsAttribute(new string[] {
"java.awt.event.ActionListener"
})]
    public class PageNavigatorPanel : javax.swing.JPanel, java.awt.@event.ActionListener
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::System.Runtime.CompilerServices.SpecialName]
        public static void InitializeType()
        { 
        }
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
            12, 232, 43, 167, 171, 235, 80, 103, 102
        })]
        public PageNavigatorPanel(com.solrivik.viewer.ReportViewer rv)
        {
            // The viewer is stored before the widgets and listeners are built, so it is already
            // set by the time any listener wired there fires.
            this.reportViewer = rv;
            InitializeComponents();
        }
        
        private com.solrivik.viewer.ReportViewer reportViewer;

        
        private const string PageSeparator = "/";

        
        private const string EmptySuffix = "";

        
        private const string OverflowSuffix = "+";

        
        // A value of int.MaxValue means the total is not known; SetTotalPages then shows the
        // separator without a number.
        private int totalPages;

        
        // Starts at 0, so the field shows "0" if the panel is enabled before any page is set.
        private int currentPage = 0;

        
        private javax.swing.JTextField currentPageField = new javax.swing.JTextField();

        
        private javax.swing.JTextField totalPagesField = new javax.swing.JTextField();

        
        // Lets other code in the same assembly reach the viewer through a panel instance without a
        // public getter.
        [global::IKVM.Attributes.LineNumberTable((ushort)35)]
        internal static com.solrivik.viewer.ReportViewer GetReportViewer(PageNavigatorPanel n)
        {
            
            return n.reportViewer;
        }
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
            96, 103, 104, 159, 11
        })]
        public virtual void SetCurrentPage(int i)
        {
            this.currentPage = i;
            // While disabled, only the stored value changes; setEnabled(true) writes it into the
            // field later.
            if (isEnabled())
            {
                currentPageField.setText(new java.lang.StringBuffer().append(this.currentPage).append("").ToString());
            }
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
            159, 110, 99, 103, 139, 104, 159, 3, 134, 
            99, 123, 149, 140
        })]
        public virtual void SetTotalPages(int i, bool b)
        {
            bool obj = b;
            this.totalPages = i;
            if (isEnabled())
            {
                string text;
                // For int.MaxValue the text is just "/ ", or "/ +" when b is also true.
                if (i != int.MaxValue)
                {
                    text = new java.lang.StringBuffer().append("/ ").append(this.totalPages).ToString();
                }
                else
                {
                    text = "/ ";
                }
                if (obj)
                {
                    text = new java.lang.StringBuffer().append(text).append("+").ToString();
                    totalPagesField.setToolTipText(com.solrivik.viewer.i18n.Localizer.GetString("PageLimitExceeded"));
                }
                totalPagesField.setText(text);
            }
        }
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
            159, 101, 163, 103, 108, 140, 127, 21, 127, 
            21
        })]
        public override void setEnabled(bool b)
        {
            bool obj = b;
            base.setEnabled(obj);
            currentPageField.setEnabled(obj);
            totalPagesField.setEnabled(obj);
            currentPageField.setText(obj ? new java.lang.StringBuffer().append(this.currentPage).append("").ToString() : "");
            totalPagesField.setText(obj ? new java.lang.StringBuffer().append(this.totalPages).append("").ToString() : "");
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
            22, 139, 171, 116, 116, 109, 172, 112, 149, 
            241, 78, 108, 108, 116, 148, 109, 108, 150, 
            108, 172, 112, 149, 108, 103, 46, 230, 69, 
            127, 14, 127, 14, 103, 107
        })]
        internal virtual void InitializeComponents()
        {
            setLayout(new java.awt.GridBagLayout());
            setBorder(BorderFactory.createLoweredBevelBorder());
            currentPageField.setMinimumSize(new java.awt.Dimension(40, 20));
            currentPageField.setPreferredSize(new java.awt.Dimension(40, 20));
            // 11 is SwingConstants.TRAILING, so the number sits next to the total field; the total
            // field uses 10, LEADING.
            currentPageField.setHorizontalAlignment(11);
            currentPageField.addActionListener(this);
            currentPageField.setName("Vtf_currentPage");
            currentPageField.setToolTipText(com.solrivik.viewer.i18n.Localizer.GetString("actions.current_page"));
            currentPageField.addFocusListener(new FocusReporter(this));
            totalPagesField.setBorder(null);
            currentPageField.setBorder(null);
            totalPagesField.setMinimumSize(new java.awt.Dimension(40, 20));
            totalPagesField.setPreferredSize(new java.awt.Dimension(40, 20));
            totalPagesField.setHorizontalAlignment(10);
            // The total is display-only: it cannot take focus, and its background matches the
            // editable field.
            totalPagesField.setFocusable(false);
            totalPagesField.setBackground(currentPageField.getBackground());
            currentPageField.setOpaque(false);
            totalPagesField.setOpaque(false);
            totalPagesField.setName("Vtf_totalPages");
            totalPagesField.setToolTipText(com.solrivik.viewer.i18n.Localizer.GetString("actions.total_pages"));
            // Every mouse listener on the current-page field at this moment is also added to the
            // total field, so a click on either field reaches the same handlers. Listeners added
            // to the current-page field later are not copied.
            java.awt.@event.MouseListener[] mouseListeners = currentPageField.getMouseListeners();
            for (int i = 0; i < mouseListeners.Length; i++)
            {
                java.awt.@event.MouseListener mouseListener = mouseListeners[i];
                totalPagesField.addMouseListener(mouseListener);
            }
            // Anchor 17 is WEST with fill 2, HORIZONTAL, for the editable field. The total field
            // in column 1 uses anchor 13, EAST, and no fill.
            this.add(currentPageField, new java.awt.GridBagConstraints(0, 0, 1, 1, 0.0, 0.0, 17, 2, new java.awt.Insets(0, 0, 0, 0), 0, 0));
            this.add(totalPagesField, new java.awt.GridBagConstraints(1, 0, 1, 1, 0.0, 0.0, 13, 0, new java.awt.Insets(0, 0, 0, 0), 0, 0));
            // The panel starts disabled with both fields empty until the viewer enables it.
            setEnabled(false);
            setBackground(java.awt.Color.WHITE);
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
            103, 140, 103, 109, 147, 223, 22, 2, 97, 
            159, 11
        })]
        public virtual void actionPerformed(java.awt.@event.ActionEvent ae)
        {
            string text = currentPageField.getText();
            try
            {
                int num = java.lang.Integer.parseInt(text);
                if (num <= this.totalPages && num > 0)
                {
                    // currentPage is not changed here; the field keeps the typed number until
                    // SetCurrentPage is called.
                    this.reportViewer.CurrentReportView.GoToPage(num);
                }
                else
                {
                    currentPageField.setText(new java.lang.StringBuffer().append(this.currentPage).append("").ToString());
                }
            }
            catch (java.lang.NumberFormatException)
            {
                currentPageField.setText(new java.lang.StringBuffer().append(this.currentPage).append("").ToString());
            }
        }
    }
}
