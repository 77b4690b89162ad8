/*
 * Holds an archive's name and description and serializes them behind a signature made from the
 * bytes of "JRA". Write emits the signature length, the signature bytes, then both strings via
 * writeUTF. Read expects that same order and checks the signature before reading the two strings
 * into the same fields.
 */
using System.Runtime.CompilerServices;
using java.io;


namespace com.solrivik.viewer.archive
{
	[global::IKVM.Attributes.SourceFile("SourceFile")]
	public sealed class FileInfoSection : ArchiveEntry
	{
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
		private static byte[] magicId;

		private string name;

		private string description;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void Initialize()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 191, 107
		})]
		public FileInfoSection() : base("info")
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			9, 109, 103, 103
		})]
		public FileInfoSection(string str1, string str2) : base("info")
		{
			name = str1;
			description = str2;
		}

		public string GetDescription()
		{
			return description;
		}

		public string GetName2()
		{
			return name;
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            36, 108, 107, 108, 108, 102
        })]
        [global::IKVM.Attributes.Throws("java.io.IOException")]
        public override void Write(DataOutputStream dos)
        {
            // The length prefix lets Read accept a longer signature and skip the extra bytes.
            dos.writeInt(magicId.Length);
            ((FilterOutputStream)dos).write((byte[])magicId);
            dos.writeUTF(name);
            dos.writeUTF(description);
            dos.flush();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            48, 103, 103, 104, 127, 5, 144, 108,
            108
        })]
        [global::IKVM.Attributes.Throws("java.io.IOException")]
        public override void Read(DataInputStream dis)
        {
            int num = dis.readInt();
            // A declared length shorter than the signature cannot hold it, so it is rejected
            // before any signature bytes are read.
            if (num < magicId.Length)
            {
                string msg = "Invalid magic ID";
                throw new IOException(msg);
            }
            byte[] array = new byte[magicId.Length];
            dis.read((byte[])array);
            if (num > magicId.Length)
            {
                // A declared length of 5, for example, reads 3 bytes and skips the remaining 2.
                dis.skipBytes(num - magicId.Length);
            }
            // Only three bytes are compared, matching the three bytes that "JRA" yields.
            if ((sbyte)array[0] != (sbyte)magicId[0] || (sbyte)array[1] != (sbyte)magicId[1] || (sbyte)array[2] != (sbyte)magicId[2])
            {
                string msg = "Invalid magic ID";
                throw new IOException(msg);
            }
            name = dis.readUTF();
            description = dis.readUTF();
        }

        [global::IKVM.Attributes.LineNumberTable((ushort)33)]
        static FileInfoSection()
        {
            magicId = java.lang.String.instancehelper_getBytes("JRA");
        }
	}
}
