/*
 * Shows a modal, borderless popup that lets the user pick a day from a six-week month grid and,
 * when asked, a time of day from a spinner. Each constructor creates the components and colors,
 * stores the two flags and calls Initialize, which picks the starting date and calls BuildLayout.
 * BuildLayout places every component at fixed pixel positions, wires the listeners, fills the grid
 * through RefreshDays, sizes the window and shows it. Because the dialog is modal, showing it
 * blocks the constructor until a handler hides it. The handler classes reach the private state
 * through the internal static accessors, and GetSelected then builds the result from
 * selectedIndex, dayDates and the spinner.
 */
using IKVM.Runtime;
using System;
using com.solrivik.viewer.i18n;
using java.lang;
using java.text;
using java.util;
using java.awt;
using java.awt.@event;
using javax.swing;

namespace com.solrivik.viewer
{
    /// <summary>
    /// Date and time picker dialog built on absolute positioning; its constructor does not return
    /// until the dialog has been hidden, so GetSelected is meant to be read after construction.
    /// </summary>
    [Serializable]
    public class DateWindow : JDialog
    {
        /// <summary>
        /// Empty on purpose: calling it makes sure the class is initialized before a window is built.
        /// </summary>
        public static void InitializeStatics()
        {
        }

        private JPanel closePanel;
        /// <summary>
        /// 42 day cells forming 6 rows of 7 columns, Monday first; cell index is row * 7 + column.
        /// </summary>
        private JLabel[] dayLabels;
        private JLabel[] weekdayLabels;
        private JButton previousButton;
        private JButton nextButton;
        private JButton okButton;
        private JLabel monthLabel;
        private JLabel yearLabel;
        private JComboBox monthComboBox;
        private JTextField yearField;
        private JPanel selectorPanel;
        private JLabel todayLabel;
        private JLabel nowLabel;
        /// <summary>
        /// Parallel to dayLabels: dayDates[k] is the date shown in cell k, rebuilt by every
        /// RefreshDays call.
        /// </summary>
        private Date[] dayDates;
        private Date today;
        /// <summary>
        /// Month that the grid currently shows; RefreshDays reads only this field to decide which
        /// six weeks to lay out.
        /// </summary>
        private Date currentDate;
        /// <summary>
        /// firstOfMonth and lastOfMonth bound the shown month, so cells before or after them are
        /// drawn in otherMonthColor.
        /// </summary>
        private Date firstOfMonth;
        private Date lastOfMonth;
        /// <summary>
        /// Day to highlight in selectedColor; Initialize sets it to today when the caller passes
        /// null.
        /// </summary>
        private Date selectedDate;
        private Date initialTime;
        /// <summary>
        /// Index into dayDates of the chosen cell, or -1 while nothing is chosen; GetSelected
        /// returns null in that case.
        /// </summary>
        private int selectedIndex;
        private bool showTime;
        private bool showDate;
        private Color normalColor;
        private Color otherMonthColor;
        private Color todayColor;
        private Color selectedColor;
        private GridBagConstraints leftConstraints;
        private GridBagConstraints rightConstraints;
        private JSpinner timeSpinner;
        private AbstractAction okAction;
        private JPanel titlePanel;

        /// <summary>
        /// The layout code uses these sizes as literals: 212 for the window width, 185, 35 and 20
        /// for the section heights.
        /// </summary>
        private const int WindowWidth = 212;
        private const int CalendarHeight = 185;
        private const int TimeHeight = 35;
        private const int TitleHeight = 20;
        /// <summary>
        /// Bit flags for the mask taken by Compare; a set bit keeps that field in the comparison.
        /// Compare tests the literals 1 to 32 and only this last constant by name.
        /// </summary>
        private const int CompareYear = 1;
        private const int CompareMonth = 2;
        private const int CompareDayOfMonth = 4;
        private const int CompareHour = 8;
        private const int CompareMinute = 16;
        private const int CompareSecond = 32;
        private const int CompareMillisecond = 64;

        /// <summary>
        /// The internal static accessors below give the handler classes read and write access to
        /// private fields; they do no checking and return the value they store.
        /// </summary>
        internal static int GetSelectedIndex(DateWindow dateWindow)
        {
            return dateWindow.selectedIndex;
        }

