/*
 * Implements RenderData over a map of archive sections, keyed by entry name. An archive is filled
 * in one of two ways: Load reads sections from a zip stream, or the conversion constructor builds
 * pages, group tree and fonts from a live RenderData. WriteArchiveEntries writes the map back out
 * as one deflated zip entry per section. The page, font and group-tree getters read from those
 * sections, while refresh, export and copy return empty results.
 */
using System;
using com.solrivik.viewer.archive;
using com.solrivik.viewer.archive.search;
using com.solrivik.viewer.i18n;
using java.io;
using java.util;
using java.util.zip;

namespace com.solrivik.viewer.archive
{
	public class ArchiveRenderData : global::java.lang.Object, global::com.solrivik.viewer.RenderData
	{
		private global::java.util.Properties properties;
		/// <summary>
		/// Every instance gets a random long under the "random" property. The value comes from this
		/// one shared generator, which the static constructor creates.
		/// </summary>
		private static global::java.util.Random random;
		private global::java.util.HashMap entries;
		private string reportTitle;
		static public void EnsureInitialized() {
		}
		internal ArchiveRenderData(global::com.solrivik.viewer.RenderData rd) : this()
		{
			// Every page is scanned with its own TokenLoader. The last page that reports a version
			// sets ccVersion, the last read error found is kept, and the last non -1 font id sets
			// maxFontId. A single page with prompts is enough to make the conversion fail.
			string ccVersion = null;
			int maxFontId = -1;
			int needsPrompts = 0;
			global::com.solrivik.viewer.ViewerException error = null;
			var pageSection = new global::com.solrivik.viewer.archive.PageSection(rd);
			this.entries.put(pageSection.GetName(), pageSection);
			// Pages are numbered from 1 to GetPageCount.
			for (int i = 1; i <= pageSection.GetPageCount(); i++)
			{
				var loader = new global::com.solrivik.viewer.archive.TokenLoader(pageSection.GetPageData(i));
				loader.ReadTokens();
				if (loader.GetCCVersion() != null)
					ccVersion = loader.GetCCVersion();
				if (loader.GetReadError() != null)
					error = loader.GetReadError();
				if (loader.HasPrompts())
					needsPrompts = 1;
				if (loader.GetMaxFontId() != -1)
					maxFontId = loader.GetMaxFontId();
			}
			// A read error is thrown before prompts are checked. In both failure cases the info,
			// group tree and font sections are never added.
			if (error != null)
				throw error;
			if (needsPrompts != 0)
			{
				string msg = global::com.solrivik.viewer.i18n.Localizer.GetString("ArchiveRenderData.needPrompts");
				throw new global::com.solrivik.viewer.ViewerException(msg);
			}
			global::com.solrivik.viewer.archive.FileInfoSection.Initialize();
			var infoSection = new global::com.solrivik.viewer.archive.FileInfoSection(ccVersion, global::com.solrivik.viewer.archive.ArchiveFactory.GetArchiveVersion());
			this.entries.put(infoSection.GetName(), infoSection);
			var groupTreeSection = new global::com.solrivik.viewer.archive.GroupTreeSection(rd);
			this.entries.put(groupTreeSection.GetName(), groupTreeSection);
			// maxFontId sets how many fonts FontEntry asks for. A value of -1, meaning no
			// qualifying font record was seen, gives an empty font list.
			var fontEntry = new global::com.solrivik.viewer.archive.FontEntry(rd, maxFontId);
			this.entries.put(fontEntry.GetName(), fontEntry);
		}
		static internal global::com.solrivik.viewer.RenderData Load(global::java.io.InputStream @is)
		{
			var result = new global::com.solrivik.viewer.archive.ArchiveRenderData();
			var zipInputStream = new global::java.util.zip.ZipInputStream(@is);
			global::java.util.zip.ZipEntry zipEntry;
			// Zip entries that CreateEntry does not know are skipped.
			while ((zipEntry = zipInputStream.getNextEntry()) != null)
			{
				var entry = global::com.solrivik.viewer.archive.ArchiveEntry.CreateEntry(zipEntry.getName());
				if (entry != null)
				{
					entry.Read(new global::java.io.DataInputStream(zipInputStream));
					result.entries.put(entry.GetName(), entry);
				}
				else if (global::java.lang.String.instancehelper_equals(zipEntry.getName(), "data.jra"))
				{
					// A data.jra entry means the stream is a viewer jar. The nested archive is
					// read instead, and any sections read before it are dropped.
					return ArchiveRenderData.Load(zipInputStream);
				}
			}
			// The pages section is the only one required. A stream with no pages entry, such as an
			// empty zip, fails here.
			if (result.entries.@get("pages") == null)
			{
				string msg = global::com.solrivik.viewer.i18n.Localizer.GetString("ArchiveRenderData.noData");
				throw new global::com.solrivik.viewer.ViewerException(msg);
			}
			return result;
		}
		static internal void WriteArchiveEntries(OutputStream output, ArchiveRenderData archive)
		{
			// Every zip entry gets the same comment, of the form
			// CCVersion=<GetName2>;ArchiveVersion=<GetDescription>, with both values taken from
			// the info section.
			var info = (global::com.solrivik.viewer.archive.FileInfoSection)archive.entries.@get("info");
			var text = new global::java.lang.StringBuffer();
			text.append("CCVersion=");
			text.append(info.GetName2());
			text.append(';');
			text.append("ArchiveVersion=");
			text.append(info.GetDescription());
			string comment = text.toString();
			var zipOutputStream = new global::java.util.zip.ZipOutputStream(output);
			// Method 8 is DEFLATED, and level 9 is maximum compression.
			zipOutputStream.setMethod(8);
			zipOutputStream.setLevel(9);
			// Entries are written in HashMap key order, which is unspecified, so no reader may
			// depend on the order of sections.
			string[] keys = (string[])archive.entries.keySet().toArray(new string[archive.entries.size()]);
			for (int i = 0; i < keys.Length; i++)
			{
				var entry = (global::com.solrivik.viewer.archive.ArchiveEntry)archive.entries.@get(keys[i]);
				var zipEntry = new global::java.util.zip.ZipEntry(entry.GetName());
				zipEntry.setComment(comment);
				zipOutputStream.putNextEntry(zipEntry);
				entry.Write(new DataOutputStream(zipOutputStream));
				zipOutputStream.closeEntry();
			}
			zipOutputStream.finish();
		}
		internal ArchiveRenderData()
		{
			entries = new java.util.HashMap();
			properties = new java.util.Properties();
			reportTitle = null;
			properties.put("random", new java.lang.Long(random.nextLong()).toString());
		}
		public virtual byte[] GetFontData(int idx)
		{
			var value = (ArchiveEntry)entries.get("fonts");
			if (value == null)
				return null;
			// Font indexes start at 1. An index outside 1..GetFontCount returns null instead of
			// throwing.
			if (idx >= 1 && idx <= ((FontEntry)value).GetFontCount())
				return ((FontEntry)value).GetFontData(idx);
			return null;
		}
		public virtual byte[] GetGroupTree()
		{
			var value = (ArchiveEntry)entries.get("grouptree");
			if (value == null)
				return null;
			return ((GroupTreeSection)value).GetGroupTree();
		}
		public virtual int GetPageCount()
		{
			var value = (ArchiveEntry)entries.get("pages");
			if (value == null)
				return 0;
			return ((PageSection)value).GetPageCount();
		}
		public virtual bool IsPageLimitExceeded()
		{
			return false;
		}
		public virtual byte[] GetPageData(int pgIdx)
		{
			var value = (ArchiveEntry)entries.get("pages");
			if (value == null)
				return null;
			// Page indexes start at 1. An index outside 1..GetPageCount returns null.
			if (pgIdx >= 1 && pgIdx <= ((PageSection)value).GetPageCount())
				return ((PageSection)value).GetPageData(pgIdx);
			return null;
		}
		public virtual global::com.solrivik.viewer.RenderData GetCopy()
		{
			return null;
		}
		public virtual int GetExportChunkCount(Properties p)
		{
			return 0;
		}
		public virtual byte[] GetNextExportChunk()
		{
			return null;
		}
		public virtual Properties GetProperties()
		{
			return properties;
		}
		public virtual string ReportLocation
		{
			get
			{
				return "";
			}
			set
			{
			}
		}
		public virtual string GetReportProperty(string str)
		{
			return properties.getProperty(str);
		}
		public virtual string ReportTitle
		{
			get
			{
				return reportTitle;
			}
			set
			{
				reportTitle = value;
			}
		}
		public virtual bool PromptOnRefresh
		{
			get
			{
				return false;
			}
			set
			{
			}
		}
		public virtual byte[] RefreshPageData(int pgIdx)
		{
			return null;
		}
		public virtual byte[] Search(string str, int i1, int i2)
		{
			// Every call builds a new SearchHandler over this archive.
			return new global::com.solrivik.viewer.archive.search.SearchHandler(this).Search(str, i1, i2);
		}
		public virtual void SetReportProperty(string str1, string str2)
		{
			// A null value removes the key, because Properties, being a Hashtable, cannot store
			// null.
			if (str2 == null)
				properties.@remove(str1);
			else
				properties.put(str1, str2);
		}
		public virtual void Stop()
		{
		}
		public virtual void ResetServerCacheTimeout()
		{
			string msg = "resetting does not work for ArchiveRenderData. You should not see this error.";
			throw new global::com.solrivik.viewer.ViewerException(msg);
		}
		static ArchiveRenderData()
		{
			ArchiveRenderData.random = new java.util.Random();
		}
	}
}
