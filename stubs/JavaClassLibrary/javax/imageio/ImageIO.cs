// Stand-in for IKVM's Java class library (javax.imageio.ImageIO, IIOException), which no registry here serves.
// Headless: read takes the image size from the PNG, GIF, JPEG or BMP header and returns a BufferedImage of that
// size that keeps the original bytes (no pixels are decoded); unknown data gives null, as with no reader.
// write gives back the kept bytes when the format is the one read; otherwise it encodes the image's ARGB
// pixels as PNG or BMP (System.IO.Compression for the PNG zlib stream) and returns false for other formats.
using BufferedImage = java.awt.image.BufferedImage;
using RenderedImage = java.awt.image.RenderedImage;

namespace javax.imageio
{
	public class IIOException : java.io.IOException
	{
		public IIOException(string message) : base(message)
		{
		}
	}

	public sealed class ImageIO : java.lang.Object
	{
		private sealed class Source
		{
			internal string Format;
			internal byte[] Bytes;
		}

		private static readonly global::System.Runtime.CompilerServices.ConditionalWeakTable<BufferedImage, Source> Sources =
			new global::System.Runtime.CompilerServices.ConditionalWeakTable<BufferedImage, Source>();

		private ImageIO()
		{
		}

		public static BufferedImage read(java.io.InputStream input)
		{
			if (input == null)
			{
				throw new java.lang.IllegalArgumentException("input == null!");
			}
			global::System.IO.MemoryStream buffer = new global::System.IO.MemoryStream();
			byte[] chunk = new byte[8192];
			int count;
			while ((count = input.read(chunk, 0, chunk.Length)) > 0)
			{
				buffer.Write(chunk, 0, count);
			}
			return Decode(buffer.ToArray());
		}

		public static BufferedImage read(java.io.File input)
		{
			if (input == null)
			{
				throw new java.lang.IllegalArgumentException("input == null!");
			}
			byte[] data;
			try
			{
				data = global::System.IO.File.ReadAllBytes(input.getPath());
			}
			catch (global::System.IO.IOException e)
			{
				throw new IIOException("Can't read input file! " + e.Message);
			}
			catch (global::System.UnauthorizedAccessException e)
			{
				throw new IIOException("Can't read input file! " + e.Message);
			}
			return Decode(data);
		}

		public static string[] getReaderFormatNames()
		{
			return new[] { "png", "gif", "jpg", "jpeg", "bmp" };
		}

		public static string[] getWriterFormatNames()
		{
			return new[] { "png", "bmp" };
		}

		private static BufferedImage Decode(byte[] data)
		{
			if (!ReadHeader(data, out string format, out int width, out int height) || width <= 0 || height <= 0)
			{
				return null;
			}
			bool alpha = format == "png" || format == "gif";
			BufferedImage image = new BufferedImage(width, height, alpha ? BufferedImage.TYPE_INT_ARGB : BufferedImage.TYPE_INT_RGB);
			Sources.AddOrUpdate(image, new Source { Format = format, Bytes = data });
			return image;
		}

