/*
 * Exposes a host's report data, raw bytes, current page index and fonts. It checks readiness,
 * drawability and pending prompts, and offers ways to show errors, show prompts and load bytes.
 */
using IKVM.Attributes;
using ikvm.@internal;
using java.lang;

namespace com.solrivik.viewer
{
	[SourceFile("SourceFile")]
	public interface IReportHost
	{
		RenderData GetReportData();

		void ShowError(System.Exception t);

		void ShowPrompts(PromptData[] pdarr);

		byte[] GetReportBytes();

		int GetCurrentPageIndex();

		bool IsReady();

		void ClearState();

		java.awt.Font GetFont(int i1, int i2);

		bool CanDraw(RotationProvider rotation);

		bool CanDrawCell(ViewerOptions options);

		void LoadData(byte[] barr);

		bool HasPendingPrompts();
	}
}
