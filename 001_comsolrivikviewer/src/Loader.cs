/*
 * Decodes the viewer's binary packets. ReadTokens checks four signature bytes, then a 4-byte total
 * length equal to the array length, then a trailing 4-byte Adler-32 checksum over everything
 * before it. It then walks the body from byte 8 as a series of tokens, each a type and a size, and
 * passes each one to the virtual Load. Subclasses override Load and call the base for shared
 * tokens. All Read methods share the data array and the offset cursor, and each one advances the
 * cursor past what it consumed, so calls must follow the wire order exactly.
 */
using com.solrivik.viewer.i18n;
using java.awt;
using java.awt.geom;
using java.lang;
using java.util.zip;
using IKVM.Runtime;

namespace com.solrivik.viewer
{
	public class Loader : Object, Runnable, ViewerTokenConstants
	{
		protected internal virtual bool Load(int tokenType)
		{
			int num = tokenType;
			if (num == 0)
			{
				string serverInfo = this.ReadString();
				ViewerUtils.LogServerVersion(serverInfo);
				string versionString = this.ReadString();
				ViewerUtils.SetVersionInfo(versionString, serverInfo);
				try
				{
					double version = java.lang.Double.valueOf(versionString).doubleValue();
					// The flag is set only when the parsed version is above 2.1. A version that is
					// not a number only prints a stack trace.
					ViewerUtils.SetProtocolOutdated(version > 2.1);
				}
				catch (NumberFormatException ex)
				{
					ViewerUtils.PrintStackTrace(ex);
				}
			}
			else if (num == 1)
			{
				ViewerException error = this.ReadError();
				if (error != null)
				{
					throw error;
				}
			}
			else if (num == 80)
			{
				PromptData[] prompts = this.ReadPrompts();
				if (prompts != null)
				{
					// Throwing ends ReadTokens, so no token after a prompt request is processed.
					throw new ViewerException(prompts);
				}
			}
			// Token types not handled here return true, and ReadTokens skips their bodies by size.
			return true;
		}

		protected internal int Read4ByteInt()
		{
			// Big-endian. Only the top byte is cast to sbyte, so it carries the sign; the lower
			// bytes are added as unsigned values 0–255. For example, 00 00 01 2C gives 300.
			int value = (int)(sbyte)this.data[this.offset++] << 24;
			value += this.data[this.offset++] << 16;
			value += this.data[this.offset++] << 8;
			return value + this.data[this.offset++];
		}

		protected internal long Read8ByteLong()
		{
			// The low word is masked so its sign does not spread into the high 32 bits; C#
			// evaluates left to right, so the first read is the high word.
			return (long)this.Read4ByteInt() << 32 | (long)this.Read4ByteInt() & 0xFFFFFFFFL;
		}

		protected internal bool ReadBoolean()
		{
			return this.ReadInt() != 0;
		}

		protected internal double ReadDouble()
		{
			DoubleConverter doubleConverter = default(DoubleConverter);
			return DoubleConverter.ToDouble(this.Read8ByteLong(), ref doubleConverter);
		}

		protected internal virtual ViewerException ReadError()
		{
			int code = this.Read4ByteInt();
			string a = this.ReadString();
			string b = this.ReadString();
			string c = this.ReadString();
			string text = this.ReadString();
			string text2 = this.ReadString();
			int severity = this.ReadInt();
			string text3 = this.ReadString();
			// All eight fields are read first; a code below zero then yields null, so token 1
			// throws nothing.
			if (code < 0)
			{
				return null;
			}
			return new ViewerException(code, a, b, c, text, text2, severity, text3);
		}

		protected internal float ReadFloat()
		{
			FloatConverter floatConverter = default(FloatConverter);
			return FloatConverter.ToFloat(this.Read4ByteInt(), ref floatConverter);
		}

