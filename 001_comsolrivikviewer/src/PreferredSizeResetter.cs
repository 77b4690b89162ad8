/*
 * Runnable for one SwingReportView that lays the view's split pane out again at its components'
 * preferred sizes, then puts the divider back where the view says it should be.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;

namespace com.solrivik.viewer
{
	[InnerClass(null, 0)]
	[Implements(new string[]
	{
		"java.lang.Runnable"
	})]
	[SourceFile("SourceFile")]
	[Modifiers(Modifiers.Super)]
	sealed class PreferredSizeResetter : global::java.lang.Object, global::java.lang.Runnable
	{
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private SwingReportView view;

		[LineNumberTable(175)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal PreferredSizeResetter(SwingReportView view)
		{
			this.view = view;
		}

		[LineNumberTable(new byte[]
		{
			126,
			112,
			123
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void run()
		{
			SwingReportView.AccessSplitPane(this.view).resetToPreferredSizes();
			// This call must come after the reset, because resetToPreferredSizes moves the
			// divider; in the other order, the preferred-size position would win.
			SwingReportView.AccessSplitPane(this.view).setDividerLocation(SwingReportView.AccessDividerLocation(this.view));
		}
	}
}
