/*
 * Holds a frame and a viewer context, and its only work is to make the stored frame visible when
 * run.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace com.solrivik.viewer
{
	[Implements(new string[] { "java.lang.Runnable" })]
	[SourceFile("SourceFile")]
	[Modifiers(Modifiers.Super)]
	internal sealed class ShowFrameTask : Object, java.lang.Runnable
	{
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private HtmlViewerFrame window;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private SwingViewerContext context;

		[LineNumberTable(80)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal ShowFrameTask(SwingViewerContext context, HtmlViewerFrame window)
		{
			this.context = context;
			this.window = window;
		}

		[LineNumberTable(new byte[]
		{
			31, 108
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Run()
		{
			// Only the window is touched here; the stored context is not read anywhere in this
			// class.
			this.window.setVisible(true);
		}

		// Java callers reach the task through Runnable.run(), so this explicit interface member
		// forwards to Run() to keep one code path.
		[HideFromJava]
		void java.lang.Runnable.run()
		{
			this.Run();
		}
	}
}
