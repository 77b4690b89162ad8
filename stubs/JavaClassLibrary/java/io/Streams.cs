// Stand-in for IKVM's Java class library (java.io byte streams), which no registry here serves.
// InputStream/OutputStream are small abstract classes; adapters hand on to System.IO.Stream in both directions.
using System;
using java.lang;
using SysStream = System.IO.Stream;

namespace java.io
{
	public interface Closeable : AutoCloseable
	{
	}

	public interface Flushable
	{
		void flush();
	}

	public abstract class InputStream : java.lang.Object, Closeable
	{
		public abstract int read();

		public virtual int read(byte[] b) => read(b, 0, b.Length);

		/// <summary>
		/// No bounds check on off and len here, and an IOException from a later read() goes out to
		/// the caller; Java's InputStream instead stops and returns the bytes it has already
		/// stored.
		/// </summary>
		public virtual int read(byte[] b, int off, int len)
		{
			if (len == 0) return 0;
			int c = read();
			if (c == -1) return -1;
			b[off] = (byte)c;
			int i = 1;
			for (; i < len; i++)
			{
				c = read();
				if (c == -1) break;
				b[off + i] = (byte)c;
			}
			return i;
		}

		public virtual long skip(long n)
		{
			long remaining = n;
			byte[] buf = new byte[(int)System.Math.Min(2048, System.Math.Max(1, n))];
			while (remaining > 0)
			{
				int r = read(buf, 0, (int)System.Math.Min(buf.Length, remaining));
				if (r < 0) break;
				remaining -= r;
			}
			return n - remaining;
		}

		public virtual int available() => 0;
		public virtual void close() { }
		public virtual void mark(int readlimit) { }
		public virtual void reset() => throw new IOException("no mark to go back to");
		public virtual bool markSupported() => false;

		internal SysStream AsStream() => this is DotNetInputStream d ? d.Inner : new InputStreamAdapter(this);
	}

	public abstract class OutputStream : java.lang.Object, Closeable, Flushable
	{
		public abstract void write(int b);
		public virtual void write(byte[] b) => write(b, 0, b.Length);

		public virtual void write(byte[] b, int off, int len)
		{
			for (int i = 0; i < len; i++) write(b[off + i]);
		}

		public virtual void flush() { }
		public virtual void close() { }
	}

	// A java.io.InputStream over a System.IO.Stream.
	public class DotNetInputStream : InputStream
	{
		internal readonly SysStream Inner;
		private long markPos = -1;

		public DotNetInputStream(SysStream inner) { Inner = inner; }

		public override int read()
		{
			try { return Inner.ReadByte(); }
			catch (System.IO.IOException e) { throw new IOException(e.Message, e); }
			catch (ObjectDisposedException) { throw new IOException("closed"); }
		}

		public override int read(byte[] b, int off, int len)
		{
			if (len == 0) return 0;
			try
			{
				int n = Inner.Read(b, off, len);
				return n == 0 ? -1 : n;
			}
			catch (System.IO.IOException e) { throw Mapped(e); }
			catch (ObjectDisposedException) { throw new IOException("closed"); }
		}

		private static IOException Mapped(System.IO.IOException e)
		{
			if (e.InnerException is System.Net.Sockets.SocketException se && se.SocketErrorCode == System.Net.Sockets.SocketError.TimedOut) return new java.net.SocketTimeoutException("Read timed out");
			return new IOException(e.Message, e);
		}

		public override int available()
		{
			try
			{
				if (Inner.CanSeek) return (int)System.Math.Min(int.MaxValue, System.Math.Max(0, Inner.Length - Inner.Position));
			}
			catch (NotSupportedException) { }
			return 0;
		}

		public override long skip(long n)
		{
			if (Inner.CanSeek && n > 0)
			{
				long k = System.Math.Min(n, System.Math.Max(0, Inner.Length - Inner.Position));
				Inner.Position += k;
				return k;
			}
			return base.skip(n);
		}

