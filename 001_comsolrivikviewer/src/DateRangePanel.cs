/*
 * Lets a user pick a date or date-time range by quarter, month, calendar week, a predefined or
 * custom preset, or free from/to fields, and turns the choice into a RangePromptValue for a
 * PromptData. The constructor builds the controls, maps an incoming range back onto the matching
 * mode and selection, then derives rangeStart and rangeEnd from the controls. ControlSyncListener
 * receives the controls' events, selects the mode a control belongs to and calls UpdateRange and
 * UpdateTexts; its updating flag keeps the panel's own programmatic control changes from feeding
 * back into it. A transparent glass pane forwards clicks on a row's empty space to that row's
 * radio button. GetTitle recomputes, validates and writes the result back to the PromptData.
 */
using System;
using System.Runtime.Serialization;
using com.solrivik.viewer;
using com.solrivik.viewer.i18n;
using com.solrivik.viewer.widgets;
using IKVM.Runtime;
using java.awt;
using java.awt.@event;
using java.lang;
using java.text;
using java.util;
using javax.swing;
using javax.swing.@event;
namespace com.solrivik.viewer
{
	/// <summary>
	/// GetPanel returns the panel itself and GetContent the current bounds. For promptType 9,
	/// rangeEnd is kept one day after the last chosen day: UpdateTexts takes that day off for
	/// display and GetTitle takes it off before storing.
	/// </summary>
	[Serializable]
	public class DateRangePanel : JPanel, IPanelProvider, IContentProvider
	{
		/// <summary>
		/// Static accessors like this one give the nested listener and glass pane classes access to
		/// the panel's private fields.
		/// </summary>
		internal static DateRangePanel.ControlSyncListener GetListener(DateRangePanel panel)
		{
			return panel.listener;
		}

		internal static JComboBox GetWeekCombo(DateRangePanel panel)
		{
			return panel.weekCombo;
		}

		/// <summary>
		/// The calendarFactory supplies every fresh Calendar used for comparisons with the current
		/// time and for validation; the public constructor passes a default one. Order matters:
		/// BuildLayout must create and fill the combos and fields before ApplyRange selects entries
		/// in them, and InitCalendar then recomputes the range from the mode left selected.
		/// </summary>
		internal DateRangePanel(JDialog dialog, PromptData promptData, DateRangePanel.CalendarFactory calendarFactory)
		{
			// Stays 0 until BuildLayout counts the custom ranges; the Predefined index constants
			// are offset by it.
			this.customRangeCount = 0;
			this.buttonMap = new HashMap();
			this.quarterCombo = new JComboBox();
			this.monthCombo = new JComboBox();
			this.weekCombo = new JComboBox();
			this.yearCombo = new JComboBox();
			this.predefinedCombo = new JComboBox();
			this.quarterRadio = new JRadioButton();
			this.monthRadio = new JRadioButton();
			this.weekRadio = new JRadioButton();
			this.predefinedRadio = new JRadioButton();
			this.fromToRadio = new JRadioButton();
			this.fromLabel = new JLabel();
			this.toLabel = new JLabel();
			this.dashLabel = new JLabel();
			this.yearLabel = new JLabel();
			this.summaryLabel = new JLabel();
			this.yearPanel = new JPanel();
			this.fromToPanel = new JPanel();
			this.calendar = Calendar.getInstance();
			this.listener = new DateRangePanel.ControlSyncListener(this);
			this.dialog = dialog;
			this.calendarFactory = calendarFactory;
			// The glass pane is installed at once, and the dialog's own pane is kept so
			// removeNotify can put it back.
			this.glassPane = new DateRangePanel.GlassPaneMouseForwarder(this);
			this.originalGlassPane = dialog.getGlassPane();
			dialog.setGlassPane(this.glassPane);
			this.promptData = promptData;
			// Only the remainder modulo 128 of the prompt type is kept; the values 9 and 15 select
			// different handling throughout the class.
			this.promptType = promptData.GetType() % 128;
			// promptType 9 uses long-style date-only formats; every other type shows a long date
			// with a short time, and keeps a variant with a medium time, which shows seconds, for
			// CheckSeconds.
			if (this.promptType == 9)
			{
				this.displayFormat = DateFormat.getDateInstance(1);
				this.secondsDisplayFormat = DateFormat.getDateInstance(1);
				this.editFormat = PromptValue.DATEFORMAT;
			}
			else
			{
				this.displayFormat = DateFormat.getDateTimeInstance(1, 3);
				this.secondsDisplayFormat = DateFormat.getDateTimeInstance(1, 2);
				this.editFormat = PromptValue.DATETIMEFORMAT;
				// This changes the shared PromptValue.DATETIMEFORMAT object, so its output drops
				// seconds until CheckSeconds switches it back to the format with seconds.
				PromptValue.DATETIMEFORMAT.SetOutputFormat(PromptValue.DATETIME_FOUR_DIGIT_YEAR_NO_SECONDS);
			}
			this.BuildLayout();
			// When GetSetValues yields null, ApplyRange returns at once and the controls keep the
			// defaults set up by BuildLayout.
			this.ApplyRange((RangePromptValue)(object)promptData.GetSetValues());
			this.InitCalendar();
			this.SyncControls();
			// When the incoming range did not select week mode, the week combo is preset to the
			// week before the current one, with the listener muted so nothing is recomputed.
			if (this.GetMode() != ModeWeek)
			{
				this.SelectPreviousWeek();
			}
		}

