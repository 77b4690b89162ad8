using java.lang;
using java.util.zip;

namespace com.solrivik.viewer.archive.search
{
	/// <summary>
	/// Text search over the pages stored in an archive. The reply is shaped like the server's
	/// reply to cmd=search, so SearchLoader reads both alike: the "\x1AXML" marker, the total
	/// length, one token 50 per match, a closing token 51 (status -1 = finished, timestamp) and
	/// the Adler-32 of everything before it.
	/// </summary>
	public sealed class SearchHandler : Object
	{
		private const int TokenSearchEnd = 51;

		private const int StatusFinished = -1;

		private readonly ArchiveRenderData renderData;

		public SearchHandler(ArchiveRenderData data)
		{
			renderData = data;
		}

		/// <summary>
		/// Searches pages startPage to the last one. The phrase is split at white space into
		/// terms that must match consecutive words. flags are RenderData's: 2 case sensitive,
		/// 4 regular expression (whole words are always matched).
		/// </summary>
		public byte[] Search(string phrase, int startPage, int flags)
		{
			string[] terms = (phrase == null) ? new string[0] : phrase.Split((char[])null, global::System.StringSplitOptions.RemoveEmptyEntries);
			bool caseSensitive = (flags & RenderData.CASE_SENSITIVE) != 0;
			bool regex = (flags & RenderData.REGULAR_EXPRESSION) != 0;
			// TextSearchIndex upper-cases the words it compares when the search ignores case, so
			// wildcard terms are upper-cased too. A pattern is left as written and told to
			// ignore case instead, since upper-casing would change escapes such as \d.
			for (int i = 0; i < terms.Length; i++)
			{
				if (!caseSensitive)
				{
					terms[i] = regex ? "(?i)" + terms[i] : terms[i].ToUpperInvariant();
				}
			}
			ByteCollector body = new ByteCollector();
			long timestamp = 0L;
			int pageCount = renderData.GetPageCount();
			for (int page = global::System.Math.Max(startPage, 1); page <= pageCount && terms.Length > 0; page++)
			{
				byte[] data = renderData.GetPageData(page);
				if (data == null)
				{
					continue;
				}
				TextSearchIndex index = new TextSearchIndex(data, data.Length, terms, page, flags, body);
				index.BuildIndex();
				timestamp = index.GetTimeStamp();
			}
			body.WriteCompressedInt(TokenSearchEnd);
			int recordStart = body.Size();
			body.WriteCompressedInt(StatusFinished);
			byte[] time = new byte[8];
			for (int i = 0; i < 8; i++)
			{
				time[i] = (byte)(timestamp >> (56 - 8 * i));
			}
			body.write(time, 0, 8);
			body.InsertCompressedInt(recordStart, body.Size() - recordStart);
			return Wrap(body.ToByteArray());
		}

		private static byte[] Wrap(byte[] tokens)
		{
			int length = 8 + tokens.Length + 4;
			byte[] packet = new byte[length];
			packet[0] = 0x1A;
			packet[1] = (byte)'X';
			packet[2] = (byte)'M';
			packet[3] = (byte)'L';
			WriteInt(packet, 4, length);
			global::System.Array.Copy(tokens, 0, packet, 8, tokens.Length);
			Adler32 adler = new Adler32();
			adler.update(packet, 0, length - 4);
			WriteInt(packet, length - 4, (int)adler.getValue());
			return packet;
		}

		private static void WriteInt(byte[] bytes, int offset, int value)
		{
			bytes[offset] = (byte)(value >> 24);
			bytes[offset + 1] = (byte)(value >> 16);
			bytes[offset + 2] = (byte)(value >> 8);
			bytes[offset + 3] = (byte)value;
		}
	}
}
