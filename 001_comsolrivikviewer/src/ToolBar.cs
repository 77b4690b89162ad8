/*
 * A toolbar component that listens for report view changes and lets callers show or hide its
 * buttons by numeric id.
 */
using IKVM.Attributes;
using ikvm.@internal;
using java.lang;

namespace com.solrivik.viewer
{
	[SourceFile("SourceFile")]
	[Implements(new string[] { "com.solrivik.viewer.ReportViewChangeListener" })]
	public interface ToolBar : ReportViewChangeListener
	{
		// The button ids repeat in this class hidden from Java and must match their copies below.
		[HideFromJava]
		public new static class __Fields
		{
			public const int BUTTONS_GENERAL = 0;

			public const int BUTTONS_NAVIGATION = 1;

			public const int BUTTONS_VIEW = 2;

			public const int BUTTONS_ZOOM = 3;

			public const int BUTTONS_REPORT = 4;

			public const int BUTTON_PRINT = 5;

			public const int BUTTON_REFRESH = 6;

			public const int BUTTON_EXPORT = 7;

			public const int BUTTON_SEARCH = 8;

			public const int BUTTON_INFO = 9;

			public const int BUTTON_JRA_LOAD = 10;

			public const int BUTTON_JRA_SAVE = 11;
		}

		// Ids 0 to 4 name button groups and 5 to 11 name single buttons. They are consecutive, not
		// bits, so SetButtonsVisible takes one id per call, e.g. 3 for the zoom group.
		public const int BUTTONS_GENERAL = 0;

		public const int BUTTONS_NAVIGATION = 1;

		public const int BUTTONS_VIEW = 2;

		public const int BUTTONS_ZOOM = 3;

		public const int BUTTONS_REPORT = 4;

		public const int BUTTON_PRINT = 5;

		public const int BUTTON_REFRESH = 6;

		public const int BUTTON_EXPORT = 7;

		public const int BUTTON_SEARCH = 8;

		public const int BUTTON_INFO = 9;

		public const int BUTTON_JRA_LOAD = 10;

		public const int BUTTON_JRA_SAVE = 11;

		void SetButtonsVisible(int i, bool b);

		bool IsButtonsVisible(int i);

		void setVisible(bool b);

		bool isVisible();

		java.awt.Component GetComponent();
	}
}
