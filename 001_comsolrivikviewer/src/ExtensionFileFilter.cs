/*
 * Filters files by a case-insensitive filename suffix, both for a Swing file chooser and for
 * java.io listings. The extensions are lowercased once at construction so each check only has to
 * lowercase the filename. ResolveFile looks on disk for an existing file by trying each extension
 * in turn. AppendDefaultExtension adds the first extension when the path does not already end with
 * any of them.
 */
using System;

namespace com.solrivik.viewer
{
	public class ExtensionFileFilter : javax.swing.filechooser.FileFilter, global::java.io.FileFilter
	{
		private global::System.String description;

		private global::System.String[] extensions;

		public ExtensionFileFilter(global::System.String[] extensionList, global::System.String filterDescription)
		{
			this.description = filterDescription;
			// Stored lowercased because accept and AppendDefaultExtension compare them against
			// lowercased names.
			this.extensions = new global::System.String[extensionList.Length];
			for (int i = 0; i < extensionList.Length; i++)
			{
				this.extensions[i] = global::java.lang.String.instancehelper_toLowerCase(extensionList[i]);
			}
		}

		public virtual global::java.io.File ResolveFile(global::java.io.File file)
		{
			if (file.exists())
			{
				return file;
			}
			global::System.String absolutePath = file.getAbsolutePath();
			for (int i = 0; i < this.extensions.Length; i++)
			{
				global::System.String text = absolutePath;
				// A bare extension gets a dot first. For example "/a/doc" with "txt" or ".txt"
				// becomes "/a/doc.txt".
				if (!global::java.lang.String.instancehelper_startsWith(this.extensions[i], "."))
				{
					text = new global::java.lang.StringBuffer().append(text).append(".").toString();
				}
				text = new global::java.lang.StringBuffer().append(text).append(this.extensions[i]).toString();
				global::java.io.File candidate = new global::java.io.File(text);
				if (candidate.exists())
				{
					return candidate;
				}
			}
			// If no candidate exists, the original path comes back unchanged.
			return file;
		}

		public ExtensionFileFilter(global::System.String extension, global::System.String filterDescription)
			: this(new global::System.String[]
		{
			extension
		}, filterDescription)
		{
		}

		public virtual global::java.io.File AppendDefaultExtension(global::java.io.File file)
		{
			global::System.String absolutePath = file.getAbsolutePath();
			// Only the comparison uses lowercase; the returned path keeps its original casing.
			global::System.String text = global::java.lang.String.instancehelper_toLowerCase(absolutePath);
			for (int i = 0; i < this.extensions.Length; i++)
			{
				if (global::java.lang.String.instancehelper_endsWith(text, this.extensions[i]))
				{
					return file;
				}
			}
			// The first extension is the default, so an empty extension list makes this index
			// throw.
			global::System.String defaultExtension = this.extensions[0];
			if (!global::java.lang.String.instancehelper_startsWith(defaultExtension, "."))
			{
				absolutePath = new global::java.lang.StringBuffer().append(absolutePath).append(".").toString();
			}
			return new global::java.io.File(new global::java.lang.StringBuffer().append(absolutePath).append(defaultExtension).toString());
		}

		public override bool accept(global::java.io.File file)
		{
			if (file == null)
			{
				return false;
			}
			if (!file.isFile())
			{
				// Directories and other non-regular entries are always accepted, which keeps them
				// visible in the chooser.
				return true;
			}
			global::System.String text = global::java.lang.String.instancehelper_toLowerCase(file.getName());
			for (int i = 0; i < this.extensions.Length; i++)
			{
				if (global::java.lang.String.instancehelper_endsWith(text, this.extensions[i]))
				{
					return true;
				}
			}
			return false;
		}

		public override global::System.String getDescription()
		{
			return this.description;
		}
	}
}
