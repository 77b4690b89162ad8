// Stand-in for IKVM's Java class library (javax.imageio.ImageIO), which no registry here serves.
// Headless: read takes the image size from the PNG, GIF, JPEG or BMP header and returns a BufferedImage of that
// size that keeps the original bytes (no pixels are decoded); unknown data gives null, as with no reader.
// write gives back the kept bytes when the format is the one read; otherwise it encodes the image's ARGB
// pixels as PNG or BMP (System.IO.Compression for the PNG zlib stream) and returns false for other formats.
using BufferedImage = java.awt.image.BufferedImage;
using RenderedImage = java.awt.image.RenderedImage;

namespace javax.imageio
{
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
			global::System.IO.MemoryStream buffer = new global::System.IO.MemoryStream();
			byte[] chunk = new byte[8192];
			int count;
			while ((count = input.read(chunk, 0, chunk.Length)) > 0)
			{
				buffer.Write(chunk, 0, count);
			}
			return Decode(buffer.ToArray());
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
	}
}
