/*
 * Defines the base for named archive sections, each able to write itself to a data stream and read
 * itself back. CreateEntry turns a zip entry name into a new, empty section, which the loader then
 * fills by calling Read.
 */
using System;

namespace com.solrivik.viewer.archive {
	public abstract class ArchiveEntry : global::java.lang.Object
	{
		private string name;
		public const string InfoEntryName = "info";
		public const string GroupTreeEntryName = "grouptree";
		public const string PagesEntryName = "pages";
		public const string FontsEntryName = "fonts";
		public abstract void Write(global::java.io.DataOutputStream dos);
		public abstract void Read(global::java.io.DataInputStream dis);
		private ArchiveEntry() {
			this.name = null;
		}
		protected internal ArchiveEntry(string str) {
			this.name = str;
		}
		public virtual string GetName() {
			return name;
		}
		/// <summary>
		/// Any name it does not recognize returns null, and the loader skips that zip entry. The
		/// first test compares against a literal equal to InfoEntryName.
		/// </summary>
		static public global::com.solrivik.viewer.archive.ArchiveEntry CreateEntry(string str) {
			if (global::java.lang.String.instancehelper_equals("info", str))
				return new global::com.solrivik.viewer.archive.FileInfoSection();
			else if (global::java.lang.String.instancehelper_equals(GroupTreeEntryName, str))
				return new global::com.solrivik.viewer.archive.GroupTreeSection();
			else if (global::java.lang.String.instancehelper_equals(PagesEntryName, str))
				return new global::com.solrivik.viewer.archive.PageSection();
			else if (global::java.lang.String.instancehelper_equals(FontsEntryName, str))
				return new global::com.solrivik.viewer.archive.FontEntry();
			else
				return null;
		}
	}
}
