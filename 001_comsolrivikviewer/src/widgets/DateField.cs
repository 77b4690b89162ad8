/*
 * Supplies a Swing formatted text field for dates that draws a calendar icon at its right edge and
 * opens a DateWindow picker when that icon is clicked or the field is double-clicked. The Date
 * property parses the current text through the formatter, while setting it goes through setValue.
 * A nested mouse handler reads the owner's flags through static internal accessors.
 * UpdateBackground tints the field when highlighting is on and the text does not parse to a date.
 */
using java.awt;
using java.awt.@event;
using java.text;
using java.util;
using javax.swing;
using javax.swing.@event;
using System;
using System.Runtime.Serialization;

namespace com.solrivik.viewer.widgets
{
	[Serializable]
	public class DateField : JFormattedTextField
	{
		/// <summary>
		/// Shared by every instance and loaded once in the static constructor; disabled is a grayed
		/// copy used while the field is disabled.
		/// </summary>
		private static Icon icon;

		private static Icon disabled;

		/// <summary>
		/// Background used by UpdateBackground when highlighting is on and Date is null.
		/// </summary>
		private Color noDateColor;

		/// <summary>
		/// Despite its name, GetShowTime returns this flag, and the constructor sets it to its bool
		/// argument.
		/// </summary>
		private bool validateBackground;

		private bool validate;

		private MouseInputAdapter mouseListener;

		/// <summary>
		/// When set, and time is shown, an empty field seeds the picker with today at midnight.
		/// </summary>
		private bool prepareToNullTime;

		public static void StaticInit()
		{
		}

		static DateField()
		{
			icon = ViewerUtils.GetImageIcon("date.gif");
			disabled = new ImageIcon(GrayFilter.createDisabledImage(((ImageIcon)icon).getImage()));
		}

		/// <summary>
		/// Text the formatter rejects with a ParseException reads as null rather than throwing.
		/// </summary>
		public virtual Date Date
		{
			get
			{
				try
				{
					return (Date)getFormatter().stringToValue(getText());
				}
				catch (ParseException)
				{
					return null;
				}
			}
			set
			{
				setValue(value);
			}
		}

		/// <summary>
		/// Both the formatter and the icon handler depend on these settings. Every assignment above
		/// the DateFormat check is a default: validateBackground is overwritten with b, and the
		/// listeners are attached last.
		/// </summary>
		public DateField(Format f, bool b)
			: base(f)
		{
			noDateColor = new Color(255, 179, 179);
			validateBackground = true;
			validate = false;
			bool flag = false;
			mouseListener = new DateFieldMouseHandler(this, null);
			prepareToNullTime = flag;
			if (f is DateFormat)
			{
				com.solrivik.viewer.DateRanges.EnsureTwoDigitYear((DateFormat)f);
			}
			validateBackground = b;
			setColumns(10);
			addMouseListener(mouseListener);
			addMouseMotionListener(mouseListener);
			getDocument().addDocumentListener(new DateFieldDocumentListener(this));
		}

		internal static bool GetHighlightEmpty(DateField field)
		{
			return field.validate;
		}

		/// <summary>
		/// Treats a point as over the icon when it lies within the icon width plus 4 pixels of the
		/// right edge. For example, with width 200 and a 16-pixel icon, any x from 180 on hits.
		/// </summary>
		private bool HitTestIcon(Point point)
		{
			return getWidth() - point.x <= DateField.icon.getIconWidth() + 4;
		}

		internal static void RefreshBackground(DateField field)
		{
			field.UpdateBackground();
		}

		private void UpdateBackground()
		{
			if (validate && Date == null)
			{
				setBackground(noDateColor);
			}
			else
			{
				setBackground(isEnabled() ? UIManager.getColor("TextField.background") : UIManager.getColor("TextField.inactiveBackground"));
			}
		}

		public DateField()
			: this(false)
		{
		}

		/// <summary>
		/// Edits in the prompt value formats: date and time when b is true, otherwise the date
		/// alone.
		/// </summary>
		public DateField(bool b)
			: this(b ? (Format)com.solrivik.viewer.PromptValue.DATETIMEFORMAT : com.solrivik.viewer.PromptValue.DATEFORMAT, b)
		{
		}

		/// <summary>
		/// Repaints the background only when the flag actually changes.
		/// </summary>
		public virtual void SetBackgroundValidate(bool b)
		{
			if (validate != (b))
			{
				validate = b;
				UpdateBackground();
			}
		}

		protected override void paintComponent(Graphics g)
		{
			base.paintComponent(g);
			// Places the icon 2 pixels from the right edge and centers it vertically, inside the
			// space that getInsets reserves.
			int x = getWidth() - icon.getIconWidth() - 2;
			int y = (getHeight() - icon.getIconHeight()) / 2;
			if (isEnabled())
			{
				icon.paintIcon(this, g, x, y);
			}
			else
			{
				disabled.paintIcon(this, g, x, y);
			}
		}

