/*
 * Attaches live input checking to a Swing text component, optionally paired with a combo box. The
 * public constructor picks a java.text Format from the prompt type and a US-locale flag, then
 * registers the instance as document, focus, action and popup-menu listener. Edits, combo
 * selections and focus gains then run Validate. Validate reads the value through GetValue, parses
 * and re-formats it, and shows a floating popup with the interpreted value, an incomplete-input
 * warning or an error, tinting the component to match. One Swing timer hides the popup after five
 * seconds, and Unregister detaches the listeners and restores the original background.
 */
using IKVM.Attributes;

using com.solrivik.viewer.i18n;

using ikvm.@internal;

using java.awt.@event;
using java.lang;
using java.lang.reflect;
using java.text;
using java.util;

using javax.swing;
using javax.swing.@event;
using javax.swing.text;

namespace com.solrivik.viewer
{
    /// <summary>
    /// The instance is its own listener for all four event kinds, so one object holds both the
    /// popup state and the validation state for one component.
    /// </summary>
    [SourceFile("SourceFile")]
    [Implements(new string[] {
    "java.awt.event.ActionListener", 
    "java.awt.event.FocusListener", 
    "javax.swing.event.DocumentListener", 
    "javax.swing.event.PopupMenuListener"})]
    public class RealtimeValidationPopup : Object, EventListener, ActionListener, PopupMenuListener, DocumentListener, FocusListener
    {
        // Background put on the component itself by ShowErrorPopup; the static constructor gives
        // it the same value as POPUP_BGCOLOR_ERROR.
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
        public static java.awt.Color LAYOUT_ERROR_BACKGROUND;

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
        public static java.awt.Color POPUP_BGCOLOR_ERROR;

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
        public static java.awt.Color POPUP_BGCOLOR_INCOMPLETE;

        // Used for the interpreted-value popup and as the component background after a valid or
        // unchecked value.
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
        public static java.awt.Color POPUP_BGCOLOR_NORMAL;

        // Selects the Format: ConfigureFormat and Validate reduce it modulo 128 (6 and 7 numbers,
        // 9 date, 15 date-time, 10 time), while GetFormatHint compares the raw value.
        private int promptType;

        private JComponent component;

        // Set by the error and incomplete paths and cleared after a successful parse; WrapMessage
        // reads it to choose HTML wrapping or the interpreted-as message.
        private bool isError;

        private Popup popup;

        private JLabel messageLabel;

        private JPanel popupPanel;

        // While true, ShowPopup reuses popupLocation instead of the location it was given, so
        // consecutive messages appear in one place; HidePopup clears it.
        private bool popupShown;

        private java.awt.Point popupLocation;

        // Optional paired combo box whose selected item can stand in for the typed text; null for
        // a plain text field.
        private JComboBox comboBox;

        private bool useUsLocale;

        // When enabled, Validate also constructs an instance of classType from the text through a
        // single-String constructor, so a throwing constructor counts as invalid input.
        private bool checkClassType;

        private Class classType;

        private Constructor constructor;

        private Class[] constructorParameterTypes;

        // Captured at construction, before any validation tint, and restored by Unregister.
        private java.awt.Color originalBackground;

        private Format format;

        // Loaded lazily and shared by all instances; the String class also fills
        // constructorParameterTypes.
        internal static Class StringClassCache;

        internal static Class ObjectClassCache;

        // Calls actionPerformed on this instance when it fires; its source is not a JComboBox, so
        // that call hides the popup.
        private javax.swing.Timer timer;

        // Milliseconds a popup stays up without a new message; ShowPopup restarts the count on
        // each showing.
        private const int PopupTimeout = 5000;

        // Created lazily by GetCallerId and passed to the reflective class and constructor
        // lookups.
        private static CallerID callerId;

        public static void Touch() 
        {
        }

        // If the prompt type yields no Format, this returns before any listener is attached and
        // leaves component null, so Unregister then does nothing. The document listener covers
        // typing, while the combo box listeners cover selections and list opening.
        public RealtimeValidationPopup(JTextComponent jtc, JComboBox jcb, int i, bool b) : 
            this(i)
        {
            useUsLocale = b;
            // Runs after useUsLocale is assigned, so the format is chosen with the given locale
            // flag.
            this.ConfigureFormat();
            if (this.format == null)
            {
                return;
            }
            jtc.getDocument().addDocumentListener(this);
            if (jcb != null)
            {
                jcb.addActionListener(this);
                jcb.addPopupMenuListener(this);
                comboBox = jcb;
            }
            component = jtc;
            component.addFocusListener(this);
            this.originalBackground = component.getBackground();
        }

