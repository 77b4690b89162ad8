/*
 * An archive section that holds embedded fonts as a list of byte arrays, which callers index from
 * 1. When built from a RenderData it fetches fonts 1..numFonts. When read from an archive it
 * restores exactly what Write produced: an int font count, then for each font its byte length
 * followed by its bytes.
 */
namespace com.solrivik.viewer.archive
{
	public sealed class FontEntry : ArchiveEntry
	{
		private java.util.ArrayList fonts;

		/// <summary>
		/// This constructor leaves fonts null, so Read must run before any other member is used.
		/// </summary>
		public FontEntry()
			: base("fonts")
		{
		}

		public FontEntry(global::com.solrivik.viewer.RenderData rd, int numFonts) : base("fonts")
		{
			this.fonts = new global::java.util.ArrayList();
			this.LoadFonts(rd, numFonts);
		}

		public int GetFontCount()
		{
			return this.fonts.size();
		}

		public byte[] GetFontData(int index)
		{
			return (byte[])this.fonts.get(index - 1);
		}

		/// <summary>
		/// Stops at the first font that comes back null, or at a font whose Adler-32 checksum
		/// equals the previous font's. For example, with num 3 and font 3 identical to font 2, only
		/// fonts 1 and 2 are kept.
		/// </summary>
		private void LoadFonts(global::com.solrivik.viewer.RenderData srcRD, int num)
		{
			if (num == -1)
			{
				return;
			}
			long lastChecksum = -1L;
			for (int i = 1; i <= num; i++)
			{
				byte[] fontData = srcRD.GetFontData(i);
				if (fontData == null)
				{
					break;
				}
				var adler = new global::java.util.zip.Adler32();
				adler.update(fontData);
				long checksum = adler.getValue();
				if (lastChecksum != -1L && lastChecksum == checksum)
				{
					break;
				}
				this.fonts.add(fontData);
				lastChecksum = checksum;
			}
		}

		public override void Write(global::java.io.DataOutputStream dos)
		{
			dos.writeInt(this.fonts.size());
			for (int i = 0; i < this.fonts.size(); i++)
			{
				byte[] array = (byte[])this.fonts.get(i);
				dos.writeInt(array.Length);
				dos.write(array);
			}
			dos.flush();
		}

		public override void Read(java.io.DataInputStream dis)
		{
			fonts = new java.util.ArrayList();
			int num = dis.readInt();
			for (int i = 0; i < num; i++)
			{
				int length = dis.readInt();
				// A negative length is rejected. Otherwise exactly that many bytes are copied into
				// a new array.
				if (length < 0)
				{
					throw new java.io.IOException("Invalid font data length: " + length);
				}
				java.io.ByteArrayOutputStream byteArrayOutputStream = new java.io.ByteArrayOutputStream();
				var copier = new StreamCopier(dis, byteArrayOutputStream);
				copier.CopyBytes(length);
				byte[] item = byteArrayOutputStream.toByteArray();
				fonts.add(item);
			}
		}
	}
}
