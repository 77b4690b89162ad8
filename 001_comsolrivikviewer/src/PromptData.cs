/*
 * Holds one report prompt's definition (name, display name, type code, whether it takes a discrete
 * value, a range or several values) together with its parsed default values, optional min/max
 * bounds and the currently chosen value. The main constructor turns raw strings into PromptValue
 * objects through ParsePromptValue, which picks a TypedPromptValue, RangePromptValue or
 * PromptValueList from the flags and the type code. InitDefaultValues then fills the default list
 * and picks the first chosen value. Callers can replace the chosen value through SetChosenValues,
 * or through ParseFormulaValue and AssignSetValues, and read it back with GetChosenValue.
 * IsValueValid checks a value against the bounds, and .NET serialization is routed through the
 * IKVM Serialization helpers.
 */
using System.Text.RegularExpressions;
using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;
using java.io;
using java.lang;
using java.sql;
using java.util;
using javax.swing;
using Serializable = java.io.Serializable;

namespace com.solrivik.viewer
{
    /// <summary>
    /// Marked serializable for both .NET and Java. The icon field is excluded from .NET
    /// serialization, and every other field is written by the IKVM helpers in GetObjectData.
    /// </summary>
    [System.Serializable]
    [Implements(new[]
    {
        "java.io.Serializable"
    })]
    public class PromptData : java.lang.Object, System.Runtime.Serialization.ISerializable, Serializable.__Interface
    {
        // Read and written through CascadingParent. Assigning a non-null value there also clears
        // skipThisPrompt.
        private string cascadingParent;
        // Set from the constructor argument, but the main constructor forces it to true when no
        // default value survives parsing.
        private bool changeable;
        // Descriptions that run parallel to the default value strings. InitDefaultValues reads an
        // entry only when this array is at least as long as the value array and that entry is
        // non-null.
        internal string[] defaultDescs;
        // Vector of PromptValue with no duplicates, since InitDefaultValues checks contains before
        // adding. It can hold one null entry when ParsePromptValue returns null, for example for
        // an empty default on a multi-value prompt.
        private Vector defaultValues;
        // Copied into OnlyDescription on every value that ParsePromptValue builds.
        internal bool descOnly;
        private string description;
        private string displayName;
        private string editMask;

        [System.NonSerialized]
        internal Icon icon;

        internal bool informix;
        // Branches on multipleAllowed, isDiscrete and isRange are tested in that order in
        // ResetSetValues and ParsePromptValue, so multipleAllowed wins when several flags are set.
        internal bool isDiscrete;
        internal bool isRange;
        // The bounds are parsed with the same rules as default values. A null bound means no limit
        // on that side in IsValueValid, and for string prompts the bound values hold lengths
        // rather than text.
        internal PromptValue maxValue;
        internal PromptValue minValue;
        internal bool multipleAllowed;
        internal string name;
        // The current chosen value. It may be a single typed value, a range, a list, or null (for
        // no value).
        internal PromptValue setValues;
        internal bool skipThisPrompt;
        // Holds one of the type constants below. It selects the parsing branch, the validation
        // rule and the icon.
        internal int type;

        private const string PREFIX_FORMULA = "formula:";
        // Group 2 is the text after the second '#', so a name such as "#3#Region" gives "Region".
        private const string SUBREPORT_PROMPT_PATTERN = "^#(\\d+)#(.*)";
        private const string STRING_EMPTY = "";
        public const int UNKNOWN = -1;
        public const int NUMBER = 6;
        public const int CURRENCY = 7;
        public const int BOOLEAN = 8;
        public const int DATE = 9;
        public const int TIME = 10;
        public const int STRING = 11;
        public const int DATETIME = 15;
        public const int BINARY = 14;
        public const int RANGE = 128;
        public const int ARRAY = 256;

        // Builds an empty prompt that only records whether it is skipped. The default list starts
        // empty and every other field keeps its default value.
        public PromptData(bool b)
        {
            defaultValues = new Vector();
            skipThisPrompt = b;
        }

