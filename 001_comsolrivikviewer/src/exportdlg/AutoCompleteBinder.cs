/*
 * Makes a combo box editable and attaches an autocomplete listener to the document of its editor
 * text field.
 */
namespace com.solrivik.viewer.exportdlg {

    public class AutoCompleteBinder : java.lang.Object {

        internal AutoCompleteBinder(global::javax.swing.JComboBox cbox) {
            cbox.setEditable(true);
            // The cast assumes the editor component is a JTextField.
            global::javax.swing.JTextField jTextField = (global::javax.swing.JTextField)(object)cbox.getEditor().getEditorComponent();
            jTextField.getDocument().addDocumentListener((global::javax.swing.@event.DocumentListener)new AutoCompleteListener(this, jTextField, cbox));
        }
    }
}
