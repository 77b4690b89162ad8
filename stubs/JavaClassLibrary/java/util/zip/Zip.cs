// Stand-in for IKVM's Java class library (java.util.zip and java.util.jar), which no registry here serves.
// Zip archives, gzip and deflate are done by System.IO.Compression; Adler-32 and CRC-32 are computed here.
using System;
using System.IO;
using System.IO.Compression;
using java.lang;
using JObject = java.lang.Object;

namespace java.util.zip
{
	public class ZipException : java.io.IOException
	{
		public ZipException() { }
		public ZipException(string message) : base(message) { }
	}

	public interface Checksum
	{
		void update(byte[] b, int off, int len);
		long getValue();
	}

	public class Adler32 : JObject, Checksum
	{
		private uint a = 1, b;

		public Adler32() { }

		public virtual void update(byte[] buf) => update(buf, 0, buf.Length);

		public virtual void update(byte[] buf, int off, int len)
		{
			for (int i = 0; i < len; i++)
			{
				a = (a + buf[off + i]) % 65521;
				b = (b + a) % 65521;
			}
		}

		public virtual long getValue() => ((long)b << 16) | a;
	}

	public class CRC32 : JObject, Checksum
	{
		private static readonly uint[] Table = MakeTable();
		private uint crc = 0xffffffff;

		private static uint[] MakeTable()
		{
			var t = new uint[256];
			for (uint n = 0; n < 256; n++)
			{
				uint c = n;
				for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xedb88320 ^ (c >> 1) : c >> 1;
				t[n] = c;
			}
			return t;
		}

		public virtual void update(byte[] buf, int off, int len)
		{
			for (int i = 0; i < len; i++) crc = Table[(crc ^ buf[off + i]) & 0xff] ^ (crc >> 8);
		}

		public virtual long getValue() => ~crc & 0xffffffffL;
	}

	public class ZipEntry : JObject, Cloneable
	{
		public const int STORED = 0;
		public const int DEFLATED = 8;

		private readonly string name;
		private long time = -1, size = -1, csize = -1, crc = -1;
		private int method = -1;
		private string comment;
		private byte[] extra;

		/// <summary>
		/// A null name is accepted; Java's ZipEntry throws NullPointerException.
		/// </summary>
		public ZipEntry(string name)
		{
			this.name = name;
		}

		public ZipEntry(ZipEntry e)
		{
			name = e.name;
			time = e.time; size = e.size; csize = e.csize; crc = e.crc; method = e.method;
			comment = e.comment;
			extra = e.extra == null ? null : (byte[])e.extra.Clone();
		}

		public virtual string getName() => name;
		public virtual long getTime() => time;
		public virtual void setTime(long t) => time = t;
		public virtual void setSize(long s) => size = s;
		public virtual void setCompressedSize(long s) => csize = s;
		public virtual void setCrc(long c) => crc = c;
		public virtual int getMethod() => method;
		public virtual void setMethod(int m) => method = m;
		public virtual string getComment() => comment;
		public virtual void setComment(string c) => comment = c;
		public override string toString() => name;
		public override int hashCode() => java.lang.String.instancehelper_hashCode(name);
	}

	// Reads the whole underlying stream when the first entry is asked for, then walks its entries.
	public class ZipInputStream : InflaterInputStream
	{
		private ZipArchive archive;
		private int next;
		private System.IO.Stream current;
		private bool closed;

		public ZipInputStream(java.io.InputStream @in) : base(@in, new Inflater(true)) { }

		private void EnsureOpen()
		{
			if (closed) throw new java.io.IOException("closed");
		}

		public virtual ZipEntry getNextEntry()
		{
			EnsureOpen();
			if (archive == null)
			{
				var ms = new MemoryStream();
				byte[] buf = new byte[8192];
				int n;
				while ((n = @in.read(buf, 0, buf.Length)) > 0) ms.Write(buf, 0, n);
				ms.Position = 0;
				if (ms.Length == 0) return null;
				try
				{
					archive = new ZipArchive(ms, ZipArchiveMode.Read);
				}
				catch (InvalidDataException e)
				{
					throw new ZipException(e.Message);
				}
			}
			closeEntry();
			if (next >= archive.Entries.Count) return null;
			ZipArchiveEntry e2 = archive.Entries[next++];
			try
			{
				current = e2.Open();
			}
			catch (InvalidDataException e)
			{
				throw new ZipException(e.Message);
			}
			return Describe(e2, CreateEntry(e2.FullName));
		}

