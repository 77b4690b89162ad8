/*
 * Receives the ReportView that changed through a single callback method.
 */
using IKVM.Attributes;
using ikvm.@internal;
using java.lang;

namespace com.solrivik.viewer
{
	[SourceFile("SourceFile")]
	public interface ReportViewChangeListener
	{
		void ReportViewChanged(ReportView rv);
	}
}