		/// <summary>
		/// Copies the bounds into rangeStart and rangeEnd, then tests the range, in this order, as
		/// a whole month, a quarter, a calendar week, a whole year or year-to-date, clicking the
		/// matching radio and selecting the combo entries. Each radio doClick runs the listener's
		/// actionPerformed, which recomputes the range from the controls; the later combo
		/// selections fire itemStateChanged when they change the selection. A range that matches
		/// none of the tests leaves the mode selection as it was.
		/// </summary>
		internal virtual void ApplyRange(RangePromptValue range)
		{
			if (range == null)
			{
				return;
			}
			// Fresh calendars from the factory let this method move end back and forth without
			// touching the shared calendar; now supplies the current month, week and year for the
			// this/last preset tests.
			Calendar start = this.calendarFactory.CreateCalendar();
			Calendar end = this.calendarFactory.CreateCalendar();
			Calendar now = this.calendarFactory.CreateCalendar();
			start.setTime(((Calendar)range.GetStart().GetValue()).getTime());
			end.setTime(((Calendar)range.GetEnd().GetValue()).getTime());
			this.rangeStart = start.getTime();
			this.rangeEnd = end.getTime();
			// For promptType 15 the end is moved back 1 ms so that its calendar fields name the
			// last included instant: an end of 1 April 00:00:00.000 reads as 31 March
			// 23:59:59.999. rangeEnd was stored above, so it keeps the unshifted value.
			if (this.promptType == 15)
			{
				end.add(14, -1);
			}
			// Calendar field constants: 5 is day of month, 7 day of week, 3 week of year, 2
			// zero-based month and 1 year; all are read before end is shifted below.
			int startDay = start.get(5);
			int startDayOfWeek = start.get(7);
			int startWeek = start.get(3);
			int startMonth = start.get(2);
			int startYear = start.get(1);
			int endWeek = end.get(3);
			int endMonth = end.get(2);
			int endYear = end.get(1);
			int endDay = end.get(5);
			// The week list is rebuilt for the end year so that a week index chosen below exists
			// in it.
			this.weekCombo.setModel(new DefaultComboBoxModel(DateRanges.GetWeekNumbers(endYear)));
			// Whole-month test: the range starts on day 1, and its end, pushed one day on, lands
			// on day 1 while the end was in the start's month and year. Example: 1 March to 31
			// March passes, since 31 March plus one day is 1 April; 1 March to 30 March fails and
			// the trial day is taken off again.
			if (startDay == 1)
			{
				end.add(5, 1);
				if (end.get(5) == 1 && startMonth == endMonth && startYear == endYear)
				{
					if (endMonth == now.get(2) && endYear == now.get(1))
					{
						this.predefinedRadio.doClick();
						// Preset entries sit after the customRangeCount custom ranges in
						// predefinedCombo, so every preset index is offset by that count.
						this.predefinedCombo.setSelectedIndex(PredefinedThisMonth + this.customRangeCount);
					}
					else
					{
						// Zero-based previous month with wrap-around: with now in January (0), (0
						// + 11) % 12 = 11, December, and the year test then also accepts the year
						// before.
						int previousMonth = (now.get(2) + 11) % 12;
						if (endMonth == previousMonth && (endYear == now.get(1) || (now.get(2) == 0 && endYear == now.get(1) - 1)))
						{
							this.predefinedRadio.doClick();
							this.predefinedCombo.setSelectedIndex(PredefinedLastMonth + this.customRangeCount);
						}
						else
						{
							this.monthRadio.doClick();
							this.monthCombo.setSelectedIndex(startMonth);
							// The year combo holds Integer items, so the year is boxed to match an
							// entry.
							this.yearCombo.setSelectedItem(new Integer(startYear));
						}
					}
					// This branch recomputes the range and the texts itself before returning, so
					// bounds and summary follow the new selection at once.
					this.UpdateRange();
					this.UpdateTexts();
					return;
				}
				// Take the trial day off so the following tests see the original end.
				end.add(5, -1);
			}
			// Quarter test: the range starts on day 1 of January, April, July or October and ends
			// on the last day of the month two later. Example: 1 April (month 3) to 30 June (month
			// 5) gives quarter index 3 / 3 = 1, the second entry.
			if (startDay == 1 && startMonth % 3 == 0)
			{
				end.add(5, 1);
				if (end.get(5) == 1 && startMonth + 2 == endMonth && startYear == endYear)
				{
					int quarter = startMonth / 3;
					this.quarterRadio.doClick();
					this.quarterCombo.setSelectedIndex(quarter);
					this.yearCombo.setSelectedItem(new Integer(startYear));
					return;
				}
				end.add(5, -1);
			}
			// Week test: the start falls on the calendar's first day of week, and the end, pushed
			// one day on, lands on that weekday again while both were in the same week of year, so
			// the range is exactly one week.
			if (startDayOfWeek == start.getFirstDayOfWeek())
			{
				end.add(5, 1);
				if (end.get(7) == start.getFirstDayOfWeek() && startWeek == endWeek)
				{
					end.add(5, -7);
					// Week 1 can begin in the previous December, so for week 1 the end's year
					// names the week's year; for any other week the start's year does.
					int weekYear = (startWeek != 1) ? startYear : endYear;
					if (weekYear == now.get(1))
					{
						if (startWeek == now.get(3))
						{
							this.predefinedRadio.doClick();
							this.predefinedCombo.setSelectedIndex(PredefinedThisWeek + this.customRangeCount);
						}
						else
						{
							// Previous week number with wrap-around: current week 10 in a year of
							// 52 weeks gives (10 + 52 - 1) % 52 = 9.
							int previousWeek = (now.get(3) + now.getActualMaximum(3) - 1) % now.getActualMaximum(3);
							if (startWeek == previousWeek)
							{
								this.predefinedRadio.doClick();
								this.predefinedCombo.setSelectedIndex(PredefinedLastWeek + this.customRangeCount);
							}
							else
							{
								this.weekRadio.doClick();
								// The week combo is zero-based: week n sits at index n - 1.
								this.weekCombo.setSelectedIndex(startWeek - 1);
								this.yearCombo.setSelectedItem(new Integer(weekYear));
								return;
							}
						}
					}
					else if (end.get(1) == startYear)
					{
						this.weekRadio.doClick();
						this.weekCombo.setSelectedIndex(startWeek - 1);
						this.yearCombo.setSelectedItem(new Integer(weekYear));
						return;
					}
				}
				end.add(5, -1);
			}
			// Whole calendar year, 1 January to 31 December; only the current year or the year
			// before maps to a preset, and this branch does not return.
			if (startDay == 1 && startMonth == 0 && endDay == 31 && endMonth == 11)
			{
				if (startYear == endYear && startYear == now.get(1))
				{
					this.predefinedRadio.doClick();
					this.predefinedCombo.setSelectedIndex(PredefinedThisYear + this.customRangeCount);
				}
				else if (startYear == endYear && startYear == now.get(1) - 1)
				{
					this.predefinedRadio.doClick();
					this.predefinedCombo.setSelectedIndex(PredefinedLastYear + this.customRangeCount);
				}
			}
			// Year to date: 1 January of the current year through today. Being tested last, its
			// selection is the one left in place when a range also passes the whole-year test.
			if (startDay == 1 && startMonth == 0 && endDay == now.get(5) && endMonth == now.get(2) && startYear == endYear && startYear == now.get(1))
			{
				this.predefinedRadio.doClick();
				this.predefinedCombo.setSelectedIndex(PredefinedYearToDate + this.customRangeCount);
			}
		}

		/// <summary>
		/// Builds a range with an empty name from the current bounds; either bound may be null
		/// after a failed parse, and GetTitle calls Validate before this.
		/// </summary>
		public virtual RangePromptValue GetContent()
		{
			return DateRanges.CreateRange("", this.rangeStart, this.rangeEnd, this.promptType);
		}

		/// <summary>
		/// Week of year minus 1 is the current week's zero-based index, so minus 2 is the previous
		/// week: in week 10 this selects index 8, week 9. The updating flag mutes the item event,
		/// and the finally block clears it even if the selection throws.
		/// </summary>
		private void SelectPreviousWeek()
		{
			int weekIndex = this.calendarFactory.CreateCalendar().get(3) - 2;
			DateRangePanel.ControlSyncListener.SetUpdating(this.listener, true);
			try
			{
				this.weekCombo.setSelectedIndex(weekIndex);
			}
			finally
			{
				DateRangePanel.ControlSyncListener.SetUpdating(this.listener, false);
			}
		}

		/// <summary>
		/// Shows the panel's glass pane in place of the dialog's, then records which radio owns
		/// each control, so using a combo or typing in a date field selects that control's mode. It
		/// reads fromField and toField, so it must run after BuildLayout creates them. The year
		/// combo starts out owned by the month radio, matching the year panel's first row;
		/// RelayoutYearPanel remaps it. Both field documents also report edits to the listener.
		/// </summary>
		private void RegisterButtonMap()
		{
			this.originalGlassPane.setVisible(false);
			this.glassPane.setVisible(true);
			this.glassPane.repaint();
			this.buttonMap.put(this.weekCombo, this.weekRadio);
			this.buttonMap.put(this.monthCombo, this.monthRadio);
			this.buttonMap.put(this.quarterCombo, this.quarterRadio);
			this.buttonMap.put(this.predefinedCombo, this.predefinedRadio);
			this.buttonMap.put(this.yearCombo, this.monthRadio);
			this.buttonMap.put(this.fromField.getDocument(), this.fromToRadio);
			this.buttonMap.put(this.toField.getDocument(), this.fromToRadio);
			this.fromField.getDocument().addDocumentListener(this.listener);
			this.toField.getDocument().addDocumentListener(this.listener);
		}

		/// <summary>
		/// Clears the time of day on the shared calendar, then derives rangeStart and rangeEnd from
		/// the selected mode.
		/// </summary>
		private void InitCalendar()
		{
			DateRanges.ClearTimeOfDay(this.calendar);
			this.UpdateRange();
		}