		public override bool markSupported() => Inner.CanSeek;
		public override void mark(int readlimit) { if (Inner.CanSeek) markPos = Inner.Position; }
		public override void reset()
		{
			if (!Inner.CanSeek || markPos < 0) throw new IOException("no mark to go back to");
			Inner.Position = markPos;
		}

		public override void close() => Inner.Dispose();
	}

	// A java.io.OutputStream over a System.IO.Stream.
	public class DotNetOutputStream : OutputStream
	{
		internal readonly SysStream Inner;

		public override void write(int b)
		{
			try { Inner.WriteByte((byte)b); }
			catch (System.IO.IOException e) { throw new IOException(e.Message, e); }
			catch (ObjectDisposedException) { throw new IOException("closed"); }
		}

		public override void write(byte[] b, int off, int len)
		{
			try { Inner.Write(b, off, len); }
			catch (System.IO.IOException e) { throw new IOException(e.Message, e); }
			catch (ObjectDisposedException) { throw new IOException("closed"); }
		}

		public override void flush()
		{
			try { Inner.Flush(); }
			catch (System.IO.IOException e) { throw new IOException(e.Message, e); }
			catch (ObjectDisposedException) { }
		}

		public override void close() => Inner.Dispose();
	}

	internal sealed class ConsoleOutputStream : OutputStream
	{
		private readonly SysStream inner;

		internal ConsoleOutputStream(bool error)
		{
			inner = error ? Console.OpenStandardError() : Console.OpenStandardOutput();
		}

		public override void write(int b) => inner.WriteByte((byte)b);
		public override void write(byte[] b, int off, int len) => inner.Write(b, off, len);
		public override void flush() => inner.Flush();
	}

	// A System.IO.Stream reading from a java.io.InputStream.
	internal sealed class InputStreamAdapter : SysStream
	{
		private readonly InputStream inner;
		internal InputStreamAdapter(InputStream inner) { this.inner = inner; }
		public override bool CanRead => true;
		public override bool CanSeek => false;
		public override bool CanWrite => false;
		public override long Length => throw new NotSupportedException();
		public override long Position { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
		public override void Flush() { }
		public override int Read(byte[] buffer, int offset, int count)
		{
			if (count == 0) return 0;
			int n = inner.read(buffer, offset, count);
			return n < 0 ? 0 : n;
		}
		public override long Seek(long offset, System.IO.SeekOrigin origin) => throw new NotSupportedException();
		public override void SetLength(long value) => throw new NotSupportedException();
		public override void Write(byte[] buffer, int offset, int count) => throw new NotSupportedException();
		protected override void Dispose(bool disposing) { if (disposing) inner.close(); base.Dispose(disposing); }
	}

	// A System.IO.Stream writing to a java.io.OutputStream.
	internal sealed class OutputStreamAdapter : SysStream
	{
		private readonly OutputStream inner;
		internal bool LeaveOpen;
		internal OutputStreamAdapter(OutputStream inner) { this.inner = inner; }
		public override bool CanRead => false;
		public override bool CanSeek => false;
		public override bool CanWrite => true;
		public override long Length => throw new NotSupportedException();
		public override long Position { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
		public override void Flush() => inner.flush();
		public override int Read(byte[] buffer, int offset, int count) => throw new NotSupportedException();
		public override long Seek(long offset, System.IO.SeekOrigin origin) => throw new NotSupportedException();
		public override void SetLength(long value) => throw new NotSupportedException();
		public override void Write(byte[] buffer, int offset, int count) => inner.write(buffer, offset, count);
		protected override void Dispose(bool disposing) { if (disposing && !LeaveOpen) inner.close(); base.Dispose(disposing); }
	}

	public class FilterInputStream : InputStream
	{
		protected internal volatile InputStream @in;

		protected internal FilterInputStream(InputStream @in) { this.@in = @in; }

