/*
 * Supplies a RangePromptValue through one getter that may throw java.lang.Exception.
 */
using IKVM.Attributes;
using ikvm.@internal;
using java.lang;

namespace com.solrivik.viewer
{
	[SourceFile("SourceFile")]
	public interface IContentProvider
	{
		[Throws(new string[] { "java.lang.Exception" })]
		RangePromptValue GetContent();
	}
}
