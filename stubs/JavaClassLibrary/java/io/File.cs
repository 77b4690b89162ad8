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
		public static readonly char pathSeparatorChar = SysPath.PathSeparator;
		public static readonly string pathSeparator = SysPath.PathSeparator.ToString();

		private readonly string path;

		public File(string pathname)
		{
			if (pathname == null) throw new NullPointerException();
			path = Normalize(pathname);
		}

		public File(string parent, string child)
		{
			if (child == null) throw new NullPointerException();
			path = parent == null ? Normalize(child) : Join(Normalize(parent), Normalize(child));
		}

		public File(File parent, string child)
		{
			if (child == null) throw new NullPointerException();
			path = parent == null ? Normalize(child) : Join(parent.path, Normalize(child));
		}

		public File(java.net.URI uri) : this(new Uri(uri.toString()).LocalPath) { }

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

		public File getCanonicalFile() => new File(getCanonicalPath());

		public bool exists() => System.IO.File.Exists(path) || System.IO.Directory.Exists(path);
		public bool isDirectory() => System.IO.Directory.Exists(path);
		public bool isFile() => System.IO.File.Exists(path);
		public bool isHidden() => getName().StartsWith(".") || (exists() && (System.IO.File.GetAttributes(path) & System.IO.FileAttributes.Hidden) != 0);
		public bool canRead() => exists();
		public bool canWrite() => exists() && (isDirectory() || (System.IO.File.GetAttributes(path) & System.IO.FileAttributes.ReadOnly) == 0);
		public long length() => isFile() ? new System.IO.FileInfo(path).Length : 0;
		public long lastModified() => exists() ? new DateTimeOffset(System.IO.File.GetLastWriteTimeUtc(path)).ToUnixTimeMilliseconds() : 0;

		public bool setLastModified(long time)
		{
			if (!exists()) return false;
			System.IO.File.SetLastWriteTimeUtc(path, DateTimeOffset.FromUnixTimeMilliseconds(time).UtcDateTime);
			return true;
		}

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

		public void deleteOnExit()
		{
			string p = path;
			AppDomain.CurrentDomain.ProcessExit += (s, e) => { try { System.IO.File.Delete(p); } catch (System.Exception) { } };
		}

		public bool mkdir()
		{
			if (exists()) return false;
			string parent = getParent();
			if (parent != null && !System.IO.Directory.Exists(parent)) return false;
			try { System.IO.Directory.CreateDirectory(path); return true; } catch (System.Exception) { return false; }
		}

		public bool mkdirs()
		{
			if (exists()) return false;
			try { System.IO.Directory.CreateDirectory(path); return true; } catch (System.Exception) { return false; }
		}

		public bool createNewFile()
		{
			try
			{
				using (new System.IO.FileStream(path, System.IO.FileMode.CreateNew)) { }
				return true;
			}
			catch (System.IO.IOException) when (exists())
			{
				return false;
			}
			catch (System.Exception e)
			{
				throw new IOException(e.Message);
			}
		}

		public bool renameTo(File dest)
		{
			try
			{
				if (System.IO.File.Exists(path)) System.IO.File.Move(path, dest.path);
				else if (System.IO.Directory.Exists(path)) System.IO.Directory.Move(path, dest.path);
				else return false;
				return true;
			}
			catch (System.Exception) { return false; }
		}

		public string[] list()
		{
			if (!isDirectory()) return null;
			try
			{
				return Array.ConvertAll(System.IO.Directory.GetFileSystemEntries(path), SysPath.GetFileName);
			}
			catch (System.Exception) { return null; }
		}

		public string[] list(FilenameFilter filter)
		{
			string[] names = list();
			if (names == null || filter == null) return names;
			return Array.FindAll(names, n => filter.accept(this, n));
		}

		public File[] listFiles()
		{
			string[] names = list();
			return names == null ? null : Array.ConvertAll(names, n => new File(this, n));
		}

		public File[] listFiles(FileFilter filter)
		{
			File[] files = listFiles();
			if (files == null || filter == null) return files;
			return Array.FindAll(files, f => filter.accept(f));
		}

		public File[] listFiles(FilenameFilter filter)
		{
			File[] files = listFiles();
			if (files == null || filter == null) return files;
			return Array.FindAll(files, f => filter.accept(this, f.getName()));
		}

		public static File[] listRoots() => Array.ConvertAll(System.IO.DriveInfo.GetDrives(), d => new File(d.Name));

		public static File createTempFile(string prefix, string suffix) => createTempFile(prefix, suffix, null);

		public static File createTempFile(string prefix, string suffix, File directory)
		{
			if (prefix == null || prefix.Length < 3) throw new IllegalArgumentException("Prefix string too short");
			string dir = directory == null ? SysPath.GetTempPath() : directory.path;
			for (int i = 0; i < 100; i++)
			{
				var f = new File(dir, prefix + ((long)Random.Shared.NextInt64() & long.MaxValue) + (suffix ?? ".tmp"));
				if (f.createNewFile()) return f;
			}
			throw new IOException("Unable to create temporary file");
		}

		public java.net.URL toURL() => new java.net.URL(toURI().toString());
		public java.net.URI toURI() => new java.net.URI(new Uri(getAbsolutePath() + (isDirectory() ? separator : "")).AbsoluteUri);

		public int compareTo(object o) => java.lang.String.CompareOrdinal(path, ((File)o).path);
		public override bool equals(object obj) => obj is File f && f.path == path;
		public override int hashCode() => java.lang.String.instancehelper_hashCode(path) ^ 1234321;
		public override string toString() => path;
	}
}