		/// <summary>
		/// Moves every mode's combos to agree with rangeStart, with the listener muted so these
		/// selections do not recompute the range. The year comes from the start, except for a start
		/// in week 1, where the end's year is used as in ApplyRange; the week list is then rebuilt
		/// for that year.
		/// </summary>
		private void SyncControls()
		{
			DateRangePanel.ControlSyncListener.SetUpdating(this.listener, true);
			try
			{
				this.calendar.setTime(this.rangeStart);
				int startYear = this.calendar.get(Calendar.YEAR);
				int month = this.calendar.get(Calendar.MONTH);
				int quarter = month / 3;
				int weekIndex = this.calendar.get(Calendar.WEEK_OF_YEAR) - 1;
				this.calendar.setTime(this.rangeEnd);
				int year = (weekIndex != 0) ? startYear : this.calendar.get(Calendar.YEAR);
				this.yearCombo.setSelectedItem(new Integer(year));
				this.quarterCombo.setSelectedIndex(quarter);
				this.monthCombo.setSelectedIndex(month);
				this.weekCombo.setModel(new DefaultComboBoxModel(DateRanges.GetWeekNumbers(year)));
				// A week index past the rebuilt list, such as week 53 in a year of 52 weeks, falls
				// back to the first week.
				if (weekIndex >= this.weekCombo.getModel().getSize())
				{
					weekIndex = 0;
				}
				this.weekCombo.setSelectedIndex(weekIndex);
				this.UpdateTexts();
			}
			finally
			{
				DateRangePanel.ControlSyncListener.SetUpdating(this.listener, false);
			}
		}

		/// <summary>
		/// Writes the bounds into the from and to fields in the edit format, and into the summary
		/// label in the display format, muted so the document events do not switch the panel to
		/// from-to mode. For promptType 9 the shown end is one day before rangeEnd: an end of 1
		/// April appears as 31 March. The summary stays a single space unless both bounds exist.
		/// </summary>
		private void UpdateTexts()
		{
			DateRangePanel.ControlSyncListener.SetUpdating(this.listener, true);
			try
			{
				// The shared calendar's time is saved here and restored at the end, so a caller
				// that set it keeps that time.
				long savedTime = this.calendar.getTimeInMillis();
				string startText = null;
				string endText = null;
				if (this.rangeStart != null)
				{
					string editText = this.editFormat.format(this.rangeStart);
					startText = this.displayFormat.format(this.rangeStart);
					this.fromField.setText(editText);
				}
				if (this.rangeEnd != null)
				{
					Date shownEnd = this.rangeEnd;
					this.calendar.setTime(this.rangeEnd);
					if (this.promptType == 9)
					{
						this.calendar.add(Calendar.DAY_OF_YEAR, -1);
						shownEnd = this.calendar.getTime();
					}
					string editText2 = this.editFormat.format(shownEnd);
					endText = this.displayFormat.format(shownEnd);
					this.toField.setText(editText2);
				}
				if (startText == null || endText == null)
				{
					this.summaryLabel.setText(" ");
				}
				else
				{
					this.summaryLabel.setText(new StringBuffer().append(startText).append(" - ").append(endText).toString());
				}
				this.calendar.setTimeInMillis(savedTime);
			}
			finally
			{
				DateRangePanel.ControlSyncListener.SetUpdating(this.listener, false);
			}
		}

		/// <summary>
		/// Maps the selected radio to a mode constant; ModeNone comes back only when no radio in
		/// the group is selected.
		/// </summary>
		private int GetMode()
		{
			if (this.weekRadio.isSelected())
			{
				return ModeWeek;
			}
			if (this.fromToRadio.isSelected())
			{
				return ModeFromTo;
			}
			if (this.monthRadio.isSelected())
			{
				return ModeMonth;
			}
			if (this.predefinedRadio.isSelected())
			{
				return ModePredefined;
			}
			if (this.quarterRadio.isSelected())
			{
				return ModeQuarter;
			}
			return ModeNone;
		}

		/// <summary>
		/// Re-adds the year panel in column 4 on the row of the active mode, quarter row 0, month
		/// row 1, week row 2, and makes that mode's radio the year combo's owner. In predefined and
		/// from-to modes the panel goes to row 0 and the year combo has no owning radio, so
		/// changing it switches no mode.
		/// </summary>
		private void RelayoutYearPanel()
		{
			int mode = this.GetMode();
			this.remove(this.yearPanel);
			this.buttonMap.remove(this.yearCombo);
			GridBagConstraints gridBagConstraints = new GridBagConstraints(4, 0, 1, 1, 1.0, 1.0, 17, 1, new Insets(5, 5, 5, 5), 0, 0);
			if (mode == ModeQuarter)
			{
				gridBagConstraints.gridy = 0;
				this.buttonMap.put(this.yearCombo, this.quarterRadio);
			}
			else if (mode == ModeMonth)
			{
				gridBagConstraints.gridy = 1;
				this.buttonMap.put(this.yearCombo, this.monthRadio);
			}
			else if (mode == ModeWeek)
			{
				gridBagConstraints.gridy = 2;
				this.buttonMap.put(this.yearCombo, this.weekRadio);
			}
			this.add(this.yearPanel, gridBagConstraints);
			this.revalidate();
		}

		/// <summary>
		/// Derives rangeStart and rangeEnd from the active mode's controls using the shared
		/// calendar, whose time is restored afterwards. Quarter, month and week modes clear the
		/// time of day first and end at the start of the next period, so their end is exclusive:
		/// March 2024 in month mode gives 1 March 00:00 to 1 April 00:00. Each non-null bound then
		/// goes through CheckSeconds.
		/// </summary>
		private void UpdateRange()
		{
			int mode = this.GetMode();
			long savedTime = this.calendar.getTimeInMillis();
			if (mode != ModeFromTo)
			{
				DateRanges.ClearTimeOfDay(this.calendar);
			}
			int year;
			switch (mode)
			{
			case ModeQuarter:
			{
				// ScheduleWeekRefresh only queues work for the selected year; it runs after this
				// event is done.
				year = this.GetSelectedYear();
				this.calendar.set(Calendar.YEAR, year);
				this.ScheduleWeekRefresh(year);
				int quarter = this.quarterCombo.getSelectedIndex();
				this.calendar.set(Calendar.DATE, 1);
				this.calendar.set(Calendar.MONTH, quarter * 3);
				this.rangeStart = this.calendar.getTime();
				// Example: quarter index 2 sets month 6, July, and three months on gives 1 October
				// as the end.
				this.calendar.add(Calendar.MONTH, 3);
				this.calendar.set(Calendar.DATE, 1);
				this.rangeEnd = this.calendar.getTime();
				break;
			}
			case ModeMonth:
			{
				year = this.GetSelectedYear();
				this.calendar.set(Calendar.YEAR, year);
				this.ScheduleWeekRefresh(year);
				int month = this.monthCombo.getSelectedIndex();
				this.calendar.set(Calendar.DATE, 1);
				this.calendar.set(Calendar.MONTH, month);
				this.rangeStart = this.calendar.getTime();
				this.calendar.add(Calendar.MONTH, 1);
				this.rangeEnd = this.calendar.getTime();
				break;
			}
			case ModeWeek:
			{
				year = this.GetSelectedYear();
				this.calendar.set(Calendar.YEAR, year);
				this.ScheduleWeekRefresh(year);
				// Combo index 9 means week 10; the date is moved to the first day of week, then
				// into that week, and the day seven days later becomes the end.
				int week = this.weekCombo.getSelectedIndex() + 1;
				this.calendar.set(Calendar.DAY_OF_WEEK, this.calendar.getFirstDayOfWeek());
				this.calendar.set(Calendar.WEEK_OF_YEAR, week);
				this.rangeStart = this.calendar.getTime();
				this.calendar.add(Calendar.DAY_OF_YEAR, 7);
				this.rangeEnd = this.calendar.getTime();
				break;
			}
			case ModePredefined:
			{
				// Preset entries carry their own calendars. For promptType 9 one day is added to
				// the end so it follows the one-day-past rule that UpdateTexts and GetTitle undo.
				RangePromptValue preset = (RangePromptValue)this.predefinedCombo.getSelectedItem();
				Calendar bound = (Calendar)preset.GetStart().GetValue();
				this.rangeStart = bound.getTime();
				bound = (Calendar)preset.GetEnd().GetValue();
				this.rangeEnd = bound.getTime();
				if (this.promptType == 9)
				{
					this.calendar.setTime(this.rangeEnd);
					this.calendar.add(Calendar.DAY_OF_YEAR, 1);
					this.rangeEnd = this.calendar.getTime();
				}
				break;
			}
			case ModeFromTo:
			{
				// Text that does not parse gives a null bound, which Validate reports as an
				// invalid value; for promptType 9 the typed end date counts as included and gets
				// one day added.
				string fromText = this.fromField.getText();
				Date date = this.ParseDate(fromText);
				this.rangeStart = date;
				string toText = this.toField.getText();
				date = this.ParseDate(toText);
				if (date != null)
				{
					this.calendar.setTime(date);
					if (this.promptType == 9)
					{
						this.calendar.add(Calendar.DAY_OF_YEAR, 1);
					}
					this.rangeEnd = this.calendar.getTime();
				}
				else
				{
					this.rangeEnd = null;
				}
				break;
			}
			}
			this.calendar.setTimeInMillis(savedTime);
			if (this.rangeStart != null)
			{
				this.CheckSeconds(this.rangeStart);
			}
			if (this.rangeEnd != null)
			{
				this.CheckSeconds(this.rangeEnd);
			}
		}

