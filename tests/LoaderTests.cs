/*
 * Checks the packet reader without a server: a small subclass puts a built packet straight into
 * the reader's data and runs ReadTokens. A well-formed version token sets the protocol version. A
 * changed length byte or a changed checksum is refused. Error and prompt tokens come back as
 * ViewerException, carrying either the server's message or the prompts. Packets builds every
 * input, so the envelope and integer encodings here follow its rules.
 */
using com.solrivik.viewer;
using Xunit;

namespace ViewerTests
{
	// The packet rules every job rests on: Loader.ReadTokens checks the envelope and turns
	// error and prompt tokens into ViewerException.
	public class LoaderTests
	{
		/// <summary>
		/// Read replaces data before each ReadTokens call, so one reader instance could read
		/// several packets in turn.
		/// </summary>
		private sealed class PacketReader : Loader
		{
			public void Read(byte[] packet)
			{
				data = packet;
				ReadTokens();
			}
		}

		private static byte[] Version() => new Packets().Token(0, Packets.Str("stand-in"), Packets.Str("2.1")).Build();

		[Fact]
		public void GoodPacketPassesAndSetsTheProtocolVersion()
		{
			new PacketReader().Read(Version());
			Assert.Equal("2.1", ViewerUtils.GetProtocolVersion());
		}

		[Fact]
		public void WrongLengthIsRefused()
		{
			byte[] packet = Version();
			// Byte 7 is the low byte of the big-endian int32 length that follows the four header
			// bytes, so incrementing it makes the stated length one more than the real one.
			packet[7]++;
			var ex = Assert.Throws<ViewerException>(() => new PacketReader().Read(packet));
			Assert.Contains("length", ex.getMessage());
		}

		[Fact]
		public void BadChecksumIsRefused()
		{
			byte[] packet = Version();
			// XOR with 0x55 alters only the last byte of the trailing Adler-32, leaving the length
			// intact, so only the checksum check can fail.
			packet[packet.Length - 1] ^= 0x55;
			var ex = Assert.Throws<ViewerException>(() => new PacketReader().Read(packet));
			Assert.Contains("checksums differ", ex.getMessage());
		}

		[Fact]
		public void ErrorTokenThrowsTheServersMessage()
		{
			byte[] packet = new Packets().Token(1, Packets.Int32(7), Packets.Str("Report not found"), Packets.Str(null),
				Packets.Str(null), Packets.Str(null), Packets.Str(null), Packets.Int(0), Packets.Str(null)).Build();
			// Only the first string of the token is expected back as the message, and an error
			// token leaves NeedPrompts false.
			var ex = Assert.Throws<ViewerException>(() => new PacketReader().Read(packet));
			Assert.Equal("Report not found", ex.getMessage());
			Assert.False(ex.NeedPrompts);
		}

		[Fact]
		public void PromptsTokenThrowsWithThePrompts()
		{
			byte[] prompt = new[]
			{
				Packets.Int(1), Packets.Str("city"), Packets.Str("City"), Packets.Str(null), Packets.Str(null),
				Packets.Int(0), Packets.Int(0), Packets.Int(11),
				Packets.Int(1), Packets.Int(0), Packets.Int(0), Packets.Int(1), Packets.Int(0), Packets.Int(0),
				Packets.Str(null), Packets.Str(null), Packets.Str(null), Packets.Str(null), Packets.Str("City")
			}.SelectMany(b => b).ToArray();
			// Packets.Int(1) precedes the single prompt record, and the test checks only that its
			// name comes back.
			byte[] packet = new Packets().Token(80, Packets.Int(1), prompt).Build();
			var ex = Assert.Throws<ViewerException>(() => new PacketReader().Read(packet));
			Assert.True(ex.NeedPrompts);
			Assert.Single(ex.Prompts);
			Assert.Equal("city", ex.Prompts[0].GetName());
		}
	}
}