		/// <summary>Finds the format and the pixel size in the first bytes of an image file.</summary>
		private static bool ReadHeader(byte[] d, out string format, out int width, out int height)
		{
			format = null;
			width = height = 0;
			if (d.Length >= 24 && d[0] == 0x89 && d[1] == (byte)'P' && d[2] == (byte)'N' && d[3] == (byte)'G' && d[12] == (byte)'I' && d[13] == (byte)'H' && d[14] == (byte)'D' && d[15] == (byte)'R')
			{
				format = "png";
				width = BigEndian(d, 16);
				height = BigEndian(d, 20);
				return true;
			}
			if (d.Length >= 10 && d[0] == (byte)'G' && d[1] == (byte)'I' && d[2] == (byte)'F' && d[3] == (byte)'8')
			{
				format = "gif";
				width = d[6] | d[7] << 8;
				height = d[8] | d[9] << 8;
				return true;
			}
			if (d.Length >= 26 && d[0] == (byte)'B' && d[1] == (byte)'M')
			{
				format = "bmp";
				width = LittleEndian(d, 18);
				height = global::System.Math.Abs(LittleEndian(d, 22));
				return true;
			}
			if (d.Length >= 4 && d[0] == 0xFF && d[1] == 0xD8)
			{
				// Walk the JPEG segments to the first start-of-frame marker (C0..CF except C4, C8, CC).
				int i = 2;
				while (i + 9 < d.Length)
				{
					if (d[i] != 0xFF)
					{
						return false;
					}
					int marker = d[i + 1];
					if (marker == 0xFF)
					{
						i++;
						continue;
					}
					if (marker == 0xD8 || marker == 0x01 || (marker >= 0xD0 && marker <= 0xD7))
					{
						i += 2;
						continue;
					}
					int length = d[i + 2] << 8 | d[i + 3];
					if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
					{
						format = "jpeg";
						height = d[i + 5] << 8 | d[i + 6];
						width = d[i + 7] << 8 | d[i + 8];
						return true;
					}
					if (length < 2)
					{
						return false;
					}
					i += 2 + length;
				}
			}
			return false;
		}

		private static int BigEndian(byte[] d, int i)
		{
			return d[i] << 24 | d[i + 1] << 16 | d[i + 2] << 8 | d[i + 3];
		}

		private static int LittleEndian(byte[] d, int i)
		{
			return d[i] | d[i + 1] << 8 | d[i + 2] << 16 | d[i + 3] << 24;
		}

		private static string Normalize(string formatName)
		{
			if (formatName == null)
			{
				throw new java.lang.IllegalArgumentException("formatName == null!");
			}
			string name = formatName.Trim().ToLowerInvariant();
			return name == "jpg" ? "jpeg" : name;
		}

		public static bool write(RenderedImage image, string formatName, java.io.OutputStream output)
		{
			if (image == null || output == null)
			{
				throw new java.lang.IllegalArgumentException("image or output == null!");
			}
			byte[] data = Encode(image, Normalize(formatName));
			if (data == null)
			{
				return false;
			}
			output.write(data, 0, data.Length);
			output.flush();
			return true;
		}

		public static bool write(RenderedImage image, string formatName, java.io.File output)
		{
			if (image == null || output == null)
			{
				throw new java.lang.IllegalArgumentException("image or output == null!");
			}
			byte[] data = Encode(image, Normalize(formatName));
			if (data == null)
			{
				return false;
			}
			try
			{
				global::System.IO.File.WriteAllBytes(output.getPath(), data);
			}
			catch (global::System.IO.IOException e)
			{
				throw new IIOException("Can't create output file! " + e.Message);
			}
			catch (global::System.UnauthorizedAccessException e)
			{
				throw new IIOException("Can't create output file! " + e.Message);
			}
			return true;
		}

		private static byte[] Encode(RenderedImage image, string format)
		{
			if (image is BufferedImage buffered && Sources.TryGetValue(buffered, out Source source) && source.Format == format)
			{
				return (byte[])source.Bytes.Clone();
			}
			if (format != "png" && format != "bmp")
			{
				return null;
			}
			int width = image.getWidth();
			int height = image.getHeight();
			int[] pixels = image is BufferedImage b ? b.getRGB(0, 0, width, height, null, 0, width) : new int[width * height];
			return format == "png" ? EncodePng(width, height, pixels) : EncodeBmp(width, height, pixels);
		}