		public override Insets getInsets()
		{
			Insets insets = base.getInsets();
			// Widens the right inset by the icon width plus 2, so that text stops before the
			// painted icon.
			insets.right += icon.getIconWidth() + 2;
			return insets;
		}

		public override void commitEdit()
		{
			// Blank or whitespace-only text clears the value to null instead of being handed to
			// the formatter.
			if (java.lang.String.instancehelper_length(java.lang.String.instancehelper_trim(getText())) == 0)
			{
				setValue(null);
			}
			else
			{
				base.commitEdit();
			}
		}

		/// <summary>
		/// Throws the formatter's ParseException for non-empty text it rejects. Null or empty text
		/// passes without any parsing.
		/// </summary>
		public virtual void ValidateInput()
		{
			string text = getText();
			if (text != null && text.Length > 0)
			{
				getFormatter().stringToValue(text);
			}
		}

		public virtual void SetPrepareToNullTime(bool b)
		{
			prepareToNullTime = b;
		}

		internal static bool HitTestIcon(DateField field, Point point)
		{
			return field.HitTestIcon(point);
		}

		internal static bool GetShowTime(DateField field)
		{
			return field.validateBackground;
		}

		internal static bool GetPrepareToNullTime(DateField field)
		{
			return field.prepareToNullTime;
		}

		protected DateField(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		internal sealed class DateFieldMouseHandler : MouseInputAdapter
		{
			private readonly DateField owner;

			internal static DateField GetOwner(DateFieldMouseHandler handler)
			{
				return handler.owner;
			}

			internal DateFieldMouseHandler(DateField owner, DateFieldDocumentListener listener)
				: this(owner)
			{
			}

			private DateFieldMouseHandler(DateField owner)
			{
				this.owner = owner;
			}

			public override void mouseReleased(MouseEvent mouseEvent)
			{
				if (owner.isEnabled())
				{
					// Opens the picker on a multi-click anywhere in the field or on a single click
					// over the icon.
					if (mouseEvent.getClickCount() > 1 || DateField.HitTestIcon(owner, mouseEvent.getPoint()))
					{
						Window windowAncestor = SwingUtilities.getWindowAncestor(mouseEvent.getComponent());
						Point locationOnScreen = owner.getLocationOnScreen();
						// The look-and-feel decoration default is turned off while the DateWindow
						// is built and restored afterward.
						int num = (JDialog.isDefaultLookAndFeelDecorated() ? 1 : 0);
						if (num != 0)
						{
							JDialog.setDefaultLookAndFeelDecorated(false);
						}
						Date date = owner.Date;
						if (date == null && DateField.GetShowTime(owner) && DateField.GetPrepareToNullTime(owner))
						{
							// Current date with hour, minute and second zeroed.
							GregorianCalendar gregorianCalendar = new GregorianCalendar();
							gregorianCalendar.set(Calendar.HOUR_OF_DAY, 0);
							gregorianCalendar.set(Calendar.MINUTE, 0);
							gregorianCalendar.set(Calendar.SECOND, 0);
							date = gregorianCalendar.getTime();
						}
						DateWindow dateWindow;
						// The picker is parented to the enclosing dialog if there is one;
						// otherwise the ancestor is cast to Frame. It opens just below the field.
						if (windowAncestor is Dialog dialog)
						{
							DateWindow.InitializeStatics();
							dateWindow = new DateWindow(dialog, locationOnScreen.x, locationOnScreen.y + owner.getHeight(), date, true, DateField.GetShowTime(owner));
						}
						else
						{
							DateWindow.InitializeStatics();
							dateWindow = new DateWindow((Frame)windowAncestor, locationOnScreen.x, locationOnScreen.y + owner.getHeight(), date, true, DateField.GetShowTime(owner));
						}
						if (num != 0)
						{
							JDialog.setDefaultLookAndFeelDecorated(true);
						}
						SwingUtilities.invokeLater(new ShowWindowTask(this, dateWindow));
						Date selected = dateWindow.GetSelected();
						if (selected != null)
						{
							// Parse failures during commit are ignored, because the value was
							// already set from the selected Date.
							owner.setValue(selected);
							try
							{
								owner.commitEdit();
							}
							catch (ParseException)
							{
							}
							SwingUtilities.invokeLater(new FocusTransferTask(this));
						}
					}
				}
			}

			public override void mouseMoved(MouseEvent mouseEvent)
			{
				if (DateField.HitTestIcon(owner, mouseEvent.getPoint()))
				{
					owner.setCursor(Cursor.getDefaultCursor());
				}
				// The cursor is the default arrow over the icon and a text cursor elsewhere.
				owner.setCursor(!DateField.HitTestIcon(owner, mouseEvent.getPoint()) ? Cursor.getPredefinedCursor(Cursor.TEXT_CURSOR) : Cursor.getDefaultCursor());
			}
		}
	}
}
