/*
 * Event handlers for a DateWindow, each keeping a final reference to it and working through
 * DateWindow's static accessors. They share the window's selected index: the clear handlers set
 * -1, the dismiss action turns -1 into 0 before closing, and the now-label click selects index 0.
 * DismissAction and ClearDateAction dispose the window, while ClearOnClickHandler and the
 * now-label click only hide it.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using javax.swing;

namespace com.solrivik.viewer
{
	[Serializable]
	[Modifiers(Modifiers.Super)]
	[SourceFile("SourceFile")]
	[InnerClass(null, default(Modifiers))]
	internal sealed class DismissAction : AbstractAction
	{
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private DateWindow window;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(115)]
		internal DismissAction(DateWindow dateWindow)
		{
			window = dateWindow;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 66, 142, 141, 108, 107 })]
		public override void actionPerformed(java.awt.@event.ActionEvent e)
		{
			// Closing without a choice falls back to the first entry instead of leaving nothing
			// selected.
			if (DateWindow.GetSelectedIndex(window) == -1)
			{
				DateWindow.SetSelectedIndex(window, 0);
			}
			window.setVisible(false);
			window.dispose();
		}

		[HideFromJava]
		protected DismissAction(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}

	[InnerClass(null, default(Modifiers))]
	[SourceFile("SourceFile")]
	[Modifiers(Modifiers.Super)]
	internal sealed class EnterKeyHandler : java.awt.@event.KeyAdapter
	{
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private DateWindow window;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(356)]
		internal EnterKeyHandler(DateWindow dateWindow)
		{
			window = dateWindow;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			160, 244, 109, 134, 127, 38, 189, 2, 161, 139
		})]
		public override void keyPressed(java.awt.@event.KeyEvent keyEvent)
		{
			// Key code 10 is VK_ENTER. The typed year replaces the current date's year, while its
			// month and day of month are kept and the time of day comes from the fresh Calendar.
			if (keyEvent.getKeyCode() == 10)
			{
				java.util.Calendar instance = java.util.Calendar.getInstance();
				try
				{
					// A day missing from the new year's month, such as the leap day, rolls into
					// the next month under the default lenient Calendar.
					instance.set(java.lang.Integer.parseInt(((javax.swing.text.JTextComponent)DateWindow.GetYearField(window)).getText()), DateWindow.GetCurrentDate(window).getMonth(), DateWindow.GetCurrentDate(window).getDate());
					DateWindow.SetCurrentDate(window, instance.getTime());
				}
				catch (java.lang.NumberFormatException)
				{
				}
				// A non-numeric year leaves the current date unchanged, but the day grid is still
				// refreshed.
				window.RefreshDays();
			}
		}
	}

	[SourceFile("SourceFile")]
	[InnerClass(null, default(Modifiers))]
	[Modifiers(Modifiers.Super)]
	internal sealed class DayMouseHandler : java.awt.@event.MouseAdapter
	{
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private DateWindow window;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(472)]
		internal DayMouseHandler(DateWindow dateWindow)
		{
			window = dateWindow;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 161, 92, 127, 7, 112 })]
		public override void mouseEntered(java.awt.@event.MouseEvent e)
		{
			// deriveFont(1) is Font.BOLD, so hovering bolds the now label; mouseExited restores
			// the plain style with 0.
			DateWindow.GetNowLabel(window).setFont(DateWindow.GetNowLabel(window).getFont().deriveFont(1));
			DateWindow.GetNowLabel(window).repaint();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 161, 96, 127, 2, 127, 0, 109, 123, 108 })]
		public override void mouseClicked(java.awt.@event.MouseEvent e)
		{
			// Sets both the selected and current date to the present moment, and replaces the day
			// list with that single date at index 0. It then syncs the time spinner and hides the
			// window.
			DateWindow.SetCurrentDate(window, DateWindow.SetSelectedDate(window, java.util.Calendar.getInstance().getTime()));
			DateWindow.SetDayDates(window, new java.util.Date[]
			{
				java.util.Calendar.getInstance().getTime()
			});
			DateWindow.SetSelectedIndex(window, 0);
			DateWindow.GetTimeSpinner(window).setValue(DateWindow.GetCurrentDate(window));
			((java.awt.Component)window).setVisible(false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 161, 103, 127, 7, 112 })]
		public override void mouseExited(java.awt.@event.MouseEvent e)
		{
			DateWindow.GetNowLabel(window).setFont(DateWindow.GetNowLabel(window).getFont().deriveFont(0));
			DateWindow.GetNowLabel(window).repaint();
		}
	}

	[Serializable]
	[InnerClass(null, default(Modifiers))]
	[SourceFile("SourceFile")]
	[Modifiers(Modifiers.Super)]
	internal sealed class ClearDateAction : AbstractAction
	{
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private DateWindow window;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(527)]
		internal ClearDateAction(DateWindow dateWindow)
		{
			window = dateWindow;
		}

		[LineNumberTable(new byte[] { 161, 158, 109, 108, 107 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void actionPerformed(java.awt.@event.ActionEvent e)
		{
			// Index -1 records a cleared date; unlike DismissAction, it is not turned back into 0.
			DateWindow.SetSelectedIndex(window, -1);
			((java.awt.Component)window).setVisible(false);
			((java.awt.Window)(object)window).dispose();
		}

		[HideFromJava]
		protected ClearDateAction(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}

	[InnerClass(null, default(Modifiers))]
	[SourceFile("SourceFile")]
	[Modifiers(Modifiers.Super)]
	internal sealed class ClearOnClickHandler : java.awt.@event.MouseAdapter
	{
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private DateWindow window;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(240)]
		internal ClearOnClickHandler(DateWindow dateWindow)
		{
			window = dateWindow;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 160, 127, 109, 108 })]
		public override void mouseClicked(java.awt.@event.MouseEvent e)
		{
			// Leaves the same cleared state as ClearDateAction, but only hides the window without
			// disposing it.
			DateWindow.SetSelectedIndex(window, -1);
			((java.awt.Component)window).setVisible(false);
		}
	}
}