		/// <summary>
		/// The year combo is editable, so its editor item may be an Integer from the list or a
		/// typed string. A year below 1, or text that is not a number, falls back to the year of
		/// rangeStart, which is also written back into the combo: typing "abc" while the range
		/// starts in 2023 selects 2023.
		/// </summary>
		private int GetSelectedYear()
		{
			object item = this.yearCombo.getEditor().getItem();
			if (item is Integer)
			{
				int year = ((Integer)item).intValue();
				if (year >= 1)
				{
					return year;
				}
			}
			else if (item is string)
			{
				try
				{
					int parsedYear = Integer.valueOf((string)item).intValue();
					if (parsedYear >= 1)
					{
						return parsedYear;
					}
				}
				catch (NumberFormatException)
				{
				}
			}
			long savedTime = this.calendar.getTimeInMillis();
			this.calendar.setTime(this.rangeStart);
			int fallbackYear = this.calendar.get(Calendar.YEAR);
			this.yearCombo.setSelectedItem(new Integer(fallbackYear));
			this.calendar.setTimeInMillis(savedTime);
			return fallbackYear;
		}

		/// <summary>
		/// Returns null when the range is usable, otherwise a localized message. Both bounds must
		/// exist; the start must be strictly before the end, so equal bounds are rejected; and each
		/// bound, wrapped with an empty name and the prompt type, must pass the PromptData's limit
		/// check, whose min/max text is appended to the message.
		/// </summary>
		public virtual string Validate()
		{
			if (this.rangeStart == null || this.rangeEnd == null)
			{
				string text = "prompt.invalid_value";
				return Localizer.GetString(text);
			}
			if (this.rangeStart.before(this.rangeEnd))
			{
				Calendar startCalendar = this.calendarFactory.CreateCalendar();
				startCalendar.setTime(this.rangeStart);
				if (!this.promptData.IsValueValid(new TypedPromptValue(startCalendar, "", this.promptType)))
				{
					return new StringBuffer().append(Localizer.GetString("prompt.isnt_within_limits")).append(this.promptData.GetMinMaxText()).toString();
				}
				Calendar endCalendar = this.calendarFactory.CreateCalendar();
				endCalendar.setTime(this.rangeEnd);
				if (!this.promptData.IsValueValid(new TypedPromptValue(endCalendar, "", this.promptType)))
				{
					return new StringBuffer().append(Localizer.GetString("prompt.isnt_within_limits")).append(this.promptData.GetMinMaxText()).toString();
				}
				return null;
			}
			else
			{
				string text2 = "prompt.upperMustBeHigher";
				return Localizer.GetString(text2);
			}
		}

		/// <summary>
		/// A non-zero seconds field switches the display format to the one with seconds and sets
		/// the shared PromptValue.DATETIMEFORMAT output to include seconds. The switch is one-way
		/// here: only the constructor sets the output back to no seconds, and only for types other
		/// than 9.
		/// </summary>
		private void CheckSeconds(Date date)
		{
			Calendar check = this.calendarFactory.CreateCalendar();
			check.setTime(date);
			if (check.get(Calendar.SECOND) > 0)
			{
				this.displayFormat = this.secondsDisplayFormat;
				PromptValue.DATETIMEFORMAT.SetOutputFormat(PromptValue.DATETIME_FOUR_DIGIT_YEAR_WITH_SECONDS);
			}
		}

		/// <summary>
		/// Collects the PromptData's default values that are ranges, after MakeExclusive has
		/// shifted them, then the current set value when it is a range; BuildLayout counts these
		/// before appending the presets.
		/// </summary>
		private void AddCustomRanges(Vector ranges)
		{
			Vector defaults = this.MakeExclusive(this.promptData.GetDefaultValueList());
			Iterator iterator = ((AbstractList)defaults).iterator();
			while (iterator.hasNext())
			{
				object current = iterator.next();
				if (current is RangePromptValue)
				{
					ranges.add(current);
				}
			}
			if ((object)this.promptData.GetSetValues() != null && (object)this.promptData.GetSetValues() is RangePromptValue)
			{
				ranges.add(this.promptData.GetSetValues());
			}
		}

