/*
 * Builds a FontInfo from one token packet. The base loader checks and walks the packet and hands
 * each token to Load. This subclass's Load stores the id and ordinal, then builds an AWT TrueType
 * font from the data token, inflating the bytes first when the packet marks them compressed.
 * LoadFont falls back to a default font when no data token produced one.
 */
using com.solrivik.viewer.archive.search;
using com.solrivik.viewer.i18n;
using java.awt;
using java.io;
using java.lang;
using java.util.zip;

namespace com.solrivik.viewer
{
	public class FontLoader : Loader
	{
		/// <summary>
		/// Reads the zlib stream in 80-byte chunks until end of stream. A failure while reading
		/// only prints a stack trace, so the caller gets whatever reached the collector before the
		/// failure, not an exception.
		/// </summary>
		private static byte[] Inflate(ByteArrayInputStream byteArrayInputStream)
		{
			Inflater inflater = new Inflater();
			byte[] buffer = new byte[80];
			ByteCollector collector = new ByteCollector();
			try
			{
				InflaterInputStream inflaterInputStream = new InflaterInputStream(byteArrayInputStream, inflater);
				for (;;)
				{
					int count = inflaterInputStream.read(buffer);
					if (count == -1)
					{
						break;
					}
					collector.write(buffer, 0, count);
				}
				inflaterInputStream.close();
			}
			catch (System.Exception ex)
			{
				Throwable.instancehelper_printStackTrace(ex);
			}
			try
			{
				return collector.ToByteArray();
			}
			finally
			{
				try
				{
					collector.close();
				}
				catch (IOException)
				{
				}
			}
		}

		public FontLoader()
		{
		}

		protected internal override bool Load(int tokenType)
		{
			switch (tokenType)
			{
			case TokenFontId:
				this.fontInfo.id = this.ReadInt();
				break;
			case TokenFontOrdinal:
				this.fontInfo.Ordinal = this.ReadInt();
				break;
			case TokenFontData:
			{
				bool compressed = false;
				// From protocol 2.1 on, a compression flag comes before the byte array; older
				// packets have no flag and are read as uncompressed.
				if (this.GetProtocolVersion() >= 2.1)
				{
					compressed = this.ReadBoolean();
				}
				byte[] array = this.ReadByteArray();
				ByteArrayInputStream byteArrayInputStream = new ByteArrayInputStream(array);
				if (compressed)
				{
					byteArrayInputStream = new ByteArrayInputStream(FontLoader.Inflate(byteArrayInputStream));
				}
				try
				{
					this.fontInfo.font = Font.createFont(Font.TRUETYPE_FONT, byteArrayInputStream);
				}
				catch (FontFormatException ex)
				{
					// The id in the message is whatever an earlier TokenFontId token stored, so it
					// only names the right font when that token came before the data token.
					throw new ViewerException(new StringBuffer().append(Localizer.GetString("error.font.could_not_create_font")).append(" ").append(this.fontInfo.id).toString(), ex);
				}
				catch (IOException ex)
				{
					throw new ViewerException(new StringBuffer().append(Localizer.GetString("error.font.could_not_create_font")).append(" ").append(this.fontInfo.id).toString(), ex);
				}
				break;
			}
			}
			// Runs for every token, the font tokens included, so the base still handles version,
			// error and prompt tokens; for the font token types it does nothing and returns true,
			// and ReadTokens goes on.
			return base.Load(tokenType);
		}

		public virtual FontInfo LoadFont(byte[] barr)
		{
			this.fontInfo = new FontInfo();
			this.data = barr;
			this.ReadTokens();
			if (this.fontInfo.font != null)
			{
				return this.fontInfo;
			}
			// Stands in when the packet held no usable font data, so callers never get a FontInfo
			// with a null font.
			this.fontInfo.font = new Font("SansSerif", Font.PLAIN, 150);
			return this.fontInfo;
		}

		private FontInfo fontInfo;

		/// <summary>
		/// Token type numbers handled here; the base Load handles 0, 1 and 80.
		/// </summary>
		private const int TokenFontId = 52;

		private const int TokenFontOrdinal = 53;

		private const int TokenFontData = 54;
	}
}
