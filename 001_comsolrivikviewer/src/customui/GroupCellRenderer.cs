/*
 * Draws the rows of a group tree, painting each row opaque with colours copied from the renderer
 * defaults at construction. Icons are chosen by row and node style: row 0 gets the root icon,
 * nodes whose style's low byte is 3 get the magnifier, and other rows get the plain or expanded
 * group icon. One unselected row, whose index arrives as an Integer through propertyChange, is
 * drawn with a dashed border. propertyChange only stores that index and does not repaint the tree.
 */
namespace com.solrivik.viewer.customui {

    [System.Serializable]
    public class GroupCellRenderer : javax.swing.tree.DefaultTreeCellRenderer, java.beans.PropertyChangeListener {

        public static void InitializeClass() {
        }

        public GroupCellRenderer() {
            // -1 matches no row, because row indices start at 0.
            this.selectLineIndex = -1;
            // The dashed border's width is taken from the group icon's width.
            this.highlitBorder = (javax.swing.border.Border)new DashedBorder(SwingGroupView.ICON_GROUP.getIconWidth());
            this.selectedNodeBg = this.IncludeAlpha(this.getBackgroundSelectionColor());
            this.normalNodeBg = this.IncludeAlpha(this.getBackgroundNonSelectionColor());
            this.selectedNodeText = this.IncludeAlpha(this.getTextSelectionColor());
            this.normalNodeText = this.IncludeAlpha(this.getTextNonSelectionColor());
        }

        /// <summary>
        /// Copies the colour with its alpha bits kept. A null colour becomes fully transparent
        /// black, so the colour fields are never null.
        /// </summary>
        private java.awt.Color IncludeAlpha(java.awt.Color color) {
            if ((object)color == null) {
                return new java.awt.Color(0, 0, 0, 0);
            }
            return new java.awt.Color(color.getRGB(), true);
        }

        private int selectLineIndex;

        private java.awt.Color selectedNodeBg;

        private java.awt.Color normalNodeBg;

        private java.awt.Color selectedNodeText;

        private java.awt.Color normalNodeText;

        private javax.swing.border.Border highlitBorder;

        /// <summary>
        /// The value must be a DefaultMutableTreeNode whose user object is a GroupTreeNode. Only
        /// the low 8 bits of the style are compared, so a style of 0x103 also counts.
        /// </summary>
        private bool isNode(object n) {
            javax.swing.tree.DefaultMutableTreeNode defaultMutableTreeNode = (javax.swing.tree.DefaultMutableTreeNode)n;
            GroupTreeNode groupTreeNode = (GroupTreeNode)(object)defaultMutableTreeNode.getUserObject();
            if ((groupTreeNode.GetStyle() & 255) == 3) {
                return true;
            }
            return false;
        }

        public override java.awt.Component getTreeCellRendererComponent(javax.swing.JTree jtree, object obj, bool selected, bool isExpanded, bool isLeaf, int position, bool focus) {
            base.getTreeCellRendererComponent(jtree, obj, selected, isExpanded, isLeaf, position, focus);
            // The dashed highlight applies only to an unselected row. A selected row at the same
            // index gets selection colours and no border.
            if (!selected && this.selectLineIndex == position) {
                this.setBorder(this.highlitBorder);
                this.setBackground(this.normalNodeBg);
                this.setForeground(this.normalNodeText);
            }
            else {
                this.setBorder((javax.swing.border.Border)null);
                this.setBackground(selected ? this.selectedNodeBg : this.normalNodeBg);
                this.setForeground(selected ? this.selectedNodeText : this.normalNodeText);
            }
            // Opaque is set so that the background colours chosen above are actually painted.
            this.setOpaque(true);
            // Row 0 gets the root icon before the node style is checked.
            if (position == 0) {
                this.setIcon((javax.swing.Icon)SwingGroupView.ICON_ROOT);
            }
            else {
                if (this.isNode(obj)) {
                    this.setIcon((javax.swing.Icon)SwingGroupView.ICON_MAGNIFIER);
                }
                else {
                    if (isExpanded) {
                        this.setIcon((javax.swing.Icon)SwingGroupView.ICON_GROUP_EXPANDED);
                    }
                    else {
                        this.setIcon((javax.swing.Icon)SwingGroupView.ICON_GROUP);
                    }
                }
            }
            return this;
        }

        public virtual void propertyChange(java.beans.PropertyChangeEvent pce) {
            // The new value must be a java.lang.Integer, or the cast fails.
            this.selectLineIndex = ((java.lang.Integer)(object)pce.getNewValue()).intValue();
        }

        protected GroupCellRenderer(System.Runtime.Serialization.SerializationInfo arg_1, System.Runtime.Serialization.StreamingContext arg_2) : base(arg_1, arg_2) {
        }
    }

}
