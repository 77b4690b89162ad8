/*
 * Decodes big-endian integers, a variable-length integer and length-prefixed two-byte-per-char
 * strings from a byte array through one moving offset. Every read advances the offset, and only
 * ReadString checks it against size.
 */
using System.Runtime.CompilerServices;
using java.lang;


namespace com.solrivik.viewer.archive.search
{
	[global::IKVM.Attributes.SourceFile("SourceFile")]
	public sealed class BinaryBufferReader : Object
	{
		private byte[] buf;

		private int offset;

		private int size;

		[global::IKVM.Attributes.LineNumberTable((ushort)118)]
		internal int Read4ByteInt()
		{
			// Casting the top byte to sbyte carries the sign, and the other bytes add in unsigned.
			int value = (sbyte)buf[offset++] << 24;
			value += buf[offset++] << 16;
			value += buf[offset++] << 8;
			return value + buf[offset++];
		}

		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			33, 155, 99, 162, 134, 104, 102, 130,
			228, 60, 232, 71, 133, 103, 100, 134,
			164, 105, 63, 0, 200
		})]
		public int ReadCompressedInt()
		{
			// The number of leading zero bits plus one gives the total byte length. For example,
			// 0x81 decodes to 1, and 0x41 0x02 clears the 0x40 marker to give 258. A lead byte of
			// 0 decodes to -1.
			int value = buf[offset++];
			if (value == 0)
			{
				return -1;
			}
			int mask = 128;
			int length = 1;
			while (true)
			{
				if (length >= 8)
				{
					break;
				}
				if ((value & mask) == mask)
				{
					break;
				}
				mask >>= 1;
				length++;
			}
			// For example, lead byte 0x08 has length 5, which drops to 1, and the result is 0 - 8
			// = -8.
			if (length > 4)
			{
				length += -4;
				value ^= mask;
				value -= mask;
			}
			else
			{
				value ^= mask;
			}
			int i = 1;
			while (true)
			{
				if (i >= length)
				{
					break;
				}
				value = value << 8 | buf[offset++];
				i++;
			}
			return value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 166, 104, 103, 103
		})]
		public BinaryBufferReader(byte[] barr, int i)
		{
			buf = barr;
			size = i;
		}

		public void Reset()
		{
			offset = 0;
		}

		public byte[] GetBuffer()
		{
			return buf;
		}

		public void SetPosition(int i)
		{
			offset = i;
		}

		public int GetPosition()
		{
			return offset;
		}

		public int Size()
		{
			return size;
		}

		public int Available()
		{
			return size - offset;
		}

		[global::IKVM.Attributes.LineNumberTable((ushort)75)]
		public byte ReadByte()
		{
			return buf[offset++];
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable((ushort)125)]
		internal long Read8ByteLong()
		{
			// The low word is masked so its sign bits do not spill into the high word.
			return (long)Read4ByteInt() << 32 | Read4ByteInt() & 4294967295L;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			83, 103, 100, 98, 103, 102, 63, 32,
			166
		})]
		public string ReadString()
		{
			int num = ReadCompressedInt();
			if (num < 0)
			{
				return null;
			}
			// Each char takes two bytes, so a count above half the remaining bytes cannot fit.
			if (num > (size - offset) / 2)
			{
				throw new ArrayIndexOutOfBoundsException();
			}
			char[] array = new char[num];
			int i = 0;
			while (true)
			{
				if (i >= num)
				{
					break;
				}
				array[i] = (char)(buf[offset++] << 8 | buf[offset++]);
				i++;
			}
			return String.newhelper(array);
		}
	}
}
