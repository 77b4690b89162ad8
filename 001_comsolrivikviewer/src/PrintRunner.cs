/*
 * Prints the view held by a viewer action, showing the wait cursor on the report viewer's
 * component during the job. Print errors are reported through the viewer context instead of
 * escaping run.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.util;

namespace com.solrivik.viewer
{
	[InnerClass(null, (Modifiers)0)]
	[SourceFile("SourceFile")]
	[Modifiers(Modifiers.Super)]
	[Implements(new string[] { "java.lang.Runnable" })]
	internal sealed class PrintRunner : Object, Runnable
	{
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private ViewerAction action;

		[LineNumberTable(189)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal PrintRunner(ViewerAction viewerAction)
		{
			action = viewerAction;
		}

		[LineNumberTable(new byte[]
		{
			160, 76, 113, 108, 145, 223, 4, 82,
			108, 228, 60, 98, 156, 79, 98, 98
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void run()
		{
			ReportViewer reportViewer = action.View.GetReportViewer();
			// Saved so the finally block can restore the previous cursor.
			java.awt.Cursor cursor = reportViewer.GetComponent().getCursor();
			reportViewer.GetComponent().setCursor(java.awt.Cursor.getPredefinedCursor(3));
			try
			{
				reportViewer.ViewerContext.Print(action.View);
			}
			catch (System.Exception exception)
			{
				// Converts the caught exception to its Java form before ShowError receives it.
				System.Exception thrown = ByteCodeHelper.MapException<System.Exception>(exception, ByteCodeHelper.MapFlags.None);
				reportViewer.ViewerContext.ShowError(thrown, action.View);
			}
			finally
			{
				// Runs after success or failure, so the wait cursor never outlasts printing.
				reportViewer.GetComponent().setCursor(cursor);
			}
		}
	}
}
