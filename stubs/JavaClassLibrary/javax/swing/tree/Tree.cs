// Stand-in for IKVM's Java class library (javax.swing.tree): tree nodes, paths, the default tree model (telling its
// listeners of inserts, removals and structure changes), the tree selection model (firing TreeSelectionEvents)
// and the default cell renderer (a label showing the node's text).
using System.Collections.Generic;
using java.awt;
using javax.swing.@event;

namespace javax.swing.tree
{
	/// <summary>
	/// Nodes keep a parent and a list of children, and the default model reads the tree's structure
	/// through them. When a node is removed, the model tells its listeners, newest first, the path
	/// and index the node left. The selection model keeps an ordered list of paths and a lead path.
	/// It fires one event per change, naming each path added or dropped. Several argument checks
	/// Swing makes are not made here, so bad input fails with .NET exceptions or is accepted.
	/// </summary>
	public interface TreeNode
	{
		TreeNode getChildAt(int childIndex);
		int getChildCount();
		TreeNode getParent();
		int getIndex(TreeNode node);
		bool getAllowsChildren();
		bool isLeaf();
		java.util.Enumeration children();
	}

	public interface MutableTreeNode : TreeNode
	{
		void insert(MutableTreeNode child, int index);
		void remove(int index);
		void remove(MutableTreeNode node);
		void setUserObject(object @object);
		void removeFromParent();
		void setParent(MutableTreeNode newParent);
	}

	public class DefaultMutableTreeNode : java.lang.Object, java.lang.Cloneable, MutableTreeNode, java.io.Serializable
	{
		private MutableTreeNode parent;
		private List<TreeNode> kids = new List<TreeNode>();
		private object userObject;
		private readonly bool allowsChildren;

		public DefaultMutableTreeNode() : this(null) { }
		public DefaultMutableTreeNode(object userObject) : this(userObject, true) { }

		public DefaultMutableTreeNode(object userObject, bool allowsChildren)
		{
			this.userObject = userObject;
			this.allowsChildren = allowsChildren;
		}

		// A node has one parent, so it leaves the old one before it joins this one.
		public virtual void insert(MutableTreeNode child, int index)
		{
			(child.getParent() as MutableTreeNode)?.remove(child);
			// No check is made for a node that may not have children, a null child or an ancestor
			// of this node. Swing throws IllegalStateException or IllegalArgumentException for
			// these.
			child.setParent(this);
			kids.Insert(index, child);
		}

		public virtual void add(MutableTreeNode child)
		{
			(child.getParent() as MutableTreeNode)?.remove(child);
			insert(child, kids.Count);
		}

		public virtual void remove(int index)
		{
			MutableTreeNode child = (MutableTreeNode)kids[index];
			kids.RemoveAt(index);
			child.setParent(null);
		}

		/// <summary>
		/// A node that is not a child gives index -1, so this throws ArgumentOutOfRangeException
		/// where Swing throws IllegalArgumentException.
		/// </summary>
		public virtual void remove(MutableTreeNode child) => remove(kids.IndexOf(child));

		public virtual void removeAllChildren()
		{
			while (kids.Count > 0) remove(kids.Count - 1);
		}

		public virtual void removeFromParent() => (parent as MutableTreeNode)?.remove(this);

		public virtual void setParent(MutableTreeNode newParent) => parent = newParent;
		public virtual TreeNode getParent() => parent;
		public virtual TreeNode getChildAt(int index) => kids[index];
		public virtual int getChildCount() => kids.Count;
		public virtual int getIndex(TreeNode child) => kids.IndexOf(child);
		public virtual bool isLeaf() => kids.Count == 0;
		public virtual bool getAllowsChildren() => allowsChildren;
		public virtual void setUserObject(object userObject) => this.userObject = userObject;
		public virtual object getUserObject() => userObject;

		public virtual java.util.Enumeration children()
		{
			java.util.Vector v = new java.util.Vector();
			foreach (TreeNode k in kids) v.add(k);
			return v.elements();
		}

		/// <summary>The nodes from the root down to this one.</summary>
		public virtual TreeNode[] getPath()
		{
			List<TreeNode> path = new List<TreeNode>();
			for (TreeNode n = this; n != null; n = n.getParent()) path.Insert(0, n);
			return path.ToArray();
		}

		public virtual TreeNode getRoot()
		{
			TreeNode n = this;
			while (n.getParent() != null) n = n.getParent();
			return n;
		}

