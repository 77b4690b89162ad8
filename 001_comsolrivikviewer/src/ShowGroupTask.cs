/*
 * Queued by SwingGroupView.valueChanged through invokeLater; it passes the view's selected node to
 * ShowNode, which relays it to the navigation view.
 */
using System.Runtime.CompilerServices;
using com.solrivik.viewer;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;

namespace com.solrivik.viewer
{
	[SourceFile("SourceFile")]
	[InnerClass(null, default(Modifiers))]
	[Modifiers(Modifiers.Synchronized)]
	[Implements(new string[] { "java.lang.Runnable" })]
	internal sealed class ShowGroupTask : java.lang.Object, Runnable
	{
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private SwingGroupView view;

		[LineNumberTable(300)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal ShowGroupTask(SwingGroupView groupView)
		{
			view = groupView;
		}

		[LineNumberTable(new byte[]
		{
			160, 187, 118
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void run()
		{
			// Reads the node when it runs, not when it was queued, so a later selection change
			// wins.
			view.ShowNode(SwingGroupView.GetSelectedNode(view));
		}
	}
}
