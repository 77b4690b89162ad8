/*
 * Lets any viewer part hand out the java.awt.Component that displays it.
 */
using IKVM.Attributes;
using ikvm.@internal;
using java.lang;

namespace com.solrivik.viewer
{
	[SourceFile("SourceFile")]
	public interface ViewerComponent
	{
		java.awt.Component GetComponent();
	}
}