        // Can be called when nothing is shown. The Popup object is hidden but kept, popupShown is
        // reset so the next ShowPopup captures a fresh location, and the timeout stops.
        public virtual void HidePopup()
        {
            if (popup != null)
            {
                popup.hide();
            }
            popupShown = false;
            if (timer.isRunning())
            {
                timer.stop();
            }
        }

        // Builds what every instance needs regardless of format: the label inside a raised-bevel
        // panel, a click listener that closes it, and the timer with this instance as its
        // listener.
        private RealtimeValidationPopup(int type)
        {
            if (StringClassCache == null)
            {
                StringClassCache = LoadClass("java.lang.String");
            }
            constructorParameterTypes = new Class[] { StringClassCache };
            promptType = type;
            messageLabel = new JLabel();
            popupPanel = new JPanel();
            popupPanel.setOpaque(true);
            popupPanel.add(messageLabel);
            popupPanel.addMouseListener(new PopupCloseOnClick(this));
            popupPanel.setBorder(BorderFactory.createBevelBorder(javax.swing.border.BevelBorder.RAISED, java.awt.Color.GRAY, java.awt.Color.BLACK));
            timer = new javax.swing.Timer(PopupTimeout, this);
        }

        // Returns an Object, which may be a PromptValue that Validate treats specially. With a
        // combo box, the typed text wins only when the box is editable and its selected item's
        // string differs. Example: an editable box with "abc" selected and "12" typed returns
        // "12"; with "abc" typed it returns the selected item itself.
        private object GetValue()
        {
            if (component is JPasswordField)
            {
                return String.newhelper(((JPasswordField)component).getPassword());
            }
            if (component is JTextComponent)
            {
                string text = ((JTextComponent)component).getText();
                if (comboBox == null)
                {
                    return text;
                }
                object selected = comboBox.getSelectedItem();
                if (component != null && comboBox.isEditable() && selected != null)
                {
                    string selectedText = Object.instancehelper_toString(selected);
                    if (!String.instancehelper_equals(selectedText, text))
                    {
                        return text;
                    }
                }
                // An empty string gives Validate a non-null value to turn into text.
                if (selected == null)
                {
                    selected = "";
                }
                return selected;
            }
            if (component is JComboBox)
            {
                return ((JComboBox)component).getSelectedItem();
            }
            return null;
        }

        // Anchors the popup at the component's lower-left corner on screen. isError is set before
        // ShowPopup so WrapMessage wraps the message in HTML instead of the interpreted-as text.
        public virtual void ShowErrorPopup()
        {
            java.awt.Point location = component.getLocationOnScreen();
            location.y += component.getHeight();
            isError = true;
            string message = Localizer.GetString("prompt.invalid_input");
            message = new StringBuffer().append(message).append(GetFormatHint()).toString();
            ShowPopup(message, POPUP_BGCOLOR_ERROR, location);
            component.setBackground(LAYOUT_ERROR_BACKGROUND);
            component.invalidate();
        }

        // Same steps as ShowErrorPopup, but with the incomplete message, and the component takes
        // the incomplete popup color rather than the layout error color.
        public virtual void ShowIncompletePopup()
        {
            java.awt.Point location = component.getLocationOnScreen();
            location.y += component.getHeight();
            isError = true;
            string message = Localizer.GetString("prompt.incomplete_input");
            message = new StringBuffer().append(message).append(GetFormatHint()).toString();
            ShowPopup(message, POPUP_BGCOLOR_INCOMPLETE, location);
            component.setBackground(POPUP_BGCOLOR_INCOMPLETE);
            component.invalidate();
        }

