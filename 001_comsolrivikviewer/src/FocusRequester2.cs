/*
 * Runnable that holds a PromptPanel and, when run, asks that panel's editor to take keyboard focus
 * within its window.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;

namespace com.solrivik.viewer
{
	[Implements(new string[] {"java.lang.Runnable"})]
	[Modifiers(Modifiers.Super)]
	[SourceFile("SourceFile")]
	internal sealed class FocusRequester2 : java.lang.Object, Runnable
	{
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private PromptPanel panel;

		[LineNumberTable(82)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal FocusRequester2(PromptPanel panel)
		{
			this.panel = panel;
		}

		[LineNumberTable(new byte[] { 33, 113 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void run()
		{
			// requestFocusInWindow can decline the request, so the editor is not guaranteed to
			// have focus after run returns.
			panel.editor.requestFocusInWindow();
		}
	}
}
