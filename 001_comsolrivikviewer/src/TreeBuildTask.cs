/*
 * Builds the group tree on the Swing event thread. It optionally clears the panel, turns the flat
 * node list into a DefaultMutableTreeNode hierarchy, creates and configures the JTree, wraps it in
 * a scroll pane and adds it to the view. The key handler it installs reaches the view through
 * GetView. A pending preferred size is applied once and then cleared; without one, the report
 * view's divider location is updated instead.
 */
using System.Runtime.CompilerServices;
using com.solrivik.viewer.customui;
using ikvm.@internal;
using ikvm.runtime;
using IKVM.Attributes;
using IKVM.Runtime;
using java.awt.@event;
using java.lang;
using javax.swing;
using javax.swing.tree;

namespace com.solrivik.viewer
{
	[SourceFile("SourceFile")]
	[InnerClass(null, default(Modifiers))]
	[Modifiers(Modifiers.Synchronized)]
	[Implements(new string[] { "java.lang.Runnable" })]
	internal sealed class TreeBuildTask : java.lang.Object, Runnable
	{
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private bool clearFirst;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private GroupTreeNode[] nodes;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private SwingGroupView view;

		[SpecialName]
		private static CallerID callerId;

		[LineNumberTable(114)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal TreeBuildTask(SwingGroupView groupView, bool clear, GroupTreeNode[] treeNodes)
		{
			bool flag = clear;
			view = groupView;
			clearFirst = flag;
			nodes = treeNodes;
		}

		[LineNumberTable(new byte[]
		{
			65, 104, 203, 102, 178, 152, 246, 75, 113, 182, 
			245, 69, 118, 127, 2, 177, 182, 139, 141, 140, 
			107, 109, 118, 118, 207, 149, 112
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void run()
		{
			if (clearFirst)
			{
				view.removeAll();
			}
			// The root starts empty; AddNodes gives it the first node's title and places the
			// remaining nodes beneath it.
			DefaultMutableTreeNode defaultMutableTreeNode = new DefaultMutableTreeNode();
			SwingGroupView.AddNodes(view, defaultMutableTreeNode, nodes);
			SwingGroupView.SetTree(view, view.CreateTree(defaultMutableTreeNode));
			SwingGroupView.GetTree(view).addKeyListener(new TreeKeyHandler(this));
			SwingGroupView.GetTree(view).setOpaque(true);
			// Mode 1 is TreeSelectionModel.SINGLE_TREE_SELECTION, so at most one path is selected
			// at a time.
			SwingGroupView.GetTree(view).getSelectionModel().setSelectionMode(1);
			ToolTipManager.sharedInstance().registerComponent(SwingGroupView.GetTree(view));
			// GroupCellRenderer and the tree's default renderer are passed to
			// PrivilegedLoaderHost.Adapt, built on this class's loader, and the result is
			// installed as the renderer. SwingGroupView.valueChanged later also casts this
			// renderer to PropertyChangeListener.
			PrivilegedLoaderHost loaderHost = new PrivilegedLoaderHost(getClass().getClassLoader(GetCallerId()));
			TreeCellRenderer renderer = (TreeCellRenderer)loaderHost.Adapt(
				new GroupCellRenderer(),
				SwingGroupView.GetTree(view).getCellRenderer());
			SwingGroupView.GetTree(view).setCellRenderer(renderer);
			JScrollPane jScrollPane = new JScrollPane(SwingGroupView.GetTree(view));
			// Must follow SetTree, because AddTreeListeners attaches to the tree field.
			SwingGroupView.RunInitListeners(view);
			view.add(jScrollPane);
			// The navigation view starts with no node shown for the new tree.
			view.ShowNode(null);
			view.invalidate();
			// The size is cleared after use, so any later build falls through to the divider
			// update.
			if (SwingGroupView.GetPreferredSize(view) != null)
			{
				view.setPreferredSize(SwingGroupView.GetPreferredSize(view));
				view.setSize(SwingGroupView.GetPreferredSize(view));
				SwingGroupView.SetPreferredSize(view, null);
			}
			else
			{
				SwingGroupView.GetNavigation(view).GetReportView().UpdateDividerLocation();
			}
			SwingGroupView.GetNavigation(view).repaint();
		}

		[LineNumberTable(114)]
		internal static SwingGroupView GetView(TreeBuildTask task)
		{
			return task.view;
		}

		[SpecialName]
		private static CallerID GetCallerId()
		{
			// Created on first use and reused afterwards.
			if (callerId == null)
			{
				callerId = new CallerIdImpl();
			}
			return callerId;
		}

		private sealed class CallerIdImpl : CallerID
		{
			internal CallerIdImpl()
			{
			}
		}
	}
}