		/// <summary>
		/// Creates the date fields, fills the combos, builds the radio group and places everything
		/// on a GridBagLayout. Quarter, month and week take rows 0 to 2, a separator row 3,
		/// predefined row 4, a separator row 5, from-to rows 6 and 7, then a separator and the
		/// summary; the combos sit in column 3 and the year panel in column 4, row 1. The item,
		/// focus and action listeners are added only at the end, so the setup selections do not
		/// reach them. The GridBagConstraints object is reused, so each setting carries over to
		/// later adds until changed.
		/// </summary>
		private void BuildLayout()
		{
			// The flag passed to DateField is true only for promptType 15.
			this.fromField = new DateField(this.promptType == 15);
			this.fromField.setName("daterange.dfFrom");
			this.toField = new DateField(this.promptType == 15);
			this.toField.setName("daterange.dfTo");
			this.toField.setFocusLostBehavior(3);
			this.fromField.setFocusLostBehavior(3);
			new RealtimeValidationPopup(this.toField, (JComboBox)null, this.promptType, false);
			new RealtimeValidationPopup(this.fromField, (JComboBox)null, this.promptType, false);
			this.RegisterButtonMap();
			int currentYear = this.calendar.get(Calendar.YEAR);
			this.weekCombo.setModel(new DefaultComboBoxModel(DateRanges.GetWeekNumbers(currentYear)));
			this.weekCombo.setEditable(false);
			this.monthCombo.setModel(new DefaultComboBoxModel(DateRangePanel.monthNames));
			this.monthCombo.setEditable(false);
			this.quarterCombo.setModel(new DefaultComboBoxModel(DateRangePanel.quarters));
			this.quarterCombo.setEditable(false);
			this.yearCombo.setName("cmbYear");
			// Lists YearCount recent years from DateRanges; editable so a user can type any year,
			// read back by GetSelectedYear.
			this.yearCombo.setModel(new DefaultComboBoxModel(DateRanges.GetRecentYears(YearCount)));
			this.yearCombo.setEditable(true);
			Vector vector = new Vector();
			this.AddCustomRanges(vector);
			// Custom ranges come first in the predefined list and customRangeCount records how
			// many, so the Predefined constants index the presets that follow: with two custom
			// ranges, last month sits at 4 + 2 = 6.
			bool hasCustomRanges = vector.size() > 0;
			this.customRangeCount = vector.size();
			vector.addAll(DateRanges.BuildPresetRanges(this.promptType));
			this.predefinedCombo.setModel(new DefaultComboBoxModel(vector));
			this.predefinedCombo.setName("cmbPredefined");
			this.predefinedCombo.setEditable(false);
			// Without custom ranges the last-month preset is preselected; with them, the model's
			// default first item, a custom range, stays selected.
			if (!hasCustomRanges)
			{
				this.predefinedCombo.setSelectedIndex(PredefinedLastMonth);
			}
			this.weekRadio.setText(Localizer.GetString("prompt.calweek"));
			this.weekRadio.setName("daterange.radioCalWeek");
			this.monthRadio.setText(Localizer.GetString("prompt.month"));
			this.monthRadio.setName("daterange.radioMonth");
			this.quarterRadio.setText(Localizer.GetString("prompt.quarter"));
			this.quarterRadio.setName("daterange.radioQuarter");
			this.predefinedRadio.setText(Localizer.GetString("prompt.predefined"));
			this.predefinedRadio.setName("daterange.radioPredefined");
			this.fromToRadio.setText(Localizer.GetString("prompt.fromto"));
			this.fromToRadio.setName("daterange.radioFromTo");
			ButtonGroup buttonGroup = new ButtonGroup();
			buttonGroup.add(this.weekRadio);
			buttonGroup.add(this.monthRadio);
			buttonGroup.add(this.quarterRadio);
			buttonGroup.add(this.predefinedRadio);
			buttonGroup.add(this.fromToRadio);
			// Predefined is the starting mode, which GetMode reports until ApplyRange or the user
			// picks another.
			this.predefinedRadio.setSelected(true);
			this.yearLabel.setText(Localizer.GetString("prompt.year"));
			this.fromLabel.setText(Localizer.GetString("prompt.from"));
			this.toLabel.setText(Localizer.GetString("prompt.to"));
			this.dashLabel.setText("-");
			GridBagConstraints gridBagConstraints = new GridBagConstraints(0, 0, 1, 1, 1.0, 1.0, 17, 1, new Insets(0, 5, 0, 5), 0, 0);
			this.yearPanel.setLayout(new GridBagLayout());
			this.yearPanel.add(this.yearLabel, gridBagConstraints);
			gridBagConstraints.gridx++;
			this.yearPanel.add(this.yearCombo, gridBagConstraints);
			gridBagConstraints.insets = new Insets(5, 5, 5, 5);
			this.summaryLabel.setText(" ");
			this.summaryLabel.setHorizontalAlignment(0);
			this.summaryLabel.setBorder(BorderFactory.createEmptyBorder(5, 5, 5, 5));
			JPanel fromToRadioPanel = new JPanel(new GridBagLayout());
			gridBagConstraints.gridx = 0;
			gridBagConstraints.insets = new Insets(0, 0, 0, 0);
			fromToRadioPanel.add(this.fromToRadio, gridBagConstraints);
			this.fromToPanel.setLayout(new GridBagLayout());
			gridBagConstraints.insets = new Insets(0, 0, 0, 5);
			gridBagConstraints.weightx = 1.0;
			this.fromToPanel.add(this.fromField, gridBagConstraints);
			gridBagConstraints.insets = new Insets(0, 5, 0, 5);
			gridBagConstraints.gridx++;
			gridBagConstraints.weightx = 0.0;
			this.fromToPanel.add(this.dashLabel, gridBagConstraints);
			gridBagConstraints.insets = new Insets(0, 5, 0, 0);
			gridBagConstraints.gridx++;
			gridBagConstraints.weightx = 1.0;
			this.fromToPanel.add(this.toField, gridBagConstraints);
			this.setLayout(new GridBagLayout());
			gridBagConstraints.gridx = 0;
			gridBagConstraints.gridy = 0;
			gridBagConstraints.gridwidth = 3;
			gridBagConstraints.weightx = 0.0;
			gridBagConstraints.insets = new Insets(5, 5, 5, 5);
			this.add(this.quarterRadio, gridBagConstraints);
			gridBagConstraints.gridy++;
			this.add(this.monthRadio, gridBagConstraints);
			gridBagConstraints.gridy++;
			this.add(this.weekRadio, gridBagConstraints);
			gridBagConstraints.gridy++;
			gridBagConstraints.gridwidth = 5;
			this.add(new TitledSeparator(), gridBagConstraints);
			gridBagConstraints.gridy++;
			gridBagConstraints.gridwidth = 3;
			this.add(this.predefinedRadio, gridBagConstraints);
			gridBagConstraints.gridy++;
			gridBagConstraints.gridwidth = 5;
			this.add(new TitledSeparator(), gridBagConstraints);
			gridBagConstraints.gridy++;
			gridBagConstraints.gridwidth = 1;
			gridBagConstraints.gridheight = 2;
			gridBagConstraints.insets = new Insets(5, 5, 5, 0);
			this.add(fromToRadioPanel, gridBagConstraints);
			gridBagConstraints.insets = new Insets(5, 5, 5, 5);
			gridBagConstraints.gridheight = 1;
			gridBagConstraints.gridy += 2;
			gridBagConstraints.gridwidth = 5;
			this.add(new TitledSeparator(), gridBagConstraints);
			gridBagConstraints.gridy++;
			this.add(this.summaryLabel, gridBagConstraints);
			gridBagConstraints.gridwidth = 1;
			gridBagConstraints.gridx += 3;
			gridBagConstraints.insets = new Insets(5, 5, 5, 5);
			gridBagConstraints.gridheight = 1;
			gridBagConstraints.gridwidth = 1;
			gridBagConstraints.anchor = 17;
			gridBagConstraints.weightx = 1.0;
			gridBagConstraints.weighty = 1.0;
			gridBagConstraints.fill = 1;
			gridBagConstraints.gridy = 0;
			this.add(this.quarterCombo, gridBagConstraints);
			gridBagConstraints.gridy++;
			this.add(this.monthCombo, gridBagConstraints);
			gridBagConstraints.gridy++;
			this.add(this.weekCombo, gridBagConstraints);
			gridBagConstraints.gridy += 2;
			gridBagConstraints.gridwidth = 2;
			this.add(this.predefinedCombo, gridBagConstraints);
			gridBagConstraints.gridy += 2;
			this.add(this.fromToPanel, gridBagConstraints);
			gridBagConstraints.gridx++;
			gridBagConstraints.gridy = 1;
			gridBagConstraints.gridwidth = 1;
			this.add(this.yearPanel, gridBagConstraints);
			this.weekCombo.addItemListener(this.listener);
			this.monthCombo.addItemListener(this.listener);
			this.quarterCombo.addItemListener(this.listener);
			this.predefinedCombo.addItemListener(this.listener);
			this.yearCombo.addItemListener(this.listener);
			this.fromField.addFocusListener(this.listener);
			this.toField.addFocusListener(this.listener);
			this.yearCombo.getEditor().getEditorComponent().addFocusListener(this.listener);
			this.weekRadio.addActionListener(this.listener);
			this.monthRadio.addActionListener(this.listener);
			this.quarterRadio.addActionListener(this.listener);
			this.predefinedRadio.addActionListener(this.listener);
			this.fromToRadio.addActionListener(this.listener);
		}

