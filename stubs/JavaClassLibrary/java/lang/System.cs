// Stand-in for IKVM's Java class library (java.lang.System, Runtime, Process, SecurityManager), which no registry here serves.
// Properties come from the .NET runtime; out/err print to the console; exec starts real processes.
using SysEnv = global::System.Environment;
using RuntimeInformation = global::System.Runtime.InteropServices.RuntimeInformation;
using OSPlatform = global::System.Runtime.InteropServices.OSPlatform;

namespace java.lang
{
	public static class System
	{
		public static readonly java.io.PrintStream @out = new java.io.PrintStream(new java.io.ConsoleOutputStream(false), true);
		public static readonly java.io.PrintStream err = new java.io.PrintStream(new java.io.ConsoleOutputStream(true), true);

		private static readonly object propsLock = new object();
		private static java.util.Properties props;

		private static java.util.Properties Props()
		{
			lock (propsLock)
			{
				if (props == null)
				{
					var p = new java.util.Properties();
					string osName = RuntimeInformation.IsOSPlatform(OSPlatform.Windows) ? "Windows " + (SysEnv.OSVersion.Version.Major >= 10 ? "10" : SysEnv.OSVersion.Version.ToString())
						: RuntimeInformation.IsOSPlatform(OSPlatform.OSX) ? "Mac OS X" : RuntimeInformation.IsOSPlatform(OSPlatform.Linux) ? "Linux" : RuntimeInformation.OSDescription;
					p.setProperty("os.name", osName);
					p.setProperty("os.version", SysEnv.OSVersion.Version.ToString());
					string arch = RuntimeInformation.OSArchitecture.ToString().ToLowerInvariant();
					p.setProperty("os.arch", arch == "x64" ? "amd64" : arch);
					// The Java version is fixed at 1.8.0 whatever runtime is underneath, whereas a
					// JVM reports its own version.
					p.setProperty("java.version", "1.8.0");
					p.setProperty("java.specification.version", "1.8");
					p.setProperty("java.vendor", "Java class library stand-in on .NET " + SysEnv.Version);
					p.setProperty("java.vm.name", ".NET " + RuntimeInformation.FrameworkDescription);
					p.setProperty("java.vm.version", SysEnv.Version.ToString());
					p.setProperty("user.home", SysEnv.GetFolderPath(SysEnv.SpecialFolder.UserProfile));
					p.setProperty("user.dir", global::System.IO.Directory.GetCurrentDirectory());
					p.setProperty("user.name", SysEnv.UserName);
					p.setProperty("java.io.tmpdir", global::System.IO.Path.GetTempPath());
					p.setProperty("file.separator", global::System.IO.Path.DirectorySeparatorChar.ToString());
					p.setProperty("path.separator", global::System.IO.Path.PathSeparator.ToString());
					p.setProperty("line.separator", SysEnv.NewLine);
					p.setProperty("file.encoding", "UTF-8");
					p.setProperty("user.language", global::System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName);
					props = p;
				}
				return props;
			}
		}

		public static string getProperty(string key) => Props().getProperty(key);
		public static string getProperty(string key, string def) => Props().getProperty(key, def);

		public static long currentTimeMillis() => global::System.DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();

		/// <summary>
		/// Null arrays and bad ranges come out as .NET argument exceptions from Array.Copy, whereas
		/// Java's arraycopy throws NullPointerException and IndexOutOfBoundsException for them.
		/// </summary>
		public static void arraycopy(object src, int srcPos, object dest, int destPos, int length)
		{
			var s = src as global::System.Array;
			var d = dest as global::System.Array;
			try
			{
				global::System.Array.Copy(s, srcPos, d, destPos, length);
			}
			catch (global::System.ArrayTypeMismatchException)
			{
				throw new ArrayStoreException();
			}
			catch (global::System.InvalidCastException)
			{
				throw new ArrayStoreException();
			}
		}

		public static void exit(int status) => Runtime.getRuntime().exit(status);
		public static void gc() => global::System.GC.Collect();
		public static SecurityManager getSecurityManager() => null;
	}

	public class SecurityManager : Object
	{
		public virtual void checkSystemClipboardAccess() { }
	}

	public class Runtime : Object
	{
		private static readonly Runtime current = new Runtime();

		private Runtime() { }

		public static Runtime getRuntime() => current;

		public virtual void exit(int status)
		{
			System.@out.flush();
			System.err.flush();
			SysEnv.Exit(status);
		}

		public virtual long freeMemory() => global::System.Math.Max(0, totalMemory() - global::System.GC.GetTotalMemory(false));
		public virtual long totalMemory() => global::System.GC.GetGCMemoryInfo().TotalCommittedBytes > 0 ? global::System.GC.GetGCMemoryInfo().TotalCommittedBytes : global::System.GC.GetTotalMemory(false);
		public virtual long maxMemory() => global::System.GC.GetGCMemoryInfo().TotalAvailableMemoryBytes;

		public virtual Process exec(string command) => exec(new java.util.StringTokenizer(command).ToArray());

		public virtual Process exec(string[] cmdarray)
		{
			var psi = new global::System.Diagnostics.ProcessStartInfo(cmdarray[0])
			{
				UseShellExecute = false,
				RedirectStandardInput = true,
				RedirectStandardOutput = true,
				RedirectStandardError = true
			};
			for (int i = 1; i < cmdarray.Length; i++) psi.ArgumentList.Add(cmdarray[i]);
			try
			{
				return new Process(global::System.Diagnostics.Process.Start(psi));
			}
			catch (global::System.ComponentModel.Win32Exception e)
			{
				throw new java.io.IOException(cmdarray[0] + " could not be started: " + e.Message);
			}
		}
	}

	/// <summary>
	/// Offers only waitFor, whereas Java's Process also gives the child's streams, exitValue and
	/// destroy.
	/// </summary>
	public class Process : Object
	{
		private readonly global::System.Diagnostics.Process process;

		internal Process(global::System.Diagnostics.Process process) { this.process = process; }

		public virtual int waitFor()
		{
			process.WaitForExit();
			return process.ExitCode;
		}
	}
}