		// A copy holds the same user object but stands alone: no parent, no children.
		public virtual object clone()
		{
			DefaultMutableTreeNode copy = (DefaultMutableTreeNode)MemberwiseClone();
			copy.kids = new List<TreeNode>();
			copy.parent = null;
			return copy;
		}

		public override string toString() => userObject?.ToString();
	}

	public class TreePath : java.lang.Object, java.io.Serializable
	{
		// The nodes from the root to the last component.
		private readonly object[] nodes;

		/// <summary>
		/// A null array throws NullReferenceException here and an empty one is accepted. Swing
		/// throws IllegalArgumentException for a null or empty path or one holding null.
		/// </summary>
		public TreePath(object[] path)
		{
			nodes = (object[])path.Clone();
		}

		/// <summary>
		/// A null component is accepted, where Swing throws IllegalArgumentException.
		/// </summary>
		public TreePath(object lastPathComponent)
		{
			nodes = new object[] { lastPathComponent };
		}

		protected internal TreePath(TreePath parent, object lastPathComponent)
		{
			List<object> list = parent == null ? new List<object>() : new List<object>(parent.nodes);
			list.Add(lastPathComponent);
			nodes = list.ToArray();
		}

		public virtual object[] getPath() => (object[])nodes.Clone();
		public virtual object getLastPathComponent() => nodes[nodes.Length - 1];
		public virtual int getPathCount() => nodes.Length;

		public virtual TreePath getParentPath()
		{
			if (nodes.Length == 1) return null;
			object[] parent = new object[nodes.Length - 1];
			System.Array.Copy(nodes, parent, parent.Length);
			return new TreePath(parent);
		}

		public virtual TreePath pathByAddingChild(object child)
		{
			return new TreePath(this, child);
		}

		/// <summary>True when the other path starts with all of this path's nodes.</summary>
		public virtual bool isDescendant(TreePath aTreePath)
		{
			if (aTreePath == null || aTreePath.nodes.Length < nodes.Length) return false;
			for (int i = 0; i < nodes.Length; i++)
			{
				if (!Equals(nodes[i], aTreePath.nodes[i])) return false;
			}
			return true;
		}

		public override bool equals(object o) => o is TreePath other && other.nodes.Length == nodes.Length && isDescendant(other);

		public override int hashCode() => getLastPathComponent()?.GetHashCode() ?? 0;

		public override string toString() => "[" + string.Join(", ", System.Array.ConvertAll(nodes, o => o?.ToString())) + "]";
	}

	public interface TreeModel
	{
		object getRoot();
		object getChild(object parent, int index);
		int getChildCount(object parent);
		bool isLeaf(object node);
		void addTreeModelListener(TreeModelListener l);
		void removeTreeModelListener(TreeModelListener l);
	}

	public class DefaultTreeModel : java.lang.Object, java.io.Serializable, TreeModel
	{
		private readonly TreeNode root;
		// When set, a node is a leaf if it may not have children, rather than if it has none.
		private readonly bool asksAllowsChildren;
		private readonly List<TreeModelListener> listeners = new List<TreeModelListener>();

		public DefaultTreeModel(TreeNode root) : this(root, false) { }

		public DefaultTreeModel(TreeNode root, bool asksAllowsChildren)
		{
			this.root = root;
			this.asksAllowsChildren = asksAllowsChildren;
		}

		public virtual object getRoot() => root;
		public virtual object getChild(object parent, int index) => ((TreeNode)parent).getChildAt(index);
		public virtual int getChildCount(object parent) => ((TreeNode)parent).getChildCount();
		public virtual bool isLeaf(object node) => asksAllowsChildren ? !((TreeNode)node).getAllowsChildren() : ((TreeNode)node).isLeaf();

		public virtual void removeNodeFromParent(MutableTreeNode node)
		{
			// A node without a parent fails with NullReferenceException, where Swing throws
			// IllegalArgumentException.
			MutableTreeNode parent = (MutableTreeNode)node.getParent();
			int index = parent.getIndex(node);
			parent.remove(index);
			TreeModelEvent e = new TreeModelEvent(this, PathTo(parent), new int[] { index }, new object[] { node });
			TreeModelListener[] copy;
			lock (listeners) copy = listeners.ToArray();
			for (int i = copy.Length - 1; i >= 0; i--) copy[i].treeNodesRemoved(e);
		}