        // Parameters in order: name, display name, a suffix added to the display name,
        // description, default value strings, default descriptions, type code, the discrete,
        // range, multiple, changeable, descOnly and informix flags, edit mask, min text and max
        // text.
        public PromptData(string str1, string str2, string str3, string str4, string[] strarr1, string[] strarr2,
            int i, bool b1, bool b2, bool b3, bool b4, bool b5, bool b6, string str5, string str6, string str7)
        {
            defaultValues = new Vector();
            name = str1;
            // A non-empty suffix changes the display name only when the name matches the pattern.
            // Name "#1#Region" with suffix "Sales" displays as "Region (Sales)".
            if (str3 != null && str3.Length > 0)
            {
                Match matcher = Regex.Match(str1, SUBREPORT_PROMPT_PATTERN);
                if (matcher.Success)
                {
                    str2 = matcher.Groups[2].Value + " (" + str3 + ")";
                }
            }

            DisplayName = str2;
            SetDescription(str4);
            defaultDescs = strarr2;
            // Type and flags must be assigned before any call to ParsePromptValue below, because
            // parsing of the bounds and the defaults branches on them.
            type = i;
            isDiscrete = b1;
            isRange = b2;
            multipleAllowed = b3;
            SetChangeable(b4);
            descOnly = b5;
            informix = b6;
            SetEditMask(str5);
            if (str6 != null)
            {
                // Under the same flags, an empty or "null" bound can parse to null (multi-value
                // prompt, or a date or datetime range) or to an empty value object.
                minValue = ParsePromptValue(str6, "");
            }

            if (str7 != null)
            {
                maxValue = ParsePromptValue(str7, "");
            }

            // Needs type to be set, since the icon name is chosen from it.
            icon = ViewerUtils.GetImageIcon(GetIconName());
            // A binary prompt (type 14) is always skipped. So is a fixed, single-value prompt with
            // exactly one default, since the user has nothing to choose. The check runs before
            // defaults are parsed, on the raw string count.
            if (i == 14 || (!b4 && !multipleAllowed && strarr1 != null && strarr1.Length == 1))
            {
                skipThisPrompt = true;
            }

            // Any failure that maps to a java.lang.Exception is logged, and construction goes on
            // with whatever defaults were added so far. Other failures are rethrown.
            try
            {
                InitDefaultValues(strarr1, strarr2);
            }
            catch (System.Exception x)
            {
                Exception ex = ByteCodeHelper.MapException<Exception>(x, 0);
                if (ex == null)
                {
                    throw;
                }

                ViewerUtils.PrintStackTrace(ex);
            }

            // With no usable default, the prompt is made changeable even if the caller passed
            // false, so the user can still enter a value.
            if (GetDefaultValueList().size() == 0)
            {
                SetChangeable(true);
            }
        }

        public virtual string GetDescription()
        {
            return description;
        }

        // Hidden from the Java side; the value is set once in the main and copy constructors and
        // used by toString.
        [HideFromJava]
        public virtual string DisplayName
        {
            get => displayName;
            set => displayName = value;
        }

        public virtual bool IsDiscrete()
        {
            return isDiscrete;
        }

        public virtual bool IsMultipleAllowed()
        {
            return multipleAllowed;
        }

        public virtual bool IsRange()
        {
            return isRange;
        }

        internal virtual void SetDescription(string value)
        {
            description = value;
        }

        // Wraps a chosen value from the caller. A java.util.Date other than a Time is turned into
        // a Calendar, because date bounds and comparisons in IsValueValid cast to Calendar. An existing range
        // option is kept as is, and a Range becomes a range option of this prompt's type.
        private PromptValue ToPromptValue(object value)
        {
            // Keeping a Time as a Time lets time-of-day prompts (type 10) pass the cast to Time in
            // IsValueValid.
            if (value is java.util.Date && !(value is Time))
            {
                Calendar calendar = Calendar.getInstance();
                calendar.setTime((java.util.Date) value);
                value = calendar;
            }

            if (value is RangePromptValue)
            {
                return (RangePromptValue) value;
            }

            if (value is Range)
            {
                return new RangePromptValue((Range) value, type);
            }

            // Plain values take this prompt's description and type code.
            return new TypedPromptValue(value, GetDescription(), type);
        }

        // Splits on parentheses, commas and spaces, skips the label (ignoring case) and parses up
        // to count integers. "TIME(10, 30, 0)" with label "TIME" gives [10, 30, 0]. Missing
        // numbers stay 0, extra tokens are ignored, and a token that is not a number makes
        // Integer.parseInt throw NumberFormatException.
        private int[] ParseIntTokens(string value, string label, int count)
        {
            StringTokenizer tokenizer = new StringTokenizer(value, "(,) ", false);
            int[] result = new int[count];
            int index = 0;
            while (tokenizer.hasMoreTokens() && index < count)
            {
                string token = tokenizer.nextToken();
                if (!string.Equals(token, label, System.StringComparison.OrdinalIgnoreCase))
                {
                    result[index++] = Integer.parseInt(token);
                }
            }

            return result;
        }

        internal virtual void SetDefaultValues(Vector values)
        {
            defaultValues = values;
        }

