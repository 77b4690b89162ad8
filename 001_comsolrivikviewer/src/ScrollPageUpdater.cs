/*
 * A Runnable that sets a DocumentView's current page to the page at the scroll bars' present
 * position. When that page changed, it fires a CurrentPage property change on the view's report
 * view with the old and new numbers.
 */
using System;
using System.Runtime.CompilerServices;
using System.Security;
using System.Security.Permissions;
using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;
using java.awt;
using java.awt.print;

namespace com.solrivik.viewer
{
	[ImplementsAttribute(new string[] { "java.lang.Runnable" })]
	[SourceFile("SourceFile")]
	[InnerClass(null, 0)]
	[Modifiers(Modifiers.Super)]
	internal sealed class ScrollPageUpdater : java.lang.Object, java.lang.Runnable
	{
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private DocumentView view;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(729)]
		internal ScrollPageUpdater(DocumentView A_1)
		{
			this.view = A_1;
		}

		[LineNumberTable(new byte[]
		{
			162,
			104,
			108,
			127,
			24,
			110,
			191,
			2
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void run()
		{
			// The old page is saved first so that a change can be detected and reported.
			int num = DocumentView.GetCurrentPageOf(this.view);
			DocumentView.SetCurrentPage(this.view, this.view.GetPageAtPoint(this.view.getHorizontalScrollBar().getValue(), this.view.getVerticalScrollBar().getValue()));
			// Firing only on a real change avoids notifying listeners on every scroll that stays
			// within one page.
			if (DocumentView.GetCurrentPageOf(this.view) != num)
			{
				((javax.swing.JComponent)this.view.GetReportView()).firePropertyChange("CurrentPage", num, DocumentView.GetCurrentPageOf(this.view));
			}
		}
	}
}
