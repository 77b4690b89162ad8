/*
 * Receives requests from report views that need the surrounding application: info, errors, status
 * messages, printing, export, opening a URL, and showing prompts, which returns a boolean.
 */
using IKVM.Attributes;
using ikvm.@internal;
using java.lang;

namespace com.solrivik.viewer
{
	[SourceFile("SourceFile")]
	public interface ViewerContext
	{
		void ShowInfo();

		void ShowError(System.Exception t, object obj);

		void ShowStatusMessage(ReportView rv, string str, bool b);

		void Print(ReportView rv);

		void Export(ReportView rv);

		[Throws(new string[] { "java.net.MalformedURLException" })]
		void ShowUrl(string str, java.util.Properties p);

		bool ShowPrompts(PromptData[] pdarr, RenderData rd);
	}
}
