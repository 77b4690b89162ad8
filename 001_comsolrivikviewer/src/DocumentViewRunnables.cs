/*
 * Three small java.lang.Runnable tasks, each bound at construction to one DocumentView, forward
 * run() to a single call on that view. One hands the view's automatic zoom type back to it, one
 * reapplies its viewport, and one rebuilds its panel with false. They keep no other state, so one
 * instance can be run or posted any number of times.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;

namespace com.solrivik.viewer
{
	[SourceFile("SourceFile")]
	[Modifiers(Modifiers.Super)]
	[InnerClass(null, 0)]
	[Implements(new string[] { "java.lang.Runnable" })]
	internal sealed class DeferredTaskRunnable : java.lang.Object, java.lang.Runnable
	{
		// Final and set only in the constructor, so a task stays tied to one view.
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private DocumentView view;
		[LineNumberTable(641)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal DeferredTaskRunnable(DocumentView view)
		{
			this.view = view;
		}

		/// <summary>
		/// Applies the automatic zoom again, once the page size is known.
		/// </summary>
		public void run()
		{
			// The static accessor reads the view's current zoom type and that same value is passed
			// back to the setter, so the type is not switched, only set again.
			this.view.SetAutomaticZoomType(DocumentView.GetAutomaticZoomTypeOf(this.view));
		}
	}
	[SourceFile("SourceFile")]
	[Modifiers(Modifiers.Super)]
	[InnerClass(null, 0)]
	[Implements(new string[] { "java.lang.Runnable" })]
	internal sealed class ExecuteTaskRunnable : java.lang.Object, java.lang.Runnable
	{
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private DocumentView view;
		[LineNumberTable(716)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal ExecuteTaskRunnable(DocumentView view)
		{
			this.view = view;
		}

		[LineNumberTable(new byte[]
		{
			162,
			91,
			107
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void run()
		{
			this.view.ReapplyViewport();
		}
	}
	[SourceFile("SourceFile")]
	[Modifiers(Modifiers.Super)]
	[InnerClass(null, 0)]
	[Implements(new string[] { "java.lang.Runnable" })]
	internal sealed class ExecuteRefreshRunnable : java.lang.Object, java.lang.Runnable
	{
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private DocumentView view;
		[LineNumberTable(724)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal ExecuteRefreshRunnable(DocumentView view)
		{
			this.view = view;
		}

		[LineNumberTable(new byte[]
		{
			162,
			99,
			108
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void run()
		{
			this.view.RebuildPanel(false);
		}
	}
}