        // Rebuilds the default list from raw strings and then picks the first chosen value. An
        // empty input array skips parsing and just resets the chosen value.
        private void InitDefaultValues(string[] values, string[] descs)
        {
            if (values.Length == 0)
            {
                ResetSetValues();
                return;
            }

            GetDefaultValueList().clear();
            int index = 0;
            while (index < values.Length)
            {
                string value = values[index];
                string desc = "";
                // Descriptions are used only when the description array covers every value, so a
                // shorter array leaves every description empty.
                if (descs != null && descs.Length >= values.Length && descs[index] != null)
                {
                    desc = descs[index];
                }

                try
                {
                    PromptValue promptValue = ParsePromptValue(value, desc);
                    // Duplicates are judged by PromptValue equality, so the same value listed
                    // twice is kept once with the first description.
                    if (!GetDefaultValueList().contains(promptValue))
                    {
                        GetDefaultValueList().add(promptValue);
                    }
                }
                catch (IllegalArgumentException ex)
                {
                    ViewerUtils.Error(Throwable.instancehelper_toString(ex));
                    ViewerUtils.Error("ignoring this default value: " + value);
                }

                index++;
            }

            // Works on a copy so that reading the defaults cannot be disturbed by changes to the
            // live list.
            Vector vector = (Vector) GetDefaultValueList().clone();
            // Multi-value prompts start with no chosen value. A single discrete prompt starts with
            // its first plain typed default, and a single range prompt with its first range
            // default. If neither flag is set, the chosen value is left as it was.
            if (IsMultipleAllowed())
            {
                setValues = null;
            }
            else if (vector.size() > 0)
            {
                if (IsDiscrete())
                {
                    Iterator iterator = ((AbstractList) vector).iterator();
                    while (iterator.hasNext())
                    {
                        PromptValue promptValue = (PromptValue) iterator.next();
                        if (promptValue is TypedPromptValue)
                        {
                            setValues = promptValue;
                            break;
                        }
                    }
                }
                else if (IsRange())
                {
                    Iterator iterator = ((AbstractList) vector).iterator();
                    while (iterator.hasNext())
                    {
                        PromptValue promptValue = (PromptValue) iterator.next();
                        if (promptValue is RangePromptValue)
                        {
                            setValues = promptValue;
                            break;
                        }
                    }
                }
            }
            else
            {
                ResetSetValues();
            }
        }

        // Gives the prompt an empty chosen value that fits its shape: null for multi-value
        // prompts, an empty typed value for discrete ones, an empty range, or an empty list
        // otherwise. Date and datetime ranges (types 9 and 15) get null instead of an empty range.
        private void ResetSetValues()
        {
            if (multipleAllowed)
            {
                setValues = null;
            }
            else if (isDiscrete)
            {
                setValues = new TypedPromptValue(type);
            }
            else if (isRange)
            {
                if (type == 9 || type == 15)
                {
                    setValues = null;
                }
                else
                {
                    setValues = new RangePromptValue(type);
                }
            }
            else
            {
                setValues = new PromptValueList(type);
            }
        }

        internal virtual PromptValue GetSetValues()
        {
            return setValues;
        }

        // Maps each known type code to an icon file name. Unknown codes, including -1, get the
        // fallback name.
        private string GetIconName()
        {
            switch (type)
            {
                case 6:
                    return "col_n.gif";
                case 7:
                    return "col_cur.gif";
                case 8:
                    return "col_b.gif";
                case 9:
                    return "col_d.gif";
                case 10:
                    return "col_t.gif";
                case 15:
                    return "col_dt.gif";
                case 11:
                    return "col_s.gif";
                case 14:
                    return "col_bin.gif";
                default:
                    return "col_unknown.gif";
            }
        }

        internal virtual string GetEditMask()
        {
            return editMask;
        }

        internal virtual Vector GetDefaultValueList()
        {
            return defaultValues;
        }

        internal virtual bool IsChangeable()
        {
            return changeable;
        }