        internal static int SetSelectedIndex(DateWindow dateWindow, int index)
        {
            dateWindow.selectedIndex = index;
            return index;
        }

        internal static Date SetCurrentDate(DateWindow dateWindow, Date date)
        {
            dateWindow.currentDate = date;
            return date;
        }

        internal static Date GetCurrentDate(DateWindow dateWindow)
        {
            return dateWindow.currentDate;
        }

        /// <summary>
        /// Rebuilds the month view from currentDate: resets the selector to plain-font labels,
        /// finds the month bounds, fills dayDates with 42 consecutive days starting on a Monday,
        /// then colors and numbers every cell.
        /// </summary>
        internal virtual void RefreshDays()
        {
            Calendar calendar = Calendar.getInstance();
            calendar.setTime(this.currentDate);
            this.monthComboBox.setSelectedItem(this.FormatMonth(this.currentDate));
            // deriveFont(0) yields the plain style, which undoes any style set on the label
            // elsewhere.
            this.monthLabel.setFont(this.monthLabel.getFont().deriveFont((int)0));
            this.monthLabel.setText(new StringBuffer().append(this.FormatMonth(this.currentDate)).append(" ").ToString());
            this.yearField.setText(this.FormatYear(this.currentDate));
            this.yearLabel.setFont(this.yearLabel.getFont().deriveFont((int)0));
            this.yearLabel.setText(this.FormatYear(this.currentDate));
            // Puts the two labels back into the selector panel, replacing whichever editors were
            // shown there.
            this.ShowSelector(this.monthLabel, this.yearLabel);
            // Jumping to the 1st, adding one month and then subtracting one day gives the last
            // day of the month, e.g. 1 Feb plus one month minus one day is 28 or 29 Feb.
            calendar.set(Calendar.DATE, 1);
            this.firstOfMonth = calendar.getTime();
            calendar.add(Calendar.MONTH, 1);
            calendar.add(Calendar.DATE, -1);
            this.lastOfMonth = calendar.getTime();
            // Back to the 1st, so the weekday lookup and the grid start refer to the first day of
            // the month.
            calendar.set(Calendar.DATE, 1);
            Calendar calendar1 = (Calendar)calendar.clone();
            // DAY_OF_WEEK runs from Sunday = 1 to Saturday = 7; mapping Sunday to 8 makes Monday
            // the start of the week. Stepping back i - 2 days reaches the Monday on or before the
            // 1st: a Wednesday 1st (4) steps back 2 days, a Monday 1st (2) stays put, a Sunday 1st
            // (8) steps back 6.
            int i = calendar.get(Calendar.DAY_OF_WEEK);
            if (i == 1)
                i = 8;
            if (i > 2)
                calendar1.add(Calendar.DATE, -1 * (i - 2));
            // 42 cells always cover the month, since at most 6 leading days plus 31 days is 37.
            for (int j = 0; j < 42; j++)
            {
                this.dayDates[j] = calendar1.getTime();
                calendar1.add(Calendar.DATE, 1);
            }

            // A fresh calendar is used only to read each cell's day number.
            calendar = Calendar.getInstance();
            for (int j1 = 0; j1 < 42; j1++)
            {
                // The selected color wins over the other-month and today colors. selectedIndex
                // takes the first matching cell only while it is still -1, so a value set earlier
                // is kept.
                if (this.selectedDate != null && DateWindow.EqualsDay(this.dayDates[j1], this.selectedDate))
                {
                    ((JComponent)this.dayLabels[j1]).setForeground(this.selectedColor);
                    if (this.selectedIndex == -1)
                    {
                        this.selectedIndex = j1;
                    }
                }
                else if (DateWindow.CompareDay(this.dayDates[j1], this.firstOfMonth) < (long)0)
                {
                    ((JComponent)this.dayLabels[j1]).setForeground(this.otherMonthColor);
                }
                else if (DateWindow.CompareDay(this.dayDates[j1], this.lastOfMonth) > (long)0)
                {
                    ((JComponent)this.dayLabels[j1]).setForeground(this.otherMonthColor);
                }
                else if (DateWindow.EqualsDay(this.dayDates[j1], this.today))
                {
                    ((JComponent)this.dayLabels[j1]).setForeground(this.todayColor);
                }
                else
                {
                    ((JComponent)this.dayLabels[j1]).setForeground(this.normalColor);
                }

                calendar.setTime(this.dayDates[j1]);
                int i1 = calendar.get(Calendar.DATE);
                this.dayLabels[j1].setText(java.lang.String.valueOf(i1));
            }
        }