		internal static ZipEntry Describe(ZipArchiveEntry e, ZipEntry z)
		{
			z.setTime(e.LastWriteTime.ToUnixTimeMilliseconds());
			z.setSize(e.Length);
			z.setCompressedSize(e.CompressedLength);
			z.setCrc(e.Crc32);
			// The method is guessed from the sizes, so a deflated entry that did not shrink shows
			// as STORED; Java reads it from the entry header.
			z.setMethod(e.CompressedLength == e.Length && e.Length > 0 ? ZipEntry.STORED : ZipEntry.DEFLATED);
			if (!string.IsNullOrEmpty(e.Comment)) z.setComment(e.Comment);
			return z;
		}

		protected virtual ZipEntry CreateEntry(string name) => new ZipEntry(name);

		public virtual void closeEntry()
		{
			EnsureOpen();
			current?.Dispose();
			current = null;
		}

		public override int read()
		{
			byte[] b = new byte[1];
			return read(b, 0, 1) <= 0 ? -1 : b[0];
		}

		public override int read(byte[] b, int off, int len)
		{
			EnsureOpen();
			if (len == 0) return 0;
			if (current == null) return -1;
			try
			{
				int n = current.Read(b, off, len);
				return n == 0 ? -1 : n;
			}
			catch (InvalidDataException e)
			{
				throw new ZipException(e.Message);
			}
		}

		/// <summary>
		/// A negative n gives 0 here; Java throws IllegalArgumentException.
		/// </summary>
		public override long skip(long n)
		{
			byte[] buf = new byte[512];
			long total = 0;
			while (total < n)
			{
				int r = read(buf, 0, (int)System.Math.Min(buf.Length, n - total));
				if (r < 0) break;
				total += r;
			}
			return total;
		}

		public override int available()
		{
			EnsureOpen();
			// Stays 1 after the entry's data is used up, until the entry is closed; Java gives 0
			// at the entry's end.
			return current == null ? 0 : 1;
		}

		public override void close()
		{
			if (closed) return;
			closed = true;
			current?.Dispose();
			archive?.Dispose();
			@in.close();
		}
	}

	public class ZipOutputStream : DeflaterOutputStream
	{
		public const int STORED = ZipEntry.STORED;
		public const int DEFLATED = ZipEntry.DEFLATED;

		private ZipArchive archive;
		private System.IO.Stream entryStream;
		private int method = DEFLATED;
		private int level = -1;
		private string comment;
		private bool finished;
		private readonly System.Collections.Generic.HashSet<string> names = new System.Collections.Generic.HashSet<string>();

		public ZipOutputStream(java.io.OutputStream @out) : base(@out, new Deflater(Deflater.DEFAULT_COMPRESSION, true)) { }

		public virtual void setMethod(int m)
		{
			// Any value is accepted; Java throws IllegalArgumentException for anything but STORED
			// or DEFLATED.
			method = m;
		}

		public virtual void setLevel(int l)
		{
			// No range check; Java throws IllegalArgumentException outside -1 to 9, while here
			// such levels compress as Optimal.
			level = l;
		}

		private ZipArchive Archive()
		{
			if (archive == null)
			{
				var target = new java.io.OutputStreamAdapter(@out) { LeaveOpen = true };
				archive = new ZipArchive(target, ZipArchiveMode.Create, true);
			}
			return archive;
		}

		public virtual void putNextEntry(ZipEntry e)
		{
			if (finished) throw new java.io.IOException("closed");
			if (entryStream != null) closeEntry();
			if (!names.Add(e.getName())) throw new ZipException(e.getName() + " is already in the archive");
			int m = e.getMethod() == -1 ? method : e.getMethod();
			// STORED here needs no size or CRC on the entry; Java throws ZipException when a
			// STORED entry lacks them.
			CompressionLevel cl = m == STORED || level == 0 ? CompressionLevel.NoCompression : level == 9 ? CompressionLevel.SmallestSize : level >= 1 && level <= 3 ? CompressionLevel.Fastest : CompressionLevel.Optimal;
			ZipArchiveEntry ze = Archive().CreateEntry(e.getName(), cl);
			long t = e.getTime() == -1 ? java.lang.System.currentTimeMillis() : e.getTime();
			try { ze.LastWriteTime = DateTimeOffset.FromUnixTimeMilliseconds(t).ToLocalTime(); } catch (ArgumentOutOfRangeException) { }
			if (e.getComment() != null) ze.Comment = e.getComment();
			entryStream = ze.Open();
		}

		public virtual void closeEntry()
		{
			if (entryStream != null)
			{
				entryStream.Dispose();
				entryStream = null;
			}
		}

		public override void write(int b) => write(new[] { (byte)b }, 0, 1);

		public override void write(byte[] b, int off, int len)
		{
			if (entryStream == null) throw new ZipException("putNextEntry first");
			entryStream.Write(b, off, len);
		}

		public override void finish()
		{
			if (finished) return;
			if (archive == null && names.Count == 0)
			{
				Archive();
			}
			closeEntry();
			if (comment != null) Archive().Comment = comment;
			archive.Dispose();
			finished = true;
			@out.flush();
		}

