/*
 * Handles the calendar button of a DateControl. It reads the prompt's current value and turns it
 * into a Calendar starting point. It then opens a DateWindow just below the button, and if a date
 * comes back it writes a new typed value into the control's editor. Prompt type 10 stores a plain
 * Date and passes false as the window's first flag; type 9 passes false as the second flag. All
 * other types store a Calendar with both flags true.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using com.solrivik.viewer;
using ikvm.runtime;
using IKVM.Attributes;
using IKVM.Runtime;
using java.awt.@event;
using java.lang;
using java.text;
using java.util;
using javax.swing;

namespace com.solrivik.viewer
{
	[Serializable]
	[SourceFile("SourceFile")]
	[InnerClass(null, default(Modifiers))]
	[Modifiers(Modifiers.Synchronized)]
	internal sealed class DateSelectAction : ViewerAction
	{
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private int promptType;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private JDialog dialog;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private DateControl control;

		[LineNumberTable(37)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal DateSelectAction(DateControl dateControl, string name, string command, int type, JDialog owner)
			: base(name, command)
		{
			control = dateControl;
			promptType = type;
			dialog = owner;
		}

		[LineNumberTable(new byte[]
		{
			159, 180, 102, 183, 108, 104, 137, 221, 2, 161, 
			104, 106, 137, 172, 109, 120, 109, 209, 102, 99, 
			166, 191, 88, 99, 134, 114, 135, 106, 104, 120, 
			138, 153, 114, 140
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void actionPerformed(ActionEvent actionEvent)
		{
			// Current moment, used as the fallback value and as the working calendar handed to the
			// window.
			Calendar calendar = Calendar.getInstance();
			TypedPromptValue.EnsureValueTypeLoaded();
			TypedPromptValue value = new TypedPromptValue(calendar, "", promptType);
			PromptValue promptValue;
			try
			{
				// A value that is not a TypedPromptValue is replaced by new TypedPromptValue(15)
				// instead of being used.
				promptValue = control.GetPromptValue();
				if (promptValue is TypedPromptValue)
				{
					value = (TypedPromptValue)promptValue;
				}
				else
				{
					value = new TypedPromptValue(15);
				}
			}
			catch (System.Exception ex)
			{
				// A Java exception from GetPromptValue is swallowed and the default built above is
				// kept; any other exception is rethrown.
				if (ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.Unused) == null)
				{
					throw;
				}
			}
			// An empty value is filled with the current time: as the Calendar itself for most
			// types, as a Date for type 10.
			if (value.GetValue() == null)
			{
				if (promptType != 10)
				{
					value.SetValue(calendar);
				}
				else
				{
					value.SetValue(calendar.getTime());
				}
			}
			// Either stored form ends up as the calendar's time, which becomes the window's
			// starting date.
			if (value.GetValue() is Calendar)
			{
				calendar.setTime(((Calendar)value.GetValue()).getTime());
			}
			else if (value.GetValue() is Date)
			{
				calendar.setTime((Date)value.GetValue());
			}
			// Decoration is switched off while the window is built and switched back on
			// afterwards, so the global default for other dialogs is left as it was.
			bool flag = JDialog.isDefaultLookAndFeelDecorated();
			if (flag)
			{
				JDialog.setDefaultLookAndFeelDecorated(false);
			}
			DateControl owner = control;
			DateWindow.InitializeStatics();
			// Example: a button at screen (300, 120) that is 24 pixels high puts the window at
			// (300, 144), just under the button.
			DateControl.SetDateWindow(owner, new DateWindow(
				dialog, 
				DateControl.GetSelectButton(control).getLocationOnScreen().x, 
				DateControl.GetSelectButton(control).getLocationOnScreen().y + DateControl.GetSelectButton(control).getHeight(), 
				calendar.getTime(), 
				promptType != 10, 
				promptType != 9));
			if (flag)
			{
				JDialog.setDefaultLookAndFeelDecorated(true);
			}
			// The selection is read right after the window is constructed; a null result leaves
			// the editor unchanged.
			java.util.Date date = DateControl.GetDateWindow(control).GetSelected();
			if (date != null)
			{
				TypedPromptValue selectedValue;
				// For most types the chosen Date is folded into the calendar and stored as a
				// Calendar; type 10 stores the Date object itself.
				if (promptType != 10)
				{
					calendar.setTime(date);
					TypedPromptValue.EnsureValueTypeLoaded();
					selectedValue = new TypedPromptValue(calendar, "", promptType);
					selectedValue.SetValue(calendar);
				}
				else
				{
					TypedPromptValue.EnsureValueTypeLoaded();
					selectedValue = new TypedPromptValue(date, "", promptType);
				}
				control.GetEditor().SetValue(selectedValue);
				control.GetTitle();
			}
		}

		[HideFromJava]
		protected DateSelectAction(SerializationInfo serializationInfo, StreamingContext streamingContext)
			: base(serializationInfo, streamingContext)
		{
		}
	}
}