        internal static JTextField GetYearField(DateWindow dateWindow)
        {
            return dateWindow.yearField;
        }

        internal static Date[] SetDayDates(DateWindow dateWindow, Date[] dates)
        {
            dateWindow.dayDates = dates;
            return dates;
        }

        internal static Date SetSelectedDate(DateWindow dateWindow, Date date)
        {
            dateWindow.selectedDate = date;
            return date;
        }

        internal static JLabel GetNowLabel(DateWindow dateWindow)
        {
            return dateWindow.nowLabel;
        }

        internal static JSpinner GetTimeSpinner(DateWindow dateWindow)
        {
            return dateWindow.timeSpinner;
        }

        internal static void SetSelectorComponents(DateWindow dateWindow, Component component, Component component1)
        {
            dateWindow.ShowSelector(component, component1);
        }

        internal static JLabel GetMonthLabel(DateWindow dateWindow)
        {
            return dateWindow.monthLabel;
        }

        internal static JComboBox GetMonthComboBox(DateWindow dateWindow)
        {
            return dateWindow.monthComboBox;
        }

        internal static JLabel GetYearLabel(DateWindow dateWindow)
        {
            return dateWindow.yearLabel;
        }

        internal static JLabel GetTodayLabel(DateWindow dateWindow)
        {
            return dateWindow.todayLabel;
        }

        /// <summary>
        /// Clears every field whose bit is not set in the mask on both calendars, then returns the
        /// millisecond difference: negative when the first is earlier, zero when equal on the kept
        /// fields. Both arguments are changed, so callers pass throwaway copies, as the CompareDay
        /// overloads do through GetCalendar.
        /// </summary>
        public static long Compare(int i, Calendar calendar, Calendar calendar1)
        {
            if ((i & 1) == 0)
            {
                calendar.set(Calendar.YEAR, 0);
                calendar1.set(Calendar.YEAR, 0);
            }

            if ((i & 2) == 0)
            {
                calendar.set(Calendar.MONTH, 0);
                calendar1.set(Calendar.MONTH, 0);
            }

            if ((i & 4) == 0)
            {
                calendar.set(Calendar.DATE, 0);
                calendar1.set(Calendar.DATE, 0);
            }

            if ((i & 8) == 0)
            {
                // HOUR_OF_DAY is the 24-hour field, so clearing it also clears the AM_PM half of
                // the day.
                calendar.set(Calendar.HOUR_OF_DAY, 0);
                calendar1.set(Calendar.HOUR_OF_DAY, 0);
            }

            if ((i & 16) == 0)
            {
                calendar.set(Calendar.MINUTE, 0);
                calendar1.set(Calendar.MINUTE, 0);
            }

            if ((i & 32) == 0)
            {
                calendar.set(Calendar.SECOND, 0);
                calendar1.set(Calendar.SECOND, 0);
            }

            if ((i & DateWindow.CompareMillisecond) == 0)
            {
                calendar.set(Calendar.MILLISECOND, 0);
                calendar1.set(Calendar.MILLISECOND, 0);
            }

            return calendar.getTimeInMillis() - calendar1.getTimeInMillis();
        }

        /// <summary>
        /// Mask 7 keeps year, month and day only, so 10:00 and 18:00 on the same day compare as 0.
        /// </summary>
        public static long CompareDay(Calendar calendar, Calendar calendar1)
        {
            return DateWindow.Compare(7, calendar, calendar1);
        }

        /// <summary>
        /// Wraps each Date in a new Calendar, so the caller's Date objects are not changed.
        /// </summary>
        public static long CompareDay(Date date, Date date1)
        {
            return DateWindow.CompareDay(DateWindow.GetCalendar(date), DateWindow.GetCalendar(date1));
        }

