// Stand-in for IKVM's Java class library (java.io data streams, print streams, readers and writers, exceptions),
// which no registry here serves. Big-endian data and modified UTF-8 as Java writes them; text via System.Text encodings.
using System;
using java.lang;

namespace java.io
{
	public class IOException : java.lang.Exception
	{
		public IOException() { }
		public IOException(string message) : base(message) { }
		public IOException(string message, System.Exception cause) : base(message, cause) { }
	}

	public class EOFException : IOException
	{
		public EOFException() { }
	}

	public class FileNotFoundException : IOException
	{
		public FileNotFoundException() { }
		public FileNotFoundException(string message) : base(message) { }
	}

	public class UnsupportedEncodingException : IOException
	{
		public UnsupportedEncodingException() { }
		public UnsupportedEncodingException(string message) : base(message) { }
	}

	public class InterruptedIOException : IOException
	{
		public InterruptedIOException() { }
		public InterruptedIOException(string message) : base(message) { }
	}

	public class UTFDataFormatException : IOException
	{
		public UTFDataFormatException() { }
		public UTFDataFormatException(string message) : base(message) { }
	}

	public interface DataInput
	{
		void readFully(byte[] b);
		int readInt();
		string readUTF();
	}

	public interface DataOutput
	{
		void writeInt(int v);
		void writeUTF(string s);
	}

	public interface FileFilter
	{
		bool accept(File f);
	}

	public class DataInputStream : FilterInputStream, DataInput
	{
		public DataInputStream(InputStream @in) : base(@in) { }

		public override int read(byte[] b, int off, int len) => @in.read(b, off, len);

		public void readFully(byte[] b) => readFully(b, 0, b.Length);

		public void readFully(byte[] b, int off, int len)
		{
			int n = 0;
			while (n < len)
			{
				int r = @in.read(b, off + n, len - n);
				if (r < 0) throw new EOFException();
				n += r;
			}
		}

		public int skipBytes(int n)
		{
			int total = 0;
			while (total < n)
			{
				int cur = (int)@in.skip(n - total);
				if (cur <= 0) break;
				total += cur;
			}
			return total;
		}

		private int ReadByteOrEof()
		{
			int c = @in.read();
			if (c < 0) throw new EOFException();
			return c;
		}

		public int readUnsignedShort() => (ReadByteOrEof() << 8) | ReadByteOrEof();
		public int readInt() => (ReadByteOrEof() << 24) | (ReadByteOrEof() << 16) | (ReadByteOrEof() << 8) | ReadByteOrEof();

		public string readUTF() => readUTF(this);

		public static string readUTF(DataInput input)
		{
			var din = input as DataInputStream;
			int len = din != null ? din.readUnsignedShort() : ((input.readInt() >> 16) & 0xffff);
			byte[] b = new byte[len];
			input.readFully(b);
			return ModifiedUtf8.Decode(b);
		}
	}

	internal static class ModifiedUtf8
	{
		internal static string Decode(byte[] b)
		{
			var sb = new System.Text.StringBuilder(b.Length);
			int i = 0;
			while (i < b.Length)
			{
				// Continuation bytes are not checked for the 10xxxxxx bit pattern here. Java's
				// readUTF throws UTFDataFormatException when the second or third byte of a
				// character does not match it.
				int c = b[i];
				if (c < 0x80) { sb.Append((char)c); i++; }
				else if ((c & 0xe0) == 0xc0)
				{
					if (i + 1 >= b.Length) throw new UTFDataFormatException("modified UTF-8 ends inside a character");
					sb.Append((char)(((c & 0x1f) << 6) | (b[i + 1] & 0x3f)));
					i += 2;
				}
				else if ((c & 0xf0) == 0xe0)
				{
					if (i + 2 >= b.Length) throw new UTFDataFormatException("modified UTF-8 ends inside a character");
					sb.Append((char)(((c & 0x0f) << 12) | ((b[i + 1] & 0x3f) << 6) | (b[i + 2] & 0x3f)));
					i += 3;
				}
				else throw new UTFDataFormatException("bad modified UTF-8 at byte " + i);
			}
			return sb.ToString();
		}