		public override int read() => @in.read();
		public override int read(byte[] b, int off, int len) => @in.read(b, off, len);
		public override long skip(long n) => @in.skip(n);
		public override int available() => @in.available();
		public override void close() => @in.close();
		public override void mark(int readlimit) => @in.mark(readlimit);
		public override void reset() => @in.reset();
		public override bool markSupported() => @in.markSupported();
	}

	public class FilterOutputStream : OutputStream
	{
		protected internal OutputStream @out;

		public FilterOutputStream(OutputStream @out) { this.@out = @out; }

		public override void write(int b) => @out.write(b);
		public override void write(byte[] b, int off, int len)
		{
			for (int i = 0; i < len; i++) write(b[off + i]);
		}
		public override void flush() => @out.flush();
		public override void close()
		{
			try { flush(); }
			finally { @out.close(); }
		}
	}

	public class ByteArrayInputStream : InputStream
	{
		private readonly byte[] data;
		private readonly int end;
		private int next;
		private int marked;

		public ByteArrayInputStream(byte[] buf) : this(buf, 0, buf.Length) { }
		public ByteArrayInputStream(byte[] buf, int offset, int length)
		{
			data = buf;
			next = marked = offset;
			end = System.Math.Min(offset + length, buf.Length);
		}

		public override int read() => next < end ? data[next++] : -1;

		public override int read(byte[] b, int off, int len)
		{
			if (next >= end) return -1;
			int n = System.Math.Min(len, end - next);
			Buffer.BlockCopy(data, next, b, off, n);
			next += n;
			return n;
		}

		public override long skip(long n)
		{
			int k = (int)System.Math.Max(0, System.Math.Min(n, end - next));
			next += k;
			return k;
		}

		public override int available() => end - next;
		public override bool markSupported() => true;
		public override void mark(int readlimit) => marked = next;
		public override void reset() => next = marked;
	}

	// Collects what is written in a System.IO.MemoryStream.
	public class ByteArrayOutputStream : OutputStream
	{
		private readonly System.IO.MemoryStream bytes;

		public ByteArrayOutputStream() { bytes = new System.IO.MemoryStream(); }
		public ByteArrayOutputStream(int size) { bytes = new System.IO.MemoryStream(size); }

		public override void write(int b) { lock (bytes) bytes.WriteByte((byte)b); }
		public override void write(byte[] b, int off, int len) { lock (bytes) bytes.Write(b, off, len); }
		public virtual byte[] toByteArray() { lock (bytes) return bytes.ToArray(); }
		public virtual int size() { lock (bytes) return (int)bytes.Length; }
		public override string toString() => System.Text.Encoding.UTF8.GetString(toByteArray());
	}

	// Reads ahead in chunks. After mark(limit), the bytes read from then on stay in the chunk buffer
	// (up to limit of them) so that reset() can hand them out again.
	public class BufferedInputStream : FilterInputStream
	{
		private byte[] data;
		private int next, end;        // data[next..end) is read ahead and not yet handed out
		private int markedAt = -1;    // index in data of the marked byte, -1 when there is no mark
		private int markLimit;

		public BufferedInputStream(InputStream @in) : this(@in, 8192) { }
		public BufferedInputStream(InputStream @in, int size) : base(@in) { data = new byte[size]; }

		private bool ReadAhead()
		{
			if (markedAt >= 0 && next - markedAt > markLimit) markedAt = -1;
			int keepFrom = markedAt >= 0 ? markedAt : next;
			if (keepFrom > 0)
			{
				Buffer.BlockCopy(data, keepFrom, data, 0, end - keepFrom);
				next -= keepFrom;
				end -= keepFrom;
				if (markedAt >= 0) markedAt = 0;
			}
			if (end == data.Length) Array.Resize(ref data, data.Length * 2);
			int n = @in.read(data, end, data.Length - end);
			if (n > 0) end += n;
			return n > 0;
		}