        public static bool EqualsDay(Date date, Date date1)
        {
            return DateWindow.CompareDay(date, date1) == (long)0;
        }

        public static Calendar GetCalendar(Date date)
        {
            Calendar calendar = Calendar.getInstance();
            calendar.setTime(date);
            return calendar;
        }

        /// <summary>
        /// Chooses the starting selection, positions the window and builds it. An exception that
        /// maps to a Java exception is printed and swallowed, leaving a window that may be partly
        /// built; any other exception is rethrown.
        /// </summary>
        private void Initialize(int x, int y, Date date)
        {
            this.setName("DateWindow");
            if (date == null)
            {
                this.selectedDate = this.today;
            }
            else
            {
                this.selectedDate = date;
            }

            try
            {
                this.setLocation(x, y);
                this.BuildLayout();
            }
            catch (System.Exception exception)
            {
                java.lang.Exception exception1 = ByteCodeHelper.MapException<java.lang.Exception>(exception, ByteCodeHelper.MapFlags.None);
                if (exception1 == null)
                {
                    throw;
                }

                ViewerUtils.PrintStackTrace(exception1);
            }
        }

        /// <summary>
        /// Swaps the two components shown in the selector panel; validate lays out the new children
        /// and repaint clears the ones removed.
        /// </summary>
        private void ShowSelector(Component component, Component component1)
        {
            this.selectorPanel.removeAll();
            this.selectorPanel.add(component, this.leftConstraints);
            this.selectorPanel.add(component1, this.rightConstraints);
            this.selectorPanel.validate();
            this.selectorPanel.repaint();
        }

        /// <summary>
        /// Full month name in the default locale; FormatYear below gives the four-digit year.
        /// </summary>
        private string FormatMonth(Date date)
        {
            SimpleDateFormat simpleDateFormat = new SimpleDateFormat("MMMM");
            return simpleDateFormat.format(date);
        }

        private string FormatYear(Date date)
        {
            SimpleDateFormat simpleDateFormat = new SimpleDateFormat("yyyy");
            return simpleDateFormat.format(date);
        }