		// The nodes from this model's root (or the topmost ancestor) down to node.
		private object[] PathTo(TreeNode node)
		{
			List<object> path = new List<object>();
			for (TreeNode n = node; n != null; n = n == root ? null : n.getParent()) path.Insert(0, n);
			return path.ToArray();
		}

		public virtual void addTreeModelListener(TreeModelListener l) { if (l != null) lock (listeners) listeners.Add(l); }
		public virtual void removeTreeModelListener(TreeModelListener l) { lock (listeners) listeners.Remove(l); }
	}

	public interface RowMapper
	{
		int[] getRowsForPaths(TreePath[] path);
	}

	public interface TreeSelectionModel
	{
		void setSelectionMode(int mode);
		int getSelectionMode();
		void setSelectionPath(TreePath path);
		void setSelectionPaths(TreePath[] paths);
		void addSelectionPath(TreePath path);
		void addSelectionPaths(TreePath[] paths);
		void removeSelectionPath(TreePath path);
		void removeSelectionPaths(TreePath[] paths);
		TreePath getSelectionPath();
		TreePath[] getSelectionPaths();
		int getSelectionCount();
		bool isPathSelected(TreePath path);
		bool isSelectionEmpty();
		void clearSelection();
		void setRowMapper(RowMapper newMapper);
		RowMapper getRowMapper();
		int[] getSelectionRows();
		int getMinSelectionRow();
		int getMaxSelectionRow();
		bool isRowSelected(int row);
		int getLeadSelectionRow();
		TreePath getLeadSelectionPath();
		void addTreeSelectionListener(TreeSelectionListener x);
		void removeTreeSelectionListener(TreeSelectionListener x);

		public const int SINGLE_TREE_SELECTION = 1;
		public const int CONTIGUOUS_TREE_SELECTION = 2;
		public const int DISCONTIGUOUS_TREE_SELECTION = 4;
	}

	public class DefaultTreeSelectionModel : java.lang.Object, java.lang.Cloneable, java.io.Serializable, TreeSelectionModel
	{

		protected internal int selectionMode = TreeSelectionModel.DISCONTIGUOUS_TREE_SELECTION;
		protected internal RowMapper rowMapper;
		protected internal TreePath leadPath;
		private readonly List<TreePath> selection = new List<TreePath>();
		private readonly List<TreeSelectionListener> listeners = new List<TreeSelectionListener>();

		public virtual void setRowMapper(RowMapper newMapper) => rowMapper = newMapper;
		public virtual RowMapper getRowMapper() => rowMapper;
		public virtual void setSelectionMode(int mode) => selectionMode = mode == TreeSelectionModel.SINGLE_TREE_SELECTION || mode == TreeSelectionModel.CONTIGUOUS_TREE_SELECTION || mode == TreeSelectionModel.DISCONTIGUOUS_TREE_SELECTION ? mode : TreeSelectionModel.DISCONTIGUOUS_TREE_SELECTION;
		public virtual int getSelectionMode() => selectionMode;

		public virtual void setSelectionPath(TreePath path) => setSelectionPaths(path == null ? null : new TreePath[] { path });

		/// <summary>
		/// Contiguous mode acts as discontiguous, both here and in addSelectionPaths, because the
		/// row mapper is never asked whether paths are adjacent. Swing cuts a non-contiguous choice
		/// down instead.
		/// </summary>
		public virtual void setSelectionPaths(TreePath[] pPaths)
		{
			List<TreePath> newPaths = new List<TreePath>();
			if (pPaths != null)
			{
				foreach (TreePath p in pPaths)
				{
					if (p != null && !newPaths.Contains(p)) newPaths.Add(p);
				}
			}
			if (selectionMode == TreeSelectionModel.SINGLE_TREE_SELECTION && newPaths.Count > 1) newPaths.RemoveRange(1, newPaths.Count - 1);
			List<TreePath> changed = new List<TreePath>();
			List<bool> isNew = new List<bool>();
			foreach (TreePath p in newPaths)
			{
				if (!selection.Contains(p))
				{
					changed.Add(p);
					isNew.Add(true);
				}
			}
			foreach (TreePath p in selection)
			{
				if (!newPaths.Contains(p))
				{
					changed.Add(p);
					isNew.Add(false);
				}
			}
			TreePath oldLead = leadPath;
			selection.Clear();
			selection.AddRange(newPaths);
			leadPath = newPaths.Count > 0 ? newPaths[newPaths.Count - 1] : null;
			if (changed.Count > 0 || !Equals(oldLead, leadPath))
			{
				Notify(changed, isNew, oldLead);
			}
		}

