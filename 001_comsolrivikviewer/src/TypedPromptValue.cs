/*
 * Holds one prompt value, tagged with a numeric type code, and converts it between text, display
 * text, quoted literals and SQL-ready objects. The type code decides how the value is read: 6 and
 * 7 as java.lang.Double, 8 as Boolean, 9 and 15 as Calendar, 10 as java.sql.Time, 11 as a string.
 * ParseValue fills the value from text with PromptValue's shared formatters, GetValueString
 * formats it back with the same formatters, and GetStringRepresentation builds a quoted or
 * Date(...)-style literal. The static constructor calls PromptValue.EnsureInitialized before the
 * type is first used.
 */
using System;
namespace com.solrivik.viewer
{
	[System.Serializable]
	public sealed class TypedPromptValue : PromptValue {
		/// <summary>
		/// Null means no value; the type code decides which class it holds.
		/// </summary>
		private object value;

		[System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void EnsureValueTypeLoaded()
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public TypedPromptValue(object initialValue, string description, int type) : base(description, type)
		{
			value = initialValue;
		}

		[System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public TypedPromptValue(int type) : base(type)
		{
		}

		public override object GetValue()
		{
			return value;
		}

		/// <summary>
		/// Null gives '' (an empty quoted literal) for type 11 and the empty string for every other
		/// type. Type 14 returns String.valueOf of the raw value, and a type code not listed below
		/// gives the empty string.
		/// </summary>
		public override string GetStringRepresentation()
		{
			if (GetValue() == null)
			{
				if (GetType() == 11)
					return "''";
				else
					return "";
			}
			string vr = "";
			switch (GetType())
			{
				case 14:
					return global::java.lang.String.valueOf(value);
				case 9:
					global::java.util.Date dt = ((global::java.util.Calendar)GetValue()).getTime();
					// getYear counts from 1900 and getMonth from 0, so both are shifted to
					// calendar numbering; no zero padding is added.
					vr = "Date(" + (dt.getYear() + 1900) + "," + (dt.getMonth() + 1) + "," + dt.getDate() + ")";
					break;
				case 15:
					global::java.util.Date dateTime = ((global::java.util.Calendar)GetValue()).getTime();
					vr = "DateTime(" + (dateTime.getYear() + 1900) + "," + (dateTime.getMonth() + 1) + "," + dateTime.getDate() + "," + dateTime.getHours() + "," + dateTime.getMinutes() + "," + dateTime.getSeconds() + ")";
					break;
				case 10:
					global::java.sql.Time td = (global::java.sql.Time)GetValue();
					vr = "Time(" + ((global::java.util.Date)td).getHours() + "," + ((global::java.util.Date)td).getMinutes() + "," + ((global::java.util.Date)td).getSeconds() + ")";
					break;
				case 8:
					global::java.lang.Boolean bl = (global::java.lang.Boolean)GetValue();
					vr = bl.toString();
					break;
				case 6:
				case 7:
					global::java.lang.Double d = (global::java.lang.Double)GetValue();
					// Positive infinity is written as '<' and negative infinity as '>', each in
					// quotes; other values use Double.toString, so 2.5 gives 2.5.
					if (d.doubleValue() == double.PositiveInfinity)
					{
						vr = "'<'";
					}
					else if (d.doubleValue() == double.NegativeInfinity)
					{
						vr = "'>'";
					}
					else
					{
						vr = d.toString();
					}
					break;
				case 11:
					string s = GetValueString();
					// Single quotes are doubled before wrapping, so it's becomes 'it''s'.
					s = global::java.lang.String.instancehelper_replaceAll(s, "'", "''");
					vr = "'" + s + "'";
					break;
			}
			return vr;
		}

		/// <summary>
		/// Compares only the held value and Description and ignores the type code, so two values
		/// with the same content and description but different types are equal.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override bool equals(object o)
		{
			if (!(o is global::com.solrivik.viewer.TypedPromptValue))
				return false;
			global::com.solrivik.viewer.TypedPromptValue pv = (global::com.solrivik.viewer.TypedPromptValue)o;
			bool val = (pv.value == null ? value == null : global::java.lang.Object.instancehelper_equals(pv.value, value));
			global::System.String dsc = pv.Description;
			bool dsceq = (dsc == null ? Description == null : global::java.lang.String.instancehelper_equals(dsc, Description));
			return (val && dsceq);
		}

		/// <summary>
		/// Readable text built with PromptValue's shared formatters; a null value gives the empty
		/// string.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal override string GetValueString()
		{
			if (GetValue() == null)
				return "";
			switch (GetType())
			{
				case 6:
				case 7:
					global::java.text.NumberFormat nf = global::com.solrivik.viewer.PromptValue.NUMBERFORMAT;
					return nf.format(GetValue());
				case 9:
					FallbackFormatter format = global::com.solrivik.viewer.PromptValue.DATEFORMAT;
					return format.format(((global::java.util.Calendar)GetValue()).getTime());
				case 15:
					FallbackFormatter dtf = global::com.solrivik.viewer.PromptValue.DATETIMEFORMAT;
					// Calendar field 13 is SECOND. A value at a whole minute switches the shared
					// DATETIMEFORMAT to the no-seconds output, and any other value to the
					// with-seconds output. dtf is that same shared object, so the choice stays in
					// effect for later callers.
					if (((global::java.util.Calendar)GetValue()).get(13) == 0)
						global::com.solrivik.viewer.PromptValue.DATETIMEFORMAT.SetOutputFormat(global::com.solrivik.viewer.PromptValue.DATETIME_FOUR_DIGIT_YEAR_NO_SECONDS);
					else
						global::com.solrivik.viewer.PromptValue.DATETIMEFORMAT.SetOutputFormat(global::com.solrivik.viewer.PromptValue.DATETIME_FOUR_DIGIT_YEAR_WITH_SECONDS);
					return dtf.format(((global::java.util.Calendar)GetValue()).getTime());
				case 10:
					FallbackFormatter dtm = global::com.solrivik.viewer.PromptValue.TIMEFORMAT;
					return dtm.format(GetValue());
				case 8:
					// A type-8 value that is not a Boolean falls through to toString.
					if (value is global::java.lang.Boolean)
					{
						if (((global::java.lang.Boolean)value).booleanValue())
							return global::com.solrivik.viewer.i18n.Localizer.GetString("prompt.true");
						else
							return global::com.solrivik.viewer.i18n.Localizer.GetString("prompt.false");
					}
					break;
			}
			return global::java.lang.Object.instancehelper_toString(value);
		}

		public void SetValue(object value)
		{
			this.value = value;
		}

		/// <summary>
		/// Replaces value with text parsed for the current type. Null or empty text clears the
		/// value for every type but 11, where the text is stored as given. Type 14 leaves the value
		/// unchanged. Any Java exception from parsing is rethrown as ViewerException naming the
		/// expected type.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal void ParseValue(string text)
		{
			if (GetType() != 11)
			{
				if (text == null || global::java.lang.String.instancehelper_length(text) == 0)
				{
					value = null;
					return;
				}
			}
			// Set to the localized type name before each parse, so a failure message names the
			// type that was expected.
			string Type = "";
			try
			{
				switch (GetType())
				{
					case 6:
					case 7:
						Type = global::com.solrivik.viewer.i18n.Localizer.GetString("prompt.type_number");
						// Types 6 and 7 both store the NUMBERFORMAT result as a Double.
						value = new global::java.lang.Double(global::com.solrivik.viewer.PromptValue.NUMBERFORMAT.parse(text).doubleValue());
						break;
					case 8:
						Type = global::com.solrivik.viewer.i18n.Localizer.GetString("prompt.type_boolean");
						// Boolean.valueOf gives true only for "true" in any letter case; any other
						// text becomes false without throwing.
						value = global::java.lang.Boolean.valueOf(text);
						break;
					case 11:
						Type = global::com.solrivik.viewer.i18n.Localizer.GetString("prompt.type_string");
						value = text;
						break;
					case 14:
						Type = global::com.solrivik.viewer.i18n.Localizer.GetString("prompt.type_binary");
						break;
					case 9:
						Type = global::com.solrivik.viewer.i18n.Localizer.GetString("prompt.type_date");
						global::java.util.Calendar c = global::java.util.Calendar.getInstance();
						c.setTime((global::java.util.Date)global::com.solrivik.viewer.PromptValue.DATEFORMAT.parseObject(text));
						SetValue(c);
						break;
					case 10:
						Type = global::com.solrivik.viewer.i18n.Localizer.GetString("prompt.type_time");
						global::java.util.Date t = (global::java.util.Date)global::com.solrivik.viewer.PromptValue.TIMEFORMAT.parseObject(text);
						// The parsed time is kept as a java.sql.Time holding the same
						// milliseconds.
						value = new global::java.sql.Time(t.getTime());
						SetValue(value);
						break;
					case 15:
						Type = global::com.solrivik.viewer.i18n.Localizer.GetString("prompt.type_datetime");
						global::java.util.Calendar d = global::java.util.Calendar.getInstance();
						d.setTime((global::java.util.Date)global::com.solrivik.viewer.PromptValue.DATETIMEFORMAT.parseObject(text));
						SetValue(d);
						break;
				}
			}
			catch (Exception e)
			{
				global::java.lang.Exception e1 = global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.Exception>(e, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				if ((object)e1 != null)
				{
					throw new global::com.solrivik.viewer.ViewerException(global::com.solrivik.viewer.i18n.Localizer.GetString("prompt.invalid_value") + ". " + global::com.solrivik.viewer.i18n.Localizer.FormatMessage("prompt.expected_type", Type), e1);
				}
				else
				{
					throw;
				}
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal TypedPromptValue(int type, string text) : base("", type)
		{
			this.ParseValue(text);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal override void InitializeDisplay()
		{
			global::java.util.Calendar cal = global::java.util.Calendar.getInstance();
			switch (GetType())
			{
				case 6:
				case 7:
					value = new global::java.lang.Double(0.0);
					break;
				case 8:
					value = global::java.lang.Boolean.FALSE;
					break;
				case 11:
					value = "";
					break;
				case 14:
					break;
				case 10:
					// Calendar fields 1, 2, 5 and 14 are YEAR, MONTH, DAY_OF_MONTH and
					// MILLISECOND. They are set to 1 January 1970 with no milliseconds, while the
					// hour, minute and second stay at the current time of day.
					cal.set(1, 1970);
					cal.set(2, 0);
					cal.set(5, 1);
					cal.set(14, 0);
					value = new global::java.sql.Time(cal.getTime().getTime());
					break;
				case 9:
				case 15:
					value = cal;
					break;
			}
		}

		/// <summary>
		/// Type 9 gives a java.util.Date and type 15 a java.sql.Timestamp of the same instant; any
		/// other type, or a null value, gives the held value as it is.
		/// </summary>
		public override object GetSQLTypedValue()
		{
			if (value != null)
			{
				switch (GetType())
				{
					case 9:
						return ((global::java.util.Calendar)value).getTime();
					case 15:
						return new global::java.sql.Timestamp(((global::java.util.Calendar)value).getTime().getTime());
				}
			}
			return value;
		}

		static TypedPromptValue()
		{
			PromptValue.EnsureInitialized();
		}

		/// <summary>
		/// Does not set value itself.
		/// </summary>
		protected TypedPromptValue(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}
	}
}