        /// <summary>
        /// Places every component with a null layout, so all sizes and positions are absolute
        /// pixels. The variable d collects the window height as sections are added, and the window
        /// is shown at the end.
        /// </summary>
        private void BuildLayout()
        {
            ((JComponent)this.getRootPane()).setBorder(BorderFactory.createLineBorder(Color.BLACK));
            this.getContentPane().setLayout(null);
            this.getContentPane().setBackground(Color.WHITE);

            this.titlePanel.setBackground(Color.BLUE);
            this.titlePanel.setBounds(0, 0, 210, 20);

            this.closePanel = new CloseGlyphPanel(this);
            this.closePanel.addMouseListener(new ClearOnClickHandler(this));
            this.closePanel.setBackground(Color.LIGHT_GRAY);
            // The close panel is added to the title panel's flow layout below, which positions it
            // at the right; these bounds are later replaced by that layout.
            this.closePanel.setBounds(194, 0, 20, 15);

            // FlowLayout alignment 2 is RIGHT, keeping the close panel at the right edge of the
            // title bar.
            this.titlePanel.setLayout(new FlowLayout(2));
            this.titlePanel.add(this.closePanel);
            this.getContentPane().add(this.titlePanel);

            // Window height starts with the 20-pixel title bar. With both date and time, d is 20 +
            // 185 + 35 = 240; date only gives 205; time only gives 20 + 35 + 20 = 75.
            int d = 20;
            // The grid opens on the month of the selected date.
            this.currentDate = this.selectedDate;
            if (this.showDate)
            {
                d += 185;

                this.previousButton.setBounds(0, 20, 20, 20);
                this.nextButton.setBounds(190, 20, 20, 20);

                this.previousButton.setMargin(new Insets(0, 0, 0, 0));
                this.previousButton.addActionListener(new PreviousMonthListener(this));
                this.nextButton.setMargin(new Insets(0, 0, 0, 0));
                this.nextButton.addActionListener(new NextMonthListener(this));

                string[] months = new string[12];
                // Day 1 of the year 2000 is valid for every month, so each calendar lands on the
                // intended month before it is formatted.
                for (int i = 0; i < 12; i++)
                {
                    Calendar calendar = Calendar.getInstance();
                    calendar.set(2000, i, 1);
                    months[i] = this.FormatMonth(calendar.getTime());
                }

                // Replaces the empty combo box made in the constructor with one listing the 12
                // month names.
                this.monthComboBox = new JComboBox(months);

                this.selectorPanel.setLayout(new GridBagLayout());
                this.selectorPanel.setBounds(20, 20, 170, 20);

                // Each listener receives this window and reaches its state through the accessors
                // above.
                this.monthLabel.addMouseListener(new PopupButtonMouseHandler(this));
                this.todayLabel.setFont(this.todayLabel.getFont().deriveFont((int)0));
                this.todayLabel.setName("datewindow.currentDate");
                this.todayLabel.addMouseListener(new TodayMouseHandler(this));
                this.yearLabel.addMouseListener(new TextFieldMouseHandler(this));
                this.monthComboBox.addActionListener(new YearMonthChangeListener(this));
                this.yearField.addKeyListener(new EnterKeyHandler(this));

                // Alignment 4 is RIGHT, so the month name sits next to the year label.
                this.monthLabel.setHorizontalAlignment(4);

                // Two 85-pixel halves fill the 170-pixel selector panel.
                this.monthComboBox.setPreferredSize(new Dimension(85, 20));
                this.monthLabel.setPreferredSize(new Dimension(85, 20));
                this.yearField.setPreferredSize(new Dimension(85, 20));
                this.yearLabel.setPreferredSize(new Dimension(85, 20));

                this.selectorPanel.add(this.monthLabel, this.leftConstraints);
                this.selectorPanel.add(this.yearLabel, this.rightConstraints);

                this.getContentPane().add(this.previousButton);
                this.getContentPane().add(this.nextButton);
                this.getContentPane().add(this.selectorPanel);

                // "EE" formats the short weekday name in the default locale.
                SimpleDateFormat simpleDateFormat = new SimpleDateFormat("EE");

                Calendar weekdayCalendar = Calendar.getInstance();
                // Field 7 is DAY_OF_WEEK: headers 0 to 5 take Monday (2) to Saturday (7) and
                // header 6 takes Sunday (1), matching the Monday-first grid from RefreshDays.
                for (int j = 0; j < 7; j++)
                {
                    this.weekdayLabels[j] = new JLabel();

                    switch (j)
                    {
                        case 0:
                            weekdayCalendar.set(7, 2);
                            this.weekdayLabels[j].setText(simpleDateFormat.format(weekdayCalendar.getTime()));
                            break;

                        case 1:
                            weekdayCalendar.set(7, 3);
                            this.weekdayLabels[j].setText(simpleDateFormat.format(weekdayCalendar.getTime()));
                            break;

                        case 2:
                            weekdayCalendar.set(7, 4);
                            this.weekdayLabels[j].setText(simpleDateFormat.format(weekdayCalendar.getTime()));
                            break;

                        case 3:
                            weekdayCalendar.set(7, 5);
                            this.weekdayLabels[j].setText(simpleDateFormat.format(weekdayCalendar.getTime()));
                            break;

                        case 4:
                            weekdayCalendar.set(7, 6);
                            this.weekdayLabels[j].setText(simpleDateFormat.format(weekdayCalendar.getTime()));
                            break;

                        case 5:
                            weekdayCalendar.set(7, 7);
                            this.weekdayLabels[j].setText(simpleDateFormat.format(weekdayCalendar.getTime()));
                            break;

                        case 6:
                            weekdayCalendar.set(7, 1);
                            this.weekdayLabels[j].setText(simpleDateFormat.format(weekdayCalendar.getTime()));
                            break;
                    }

                    // Seven 30-pixel columns fill 210 pixels; alignment 0 centers the text.
                    this.weekdayLabels[j].setBounds(j * 30, 40, 30, 20);
                    this.weekdayLabels[j].setHorizontalAlignment(0);

                    this.getContentPane().add(this.weekdayLabels[j]);
                }

                // Cell k goes to column k % 7 and row k / 7; cell 17 is column 3, row 2, at x 90
                // and y 100. The six rows span y 60 to 180, where the today label begins.
                for (int j1 = 0; j1 < 42; j1++)
                {
                    int i1 = j1 % 7;
                    int i2 = j1 / 7;

                    // The initial text is the index only; RefreshDays replaces it with the day
                    // number.
                    this.dayLabels[j1] = new JLabel(java.lang.String.valueOf(j1));
                    this.dayLabels[j1].setName(new StringBuffer().append("calDate").append(java.lang.String.valueOf(j1)).ToString());
                    this.dayLabels[j1].setBounds(i1 * 30, 60 + i2 * 20, 30, 20);
                    this.dayLabels[j1].setHorizontalAlignment(0);
                    // Opaque is needed for the hover background set by DayLabelMouseHandler to be
                    // painted.
                    this.dayLabels[j1].setOpaque(true);
                    this.dayLabels[j1].setBackground(Color.WHITE);
                    this.dayLabels[j1].addMouseListener(new DayLabelMouseHandler(this, j1));

                    this.getContentPane().add(this.dayLabels[j1]);
                }

                // DateFormat style 3 is SHORT, giving the locale's short date for today.
                this.todayLabel.setBounds(0, 180, 210, 20);
                this.todayLabel.setText(new StringBuffer()
                    .append(Localizer.GetString("prompt.today"))
                    .append(" ")
                    .append(DateFormat.getDateInstance(3).format(this.today)).ToString());
                ((JComponent)this.todayLabel).setForeground(Color.RED);
                this.todayLabel.setHorizontalAlignment(0);
                this.getContentPane().add(this.todayLabel);

                // Has to run after the day labels and the filled month combo box exist, because it
                // writes into both.
                this.RefreshDays();
            }

            // i3 is the y position of the time row. With a date part, a 2-pixel gray separator is
            // drawn 3 pixels below the calendar and the row starts 10 pixels down: with d at 205,
            // the separator is at 208 and the spinner at 215. Without one, the row sits 7 pixels
            // below the title at 27.
            if (this.showTime)
            {
                int i3 = d;
                d += 35;

                if (this.showDate)
                {
                    JPanel jpanel = new JPanel();
                    jpanel.setBounds(0, i3 + 3, 210, 2);
                    ((JComponent)jpanel).setBackground(Color.LIGHT_GRAY);
                    this.getContentPane().add(jpanel);
                    i3 += 10;
                }
                else
                {
                    i3 += 7;
                }

                this.nowLabel.addMouseListener(new DayMouseHandler(this));

                // A copy of the selected date, so changes to the spinner's calendar do not affect
                // selectedDate.
                this.initialTime = new Date(this.selectedDate.getTime());

                Calendar calendar1 = Calendar.getInstance();
                calendar1.setTime(this.initialTime);
                // The date part is pinned to 1 Jan 1970 so the value falls within the spinner
                // bounds of 00:00:00 to 23:59:59 on that same day. The step is one second.
                calendar1.set(Calendar.YEAR, 1970);
                calendar1.set(Calendar.MONTH, 0);
                calendar1.set(Calendar.DATE, 1);
                calendar1.set(Calendar.MILLISECOND, 0);

                java.sql.Time time = new java.sql.Time(calendar1.getTime().getTime());
                java.sql.Time time1 = java.sql.Time.valueOf("00:00:00");
                java.sql.Time time2 = java.sql.Time.valueOf("23:59:59");

                SpinnerDateModel spinnerDateModel = new SpinnerDateModel(time, time1, time2, Calendar.SECOND);

                this.timeSpinner = new JSpinner(spinnerDateModel);
                // Time style 2 is MEDIUM; the editor uses its pattern so seconds show in the
                // locale's format. The cast assumes the default locale returns a SimpleDateFormat.
                SimpleDateFormat simpleDateFormat1 = (SimpleDateFormat)DateFormat.getTimeInstance(2);

                JSpinner.DateEditor dateEditor = new JSpinner.DateEditor(this.timeSpinner, simpleDateFormat1.toPattern());
                this.timeSpinner.setEditor(dateEditor);
                this.timeSpinner.setName("datewindow.timeSpinner");
                this.timeSpinner.setBounds(25, i3, 110, 20);
                this.getContentPane().add(this.timeSpinner);
                this.okButton.setBounds(145, i3, 40, 20);
                this.getContentPane().add(this.okButton);
                this.okButton.setMargin(new Insets(0, 0, 0, 0));
                // The same okAction also handles the Enter key below, so the button and Enter
                // behave alike.
                this.okButton.addActionListener(this.okAction);
                this.okButton.setName("datewindow.OK");

                // The now label appears only when there is no calendar, adding 20 pixels: a
                // time-only window is 75 pixels tall.
                if (!this.showDate)
                {
                    this.nowLabel.setBounds(0, i3 + 20, 210, 20);
                    this.nowLabel.setText(Localizer.GetString("prompt.now"));
                    ((JComponent)this.nowLabel).setFont(this.nowLabel.getFont().deriveFont((int)0));
                    ((JComponent)this.nowLabel).setForeground(Color.RED);
                    this.nowLabel.setHorizontalAlignment(0);
                    this.nowLabel.setName("datewindow.currentTime");
                    this.getContentPane().add(this.nowLabel);
                    d += 20;
                }
            }

            this.setSize(212, d);

            JRootPane jrootpane = this.getRootPane();
            InputMap inputmap = ((JComponent)jrootpane).getInputMap(2);
            ActionMap actionmap = ((JComponent)jrootpane).getActionMap();
            // Key code 27 is Escape and 10 is Enter; input map 2 is WHEN_IN_FOCUSED_WINDOW, so
            // both keys work wherever focus is inside the dialog.
            inputmap.put(KeyStroke.getKeyStroke(27, 0, false), "ESCAPE");
            actionmap.put("ESCAPE", new ClearDateAction(this));
            KeyStroke keyStroke = KeyStroke.getKeyStroke(10, 0);
            inputmap.put(keyStroke, "enter");
            actionmap.put("enter", this.okAction);
            // setUndecorated has to run before the window becomes displayable, so it comes before
            // setVisible.
            this.setUndecorated(true);
            // For this modal dialog, setVisible(true) blocks until a handler hides the window.
            this.setVisible(true);
        }

