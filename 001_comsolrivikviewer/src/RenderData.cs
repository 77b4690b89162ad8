/*
 * Gives access to a rendered report: page data and page count, group tree, font data, search,
 * chunked export and string report properties, mostly as byte arrays. Many of its calls may throw
 * ViewerException.
 */
using IKVM.Attributes;
using ikvm.@internal;
using java.lang;

namespace com.solrivik.viewer
{
	[SourceFile("SourceFile")]
	public interface RenderData
	{
		/// <summary>
		/// The search flags repeat in this class hidden from Java; each value must stay equal to
		/// its copy below.
		/// </summary>
		[HideFromJava]
		public new static class __Fields
		{
			public const int WHOLE_WORD = 1;

			public const int CASE_SENSITIVE = 2;

			public const int REGULAR_EXPRESSION = 4;
		}

		/// <summary>
		/// The search flags are distinct bits, so OR-ing them gives a unique mask, e.g. WHOLE_WORD
		/// | REGULAR_EXPRESSION is 5.
		/// </summary>
		public const int WHOLE_WORD = 1;

		public const int CASE_SENSITIVE = 2;

		public const int REGULAR_EXPRESSION = 4;

		void Stop();

		RenderData GetCopy();

		[Throws(new string[] { "com.solrivik.viewer.ViewerException" })]
		int GetExportChunkCount(java.util.Properties p);

		/// <summary>
		/// Takes no argument, so any progress through the chunks lives in the implementing object.
		/// </summary>
		[Throws(new string[] { "com.solrivik.viewer.ViewerException" })]
		byte[] GetNextExportChunk();

		[Throws(new string[] { "com.solrivik.viewer.ViewerException" })]
		byte[] GetGroupTree();

		void SetReportProperty(string str1, string str2);

		[HideFromJava]
		string ReportTitle
		{
			get;
			set;
		}

		[Throws(new string[] { "com.solrivik.viewer.ViewerException" })]
		byte[] GetPageData(int i);

		java.util.Properties GetProperties();

		string GetReportProperty(string str);

		[HideFromJava]
		bool PromptOnRefresh
		{
			get;
			set;
		}

		[Throws(new string[] { "com.solrivik.viewer.ViewerException" })]
		byte[] RefreshPageData(int i);

		[Throws(new string[] { "com.solrivik.viewer.ViewerException" })]
		int GetPageCount();

		[HideFromJava]
		string ReportLocation
		{
			get;
			set;
		}

		[Throws(new string[] { "com.solrivik.viewer.ViewerException" })]
		bool IsPageLimitExceeded();

		byte[] Search(string str, int i1, int i2);

		byte[] GetFontData(int i);

		void ResetServerCacheTimeout();
	}
}
