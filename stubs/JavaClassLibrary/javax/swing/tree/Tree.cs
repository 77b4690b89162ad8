// Stand-in for IKVM's Java class library (javax.swing.tree): tree nodes, paths, the default tree model (telling its
// listeners of inserts, removals and structure changes), the tree selection model (firing TreeSelectionEvents)
// and the default cell renderer (a label showing the node's text).
using System.Collections.Generic;
using java.awt;
using javax.swing.@event;

namespace javax.swing.tree
{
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
		public static readonly java.util.Enumeration EMPTY_ENUMERATION = new java.util.Vector().elements();

		protected internal MutableTreeNode parent;
		protected internal java.util.Vector children_;
		protected internal object userObject;
		protected internal bool allowsChildren;

		public DefaultMutableTreeNode() : this(null) { }
		public DefaultMutableTreeNode(object userObject) : this(userObject, true) { }

		public DefaultMutableTreeNode(object userObject, bool allowsChildren)
		{
			this.userObject = userObject;
			this.allowsChildren = allowsChildren;
		}

		public virtual void insert(MutableTreeNode newChild, int childIndex)
		{
			if (!allowsChildren) throw new java.lang.IllegalStateException("node does not allow children");
			if (newChild == null) throw new java.lang.IllegalArgumentException("new child is null");
			if (isNodeAncestor(newChild)) throw new java.lang.IllegalArgumentException("new child is an ancestor");
			MutableTreeNode oldParent = (MutableTreeNode)newChild.getParent();
			oldParent?.remove(newChild);
			newChild.setParent(this);
			if (children_ == null) children_ = new java.util.Vector();
			children_.insertElementAt(newChild, childIndex);
		}

		public virtual void remove(int childIndex)
		{
			MutableTreeNode child = (MutableTreeNode)getChildAt(childIndex);
			children_.removeElementAt(childIndex);
			child.setParent(null);
		}

		public virtual void setParent(MutableTreeNode newParent) => parent = newParent;
		public virtual TreeNode getParent() => parent;

		public virtual TreeNode getChildAt(int index)
		{
			if (children_ == null) throw new java.lang.ArrayIndexOutOfBoundsException("node has no children");
			return (TreeNode)children_.elementAt(index);
		}

		public virtual int getChildCount() => children_?.size() ?? 0;

		public virtual int getIndex(TreeNode aChild)
		{
			if (aChild == null) throw new java.lang.IllegalArgumentException("argument is null");
			if (!isNodeChild(aChild)) return -1;
			return children_.indexOf(aChild);
		}

		public virtual java.util.Enumeration children() => children_ == null ? EMPTY_ENUMERATION : children_.elements();

		public virtual void setAllowsChildren(bool allows)
		{
			if (allows != allowsChildren)
			{
				allowsChildren = allows;
				if (!allowsChildren) removeAllChildren();
			}
		}

		public virtual bool getAllowsChildren() => allowsChildren;
		public virtual void setUserObject(object userObject) => this.userObject = userObject;
		public virtual object getUserObject() => userObject;

		public virtual void removeFromParent()
		{
			MutableTreeNode p = (MutableTreeNode)getParent();
			p?.remove(this);
		}

		public virtual void remove(MutableTreeNode aChild)
		{
			if (aChild == null) throw new java.lang.IllegalArgumentException("argument is null");
			if (!isNodeChild(aChild)) throw new java.lang.IllegalArgumentException("argument is not a child");
			remove(getIndex(aChild));
		}

		public virtual void removeAllChildren()
		{
			for (int i = getChildCount() - 1; i >= 0; i--) remove(i);
		}

		public virtual void add(MutableTreeNode newChild)
		{
			if (newChild != null && newChild.getParent() == this) insert(newChild, getChildCount() - 1);
			else insert(newChild, getChildCount());
		}

