/*
 * Viewer action that asks the report viewer's context to show its info view, using the viewer
 * passed at construction.
 */
using System;
using System.Runtime.Serialization;
using java.awt;
using java.awt.@event;
using javax.swing;

namespace com.solrivik.viewer
{
	[Serializable]
	internal sealed class ShowInfoAction : ViewerAction
	{
		internal ReportViewer viewer;

		internal ShowInfoAction(ReportViewer viewer, string text, string iconName, int keyCode, int modifiers, int actionType, ActionPool pool) : base(viewer, text, iconName, keyCode, modifiers, actionType, pool)
		{
			this.viewer = viewer;
			// Enabled from the start.
			base.SetActive(true);
		}

		public override void actionPerformed(ActionEvent e)
		{
			this.viewer.ViewerContext.ShowInfo();
		}

		/// <summary>
		/// Left empty so that the enabled state set in the constructor is never recomputed.
		/// </summary>
		internal override void UpdateActiveState()
		{
		}

		protected ShowInfoAction(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
