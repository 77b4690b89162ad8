/*
 * Wraps an exception and the viewer context it was captured with so that a later run() can show
 * that exception in an error dialog whose parent is the context's Viewer.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace com.solrivik.viewer
{
	[SourceFile("SourceFile")]
	[Modifiers(Modifiers.Super)]
	[Implements(new string[] { "java.lang.Runnable" })]
	internal sealed class ErrorDisplayTask : Object, java.lang.Runnable
	{
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private SwingViewerContext context;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private Exception error;

		[LineNumberTable(110)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal ErrorDisplayTask(SwingViewerContext context, Exception error)
		{
			this.context = context;
			this.error = error;
		}

		[LineNumberTable(new byte[]
		{
			61, 118
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void run()
		{
			// The Viewer is cast to an AWT Component, so it must be one; otherwise the cast throws
			// ClassCastException when the task runs rather than when it is created.
			JErrorDialog.ShowError((java.awt.Component)this.context.Viewer, this.error);
		}
	}
}