        // Checks a value against minValue and maxValue, inclusive at both ends. A range is valid
        // when both its start and end are valid. A list is valid when every element is, and
        // checking stops at the first failure.
        internal virtual bool IsValueValid(PromptValue value)
        {
            if (value is RangePromptValue)
            {
                RangePromptValue range = (RangePromptValue) value;
                return IsValueValid((PromptValue) range.GetStart()) && IsValueValid((PromptValue) range.GetEnd());
            }

            if (value is PromptValueList && value.GetValue() != null)
            {
                bool valid = true;
                Vector values = (Vector) value.GetValue();
                Iterator iterator = ((AbstractList) values).iterator();
                while (valid && iterator.hasNext())
                {
                    PromptValue item = (PromptValue) iterator.next();
                    valid = IsValueValid(item);
                }

                return valid;
            }

            // An empty value is valid for multi-value prompts, or when the prompt has no bounds at
            // all.
            if (value == null || value.GetValue() == null)
            {
                if (multipleAllowed)
                {
                    return true;
                }

                return minValue == null && maxValue == null;
            }

            switch (type)
            {
                case 6:
                case 7:
                {
                    // Numbers and currency are compared as doubles. With min 1 and max 10, a value
                    // of 10 passes and 10.5 fails.
                    double number = ((Number) value.GetValue()).doubleValue();
                    double min = minValue != null
                        ? ((Number) minValue.GetValue()).doubleValue()
                        : double.NegativeInfinity;
                    double max = maxValue != null
                        ? ((Number) maxValue.GetValue()).doubleValue()
                        : double.PositiveInfinity;
                    return min <= number && number <= max;
                }
                case 9:
                case 15:
                {
                    Calendar date = (Calendar) value.GetValue();
                    Calendar minDate = null;
                    if (minValue != null)
                    {
                        minDate = (Calendar) minValue.GetValue();
                    }

                    Calendar maxDate = null;
                    if (maxValue != null)
                    {
                        maxDate = (Calendar) maxValue.GetValue();
                    }

                    // before and equals together give an inclusive test, so a date equal to a
                    // bound passes.
                    return (minDate == null || minDate.before(date) || minDate.equals(date)) &&
                           (maxDate == null || maxDate.after(date) || maxDate.equals(date));
                }
                case 10:
                {
                    Time time = (Time) value.GetValue();
                    Time minTime = null;
                    if (minValue != null)
                    {
                        minTime = (Time) minValue.GetValue();
                    }

                    Time maxTime = null;
                    if (maxValue != null)
                    {
                        maxTime = (Time) maxValue.GetValue();
                    }

                    return (minTime == null || minTime.before(time) || minTime.equals(time)) &&
                           (maxTime == null || maxTime.after(time) || maxTime.equals(time));
                }
                case 8:
                case 14:
                    // Boolean and binary values have no bounds to check.
                    return true;
                case 11:
                {
                    // For strings the bounds are parsed as numbers and limit the text length. With
                    // min "2" and max "5", "abc" (length 3) passes and "a" fails.
                    string text = (string) value.GetValue();
                    double minLength = minValue != null
                        ? Double.parseDouble((string) minValue.GetValue())
                        : double.NegativeInfinity;
                    double maxLength = maxValue != null
                        ? Double.parseDouble((string) maxValue.GetValue())
                        : double.PositiveInfinity;
                    return minLength <= text.Length && text.Length <= maxLength;
                }
                default:
                    return true;
            }
        }

        // Treats a null array as empty, so a null array equals a zero-length one. Elements are
        // compared in order with Equals.
        private static bool ArraysEqual(string[] first, string[] second)
        {
            if (first == null)
            {
                first = new string[0];
            }

            if (second == null)
            {
                second = new string[0];
            }

            if (first.Length != second.Length)
            {
                return false;
            }

            for (int index = 0; index < first.Length; index++)
            {
                if (!first[index].Equals(second[index]))
                {
                    return false;
                }
            }

            return true;
        }

        internal virtual void SetEditMask(string mask)
        {
            editMask = mask;
        }

        internal virtual void SetChangeable(bool value)
        {
            changeable = value;
        }