		internal static byte[] Encode(string s)
		{
			var ms = new System.IO.MemoryStream(s.Length);
			foreach (char c in s)
			{
				if (c >= 1 && c < 0x80) ms.WriteByte((byte)c);
				else if (c < 0x800)
				{
					ms.WriteByte((byte)(0xc0 | (c >> 6)));
					ms.WriteByte((byte)(0x80 | (c & 0x3f)));
				}
				else
				{
					ms.WriteByte((byte)(0xe0 | (c >> 12)));
					ms.WriteByte((byte)(0x80 | ((c >> 6) & 0x3f)));
					ms.WriteByte((byte)(0x80 | (c & 0x3f)));
				}
			}
			return ms.ToArray();
		}
	}

	public class DataOutputStream : FilterOutputStream, DataOutput
	{
		protected int written;

		public DataOutputStream(OutputStream @out) : base(@out) { }

		public override void write(int b) { @out.write(b); written++; }
		public override void write(byte[] b, int off, int len) { @out.write(b, off, len); written += len; }
		public override void flush() => @out.flush();

		public void writeShort(int v) { write((v >> 8) & 0xff); write(v & 0xff); }
		public void writeInt(int v) { write(new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v }, 0, 4); }

		public void writeUTF(string s)
		{
			byte[] b = ModifiedUtf8.Encode(s);
			if (b.Length > 65535) throw new UTFDataFormatException(b.Length + " bytes is more than a UTF string can hold");
			writeShort(b.Length);
			write(b, 0, b.Length);
		}
	}

	public class PrintStream : FilterOutputStream, Appendable
	{
		private readonly bool autoFlush;
		private readonly System.Text.Encoding encoding;
		// Write errors are swallowed: printing never throws.

		public PrintStream(OutputStream @out, bool autoFlush) : base(@out) { this.autoFlush = autoFlush; encoding = new System.Text.UTF8Encoding(false); }

		/// <summary>
		/// Swallowed errors leave no trace in this stub. Java's PrintStream sets an error flag that
		/// checkError() reports, and this stub has no such flag or method.
		/// </summary>
		public override void write(int b)
		{
			lock (this)
			{
				try
				{
					@out.write(b);
					if (b == '\n' && autoFlush) @out.flush();
				}
				catch (IOException) { }
			}
		}

		public override void write(byte[] b, int off, int len)
		{
			lock (this)
			{
				try
				{
					@out.write(b, off, len);
					if (autoFlush) @out.flush();
				}
				catch (IOException) { }
			}
		}

		public override void flush()
		{
			lock (this)
			{
				try { @out.flush(); } catch (IOException) { }
			}
		}

		public override void close()
		{
			lock (this)
			{
				try { @out.close(); } catch (IOException) { }
			}
		}

		private void Text(string s)
		{
			byte[] b = encoding.GetBytes(s);
			lock (this)
			{
				try
				{
					@out.write(b, 0, b.Length);
					if (autoFlush && s.IndexOf('\n') >= 0) @out.flush();
				}
				catch (IOException) { }
			}
		}

		public virtual void print(string s) => Text(s ?? "null");

		public virtual void println(string s) => Text((s ?? "null") + Environment.NewLine);
	}

	public abstract class Writer : java.lang.Object, Appendable, Closeable, Flushable
	{
		protected object @lock;

		protected Writer() { @lock = this; }
		protected Writer(object @lock) { this.@lock = @lock; }

		public abstract void write(char[] cbuf, int off, int len);
		public virtual void write(int c) => write(new[] { (char)c }, 0, 1);
		public virtual void write(string str) => write(str, 0, str.Length);
		public virtual void write(string str, int off, int len) => write(str.ToCharArray(off, len), 0, len);
		public abstract void flush();
		public abstract void close();
	}

	public abstract class Reader : java.lang.Object, Closeable
	{
		protected object @lock;

		protected Reader() { @lock = this; }
		protected Reader(object @lock) { this.@lock = @lock; }

		public abstract int read(char[] cbuf, int off, int len);

		public virtual bool ready() => false;
		public abstract void close();
	}

	public class StringWriter : Writer
	{
		private readonly StringBuffer buf;

		public StringWriter() { buf = new StringBuffer(); @lock = buf; }

		public override void write(int c) => buf.append((char)c);
		public override void write(char[] cbuf, int off, int len) => buf.append(cbuf, off, len);
		public override void write(string str) => buf.append(str);
		public override void write(string str, int off, int len) => buf.append(str.Substring(off, len));
		public override void flush() { }
		public override void close() { }
		public override string toString() => buf.toString();
	}

	/// <summary>
	/// No constructor takes a string, so str is always null. Every read and ready therefore throws
	/// IOException("closed"), unlike Java's StringReader(String), which reads the given text.
	/// </summary>
	public class StringReader : Reader
	{
		private string str;
		private int next;

		private void Open() { if (str == null) throw new IOException("closed"); }

		public override int read(char[] cbuf, int off, int len)
		{
			lock (@lock)
			{
				Open();
				if (len == 0) return 0;
				if (next >= str.Length) return -1;
				int n = System.Math.Min(str.Length - next, len);
				str.CopyTo(next, cbuf, off, n);
				next += n;
				return n;
			}
		}

		public override bool ready() { Open(); return true; }
		public override void close() => str = null;
	}

	public class InputStreamReader : Reader
	{
		private readonly InputStream input;
		private readonly System.Text.Decoder decoder;
		private readonly byte[] bytes = new byte[8192];
		private char[] pending = new char[0];
		private int pendingPos;
		private bool eof;
		private readonly string encodingName;

		public InputStreamReader(InputStream @in, string charsetName) : this(@in, java.nio.charset.Charset.EncodingFor(charsetName), charsetName) { }

		private InputStreamReader(InputStream @in, System.Text.Encoding enc, string name) : base(@in)
		{
			input = @in;
			decoder = enc.GetDecoder();
			encodingName = name;
		}

		private bool FillChars()
		{
			while (pendingPos >= pending.Length)
			{
				if (eof) return false;
				int n = input.read(bytes, 0, bytes.Length);
				if (n < 0)
				{
					eof = true;
					char[] tail = new char[decoder.GetCharCount(bytes, 0, 0, true)];
					decoder.GetChars(bytes, 0, 0, tail, 0, true);
					pending = tail;
				}
				else
				{
					char[] c = new char[decoder.GetCharCount(bytes, 0, n, false)];
					decoder.GetChars(bytes, 0, n, c, 0, false);
					pending = c;
				}
				pendingPos = 0;
			}
			return true;
		}

		public override int read(char[] cbuf, int off, int len)
		{
			lock (@lock)
			{
				if (len == 0) return 0;
				if (!FillChars()) return -1;
				int k = System.Math.Min(len, pending.Length - pendingPos);
				Array.Copy(pending, pendingPos, cbuf, off, k);
				pendingPos += k;
				return k;
			}
		}

		public override bool ready() => pendingPos < pending.Length || input.available() > 0;
		public override void close() => input.close();
	}

	public class OutputStreamWriter : Writer
	{
		private readonly OutputStream output;
		private readonly System.Text.Encoder encoder;
		private readonly string encodingName;

		public OutputStreamWriter(OutputStream @out) : this(@out, new System.Text.UTF8Encoding(false), "UTF8") { }

		private OutputStreamWriter(OutputStream @out, System.Text.Encoding enc, string name) : base(@out)
		{
			output = @out;
			encoder = enc.GetEncoder();
			encodingName = name;
		}

		public string getEncoding() => encodingName;

		public override void write(char[] cbuf, int off, int len)
		{
			lock (@lock)
			{
				byte[] b = new byte[encoder.GetByteCount(cbuf, off, len, false)];
				int n = encoder.GetBytes(cbuf, off, len, b, 0, false);
				output.write(b, 0, n);
			}
		}

		public override void flush()
		{
			lock (@lock)
			{
				byte[] b = new byte[encoder.GetByteCount(new char[0], 0, 0, true)];
				int n = encoder.GetBytes(new char[0], 0, 0, b, 0, true);
				if (n > 0) output.write(b, 0, n);
				output.flush();
			}
		}

		public override void close()
		{
			flush();
			output.close();
		}
	}

	public class BufferedReader : Reader
	{
		private readonly Reader input;
		private readonly char[] chunk;
		private int next, end;       // chunk[next..end) is read and not yet handed out
		private bool afterCr;        // a line ended at '\r': a '\n' right after it is part of that line end

		public BufferedReader(Reader @in) : this(@in, 8192) { }
		/// <summary>
		/// A size of zero or less is raised to 1 here, whereas Java's BufferedReader throws
		/// IllegalArgumentException for it.
		/// </summary>
		public BufferedReader(Reader @in, int size) : base(@in) { input = @in; chunk = new char[System.Math.Max(1, size)]; }

		private bool ReadChunk()
		{
			next = 0;
			end = System.Math.Max(0, input.read(chunk, 0, chunk.Length));
			return end > 0;
		}

		public override int read(char[] cbuf, int off, int len)
		{
			lock (@lock)
			{
				if (len == 0) return 0;
				int n = 0;
				while (n < len)
				{
					if (next >= end)
					{
						if (n > 0 && !input.ready()) break;
						if (!ReadChunk()) break;
					}
					char c = chunk[next++];
					if (afterCr) { afterCr = false; if (c == '\n') continue; }
					cbuf[off + n++] = c;
				}
				return n == 0 ? -1 : n;
			}
		}

		public string readLine()
		{
			lock (@lock)
			{
				var sb = new System.Text.StringBuilder();
				bool any = false;
				while (true)
				{
					if (next >= end && !ReadChunk()) return any ? sb.ToString() : null;
					char c = chunk[next++];
					if (afterCr) { afterCr = false; if (c == '\n') continue; }
					any = true;
					if (c == '\n') return sb.ToString();
					if (c == '\r') { afterCr = true; return sb.ToString(); }
					sb.Append(c);
				}
			}
		}

		public override bool ready() => next < end || input.ready();
		public override void close() => input.close();
	}

	/// <summary>
	/// No constructor sets output, so it stays null. flush and close then throw
	/// NullReferenceException, as does any write that fills the buffer to 8192 chars, unlike Java's
	/// BufferedWriter(Writer), which passes text on to the wrapped writer.
	/// </summary>
	public class BufferedWriter : Writer
	{
		private readonly Writer output;
		private readonly System.Text.StringBuilder buf = new System.Text.StringBuilder();

		public override void write(char[] cbuf, int off, int len)
		{
			buf.Append(cbuf, off, len);
			if (buf.Length >= 8192) FlushBuffer();
		}

		private void FlushBuffer()
		{
			if (buf.Length > 0) { output.write(buf.ToString()); buf.Clear(); }
		}

		public override void flush() { FlushBuffer(); output.flush(); }
		public override void close() { flush(); output.close(); }
	}

	public class PrintWriter : Writer
	{
		protected Writer @out;
		/// <summary>
		/// No method here reads autoFlush. Java's PrintWriter flushes on println, printf and format
		/// when it is set, and this stub has none of those methods.
		/// </summary>
		private readonly bool autoFlush;
		// Write errors are swallowed: printing never throws.

		public PrintWriter(Writer @out) : this(@out, false) { }
		public PrintWriter(Writer @out, bool autoFlush) : base(@out) { this.@out = @out; this.autoFlush = autoFlush; }
		public PrintWriter(OutputStream @out) : this(new OutputStreamWriter(@out), false) { }

		public override void write(char[] cbuf, int off, int len)
		{
			try { @out.write(cbuf, off, len); } catch (IOException) { }
		}

		public override void write(string s, int off, int len)
		{
			try { @out.write(s, off, len); } catch (IOException) { }
		}

		public override void write(string s) => write(s, 0, s.Length);
		public override void write(int c) { try { @out.write(c); } catch (IOException) { } }

		public override void flush() { try { @out.flush(); } catch (IOException) { } }
		public override void close() { try { @out.close(); } catch (IOException) { } }

		public virtual void print(string s) => write(s ?? "null");
	}
}
