/*
 * Builds a prompt panel that adds a button on the east side, next to the inherited prompt editor.
 * Pressing the button runs a DateSelectAction. That action uses the static accessors here to read
 * the button's screen position and to store, then read back, the DateWindow it opens. The stored
 * window is replaced on every press.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using com.solrivik.viewer;
using ikvm.runtime;
using IKVM.Attributes;
using IKVM.Runtime;
using java.awt;
using java.awt.@event;
using java.lang;
using java.text;
using javax.swing;
using javax.swing.@event;

namespace com.solrivik.viewer
{
	[Serializable]
	[SourceFile("SourceFile")]
	public class DateControl : PromptPanel
	{
		/// <summary>
		/// Kept so the action can place the popup window directly under this button.
		/// </summary>
		private JButton selectButton;

		private DateWindow dateWindow;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void InitializeStatics()
		{
		}

		[LineNumberTable(20)]
		internal static JButton GetSelectButton(DateControl control)
		{
			return control.selectButton;
		}

		[LineNumberTable(20)]
		internal static DateWindow SetDateWindow(DateControl control, DateWindow window)
		{
			return control.dateWindow = window;
		}

		[LineNumberTable(20)]
		internal static DateWindow GetDateWindow(DateControl control)
		{
			return control.dateWindow;
		}

		/// <summary>
		/// A prompt panel for date, time and date-time prompts: the editor plus a button that
		/// opens a DateWindow below itself (see DateSelectAction).
		/// </summary>
		public DateControl(JDialog dialog, PromptData promptData, bool b)
			: base(dialog, promptData, b)
		{
			// The int from PromptData.GetType() becomes the action's prompt type code, and the
			// dialog becomes the owner of the popup window.
			selectButton = ViewerWidgets.CreateButton(new DateSelectAction(this, com.solrivik.viewer.i18n.Localizer.PromptOpenCalendar, "date.gif", promptData.GetType(), dialog));
			add(selectButton, "East");
		}

		[HideFromJava]
		static DateControl()
		{
			PromptPanel.EnsurePanelTypeLoaded();
		}

		[HideFromJava]
		protected DateControl(SerializationInfo serializationInfo, StreamingContext streamingContext)
			: base(serializationInfo, streamingContext)
		{
		}
	}
}