		/// <summary>
		/// Variable-length integer. The position of the first set bit in the lead byte gives the
		/// total length: 1xxxxxxx is one byte, 01xxxxxx two, 001xxxxx three, 0001xxxx four. That
		/// marker bit is cleared and the following bytes are appended big-endian. Lead bytes from
		/// 00001xxx down to 00000001 encode negative values in one to four bytes by subtracting the
		/// marker. For example, 41 2C gives 1 followed by 0x2C, which is 300; 0F gives 7 - 8 = -1;
		/// a lone 00 byte also returns -1.
		/// </summary>
		protected internal int ReadInt()
		{
			int value = this.data[this.offset++];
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
				length += -4;
				value ^= mask;
				value -= mask;
			}
			else
			{
				value ^= mask;
			}
			for (int i = 1; i < length; i++)
			{
				value = value << 8 | this.data[this.offset++];
			}
			return value;
		}

		protected internal PromptData[] ReadPrompts()
		{
			int count = this.ReadInt();
			if (count == 0)
			{
				return null;
			}
			this.CheckCount(count, 1);
			PromptData[] prompts = new PromptData[count];
			for (int i = 0; i < count; i++)
			{
				bool present = this.ReadInt() == 1;
				if (present)
				{
					// C# evaluates arguments left to right, so the sixteen reads consume the
					// fields in wire order.
					prompts[i] = new PromptData(this.ReadString(), this.ReadString(), this.ReadString(), this.ReadString(), this.ReadStringArray(), this.ReadStringArray(), this.ReadInt(), this.ReadInt() == 1, this.ReadInt() == 1, this.ReadInt() == 1, this.ReadInt() == 1, this.ReadInt() == 1, this.ReadInt() == 1, this.ReadString(), this.ReadString(), this.ReadString());
					prompts[i].CascadingParent = this.ReadString();
					prompts[i].DisplayName = this.ReadString();
				}
				else
				{
					// An entry whose flag is not 1 carries no fields and is filled with a
					// placeholder, so the array has no null slots.
					prompts[i] = new PromptData(true);
				}
			}
			return prompts;
		}

		protected internal virtual string ReadString()
		{
			int length = this.ReadInt();
			// A negative length, such as the 00 byte, stands for a null string.
			if (length < 0)
			{
				return null;
			}
			// Each char is a big-endian 16-bit code unit, so the count is checked against two
			// bytes per item. For example, length 2 followed by 00 48 00 69 gives "Hi".
			this.CheckCount(length, 2);
			char[] chars = new char[length];
			for (int i = 0; i < length; i++)
			{
				int high = this.data[this.offset++] << 8;
				chars[i] = (char)(high | this.data[this.offset++]);
			}
			return new string(chars);
		}