        // A Swing Popup is disposed by hide, so each showing takes a fresh one from the shared
        // PopupFactory at the chosen location.
        private void ShowPopup(string message, java.awt.Color background, java.awt.Point location)
        {
            message = WrapMessage(message);
            messageLabel.setText(message);
            popupPanel.setBackground(background);
            if (!popupShown)
            {
                popupLocation = location;
            }
            else
            {
                location = popupLocation;
            }
            // HidePopup resets popupShown and stops the timer; both are set again below.
            if (popup != null)
            {
                HidePopup();
            }
            popup = PopupFactory.getSharedInstance().getPopup(component, popupPanel, location.x, location.y);
            popup.show();
            popupShown = true;
            // Restarting resets the five-second countdown, so the popup stays while new messages
            // keep arriving.
            if (timer.isRunning())
            {
                timer.restart();
            }
            else
            {
                timer.start();
            }
        }

        // Decides whether text that failed the full parse fits some part of the date pattern.
        // Every contiguous substring of the pattern, shortest first, is tried as its own
        // SimpleDateFormat. The text matches when it round-trips through one of them. Example:
        // with pattern dd.MM.yyyy and text "12", sub-pattern "dd" parses and formats back to "12",
        // so the result is true. Number formats never match, so their failures show the error
        // popup.
        private bool IsPartialMatch(Format dateFormat, string text)
        {
            bool matched = false;
            if (dateFormat is FallbackFormatter)
            {
                // Only the primary format of a FallbackFormatter is examined.
                dateFormat = ((FallbackFormatter)dateFormat).GetPrimaryFormat();
            }
            if (dateFormat is SimpleDateFormat)
            {
                SimpleDateFormat simpleFormat = (SimpleDateFormat)dateFormat;
                string pattern = simpleFormat.toPattern();
                for (int length = 1; length <= String.instancehelper_length(pattern); length++)
                {
                    for (int start = 0; start <= String.instancehelper_length(pattern) - length; start++)
                    {
                        string subPattern = String.instancehelper_substring(pattern, start, start + length);
                        SimpleDateFormat partialFormat = new SimpleDateFormat(subPattern);
                        try
                        {
                            java.util.Date date = partialFormat.parse(text);
                            string formatted = partialFormat.format(date);
                            // Comparing with zeros removed lets leading zeros differ. Example:
                            // text "5" under "MM" formats as "05", and "05" without zeros equals
                            // "5".
                            string textWithoutZeros = String.instancehelper_replaceAll(text, "0", "");
                            string formattedWithoutZeros = String.instancehelper_replaceAll(formatted, "0", "");
                            if (String.instancehelper_equals(text, formatted) || String.instancehelper_equals(textWithoutZeros, formatted) || String.instancehelper_equals(text, formattedWithoutZeros) || String.instancehelper_equals(textWithoutZeros, formattedWithoutZeros))
                            {
                                matched = true;
                                // Exits only the inner loop; the outer loop keeps trying longer
                                // sub-patterns, but matched stays true.
                                break;
                            }
                        }
                        catch (java.lang.Exception)
                        {
                        }
                    }
                }
            }
            return matched;
        }

