/*
 * Popup menu whose preferred width always equals the box's current width, while keeping its own
 * preferred height.
 */
using System;


namespace com.solrivik.viewer
{
	[Serializable]
	internal sealed class SuggestPopup : javax.swing.JPopupMenu
	{
		private AutoCompleteBox box;

		public static void Touch()
		{
		}

		internal SuggestPopup(AutoCompleteBox box)
		{
			this.box = box;
		}

		public override java.awt.Dimension getPreferredSize()
		{
			return new java.awt.Dimension(((java.awt.Component) box).getSize().width, base.getPreferredSize().height);
		}
	}
}