		public override int read()
		{
			lock (this)
			{
				if (next == end && !ReadAhead()) return -1;
				return data[next++];
			}
		}

		/// <summary>
		/// Hands out at most what is already in the chunk buffer, even when the underlying stream
		/// has more ready; Java's BufferedInputStream keeps reading while the underlying stream's
		/// available() is above zero.
		/// </summary>
		public override int read(byte[] b, int off, int len)
		{
			if (len == 0) return 0;
			lock (this)
			{
				if (next == end && !ReadAhead()) return -1;
				int n = System.Math.Min(len, end - next);
				Buffer.BlockCopy(data, next, b, off, n);
				next += n;
				return n;
			}
		}

		public override int available() => (end - next) + @in.available();

		public override long skip(long n)
		{
			lock (this)
			{
				if (n <= 0) return 0;
				if (next == end && markedAt < 0) return @in.skip(n);
				if (next == end && !ReadAhead()) return 0;
				int k = (int)System.Math.Min(n, end - next);
				next += k;
				return k;
			}
		}

		public override bool markSupported() => true;
		public override void mark(int readlimit) { lock (this) { markedAt = next; markLimit = readlimit; } }

		public override void reset()
		{
			lock (this)
			{
				if (markedAt < 0) throw new IOException("no mark to go back to");
				next = markedAt;
			}
		}
	}

	public class FileInputStream : InputStream
	{
		private readonly System.IO.FileStream fs;

		public FileInputStream(string name) : this(new File(name)) { }
		public FileInputStream(File file)
		{
			try
			{
				fs = new System.IO.FileStream(file.getPath(), System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite);
			}
			catch (System.Exception e) when (e is System.IO.IOException || e is UnauthorizedAccessException || e is ArgumentException)
			{
				throw new FileNotFoundException(file.getPath() + " (" + e.Message + ")");
			}
		}

		/// <summary>
		/// FileStream errors come out here as .NET exceptions, such as ObjectDisposedException
		/// after close() or System.IO.IOException, where Java's FileInputStream throws
		/// java.io.IOException.
		/// </summary>
		public override int read() => fs.ReadByte();
		public override int read(byte[] b, int off, int len)
		{
			if (len == 0) return 0;
			int n = fs.Read(b, off, len);
			return n == 0 ? -1 : n;
		}
		/// <summary>
		/// Stops at the end of the file and turns a negative n into 0; Java's FileInputStream.skip
		/// may skip past the end of the file and, with a negative n, tries to skip backwards.
		/// </summary>
		public override long skip(long n)
		{
			long k = System.Math.Max(0, System.Math.Min(n, fs.Length - fs.Position));
			fs.Position += k;
			return k;
		}
		public override int available() => (int)System.Math.Min(int.MaxValue, fs.Length - fs.Position);
		public override void close() => fs.Dispose();
	}

	public class FileOutputStream : OutputStream
	{
		private readonly System.IO.FileStream fs;

		public FileOutputStream(string name) : this(new File(name), false) { }
		public FileOutputStream(File file) : this(file, false) { }
		public FileOutputStream(File file, bool append)
		{
			try
			{
				fs = new System.IO.FileStream(file.getPath(), append ? System.IO.FileMode.Append : System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.Read);
			}
			catch (System.Exception e) when (e is System.IO.IOException || e is UnauthorizedAccessException || e is ArgumentException)
			{
				throw new FileNotFoundException(file.getPath() + " (" + e.Message + ")");
			}
		}

		/// <summary>
		/// FileStream buffers writes, so bytes reach the file only on flush() or close(); Java's
		/// FileOutputStream passes each write straight to the file, and its flush() does nothing.
		/// </summary>
		public override void write(int b) => fs.WriteByte((byte)b);
		public override void write(byte[] b, int off, int len)
		{
			fs.Write(b, off, len);
		}
		public override void flush() => fs.Flush();
		public override void close() => fs.Dispose();
	}
}