        // Password fields are never checked or tinted.
        private void Validate()
        {
            if (component is JPasswordField)
            {
                return;
            }
            object value = GetValue();
            string text = Object.instancehelper_toString(value);
            // Checks run only for an enabled, showing component with non-empty text, not while a
            // combo list is open, and not for a lone "-" in a numeric prompt. That sign alone
            // would fail parsing while a negative number is being typed. Example: type 135 reduces
            // to 7, so "-" is accepted there too.
            bool mustCheck = component.isEnabled() && component.isShowing() && String.instancehelper_length(Object.instancehelper_toString(value)) != 0
                && !(component is JComboBox && ((JComboBox)component).isPopupVisible())
                && !((promptType % 128 == 6 || promptType % 128 == 7) && String.instancehelper_equals(text, "-"));
            if (!mustCheck)
            {
                // Disabled components get the look-and-feel disabled background, others the normal
                // one, and any popup is hidden.
                if (!component.isEnabled())
                {
                    component.setBackground(UIManager.getDefaults().getColor("TextField.disabledBackground"));
                }
                else
                {
                    component.setBackground(POPUP_BGCOLOR_NORMAL);
                }
                HidePopup();
                return;
            }
            try
            {
                // A description-only PromptValue is not checked. One with a non-empty description
                // is parsed from GetValueString rather than its toString form.
                if (value is PromptValue)
                {
                    PromptValue promptValue = (PromptValue)value;
                    if (promptValue.OnlyDescription)
                    {
                        HidePopup();
                        return;
                    }
                    string description = promptValue.Description;
                    if (description != null && String.instancehelper_length(description) > 0)
                    {
                        text = promptValue.GetValueString();
                    }
                }
                // Any exception from parsing, formatting or the reflective construction falls to
                // the catch below.
                object parsed = format.parseObject(text);
                string formatted = format.format(parsed);
                if (checkClassType && classType != null)
                {
                    if (ObjectClassCache == null)
                    {
                        ObjectClassCache = LoadClass("java.lang.Object");
                    }
                    // Object offers no String constructor, so the field is switched to String for
                    // this and later checks.
                    if (classType == ObjectClassCache)
                    {
                        if (StringClassCache == null)
                        {
                            StringClassCache = LoadClass("java.lang.String");
                        }
                        classType = StringClassCache;
                    }
                    // The built instance is discarded; only whether construction throws matters.
                    constructor = classType.getConstructor(constructorParameterTypes, GetCallerId());
                    constructor.newInstance(new object[] { text }, GetCallerId());
                }
                isError = false;
                // When re-formatting reproduces the text exactly, nothing is shown. Otherwise the
                // popup shows how the input was read. Example: under the US number format, "1000"
                // formats as "1,000".
                if (String.instancehelper_equals(formatted, text))
                {
                    HidePopup();
                }
                else
                {
                    java.awt.Point location = component.getLocationOnScreen();
                    location.y += component.getHeight();
                    ShowPopup(formatted, POPUP_BGCOLOR_NORMAL, location);
                }
                component.invalidate();
                component.setBackground(POPUP_BGCOLOR_NORMAL);
            }
            catch (java.lang.Exception)
            {
                // Text that fits part of the date pattern gets the milder incomplete popup;
                // anything else gets the error popup.
                if (IsPartialMatch(format, text))
                {
                    ShowIncompletePopup();
                }
                else
                {
                    ShowErrorPopup();
                }
            }
        }

        // Takes the pattern from the PromptValue formats for raw types 9, 15 and 10 when they are
        // SimpleDateFormat instances. Raw types 6 and 7 give a number hint, and any other type
        // gives an empty string.
        private string GetFormatHint()
        {
            Format dateFormat;
            switch (promptType)
            {
                case 9:
                    dateFormat = PromptValue.DATEFORMAT;
                    break;
                case 15:
                    dateFormat = PromptValue.DATETIMEFORMAT;
                    break;
                case 10:
                    dateFormat = PromptValue.TIMEFORMAT;
                    break;
                default:
                    dateFormat = null;
                    break;
            }
            if (dateFormat is SimpleDateFormat)
            {
                return Localizer.FormatMessage("prompt.format_must_be", ((SimpleDateFormat)dateFormat).toPattern());
            }
            if (promptType == 6 || promptType == 7)
            {
                return Localizer.GetString("prompt.expected_number");
            }
            return "";
        }

        // Resets format first, so an unknown type leaves it null, which makes the public
        // constructor skip registration. The US variants use short date, short date with medium
        // time, and medium time styles.
        private void ConfigureFormat()
        {
            format = null;
            switch (promptType % 128)
            {
                case 6:
                case 7:
                    format = (!useUsLocale ? PromptValue.NUMBERFORMAT : NumberFormat.getInstance(Locale.US));
                    break;
                case 9:
                    if (useUsLocale)
                    {
                        format = DateFormat.getDateInstance(DateFormat.SHORT, Locale.US);
                    }
                    else
                    {
                        format = PromptValue.DATEFORMAT;
                    }
                    break;
                case 15:
                    if (useUsLocale)
                    {
                        format = DateFormat.getDateTimeInstance(DateFormat.SHORT, DateFormat.MEDIUM, Locale.US);
                    }
                    else
                    {
                        format = PromptValue.DATETIMEFORMAT;
                    }
                    break;
                case 10:
                    if (useUsLocale)
                    {
                        format = DateFormat.getTimeInstance(DateFormat.MEDIUM, Locale.US);
                    }
                    else
                    {
                        format = PromptValue.TIMEFORMAT;
                    }
                    break;
                default:
                    return;
            }
        }

