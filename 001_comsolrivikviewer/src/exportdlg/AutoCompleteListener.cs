/*
 * Watches inserts into a combo box editor's document and queues one AutoCompleteTask on the event
 * thread for each burst of typing. The selecting flag blocks further queuing until the task clears
 * it through SetSuppressUpdates. The static accessors give the task the editor and the combo box.
 */
namespace com.solrivik.viewer.exportdlg {

    internal sealed class AutoCompleteListener : java.lang.Object, java.util.EventListener, global::javax.swing.@event.DocumentListener {

        private bool selecting;

        private global::javax.swing.JTextField textField;

        private global::javax.swing.JComboBox comboBox;

        private AutoCompleteBinder binder;

        internal AutoCompleteListener(AutoCompleteBinder binder, global::javax.swing.JTextField textField, global::javax.swing.JComboBox comboBox) {
            this.binder = binder;
            this.textField = textField;
            this.comboBox = comboBox;
        }

        /// <summary>
        /// Attribute changes do nothing.
        /// </summary>
        public void changedUpdate(global::javax.swing.@event.DocumentEvent e) {
        }

        public void insertUpdate(global::javax.swing.@event.DocumentEvent e) {
            // While a task is pending or running, inserts are ignored. This includes the inserts
            // caused by the task's own setText, which would otherwise queue another run.
            if (this.selecting) {
                return;
            }
            this.selecting = true;
            // Deferred because Swing does not allow a document to be changed from inside its own
            // listener notification.
            global::javax.swing.SwingUtilities.invokeLater((global::java.lang.Runnable)new AutoCompleteTask(this));
        }

        /// <summary>
        /// Deletions never trigger completion, so backspacing leaves the text as typed.
        /// </summary>
        public void removeUpdate(global::javax.swing.@event.DocumentEvent e) {
        }

        internal static global::javax.swing.JTextField GetEditor(AutoCompleteListener obj) {
            return obj.textField;
        }

        internal static global::javax.swing.JComboBox GetComboBox(AutoCompleteListener obj) {
            return obj.comboBox;
        }

        internal static bool SetSuppressUpdates(AutoCompleteListener obj, bool val) {
            return obj.selecting = val;
        }
    }
}
