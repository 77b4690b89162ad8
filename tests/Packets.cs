/*
 * Builds byte packets for the reader tests. Token appends a type, a payload length and the payload
 * to a shared buffer. Build wraps that buffer with the header, a big-endian total length and an
 * Adler-32 over all preceding bytes. Int and Str produce the variable-length integer and string
 * encodings that payloads use.
 */
using System.Text;

namespace ViewerTests
{
	// Builds packets in the server's envelope: "\x1AXML", int32 length, tokens, Adler-32.
	internal sealed class Packets
	{
		private readonly List<byte> tokens = new List<byte>();

		/// <summary>
		/// The leading bits of the first byte give the width: 1xxxxxxx holds 0..127, 01 holds 14
		/// bits in two bytes, 001 holds 21 bits in three, 0001 holds 28 bits in four, and 00001
		/// holds -8..-1 as v+8. For example, 200 gives 0x40 0xC8, and -1 gives 0x0F.
		/// </summary>
		public static byte[] Int(int v)
		{
			if (v >= 0 && v < 0x80) return new[] { (byte)(0x80 | v) };
			if (v >= 0 && v < 0x4000) return new[] { (byte)(0x40 | (v >> 8)), (byte)v };
			if (v >= 0 && v < 0x200000) return new[] { (byte)(0x20 | (v >> 16)), (byte)(v >> 8), (byte)v };
			if (v >= 0 && v < 0x10000000) return new[] { (byte)(0x10 | (v >> 24)), (byte)(v >> 16), (byte)(v >> 8), (byte)v };
			if (v >= -8 && v < 0) return new[] { (byte)(0x08 | (v + 8)) };
			throw new ArgumentOutOfRangeException(nameof(v));
		}

		public static byte[] Str(string s)
		{
			// A lone zero byte marks null; no Int form starts with zero, so an empty string (0x80)
			// stays distinct from null.
			if (s == null) return new byte[] { 0 };
			var b = new List<byte>(Int(s.Length));
			b.AddRange(Encoding.BigEndianUnicode.GetBytes(s));
			return b.ToArray();
		}

		public static byte[] Int32(int v) => new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v };

		public Packets Token(int type, params byte[][] parts)
		{
			var payload = parts.SelectMany(p => p).ToArray();
			tokens.AddRange(Int(type));
			tokens.AddRange(Int(payload.Length));
			tokens.AddRange(payload);
			return this;
		}

		public byte[] Build()
		{
			var all = new List<byte> { 0x1A, 0x58, 0x4D, 0x4C };
			// The 12 covers the 4 header bytes, this 4-byte length and the 4-byte checksum, so the
			// length equals the whole packet's size.
			all.AddRange(Int32(tokens.Count + 12));
			all.AddRange(tokens);
			all.AddRange(Int32((int)Adler32(all.ToArray())));
			return all.ToArray();
		}

		// Whether a packet holds the text as a UTF-16BE string, as the page tokens carry it.
		public static bool HoldsText(byte[] packet, string text)
		{
			byte[] needle = Encoding.BigEndianUnicode.GetBytes(text);
			return packet.AsSpan().IndexOf(needle) >= 0;
		}

		public static uint Adler32(byte[] data)
		{
			uint a = 1, b = 0;
			foreach (byte x in data)
			{
				a = (a + x) % 65521;
				b = (b + a) % 65521;
			}
			// 65521 is the largest prime below 65536, and the running sum b goes in the high half.
			return (b << 16) | a;
		}
	}
}