		/// <summary>
		/// For each range whose start is not yet exclusive, moves the start one day later for
		/// promptType 9 or 1 ms later for type 15 and sets the start-exclusive flag; ends are moved
		/// one day or 1 ms earlier in the same way. Other types only get the flags set. Example: an
		/// inclusive start of 1 March for type 9 becomes 2 March, flagged exclusive. The bound
		/// calendars are changed in place and the same list object is returned.
		/// </summary>
		private Vector MakeExclusive(Vector ranges)
		{
			long savedTime = this.calendar.getTimeInMillis();
			Iterator iterator = ((AbstractList)ranges).iterator();
			while (iterator.hasNext())
			{
				object current = iterator.next();
				if (current is RangePromptValue)
				{
					RangePromptValue range = (RangePromptValue)current;
					TypedPromptValue bound;
					Date date;
					if (!range.IsStartExclusive())
					{
						bound = range.GetStart();
						date = ((Calendar)bound.GetValue()).getTime();
						this.calendar.setTime(date);
						if (this.promptType == 9)
						{
							this.calendar.add(Calendar.DAY_OF_YEAR, 1);
						}
						else if (this.promptType == 15)
						{
							this.calendar.add(Calendar.MILLISECOND, 1);
						}
						((Calendar)bound.GetValue()).setTime(this.calendar.getTime());
						range.SetStartExclusive(true);
					}
					if (!range.IsEndExclusive())
					{
						bound = range.GetEnd();
						date = ((Calendar)bound.GetValue()).getTime();
						this.calendar.setTime(date);
						if (this.promptType == 9)
						{
							this.calendar.add(Calendar.DAY_OF_YEAR, -1);
						}
						else if (this.promptType == 15)
						{
							this.calendar.add(Calendar.MILLISECOND, -1);
						}
						((Calendar)bound.GetValue()).setTime(this.calendar.getTime());
						range.SetEndExclusive(true);
					}
				}
			}
			this.calendar.setTimeInMillis(savedTime);
			return ranges;
		}

		/// <summary>
		/// parseObject throws ParseException for text that does not parse, including empty text;
		/// that becomes null here.
		/// </summary>
		private Date ParseDate(string text)
		{
			try
			{
				return (Date)this.editFormat.parseObject(text);
			}
			catch (ParseException)
			{
				return null;
			}
		}

		/// <summary>
		/// SwingUtilities.invokeLater queues a ComboBoxRefresher for the year, so it runs on the
		/// event dispatch thread after the current event finishes.
		/// </summary>
		private void ScheduleWeekRefresh(int year)
		{
			SwingUtilities.invokeLater(new ComboBoxRefresher(this, year));
		}

		/// <summary>
		/// Uses a default CalendarFactory, which hands out plain Calendar.getInstance calendars.
		/// </summary>
		public DateRangePanel(JDialog jd, PromptData pd) : this(jd, pd, new DateRangePanel.CalendarFactory())
		{
		}

		/// <summary>
		/// Recomputes the range from the controls and validates it; on success it stores the range
		/// in promptData.setValues and returns null, otherwise the message. For promptType 9 one
		/// day is taken off the end (field 6, day of year), so the stored end is the last chosen
		/// day rather than the one-day-past value kept internally. Exceptions that map to a Java
		/// exception come back as their text; any other is rethrown.
		/// </summary>
		public virtual string GetTitle()
		{
			this.UpdateRange();
			string text = this.Validate();
			if (text == null)
			{
				try
				{
					RangePromptValue range = this.GetContent();
					if (this.promptType == 9)
					{
						Calendar end = (Calendar)range.GetEnd().GetValue();
						end.add(6, -1);
					}
					this.promptData.setValues = range;
				}
				catch (System.Exception ex)
				{
					java.lang.Exception mapped = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
					if (mapped == null)
					{
						throw;
					}
					return Throwable.instancehelper_toString(mapped);
				}
			}
			return text;
		}

		public virtual JPanel GetPanel()
		{
			return this;
		}

		/// <summary>
		/// When the panel leaves the component tree the dialog gets its own glass pane back;
		/// addNotify reinstalls this panel's pane when it is added again.
		/// </summary>
		public override void removeNotify()
		{
			base.removeNotify();
			this.glassPane.setVisible(false);
			this.dialog.setGlassPane(this.originalGlassPane);
			this.originalGlassPane.setVisible(true);
		}

		public override void addNotify()
		{
			base.addNotify();
			this.originalGlassPane.setVisible(false);
			this.dialog.setGlassPane(this.glassPane);
			this.glassPane.setVisible(true);
		}

		/// <summary>
		/// Wrappers such as this one let the nested listener run the private recompute and refresh
		/// steps.
		/// </summary>
		internal static void RefreshSelection(DateRangePanel panel)
		{
			panel.UpdateRange();
		}

		internal static void RefreshSummary(DateRangePanel panel)
		{
			panel.UpdateTexts();
		}

		internal static HashMap GetButtonMap(DateRangePanel panel)
		{
			return panel.buttonMap;
		}

		internal static JComboBox GetYearCombo(DateRangePanel panel)
		{
			return panel.yearCombo;
		}

		internal static JRadioButton GetWeekRadio(DateRangePanel panel)
		{
			return panel.weekRadio;
		}

		internal static JRadioButton GetFromToRadio(DateRangePanel panel)
		{
			return panel.fromToRadio;
		}

		internal static JRadioButton GetMonthRadio(DateRangePanel panel)
		{
			return panel.monthRadio;
		}

		internal static JRadioButton GetPredefinedRadio(DateRangePanel panel)
		{
			return panel.predefinedRadio;
		}

		internal static JRadioButton GetQuarterRadio(DateRangePanel panel)
		{
			return panel.quarterRadio;
		}

		internal static void RelayoutYearPanelOf(DateRangePanel panel)
		{
			panel.RelayoutYearPanel();
		}

		internal static Date GetRangeStart(DateRangePanel panel)
		{
			return panel.rangeStart;
		}

		internal static void ApplyTimeFormat(DateRangePanel panel, Date date)
		{
			panel.CheckSeconds(date);
		}

		internal static Date GetRangeEnd(DateRangePanel panel)
		{
			return panel.rangeEnd;
		}

		internal static Component GetGlassPane(DateRangePanel panel)
		{
			return panel.glassPane;
		}

		internal static JComboBox GetMonthCombo(DateRangePanel panel)
		{
			return panel.monthCombo;
		}

		internal static JComboBox GetPredefinedCombo(DateRangePanel panel)
		{
			return panel.predefinedCombo;
		}

		internal static JComboBox GetQuarterCombo(DateRangePanel panel)
		{
			return panel.quarterCombo;
		}

		internal static JPanel GetFromToPanel(DateRangePanel panel)
		{
			return panel.fromToPanel;
		}

		/// <summary>
		/// Quarter labels 1 to 4 and twelve localized month names; a combo's selected index equals
		/// the zero-based quarter or Calendar month used by UpdateRange and SyncControls.
		/// </summary>
		static DateRangePanel()
		{
			DateRangePanel.quarters = new Integer[]
			{
				new Integer(1),
				new Integer(2),
				new Integer(3),
				new Integer(4)
			};
			DateRangePanel.monthNames = new string[]
			{
				Localizer.GetString("January"),
				Localizer.GetString("February"),
				Localizer.GetString("March"),
				Localizer.GetString("April"),
				Localizer.GetString("May"),
				Localizer.GetString("June"),
				Localizer.GetString("July"),
				Localizer.GetString("August"),
				Localizer.GetString("September"),
				Localizer.GetString("October"),
				Localizer.GetString("November"),
				Localizer.GetString("December")
			};
		}