		public virtual bool isNodeAncestor(TreeNode anotherNode)
		{
			if (anotherNode == null) return false;
			TreeNode ancestor = this;
			do
			{
				if (ancestor == anotherNode) return true;
			} while ((ancestor = ancestor.getParent()) != null);
			return false;
		}

		public virtual bool isNodeDescendant(DefaultMutableTreeNode anotherNode) => anotherNode != null && anotherNode.isNodeAncestor(this);

		public virtual bool isNodeChild(TreeNode aNode) => aNode != null && getChildCount() != 0 && aNode.getParent() == this;

		public virtual int getDepth()
		{
			int depth = 0;
			foreach (TreeNode n in Preorder())
			{
				int level = 0;
				for (TreeNode p = n; p != this && p != null; p = p.getParent()) level++;
				depth = System.Math.Max(depth, level);
			}
			return depth;
		}

		public virtual int getLevel()
		{
			int levels = 0;
			for (TreeNode ancestor = this; (ancestor = ancestor.getParent()) != null;) levels++;
			return levels;
		}

		public virtual TreeNode[] getPath() => getPathToRoot(this, 0);

		/// <summary>The nodes from the root down to aNode, with room for depth more nodes after it.</summary>
		protected internal virtual TreeNode[] getPathToRoot(TreeNode aNode, int depth)
		{
			List<TreeNode> up = new List<TreeNode>();
			for (TreeNode n = aNode; n != null; n = n.getParent()) up.Add(n);
			if (up.Count == 0 && depth == 0) return null;
			up.Reverse();
			TreeNode[] result = new TreeNode[up.Count + depth];
			up.CopyTo(result);
			return result;
		}

		public virtual object[] getUserObjectPath()
		{
			TreeNode[] realPath = getPath();
			object[] retPath = new object[realPath.Length];
			for (int i = 0; i < realPath.Length; i++) retPath[i] = ((DefaultMutableTreeNode)realPath[i]).getUserObject();
			return retPath;
		}

		public virtual TreeNode getRoot()
		{
			TreeNode ancestor = this;
			TreeNode previous;
			do
			{
				previous = ancestor;
				ancestor = ancestor.getParent();
			} while (ancestor != null);
			return previous;
		}

		public virtual bool isRoot() => getParent() == null;
		public virtual bool isLeaf() => getChildCount() == 0;
		public virtual TreeNode getFirstChild() => getChildCount() == 0 ? throw new java.util.NoSuchElementException("node has no children") : getChildAt(0);
		public virtual TreeNode getLastChild() => getChildCount() == 0 ? throw new java.util.NoSuchElementException("node has no children") : getChildAt(getChildCount() - 1);

		public virtual TreeNode getChildAfter(TreeNode aChild)
		{
			int index = getIndex(aChild);
			if (index == -1) throw new java.lang.IllegalArgumentException("node is not a child");
			return index < getChildCount() - 1 ? getChildAt(index + 1) : null;
		}

		public virtual TreeNode getChildBefore(TreeNode aChild)
		{
			int index = getIndex(aChild);
			if (index == -1) throw new java.lang.IllegalArgumentException("argument is not a child");
			return index > 0 ? getChildAt(index - 1) : null;
		}

		public virtual DefaultMutableTreeNode getNextSibling()
		{
			DefaultMutableTreeNode myParent = (DefaultMutableTreeNode)getParent();
			return myParent == null ? null : (DefaultMutableTreeNode)myParent.getChildAfter(this);
		}

		public virtual DefaultMutableTreeNode getPreviousSibling()
		{
			DefaultMutableTreeNode myParent = (DefaultMutableTreeNode)getParent();
			return myParent == null ? null : (DefaultMutableTreeNode)myParent.getChildBefore(this);
		}

		public virtual int getLeafCount()
		{
			int count = 0;
			foreach (TreeNode n in Preorder())
			{
				if (n.isLeaf()) count++;
			}
			return count;
		}

		private List<TreeNode> Preorder()
		{
			List<TreeNode> list = new List<TreeNode>();
			AddPreorder(this, list);
			return list;
		}