		public virtual void addSelectionPath(TreePath path)
		{
			if (path != null) addSelectionPaths(new TreePath[] { path });
		}

		public virtual void addSelectionPaths(TreePath[] paths)
		{
			if (paths == null || paths.Length == 0) return;
			if (selectionMode == TreeSelectionModel.SINGLE_TREE_SELECTION)
			{
				setSelectionPaths(paths);
				return;
			}
			List<TreePath> newPaths = new List<TreePath>(selection);
			foreach (TreePath p in paths)
			{
				if (p != null && !newPaths.Contains(p)) newPaths.Add(p);
			}
			List<TreePath> changed = new List<TreePath>();
			List<bool> isNew = new List<bool>();
			foreach (TreePath p in newPaths)
			{
				if (!selection.Contains(p))
				{
					changed.Add(p);
					isNew.Add(true);
				}
			}
			TreePath oldLead = leadPath;
			selection.Clear();
			selection.AddRange(newPaths);
			leadPath = paths[paths.Length - 1] ?? leadPath;
			if (changed.Count > 0 || !Equals(oldLead, leadPath)) Notify(changed, isNew, oldLead);
		}

		public virtual void removeSelectionPath(TreePath path)
		{
			if (path != null) removeSelectionPaths(new TreePath[] { path });
		}

		public virtual void removeSelectionPaths(TreePath[] paths)
		{
			if (paths == null) return;
			List<TreePath> changed = new List<TreePath>();
			List<bool> isNew = new List<bool>();
			foreach (TreePath p in paths)
			{
				if (p != null && selection.Remove(p))
				{
					changed.Add(p);
					isNew.Add(false);
				}
			}
			if (changed.Count == 0) return;
			TreePath oldLead = leadPath;
			if (leadPath != null && !selection.Contains(leadPath)) leadPath = selection.Count > 0 ? selection[selection.Count - 1] : null;
			Notify(changed, isNew, oldLead);
		}

		public virtual TreePath getSelectionPath() => selection.Count > 0 ? selection[0] : null;
		public virtual TreePath[] getSelectionPaths() => selection.Count > 0 ? selection.ToArray() : null;
		public virtual int getSelectionCount() => selection.Count;
		public virtual bool isPathSelected(TreePath path) => path != null && selection.Contains(path);
		public virtual bool isSelectionEmpty() => selection.Count == 0;

		public virtual void clearSelection()
		{
			if (selection.Count == 0) return;
			List<TreePath> changed = new List<TreePath>(selection);
			List<bool> isNew = new List<bool>();
			foreach (TreePath _ in changed) isNew.Add(false);
			TreePath oldLead = leadPath;
			selection.Clear();
			leadPath = null;
			Notify(changed, isNew, oldLead);
		}

		public virtual int[] getSelectionRows()
		{
			if (rowMapper == null || selection.Count == 0) return null;
			List<int> rows = new List<int>();
			foreach (int r in rowMapper.getRowsForPaths(selection.ToArray()))
			{
				if (r != -1) rows.Add(r);
			}
			rows.Sort();
			return rows.ToArray();
		}

		public virtual int getMinSelectionRow()
		{
			int[] rows = getSelectionRows();
			return rows == null || rows.Length == 0 ? -1 : rows[0];
		}

		public virtual int getMaxSelectionRow()
		{
			int[] rows = getSelectionRows();
			return rows == null || rows.Length == 0 ? -1 : rows[rows.Length - 1];
		}

		public virtual bool isRowSelected(int row)
		{
			int[] rows = getSelectionRows();
			return rows != null && System.Array.IndexOf(rows, row) >= 0;
		}

		public virtual int getLeadSelectionRow()
		{
			if (leadPath == null || rowMapper == null) return -1;
			return rowMapper.getRowsForPaths(new TreePath[] { leadPath })[0];
		}

		public virtual TreePath getLeadSelectionPath() => leadPath;

		public virtual void addTreeSelectionListener(TreeSelectionListener x) { if (x != null) lock (listeners) listeners.Add(x); }
		public virtual void removeTreeSelectionListener(TreeSelectionListener x) { lock (listeners) listeners.Remove(x); }
		public virtual TreeSelectionListener[] getTreeSelectionListeners() { lock (listeners) return listeners.ToArray(); }

