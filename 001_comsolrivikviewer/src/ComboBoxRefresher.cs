/*
 * Runnable that refills a DateRangePanel's week combo with DateRanges' week numbers for the stored
 * value. It keeps the prior selection and popup state, under the lock of the panel's listener
 * object.
 */
using System;
using javax.swing;

namespace com.solrivik.viewer
{
    internal sealed class ComboBoxRefresher : java.lang.Object, java.lang.Runnable
    {
        private readonly int value;
        private readonly DateRangePanel panel;

        internal ComboBoxRefresher(DateRangePanel panel, int value)
        {
            this.panel = panel;
            this.value = value;
        }

        public void run()
        {
            lock (DateRangePanel.GetListener(this.panel))
            {
                JComboBox comboBox = DateRangePanel.GetWeekCombo(this.panel);
                int selectedIndex = comboBox.getSelectedIndex();
                bool popupVisible = comboBox.isPopupVisible();
                comboBox.setModel(new DefaultComboBoxModel(DateRanges.GetWeekNumbers(this.value)));
                // Clamps the old index to the new list: index 5 with 4 items selects 3; with no
                // items, or no prior selection, it becomes -1.
                comboBox.setSelectedIndex(Math.Min(selectedIndex, comboBox.getItemCount() - 1));
                // Reapplies the popup state read before the model swap.
                comboBox.setPopupVisible(popupVisible);
                comboBox.repaint();
            }
        }
    }
}
