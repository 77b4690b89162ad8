/*
 * Draws tree rows whose nodes carry PromptData, using that data's icon and text after the default
 * renderer has set up the component.
 */
namespace com.solrivik.viewer.customui {

    [System.Serializable]
    public class PromptCellRenderer : javax.swing.tree.DefaultTreeCellRenderer {

        public static void InitializeClass() {
        }

        public PromptCellRenderer() {
        }

        public override java.awt.Component getTreeCellRendererComponent(javax.swing.JTree jtree, object obj, bool selected, bool expanded, bool leaf, int position, bool focusLost) {
            base.getTreeCellRendererComponent(jtree, obj, selected, expanded, leaf, position, focusLost);
            // Each node must be a DefaultMutableTreeNode, or the cast fails.
            javax.swing.tree.DefaultMutableTreeNode defaultMutableTreeNode = (javax.swing.tree.DefaultMutableTreeNode)obj;
            PromptData value = (PromptData)(object)defaultMutableTreeNode.getUserObject();
            // With no user object, the icon and text from the default renderer stay as they are.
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
