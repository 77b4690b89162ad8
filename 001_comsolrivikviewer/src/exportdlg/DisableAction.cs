namespace com.solrivik.viewer.exportdlg {

    /// <summary>
    /// Action that calls ExportPanel.a with false for its panel.
    /// </summary>
    [global::System.Serializable]
    internal sealed class DisableAction : global::javax.swing.AbstractAction {

        private ExportPanel panel;

        internal DisableAction(ExportPanel @val) {
            this.panel = @val;
        }

        public override void actionPerformed(global::java.awt.@event.ActionEvent e) {
            ExportPanel.a(this.panel, false);
        }

        /// <summary>
        /// Serialization constructor; the panel field is not restored by it.
        /// </summary>
        private DisableAction(global::System.Runtime.Serialization.SerializationInfo arg_1, global::System.Runtime.Serialization.StreamingContext arg_2) : base(arg_1, arg_2) {
        }
    }
}