		protected DateRangePanel(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		/// <summary>
		/// Prompt type reduced modulo 128; 9 selects date-only handling and 15 the millisecond
		/// shifts in ApplyRange and MakeExclusive.
		/// </summary>
		private int promptType;

		private static Integer[] quarters;

		private static string[] monthNames;

		private const int Gap = 5;

		/// <summary>
		/// Number of recent years offered in the year combo.
		/// </summary>
		private const int YearCount = 8;

		private const int QuarterCount = 4;

		/// <summary>
		/// Mode constants returned by GetMode, one per radio, plus ModeNone when none is selected.
		/// </summary>
		private const int ModeQuarter = 0;

		private const int ModeMonth = 1;

		private const int ModeWeek = 2;

		private const int ModePredefined = 3;

		private const int ModeFromTo = 4;

		private const int ModeNone = 5;

		/// <summary>
		/// Number of custom ranges at the head of predefinedCombo's list; added to every Predefined
		/// index.
		/// </summary>
		private int customRangeCount;

		private PromptData promptData;

		/// <summary>
		/// Maps a combo or a field's document to the radio that owns it; the listener clicks that
		/// radio when the control is used.
		/// </summary>
		private HashMap buttonMap;

		private JComboBox quarterCombo;

		private JComboBox monthCombo;

		private JComboBox weekCombo;

		private JComboBox yearCombo;

		private JComboBox predefinedCombo;

		private JRadioButton quarterRadio;

		private JRadioButton monthRadio;

		private JRadioButton weekRadio;

		private JRadioButton predefinedRadio;

		private JRadioButton fromToRadio;

		private JLabel fromLabel;

		private JLabel toLabel;

		private DateField fromField;

		private JLabel dashLabel;

		private DateField toField;

		private JLabel yearLabel;

		private JLabel summaryLabel;

		private JPanel yearPanel;

		private JPanel fromToPanel;

		/// <summary>
		/// Scratch calendar shared by several methods; UpdateTexts, UpdateRange, GetSelectedYear
		/// and MakeExclusive restore its time after using it, while SyncControls leaves it at
		/// rangeEnd.
		/// </summary>
		private Calendar calendar;

		/// <summary>
		/// Positions of the presets after the custom ranges; DateRanges.BuildPresetRanges must
		/// return them in this order for ApplyRange and BuildLayout to select the intended entry.
		/// </summary>
		private const int PredefinedYearToDate = 0;

		private const int PredefinedThisYear = 1;

		private const int PredefinedLastYear = 2;

		private const int PredefinedThisMonth = 3;

		private const int PredefinedLastMonth = 4;

		private const int PredefinedThisWeek = 5;

		private const int PredefinedLastWeek = 6;

		/// <summary>
		/// editFormat parses and fills the text fields; displayFormat formats the summary and is
		/// replaced by secondsDisplayFormat in CheckSeconds.
		/// </summary>
		private Format editFormat;

		private Format displayFormat;

		private Format secondsDisplayFormat;

		/// <summary>
		/// Current bounds; either is null after a failed parse. The end is exclusive in quarter,
		/// month and week modes and for promptType 9.
		/// </summary>
		private Date rangeStart;

		private Date rangeEnd;

		/// <summary>
		/// One instance handles all events of the panel; its updating flag is the mute used by
		/// SyncControls, UpdateTexts and SelectPreviousWeek.
		/// </summary>
		private DateRangePanel.ControlSyncListener listener;

		/// <summary>
		/// The dialog's glass pane at construction, restored by removeNotify.
		/// </summary>
		private Component originalGlassPane;

		private JDialog dialog;

		private DateRangePanel.CalendarFactory calendarFactory;

		private Component glassPane;

		/// <summary>
		/// Each CreateCalendar call returns a new Calendar for the default time zone and locale,
		/// set to the current time.
		/// </summary>
		internal sealed class CalendarFactory : java.lang.Object
		{
			internal CalendarFactory()
			{
			}

			internal Calendar CreateCalendar()
			{
				return Calendar.getInstance();
			}
		}

		/// <summary>
		/// A transparent, layout-less panel used as the dialog's glass pane. It takes mouse events
		/// only over parts of the panel without an enabled input control and while no combo popup
		/// is open; it maps those by vertical position to a mode radio and re-dispatches them
		/// there, so clicking beside a row selects that row's mode.
		/// </summary>
		[Serializable]
		internal sealed class GlassPaneMouseForwarder : JPanel, EventListener, MouseListener
		{
			public GlassPaneMouseForwarder(DateRangePanel owner) : base((LayoutManager)null)
			{
				this.owner = owner;
				this.setOpaque(false);
				this.addMouseListener(this);
			}

			/// <summary>
			/// Converts the point to panel coordinates and picks the first row whose combo bottom
			/// plus a gap lies below it; the gap is 5 pixels for quarter and month and 10 for week,
			/// predefined and from-to. Example: with the quarter combo at y 5 and 25 high, any y
			/// below 35 targets the quarter radio. A copy of the event goes to the radio at its own
			/// (0, 0); a point below the last row targets nothing and null is returned.
			/// </summary>
			private Component DispatchToRadioButton(MouseEvent mouseEvent)
			{
				int x = mouseEvent.getX();
				int y = mouseEvent.getY();
				Point point = SwingUtilities.convertPoint(DateRangePanel.GetGlassPane(this.owner), x, y, this.owner);
				int quarterBottom = DateRangePanel.GetQuarterCombo(this.owner).getY() + DateRangePanel.GetQuarterCombo(this.owner).getHeight();
				int monthBottom = DateRangePanel.GetMonthCombo(this.owner).getY() + DateRangePanel.GetMonthCombo(this.owner).getHeight();
				int weekBottom = DateRangePanel.GetWeekCombo(this.owner).getY() + DateRangePanel.GetWeekCombo(this.owner).getHeight();
				int predefinedBottom = DateRangePanel.GetPredefinedCombo(this.owner).getY() + DateRangePanel.GetPredefinedCombo(this.owner).getHeight();
				int fromToBottom = DateRangePanel.GetFromToPanel(this.owner).getY() + DateRangePanel.GetFromToPanel(this.owner).getHeight();
				JRadioButton target = null;
				if (point.y < quarterBottom + 5)
				{
					target = DateRangePanel.GetQuarterRadio(this.owner);
				}
				else if (point.y < monthBottom + 5)
				{
					target = DateRangePanel.GetMonthRadio(this.owner);
				}
				else if (point.y < weekBottom + 5 + 5)
				{
					target = DateRangePanel.GetWeekRadio(this.owner);
				}
				else if (point.y < predefinedBottom + 5 + 5)
				{
					target = DateRangePanel.GetPredefinedRadio(this.owner);
				}
				else if (point.y < fromToBottom + 5 + 5)
				{
					target = DateRangePanel.GetFromToRadio(this.owner);
				}
				if (target != null)
				{
					target.dispatchEvent(new MouseEvent(target, mouseEvent.getID(), mouseEvent.getWhen(), mouseEvent.getModifiers(), 0, 0, mouseEvent.getClickCount(), mouseEvent.isPopupTrigger()));
					this.owner.repaint();
				}
				return target;
			}

			/// <summary>
			/// Returning false lets the event reach the component underneath: outside the panel's
			/// bounds, over an enabled text field, radio, combo or button, and while any combo's
			/// popup is showing, so those controls keep working normally.
			/// </summary>
			public override bool contains(int x, int y)
			{
				Point point = SwingUtilities.convertPoint(DateRangePanel.GetGlassPane(this.owner), x, y, this.owner);
				if (point.x > this.owner.getWidth() || point.y > this.owner.getHeight() || point.y < 0 || point.x < 0)
				{
					return false;
				}
				Component deepestComponentAt = SwingUtilities.getDeepestComponentAt(this.owner, point.x, point.y);
				if (deepestComponentAt is JTextField || deepestComponentAt is JRadioButton || deepestComponentAt is JComboBox || deepestComponentAt is JButton)
				{
					if (deepestComponentAt.isEnabled())
					{
						return false;
					}
				}
				return !DateRangePanel.GetWeekCombo(this.owner).isPopupVisible() && !DateRangePanel.GetMonthCombo(this.owner).isPopupVisible() && !DateRangePanel.GetPredefinedCombo(this.owner).isPopupVisible() && !DateRangePanel.GetQuarterCombo(this.owner).isPopupVisible() && !DateRangePanel.GetYearCombo(this.owner).isPopupVisible() && base.contains(x, y);
			}

			public void mouseClicked(MouseEvent mouseEvent)
			{
				this.DispatchToRadioButton(mouseEvent);
			}

			public void mouseEntered(MouseEvent mouseEvent)
			{
			}

			public void mouseExited(MouseEvent mouseEvent)
			{
			}

			/// <summary>
			/// The radio that received the press is remembered so the release reaches the same
			/// radio even if the pointer has moved to another row.
			/// </summary>
			public void mousePressed(MouseEvent mouseEvent)
			{
				this.pressedButton = this.DispatchToRadioButton(mouseEvent);
			}

			/// <summary>
			/// After the release goes to the pressed radio, it is also dispatched to the row now
			/// under the pointer.
			/// </summary>
			public void mouseReleased(MouseEvent mouseEvent)
			{
				if (this.pressedButton != null)
				{
					Component component = this.pressedButton;
					component.dispatchEvent(new MouseEvent(this.pressedButton, mouseEvent.getID(), mouseEvent.getWhen(), mouseEvent.getModifiers(), 0, 0, mouseEvent.getClickCount(), mouseEvent.isPopupTrigger()));
					this.pressedButton = null;
				}
				this.DispatchToRadioButton(mouseEvent);
			}

			private GlassPaneMouseForwarder(SerializationInfo info, StreamingContext context) : base(info, context)
			{
			}

			private DateRangePanel owner;

			private Component pressedButton;
		}

		/// <summary>
		/// While updating is true, item, action and document events are ignored; this mutes the
		/// panel's own programmatic changes and stops a doClick made inside a handler from
		/// re-entering. Focus loss is never muted.
		/// </summary>
		internal sealed class ControlSyncListener : java.lang.Object, EventListener, ActionListener, ItemListener, DocumentListener, FocusListener
		{
			/// <summary>
			/// Sets the flag and returns the value it was given.
			/// </summary>
			internal static bool SetUpdating(DateRangePanel.ControlSyncListener listener, bool updating)
			{
				listener.updating = updating;
				return updating;
			}

			internal ControlSyncListener(DateRangePanel owner)
			{
				this.owner = owner;
				this.updating = false;
			}

			/// <summary>
			/// Clicks the radio that buttonMap assigns to the event source when it is not selected
			/// yet; a change on the year combo also gives it keyboard focus.
			/// </summary>
			private void SelectOwningRadio(AWTEvent awtEvent)
			{
				Component component = (Component)awtEvent.getSource();
				JRadioButton jradioButton = (JRadioButton)DateRangePanel.GetButtonMap(this.owner).get(component);
				if (jradioButton != null && !jradioButton.isSelected())
				{
					jradioButton.doClick();
				}
				if (component == DateRangePanel.GetYearCombo(this.owner))
				{
					DateRangePanel.GetYearCombo(this.owner).requestFocusInWindow();
				}
			}

			/// <summary>
			/// Recomputes range and summary from the controls, then selects the owning radio; the
			/// flag is already set, so the actionPerformed raised by that doClick returns at once.
			/// </summary>
			public void itemStateChanged(ItemEvent itemEvent)
			{
				if (!this.updating)
				{
					this.updating = true;
					DateRangePanel.RefreshSelection(this.owner);
					DateRangePanel.RefreshSummary(this.owner);
					this.SelectOwningRadio(itemEvent);
					this.updating = false;
				}
			}

			/// <summary>
			/// Week, month and quarter radios move the year panel to their row, and every radio
			/// recomputes the range; the seconds check and the summary refresh follow for any
			/// source.
			/// </summary>
			public void actionPerformed(ActionEvent actionEvent)
			{
				if (this.updating)
				{
					return;
				}
				this.SelectOwningRadio(actionEvent);
				object source = actionEvent.getSource();
				if (source == DateRangePanel.GetWeekRadio(this.owner) || source == DateRangePanel.GetFromToRadio(this.owner) || source == DateRangePanel.GetMonthRadio(this.owner) || source == DateRangePanel.GetPredefinedRadio(this.owner) || source == DateRangePanel.GetQuarterRadio(this.owner))
				{
					if (source == DateRangePanel.GetWeekRadio(this.owner) || source == DateRangePanel.GetMonthRadio(this.owner) || source == DateRangePanel.GetQuarterRadio(this.owner))
					{
						DateRangePanel.RelayoutYearPanelOf(this.owner);
					}
					DateRangePanel.RefreshSelection(this.owner);
				}
				if (DateRangePanel.GetRangeStart(this.owner) != null)
				{
					DateRangePanel.ApplyTimeFormat(this.owner, DateRangePanel.GetRangeStart(this.owner));
				}
				if (DateRangePanel.GetRangeEnd(this.owner) != null)
				{
					DateRangePanel.ApplyTimeFormat(this.owner, DateRangePanel.GetRangeEnd(this.owner));
				}
				DateRangePanel.RefreshSummary(this.owner);
			}

			public void focusGained(FocusEvent focusEvent)
			{
			}

			/// <summary>
			/// Leaving a date field or the year editor recomputes the range and summary; this is
			/// where typed from/to text takes effect.
			/// </summary>
			public void focusLost(FocusEvent focusEvent)
			{
				DateRangePanel.RefreshSelection(this.owner);
				DateRangePanel.RefreshSummary(this.owner);
			}

			/// <summary>
			/// Editing a date field selects its owning radio, from-to; the action raised by that
			/// doClick is ignored because the flag is set, so the range is not recomputed here.
			/// </summary>
			public void changedUpdate(DocumentEvent documentEvent)
			{
				if (!this.updating)
				{
					this.updating = true;
					JRadioButton jradioButton = (JRadioButton)DateRangePanel.GetButtonMap(this.owner).get(documentEvent.getDocument());
					if (jradioButton != null && !jradioButton.isSelected())
					{
						jradioButton.doClick();
					}
					this.updating = false;
				}
			}

			public void insertUpdate(DocumentEvent documentEvent)
			{
				if (!this.updating)
				{
					this.updating = true;
					JRadioButton jradioButton = (JRadioButton)DateRangePanel.GetButtonMap(this.owner).get(documentEvent.getDocument());
					if (jradioButton != null && !jradioButton.isSelected())
					{
						jradioButton.doClick();
					}
					this.updating = false;
				}
			}

			public void removeUpdate(DocumentEvent documentEvent)
			{
				if (!this.updating)
				{
					this.updating = true;
					JRadioButton jradioButton = (JRadioButton)DateRangePanel.GetButtonMap(this.owner).get(documentEvent.getDocument());
					if (jradioButton != null && !jradioButton.isSelected())
					{
						jradioButton.doClick();
					}
					this.updating = false;
				}
			}

			private DateRangePanel owner;

			private bool updating;
		}
	}
}