		private static void AddPreorder(TreeNode n, List<TreeNode> list)
		{
			list.Add(n);
			for (int i = 0; i < n.getChildCount(); i++) AddPreorder(n.getChildAt(i), list);
		}

		private static java.util.Enumeration Enumerate(IEnumerable<TreeNode> nodes)
		{
			java.util.Vector v = new java.util.Vector();
			foreach (TreeNode n in nodes) v.addElement(n);
			return v.elements();
		}

		public virtual java.util.Enumeration preorderEnumeration() => Enumerate(Preorder());
		public virtual java.util.Enumeration depthFirstEnumeration() => postorderEnumeration();

		public virtual java.util.Enumeration postorderEnumeration()
		{
			List<TreeNode> list = new List<TreeNode>();
			AddPostorder(this, list);
			return Enumerate(list);
		}

		private static void AddPostorder(TreeNode n, List<TreeNode> list)
		{
			for (int i = 0; i < n.getChildCount(); i++) AddPostorder(n.getChildAt(i), list);
			list.Add(n);
		}

		public virtual java.util.Enumeration breadthFirstEnumeration()
		{
			List<TreeNode> list = new List<TreeNode>();
			Queue<TreeNode> queue = new Queue<TreeNode>();
			queue.Enqueue(this);
			while (queue.Count > 0)
			{
				TreeNode n = queue.Dequeue();
				list.Add(n);
				for (int i = 0; i < n.getChildCount(); i++) queue.Enqueue(n.getChildAt(i));
			}
			return Enumerate(list);
		}

		public virtual object clone()
		{
			DefaultMutableTreeNode newNode = (DefaultMutableTreeNode)MemberwiseClone();
			newNode.children_ = null;
			newNode.parent = null;
			return newNode;
		}