        /// <summary>
        /// Modal dialog owned by another dialog. Every component must exist before Initialize,
        /// because BuildLayout configures them instead of creating them; today is captured once at
        /// construction. The Frame constructor below does the same work for a frame owner.
        /// </summary>
        public DateWindow(Dialog dialog, int x, int y, Date date, bool showDate, bool showTime) : base(dialog, true)
        {
            this.titlePanel = new JPanel();
            this.dayLabels = new JLabel[42];
            this.weekdayLabels = new JLabel[7];
            this.previousButton = new JButton("<");
            this.nextButton = new JButton(">");
            this.okButton = new JButton(Localizer.GetString("ok"));
            this.monthLabel = new JLabel();
            this.yearLabel = new JLabel();
            this.monthComboBox = new JComboBox();
            this.yearField = new JTextField();
            this.selectorPanel = new JPanel();
            this.todayLabel = new JLabel();
            this.nowLabel = new JLabel();
            this.dayDates = new Date[42];
            this.today = new Date();
            this.selectedIndex = -1;
            this.normalColor = Color.BLACK;
            this.otherMonthColor = Color.LIGHT_GRAY;
            this.todayColor = Color.RED;
            this.selectedColor = new Color(0, 170, 0);
            // Both constraints are in row 0, in column 0 and column 1, with equal weights, anchor
            // 10 (CENTER) and fill 1 (BOTH), so the two selector components split the panel
            // evenly.
            this.leftConstraints = new GridBagConstraints(0, 0, 1, 1, (double)1f, (double)1f, 10, 1, new Insets(0, 0, 0, 0), 0, 0);
            this.rightConstraints = new GridBagConstraints(1, 0, 1, 1, (double)1f, (double)1f, 10, 1, new Insets(0, 0, 0, 0), 0, 0);
            this.okAction = new DismissAction(this);
            this.showDate = showDate;
            this.showTime = showTime;
            this.Initialize(x, y, date);
        }

