// Stand-in for the report server that renders reports: the writer of the viewer's binary packets.
//
// A packet is "\x1AXML", an int32 big-endian total length (header to checksum), a run of tokens
// (varint type, varint payload size, payload) and a big-endian Adler-32 of every byte before it.
// The varint is the one the viewer's Loader.ReadInt reads: the position of the first byte's
// leading 1 bit gives the form.
//   1xxxxxxx                 0 .. 127
//   01xxxxxx + 1 byte        0 .. 16383
//   001xxxxx + 2 bytes       0 .. 2^21-1
//   0001xxxx + 3 bytes       0 .. 2^28-1
//   00001xxx                 -8 .. -1       (value = xxx - 8)
//   000001xx + 1 byte        -1024 .. -1
//   0000001x + 2 bytes       -2^17 .. -1
//   00000001 + 3 bytes       -2^24 .. -1
// A string is a varint count of UTF-16 code units (negative = null) and the units big-endian.
using System;
using System.Collections.Generic;
using System.IO;

namespace ReportServer
{
	/// <summary>Builds one token payload.</summary>
	public sealed class TokenBuilder
	{
		private readonly MemoryStream buffer = new MemoryStream();

		public TokenBuilder Int(int value)
		{
			PacketWriter.WriteVarInt(buffer, value);
			return this;
		}

		public TokenBuilder Bool(bool value)
		{
			return Int(value ? 1 : 0);
		}

		public TokenBuilder Int32(int value)
		{
			buffer.WriteByte((byte)(value >> 24));
			buffer.WriteByte((byte)(value >> 16));
			buffer.WriteByte((byte)(value >> 8));
			buffer.WriteByte((byte)value);
			return this;
		}

		public TokenBuilder Int64(long value)
		{
			Int32((int)(value >> 32));
			return Int32((int)value);
		}

		public TokenBuilder String(string value)
		{
			if (value == null)
			{
				return Int(-1);
			}
			Int(value.Length);
			foreach (char c in value)
			{
				buffer.WriteByte((byte)(c >> 8));
				buffer.WriteByte((byte)c);
			}
			return this;
		}

		public TokenBuilder Strings(IList<string> values)
		{
			Int(values.Count);
			foreach (string value in values)
			{
				String(value);
			}
			return this;
		}

		public TokenBuilder Bytes(byte[] data)
		{
			buffer.Write(data, 0, data.Length);
			return this;
		}

		public byte[] ToArray()
		{
			return buffer.ToArray();
		}
	}

	/// <summary>Collects tokens and seals them into a packet.</summary>
	public sealed class PacketWriter
	{
		private readonly MemoryStream body = new MemoryStream();

		public PacketWriter Token(int type, TokenBuilder payload)
		{
			byte[] data = payload == null ? new byte[0] : payload.ToArray();
			WriteVarInt(body, type);
			WriteVarInt(body, data.Length);
			body.Write(data, 0, data.Length);
			return this;
		}

		public PacketWriter Token(int type)
		{
			return Token(type, null);
		}

		public byte[] ToArray()
		{
			byte[] tokens = body.ToArray();
			int length = 8 + tokens.Length + 4;
			byte[] packet = new byte[length];
			packet[0] = 0x1A;
			packet[1] = (byte)'X';
			packet[2] = (byte)'M';
			packet[3] = (byte)'L';
			PutInt32(packet, 4, length);
			Array.Copy(tokens, 0, packet, 8, tokens.Length);
			PutInt32(packet, length - 4, (int)Adler32(packet, 0, length - 4));
			return packet;
		}

		public static void PutInt32(byte[] target, int offset, int value)
		{
			target[offset] = (byte)(value >> 24);
			target[offset + 1] = (byte)(value >> 16);
			target[offset + 2] = (byte)(value >> 8);
			target[offset + 3] = (byte)value;
		}

		public static uint Adler32(byte[] data, int offset, int count)
		{
			uint a = 1, b = 0;
			for (int i = offset; i < offset + count; i++)
			{
				a = (a + data[i]) % 65521;
				b = (b + a) % 65521;
			}
			return (b << 16) | a;
		}

		public static void WriteVarInt(Stream output, int value)
		{
			if (value >= 0)
			{
				if (value < 0x80)
				{
					output.WriteByte((byte)(0x80 | value));
				}
				else if (value < 0x4000)
				{
					output.WriteByte((byte)(0x40 | (value >> 8)));
					output.WriteByte((byte)value);
				}
				else if (value < 0x200000)
				{
					output.WriteByte((byte)(0x20 | (value >> 16)));
					output.WriteByte((byte)(value >> 8));
					output.WriteByte((byte)value);
				}
				else if (value < 0x10000000)
				{
					output.WriteByte((byte)(0x10 | (value >> 24)));
					output.WriteByte((byte)(value >> 16));
					output.WriteByte((byte)(value >> 8));
					output.WriteByte((byte)value);
				}
				else
				{
					throw new ArgumentOutOfRangeException(nameof(value), value, "too large for the page protocol's varint");
				}
				return;
			}
			// Negative: the first byte keeps the high part plus its marker bit; the arithmetic
			// shift gives the floor, which the reader rebuilds as (part - marker) << 8 | low bytes.
			if (value >= -8)
			{
				output.WriteByte((byte)(0x08 | (value + 8)));
			}
			else if (value >= -1024)
			{
				output.WriteByte((byte)(0x04 | ((value >> 8) + 4)));
				output.WriteByte((byte)value);
			}
			else if (value >= -(1 << 17))
			{
				output.WriteByte((byte)(0x02 | ((value >> 16) + 2)));
				output.WriteByte((byte)(value >> 8));
				output.WriteByte((byte)value);
			}
			else if (value >= -(1 << 24))
			{
				output.WriteByte(0x01);
				output.WriteByte((byte)(value >> 16));
				output.WriteByte((byte)(value >> 8));
				output.WriteByte((byte)value);
			}
			else
			{
				throw new ArgumentOutOfRangeException(nameof(value), value, "too small for the page protocol's varint");
			}
		}

		/// <summary>The same walk as Loader.ReadInt, used by the self-check.</summary>
		public static int ReadVarInt(byte[] data, ref int offset)
		{
			int value = data[offset++];
			if (value == 0)
			{
				return -1;
			}
			int mask = 128;
			int length = 1;
			while (length < 8 && (value & mask) != mask)
			{
				mask >>= 1;
				length++;
			}
			if (length > 4)
			{
				length -= 4;
				value ^= mask;
				value -= mask;
			}
			else
			{
				value ^= mask;
			}
			for (int i = 1; i < length; i++)
			{
				value = value << 8 | data[offset++];
			}
			return value;
		}

		/// <summary>Encodes and decodes a spread of values; throws if any differs.</summary>
		public static void SelfCheck()
		{
			int[] samples = { 0, 1, 127, 128, 200, 16383, 16384, 10466, 2097151, 2097152, 268435455, -1, -2, -8, -9, -255, -256, -1024, -1025, -131072, -131073, -16777216 };
			foreach (int sample in samples)
			{
				MemoryStream stream = new MemoryStream();
				WriteVarInt(stream, sample);
				byte[] bytes = stream.ToArray();
				int offset = 0;
				int decoded = ReadVarInt(bytes, ref offset);
				if (decoded != sample || offset != bytes.Length)
				{
					throw new InvalidOperationException("varint self-check failed for " + sample + ": got " + decoded);
				}
			}
		}
	}
}
