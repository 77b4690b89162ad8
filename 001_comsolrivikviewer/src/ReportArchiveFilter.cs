/*
 * Lets a Swing file chooser show folders and report archive files, listed under the description
 * "Report Archive".
 */
using IKVM.Attributes;
using System;
using System.Runtime.CompilerServices;

namespace com.solrivik.viewer
{
	[Modifiers(Modifiers.Super)]
	[InnerClass(null, Modifiers.Static)]
	[SourceFile("ReportViewer.java")]
	internal sealed class ReportArchiveFilter : javax.swing.filechooser.FileFilter
	{
		[LineNumberTable(105)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal ReportArchiveFilter()
		{
		}

		public override string getDescription()
		{
			return "Report Archive";
		}

		[LineNumberTable(106)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool accept(java.io.File file)
		{
			// Folders are accepted so the user can move through them. The ".jra" check is
			// case-sensitive, so a file named "a.JRA" is hidden.
			return file.isDirectory() || java.lang.String.instancehelper_endsWith(file.getName(), ".jra");
		}
	}
}