        public DateWindow(Frame f, int x, int y, Date date, bool showDate, bool showTime) : base(f, true)
        {
            this.titlePanel = new JPanel();
            this.dayLabels = new JLabel[42];
            this.weekdayLabels = new JLabel[7];
            this.previousButton = new JButton("<");
            this.nextButton = new JButton(">");
            this.okButton = new JButton(Localizer.GetString("ok"));
            this.monthLabel = new JLabel();
            this.yearLabel = new JLabel();
            this.monthComboBox = new JComboBox();
            this.yearField = new JTextField();
            this.selectorPanel = new JPanel();
            this.todayLabel = new JLabel();
            this.nowLabel = new JLabel();
            this.dayDates = new Date[42];
            this.today = new Date();
            this.selectedIndex = -1;
            this.normalColor = Color.BLACK;
            this.otherMonthColor = Color.LIGHT_GRAY;
            this.todayColor = Color.RED;
            this.selectedColor = new Color(0, 170, 0);
            this.leftConstraints = new GridBagConstraints(0, 0, 1, 1, (double)1f, (double)1f, 10, 1, new Insets(0, 0, 0, 0), 0, 0);
            this.rightConstraints = new GridBagConstraints(1, 0, 1, 1, (double)1f, (double)1f, 10, 1, new Insets(0, 0, 0, 0), 0, 0);
            this.okAction = new DismissAction(this);
            this.showDate = showDate;
            this.showTime = showTime;
            this.Initialize(x, y, date);
        }