		public override string toString() => userObject?.ToString();
	}

	public class TreePath : java.lang.Object, java.io.Serializable
	{
		// The nodes from the root to the last component.
		private readonly object[] nodes;

		public TreePath(object[] path)
		{
			if (path == null || path.Length == 0) throw new java.lang.IllegalArgumentException("path in TreePath must be non null and not empty.");
			nodes = (object[])path.Clone();
		}

		public TreePath(object lastPathComponent)
		{
			if (lastPathComponent == null) throw new java.lang.IllegalArgumentException("path in TreePath must be non null.");
			nodes = new object[] { lastPathComponent };
		}

		protected internal TreePath(TreePath parent, object lastPathComponent)
		{
			if (lastPathComponent == null) throw new java.lang.IllegalArgumentException("path in TreePath must be non null.");
			List<object> list = parent == null ? new List<object>() : new List<object>(parent.nodes);
			list.Add(lastPathComponent);
			nodes = list.ToArray();
		}

		public virtual object[] getPath() => (object[])nodes.Clone();
		public virtual object getLastPathComponent() => nodes[nodes.Length - 1];
		public virtual int getPathCount() => nodes.Length;

		public virtual object getPathComponent(int index)
		{
			if (index < 0 || index >= nodes.Length) throw new java.lang.IllegalArgumentException("Index " + index + " is out of the specified range");
			return nodes[index];
		}

		public virtual TreePath getParentPath()
		{
			if (nodes.Length == 1) return null;
			object[] parent = new object[nodes.Length - 1];
			System.Array.Copy(nodes, parent, parent.Length);
			return new TreePath(parent);
		}

		public virtual TreePath pathByAddingChild(object child)
		{
			if (child == null) throw new java.lang.NullPointerException("Null child not allowed");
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
		void valueForPathChanged(TreePath path, object newValue);
		int getIndexOfChild(object parent, object child);
		void addTreeModelListener(TreeModelListener l);
		void removeTreeModelListener(TreeModelListener l);
	}

	public class DefaultTreeModel : java.lang.Object, java.io.Serializable, TreeModel
	{
		protected internal TreeNode root;
		protected internal bool asksAllowsChildren;
		private readonly List<TreeModelListener> listeners = new List<TreeModelListener>();

		public DefaultTreeModel(TreeNode root) : this(root, false) { }

		public DefaultTreeModel(TreeNode root, bool asksAllowsChildren)
		{
			this.root = root;
			this.asksAllowsChildren = asksAllowsChildren;
		}

		public virtual void setAsksAllowsChildren(bool newValue) => asksAllowsChildren = newValue;

		public virtual void setRoot(TreeNode root)
		{
			object oldRoot = this.root;
			this.root = root;
			if (root == null && oldRoot != null) fireTreeStructureChanged(this, null);
			else nodeStructureChanged(root);
		}

		public virtual object getRoot() => root;

		public virtual int getIndexOfChild(object parent, object child)
		{
			if (parent == null || child == null) return -1;
			return ((TreeNode)parent).getIndex((TreeNode)child);
		}

		public virtual object getChild(object parent, int index) => ((TreeNode)parent).getChildAt(index);
		public virtual int getChildCount(object parent) => ((TreeNode)parent).getChildCount();

		public virtual bool isLeaf(object node)
		{
			if (asksAllowsChildren) return !((TreeNode)node).getAllowsChildren();
			return ((TreeNode)node).isLeaf();
		}

		public virtual void reload() => reload(root);

		public virtual void valueForPathChanged(TreePath path, object newValue)
		{
			MutableTreeNode aNode = (MutableTreeNode)path.getLastPathComponent();
			aNode.setUserObject(newValue);
			nodeChanged(aNode);
		}

		public virtual void insertNodeInto(MutableTreeNode newChild, MutableTreeNode parent, int index)
		{
			parent.insert(newChild, index);
			nodesWereInserted(parent, new int[] { index });
		}

		public virtual void removeNodeFromParent(MutableTreeNode node)
		{
			MutableTreeNode parent = (MutableTreeNode)node.getParent();
			if (parent == null) throw new java.lang.IllegalArgumentException("node does not have a parent.");
			int[] childIndex = { parent.getIndex(node) };
			object[] removedArray = { node };
			parent.remove(childIndex[0]);
			nodesWereRemoved(parent, childIndex, removedArray);
		}

		public virtual void nodeChanged(TreeNode node)
		{
			if (listeners.Count == 0 || node == null) return;
			TreeNode parent = node.getParent();
			if (parent != null)
			{
				int anIndex = parent.getIndex(node);
				if (anIndex != -1) nodesChanged(parent, new int[] { anIndex });
			}
			else if (node == getRoot())
			{
				nodesChanged(node, null);
			}
		}

		public virtual void reload(TreeNode node)
		{
			if (node != null) fireTreeStructureChanged(this, getPathToRoot(node), null, null);
		}

		public virtual void nodesWereInserted(TreeNode node, int[] childIndices)
		{
			if (listeners.Count == 0 || node == null || childIndices == null || childIndices.Length == 0) return;
			object[] newChildren = new object[childIndices.Length];
			for (int i = 0; i < childIndices.Length; i++) newChildren[i] = node.getChildAt(childIndices[i]);
			fireTreeNodesInserted(this, getPathToRoot(node), childIndices, newChildren);
		}

		public virtual void nodesWereRemoved(TreeNode node, int[] childIndices, object[] removedChildren)
		{
			if (node != null && childIndices != null) fireTreeNodesRemoved(this, getPathToRoot(node), childIndices, removedChildren);
		}

		public virtual void nodesChanged(TreeNode node, int[] childIndices)
		{
			if (node == null) return;
			if (childIndices != null)
			{
				if (childIndices.Length > 0)
				{
					object[] cChildren = new object[childIndices.Length];
					for (int i = 0; i < childIndices.Length; i++) cChildren[i] = node.getChildAt(childIndices[i]);
					fireTreeNodesChanged(this, getPathToRoot(node), childIndices, cChildren);
				}
			}
			else if (node == getRoot())
			{
				fireTreeNodesChanged(this, getPathToRoot(node), null, null);
			}
		}

		public virtual void nodeStructureChanged(TreeNode node)
		{
			if (node != null) fireTreeStructureChanged(this, getPathToRoot(node), null, null);
		}

		public virtual TreeNode[] getPathToRoot(TreeNode aNode) => getPathToRoot(aNode, 0);

		/// <summary>The nodes from this model's root (or the topmost ancestor) down to aNode, with room for depth more.</summary>
		protected internal virtual TreeNode[] getPathToRoot(TreeNode aNode, int depth)
		{
			List<TreeNode> up = new List<TreeNode>();
			for (TreeNode n = aNode; n != null; n = n == root ? null : n.getParent()) up.Add(n);
			if (up.Count == 0 && depth == 0) return null;
			up.Reverse();
			TreeNode[] result = new TreeNode[up.Count + depth];
			up.CopyTo(result);
			return result;
		}

		public virtual void addTreeModelListener(TreeModelListener l) { if (l != null) lock (listeners) listeners.Add(l); }
		public virtual void removeTreeModelListener(TreeModelListener l) { lock (listeners) listeners.Remove(l); }
		public virtual TreeModelListener[] getTreeModelListeners() { lock (listeners) return listeners.ToArray(); }

		protected internal virtual void fireTreeNodesChanged(object source, object[] path, int[] childIndices, object[] children)
		{
			TreeModelListener[] copy = getTreeModelListeners();
			TreeModelEvent e = new TreeModelEvent(source, path, childIndices, children);
			for (int i = copy.Length - 1; i >= 0; i--) copy[i].treeNodesChanged(e);
		}

		protected internal virtual void fireTreeNodesInserted(object source, object[] path, int[] childIndices, object[] children)
		{
			TreeModelListener[] copy = getTreeModelListeners();
			TreeModelEvent e = new TreeModelEvent(source, path, childIndices, children);
			for (int i = copy.Length - 1; i >= 0; i--) copy[i].treeNodesInserted(e);
		}

		protected internal virtual void fireTreeNodesRemoved(object source, object[] path, int[] childIndices, object[] children)
		{
			TreeModelListener[] copy = getTreeModelListeners();
			TreeModelEvent e = new TreeModelEvent(source, path, childIndices, children);
			for (int i = copy.Length - 1; i >= 0; i--) copy[i].treeNodesRemoved(e);
		}

		protected internal virtual void fireTreeStructureChanged(object source, object[] path, int[] childIndices, object[] children)
		{
			TreeModelListener[] copy = getTreeModelListeners();
			TreeModelEvent e = new TreeModelEvent(source, path, childIndices, children);
			for (int i = copy.Length - 1; i >= 0; i--) copy[i].treeStructureChanged(e);
		}

		private void fireTreeStructureChanged(object source, TreePath path)
		{
			TreeModelListener[] copy = getTreeModelListeners();
			TreeModelEvent e = new TreeModelEvent(source, path);
			for (int i = copy.Length - 1; i >= 0; i--) copy[i].treeStructureChanged(e);
		}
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

		public static class __Fields
		{
			public const int SINGLE_TREE_SELECTION = 1;
			public const int CONTIGUOUS_TREE_SELECTION = 2;
			public const int DISCONTIGUOUS_TREE_SELECTION = 4;
		}
	}

	public class DefaultTreeSelectionModel : java.lang.Object, java.lang.Cloneable, java.io.Serializable, TreeSelectionModel
	{
		public const string SELECTION_MODE_PROPERTY = "selectionMode";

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
				notifyPathChange(changed, isNew, oldLead);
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
			if (changed.Count > 0 || !Equals(oldLead, leadPath)) notifyPathChange(changed, isNew, oldLead);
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
			notifyPathChange(changed, isNew, oldLead);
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
			notifyPathChange(changed, isNew, oldLead);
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

		private void notifyPathChange(List<TreePath> changed, List<bool> isNew, TreePath oldLead)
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
		protected internal Color borderSelectionColor;

		public DefaultTreeCellRenderer()
		{
			setLeafIcon(getDefaultLeafIcon());
			setClosedIcon(getDefaultClosedIcon());
			setOpenIcon(getDefaultOpenIcon());
			setTextSelectionColor(UIManager.getColor("Tree.selectionForeground"));
			setTextNonSelectionColor(UIManager.getColor("Tree.textForeground"));
			setBackgroundSelectionColor(UIManager.getColor("Tree.selectionBackground"));
			setBackgroundNonSelectionColor(UIManager.getColor("Tree.textBackground"));
			setBorderSelectionColor(UIManager.getColor("Tree.selectionBorderColor"));
		}

		protected DefaultTreeCellRenderer(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : this() { }

		public virtual Icon getDefaultOpenIcon() => UIManager.getIcon("Tree.openIcon");
		public virtual Icon getDefaultClosedIcon() => UIManager.getIcon("Tree.closedIcon");
		public virtual Icon getDefaultLeafIcon() => UIManager.getIcon("Tree.leafIcon");
		public virtual void setOpenIcon(Icon newIcon) => openIcon = newIcon;
		public virtual Icon getOpenIcon() => openIcon;
		public virtual void setClosedIcon(Icon newIcon) => closedIcon = newIcon;
		public virtual Icon getClosedIcon() => closedIcon;
		public virtual void setLeafIcon(Icon newIcon) => leafIcon = newIcon;
		public virtual Icon getLeafIcon() => leafIcon;
		public virtual void setTextSelectionColor(Color newColor) => textSelectionColor = newColor;
		public virtual Color getTextSelectionColor() => textSelectionColor;
		public virtual void setTextNonSelectionColor(Color newColor) => textNonSelectionColor = newColor;
		public virtual Color getTextNonSelectionColor() => textNonSelectionColor;
		public virtual void setBackgroundSelectionColor(Color newColor) => backgroundSelectionColor = newColor;
		public virtual Color getBackgroundSelectionColor() => backgroundSelectionColor;
		public virtual void setBackgroundNonSelectionColor(Color newColor) => backgroundNonSelectionColor = newColor;
		public virtual Color getBackgroundNonSelectionColor() => backgroundNonSelectionColor;
		public virtual void setBorderSelectionColor(Color newColor) => borderSelectionColor = newColor;
		public virtual Color getBorderSelectionColor() => borderSelectionColor;

		public virtual Component getTreeCellRendererComponent(JTree tree, object value, bool sel, bool expanded, bool leaf, int row, bool hasFocus)
		{
			string stringValue = tree.convertValueToText(value, sel, expanded, leaf, row, hasFocus);
			this.hasFocus = hasFocus;
			setText(stringValue);
			setForeground(sel ? getTextSelectionColor() : getTextNonSelectionColor());
			if (!tree.isEnabled())
			{
				setEnabled(false);
			}
			else
			{
				setEnabled(true);
			}
			if (leaf) setIcon(getLeafIcon());
			else if (expanded) setIcon(getOpenIcon());
			else setIcon(getClosedIcon());
			setComponentOrientation(tree.getComponentOrientation());
			selected = sel;
			return this;
		}

		public override Color getBackground() => selected ? backgroundSelectionColor : base.getBackground();

		protected internal override void firePropertyChange(string propertyName, object oldValue, object newValue)
		{
			if (propertyName == "text" || ((propertyName == "font" || propertyName == "foreground") && oldValue != newValue && getClientProperty("html") != null))
			{
				base.firePropertyChange(propertyName, oldValue, newValue);
			}
		}

		public override void validate() { }
		public override void invalidate() { }
		public override void revalidate() { }
		public override void repaint(long tm, int x, int y, int width, int height) { }
		public override void repaint(Rectangle r) { }
		public override void repaint() { }
	}
}
