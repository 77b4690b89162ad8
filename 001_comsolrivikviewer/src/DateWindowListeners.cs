/*
 * Drives month navigation and month, year and today selection for a DateWindow by reading and
 * changing that window's state through its static accessors. Month changes go through a
 * java.util.Calendar: the current date is loaded, shifted or rebuilt, stored with SetCurrentDate,
 * and only then is RefreshDays called, so the day grid is redrawn from the new date. The mouse
 * handlers bold a label on hover and set it back to plain on exit. On click, the month and year
 * handlers swap which components serve as selectors, and the today handler sets the selection and
 * hides the window.
 */
using System;
using System.Runtime.CompilerServices;
using com.solrivik.viewer;
using IKVM.Attributes;
using java.awt;
using java.awt.@event;
using java.util;
using javax.swing;

namespace com.solrivik.viewer
{
	/// <summary>
	/// Action listener that moves the owner's current date back one month and redraws the days.
	/// </summary>
	[SourceFile("SourceFile")]
	[Modifiers(32)]
	[InnerClass(null, (Modifiers)0)]
	[Implements(new string[] { "java.awt.event.ActionListener" })]
	internal sealed class PreviousMonthListener : Object, EventListener, ActionListener
	{
		// Window whose state this handler reads and changes; it is set once, in the constructor.
		[Modifiers(18)]
		private DateWindow owner;

