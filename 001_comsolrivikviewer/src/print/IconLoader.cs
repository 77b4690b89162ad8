/*
 * Loads print-dialog resources step by step as a chain of Runnable calls. On a step where
 * PrintDialog has no current resources, it loads the language bundle into PrintDialog. Each other
 * step fetches one icon from iconNames through PrintDialog.GetImageIcon and advances count. Each
 * step re-queues itself with SwingUtilities.invokeLater until every name has been fetched.
 */
using System;
using System.Runtime.CompilerServices;

using IKVM.Attributes;

using global::System.Reflection;

namespace com.solrivik.viewer.print
{
	[Modifiers(global::IKVM.Attributes.Modifiers.Super)]
	[SourceFile("SourceFile")]
	[InnerClass(null, Modifiers.Static)]
	[Implements(new string[] { "java.lang.Runnable" })]
	internal sealed class IconLoader : java.lang.Object, java.lang.Runnable
	{
		[ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private string[] iconNames;

		// Index of the next icon to fetch; it moves on only in steps that load an icon, so the
		// bundle-loading step uses up no name.
		private int count;

		[SpecialName]
		private static global::ikvm.@internal.CallerID callerId;

		private sealed class CallerIdImpl : global::ikvm.@internal.CallerID
		{
			internal CallerIdImpl()
			{
			}
		}

		// Creates the shared caller identity on first use and returns that same instance
		// afterwards; it is passed to getBundle.
		[SpecialName]
		private static global::ikvm.@internal.CallerID GetCallerId()
		{
			if (callerId == null)
			{
				callerId = new CallerIdImpl();
			}
			return callerId;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 161, 78, 232, 52 })]
		internal IconLoader()
		{
			string[] array = new string[10];
			array[0] = "orientPortrait.png";
			array[1] = "orientLandscape.png";
			array[2] = "orientRevPortrait.png";
			array[3] = "orientRevLandscape.png";
			array[4] = "oneside.png";
			array[5] = "tumble.png";
			array[6] = "duplex.png";
			array[7] = "sorted.png";
			array[8] = "unsorted.png";
			array[9] = "multipage1.gif";
			iconNames = array;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			161, 79, 103, 151, 159, 1, 111, 134
		})]
		public void run()
		{
			if (PrintDialog.GetCurrentResources() == null)
			{
				PrintDialog.SetCurrentResources(java.util.ResourceBundle.getBundle("com.solrivik.viewer.print.LanguageResources", GetCallerId()));
			}
			else
			{
				PrintDialog.GetImageIcon(iconNames[count++]);
			}
			// With ten names, the step that fetches multipage1.gif leaves count at 10, so 10 < 10
			// fails and the chain ends.
			if (count < iconNames.Length)
			{
				javax.swing.SwingUtilities.invokeLater((java.lang.Runnable)this);
			}
		}
	}
}
