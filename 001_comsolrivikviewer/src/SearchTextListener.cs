/*
 * Keeps the search button enabled only while the watched text component holds non-empty text. The
 * whole text is checked again after each insertion or removal, and attribute-only changes are
 * ignored.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using System.Security;
using ikvm.runtime;
using IKVM.Attributes;
using java.lang;
using javax.swing.@event;
using javax.swing.text;
namespace com.solrivik.viewer
{
	[Serializable]
	[SourceFile("SourceFile")]
	[Implements(new string[] { "javax.swing.event.DocumentListener" })]
	internal sealed class SearchTextListener : java.lang.Object, DocumentListener
	{
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private SwingSearchView searchView;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private JTextComponent textComponent;

		[LineNumberTable(437)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal SearchTextListener(SwingSearchView view, JTextComponent component)
		{
			searchView = view;
			textComponent = component;
		}

		[LineNumberTable(new byte[] { 161, 57, 108, 127, 1 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void removeUpdate(DocumentEvent e)
		{
			string text = textComponent.getText();
			// Reading the full text rather than the event's change means the result depends only
			// on the current content. For example, deleting the last character gives length 0 and
			// disables the button.
			SwingSearchView.GetSearchButton(searchView).setEnabled(text != null && text.Length > 0);
		}

		[LineNumberTable(new byte[] { 161, 62, 108, 159, 1 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void insertUpdate(DocumentEvent e)
		{
			string text = textComponent.getText();
			SwingSearchView.GetSearchButton(searchView).setEnabled(text != null && text.Length > 0);
		}

		// Attribute changes leave the text unchanged, so the button state needs no recheck.
		public void changedUpdate(DocumentEvent e)
		{
		}
	}
}