        // Turns one raw string into a PromptValue following this prompt's flags and type. Range
        // prompts first try to split on "to", and every other value is parsed as a single value of
        // the prompt's type. The descOnly flag is copied onto each result.
        internal virtual PromptValue ParsePromptValue(string value, string desc)
        {
            // An empty string or the word "null" (any case) yields the prompt's empty value, the
            // same shapes ResetSetValues uses, except that these carry the description and
            // descOnly flag.
            if (value == null || value.Length == 0 ||
                string.Equals(value, "null", System.StringComparison.OrdinalIgnoreCase))
            {
                if (multipleAllowed)
                {
                    return null;
                }

                if (isDiscrete)
                {
                    TypedPromptValue bound = new TypedPromptValue(null, desc, type);
                    bound.OnlyDescription = descOnly;
                    return bound;
                }

                if (isRange)
                {
                    if (type == 9 || type == 15)
                    {
                        return null;
                    }

                    RangePromptValue emptyRange = new RangePromptValue(type);
                    emptyRange.OnlyDescription = descOnly;
                    return emptyRange;
                }

                PromptValueList list = new PromptValueList(type);
                list.OnlyDescription = descOnly;
                return list;
            }

            if (isRange)
            {
                // String ranges are read token by token with delimiters kept, so quotes, spaces
                // and underscores arrive as separate tokens. Only text inside quotes is collected:
                // "'a'_to_'b'" gives start "a" and end "b", both not exclusive. A doubled quote
                // inside quotes adds one quote character.
                if (type == 11 && value.IndexOf("to", System.StringComparison.Ordinal) != -1)
                {
                    StringTokenizer tokenizer = new StringTokenizer(value, "\"' _", true);
                    bool inDoubleQuote = false;
                    bool inSingleQuote = false;
                    bool excludeLower = false;
                    string text = "";
                    RangePromptValue range = null;
                    string token = "";
                    try
                    {
                        while (tokenizer.hasMoreTokens())
                        {
                            // An empty token means the next token must be fetched. The branches
                            // below clear the token after using it, and the quote-closing branch
                            // keeps the token it looked ahead to, so that token is handled on the
                            // next pass.
                            if (token.Length == 0)
                            {
                                token = tokenizer.nextToken();
                            }
                            else if (!inDoubleQuote && !inSingleQuote)
                            {
                                if (token.Equals("\""))
                                {
                                    inDoubleQuote = true;
                                    token = "";
                                }
                                else if (token.Equals("'"))
                                {
                                    inSingleQuote = true;
                                    token = "";
                                }
                                else if (token.Equals("_"))
                                {
                                    // An underscore seen before "to" makes the start bound not
                                    // exclusive.
                                    excludeLower = true;
                                    token = "";
                                }
                                else if (token.Equals("to"))
                                {
                                    // Looks one token ahead: an underscore right after "to" makes
                                    // the end bound not exclusive, and a space or quote leaves it
                                    // exclusive.
                                    token = tokenizer.nextToken();
                                    range = new RangePromptValue(type);
                                    range.SetStartExclusive(!excludeLower);
                                    range.SetEndExclusive(!"_".Equals(token));
                                    range.SetStart(new TypedPromptValue(text, "", type));
                                    text = "";
                                }
                                else
                                {
                                    // Unquoted text outside quotes, such as spaces, is dropped.
                                    token = "";
                                }
                            }
                            else
                            {
                                if (inDoubleQuote && token.Equals("\""))
                                {
                                    token = tokenizer.nextToken();
                                    if (!token.Equals("\""))
                                    {
                                        inDoubleQuote = false;
                                        continue;
                                    }
                                }
                                else if (inSingleQuote && token.Equals("'"))
                                {
                                    token = tokenizer.nextToken();
                                    if (!token.Equals("'"))
                                    {
                                        inSingleQuote = false;
                                        continue;
                                    }
                                }

                                text = text + token;
                                token = "";
                            }
                        }
                    }
                    catch (NoSuchElementException ex)
                    {
                        ViewerUtils.Error(Throwable.instancehelper_toString(ex));
                    }
                    catch (System.Exception x)
                    {
                        StringIndexOutOfBoundsException ex =
                            ByteCodeHelper.MapException<StringIndexOutOfBoundsException>(x, 0);
                        if (ex == null)
                        {
                            throw;
                        }

                        ViewerUtils.Error(Throwable.instancehelper_toString(ex));
                    }

                    // When no "to" token appears outside quotes (for example in "'tomato'"), range
                    // stays null and the whole string falls through to single-value parsing.
                    if (range != null)
                    {
                        range.SetEnd(new TypedPromptValue(text, "", type));
                        if (desc != null)
                        {
                            range.Description = desc;
                        }

                        return range;
                    }
                }
                else if (type != 14 && type != 8)
                {
                    // Other range types split at the first "to". An underscore next to it makes
                    // that side not exclusive and is cut off before each half is parsed again on
                    // its own. "1_to_10" gives start "1" and end "10", both not exclusive; "1to10"
                    // gives the same bounds, both exclusive.
                    int toIndex = value.IndexOf("to", System.StringComparison.Ordinal);
                    if (toIndex != -1)
                    {
                        RangePromptValue range = new RangePromptValue(type);
                        if (desc != null)
                        {
                            range.Description = desc;
                        }

                        range.OnlyDescription = descOnly;
                        range.SetStartExclusive(value[toIndex - 1] != '_');
                        range.SetEndExclusive(value[toIndex + 2] != '_');
                        // Each half goes back through this method with the range flag still set,
                        // so it takes the single-value path below; the cast to TypedPromptValue
                        // assumes that path.
                        range.SetStart((TypedPromptValue) ParsePromptValue(
                            value.Substring(0, toIndex - (range.IsStartExclusive() ? 0 : 1)), ""));
                        range.SetEnd((TypedPromptValue) ParsePromptValue(
                            value.Substring(toIndex + (!range.IsEndExclusive() ? 3 : 2)), ""));
                        return range;
                    }
                }
            }

            // Type codes not handled by the switch below keep this empty typed value without a
            // description.
            PromptValue promptValue = new TypedPromptValue(type);
            switch (type)
            {
                case 6:
                case 7:
                    if (isRange)
                    {
                        // In range prompts the quoted markers map to infinities: "'<'" becomes
                        // positive infinity and "'>'" becomes negative infinity.
                        if ("'<'".Equals(value.Trim()))
                        {
                            promptValue = new TypedPromptValue(new Double(double.PositiveInfinity), desc, type);
                            break;
                        }

                        if ("'>'".Equals(value.Trim()))
                        {
                            promptValue = new TypedPromptValue(new Double(double.NegativeInfinity), desc, type);
                            break;
                        }
                    }

                    promptValue = new TypedPromptValue(new Double(value.Trim()), desc, type);
                    break;
                case 8:
                    // Boolean.valueOf gives true only for "true" in any case; anything else is
                    // false.
                    promptValue = new TypedPromptValue(Boolean.valueOf(value), desc, type);
                    break;
                case 9:
                {
                    int[] parts = ParseIntTokens(value, "DATE", 3);
                    Calendar calendar = Calendar.getInstance();
                    // Clearing first leaves the time fields at zero, so the value holds only the
                    // date.
                    calendar.clear();
                    // Calendar months start at zero, so the parsed month is lowered by one.
                    calendar.set(parts[0], parts[1] - 1, parts[2]);
                    promptValue = new TypedPromptValue(calendar, desc, type);
                    break;
                }
                case 10:
                {
                    int[] parts = ParseIntTokens(value, "TIME", 3);
                    // The three numbers are hour, minute and second.
                    promptValue = new TypedPromptValue(new Time(parts[0], parts[1], parts[2]), desc, type);
                    break;
                }
                case 15:
                {
                    int[] parts = ParseIntTokens(value, "DATETIME", 6);
                    Calendar calendar = Calendar.getInstance();
                    calendar.clear();
                    calendar.set(parts[0], parts[1] - 1, parts[2], parts[3], parts[4], parts[5]);
                    promptValue = new TypedPromptValue(calendar, desc, type);
                    break;
                }
                case 11:
                {
                    string text = value;
                    // A value wrapped in single quotes loses them, and each doubled quote inside
                    // becomes one: "'it''s'" becomes "it's". A value without both quotes is kept
                    // as is.
                    if (value.Length >= 2 && value[0] == '\'' && value[value.Length - 1] == '\'')
                    {
                        text = text.Substring(1, text.Length - 2);
                        for (int quoteIndex = text.IndexOf("''", 0, System.StringComparison.Ordinal);
                             quoteIndex != -1;
                             quoteIndex = text.IndexOf("''", quoteIndex + 1, System.StringComparison.Ordinal))
                        {
                            text = text.Substring(0, quoteIndex) + text.Substring(quoteIndex + 1);
                        }
                    }

                    promptValue = new TypedPromptValue(text, desc, type);
                    break;
                }
                case 14:
                    promptValue = new TypedPromptValue(value, desc, type);
                    break;
            }

            promptValue.OnlyDescription = descOnly;
            return promptValue;
        }