		[LineNumberTable(266)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal PreviousMonthListener(DateWindow dateWindow)
		{
			owner = dateWindow;
		}

		[LineNumberTable(new byte[]
		{
			160,
			153,
			102,
			113,
			104,
			114,
			107
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void actionPerformed(ActionEvent actionevent)
		{
			Calendar instance = Calendar.getInstance();
			instance.setTime(DateWindow.GetCurrentDate(owner));
			// Field 2 is Calendar.MONTH, so this goes back one month, rolling the year when
			// needed. A day past the new month's end is clamped, so March 31 becomes February 28
			// in a non-leap year.
			instance.add(2, -1);
			DateWindow.SetCurrentDate(owner, instance.getTime());
			// Must come after SetCurrentDate, or the grid would be built from the old month.
			owner.RefreshDays();
		}
	}

	/// <summary>
	/// Same as the previous-month listener, but it moves the date forward one month.
	/// </summary>
	[SourceFile("SourceFile")]
	[InnerClass(null, (Modifiers)0)]
	[Modifiers(32)]
	[Implements(new string[] { "java.awt.event.ActionListener" })]
	internal sealed class NextMonthListener : Object, EventListener, ActionListener
	{
		[Modifiers(18)]
		private DateWindow owner;

		[LineNumberTable(276)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal NextMonthListener(DateWindow dateWindow)
		{
			owner = dateWindow;
		}

		[LineNumberTable(new byte[]
		{
			160,
			163,
			102,
			113,
			104,
			114,
			107
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void actionPerformed(ActionEvent actionevent)
		{
			Calendar instance = Calendar.getInstance();
			instance.setTime(DateWindow.GetCurrentDate(owner));
			// One month forward on Calendar.MONTH. December rolls into January of the next year,
			// and January 31 clamps to the end of February.
			instance.add(2, 1);
			DateWindow.SetCurrentDate(owner, instance.getTime());
			owner.RefreshDays();
		}
	}

	/// <summary>
	/// Mouse handler for the month label. It bolds the label on hover and opens the month combo box
	/// on click.
	/// </summary>
	[SourceFile("SourceFile")]
	[InnerClass(null, (Modifiers)0)]
	[Modifiers(32)]
	internal sealed class PopupButtonMouseHandler : MouseAdapter
	{
		[Modifiers(18)]
		private DateWindow owner;

		[LineNumberTable(305)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal PopupButtonMouseHandler(DateWindow dateWindow)
		{
			owner = dateWindow;
		}

		[LineNumberTable(new byte[]
		{
			160,
			184,
			127,
			7,
			112
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void mouseEntered(MouseEvent mouseevent)
		{
			// deriveFont with style 1 (Font.BOLD) makes a bold copy of the current font, and
			// repaint shows the change.
			DateWindow.GetMonthLabel(owner).setFont(DateWindow.GetMonthLabel(owner).getFont().deriveFont(1));
			DateWindow.GetMonthLabel(owner).repaint();
		}

		[LineNumberTable(new byte[]
		{
			160,
			188,
			127,
			2,
			113
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void mouseClicked(MouseEvent mouseevent)
		{
			// Sets the month combo box and the year label as the active selector components before
			// the popup opens.
			DateWindow.SetSelectorComponents(owner, DateWindow.GetMonthComboBox(owner), DateWindow.GetYearLabel(owner));
			DateWindow.GetMonthComboBox(owner).setPopupVisible(true);
		}

		[LineNumberTable(new byte[]
		{
			160,
			192,
			127,
			7,
			112
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void mouseExited(MouseEvent mouseevent)
		{
			// Style 0 (Font.PLAIN) undoes the bold set on mouseEntered.
			DateWindow.GetMonthLabel(owner).setFont(DateWindow.GetMonthLabel(owner).getFont().deriveFont(0));
			DateWindow.GetMonthLabel(owner).repaint();
		}
	}

	/// <summary>
	/// Mouse handler for the today label. It highlights on hover, and a click picks today's date
	/// and closes the window.
	/// </summary>
	[InnerClass(null, (Modifiers)0)]
	[Modifiers(32)]
	[SourceFile("SourceFile")]
	internal sealed class TodayMouseHandler : MouseAdapter
	{
		[Modifiers(18)]
		private DateWindow owner;

		[LineNumberTable(323)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal TodayMouseHandler(DateWindow dateWindow)
		{
			owner = dateWindow;
		}

		[LineNumberTable(new byte[]
		{
			160,
			200,
			127,
			7,
			112
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void mouseEntered(MouseEvent mouseevent)
		{
			DateWindow.GetTodayLabel(owner).setFont(DateWindow.GetTodayLabel(owner).getFont().deriveFont(1));
			DateWindow.GetTodayLabel(owner).repaint();
		}

		[LineNumberTable(new byte[]
		{
			160,
			204,
			127,
			2,
			127,
			0,
			109,
			108
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void mouseClicked(MouseEvent mouseevent)
		{
			// The value returned by SetSelectedDate is passed on as the new current date, so both
			// are taken from the present time.
			DateWindow.SetCurrentDate(owner, DateWindow.SetSelectedDate(owner, Calendar.getInstance().getTime()));
			// Replaces the day list with a single entry, today, so index 0 below points to it.
			DateWindow.SetDayDates(owner, new Date[] { Calendar.getInstance().getTime() });
			DateWindow.SetSelectedIndex(owner, 0);
			// Hides the popup once the selection is stored.
			owner.setVisible(false);
		}

		[LineNumberTable(new byte[]
		{
			160,
			210,
			127,
			7,
			112
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void mouseExited(MouseEvent mouseevent)
		{
			DateWindow.GetTodayLabel(owner).setFont(DateWindow.GetTodayLabel(owner).getFont().deriveFont(0));
			DateWindow.GetTodayLabel(owner).repaint();
		}
	}

	/// <summary>
	/// Mouse handler for the year label. It highlights on hover, and a click switches to the
	/// editable year field.
	/// </summary>
	[SourceFile("SourceFile")]
	[Modifiers(32)]
	[InnerClass(null, (Modifiers)0)]
	internal sealed class TextFieldMouseHandler : MouseAdapter
	{
		[Modifiers(18)]
		private DateWindow owner;

		[LineNumberTable(340)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal TextFieldMouseHandler(DateWindow dateWindow)
		{
			owner = dateWindow;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			160,
			216,
			127,
			7,
			112
		})]
		public override void mouseEntered(MouseEvent mouseevent)
		{
			DateWindow.GetYearLabel(owner).setFont(DateWindow.GetYearLabel(owner).getFont().deriveFont(1));
			DateWindow.GetYearLabel(owner).repaint();
		}

		[LineNumberTable(new byte[]
		{
			160,
			221,
			127,
			2,
			112,
			112
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void mouseClicked(MouseEvent mouseevent)
		{
			// Sets the month label and the year text field as the active selectors.
			DateWindow.SetSelectorComponents(owner, DateWindow.GetMonthLabel(owner), DateWindow.GetYearField(owner));
			DateWindow.GetYearField(owner).requestFocus();
			// Selects all the text in the field, so typing replaces the year instead of adding to
			// it.
			DateWindow.GetYearField(owner).selectAll();
		}

		[LineNumberTable(new byte[]
		{
			160,
			227,
			127,
			7,
			112
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void mouseExited(MouseEvent mouseevent)
		{
			DateWindow.GetYearLabel(owner).setFont(DateWindow.GetYearLabel(owner).getFont().deriveFont(0));
			DateWindow.GetYearLabel(owner).repaint();
		}
	}

	/// <summary>
	/// Listener that rebuilds the current date from the month chosen in the combo box while keeping
	/// the year and day.
	/// </summary>
	[SourceFile("SourceFile")]
	[InnerClass(null, (Modifiers)0)]
	[Modifiers(32)]
	[Implements(new string[] { "java.awt.event.ActionListener" })]
	internal sealed class YearMonthChangeListener : Object, EventListener, ActionListener
	{
		[Modifiers(18)]
		private DateWindow owner;

		[LineNumberTable(347)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal YearMonthChangeListener(DateWindow dateWindow)
		{
			owner = dateWindow;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			160,
			234,
			102,
			127,
			29,
			114,
			107
		})]
		public void actionPerformed(ActionEvent actionevent)
		{
			Calendar instance = Calendar.getInstance();
			// Date.getYear counts from 1900, hence the +1900, and getDate is the day of the month.
			// The combo index is used as the zero-based month. The calendar is lenient by default,
			// so a day past the month's end rolls forward: day 31 with index 1 in a non-leap year
			// gives March 3.
			instance.set(DateWindow.GetCurrentDate(owner).getYear() + 1900, DateWindow.GetMonthComboBox(owner).getSelectedIndex(), DateWindow.GetCurrentDate(owner).getDate());
			DateWindow.SetCurrentDate(owner, instance.getTime());
			// Redraws the days for the rebuilt date.
			owner.RefreshDays();
		}
	}
}
