/*
 * Starts a standalone Swing viewer for a report archive and shows it in an 800 by 600 window. Main
 * first applies the system look and feel and then takes one of three routes. A single command-line
 * argument is opened as an archive file. Otherwise, when this class was loaded from a jar, that
 * jar is scanned for an entry named data.jra. If the class is not in a jar, or the jar holds no
 * such entry, a file chooser asks for the archive. Each successful route passes the archive to
 * ArchiveFactory.Load and the result to ShowReport.
 */
using System;
using java.awt;
using java.io;
using java.lang;
using java.net;
using java.util.jar;
using com.solrivik.viewer.archive;
using javax.swing;

namespace com.solrivik.viewer
{
	public class ArchiveMain : java.lang.Object
	{
		/// <summary>
		/// Cached on first use in Main, so the class lookup by name runs once.
		/// </summary>
		internal static java.lang.Class mainClass;
		
		/// <summary>
		/// Created lazily by GetCallerId and passed to Class.forName in LoadClass.
		/// </summary>
		private static ikvm.@internal.CallerID callerId;
		
		public ArchiveMain() : base()
		{
		}
		
		private static void  ShowReport(RenderData renderData)
		{
			JFrame jframe = new JFrame("i-net Crystal-Clear Report Viewer");
			SwingReportViewer swingreportviewer = new SwingReportViewer();
			swingreportviewer.AddNewReportView(renderData, true);
			jframe.getContentPane().setLayout(new BorderLayout());
			jframe.getContentPane().add(swingreportviewer, "Center");
			// 3 is JFrame.EXIT_ON_CLOSE, so closing the window ends the process.
			jframe.setDefaultCloseOperation(3);
			jframe.setSize(800, 600);
			jframe.setVisible(true);
		}
		
		private static void  OpenArchive(System.String path)
		{
			java.io.File file = new java.io.File(path);
			// A missing file ends the process with exit code 1, but a file that exists and fails
			// to load only reports the error and returns.
			if (!file.exists())
			{
				ViewerUtils.Error("Could not find Java Report Archive \"" + path + "\"");
				java.lang.System.exit(1);
			}
			try
			{
				RenderData renderdata = com.solrivik.viewer.archive.ArchiveFactory.Load(new java.io.FileInputStream(file));
				ShowReport(renderdata);
			}
			catch (java.io.IOException)
			{
				ViewerUtils.Error("Could not load Java Report Archive \"" + path + "\"");
			}
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void  ChooseArchive()
		{
			JFileChooser jfilechooser = new JFileChooser();
			ReportArchiveFilter filter = new ReportArchiveFilter();
			jfilechooser.setFileFilter(filter);
			// 0 is JFileChooser.APPROVE_OPTION; cancelling or closing the dialog exits with code
			// 0.
			if (jfilechooser.showOpenDialog(null) == 0)
			{
				OpenArchive(jfilechooser.getSelectedFile().getAbsolutePath());
			}
			else
			{
				java.lang.System.exit(0);
			}
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static java.lang.Class LoadClass(System.String className)
		{
			try
			{
				return java.lang.Class.forName(className, GetCallerId());
			}
			catch (java.lang.ClassNotFoundException classNotFound)
			{
				// The checked ClassNotFoundException is rethrown as the unchecked
				// NoClassDefFoundError, so callers need no handler.
				throw new java.lang.NoClassDefFoundError(classNotFound.getMessage());
			}
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void  SetLookAndFeel()
		{
			try
			{
				javax.swing.UIManager.setLookAndFeel(javax.swing.UIManager.getSystemLookAndFeelClassName());
			}
			catch (System.Exception exception)
			{
				ViewerUtils.Error("problem setting System L&F");
				ViewerUtils.PrintStackTrace(exception);
			}
			new JPanel();
		}
		
		public static void  Main(System.String[] strArr)
		{
			SetLookAndFeel();
			// Exactly one argument is taken as the archive path; zero or several arguments fall
			// through to the jar lookup.
			if (strArr.Length == 1)
			{
				OpenArchive(strArr[0]);
				return ;
			}
			// Asking the class for its own .class file yields a URL that shows where the class was
			// loaded from.
			java.net.URL url = ((mainClass == null)?(mainClass = LoadClass("com.solrivik.viewer.ArchiveMain")):mainClass).getResource("ArchiveMain.class");
			System.String text = url == null?null:url.toString();
			if (text == null)
			{
				ViewerUtils.Error("Could not find class ArchiveMain");
				java.lang.System.exit(2);
			}
			int i;
			// A URL such as jar:file:/app/viewer.jar!/com/solrivik/viewer/ArchiveMain.class
			// contains jar:, while a class loaded from a plain directory gives a file: URL and
			// goes to the chooser.
			if ((i = text.IndexOf((System.String) "jar:")) == -1)
			{
				ChooseArchive();
				return ;
			}
			int end = text.IndexOf((System.String) "!", i);
			// For that example i is 0, and the text from index 4 up to the ! is
			// file:/app/viewer.jar, the location of the jar itself.
			System.String jarLocation = text.Substring(i + 4, end - (i + 4));
			try
			{
				InputStream inputstream = new URL(jarLocation).openStream();
				JarInputStream jarinputstream = new JarInputStream(inputstream);
				RenderData renderdata = null;
				JarEntry jarentry;
				while ((jarentry = jarinputstream.getNextJarEntry()) != null)
				{
					// Entries are read in order, and the first one named data.jra is loaded
					// straight from the jar stream, which is positioned at that entry's data.
					if (jarentry.getName().Equals("data.jra"))
					{
						renderdata = com.solrivik.viewer.archive.ArchiveFactory.Load(jarinputstream);
						break;
					}
				}
				inputstream.close();
				if (renderdata == null)
				{
					ChooseArchive();
				}
				else
				{
					try
					{
						ShowReport(renderdata);
					}
					catch (java.io.IOException showException)
					{
						showException.printStackTrace();
						return ;
					}
				}
			}
			catch (java.io.IOException loadException)
			{
				loadException.printStackTrace();
			}
		}
		
		[System.Runtime.CompilerServices.SpecialName]
		private static ikvm.@internal.CallerID GetCallerId()
		{
			// Created on the first call and reused for every later LoadClass call.
			if (callerId == null)
			{
				callerId = new com.solrivik.viewer.ArchiveMain.CallerIdImpl();
			}
			return callerId;
		}
		
		private sealed class CallerIdImpl : ikvm.@internal.CallerID
		{
			internal CallerIdImpl()
			{
			}
		}
	}
}
