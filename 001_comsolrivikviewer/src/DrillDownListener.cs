/*
 * Runs the drill-down item of the group tree's popup menu. It hands the view's currently selected
 * node to NotifyReportViewer, which opens that node as a subreport when a report viewer exists.
 */
using System.Runtime.CompilerServices;
using com.solrivik.viewer;
using IKVM.Attributes;
using IKVM.Runtime;
using java.awt.@event;
using java.util;

namespace com.solrivik.viewer
{
	[Implements(new string[] { "java.awt.event.ActionListener" })]
	[SourceFile("SourceFile")]
	[InnerClass(null, default(Modifiers))]
	[Modifiers(Modifiers.Synchronized)]
	internal sealed class DrillDownListener : java.lang.Object, EventListener, ActionListener
	{
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private SwingGroupView view;

		[LineNumberTable(270)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal DrillDownListener(SwingGroupView groupView)
		{
			view = groupView;
		}

		[LineNumberTable(new byte[]
		{
			160, 157, 118
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void actionPerformed(ActionEvent actionEvent)
		{
			// The node is read at click time, so it is whichever node the last mouse release or
			// selection change stored.
			view.NotifyReportViewer(SwingGroupView.GetSelectedNode(view));
		}
	}
}
