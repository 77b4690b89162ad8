/*
 * Supplies a single PromptValue through a getter that may throw java.lang.Exception.
 */
using IKVM.Attributes;
using ikvm.@internal;
using java.lang;

namespace com.solrivik.viewer
{
	[SourceFile("SourceFile")]
	public interface IPromptValueSource
	{
		[Throws(new string[] { "java.lang.Exception" })]
		PromptValue GetPromptValue();
	}
}
