/*
 * Reads and writes report archives, and turns every IOException into a ViewerException. Store
 * writes a plain zip with one entry per archive section. StoreWithViewer copies every entry of the
 * jar that holds this class, then adds the archive as a nested zip inside one extra entry. Any
 * RenderData that is not already an ArchiveRenderData is first converted by the ArchiveRenderData
 * constructor, which reads all of its pages and fonts.
 */
using System;
using com.solrivik.viewer;
using java.util.zip;

namespace com.solrivik.viewer.archive
{
	public class ArchiveFactory : global::java.lang.Object
	{
		/// <summary>
		/// The class object is cached on the first WriteArchiveWithViewer call. It is used only to
		/// find this class's own .class resource.
		/// </summary>
		internal static global::java.lang.Class archiveFactoryClass;
		internal const string DataEntryName = "data.jra";
		private static global::ikvm.@internal.CallerID callerId;

		public static RenderData Load(global::java.io.InputStream @is)
		{
			try
			{
				return ArchiveRenderData.Load(@is);
			}
			catch (global::java.io.IOException ex)
			{
				throw global::com.solrivik.viewer.ViewerException.CreateViewerException(ex);
			}
		}

		public static void Store(global::java.io.OutputStream os, RenderData rd)
		{
			try
			{
				if (rd is ArchiveRenderData)
				{
					global::com.solrivik.viewer.archive.ArchiveRenderData.WriteArchiveEntries(os, (ArchiveRenderData)rd);
				}
				else
				{
					global::com.solrivik.viewer.archive.ArchiveRenderData.WriteArchiveEntries(os, new ArchiveRenderData(rd));
				}
			}
			catch (global::java.io.IOException ex)
			{
				throw global::com.solrivik.viewer.ViewerException.CreateViewerException(ex);
			}
		}

		public static void StoreWithViewer(global::java.io.OutputStream os, global::com.solrivik.viewer.RenderData rd)
		{
			try
			{
				if (rd is global::com.solrivik.viewer.archive.ArchiveRenderData)
				{
					global::com.solrivik.viewer.archive.ArchiveFactory.WriteArchiveWithViewer(os, (global::com.solrivik.viewer.archive.ArchiveRenderData)rd);
				}
				else
				{
					global::com.solrivik.viewer.archive.ArchiveFactory.WriteArchiveWithViewer(os, new global::com.solrivik.viewer.archive.ArchiveRenderData(rd));
				}
			}
			catch (global::java.io.IOException ex)
			{
				throw global::com.solrivik.viewer.ViewerException.CreateViewerException(ex);
			}
		}

		private static void WriteArchiveWithViewer(global::java.io.OutputStream output, global::com.solrivik.viewer.archive.ArchiveRenderData data)
		{
			global::java.lang.Class type;
			if (ArchiveFactory.archiveFactoryClass == null)
			{
				type = ArchiveFactory.LoadClass("com.solrivik.viewer.archive.ArchiveFactory");
				ArchiveFactory.archiveFactoryClass = type;
			}
			else
			{
				type = ArchiveFactory.archiveFactoryClass;
			}
			// When this class is loaded from a jar, the URL looks like
			// jar:file:/dir/app.jar!/com/solrivik/viewer/archive/ArchiveFactory.class. A URL
			// without the jar: prefix, as from a plain class directory, is rejected below.
			global::java.net.URL resource = type.getResource("ArchiveFactory.class");
			if (resource == null)
			{
				string msg = "Could not find class ArchiveFactory";
				throw new global::java.io.IOException(msg);
			}
			string text = resource.toString();
			string text2 = "jar:";
			int num = global::java.lang.String.instancehelper_indexOf(text, text2);
			if (num == -1)
			{
				string msg2 = "Could not find CC-Viewer.jar library in classpath";
				throw new global::java.io.IOException(msg2);
			}
			// Takes the text after jar: up to the '!' separator (char 33). For the example above
			// this gives file:/dir/app.jar, which is then opened as a URL to read the jar itself.
			string spec = global::java.lang.String.instancehelper_substring(text, num + global::java.lang.String.instancehelper_length(text2), global::java.lang.String.instancehelper_indexOf(text, 33, num));

			global::java.io.InputStream inputStream = new global::java.net.URL(spec).openStream();
			var input = new global::java.util.zip.ZipInputStream(inputStream);
			var zipOutputStream = new global::java.util.zip.ZipOutputStream(output);
			global::java.util.zip.ZipEntry zipEntry;
			// The ZipEntry copy constructor carries each jar entry across with its metadata. The
			// entries are copied before the data entry is appended.
			while ((zipEntry = input.getNextEntry()) != null)
			{
				var item = new global::java.util.zip.ZipEntry(zipEntry);
				zipOutputStream.putNextEntry(item);
				var copier = new StreamCopier(input, zipOutputStream);
				copier.CopyToEnd();
				zipOutputStream.closeEntry();
			}
			// The whole archive is written as a zip inside this single entry. Load recognizes the
			// same name and reads the nested archive from it.
			var item2 = new ZipEntry("data.jra");
			zipOutputStream.putNextEntry(item2);
			Store(zipOutputStream, data);
			zipOutputStream.closeEntry();
			// finish completes the outer zip without closing the caller's stream.
			zipOutputStream.finish();
		}

		/// <summary>
		/// Looks up the class through Class.forName with this class's caller id. A missing class is
		/// rethrown as NoClassDefFoundError, an unchecked error, instead of the checked exception.
		/// </summary>
		internal static global::java.lang.Class LoadClass(string text)
		{
			try
			{
				return global::java.lang.Class.forName(text, global::com.solrivik.viewer.archive.ArchiveFactory.GetCallerId());
			}
			catch (global::java.lang.ClassNotFoundException ex)
			{
				throw new global::java.lang.NoClassDefFoundError(ex.getMessage());
			}
		}

		public ArchiveFactory()
		{
		}

		/// <summary>
		/// Every archive built from a RenderData stores this value in its info section.
		/// </summary>
		internal static string GetArchiveVersion()
		{
			return "1.0";
		}

		private static global::ikvm.@internal.CallerID GetCallerId()
		{
			if (global::com.solrivik.viewer.archive.ArchiveFactory.callerId == null)
			{
				global::com.solrivik.viewer.archive.ArchiveFactory.callerId = new global::com.solrivik.viewer.archive.ArchiveFactory.CallerIdImpl();
			}
			return global::com.solrivik.viewer.archive.ArchiveFactory.callerId;
		}

		private sealed class CallerIdImpl : global::ikvm.@internal.CallerID
		{
			internal CallerIdImpl()
			{
			}
		}
	}
}
