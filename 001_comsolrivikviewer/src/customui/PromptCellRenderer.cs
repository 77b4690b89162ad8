namespace com.solrivik.viewer.customui {

    /// <summary>
    /// Tree renderer for parameter prompts that takes icon and label from each node's PromptData.
    /// </summary>
    [System.Serializable]
    public class PromptCellRenderer : javax.swing.tree.DefaultTreeCellRenderer {

        public static void InitializeClass() {
        }

        public PromptCellRenderer() {
        }

        public override java.awt.Component getTreeCellRendererComponent(javax.swing.JTree jtree, object obj, bool selected, bool expanded, bool leaf, int position, bool focusLost) {
            int num = selected ? 1 : 0;
            int num2 = expanded ? 1 : 0;
            int num3 = leaf ? 1 : 0;
            int num4 = focusLost ? 1 : 0;
            base.getTreeCellRendererComponent(jtree, obj, num != 0, num2 != 0, num3 != 0, position, num4 != 0);
            javax.swing.tree.DefaultMutableTreeNode defaultMutableTreeNode = (javax.swing.tree.DefaultMutableTreeNode)obj;
            PromptData value = (PromptData)(object)defaultMutableTreeNode.getUserObject();
            // Nodes with no PromptData keep the default icon and text set by the base call.
            if ((object)value != null) {
                this.setIcon(value.GetIcon());
                this.setText(value.toString());
            }
            return this;
        }

        protected PromptCellRenderer(System.Runtime.Serialization.SerializationInfo arg_1, System.Runtime.Serialization.StreamingContext arg_2) : base(arg_1, arg_2) {
        }
    }

}