		protected internal string[] ReadStringArray()
		{
			int count = this.ReadInt();
			this.CheckCount(count, 1);
			string[] array = new string[count];
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = this.ReadString();
			}
			return array;
		}

		protected internal virtual int ReadTwip()
		{
			// A virtual hook; here it returns the raw integer, and ReadPolygon reads coordinates
			// through it.
			return this.ReadInt();
		}

		/// <summary>
		/// Guards the array sizes that follow against the bytes left. With 100 bytes remaining and
		/// minItemSize 2, a count above 50 throws before anything is allocated.
		/// </summary>
		private void CheckCount(int count, int minItemSize)
		{
			int available = this.data.Length - this.offset;
			if (count > available / minItemSize)
			{
				throw new ViewerException(0, "Invalid element count in the received data", null, null, null, null, 0, new StringBuffer().append("Element count: ").append(count).append("\nAvailable bytes: ").append(available).toString());
			}
		}

		internal static string ByteToHex(byte value)
		{
			int signed = (int)(sbyte)value;
			int digit = (signed & 0xF0) / 16;
			string text;
			if (digit < 10)
			{
				text = java.lang.String.valueOf(digit);
			}
			else
			{
				// 55 + digit maps 10–15 to 'A'–'F'.
				text = new StringBuffer().append("").append((char)(55 + digit)).toString();
			}
			digit = (signed & 0xF);
			if (digit < 10)
			{
				text = new StringBuffer().append(text).append(java.lang.String.valueOf(digit)).toString();
			}
			else
			{
				text = new StringBuffer().append(text).append((char)(55 + digit)).toString();
			}
			return text;
		}

		internal static string FormatHexDump(byte[] bytes, int start, int length)
		{
			StringBuffer stringBuffer = new StringBuffer(length);
			// Works on a copy because AppendHexRow overwrites control bytes with '.', which would
			// otherwise corrupt the packet data.
			byte[] copy = (byte[])bytes.Clone();
			int end = start + length;
			for (int row = start; row < end; row += 16)
			{
				// The row prefix is the offset as four hex digits, built from its high and low
				// bytes.
				stringBuffer.append(Loader.ByteToHex((byte)(sbyte)(row >> 8))).append(Loader.ByteToHex((byte)(sbyte)row)).append("  ");
				Loader.AppendHexRow(copy, row, (end - row <= 16) ? (end - row) : 16, stringBuffer);
			}
			stringBuffer.append('\n');
			return stringBuffer.toString();
		}

		internal static void AppendHexRow(byte[] bytes, int start, int length, StringBuffer stringBuffer)
		{
			int i = start;
			while (i < start + length)
			{
				stringBuffer.append(Loader.ByteToHex(bytes[i])).append(' ');
				// Compared as signed, so bytes 128–255 are also replaced with '.'.
				if ((int)(sbyte)bytes[i] < 32)
				{
					bytes[i] = 46;
				}
				i++;
			}
			// Pads a short last row with three spaces per missing byte so the text column lines
			// up.
			while (i < start + 16)
			{
				stringBuffer.append("   ");
				i++;
			}
			stringBuffer.append(' ');
			stringBuffer.append(java.lang.String.newhelper(bytes, start, length));
			stringBuffer.append('\n');
		}

		protected internal virtual void ReadTokens()
		{
			this.offset = 0;
			// The && chain stops at the first mismatch, and the length check keeps the four
			// signature reads in range.
			bool validHeader = this.data != null && this.data.Length >= 4
				&& this.data[this.offset++] == 26
				&& this.data[this.offset++] == 88
				&& this.data[this.offset++] == 77
				&& this.data[this.offset++] == 76;
			if (!validHeader)
			{
				if (this.data == null)
				{
					// A null packet is swapped for an empty array so the hex dump below can run.
					this.data = new byte[0];
				}
				// The dump covers at most the first 200 bytes; a longer packet gets a trailing
				// ellipsis line.
				string text = Loader.FormatHexDump(this.data, 0, Math.min(this.data.Length, 200));
				if (this.data.Length > 200)
				{
					text = new StringBuffer().append(text).append("\n................").toString();
				}
				else if (this.data.Length == 0)
				{
					text = "<no data received>";
				}
				throw new ViewerException(0, Localizer.GetString("error.data_received"), null, null, null, null, 0, text);
			}
			int headerLength = this.Read4ByteInt();
			// The length field counts the whole packet, including the signature and the checksum.
			if (headerLength != this.data.Length)
			{
				throw new ViewerException(0, "The length of the data is different with the received data", null, null, null, null, 0, new StringBuffer().append("Header length:").append(headerLength).append("\nPaket length:").append(this.data.Length).toString());
			}
			this.offset = this.data.Length - 4;
			int expected = this.Read4ByteInt();
			Adler32 adler = new Adler32();
			adler.update(this.data, 0, this.data.Length - 4);
			// Adler32 returns a long; casting to int makes it comparable with the signed value
			// just read.
			int actual = (int)adler.getValue();
			if (expected != actual)
			{
				throw new ViewerException(0, "There was an error in the data transmission: checksums differ.", null, null, null, null, 0, new StringBuffer().append("expected: ").append(expected).append(", got: ").append(actual).toString());
			}
			this.offset = 8;
			// The last four bytes are the checksum, so token parsing stops before them.
			int end = this.data.Length - 4;
			while (this.offset < end)
			{
				int tokenType = this.ReadInt();
				this.tokenSize = this.ReadInt();
				// After Load returns, the cursor is reset to the start of the body plus tokenSize.
				// A handler that reads fewer bytes, or none for an unknown type, still leaves the
				// cursor at the next token.
				this.oldOffset = this.offset;
				// A handler returning false stops parsing without reaching the end.
				if (!this.Load(tokenType))
				{
					return;
				}
				this.offset = this.oldOffset + this.tokenSize;
			}
		}

		protected internal float[] ReadFloatArray()
		{
			int length = this.ReadInt();
			if (length < 0)
			{
				return null;
			}
			// Each float takes four bytes.
			this.CheckCount(length, 4);
			float[] array = new float[length];
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = this.ReadFloat();
			}
			return array;
		}

		protected internal virtual Polygon ReadPolygon()
		{
			int count = this.ReadInt();
			// Each point is two variable-length integers of at least one byte each; x and y come
			// interleaved.
			this.CheckCount(count, 2);
			int[] xPoints = new int[count];
			int[] yPoints = new int[count];
			for (int i = 0; i < count; i++)
			{
				xPoints[i] = this.ReadTwip();
				yPoints[i] = this.ReadTwip();
			}
			return new Polygon(xPoints, yPoints, count);
		}

		protected internal virtual Shape ReadShape()
		{
			// The first integer is passed to GeneralPath as its winding rule. Segments follow
			// until a -1 terminator. Types 0–4 match the PathIterator move, line, quad, cubic and
			// close segments, taking 2, 2, 4, 6 and 0 floats. Any other type is ignored and reads
			// no operands.
			GeneralPath generalPath = new GeneralPath(this.ReadInt());
			for (;;)
			{
				int segmentType = this.ReadInt();
				if (segmentType != -1)
				{
					switch (segmentType)
					{
					case 0:
						generalPath.moveTo(this.ReadFloat(), this.ReadFloat());
						break;
					case 1:
						generalPath.lineTo(this.ReadFloat(), this.ReadFloat());
						break;
					case 2:
						generalPath.quadTo(this.ReadFloat(), this.ReadFloat(), this.ReadFloat(), this.ReadFloat());
						break;
					case 3:
						generalPath.curveTo(this.ReadFloat(), this.ReadFloat(), this.ReadFloat(), this.ReadFloat(), this.ReadFloat(), this.ReadFloat());
						break;
					case 4:
						generalPath.closePath();
						break;
					}
				}
				else
				{
					break;
				}
			}
			return generalPath;
		}

		protected internal virtual GradientPaint ReadGradientPaint()
		{
			float x1 = this.ReadFloat();
			float y1 = this.ReadFloat();
			// Colors are 32-bit ARGB with alpha kept. The two points and two colors are followed
			// by the cyclic flag.
			Color color = new Color(this.Read4ByteInt(), true);
			float x2 = this.ReadFloat();
			float y2 = this.ReadFloat();
			return new GradientPaint(x1, y1, color, x2, y2, new Color(this.Read4ByteInt(), true), this.ReadBoolean());
		}

		protected internal virtual byte[] ReadByteArray()
		{
			int length = this.ReadInt();
			// The length must be between 1 and the bytes remaining. Otherwise the problem is
			// logged and null is returned, and only the length itself has been consumed.
			if (length < 1 || length > this.data.Length - this.offset)
			{
				ViewerUtils.PrintStackTrace(new Exception(new StringBuffer().append("Invalid byte array size: ").append(length).append(". Amount of available bytes: ").append(this.data.Length - this.offset).toString()));
				return null;
			}
			byte[] array = new byte[length];
			java.lang.System.arraycopy(this.data, this.offset, array, 0, length);
			this.offset += length;
			return array;
		}

		protected internal virtual AffineTransform ReadTransform()
		{
			// The six doubles are read in AffineTransform constructor order: m00, m10, m01, m11,
			// m02, m12.
			return new AffineTransform(this.ReadDouble(), this.ReadDouble(), this.ReadDouble(), this.ReadDouble(), this.ReadDouble(), this.ReadDouble());
		}

		public virtual void run()
		{
		}

		protected internal double GetProtocolVersion()
		{
			// Parses the version string held by ViewerUtils; FontLoader compares the result with
			// 2.1.
			return java.lang.Double.valueOf(ViewerUtils.GetProtocolVersion()).doubleValue();
		}

		public Loader()
		{
		}

		protected internal byte[] data;

		/// <summary>
		/// Read cursor into data, shared by every Read method.
		/// </summary>
		protected internal int offset;

		/// <summary>
		/// Start of the current token's body; ReadTokens adds tokenSize to it to find the next
		/// token.
		/// </summary>
		protected internal int oldOffset;

		protected internal int tokenSize;
	}
}