		private static byte[] EncodePng(int width, int height, int[] argb)
		{
			global::System.IO.MemoryStream raw = new global::System.IO.MemoryStream();
			using (global::System.IO.Compression.ZLibStream zlib = new global::System.IO.Compression.ZLibStream(raw, global::System.IO.Compression.CompressionLevel.Optimal, true))
			{
				byte[] row = new byte[1 + width * 4];
				for (int y = 0; y < height; y++)
				{
					row[0] = 0;
					for (int x = 0; x < width; x++)
					{
						int p = argb[y * width + x];
						row[1 + x * 4] = (byte)(p >> 16);
						row[2 + x * 4] = (byte)(p >> 8);
						row[3 + x * 4] = (byte)p;
						row[4 + x * 4] = (byte)(p >> 24);
					}
					zlib.Write(row, 0, row.Length);
				}
			}
			global::System.IO.MemoryStream png = new global::System.IO.MemoryStream();
			png.Write(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);
			byte[] header = new byte[13];
			PutBigEndian(header, 0, width);
			PutBigEndian(header, 4, height);
			header[8] = 8;
			header[9] = 6;
			WriteChunk(png, "IHDR", header);
			WriteChunk(png, "IDAT", raw.ToArray());
			WriteChunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		private static void WriteChunk(global::System.IO.Stream output, string type, byte[] data)
		{
			byte[] head = new byte[8];
			PutBigEndian(head, 0, data.Length);
			for (int i = 0; i < 4; i++)
			{
				head[4 + i] = (byte)type[i];
			}
			output.Write(head, 0, 8);
			output.Write(data, 0, data.Length);
			uint crc = Crc32(head, 4, 4, 0xFFFFFFFFu);
			crc = Crc32(data, 0, data.Length, crc) ^ 0xFFFFFFFFu;
			byte[] tail = new byte[4];
			PutBigEndian(tail, 0, (int)crc);
			output.Write(tail, 0, 4);
		}

		private static uint[] crcTable;

		private static uint Crc32(byte[] data, int offset, int count, uint crc)
		{
			if (crcTable == null)
			{
				uint[] table = new uint[256];
				for (uint n = 0; n < 256; n++)
				{
					uint c = n;
					for (int k = 0; k < 8; k++)
					{
						c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
					}
					table[n] = c;
				}
				crcTable = table;
			}
			for (int i = offset; i < offset + count; i++)
			{
				crc = crcTable[(crc ^ data[i]) & 0xFF] ^ (crc >> 8);
			}
			return crc;
		}

		private static byte[] EncodeBmp(int width, int height, int[] argb)
		{
			int rowSize = (width * 3 + 3) & ~3;
			int size = 54 + rowSize * height;
			byte[] bmp = new byte[size];
			bmp[0] = (byte)'B';
			bmp[1] = (byte)'M';
			PutLittleEndian(bmp, 2, size);
			PutLittleEndian(bmp, 10, 54);
			PutLittleEndian(bmp, 14, 40);
			PutLittleEndian(bmp, 18, width);
			PutLittleEndian(bmp, 22, height);
			bmp[26] = 1;
			bmp[28] = 24;
			PutLittleEndian(bmp, 34, rowSize * height);
			PutLittleEndian(bmp, 38, 2835);
			PutLittleEndian(bmp, 42, 2835);
			for (int y = 0; y < height; y++)
			{
				int row = 54 + (height - 1 - y) * rowSize;
				for (int x = 0; x < width; x++)
				{
					int p = argb[y * width + x];
					bmp[row + x * 3] = (byte)p;
					bmp[row + x * 3 + 1] = (byte)(p >> 8);
					bmp[row + x * 3 + 2] = (byte)(p >> 16);
				}
			}
			return bmp;
		}

		private static void PutBigEndian(byte[] d, int i, int value)
		{
			d[i] = (byte)(value >> 24);
			d[i + 1] = (byte)(value >> 16);
			d[i + 2] = (byte)(value >> 8);
			d[i + 3] = (byte)value;
		}

		private static void PutLittleEndian(byte[] d, int i, int value)
		{
			d[i] = (byte)value;
			d[i + 1] = (byte)(value >> 8);
			d[i + 2] = (byte)(value >> 16);
			d[i + 3] = (byte)(value >> 24);
		}
	}
}
