/*
 * Completes the editor text with the first combo item whose lowercased string starts with the
 * lowercased typed text. It then selects that item and highlights the completed tail, so further
 * typing replaces it.
 */
namespace com.solrivik.viewer.exportdlg {

    internal sealed class AutoCompleteTask : java.lang.Object, java.lang.Runnable {

        private AutoCompleteListener listener;

        internal AutoCompleteTask(AutoCompleteListener listener) {
            this.listener = listener;
        }

        public void run() {
            // The typed text and each item are lowered, so matching ignores case.
            string value = global::java.lang.String.instancehelper_toLowerCase(AutoCompleteListener.GetEditor(this.listener).getText());
            // Items are scanned in list order and the first match wins. Empty typed text matches
            // the first item.
            for (int i = 0; i < AutoCompleteListener.GetComboBox(this.listener).getItemCount(); i++) {
                object item = AutoCompleteListener.GetComboBox(this.listener).getItemAt(i);
                string text = global::java.lang.String.valueOf(item);
                if (global::java.lang.String.instancehelper_startsWith(global::java.lang.String.instancehelper_toLowerCase(text), value)) {
                    AutoCompleteListener.GetComboBox(this.listener).setSelectedItem(item);
                    AutoCompleteListener.GetEditor(this.listener).setText(text);
                    // For typed "ab" and item "Abcde", the text becomes "Abcde" and characters 2
                    // to 5 ("cde") are selected. The typed letters take the item's case.
                    AutoCompleteListener.GetEditor(this.listener).select(global::java.lang.String.instancehelper_length(value), global::java.lang.String.instancehelper_length(text));
                    break;
                }
            }
            // Cleared whether or not a match was found, so the next insert queues a new task.
            AutoCompleteListener.SetSuppressUpdates(this.listener, false);
        }
    }
}
