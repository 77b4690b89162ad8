/*
 * Holds the ExportDialog given at construction. Every action event, whatever its source or
 * command, leads to the same call on that dialog.
 */
namespace com.solrivik.viewer.exportdlg {

    /// <summary>
    /// Action that calls ExportDialog.RequestSaveAndClose with false for its panel.
    /// </summary>
    [global::System.Serializable]
    internal sealed class DisableAction : global::javax.swing.AbstractAction {

        /// <summary>
        /// The dialog passed to the constructor, used as the first argument on every trigger.
        /// </summary>
        private ExportDialog panel;

        /// <summary>
        /// Only the dialog is stored; no name, icon or key is set on the action here.
        /// </summary>
        internal DisableAction(ExportDialog @val) {
            this.panel = @val;
        }

        public override void actionPerformed(global::java.awt.@event.ActionEvent e) {
            ExportDialog.RequestSaveAndClose(this.panel, false);
        }

        private DisableAction(global::System.Runtime.Serialization.SerializationInfo arg_1, global::System.Runtime.Serialization.StreamingContext arg_2) : base(arg_1, arg_2) {
        }
    }
}