        // Turns the checked ClassNotFoundException into NoClassDefFoundError carrying the same
        // message, so callers need no handler.
        internal static Class LoadClass(string className)
        {
            try
            {
                return Class.forName(className, GetCallerId());
            }
            catch (ClassNotFoundException e)
            {
                throw new NoClassDefFoundError(e.getMessage());
            }
        }

        // Error and incomplete texts are enclosed in html tags so the JLabel renders their markup.
        // An accepted value is placed into the localized interpreted-as message instead.
        private string WrapMessage(string message)
        {
            if (isError)
            {
                message = new StringBuffer().append("<html>").append(message).append("</html>").toString();
            }
            else
            {
                message = Localizer.FormatMessage("prompt.interpreted_as", message);
            }
            return message;
        }

        // Read by the next Validate call, which may replace an Object class with String.
        public virtual void SetCheckClassType(bool b, Class c)
        {
            checkClassType = b;
            classType = c;
        }

        // Re-derives format from the new type and the locale flag fixed at construction; listener
        // registration is not changed.
        public virtual void SetPromptType(int i)
        {
            promptType = i;
            ConfigureFormat();
        }

        // Removes the listeners from the component and the paired combo box and puts back the
        // background captured at construction.
        public virtual void Unregister()
        {
            if (component == null)
            {
                return;
            }
            if (component is JTextField)
            {
                ((JTextField)component).getDocument().removeDocumentListener(this);
            }
            else if (component is JComboBox)
            {
                ((JComboBox)component).removeActionListener(this);
                ((JComboBox)component).removePopupMenuListener(this);
            }
            component.removeFocusListener(this);
            if (comboBox != null)
            {
                comboBox.removeActionListener(this);
                comboBox.removePopupMenuListener(this);
            }
            component.setBackground(originalBackground);
        }

        public virtual bool IsPopupError()
        {
            return isError;
        }

        // Every kind of document change re-runs the full validation.
        public virtual void changedUpdate(DocumentEvent de)
        {
            Validate();
        }

        public virtual void insertUpdate(DocumentEvent de)
        {
            Validate();
        }

        public virtual void removeUpdate(DocumentEvent de)
        {
            Validate();
        }

        // Both combo box selections and timer ticks arrive here; only the combo events
        // re-validate.
        public virtual void actionPerformed(ActionEvent ae)
        {
            if (ae.getSource() is JComboBox)
            {
                Validate();
            }
            else
            {
                HidePopup();
            }
        }

        // Re-checks on focus gain, so the popup reappears when the user returns to a field with
        // pending input.
        public virtual void focusGained(java.awt.@event.FocusEvent fe)
        {
            Validate();
        }

        public virtual void focusLost(java.awt.@event.FocusEvent fe)
        {
            HidePopup();
        }

        public virtual void popupMenuCanceled(PopupMenuEvent pme)
        {
        }

        public virtual void popupMenuWillBecomeInvisible(PopupMenuEvent pme)
        {
        }

        // The popup is hidden when the combo list opens, and Validate also skips while the list is
        // visible.
        public virtual void popupMenuWillBecomeVisible(PopupMenuEvent pme)
        {
            HidePopup();
        }

        // Replaces the format directly, without re-deriving it from the prompt type or touching
        // listener registration.
        public virtual void SetFormat(Format f)
        {
            this.format = f;
        }

        // The error popup and the error layout background share one value; the normal and
        // incomplete colors are separate.
        static RealtimeValidationPopup()
        {
            POPUP_BGCOLOR_NORMAL = new java.awt.Color(255, 255, 225);
            POPUP_BGCOLOR_ERROR = new java.awt.Color(1f, 0.7f, 0.7f);
            POPUP_BGCOLOR_INCOMPLETE = new java.awt.Color(255, 227, 119);
            LAYOUT_ERROR_BACKGROUND = new java.awt.Color(1f, 0.7f, 0.7f);
        }

        // One CallerID is created on first use and shared by every instance.
        private static CallerID GetCallerId()
        {
            if (callerId == null)
            {
                callerId = new CallerIdImpl();
            }
            return callerId;
        }

        private sealed class CallerIdImpl : CallerID
        {
            internal CallerIdImpl()
            {
            }
        }
    }
}
