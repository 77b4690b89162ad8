/*
 * Keeps each page's bytes in a list and frames them for storage as a page count followed by one
 * length-prefixed block per page. The RenderData constructor copies pages in order. Read rebuilds
 * the list from a stream, and GetPageData looks pages up by one-based number.
 */
using System.Runtime.CompilerServices;
using java.io;
using java.util;


namespace com.solrivik.viewer.archive
{
	[global::IKVM.Attributes.SourceFile("SourceFile")]
	public sealed class PageSection : ArchiveEntry
	{
		private ArrayList pages;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 188, 107
		})]
		public PageSection() : base("pages")
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			6, 109, 107, 107, 51, 166
		})]
		public PageSection(RenderData rd) : base("pages")
		{
			pages = new ArrayList();
			// RenderData pages run from 1 through GetPageCount inclusive; a count of 0 leaves the
			// list empty.
			int num = 1;
			while (true)
			{
				if (num > rd.GetPageCount())
				{
					break;
				}
				pages.add((object)rd.GetPageData(num));
				num++;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable((ushort)68)]
		public int GetPageCount()
		{
			return pages.size();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable((ushort)78)]
		public byte[] GetPageData(int i)
		{
			// Page 1 is list element 0, so page 0 falls outside the list.
			return (byte[])pages.get(i - 1);
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.Throws("java.io.IOException")]
        [global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            36, 113, 112, 114, 104, 231, 61, 230,
            69, 102
        })]
        public override void Write(DataOutputStream dos)
        {
            // Three pages of 10, 0 and 4 bytes are written as 3, then 10 and its bytes, then 0,
            // then 4 and its bytes.
            dos.writeInt(pages.size());
            int i = 0;
            while (true)
            {
                if (i >= pages.size())
                {
                    break;
                }
                byte[] array = (byte[])pages.get(i);
                dos.writeInt(array.Length);
                ((FilterOutputStream)dos).write((byte[])array);
                i++;
            }
            dos.flush();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.Throws("java.io.IOException")]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 50, 107, 107, 103, 102, 103, 103, 105,
        105, 104, 238, 58, 230, 72 })]
        public override void Read(DataInputStream dis)
        {
            pages = new ArrayList();
            pages.clear();
            // A zero or negative count runs no iterations and leaves the page list empty.
            int num = dis.readInt();
            for (int i = 0; i < num; i++)
            {
                int num2 = dis.readInt();
                // A length of 0 is allowed and yields an empty page.
                if (num2 < 0)
                {
                    throw new IOException("Invalid page length: " + num2);
                }
                ByteArrayOutputStream byteArrayOutputStream = new ByteArrayOutputStream();
                StreamCopier copier = new StreamCopier(dis, byteArrayOutputStream);
                // CopyBytes stops quietly at end of stream, so a truncated page is stored shorter
                // than its declared length.
                copier.CopyBytes(num2);
                byte[] array2 = byteArrayOutputStream.toByteArray();
                pages.add((object)array2);
            }
        }
    }
}