        // Parses a bracketed list such as "[1,2]" into a PromptValueList. Each element is parsed
        // by ParsePromptValue with no description.
        private PromptValueList ParseArrayValue(string value)
        {
            if (value.StartsWith("[", System.StringComparison.Ordinal))
            {
                value = value.Substring(1);
            }

            Vector vector = new Vector();
            // Delimiters are returned as tokens and added to the buffer, so each element string is
            // the buffer minus its final ',' or ']'.
            StringTokenizer tokenizer = new StringTokenizer(value, "[],'\"()", true);
            bool inDoubleQuote = false;
            bool inSingleQuote = false;
            bool inParenthesis = false;
            StringBuffer buffer = new StringBuffer();
            while (tokenizer.hasMoreTokens())
            {
                string token = tokenizer.nextToken();
                buffer.append(token);
                if (!inDoubleQuote && !inSingleQuote)
                {
                    if (token.Equals("\""))
                    {
                        inDoubleQuote = true;
                    }
                    else if (token.Equals("'"))
                    {
                        inSingleQuote = true;
                    }
                    else if (token.Equals("("))
                    {
                        inParenthesis = true;
                    }
                    else if (!inParenthesis)
                    {
                        if (!token.Equals("]") && !token.Equals(","))
                        {
                            continue;
                        }

                        // For "[1,2]" the leading bracket is removed, and then "1," yields "1" and
                        // "2]" yields "2". Text after the last ',' or ']' is never parsed.
                        vector.add(ParsePromptValue(buffer.substring(0, buffer.length() - 1), null));
                        buffer = new StringBuffer();
                    }
                    else if (token.Equals(")"))
                    {
                        inParenthesis = false;
                    }
                }
                else
                {
                    if (inDoubleQuote && token.Equals("\""))
                    {
                        inDoubleQuote = false;
                    }
                    else if (inSingleQuote && token.Equals("'"))
                    {
                        inSingleQuote = false;
                    }
                }
            }

            return new PromptValueList(vector, null, type);
        }

