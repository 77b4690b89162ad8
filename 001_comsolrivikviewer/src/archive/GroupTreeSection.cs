/*
 * Carries a group-tree byte array taken from RenderData and moves it to and from a stream with no
 * length or framing. Write emits the bytes unchanged. Read collects everything left in the input
 * through StreamCopier.
 */
using System.Runtime.CompilerServices;
using java.io;


namespace com.solrivik.viewer.archive
{
	[global::IKVM.Attributes.SourceFile("SourceFile")]
	public sealed class GroupTreeSection : ArchiveEntry
	{
		private byte[] groupTree;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 178, 107
		})]
		public GroupTreeSection() : base("grouptree")
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 188, 109, 108
		})]
		public GroupTreeSection(RenderData rd) : base("grouptree")
		{
			groupTree = rd.GetGroupTree();
		}

		public byte[] GetGroupTree()
		{
			return groupTree;
		}

        /// <summary>
        /// No length prefix is written, so this section's end can only be found at the end of its
        /// stream.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            9, 108
        })]
        [global::IKVM.Attributes.Throws("java.io.IOException")]
        public override void Write(DataOutputStream dos)
        {
            ((FilterOutputStream)dos).write((byte[])groupTree);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.Throws("java.io.IOException")]
        [global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            17, 102, 104, 102, 108
        })]
        public override void Read(DataInputStream dis)
        {
            // CopyToEnd reads until the input reports end of stream, so this consumes everything
            // remaining in dis.
            ByteArrayOutputStream byteArrayOutputStream = new ByteArrayOutputStream();
            StreamCopier copier = new StreamCopier(dis, byteArrayOutputStream);
            copier.CopyToEnd();
            groupTree = byteArrayOutputStream.toByteArray();
        }
    }
}
