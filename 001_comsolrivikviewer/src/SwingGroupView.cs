/*
 * Shows a report's group structure as a Swing tree inside a navigation panel. Init stores the
 * render data and starts a GroupTreeLoader. CreateGroupTree queues a TreeBuildTask on the Swing
 * event thread, which builds the node hierarchy with BuildNodes, creates the JTree, installs
 * listeners and adds it to this panel. Selection changes and mouse events record the selected node
 * and row in fields shared with ShowGroupTask, DrillDownListener and TreeKeyHandler. Nodes are
 * then forwarded to the navigation view or opened as subreports. The suppressSelection flag lets
 * the mouse handler clear the selection without the usual handling.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using com.solrivik.viewer;
using com.solrivik.viewer.archive;
using com.solrivik.viewer.customui;
using com.solrivik.viewer.i18n;
using ikvm.runtime;
using IKVM.Attributes;
using IKVM.Runtime;
using java.awt;
using java.awt.@event;
using java.beans;
using java.lang;
using java.util;
using javax.swing;
using javax.swing.@event;
using javax.swing.tree;

namespace com.solrivik.viewer
{
	[Serializable]
	[SourceFile("SourceFile")]
	[Implements(new string[] { "com.solrivik.viewer.GroupView", "javax.swing.event.TreeSelectionListener" })]
	public class SwingGroupView : JPanel, ViewerComponent, EventListener, NavigationTab, GroupView, TreeSelectionListener
	{
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static javax.swing.ImageIcon ICON_GROUP;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static javax.swing.ImageIcon ICON_GROUP_EXPANDED;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static javax.swing.ImageIcon ICON_MAGNIFIER;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static javax.swing.ImageIcon ICON_ROOT;

		private RenderData renderData;

		// Tree row of the last selected group node. It is set to -1 when the string root label is
		// chosen and is 0 before any selection. TreeKeyHandler uses it to restore the selection.
		private int selectedRow;

		// Turns on the drill-down popup menu. When combined with archive render data, it also
		// stops a style-3 node from opening on mouse release.
		private bool drillDownEnabled;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private SwingNavigationView navigation;

		private GroupTreeLoader loader;

		private GroupTreeNode selectedNode;

		// While true, valueChanged returns immediately; the mouse handler sets it around
		// programmatic selection clears.
		private bool suppressSelection;

		// Size to apply once the tree is built; TreeBuildTask clears it after use, so later builds
		// update the divider location instead.
		private java.awt.Dimension preferredSize;

		// Set by TreeBuildTask and null until the first build runs, so AddTreeListeners and
		// TreeMouseHandler depend on that build having happened.
		private JTree tree;

		[LineNumberTable(new byte[]
		{
			159, 125, 101, 111, 111, 111
		})]
		static SwingGroupView()
		{
			ICON_ROOT = ViewerUtils.GetImageIcon("rootnode.gif");
			ICON_MAGNIFIER = ViewerUtils.GetImageIcon("groupnode_magnifier.gif");
			ICON_GROUP_EXPANDED = ViewerUtils.GetImageIcon("groupnodeexp.gif");
			ICON_GROUP = ViewerUtils.GetImageIcon("groupnode.gif");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void InitializeStatics()
		{
		}

		/// <summary>
		/// The tree itself is built later by TreeBuildTask, which fills the panel's centre. A
		/// non-null size is applied once the tree is built.
		/// </summary>
		public SwingGroupView(SwingNavigationView navigationView, Dimension size, bool drillDown)
			: base(new BorderLayout())
		{
			navigation = navigationView;
			preferredSize = size;
			drillDownEnabled = drillDown;
		}

		[HideFromJava]
		string NavigationTab.getName()
		{
			return getName();
		}

		[LineNumberTable(49)]
		internal static Dimension SetPreferredSize(SwingGroupView view, Dimension dimension)
		{
			return view.preferredSize = dimension;
		}

		[LineNumberTable(49)]
		internal static JTree SetTree(SwingGroupView view, JTree jTree)
		{
			return view.tree = jTree;
		}

		[LineNumberTable(49)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void AddNodes(SwingGroupView view, DefaultMutableTreeNode defaultMutableTreeNode, GroupTreeNode[] nodes)
		{
			view.BuildNodes(defaultMutableTreeNode, nodes);
		}

		[LineNumberTable(new byte[]
		{
			160, 92, 108
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void ShowNode(GroupTreeNode node)
		{
			// Also receives null to clear the view and GroupTreeNode.Empty when the root label is
			// selected.
			navigation.RelayHit(node);
		}

		[LineNumberTable(182)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual JTree CreateTree(DefaultMutableTreeNode defaultMutableTreeNode)
		{
			// Overridable factory; TreeBuildTask calls it with the freshly built root and stores
			// the result as the tree.
			return new JTree(defaultMutableTreeNode);
		}

		[LineNumberTable(49)]
		internal static JTree GetTree(SwingGroupView view)
		{
			return view.tree;
		}

		[LineNumberTable(49)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void RunInitListeners(SwingGroupView view)
		{
			view.AddTreeListeners();
		}

		[LineNumberTable(49)]
		internal static Dimension GetPreferredSize(SwingGroupView view)
		{
			return view.preferredSize;
		}

		[LineNumberTable(49)]
		internal static SwingNavigationView GetNavigation(SwingGroupView view)
		{
			return view.navigation;
		}

		[LineNumberTable(49)]
		internal static int GetSelectedRow(SwingGroupView view)
		{
			return view.selectedRow;
		}

		[LineNumberTable(new byte[]
		{
			160, 101, 114, 156
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void NotifyReportViewer(GroupTreeNode node)
		{
			// Opens the node as a subreport only when the report view has a viewer; otherwise the
			// request is dropped.
			if (navigation.GetReportView().GetReportViewer() != null)
			{
				navigation.GetReportView().GetSwingReportViewer().OpenSubreport(node, renderData);
			}
		}

		[LineNumberTable(49)]
		internal static GroupTreeNode GetSelectedNode(SwingGroupView view)
		{
			return view.selectedNode;
		}

		[LineNumberTable(new byte[]
		{
			160, 75, 108
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void ShowError(System.Exception t)
		{
			navigation.ShowError(t);
		}

		[LineNumberTable(new byte[]
		{
			160, 112, 103, 129, 98, 110, 106, 106, 100, 118, 
			117, 102, 131, 104, 138, 106, 108, 134, 140, 99, 
			117, 130, 104, 104, 227, 42, 233, 89
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void BuildNodes(DefaultMutableTreeNode defaultMutableTreeNode, GroupTreeNode[] arr)
		{
			// A null or empty list leaves the root without a label or children.
			if (arr == null || arr.Length == 0)
			{
				return;
			}
			// The list is a flat pre-order walk in which each node's kind is its depth, and the
			// first entry only supplies the root's label. defaultMutableTreeNode2 is the last node
			// added and num is its depth.
			DefaultMutableTreeNode defaultMutableTreeNode2 = defaultMutableTreeNode;
			defaultMutableTreeNode.setUserObject(arr[0].GetTitle());
			int num = (sbyte)arr[0].GetKind();
			for (int i = 1; i < arr.Length; i++)
			{
				GroupTreeNode node = arr[i];
				// A node may be at most one level deeper than the previous one and never shallower
				// than 1. On violation the error is shown and every child added so far is removed.
				// Because of the sbyte cast, kinds above 127 become negative and fail here.
				if ((sbyte)node.GetKind() > num + 1 || (sbyte)node.GetKind() < 1)
				{
					ShowError(new ViewerException(Localizer.GetString("grouptree.wrong_node_order")));
					defaultMutableTreeNode.removeAllChildren();
					break;
				}
				DefaultMutableTreeNode newChild = new DefaultMutableTreeNode(node);
				// For the same or a shallower depth, climb from the last node to the ancestor at
				// the new depth, then one more step to its parent. Example with kinds 0,1,2,2,1:
				// the second 2 climbs to the first 1, and the last 1 climbs to the depth-1 node
				// and then to the root.
				if ((sbyte)node.GetKind() <= num)
				{
					while ((sbyte)node.GetKind() < num)
					{
						defaultMutableTreeNode2 = (DefaultMutableTreeNode)(object)defaultMutableTreeNode2.getParent();
						num--;
					}
					defaultMutableTreeNode2 = (DefaultMutableTreeNode)(object)defaultMutableTreeNode2.getParent();
				}
				// Reached when a node's kind equals the root's, because the climb then steps past
				// the root; unlike the order error, children added earlier are kept.
				if (defaultMutableTreeNode2 == null)
				{
					ShowError(new ViewerException(Localizer.GetString("grouptree.parent_not_found")));
					break;
				}
				defaultMutableTreeNode2.add(newChild);
				num = (sbyte)node.GetKind();
				defaultMutableTreeNode2 = newChild;
			}
		}

		[LineNumberTable(new byte[]
		{
			160, 149, 168, 102, 149, 236, 69, 168, 104, 172, 
			108
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AddTreeListeners()
		{
			// The popup with its single drill-down item is wired in only when drill-down is on;
			// selection listening is added in every case.
			if (drillDownEnabled)
			{
				JPopupMenu jPopupMenu = new JPopupMenu();
				JMenuItem jMenuItem = new JMenuItem(Localizer.GetString("grouptree.drilldown"));
				jMenuItem.addActionListener(new DrillDownListener(this));
				jPopupMenu.add(jMenuItem);
				TreeMouseHandler mouseHandler = new TreeMouseHandler(this, jPopupMenu);
				tree.addMouseListener(mouseHandler);
			}
			tree.addTreeSelectionListener(this);
		}

		[LineNumberTable(new byte[]
		{
			42, 103, 119, 108
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void Init(RenderData rd)
		{
			// Render data is stored first so NotifyReportViewer and the mouse handler can read it.
			renderData = rd;
			loader = new GroupTreeLoader(navigation.GetReportView(), this);
			loader.StartLoading(false);
		}

		public virtual void Reload()
		{
		}

		[LineNumberTable(new byte[]
		{
			159, 114, 99, 237, 125
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void CreateGroupTree(GroupTreeNode[] arr, bool b)
		{
			bool flag = b;
			bool clear = flag;
			// The tree is built later on the Swing event thread via invokeLater; with b true the
			// panel's current content is removed first.
			SwingUtilities.invokeLater(new TreeBuildTask(this, clear, arr));
		}

		public virtual RenderData GetReportData()
		{
			return renderData;
		}

		[LineNumberTable(new byte[]
		{
			160, 176, 104, 225, 69, 113, 109, 113, 235, 69, 
			121, 109, 107, 137, 199, 108, 167, byte.MaxValue, 28, 70, 
			107, 107
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void valueChanged(TreeSelectionEvent tse)
		{
			// Set by TreeMouseHandler while it clears the selection, so that clearing neither
			// shows nor forgets a node here.
			if (suppressSelection)
			{
				return;
			}
			DefaultMutableTreeNode defaultMutableTreeNode = (DefaultMutableTreeNode)(object)tse.getPath().getLastPathComponent();
			// Group nodes are stored and shown later through ShowGroupTask. The string root label
			// shows GroupTreeNode.Empty and sets the row to -1. Any other object clears the shown
			// node, the tree selection and the stored node, leaving selectedRow as it was.
			if (defaultMutableTreeNode.getUserObject() is GroupTreeNode)
			{
				selectedNode = (GroupTreeNode)(object)defaultMutableTreeNode.getUserObject();
				SwingUtilities.invokeLater(new ShowGroupTask(this));
				selectedRow = tree.getRowForPath(tse.getPath());
			}
			else if (defaultMutableTreeNode.getUserObject() is string)
			{
				ShowNode(GroupTreeNode.Empty);
				selectedRow = -1;
			}
			else
			{
				ShowNode(null);
				tree.setSelectionPath(null);
				selectedNode = null;
			}
			// The cell renderer is sent the current selectedRow as an "index" property change,
			// with the old value fixed at 0, and the tree is then invalidated and repainted.
			PropertyChangeListener propertyChangeListener = (PropertyChangeListener)(object)tree.getCellRenderer();
			object source = tree;
			string name = "index";
			object oldValue = new Integer(0);
			object newValue = new Integer(selectedRow);
			propertyChangeListener.propertyChange(new PropertyChangeEvent(source, name, oldValue, newValue));
			tree.invalidate();
			tree.repaint();
		}

		public virtual Component GetComponent()
		{
			return this;
		}

		[LineNumberTable(49)]
		internal static bool SetSuppressSelection(SwingGroupView view, bool suppress)
		{
			return view.suppressSelection = suppress;
		}

		[LineNumberTable(49)]
		internal static GroupTreeNode SetSelectedNode(SwingGroupView view, GroupTreeNode node)
		{
			return view.selectedNode = node;
		}

		[LineNumberTable(49)]
		internal static RenderData GetRenderData(SwingGroupView view)
		{
			return view.renderData;
		}

		[LineNumberTable(49)]
		internal static bool IsDrillDownEnabled(SwingGroupView view)
		{
			return view.drillDownEnabled;
		}

		[HideFromJava]
		protected SwingGroupView(SerializationInfo serializationInfo, StreamingContext streamingContext)
			: base(serializationInfo, streamingContext)
		{
		}

		// Installed only when drill-down is on: left clicks reselect or clear rows, and releases
		// open style-3 nodes or show the popup.
		[InnerClass(null, default(Modifiers))]
		[SourceFile("SourceFile")]
		internal sealed class TreeMouseHandler : MouseAdapter
		{
			internal JPopupMenu menu;

			[Modifiers(Modifiers.Private | Modifiers.Final)]
			private SwingGroupView view;

			[LineNumberTable(new byte[]
			{
				160, 219, 111, 103
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal TreeMouseHandler(SwingGroupView groupView, JPopupMenu popupMenu)
			{
				view = groupView;
				menu = popupMenu;
			}

			[LineNumberTable(new byte[]
			{
				160, 240, 108, 125, 99, 109, 113, 109, 179, 109, 
				113, 109, 141, 236, 69, 171, 103
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override void mouseClicked(MouseEvent mouseEvent)
			{
				// Left button (1). Clearing the selection silently before setting it again makes
				// valueChanged run even when the already selected row is clicked, because JTree
				// fires no event for an unchanged selection.
				if (mouseEvent.getButton() == 1)
				{
					TreePath pathForLocation = SwingGroupView.GetTree(view).getPathForLocation(mouseEvent.getX(), mouseEvent.getY());
					if (pathForLocation != null)
					{
						SwingGroupView.SetSuppressSelection(view, true);
						SwingGroupView.GetTree(view).setSelectionPath(null);
						SwingGroupView.SetSuppressSelection(view, false);
						SwingGroupView.GetTree(view).setSelectionPath(pathForLocation);
					}
					else
					{
						// A click on empty space clears the selection without valueChanged, then
						// clears the stored node and the shown node directly.
						SwingGroupView.SetSuppressSelection(view, true);
						SwingGroupView.GetTree(view).setSelectionPath(null);
						SwingGroupView.SetSuppressSelection(view, false);
						SwingGroupView.SetSelectedNode(view, null);
						view.ShowNode(null);
						view.repaint();
					}
				}
				base.mouseClicked(mouseEvent);
			}

			[LineNumberTable(new byte[]
			{
				161, 14, 125, 102, 172, 112, 119, 180, 127, 0, 
				152, 169, 114, 253, 69
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override void mouseReleased(MouseEvent mouseEvent)
			{
				// Runs for every mouse button, unlike mouseClicked.
				TreePath pathForLocation = SwingGroupView.GetTree(view).getPathForLocation(mouseEvent.getX(), mouseEvent.getY());
				if (pathForLocation != null)
				{
					DefaultMutableTreeNode defaultMutableTreeNode = (DefaultMutableTreeNode)(object)pathForLocation.getLastPathComponent();
					if (defaultMutableTreeNode.getUserObject() is GroupTreeNode)
					{
						SwingGroupView.SetSelectedNode(view, (GroupTreeNode)defaultMutableTreeNode.getUserObject());
						// Style-3 nodes open as a subreport on release of any button, unless the
						// data is archive data with drill-down on. Other nodes show the popup on
						// right-button (3) release, but never for archive data.
						if ((sbyte)SwingGroupView.GetSelectedNode(view).GetStyle() == 3)
						{
							if (!(SwingGroupView.GetRenderData(view) is ArchiveRenderData) || !SwingGroupView.IsDrillDownEnabled(view))
							{
								view.NotifyReportViewer(SwingGroupView.GetSelectedNode(view));
							}
						}
						else if (mouseEvent.getButton() == 3 && !(SwingGroupView.GetRenderData(view) is ArchiveRenderData))
						{
							menu.show(mouseEvent.getComponent(), mouseEvent.getX(), mouseEvent.getY());
						}
					}
				}
			}
		}
	}
}
