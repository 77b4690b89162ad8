// Stand-in for IKVM's Java class library (javax.swing.JTree): rows are the visible paths of the model in order
// (a node's children show while its path is expanded); selection goes through the tree selection model and is
// re-fired to the tree's TreeSelectionListeners; the screen shows the rows through the cell renderer.
using System.Collections.Generic;
using java.awt;
using java.awt.@event;
using javax.swing.@event;
using javax.swing.plaf;
using javax.swing.tree;

namespace javax.swing
{
	public class JTree : JComponent, Scrollable
	{
		public const string CELL_RENDERER_PROPERTY = "cellRenderer";
		public const string TREE_MODEL_PROPERTY = "model";
		public const string ROOT_VISIBLE_PROPERTY = "rootVisible";
		public const string SHOWS_ROOT_HANDLES_PROPERTY = "showsRootHandles";
		public const string SELECTION_MODEL_PROPERTY = "selectionModel";
		public const string VISIBLE_ROW_COUNT_PROPERTY = "visibleRowCount";

		protected internal TreeModel treeModel;
		protected internal TreeSelectionModel selectionModel;
		protected internal bool rootVisible = true;
		protected internal TreeCellRenderer cellRenderer;
		protected internal int rowHeight;
		protected internal bool showsRootHandles;
		protected internal int visibleRowCount = 20;
		protected internal bool editable;
		protected internal int toggleClickCount = 2;
		private bool scrollsOnExpand = true;
		private readonly HashSet<TreePath> expanded = new HashSet<TreePath>();
		private readonly List<TreeSelectionListener> selectionListeners = new List<TreeSelectionListener>();
		private readonly SelectionRelay selectionRelay;
		private readonly ModelHandler modelHandler;

		/// <summary>
		/// The default model here is a lone root labelled "JTree" with no children, unlike Swing,
		/// whose no-argument tree shows a sample root with colors, sports and food branches and
		/// their items.
		/// </summary>
		public JTree() : this(CreateSampleModel()) { }

		public JTree(TreeModel newModel)
		{
			selectionRelay = new SelectionRelay(this);
			modelHandler = new ModelHandler(this);
			setLayout(null);
			setSelectionModel(new DefaultTreeSelectionModel());
			cellRenderer = new DefaultTreeCellRenderer();
			setModel(newModel);
			setUI(new javax.swing.plaf.basic.BasicTreeUI());
			setBackground(UIManager.getColor("Tree.background"));
			setOpaque(true);
			InputMap keys = getInputMap(WHEN_FOCUSED);
			// Only the four plain arrow keys are bound here, unlike Swing's look and feel, which
			// also binds keys such as Home, End, Page Up and Page Down, and shift and control
			// variants that extend or move the selection.
			keys.put(KeyStroke.getKeyStroke(KeyEvent.VK_UP, 0), "selectPrevious");
			keys.put(KeyStroke.getKeyStroke(KeyEvent.VK_DOWN, 0), "selectNext");
			keys.put(KeyStroke.getKeyStroke(KeyEvent.VK_LEFT, 0), "selectParent");
			keys.put(KeyStroke.getKeyStroke(KeyEvent.VK_RIGHT, 0), "selectChild");
			getActionMap().put("selectPrevious", new KeyAction(this, 0));
			getActionMap().put("selectNext", new KeyAction(this, 1));
			getActionMap().put("selectParent", new KeyAction(this, 2));
			getActionMap().put("selectChild", new KeyAction(this, 3));
		}

		// The look and feel's tree keys: up and down move the selection a row; left collapses (or goes to the
		// parent), right expands (or goes to the first child).
		private sealed class KeyAction : AbstractAction
		{
			private readonly JTree tree;
			private readonly int kind;

			internal KeyAction(JTree tree, int kind)
			{
				this.tree = tree;
				this.kind = kind;
			}

