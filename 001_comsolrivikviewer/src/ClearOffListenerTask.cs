/*
 * Runnable that clears the select-all check box's KEY_OFF_LISTENER property, which re-enables
 * SelectionStateListener's handling of item events.
 */
using System;


namespace com.solrivik.viewer
{
	internal sealed class ClearOffListenerTask : java.lang.Object, java.lang.Runnable
	{
		private AutoCompleteBox box;

		internal ClearOffListenerTask(AutoCompleteBox box)
		{
			this.box = box;
		}

		public void run()
		{
			((javax.swing.JComponent) AutoCompleteBox.GetSelectAllCheckBox(box)).putClientProperty("KEY_OFF_LISTENER", null);
		}
	}
}
