/*
 * Lays out a tab's icon and title centred in the tab rectangle, with the title on the icon's
 * leading side, measuring HTML titles through their text view and then moving both rectangles by
 * the tab's label shift.
 */
using java.awt;
using javax.swing;
using javax.swing.plaf.basic;
using javax.swing.text;
namespace com.solrivik.viewer
{
    public class CustomTabbedPaneUI : BasicTabbedPaneUI
    {
        public CustomTabbedPaneUI()
        {
        }

        protected override void layoutLabel(int tabPlacement, FontMetrics fontMetrics, int tabIndex, string title, Icon icon,
            Rectangle tabRect, Rectangle iconRect, Rectangle textRect, bool isSelected)
        {
            textRect.x = 0;
            textRect.y = 0;
            iconRect.x = 0;
            iconRect.y = 0;
            View view = getTextViewForTab(tabIndex);
            if (view != null)
            {
                // Swing's compound-label layout reads the "html" client property to measure HTML
                // text, so the view is set only for this call and cleared right after so no other
                // tab sees it.
                tabPane.putClientProperty("html", view);
            }
            SwingUtilities.layoutCompoundLabel(tabPane, fontMetrics, title, icon, SwingConstants.CENTER, SwingConstants.CENTER, SwingConstants.CENTER, SwingConstants.LEADING, tabRect, iconRect, textRect, textIconGap);
            tabPane.putClientProperty("html", null);
            int shiftX = getTabLabelShiftX(tabPlacement, tabIndex, isSelected);
            int shiftY = getTabLabelShiftY(tabPlacement, tabIndex, isSelected);
            iconRect.x += shiftX;
            iconRect.y += shiftY;
            textRect.x += shiftX;
            textRect.y += shiftY;
        }
    }
}