			public override void actionPerformed(ActionEvent e)
			{
				int count = tree.getRowCount();
				if (count == 0) return;
				TreePath lead = tree.getLeadSelectionPath();
				int row = tree.getRowForPath(lead);
				switch (kind)
				{
					case 0:
					case 1:
						{
							int target = row < 0 ? 0 : System.Math.Max(0, System.Math.Min(count - 1, row + (kind == 0 ? -1 : 1)));
							tree.setSelectionRow(target);
							tree.scrollRowToVisible(target);
							break;
						}
					case 2:
						if (lead == null) return;
						if (tree.isExpanded(lead) && !tree.getModel().isLeaf(lead.getLastPathComponent())) tree.collapsePath(lead);
						else if (lead.getParentPath() != null && (tree.isRootVisible() || lead.getPathCount() > 2)) tree.setSelectionPath(lead.getParentPath());
						break;
					case 3:
						if (lead == null) return;
						if (tree.getModel().isLeaf(lead.getLastPathComponent())) return;
						if (!tree.isExpanded(lead)) tree.expandPath(lead);
						else if (row + 1 < count) tree.setSelectionRow(row + 1);
						break;
				}
			}
		}

		public JTree(TreeNode root) : this(root, false) { }
		public JTree(TreeNode root, bool asksAllowsChildren) : this(new DefaultTreeModel(root, asksAllowsChildren)) { }
		/// <summary>
		/// Each array element becomes one leaf child of a hidden root, unlike Swing, whose array,
		/// Vector and Hashtable constructors turn nested arrays, Vectors and Hashtables into
		/// branches with their own children.
		/// </summary>
		public JTree(object[] value) : this(CreateTreeModel(value)) { setRootVisible(false); setShowsRootHandles(true); }
		public JTree(java.util.Vector value) : this(CreateTreeModel(VectorItems(value))) { setRootVisible(false); setShowsRootHandles(true); }

