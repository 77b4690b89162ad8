/*
 * Copies bytes from one stream to another, either to end of input or up to a given count, in
 * chunks of at most 3072 bytes. Both streams are fixed at construction and shared by every copy
 * call.
 */
using System.Runtime.CompilerServices;
using java.io;
using java.lang;


namespace com.solrivik.viewer.archive
{
	[global::IKVM.Attributes.SourceFile("SourceFile")]
	public class StreamCopier : Object
	{
		private InputStream @in;

		private OutputStream @out;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 173, 232, 61, 103, 167, 103, 103,
			112, 144
		})]
		public StreamCopier(InputStream @is, OutputStream os)
		{
			@in = null;
			@out = null;
			@in = @is;
			@out = os;
			if (@in == null || @out == null)
			{
				string text = "The passed InputStream/OutputStream was null";
				throw new IllegalArgumentException(text);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws("java.io.IOException")]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 189, 104
		})]
		public virtual void CopyToEnd()
		{
			CopyBytes(-1L);
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.Throws("java.io.IOException")]
        [global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            10, 106, 101, 226, 69, 99, 235, 69,
            105, 136, 109, 178, 225, 69, 99, 161,
            179, 2, 161, 132, 130, 110, 133, 104
        })]
        public virtual void CopyBytes(long l)
        {
            // With -1 the remaining count starts at long.MaxValue, so in practice only end of
            // input or exhausted retries end the copy.
            long num = long.MaxValue;
            if (l != -1)
            {
                num = l;
            }
            int retries = 10;
            byte[] array = new byte[3072];
            do
            {
                // The last chunk gets an exact-size buffer so no bytes past the limit are read. A
                // limit of 5000, for example, reads up to 3072 bytes and then up to 1928.
                if (num < 3072L)
                {
                    array = new byte[(int)num];
                }
                int read = @in.read((byte[])array);
                if (read == -1)
                {
                    return;
                }
                // A zero-byte read waits 10 ms and tries again; the 10 retries are shared across
                // the whole copy and are not reset per stall.
                if (read == 0)
                {
                    if (retries == 0)
                    {
                        return;
                    }
                    try
                    {
                        Thread.sleep(10L);
                    }
                    catch (InterruptedException)
                    {
                    }
                    retries--;
                    // continue jumps to the while test, so the loop ends if the remaining count is
                    // already 0.
                    continue;
                }
                @out.write((byte[])array, 0, read);
                num -= read;
            }
            while (num != 0);
        }
    }
}
