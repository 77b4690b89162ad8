using java.lang;

namespace com.solrivik.viewer.archive.search
{
	/// <summary>
	/// A growing byte sink, the writing counterpart of BinaryBufferReader. Besides raw bytes it
	/// writes compressed ints and strings in the same encoding the reader takes apart, and can
	/// insert a compressed int in front of bytes already written (a record length).
	/// </summary>
	public sealed class ByteCollector : Object
	{
		private byte[] buf;

		private int count;

		public ByteCollector()
		{
			buf = new byte[256];
		}

		private void EnsureCapacity(int extra)
		{
			if (count + extra > buf.Length)
			{
				byte[] bigger = new byte[global::System.Math.Max(buf.Length * 2, count + extra)];
				global::System.Array.Copy(buf, 0, bigger, 0, count);
				buf = bigger;
			}
		}

		public void write(byte[] barr, int off, int len)
		{
			EnsureCapacity(len);
			global::System.Array.Copy(barr, off, buf, count, len);
			count += len;
		}

		public void close()
		{
		}

		public int Size()
		{
			return count;
		}

		public byte[] ToByteArray()
		{
			byte[] result = new byte[count];
			global::System.Array.Copy(buf, 0, result, 0, count);
			return result;
		}

		/// <summary>
		/// The inverse of BinaryBufferReader.ReadCompressedInt: 0 to 127 in one byte (80 to FF),
		/// up to 2^28-1 in two to four bytes, -8 to -1 in one byte and down to -2^24 in up to
		/// four bytes.
		/// </summary>
		private static byte[] EncodeCompressedInt(int value)
		{
			if (value >= 0)
			{
				if (value < 0x80)
				{
					return new byte[] { (byte)(0x80 | value) };
				}
				if (value < 0x4000)
				{
					return new byte[] { (byte)(0x40 | (value >> 8)), (byte)value };
				}
				if (value < 0x200000)
				{
					return new byte[] { (byte)(0x20 | (value >> 16)), (byte)(value >> 8), (byte)value };
				}
				if (value < 0x10000000)
				{
					return new byte[] { (byte)(0x10 | (value >> 24)), (byte)(value >> 16), (byte)(value >> 8), (byte)value };
				}
			}
			else
			{
				if (value >= -8)
				{
					return new byte[] { (byte)(0x08 | (value + 8)) };
				}
				if (value >= -1024)
				{
					int u = value + 1024;
					return new byte[] { (byte)(0x04 | (u >> 8)), (byte)u };
				}
				if (value >= -0x20000)
				{
					int u = value + 0x20000;
					return new byte[] { (byte)(0x02 | (u >> 16)), (byte)(u >> 8), (byte)u };
				}
				if (value >= -0x1000000)
				{
					int u = value + 0x1000000;
					return new byte[] { 0x01, (byte)(u >> 16), (byte)(u >> 8), (byte)u };
				}
			}
			throw new global::System.ArgumentOutOfRangeException(nameof(value), value, "does not fit a compressed int");
		}

		/// <summary>
		/// Appends a compressed int.
		/// </summary>
		public void WriteCompressedInt(int value)
		{
			byte[] bytes = EncodeCompressedInt(value);
			write(bytes, 0, bytes.Length);
		}

		/// <summary>
		/// Appends a string as BinaryBufferReader.ReadString reads it: its char count as a
		/// compressed int, then each char as two bytes, high byte first.
		/// </summary>
		public void WriteString(CharSequence text)
		{
			string s = text.toString();
			WriteCompressedInt(s.Length);
			EnsureCapacity(s.Length * 2);
			for (int i = 0; i < s.Length; i++)
			{
				buf[count++] = (byte)(s[i] >> 8);
				buf[count++] = (byte)s[i];
			}
		}

		/// <summary>
		/// Inserts a compressed int at position, moving the bytes from there on back.
		/// </summary>
		public void InsertCompressedInt(int position, int value)
		{
			byte[] bytes = EncodeCompressedInt(value);
			EnsureCapacity(bytes.Length);
			global::System.Array.Copy(buf, position, buf, position + bytes.Length, count - position);
			global::System.Array.Copy(bytes, 0, buf, position, bytes.Length);
			count += bytes.Length;
		}
	}
}