		public override void flush() => @out.flush();

		public override void close()
		{
			if (!finished) finish();
			@out.close();
		}
	}

	public class Inflater : JObject
	{
		internal readonly bool Nowrap;

		public Inflater() : this(false) { }
		/// <summary>
		/// Unlike Java's Inflater, this one has no inflate methods; InflaterInputStream only reads
		/// nowrap to choose raw deflate or zlib.
		/// </summary>
		public Inflater(bool nowrap) { Nowrap = nowrap; }
	}

	public class Deflater : JObject
	{
		public const int DEFAULT_COMPRESSION = -1;

		internal readonly bool Nowrap;
		internal int Level;

		public Deflater() : this(DEFAULT_COMPRESSION, false) { }
		/// <summary>
		/// Only level and nowrap are kept, for DeflaterOutputStream; the deflate methods of Java's
		/// Deflater are absent.
		/// </summary>
		public Deflater(int level, bool nowrap) { Level = level; Nowrap = nowrap; }

		internal CompressionLevel NetLevel => Level == 0 ? CompressionLevel.NoCompression : Level == 9 ? CompressionLevel.SmallestSize : Level >= 1 && Level <= 3 ? CompressionLevel.Fastest : CompressionLevel.Optimal;
	}

	public class InflaterInputStream : java.io.FilterInputStream
	{
		protected Inflater inf;
		private System.IO.Stream z;

		public InflaterInputStream(java.io.InputStream @in, Inflater inf) : this(@in, inf, 512) { }
		/// <summary>
		/// size is ignored; Java uses it as the buffer size and throws IllegalArgumentException
		/// when it is 0 or less.
		/// </summary>
		public InflaterInputStream(java.io.InputStream @in, Inflater inf, int size) : base(@in)
		{
			this.inf = inf;
		}

		private System.IO.Stream Z()
		{
			if (z == null)
			{
				System.IO.Stream src = @in.AsStream();
				z = inf.Nowrap ? new DeflateStream(src, CompressionMode.Decompress, true) : (System.IO.Stream)new ZLibStream(src, CompressionMode.Decompress, true);
			}
			return z;
		}

		public override int read()
		{
			byte[] b = new byte[1];
			return read(b, 0, 1) <= 0 ? -1 : b[0];
		}

		public override int read(byte[] b, int off, int len)
		{
			if (len == 0) return 0;
			try
			{
				int n = Z().Read(b, off, len);
				return n == 0 ? -1 : n;
			}
			catch (InvalidDataException e)
			{
				throw new ZipException(e.Message);
			}
		}

		/// <summary>
		/// Always 0; Java's InflaterInputStream gives 1 until the end of data.
		/// </summary>
		public override int available() => 0;
		public override bool markSupported() => false;
		public override void mark(int readlimit) { }
		public override void reset() => throw new java.io.IOException("no mark to go back to");

		public override long skip(long n)
		{
			byte[] buf = new byte[512];
			long total = 0;
			while (total < n)
			{
				int r = read(buf, 0, (int)System.Math.Min(buf.Length, n - total));
				if (r < 0) break;
				total += r;
			}
			return total;
		}

		public override void close()
		{
			z?.Dispose();
			@in.close();
		}
	}

	public class GZIPInputStream : InflaterInputStream
	{
		private readonly GZipStream gz;

		public GZIPInputStream(java.io.InputStream @in, int size) : base(@in, new Inflater(true), size)
		{
			// Java reads and checks the gzip header in the constructor.
			var peek = new PeekStream(@in);
			if (!peek.IsGzip) throw new ZipException("not gzip data");
			gz = new GZipStream(peek, CompressionMode.Decompress, true);
		}

		// Puts back the two header bytes read to check the gzip magic number.
		private sealed class PeekStream : System.IO.Stream
		{
			private readonly java.io.InputStream src;
			private readonly byte[] head = new byte[2];
			private int headLen, headPos;
			internal readonly bool IsGzip;

			internal PeekStream(java.io.InputStream src)
			{
				this.src = src;
				while (headLen < 2)
				{
					int n = src.read(head, headLen, 2 - headLen);
					if (n < 0) throw new java.io.EOFException();
					headLen += n;
				}
				IsGzip = head[0] == 0x1f && head[1] == 0x8b;
			}

			public override bool CanRead => true;
			public override bool CanSeek => false;
			public override bool CanWrite => false;
			public override long Length => throw new NotSupportedException();
			public override long Position { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
			public override void Flush() { }
			public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();
			public override void SetLength(long value) => throw new NotSupportedException();
			public override void Write(byte[] buffer, int offset, int count) => throw new NotSupportedException();

			public override int Read(byte[] buffer, int offset, int count)
			{
				if (count == 0) return 0;
				if (headPos < headLen)
				{
					int k = System.Math.Min(count, headLen - headPos);
					Array.Copy(head, headPos, buffer, offset, k);
					headPos += k;
					return k;
				}
				int n = src.read(buffer, offset, count);
				return n < 0 ? 0 : n;
			}
		}

