/*
 * Supplies a Swing JPanel together with a title string for it.
 */
using IKVM.Attributes;
using ikvm.@internal;
using java.lang;

namespace com.solrivik.viewer
{
	[SourceFile("SourceFile")]
	public interface IPanelProvider
	{
		string GetTitle();

		javax.swing.JPanel GetPanel();
	}
}