		protected JTree(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : this() { }

		private static object[] VectorItems(java.util.Vector v)
		{
			object[] items = new object[v.size()];
			for (int i = 0; i < items.Length; i++) items[i] = v.elementAt(i);
			return items;
		}

		private static TreeModel CreateSampleModel() => new DefaultTreeModel(new DefaultMutableTreeNode("JTree"));

		private static TreeModel CreateTreeModel(object[] value)
		{
			DefaultMutableTreeNode root = new DefaultMutableTreeNode("root");
			foreach (object o in value) root.add(new DefaultMutableTreeNode(o, false));
			return new DefaultTreeModel(root, false);
		}

		public virtual TreeUI getUI() => (TreeUI)ui;
		public virtual void setUI(TreeUI ui) => base.setUI(ui);
		/// <summary>
		/// The body is empty in this stub, unlike Swing, which fetches a fresh TreeUI from the
		/// UIManager for the current look and feel and installs it.
		/// </summary>
		public override void updateUI() { }
		public override string getUIClassID() => "TreeUI";

		// ---- model ----

		public virtual TreeModel getModel() => treeModel;

		public virtual void setModel(TreeModel newModel)
		{
			clearSelection();
			TreeModel old = treeModel;
			old?.removeTreeModelListener(modelHandler);
			treeModel = newModel;
			expanded.Clear();
			if (newModel != null)
			{
				newModel.addTreeModelListener(modelHandler);
				object root = newModel.getRoot();
				if (root != null && !newModel.isLeaf(root)) expanded.Add(new TreePath(root));
			}
			firePropertyChange(TREE_MODEL_PROPERTY, old, newModel);
			revalidate();
			repaint();
		}

		public virtual bool isRootVisible() => rootVisible;

		public virtual void setRootVisible(bool rootVisible)
		{
			bool old = this.rootVisible;
			this.rootVisible = rootVisible;
			firePropertyChange(ROOT_VISIBLE_PROPERTY, old, rootVisible);
			revalidate();
		}

		public virtual bool getShowsRootHandles() => showsRootHandles;

		public virtual void setShowsRootHandles(bool newValue)
		{
			bool old = showsRootHandles;
			showsRootHandles = newValue;
			firePropertyChange(SHOWS_ROOT_HANDLES_PROPERTY, old, newValue);
			revalidate();
		}

		public virtual int getRowHeight() => rowHeight;

		public virtual void setVisibleRowCount(int newCount)
		{
			int old = visibleRowCount;
			visibleRowCount = newCount;
			firePropertyChange(VISIBLE_ROW_COUNT_PROPERTY, old, newCount);
		}

		public virtual bool isEditable() => editable;
		/// <summary>
		/// Only the flag and its property change are kept here; no cell editor is set up, unlike
		/// Swing, where an editable tree can start editing a node.
		/// </summary>
		public virtual void setEditable(bool flag) { bool old = editable; editable = flag; firePropertyChange("editable", old, flag); }

		public virtual TreeCellRenderer getCellRenderer() => cellRenderer;

		public virtual void setCellRenderer(TreeCellRenderer x)
		{
			TreeCellRenderer old = cellRenderer;
			cellRenderer = x;
			firePropertyChange(CELL_RENDERER_PROPERTY, old, x);
			revalidate();
			repaint();
		}

		public virtual string convertValueToText(object value, bool selected, bool expanded, bool leaf, int row, bool hasFocus) => value?.ToString() ?? "";

		// ---- rows ----

		private List<TreePath> Rows()
		{
			List<TreePath> rows = new List<TreePath>();
			object root = treeModel?.getRoot();
			if (root == null) return rows;
			TreePath rootPath = new TreePath(root);
			if (rootVisible) rows.Add(rootPath);
			if (!rootVisible || expanded.Contains(rootPath)) AddChildren(rootPath, rows);
			return rows;
		}

		private void AddChildren(TreePath parent, List<TreePath> rows)
		{
			object node = parent.getLastPathComponent();
			int count = treeModel.getChildCount(node);
			for (int i = 0; i < count; i++)
			{
				TreePath child = parent.pathByAddingChild(treeModel.getChild(node, i));
				rows.Add(child);
				if (expanded.Contains(child)) AddChildren(child, rows);
			}
		}

		public virtual int getRowCount() => Rows().Count;

		public virtual TreePath getPathForRow(int row)
		{
			List<TreePath> rows = Rows();
			return row >= 0 && row < rows.Count ? rows[row] : null;
		}

		public virtual int getRowForPath(TreePath path) => path == null ? -1 : Rows().IndexOf(path);

		private sealed class Mapper : java.lang.Object, RowMapper
		{
			private readonly JTree tree;
			internal Mapper(JTree tree) { this.tree = tree; }

			public int[] getRowsForPaths(TreePath[] paths)
			{
				if (paths == null) return null;
				List<TreePath> rows = tree.Rows();
				int[] result = new int[paths.Length];
				for (int i = 0; i < paths.Length; i++) result[i] = paths[i] == null ? -1 : rows.IndexOf(paths[i]);
				return result;
			}
		}

		public virtual bool isExpanded(TreePath path)
		{
			if (path == null) return false;
			for (TreePath p = path; p != null; p = p.getParentPath())
			{
				if (!expanded.Contains(p)) return false;
			}
			return true;
		}

		public virtual bool isExpanded(int row) => isExpanded(getPathForRow(row));

		public virtual void makeVisible(TreePath path)
		{
			TreePath parent = path?.getParentPath();
			if (parent != null) expandPath(parent);
		}

		/// <summary>
		/// Expanding and collapsing only change the expanded set here: no TreeWillExpandListener or
		/// TreeExpansionListener is told, unlike Swing, which fires both before and after each
		/// change and lets a will-expand listener veto it.
		/// </summary>
		public virtual void expandPath(TreePath path)
		{
			if (path == null || treeModel == null || treeModel.isLeaf(path.getLastPathComponent())) return;
			bool changed = false;
			for (TreePath p = path; p != null; p = p.getParentPath())
			{
				if (expanded.Add(p)) changed = true;
			}
			if (changed)
			{
				revalidate();
				repaint();
			}
		}

		public virtual void expandRow(int row) => expandPath(getPathForRow(row));

		public virtual void collapsePath(TreePath path)
		{
			if (path != null && expanded.Remove(path))
			{
				revalidate();
				repaint();
			}
		}

		// ---- selection ----

		public virtual TreeSelectionModel getSelectionModel() => selectionModel;

		public virtual void setSelectionModel(TreeSelectionModel selectionModel)
		{
			if (selectionModel == null) selectionModel = new EmptySelectionModel();
			TreeSelectionModel old = this.selectionModel;
			old?.removeTreeSelectionListener(selectionRelay);
			this.selectionModel = selectionModel;
			selectionModel.setRowMapper(new Mapper(this));
			selectionModel.addTreeSelectionListener(selectionRelay);
			firePropertyChange(SELECTION_MODEL_PROPERTY, old, selectionModel);
		}

		private sealed class EmptySelectionModel : DefaultTreeSelectionModel
		{
			public override void setSelectionPaths(TreePath[] pPaths) { }
			public override void addSelectionPaths(TreePath[] paths) { }
			public override void removeSelectionPaths(TreePath[] paths) { }
		}

		public virtual void addTreeSelectionListener(TreeSelectionListener tsl) { if (tsl != null) lock (selectionListeners) selectionListeners.Add(tsl); }
		public virtual void removeTreeSelectionListener(TreeSelectionListener tsl) { lock (selectionListeners) selectionListeners.Remove(tsl); }
		public virtual TreeSelectionListener[] getTreeSelectionListeners() { lock (selectionListeners) return selectionListeners.ToArray(); }

		protected internal virtual void fireValueChanged(TreeSelectionEvent e)
		{
			TreeSelectionListener[] copy = getTreeSelectionListeners();
			for (int i = copy.Length - 1; i >= 0; i--) copy[i].valueChanged(e);
		}

		private sealed class SelectionRelay : java.lang.Object, TreeSelectionListener
		{
			private readonly JTree tree;
			internal SelectionRelay(JTree tree) { this.tree = tree; }

			public void valueChanged(TreeSelectionEvent e)
			{
				tree.fireValueChanged(new TreeSelectionEvent(tree, e.getPaths(), AddedFlags(e), e.getOldLeadSelectionPath(), e.getNewLeadSelectionPath()));
				tree.repaint();
			}

			private static bool[] AddedFlags(TreeSelectionEvent e)
			{
				TreePath[] paths = e.getPaths();
				bool[] flags = new bool[paths.Length];
				for (int i = 0; i < paths.Length; i++) flags[i] = e.isAddedPath(paths[i]);
				return flags;
			}
		}

		public virtual void setSelectionPath(TreePath path)
		{
			if (path != null && scrollsOnExpand) makeVisible(path);
			selectionModel.setSelectionPath(path);
		}

		public virtual void setSelectionPaths(TreePath[] paths) => selectionModel.setSelectionPaths(paths);

		public virtual void setSelectionRow(int row) => setSelectionRows(new int[] { row });

		public virtual void setSelectionRows(int[] rows)
		{
			if (rows == null) return;
			List<TreePath> paths = new List<TreePath>();
			foreach (int r in rows)
			{
				TreePath p = getPathForRow(r);
				if (p != null) paths.Add(p);
			}
			setSelectionPaths(paths.ToArray());
		}

		public virtual void addSelectionPath(TreePath path) => selectionModel.addSelectionPath(path);
		public virtual void addSelectionPaths(TreePath[] paths) => selectionModel.addSelectionPaths(paths);
		public virtual void removeSelectionPath(TreePath path) => selectionModel.removeSelectionPath(path);
		public virtual TreePath getSelectionPath() => selectionModel.getSelectionPath();
		public virtual TreePath[] getSelectionPaths() => selectionModel.getSelectionPaths();
		public virtual int[] getSelectionRows() => selectionModel.getSelectionRows();
		public virtual int getSelectionCount() => selectionModel.getSelectionCount();
		public virtual int getMinSelectionRow() => selectionModel.getMinSelectionRow();
		public virtual int getMaxSelectionRow() => selectionModel.getMaxSelectionRow();
		public virtual int getLeadSelectionRow() => getRowForPath(getLeadSelectionPath());
		public virtual TreePath getLeadSelectionPath() => selectionModel.getLeadSelectionPath();
		public virtual bool isPathSelected(TreePath path) => selectionModel.isPathSelected(path);
		public virtual bool isRowSelected(int row) => selectionModel.isRowSelected(row);
		public virtual bool isSelectionEmpty() => selectionModel.isSelectionEmpty();
		public virtual void clearSelection() => selectionModel?.clearSelection();

		// ---- geometry ----

		private int RowHeightOrDefault()
		{
			if (rowHeight > 0) return rowHeight;
			Rectangle first = getRowCount() > 0 ? getRowBounds(0) : null;
			return first != null && first.height > 0 ? first.height : javax.swing.plaf.basic.TextMeasure.Height(javax.swing.plaf.basic.TextMeasure.Metrics(this)) + 2;
		}

		public virtual Rectangle getPathBounds(TreePath path) => getUI()?.getPathBounds(this, path);
		public virtual Rectangle getRowBounds(int row) => getPathBounds(getPathForRow(row));

		public virtual TreePath getPathForLocation(int x, int y)
		{
			TreePath closest = getClosestPathForLocation(x, y);
			if (closest == null) return null;
			Rectangle r = getPathBounds(closest);
			return r != null && x >= r.x && x < r.x + r.width && y >= r.y && y < r.y + r.height ? closest : null;
		}

		public virtual TreePath getClosestPathForLocation(int x, int y) => getUI()?.getClosestPathForLocation(this, x, y);

		public virtual void scrollPathToVisible(TreePath path)
		{
			if (path == null) return;
			makeVisible(path);
			Rectangle bounds = getPathBounds(path);
			if (bounds != null) scrollRectToVisible(bounds);
		}

		public virtual void scrollRowToVisible(int row) => scrollPathToVisible(getPathForRow(row));

		public virtual Dimension getPreferredScrollableViewportSize()
		{
			int width = getPreferredSize().width;
			return new Dimension(width, visibleRowCount * RowHeightOrDefault());
		}

		/// <summary>
		/// The vertical step is always one whole row height here, unlike Swing, which scrolls only
		/// as far as needed to line the next or previous row up with the edge of the visible area,
		/// often less than a full row.
		/// </summary>
		public virtual int getScrollableUnitIncrement(Rectangle visibleRect, int orientation, int direction) => orientation == SwingConstants.VERTICAL ? RowHeightOrDefault() : 4;
		public virtual int getScrollableBlockIncrement(Rectangle visibleRect, int orientation, int direction) => orientation == SwingConstants.VERTICAL ? visibleRect.height : visibleRect.width;
		public virtual bool getScrollableTracksViewportWidth() => getParent() is JViewport vp && vp.getWidth() > getPreferredSize().width;
		public virtual bool getScrollableTracksViewportHeight() => getParent() is JViewport vp && vp.getHeight() > getPreferredSize().height;

		// ---- model changes keep expansion and selection in step ----

		private sealed class ModelHandler : java.lang.Object, TreeModelListener
		{
			private readonly JTree tree;
			internal ModelHandler(JTree tree) { this.tree = tree; }

			public void treeNodesChanged(TreeModelEvent e) { tree.revalidate(); tree.repaint(); }
			public void treeNodesInserted(TreeModelEvent e) { tree.revalidate(); tree.repaint(); }

			public void treeNodesRemoved(TreeModelEvent e)
			{
				TreePath parent = e.getTreePath();
				object[] children = e.getChildren();
				if (parent != null && children != null)
				{
					foreach (object child in children)
					{
						TreePath removed = parent.pathByAddingChild(child);
						tree.expanded.RemoveWhere(p => removed.isDescendant(p));
						TreePath[] selected = tree.getSelectionPaths();
						if (selected != null)
						{
							List<TreePath> gone = new List<TreePath>();
							foreach (TreePath s in selected)
							{
								if (removed.isDescendant(s)) gone.Add(s);
							}
							if (gone.Count > 0) tree.selectionModel.removeSelectionPaths(gone.ToArray());
						}
					}
				}
				tree.revalidate();
				tree.repaint();
			}

			public void treeStructureChanged(TreeModelEvent e)
			{
				TreePath parent = e.getTreePath();
				if (parent == null || parent.getPathCount() == 1)
				{
					tree.expanded.Clear();
					tree.clearSelection();
					object root = tree.treeModel?.getRoot();
					if (root != null && !tree.treeModel.isLeaf(root)) tree.expanded.Add(new TreePath(root));
				}
				else
				{
					tree.expanded.RemoveWhere(p => parent.isDescendant(p) && !p.equals(parent));
					TreePath[] selected = tree.getSelectionPaths();
					if (selected != null)
					{
						List<TreePath> gone = new List<TreePath>();
						foreach (TreePath s in selected)
						{
							if (parent.isDescendant(s) && !s.equals(parent)) gone.Add(s);
						}
						if (gone.Count > 0) tree.selectionModel.removeSelectionPaths(gone.ToArray());
					}
				}
				tree.revalidate();
				tree.repaint();
			}
		}

		// ---- mouse: the look and feel's tree listener selects on press and toggles on the toggle click count ----

		protected internal override void processMouseEvent(MouseEvent e)
		{
			if (e.getID() == MouseEvent.MOUSE_PRESSED && isEnabled() && SwingUtilities.isLeftMouseButton(e))
			{
				TreePath path = getClosestPathForLocation(e.getX(), e.getY());
				Rectangle bounds = path != null ? getPathBounds(path) : null;
				if (bounds != null && e.getY() >= bounds.y && e.getY() < bounds.y + bounds.height)
				{
					if (isRequestFocusEnabled()) requestFocus();
					if (e.getX() < bounds.x && !treeModel.isLeaf(path.getLastPathComponent()))
					{
						if (isExpanded(path)) collapsePath(path);
						else expandPath(path);
					}
					else
					{
						// Control-click toggles a single path, but shift is not read, so a
						// shift-click selects just the clicked path, unlike Swing's tree UI, where
						// shift extends the selection over the range of rows from the anchor.
						if ((e.getModifiers() & InputEvent.CTRL_MASK) != 0)
						{
							if (isPathSelected(path)) removeSelectionPath(path);
							else addSelectionPath(path);
						}
						else
						{
							setSelectionPath(path);
						}
						if (toggleClickCount > 0 && e.getClickCount() == toggleClickCount && !treeModel.isLeaf(path.getLastPathComponent()))
						{
							if (isExpanded(path)) collapsePath(path);
							else expandPath(path);
						}
					}
				}
			}
			base.processMouseEvent(e);
		}

		// ---- painting and screen ----

		private Component RendererFor(TreePath path, int row)
		{
			object value = path.getLastPathComponent();
			// Focus is always passed to the renderer as false here, unlike Swing's tree UI, which
			// passes true for the lead row while the tree has focus, so the renderer never draws
			// its focus border.
			return cellRenderer?.getTreeCellRendererComponent(this, value, isPathSelected(path), isExpanded(path), treeModel.isLeaf(value), row, false);
		}

		protected override void paintComponent(Graphics g)
		{
			base.paintComponent(g);
			List<TreePath> rows = Rows();
			// Rows are painted by the tree itself and only through the renderer, without the
			// connecting lines and expand or collapse handles that Swing's tree UI draws next to
			// each row.
			List<Rectangle> boxes = ui is javax.swing.plaf.basic.BasicTreeUI basic ? basic.RowBoxes(this) : null;
			for (int i = 0; i < rows.Count; i++)
			{
				Rectangle r = boxes != null && i < boxes.Count ? boxes[i] : getPathBounds(rows[i]);
				Component c = RendererFor(rows[i], i);
				if (r == null || c == null) continue;
				c.setBounds(0, 0, r.width, r.height);
				Graphics cg = g.create(r.x, r.y, r.width, r.height);
				try
				{
					c.paint(cg);
				}
				finally
				{
					cg.dispose();
				}
			}
		}

		internal override string PictureText()
		{
			List<TreePath> rows = Rows();
			if (rows.Count == 0) return null;
			List<string> lines = new List<string>();
			int baseDepth = rootVisible ? 1 : 2;
			for (int i = 0; i < rows.Count; i++)
			{
				TreePath path = rows[i];
				Component c = RendererFor(path, i);
				string text = c?.PictureText() ?? convertValueToText(path.getLastPathComponent(), false, false, true, i, false);
				string indent = new string(' ', 2 * (path.getPathCount() - baseDepth));
				lines.Add(indent + (isPathSelected(path) ? "*" : "") + text);
			}
			return string.Join("\n", lines);
		}
	}
}
