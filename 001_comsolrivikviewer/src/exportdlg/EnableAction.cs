namespace com.solrivik.viewer.exportdlg {

    /// <summary>
    /// Action that calls ExportPanel.a with true for its panel.
    /// </summary>
    [global::System.Serializable]
    internal sealed class EnableAction : global::javax.swing.AbstractAction {

        private ExportPanel panel;

        internal EnableAction(ExportPanel @val) {
            this.panel = @val;
        }

        public override void actionPerformed(global::java.awt.@event.ActionEvent e) {
            ExportPanel.a(this.panel, true);
        }

        /// <summary>
        /// Serialization constructor; the panel field is not restored by it.
        /// </summary>
        private EnableAction(global::System.Runtime.Serialization.SerializationInfo arg_1, global::System.Runtime.Serialization.StreamingContext arg_2) : base(arg_1, arg_2) {
        }
    }
}
