/*
 * Restores the tree selection on every key press. With a negative recorded row it selects row 0;
 * otherwise it reselects the row SwingGroupView last stored. It reaches the view through the
 * TreeBuildTask that created it.
 */
using System.Runtime.CompilerServices;
using com.solrivik.viewer;
using IKVM.Attributes;
using IKVM.Runtime;
using java.awt.@event;

namespace com.solrivik.viewer
{
	[SourceFile("SourceFile")]
	[InnerClass(null, default(Modifiers))]
	[Modifiers(Modifiers.Synchronized)]
	internal sealed class TreeKeyHandler : KeyAdapter
	{
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private TreeBuildTask task;

		[LineNumberTable(127)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal TreeKeyHandler(TreeBuildTask buildTask)
		{
			task = buildTask;
		}

		[LineNumberTable(new byte[]
		{
			79, 115, 152, 159, 6
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void keyPressed(KeyEvent keyEvent)
		{
			// selectedRow is -1 after the root label was chosen; its initial value of 0 also leads
			// to row 0 being selected.
			if (SwingGroupView.GetSelectedRow(TreeBuildTask.GetView(task)) < 0)
			{
				SwingGroupView.GetTree(TreeBuildTask.GetView(task)).setSelectionRow(0);
			}
			else
			{
				SwingGroupView.GetTree(TreeBuildTask.GetView(task)).setSelectionRow(SwingGroupView.GetSelectedRow(TreeBuildTask.GetView(task)));
			}
		}
	}
}
