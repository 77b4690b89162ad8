// Stand-in for IKVM's Java class library (java.io.File), which no registry here serves. Hands on to System.IO.
using System;
using java.lang;
using SysPath = System.IO.Path;

namespace java.io
{
	public class File : java.lang.Object, Serializable, Comparable
	{
		public static readonly char separatorChar = SysPath.DirectorySeparatorChar;
		public static readonly string separator = SysPath.DirectorySeparatorChar.ToString();

		private readonly string path;

		public File(string pathname)
		{
			path = Normalize(pathname);
		}

		public File(File parent, string child)
		{
			path = parent == null ? Normalize(child) : Join(parent.path, Normalize(child));
		}

		private static string Join(string parent, string child)
		{
			if (parent.Length == 0) return SysPath.DirectorySeparatorChar + child.TrimStart(SysPath.DirectorySeparatorChar);
			if (parent.EndsWith(separator)) return parent + child.TrimStart(SysPath.DirectorySeparatorChar);
			return parent + separator + child.TrimStart(SysPath.DirectorySeparatorChar);
		}

		private static string Normalize(string p)
		{
			if (SysPath.DirectorySeparatorChar != '/') p = p.Replace('/', SysPath.DirectorySeparatorChar);
			string sep = separator;
			while (p.Contains(sep + sep)) p = p.Replace(sep + sep, sep);
			if (p.Length > 1 && p.EndsWith(sep) && !(p.Length == 3 && p[1] == ':')) p = p.Substring(0, p.Length - 1);
			return p;
		}

		public string getName()
		{
			int i = path.LastIndexOf(separatorChar);
			return i < 0 ? path : path.Substring(i + 1);
		}

		public string getParent()
		{
			int i = path.LastIndexOf(separatorChar);
			if (i < 0) return null;
			if (i == 0) return path.Length > 1 ? separator : null;
			return path.Substring(0, i);
		}

		public File getParentFile()
		{
			string p = getParent();
			return p == null ? null : new File(p);
		}

		public string getPath() => path;
		public bool isAbsolute() => SysPath.IsPathRooted(path) && (SysPath.DirectorySeparatorChar == '/' || path.Length > 2 && path[1] == ':');
		public string getAbsolutePath() => isAbsolute() ? path : SysPath.GetFullPath(path.Length == 0 ? "." : path);
		public File getAbsoluteFile() => new File(getAbsolutePath());

		/// <summary>
		/// Only makes the path absolute and normalizes its separators here; symbolic links stay as
		/// they are, while Java's getCanonicalPath resolves them.
		/// </summary>
		public string getCanonicalPath()
		{
			try
			{
				return Normalize(SysPath.GetFullPath(path.Length == 0 ? "." : path));
			}
			catch (System.Exception e)
			{
				throw new IOException(e.Message);
			}
		}

		public bool exists() => System.IO.File.Exists(path) || System.IO.Directory.Exists(path);
		public bool isDirectory() => System.IO.Directory.Exists(path);
		public bool isFile() => System.IO.File.Exists(path);

		public bool delete()
		{
			try
			{
				if (System.IO.File.Exists(path)) { System.IO.File.Delete(path); return true; }
				if (System.IO.Directory.Exists(path)) { System.IO.Directory.Delete(path, false); return true; }
			}
			catch (System.Exception) { }
			return false;
		}

		public bool mkdirs()
		{
			if (exists()) return false;
			try { System.IO.Directory.CreateDirectory(path); return true; } catch (System.Exception) { return false; }
		}

		public int compareTo(object o) => java.lang.String.CompareOrdinal(path, ((File)o).path);
		public override bool equals(object obj) => obj is File f && f.path == path;
		public override int hashCode() => java.lang.String.instancehelper_hashCode(path) ^ 1234321;
		public override string toString() => path;
	}
}