		protected internal virtual void fireValueChanged(TreeSelectionEvent e)
		{
			TreeSelectionListener[] copy = getTreeSelectionListeners();
			for (int i = copy.Length - 1; i >= 0; i--) copy[i].valueChanged(e);
		}

		private void Notify(List<TreePath> changed, List<bool> isNew, TreePath oldLead)
		{
			fireValueChanged(new TreeSelectionEvent(this, changed.ToArray(), isNew.ToArray(), oldLead, leadPath));
		}

		public virtual object clone()
		{
			DefaultTreeSelectionModel c = new DefaultTreeSelectionModel();
			c.selectionMode = selectionMode;
			c.selection.AddRange(selection);
			c.leadPath = leadPath;
			return c;
		}
	}

	public interface TreeCellRenderer
	{
		Component getTreeCellRendererComponent(JTree tree, object value, bool selected, bool expanded, bool leaf, int row, bool hasFocus);
	}

	public class DefaultTreeCellRenderer : JLabel, TreeCellRenderer
	{
		protected internal bool selected;
		protected internal bool hasFocus;
		protected internal Icon closedIcon;
		protected internal Icon leafIcon;
		protected internal Icon openIcon;
		protected internal Color textSelectionColor;
		protected internal Color textNonSelectionColor;
		protected internal Color backgroundSelectionColor;
		protected internal Color backgroundNonSelectionColor;

		public DefaultTreeCellRenderer()
		{
			setLeafIcon(getDefaultLeafIcon());
			setClosedIcon(getDefaultClosedIcon());
			setOpenIcon(getDefaultOpenIcon());
			setTextSelectionColor(UIManager.getColor("Tree.selectionForeground"));
			setTextNonSelectionColor(UIManager.getColor("Tree.textForeground"));
			setBackgroundSelectionColor(UIManager.getColor("Tree.selectionBackground"));
			setBackgroundNonSelectionColor(UIManager.getColor("Tree.textBackground"));
		}

		protected DefaultTreeCellRenderer(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : this() { }

		public virtual Icon getDefaultOpenIcon() => UIManager.getIcon("Tree.openIcon");
		public virtual Icon getDefaultClosedIcon() => UIManager.getIcon("Tree.closedIcon");
		public virtual Icon getDefaultLeafIcon() => UIManager.getIcon("Tree.leafIcon");
		public virtual void setOpenIcon(Icon newIcon) => openIcon = newIcon;
		public virtual void setClosedIcon(Icon newIcon) => closedIcon = newIcon;
		public virtual void setLeafIcon(Icon newIcon) => leafIcon = newIcon;
		public virtual void setTextSelectionColor(Color newColor) => textSelectionColor = newColor;
		public virtual Color getTextSelectionColor() => textSelectionColor;
		public virtual void setTextNonSelectionColor(Color newColor) => textNonSelectionColor = newColor;
		public virtual Color getTextNonSelectionColor() => textNonSelectionColor;
		public virtual void setBackgroundSelectionColor(Color newColor) => backgroundSelectionColor = newColor;
		public virtual Color getBackgroundSelectionColor() => backgroundSelectionColor;
		public virtual void setBackgroundNonSelectionColor(Color newColor) => backgroundNonSelectionColor = newColor;
		public virtual Color getBackgroundNonSelectionColor() => backgroundNonSelectionColor;

		public virtual Component getTreeCellRendererComponent(JTree tree, object value, bool sel, bool expanded, bool leaf, int row, bool hasFocus)
		{
			selected = sel;
			this.hasFocus = hasFocus;
			setText(tree.convertValueToText(value, sel, expanded, leaf, row, hasFocus));
			setForeground(sel ? textSelectionColor : textNonSelectionColor);
			setEnabled(tree.isEnabled());
			setIcon(leaf ? leafIcon : (expanded ? openIcon : closedIcon));
			setComponentOrientation(tree.getComponentOrientation());
			return this;
		}

		public override Color getBackground() => selected ? backgroundSelectionColor : base.getBackground();

		// The renderer is only used to stamp cells: of its own changes it reports the text alone, and it never
		// asks for layout or painting (that would only make the tree paint again).
		protected internal override void firePropertyChange(string propertyName, object oldValue, object newValue)
		{
			if (propertyName == "text") base.firePropertyChange(propertyName, oldValue, newValue);
		}

		public override void validate() { }
		public override void invalidate() { }
		public override void revalidate() { }
		public override void repaint(long tm, int x, int y, int width, int height) { }
		public override void repaint() { }
	}
}