        // Copy constructor. The default list is a new shallow Vector clone, so adding or removing
        // defaults on the copy leaves the original list alone. Bounds, the chosen value and the
        // description array are shared by reference.
        public PromptData(PromptData pd)
        {
            defaultValues = new Vector();
            skipThisPrompt = pd.skipThisPrompt;
            name = pd.name;
            DisplayName = pd.DisplayName;
            SetDescription(pd.GetDescription());
            type = pd.type;
            isRange = pd.isRange;
            isDiscrete = pd.isDiscrete;
            multipleAllowed = pd.multipleAllowed;
            SetChangeable(pd.IsChangeable());
            descOnly = pd.descOnly;
            SetEditMask(pd.GetEditMask());
            minValue = pd.minValue;
            maxValue = pd.maxValue;
            setValues = pd.setValues;
            if (pd.GetDefaultValueList() != null)
            {
                SetDefaultValues((Vector) pd.GetDefaultValueList().clone());
            }

            defaultDescs = pd.defaultDescs;
            cascadingParent = pd.cascadingParent;
        }

        public virtual string GetName()
        {
            return name;
        }

        public virtual int GetType()
        {
            return type;
        }

        internal virtual void AssignSetValues(PromptValue value)
        {
            setValues = value;
        }

        // Accepts the user's selection. A Vector becomes a PromptValueList whose items are each
        // converted by ToPromptValue, and any other object is converted directly.
        public virtual void SetChosenValues(object obj)
        {
            if (obj is Vector)
            {
                Vector vector = (Vector) obj;
                Iterator iterator = ((AbstractList) vector).iterator();
                Vector values = new Vector();
                while (iterator.hasNext())
                {
                    values.add(ToPromptValue(iterator.next()));
                }

                setValues = new PromptValueList(values, GetDescription(), type);
            }
            else
            {
                setValues = ToPromptValue(obj);
            }
        }

        public override string toString()
        {
            return DisplayName;
        }

        public virtual Icon GetIcon()
        {
            return icon;
        }

        // Returns null when nothing is chosen; otherwise returns the SQL-typed form of the chosen
        // value.
        public virtual object GetChosenValue()
        {
            PromptValue promptValue = GetSetValues();
            if (promptValue == null)
            {
                return null;
            }

            return promptValue.GetSQLTypedValue();
        }

        // Returns a new Vector of SQL-typed default values in list order. A null default stays a
        // null entry.
        public virtual Vector GetDefaultValues()
        {
            Vector vector = new Vector();
            Iterator iterator = ((AbstractList) GetDefaultValueList()).iterator();
            while (iterator.hasNext())
            {
                PromptValue promptValue = (PromptValue) iterator.next();
                if (promptValue != null)
                {
                    vector.add(promptValue.GetSQLTypedValue());
                }
                else
                {
                    vector.add(promptValue);
                }
            }

            return vector;
        }

        // Compares the prompt's definition and its defaults, but not the chosen value, display
        // name, icon, cascading parent or informix flag. Two prompts that differ only in the
        // user's selection are therefore equal.
        public override bool equals(object obj)
        {
            if (!(obj is PromptData))
            {
                return false;
            }

            PromptData promptData = (PromptData) obj;
            return promptData.IsChangeable() == IsChangeable() && promptData.descOnly == descOnly &&
                   promptData.isDiscrete == isDiscrete &&
                   promptData.isRange == isRange &&
                   promptData.multipleAllowed == multipleAllowed &&
                   promptData.skipThisPrompt == skipThisPrompt &&
                   ArraysEqual(defaultDescs, promptData.defaultDescs) &&
                   GetDefaultValueList().equals(promptData.GetDefaultValueList()) &&
                   string.Equals(promptData.GetDescription(), GetDescription()) &&
                   string.Equals(promptData.GetEditMask(), GetEditMask()) &&
                   ((promptData.maxValue == maxValue) ||
                    Object.Equals(promptData.maxValue, maxValue)) &&
                   ((promptData.minValue == minValue) ||
                    Object.Equals(promptData.minValue, minValue)) &&
                   string.Equals(promptData.name, name) && promptData.type == type;
        }

