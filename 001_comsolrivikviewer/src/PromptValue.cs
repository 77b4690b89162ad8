using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace com.solrivik.viewer
{
	/// <summary>
	/// One value of a prompt: a single typed value (TypedPromptValue), a range (RangePromptValue) or
	/// a list (PromptValueList). The type code is the one of PromptData: 6 number, 7 currency,
	/// 8 boolean, 9 date, 10 time, 11 string, 14 binary, 15 date-time. The shared formats turn
	/// values into the text shown in the editors and read that text back.
	/// </summary>
	[Serializable]
	public abstract class PromptValue : java.lang.Object
	{
		/// <summary>Dates: written with a four-digit year, read also with a two-digit year or the medium style.</summary>
		public static FallbackFormatter DATEFORMAT;

		/// <summary>Date-times: the output is switched between the two four-digit-year formats below.</summary>
		public static FallbackFormatter DATETIMEFORMAT;

		public static java.text.Format DATETIME_FOUR_DIGIT_YEAR_NO_SECONDS;

		public static java.text.Format DATETIME_FOUR_DIGIT_YEAR_WITH_SECONDS;

		public static java.text.NumberFormat NUMBERFORMAT;

		public static FallbackFormatter TIMEFORMAT;

		private string description;

		private bool onlyDescription;

		private readonly int type;

		static PromptValue()
		{
			// Style 3 is SHORT and 2 is MEDIUM. The short date of the locale gets a four-digit year,
			// so a value written and read back keeps its century.
			java.text.DateFormat date = java.text.DateFormat.getDateInstance(3);
			DateRanges.EnsureTwoDigitYear(date);
			DATEFORMAT = new FallbackFormatter(new java.text.Format[] { date, java.text.DateFormat.getDateInstance(3), java.text.DateFormat.getDateInstance(2) }, date);
			java.text.DateFormat dateTimeNoSeconds = java.text.DateFormat.getDateTimeInstance(3, 3);
			DateRanges.EnsureTwoDigitYear(dateTimeNoSeconds);
			java.text.DateFormat dateTimeWithSeconds = java.text.DateFormat.getDateTimeInstance(3, 2);
			DateRanges.EnsureTwoDigitYear(dateTimeWithSeconds);
			DATETIME_FOUR_DIGIT_YEAR_NO_SECONDS = dateTimeNoSeconds;
			DATETIME_FOUR_DIGIT_YEAR_WITH_SECONDS = dateTimeWithSeconds;
			// The longer pattern is tried first: a parse reads only a leading part of the text, so
			// the shorter one would drop the seconds. A bare date reads as midnight.
			DATETIMEFORMAT = new FallbackFormatter(new java.text.Format[] { dateTimeWithSeconds, dateTimeNoSeconds, java.text.DateFormat.getDateTimeInstance(3, 2), java.text.DateFormat.getDateTimeInstance(3, 3), date }, dateTimeNoSeconds);
			java.text.DateFormat timeWithSeconds = java.text.DateFormat.getTimeInstance(2);
			TIMEFORMAT = new FallbackFormatter(new java.text.Format[] { timeWithSeconds, java.text.DateFormat.getTimeInstance(3) }, timeWithSeconds);
			NUMBERFORMAT = java.text.NumberFormat.getInstance();
			// Enough fraction digits that a shown number reads back as the same double.
			NUMBERFORMAT.setMaximumFractionDigits(15);
		}

		/// <summary>
		/// Empty on purpose. Calling it runs the static constructor, so the formats exist before
		/// they are read.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void EnsureInitialized()
		{
		}

		protected PromptValue(int type) : this("", type)
		{
		}

		protected PromptValue(string description, int type)
		{
			this.description = description;
			this.type = type;
		}

		protected PromptValue(SerializationInfo info, StreamingContext context)
		{
		}

		/// <summary>The text shown for the value; may be null or empty.</summary>
		public string Description
		{
			get
			{
				return description;
			}
			set
			{
				description = value;
			}
		}

		/// <summary>When set, only the description is shown, never the value.</summary>
		public bool OnlyDescription
		{
			get
			{
				return onlyDescription;
			}
			set
			{
				onlyDescription = value;
			}
		}

		/// <summary>
		/// The prompt type code. It hides object.GetType on purpose; getClass still gives the class.
		/// </summary>
		public new int GetType()
		{
			return type;
		}

		public abstract object GetValue();

		/// <summary>The value as the editors show it, written with the shared formats.</summary>
		internal abstract string GetValueString();

		/// <summary>The value as the server reads it, e.g. Date(2016,3,5) or 'text'.</summary>
		public abstract string GetStringRepresentation();

		public abstract object GetSQLTypedValue();

		/// <summary>Gives the value the empty starting state of its type.</summary>
		internal abstract void InitializeDisplay();

		/// <summary>
		/// The description alone when OnlyDescription is set. Otherwise the value text, followed by
		/// the description when there is one, e.g. "5 - Five".
		/// </summary>
		public override string toString()
		{
			if (OnlyDescription)
			{
				return (description != null) ? description : "";
			}
			string valueString = GetValueString();
			if (description != null && description.Length > 0)
			{
				return valueString + " - " + description;
			}
			return valueString;
		}

		/// <summary>The value text, or the localized "none" when there is no value.</summary>
		public static string GetValueStringOrNone(PromptValue value)
		{
			if (value == null || value.GetValue() == null)
			{
				return com.solrivik.viewer.i18n.Localizer.GetString("none");
			}
			return value.GetValueString();
		}
	}
}
