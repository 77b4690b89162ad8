/*
 * Runs printing queries on its own thread and throws away their results. It asks the default
 * printer job for its print service, then queries which Media values that service supports for
 * pageable output. After that it builds a PrintDialog for the job and disposes it at once.
 */
using System;
using System.Runtime.CompilerServices;

using IKVM.Attributes;
using IKVM.Runtime;

using global::System.Reflection;

namespace com.solrivik.viewer.print
{
	[Modifiers(global::IKVM.Attributes.Modifiers.Super)]
	[SourceFile("SourceFile")]
	[InnerClass(null, Modifiers.Static)]
	internal sealed class PrinterCheckThread : java.lang.Thread
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void InitializeStatics()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(466)]
		internal PrinterCheckThread(string name)
			: base(name)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			161, 98, 102, 103, 99, 159, 16, 223,
			4, 226, 61, 193
		})]
		public override void run()
		{
			try
			{
				java.awt.print.PrinterJob printerJob = java.awt.print.PrinterJob.getPrinterJob();
				javax.print.PrintService printService = printerJob.getPrintService();
				if (printService != null)
				{
					javax.print.PrintService obj = printService;
					java.lang.Class class1;
					// The Media class is loaded once and kept in a PrintDialog static field, so
					// later runs reuse it.
					if ((class1 = PrintDialog.UnusedClassCache) == null)
					{
						class1 = (PrintDialog.UnusedClassCache = PrintDialog.LoadClass("javax.print.attribute.standard.Media"));
					}
					// Queried with an empty attribute set; the query is skipped when the job has
					// no print service.
					obj.getSupportedAttributeValues(class1, javax.print.DocFlavor.SERVICE_FORMATTED.PAGEABLE, (javax.print.attribute.AttributeSet)new javax.print.attribute.HashPrintRequestAttributeSet());
				}
				java.awt.Window dialog = (java.awt.Window)PrintDialog.Create(null, printerJob, new javax.print.attribute.HashPrintRequestAttributeSet(), 0);
				dialog.dispose();
			}
			catch (Exception x)
			{
				// Any exception from the queries or from creating the dialog ends the run without
				// being rethrown.
				ByteCodeHelper.MapException<Exception>(x, ByteCodeHelper.MapFlags.Unused);
			}
		}
	}
}