		public override int read(byte[] b, int off, int len)
		{
			if (len == 0) return 0;
			try
			{
				int n = gz.Read(b, off, len);
				return n == 0 ? -1 : n;
			}
			catch (InvalidDataException e)
			{
				throw new ZipException(e.Message);
			}
		}

		public override void close()
		{
			gz.Dispose();
			@in.close();
		}
	}

	public class DeflaterOutputStream : java.io.FilterOutputStream
	{
		protected Deflater def;
		private System.IO.Stream z;

		public DeflaterOutputStream(java.io.OutputStream @out, Deflater def) : base(@out) { this.def = def; }

		private System.IO.Stream Z()
		{
			if (z == null)
			{
				var target = new java.io.OutputStreamAdapter(@out) { LeaveOpen = true };
				z = def.Nowrap ? new DeflateStream(target, def.NetLevel, true) : (System.IO.Stream)new ZLibStream(target, def.NetLevel, true);
			}
			return z;
		}

		public override void write(int b) => write(new[] { (byte)b }, 0, 1);
		public override void write(byte[] b, int off, int len) => Z().Write(b, off, len);

		public virtual void finish()
		{
			Z().Dispose();
			@out.flush();
		}

		public override void flush() { z?.Flush(); @out.flush(); }

		public override void close()
		{
			finish();
			@out.close();
		}
	}

}

namespace java.util.jar
{
	public class JarEntry : java.util.zip.ZipEntry
	{
		public JarEntry(string name) : base(name) { }
	}

	/// <summary>
	/// Keys are plain strings compared case-sensitively; Java's Attributes.Name keys ignore case.
	/// </summary>
	public class Attributes : java.util.HashMap
	{
	}

	public class Manifest : java.lang.Object
	{
		private readonly Attributes main = new Attributes();
		private readonly java.util.HashMap entries = new java.util.HashMap();

		public Manifest() { }
		public Manifest(java.io.InputStream @is) { read(@is); }

		public virtual void read(java.io.InputStream @is)
		{
			var r = new java.io.BufferedReader(new java.io.InputStreamReader(@is, "UTF-8"));
			Attributes current = main;
			string line, lastKey = null;
			while ((line = r.readLine()) != null)
			{
				if (line.Length == 0) { current = null; lastKey = null; continue; }
				if (line.StartsWith(" ") && lastKey != null && current != null)
				{
					current.put(lastKey, (string)current.get(lastKey) + line.Substring(1));
					continue;
				}
				int c = line.IndexOf(": ");
				// A line without ": " is skipped; Java's Manifest throws IOException for such a
				// header.
				if (c < 0) continue;
				string key = line.Substring(0, c), value = line.Substring(c + 2);
				if (current == null)
				{
					current = new Attributes();
					if (key == "Name") { entries.put(value, current); lastKey = null; continue; }
				}
				current.put(key, value);
				lastKey = key;
			}
		}
	}

	public class JarInputStream : java.util.zip.ZipInputStream
	{
		private Manifest manifest;
		private JarEntry pending;
		private bool started;

		public JarInputStream(java.io.InputStream @in) : this(@in, true) { }

		/// <summary>
		/// verify is ignored: no jar signature is checked, unlike Java.
		/// </summary>
		public JarInputStream(java.io.InputStream @in, bool verify) : base(@in)
		{
			// Java reads the manifest (META-INF/MANIFEST.MF, the first entries of a jar) at once.
			java.util.zip.ZipEntry e = base.getNextEntry();
			if (e != null && string.Equals(e.getName(), "META-INF/", StringComparison.OrdinalIgnoreCase)) e = base.getNextEntry();
			if (e != null && string.Equals(e.getName(), "META-INF/MANIFEST.MF", StringComparison.OrdinalIgnoreCase))
			{
				manifest = new Manifest(new NoClose(this));
				e = base.getNextEntry();
			}
			pending = (JarEntry)e;
		}

		private sealed class NoClose : java.io.FilterInputStream
		{
			internal NoClose(java.io.InputStream @in) : base(@in) { }
			public override void close() { }
		}

		protected override java.util.zip.ZipEntry CreateEntry(string name) => new JarEntry(name);

		public override java.util.zip.ZipEntry getNextEntry()
		{
			if (!started)
			{
				started = true;
				return pending;
			}
			return base.getNextEntry();
		}

		public virtual JarEntry getNextJarEntry() => (JarEntry)getNextEntry();
	}
}
