/*
 * Starts a new search from the text typed into the search combo box's editor. Null or empty input
 * is ignored. Otherwise the action clears old and pending results, cancels any unfinished task and
 * adds the text to a shared history list capped at 50 entries. It then copies the option
 * checkboxes into the view's search state, resets the offset to zero, shows a status message and
 * starts the search. All state is held by the SwingSearchView and reached through its static
 * accessors.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Runtime.Versioning;
using System.Security;
using com.solrivik.viewer.i18n;
using ikvm.runtime;
using IKVM.Attributes;
using java.awt.@event;
using java.io;
using java.lang;
using javax.swing;
namespace com.solrivik.viewer
{
	[Serializable]
	[SourceFile("SourceFile")]
	internal sealed class SearchAction : AbstractAction
	{
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private SwingSearchView searchView;

		[LineNumberTable(167)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal SearchAction(SwingSearchView view, string name)
			: base(name)
		{
			searchView = view;
		}

		[LineNumberTable(new byte[]
		{
			119, 123, 107, 129, 113, 112, 112, 107, 127, 0,
			144, 110, 107, 110, 139, 171, 109, 109, 109, 124,
			124, 127, 5, 112, 107
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void actionPerformed(ActionEvent e)
		{
			string text = (string)SwingSearchView.GetSearchInput(searchView).getEditor()
				.getItem();
			// Returning here leaves earlier results and any running task untouched.
			if (text == null || text.Length == 0)
			{
				return;
			}
			bool flag = SwingSearchView.GetWholeWordBox(searchView).isSelected();
			// Both result lists are cleared and the view repainted so hits from an earlier search
			// never mix with the new one.
			SwingSearchView.GetResults(searchView).clear();
			SwingSearchView.GetPendingResults(searchView).clear();
			searchView.repaint();
			// Cancel is called only when a task exists and has not finished.
			if (SwingSearchView.GetSearchTask(searchView) != null && !SwingSearchView.GetSearchTask(searchView).IsFinished())
			{
				SwingSearchView.GetSearchTask(searchView).Cancel();
			}
			// The text is added only when not already present, so the history holds no duplicates.
			if (SwingSearchView.GetSharedComboModel().getIndexOf(text) < 0)
			{
				SwingSearchView.GetSharedComboModel().addElement(text);
				// Adding the 51st entry removes index 0, the oldest one.
				if (SwingSearchView.GetSharedComboModel().getSize() > 50)
				{
					SwingSearchView.GetSharedComboModel().removeElementAt(0);
				}
				SwingSearchView.GetSharedComboModel().setSelectedItem(text);
			}
			// All search parameters are stored before InvokeStartSearch runs as the last step.
			SwingSearchView.SetSearchText(searchView, text);
			SwingSearchView.SetSearchOffset(searchView, 0);
			SwingSearchView.SetWholeWordFlag(searchView, flag);
			SwingSearchView.SetRegExFlag(searchView, SwingSearchView.GetRegExBox(searchView).isSelected());
			SwingSearchView.SetCaseSensitiveFlag(searchView, SwingSearchView.GetCaseSensitiveBox(searchView).isSelected());
			SwingSearchView.GetNavigationView(searchView).GetReportView().GetStatusBar().InfoMessage = Localizer.GetString("search.searching");
			SwingSearchView.GetResultList(searchView).clearSelection();
			SwingSearchView.InvokeStartSearch(searchView);
		}

		[HideFromJava]
		protected SearchAction(SerializationInfo obj0, StreamingContext obj1)
			: base(obj0, obj1)
		{
		}
	}
}
