/*
 * Adds one check to the shared token loader. For token 120 it reads a boolean and throws
 * ViewerException when it is false. Every token, including 120 once the check passes, then goes to
 * the base Load.
 */
using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;
using System.Runtime.CompilerServices;
using java.lang;
using java.lang.reflect;
using sun.@misc;

namespace com.solrivik.viewer
{
	[SourceFile("SourceFile")]
	public class ReportCacheLoader : com.solrivik.viewer.Loader
	{
		[LineNumberTable(8)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ReportCacheLoader()
		{
		}

		[LineNumberTable(new byte[] { 159, 152, 101, 103, 99, 176 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override bool Load(int i)
		{
			if (i == 120)
			{
				int num = (ReadBoolean() ? 1 : 0);
				if (num == 0)
				{
					string str = "The report has been removed from the server cache. This message should not be visible.";
					throw new com.solrivik.viewer.ViewerException(str);
				}
			}
			return base.Load(i);
		}
	}
}