        /// <summary>
        /// Returns null while no cell is chosen. Without time, it returns the chosen cell's Date as
        /// stored. With time, the date comes from the chosen cell, or from the current date when
        /// there is no calendar, and its hour, minute and second come from the spinner. The result
        /// is a Timestamp: cell 10 March with the spinner at 14:30:05 gives 10 March 14:30:05.
        /// </summary>
        public virtual Date GetSelected()
        {
            if (this.selectedIndex != -1)
            {
                if (this.showTime)
                {
                    Calendar calendar = Calendar.getInstance();
                    if (this.showDate)
                    {
                        calendar.setTime(this.dayDates[this.selectedIndex]);
                    }

                    Calendar calendar1 = Calendar.getInstance();
                    calendar1.setTime((Date)this.timeSpinner.getValue());
                    // HOUR_OF_DAY is the 24-hour field, so a 24-hour value is copied across
                    // regardless of AM_PM.
                    calendar.set(Calendar.HOUR_OF_DAY, calendar1.get(Calendar.HOUR_OF_DAY));
                    calendar.set(Calendar.MINUTE, calendar1.get(Calendar.MINUTE));
                    calendar.set(Calendar.SECOND, calendar1.get(Calendar.SECOND));

                    return new java.sql.Timestamp(calendar.getTime().getTime());
                }

                return this.dayDates[this.selectedIndex];
            }

            return null;
        }

        internal static JLabel[] GetDayLabels(DateWindow dateWindow)
        {
            return dateWindow.dayLabels;
        }

        /// <summary>
        /// Mouse handler for one day cell: it tints the cell while the pointer is over it, and a
        /// click records the cell's index, then hides and disposes the window, which ends the modal
        /// wait in the constructor.
        /// </summary>
        internal sealed class DayLabelMouseHandler : MouseAdapter
        {
            private DateWindow dateWindow;

            private int index;

            public DayLabelMouseHandler(DateWindow dateWindow, int index)
            {
                this.dateWindow = dateWindow;
                this.index = index;
            }

            public override void mouseEntered(MouseEvent mouseEvent)
            {
                if (this.index != -1)
                {
                    ((JComponent)DateWindow.GetDayLabels(this.dateWindow)[this.index]).setBackground(new Color(80, 120, 255));
                }
            }

            public override void mouseExited(MouseEvent mouseEvent)
            {
                if (this.index != -1)
                {
                    ((JComponent)DateWindow.GetDayLabels(this.dateWindow)[this.index]).setBackground(Color.WHITE);
                }
            }

            /// <summary>
            /// An index of -1 is ignored, so a handler built with -1 never changes the selection.
            /// </summary>
            public override void mouseClicked(MouseEvent mouseEvent)
            {
                if (this.index != -1)
                {
                    DateWindow.SetSelectedIndex(this.dateWindow, this.index);
                    this.dateWindow.setVisible(false);
                    this.dateWindow.dispose();
                }
            }
        }
    }
}
