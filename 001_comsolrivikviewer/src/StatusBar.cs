/*
 * Shows two kinds of text: a status message set with a boolean flag, and an info message property.
 * Each can be cleared on its own, and state changes go to java.beans listeners.
 */
using IKVM.Attributes;
using ikvm.@internal;
using java.lang;

namespace com.solrivik.viewer
{
	[Implements(new string[] { "com.solrivik.viewer.ViewerComponent" })]
	[SourceFile("SourceFile")]
	public interface StatusBar : ViewerComponent
	{
		void SetStatusMessage(string str, bool b);

		void ClearStatusMessage();

		string GetStatusMessage();

		[HideFromJava]
		string InfoMessage
		{
			get;
			set;
		}

		void ClearInfoMessage();

		void setVisible(bool b);

		bool isVisible();

		void AddStateChangeListener(java.beans.PropertyChangeListener pcl);

		void RemoveStateChangeListener(java.beans.PropertyChangeListener pcl);
	}
}