        // Hashes one string built from the same fields equals compares. Null fields add the text
        // "null", and defaults and descriptions are joined in order.
        public override int hashCode()
        {
            StringBuffer valuesBuffer = new StringBuffer();
            if (GetDefaultValueList() != null)
            {
                Iterator iterator = ((AbstractList) GetDefaultValueList()).iterator();
                while (iterator.hasNext())
                {
                    valuesBuffer.append(java.lang.String.valueOf(iterator.next()));
                }
            }

            StringBuffer descsBuffer = new StringBuffer();
            if (defaultDescs != null)
            {
                for (int index = 0; index < defaultDescs.Length; index++)
                {
                    descsBuffer.append(defaultDescs[index]);
                }
            }

            string s = name + type + minValue + maxValue + GetEditMask() + GetDescription() + valuesBuffer.toString() +
                       descsBuffer.toString() + multipleAllowed + skipThisPrompt + isRange + isDiscrete +
                       descOnly +
                       IsChangeable();
            return java.lang.String.instancehelper_hashCode(s);
        }

        // Builds a line to append to prompt text, starting with a newline. String prompts show
        // their length limits on two lines, and other prompts show min and max on one line
        // separated by two spaces.
        internal virtual string GetMinMaxText()
        {
            if (type == 11)
            {
                return "\n" + com.solrivik.viewer.i18n.Localizer.GetString("prompt.minString") + ": " +
                       PromptValue.GetValueStringOrNone(minValue) + "\n" +
                       com.solrivik.viewer.i18n.Localizer.GetString("prompt.maxString") + ": " +
                       PromptValue.GetValueStringOrNone(maxValue);
            }

            return "\n" + com.solrivik.viewer.i18n.Localizer.GetString("min") + ": " + PromptValue.GetValueStringOrNone(minValue) +
                   "  " +
                   com.solrivik.viewer.i18n.Localizer.GetString("max") + ": " + PromptValue.GetValueStringOrNone(maxValue);
        }

        // Assigning a parent forces the prompt to be shown by clearing skipThisPrompt. Assigning
        // null does not bring back the skip flag.
        [HideFromJava]
        public virtual string CascadingParent
        {
            get => cascadingParent;
            set
            {
                if (value != null)
                {
                    skipThisPrompt = false;
                }

                cascadingParent = value;
            }
        }

        // Parses a value given as formula text. A leading "formula:" prefix is removed, "[]" gives
        // an empty list, text starting with "[" is read as an array, and anything else is parsed
        // as a single value without a description.
        internal virtual PromptValue ParseFormulaValue(string value)
        {
            if (value.Trim().StartsWith("formula:", System.StringComparison.Ordinal))
            {
                value = value.Trim().Substring("formula:".Length);
            }

            if ("[]".Equals(value.Trim()))
            {
                return new PromptValueList(new Vector(), null, type);
            }

            if (value.Trim().StartsWith("[", System.StringComparison.Ordinal))
            {
                return ParseArrayValue(value);
            }

            PromptValue promptValue;
            try
            {
                promptValue = ParsePromptValue(value, null);
            }
            catch (System.Exception x)
            {
                // A failure that maps to a Java exception is logged with its stack trace and
                // yields null, meaning no chosen value. Other failures are rethrown.
                Exception ex = ByteCodeHelper.MapException<Exception>(x, 0);
                if (ex == null)
                {
                    throw;
                }

                ViewerUtils.Debug("setting prompt value " + value + " caused a problem:");
                Throwable.instancehelper_printStackTrace(ex, ViewerUtils.GetLogStream());
                ViewerUtils.Debug("...defaulting to no set value.");
                return null;
            }

            return promptValue;
        }

        // Writes the object's fields through the IKVM runtime Serialization helper, which bridges
        // Java serialization onto .NET ISerializable.
        [HideFromJava]
        [System.Security.SecurityCritical]
        protected virtual void GetObjectData(System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
        {
            Serialization.writeObject(this, info);
        }

        // The explicit interface method forwards to the protected virtual one, so subclasses can
        // override serialization.
        void System.Runtime.Serialization.ISerializable.GetObjectData(
            System.Runtime.Serialization.SerializationInfo p0,
            System.Runtime.Serialization.StreamingContext p1)
        {
            GetObjectData(p0, p1);
        }

        // Deserialization constructor; it fills the fields back in through the same helper.
        [HideFromJava]
        protected PromptData(System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
        {
            Serialization.readObject(this, info);
        }
    }
}
