/*
 * Static helpers for the viewer: timestamped logging to a replaceable stream, opening documents
 * and mail links, URL and HTML escaping, cached image loading, user preferences, font replacement
 * and checks that a pair of values forms a valid range. All state is static. The static
 * constructor fills the hex table, flags, image cache and log stream, and later calls read or
 * replace that state: SetLogStream redirects every log method, and SetVersionInfo feeds
 * GetProtocolVersion, GetCCVersion and the outdated-protocol message. UseDesktopMethod returns
 * false when it skips or fails the desktop API, while ShowDocumentOldMethod and ShowMailOldMethod
 * launch platform commands chosen by GetOperatingSystem. Reflective lookups go through LoadClass
 * and a lazily created caller identity, and the loaded classes are cached in static fields.
 */
using ikvm.@internal;
using java.awt;
using java.awt.@event;
using java.awt.image;
using java.io;
using java.lang;
using java.lang.reflect;
using java.net;
using java.security;
using java.text;
using java.util;
using java.util.prefs;
using java.util.regex;
using javax.swing;

namespace com.solrivik.viewer
{
    public class ViewerUtils : object
    {
        /// <summary>
        /// Set by the static constructor to the same value as DEFAULT_FLAGS_VALUE; it is internal
        /// and writable, so other code may change it later.
        /// </summary>
        internal static int DefaultFlags;

        /// <summary>
        /// Turned on by the static constructor and never cleared here; it gates only Debug, so Log
        /// and Error print whatever its value.
        /// </summary>
        private static bool debug;

        /// <summary>
        /// Lazy cache for LoadClass("java.lang.String"), filled on first use by the Mac branch of
        /// ShowDocumentOldMethod; no lock guards it, so two threads may both load it, which is
        /// harmless.
        /// </summary>
        internal static Class StringClass;

        /// <summary>
        /// Last value passed to SetProtocolOutdated; SetProtocolOutdated reads it so the warning is
        /// logged only on a change from false to true.
        /// </summary>
        private static bool protocolmismatch;

        /// <summary>
        /// Lowercase hex digits indexed by a 4-bit value, used by Encode to write %XX escapes.
        /// </summary>
        private static readonly char[] HEX;

        /// <summary>
        /// Set by the static constructor and otherwise untouched in this class.
        /// </summary>
        internal static int ExtraFlags;

        /// <summary>
        /// Null until SetVersionInfo receives a non-null second argument; GetCCVersion returns it
        /// unchanged.
        /// </summary>
        private static string CC_VERSION;

        /// <summary>
        /// Null until SetVersionInfo receives a non-null first argument; it also appears in the
        /// SetProtocolOutdated debug message.
        /// </summary>
        private static string PROTOCOL_VERSION;

        /// <summary>
        /// Major.minor runtime version parsed once in the static constructor; it stays 0.0 if
        /// parsing fails.
        /// </summary>
        private static double JAVA_VERSION;

        /// <summary>
        /// Maps the name passed to GetImageIcon, not the resolved resource path, to the loaded
        /// icon. Nothing in this class removes entries, and blank fallback icons are never stored.
        /// </summary>
        private static readonly Hashtable IMAGE_CACHE;

        /// <summary>
        /// One formatter shared by Debug and Log. Each locks on it before formatting because
        /// SimpleDateFormat is not safe for concurrent use. The pattern has no year.
        /// </summary>
        private static readonly SimpleDateFormat debugFormat;

        /// <summary>
        /// Frame managed by GetOrCreateFrame; it is internal, so other code can also read or
        /// replace it.
        /// </summary>
        internal static Frame SharedFrame;

        /// <summary>
        /// Label printed before the server version by LogServerVersion.
        /// </summary>
        private static string prefix;

        /// <summary>
        /// False until LogServerVersion has printed once, then true, so the server version is
        /// printed at most once per run.
        /// </summary>
        private static bool serverinfofirsttime;

        /// <summary>
        /// Lazy cache for this class's own Class object; GetImageIcon resolves image resources
        /// relative to it.
        /// </summary>
        internal static Class ViewerClass;

        /// <summary>
        /// Lazy cache for the class whose package chooses the user preferences root in
        /// GetRootPreferences.
        /// </summary>
        internal static Class ReportViewerClass;

        /// <summary>
        /// Destination for every log method. It starts as the process standard output; setting it
        /// to null makes Debug, Log, Error, PrintStackTrace, LogServerVersion and LogClientData
        /// print nothing.
        /// </summary>
        private static PrintStream @out;

        /// <summary>
        /// Codes returned by GetOperatingSystem; LINUX is also the result for any system that is
        /// neither Windows nor Mac.
        /// </summary>
        public const int LINUX = 0;

        public const int WINDOWS = 1;

        public const int MAC = 2;

        /// <summary>
        /// Windows URLs longer than this many characters are cut to this length before launch in
        /// ShowDocumentOldMethod.
        /// </summary>
        public const int MAX_URL_LENGTH = 1024;

        /// <summary>
        /// Prefix for Log lines; Log closes the bracket after a timestamp.
        /// </summary>
        private const string INFO = "[Viewer,INFO,";

        /// <summary>
        /// Same value the static constructor assigns to DefaultFlags.
        /// </summary>
        private const int DEFAULT_FLAGS_VALUE = 50331648;

        private const string DEBUG = "[Viewer,DEBUG,";

        /// <summary>
        /// Error lines carry this closed prefix and no timestamp, unlike Debug and Log lines.
        /// </summary>
        private const string ERROR = "[Viewer,ERROR] ";

        /// <summary>
        /// Created on first use by GetCallerId and shared by every reflective call in this class.
        /// </summary>
        private static CallerID callerId;

        /// <summary>
        /// Empty on purpose: subclasses call it from their static constructor so that this
        /// class's static constructor has run first.
        /// </summary>
        public static void ClearState()
        {
        }

        /// <summary>
        /// Initialises all static state once, before any member of the class is used. The log
        /// stream is assigned last.
        /// </summary>
        static ViewerUtils()
        {
            // Digit i sits at index i, so Encode can use HEX[c >> 4 & 15] and HEX[c & 15]
            // directly.
            ViewerUtils.HEX = new char[]
            {
                '0',
                '1',
                '2',
                '3',
                '4',
                '5',
                '6',
                '7',
                '8',
                '9',
                'a',
                'b',
                'c',
                'd',
                'e',
                'f'
            };
            // Both flag fields get their starting values here.
            ViewerUtils.DefaultFlags = 50331648;
            ViewerUtils.ExtraFlags = 16777216;
            ViewerUtils.CC_VERSION = null;
            ViewerUtils.PROTOCOL_VERSION = null;
            ViewerUtils.IMAGE_CACHE = new Hashtable();
            // Debug output is on from the start.
            ViewerUtils.debug = true;
            // Produces stamps such as "3/7 14:05:09", month and day without padding.
            ViewerUtils.debugFormat = new SimpleDateFormat("M/d H:mm:ss");
            try
            {
                // Takes only the first three characters of the version string: "1.8.0_292" becomes
                // "1.8" and parses to 1.8, while "11.0.2" becomes "11." and parses to 11.0. A
                // missing property or a non-numeric prefix throws, is caught below, and leaves the
                // value at 0.0.
                ViewerUtils.JAVA_VERSION = Double.parseDouble(String.instancehelper_substring(java.lang.System.getProperty("java.version"), 0, 3));
            }
            catch (global::System.Exception ex)
            {
                // The failure is printed through this class's own stack-trace method rather than
                // stopping class initialisation.
                ViewerUtils.PrintStackTrace(global::IKVM.Runtime.ByteCodeHelper.MapException<global::System.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None));
            }
            ViewerUtils.prefix = "i-net Crystal-Clear server version: ";
            ViewerUtils.serverinfofirsttime = false;
            // Logging starts on the process standard output until SetLogStream replaces it.
            ViewerUtils.@out = java.lang.System.@out;
        }

        /// <summary>
        /// Writes "[Viewer,DEBUG,&lt;timestamp&gt;] message" when the debug flag is on and a log
        /// stream is set; otherwise it does nothing.
        /// </summary>
        public static void Debug(string str)
        {
            if (ViewerUtils.debug)
            {
                PrintStream printStream = ViewerUtils.@out;
                // Reads the stream into a local once, so a concurrent SetLogStream(null) cannot
                // make this call fail after the null check.
                if (null != printStream)
                {
                    SimpleDateFormat simpleDateFormat;
                    // Holds the shared formatter's lock while formatting and printing, so
                    // concurrent Debug and Log calls cannot corrupt the formatter or interleave
                    // inside one line.
                    global::System.Threading.Monitor.Enter((object) (simpleDateFormat = ViewerUtils.debugFormat));
                    try
                    {
                        printStream.println(new StringBuffer().append(ViewerUtils.DEBUG).append(((java.text.DateFormat) ViewerUtils.debugFormat).format(new Date())).append("] ").append(str).toString());
                    }
                    finally
                    {
                        global::System.Threading.Monitor.Exit((object) simpleDateFormat);
                    }
                }
            }
        }

        /// <summary>
        /// Uses java.awt.Desktop through reflection, calling the method named by the first argument
        /// with obj as its only argument, for example "browse" with a URI. It returns true only if
        /// the call returned normally. It returns false on Windows without trying, and also when
        /// the class, the method or the call fails.
        /// </summary>
        public static bool UseDesktopMethod(string str, object obj)
        {
            if (1 != ViewerUtils.GetOperatingSystem())
            {
                try
                {
                    // Loading the class by name lets the code run on runtimes that lack
                    // java.awt.Desktop, where this lookup throws and the method returns false.
                    Class clazz = Class.forName("java.awt.Desktop", ViewerUtils.GetCallerId());
                    Method method = clazz.getMethod("getDesktop", (Class[]) null, ViewerUtils.GetCallerId());
                    object desktop = method.invoke((object) null, (object[]) null, ViewerUtils.GetCallerId());
                    // The parameter type is matched against obj's exact runtime class, so a method
                    // declared with a supertype parameter is not found and the call returns false.
                    Method method2 = clazz.getMethod(str, new Class[] { Object.instancehelper_getClass(obj) }, ViewerUtils.GetCallerId());
                    method2.invoke(desktop, new object[] { obj }, ViewerUtils.GetCallerId());
                    return true;
                }
                catch (global::System.Exception ex)
                {
                    // Every failure is swallowed here so the method can return false below.
                    global::IKVM.Runtime.ByteCodeHelper.MapException<global::System.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.Unused);
                }
            }
            return false;
        }

        /// <summary>
        /// Writes the message with the ERROR prefix and no timestamp. It does not check the debug
        /// flag, and prints nothing when the log stream is null.
        /// </summary>
        public static void Error(string str)
        {
            PrintStream printStream = ViewerUtils.@out;
            if (null != printStream)
            {
                printStream.println(new StringBuffer().append(ViewerUtils.ERROR).append(str).toString());
            }
        }

        /// <summary>
        /// Prints the exception's stack trace to the current log stream instead of standard error,
        /// and prints nothing when the stream is null.
        /// </summary>
        public static void PrintStackTrace(global::System.Exception t)
        {
            PrintStream printStream = ViewerUtils.@out;
            if (null != printStream)
            {
                Throwable.instancehelper_printStackTrace(t, printStream);
            }
        }

        /// <summary>
        /// Same timestamped format and locking as Debug, with the INFO prefix, but printed whether
        /// or not debug output is on.
        /// </summary>
        public static void Log(string str)
        {
            PrintStream printStream = ViewerUtils.@out;
            if (null != printStream)
            {
                SimpleDateFormat simpleDateFormat;
                global::System.Threading.Monitor.Enter((object)(simpleDateFormat = ViewerUtils.debugFormat));
                try
                {
                    printStream.println(new StringBuffer().append(ViewerUtils.INFO).append(((java.text.DateFormat) ViewerUtils.debugFormat).format(new Date())).append("] ").append(str).toString());
                }
                finally
                {
                    global::System.Threading.Monitor.Exit((object)simpleDateFormat);
                }
            }
        }

        /// <summary>
        /// Opens a URL, file or other object with the platform's own tools, chosen by
        /// GetOperatingSystem. A Java exception from any branch leads to one last attempt to run
        /// obj's string as a command, and then a RuntimeException that wraps the first exception.
        /// </summary>
        public static void ShowDocumentOldMethod(object obj)
        {
            try
            {
                switch (ViewerUtils.GetOperatingSystem())
                {
                    case WINDOWS:
                    {
                        string str = Object.instancehelper_toString(obj);
                        // Only URL objects are cut to MAX_URL_LENGTH and segment-encoded; any
                        // other object's string is passed on as it is, apart from the quote
                        // replacement below.
                        if (obj is URL)
                        {
                            if (String.instancehelper_length(str) > MAX_URL_LENGTH)
                            {
                                str = String.instancehelper_substring(str, 0, MAX_URL_LENGTH);
                            }
                            // File URLs keep their text unchanged; other URLs have each path and
                            // query segment encoded by EncodeEverythingBetweenSlashes.
                            if (!String.instancehelper_startsWith(str, "file:"))
                            {
                                str = ViewerUtils.EncodeEverythingBetweenSlashes(str);
                            }
                        }
                        if (null != str)
                        {
                            // Double quotes become %22 so the whole string stays one argument for
                            // the launched handler.
                            str = str.Replace("\"", "%22");
                        }
                        // The exit code is not awaited on Windows, so a handler that fails after
                        // starting does not reach the fallback.
                        Runtime.getRuntime().exec(new string[] { "rundll32", "url.dll,FileProtocolHandler", str });
                        break;
                    }
                    case MAC:
                    {
                        Process process = Runtime.getRuntime().exec(new string[] { "open", Object.instancehelper_toString(obj) });
                        // A zero exit code from "open" ends the method; any other code falls
                        // through to the reflective openURL call.
                        if (process.waitFor() == 0)
                        {
                            break;
                        }
                        Class clazz = Class.forName("com.apple.eio.FileManager", ViewerUtils.GetCallerId());
                        Method method = clazz.getDeclaredMethod("openURL", new Class[]
                        {
                            ViewerUtils.StringClass == null ? (ViewerUtils.StringClass = ViewerUtils.LoadClass("java.lang.String")) : ViewerUtils.StringClass
                        }, ViewerUtils.GetCallerId());
                        // Calls the static openURL through reflection with obj itself as the
                        // argument.
                        method.invoke(null, new object[]
                        {
                            obj
                        }, ViewerUtils.GetCallerId());
                        break;
                    }
                    default:
                    {
                        string str3 = Object.instancehelper_toString(obj);
                        // Candidate commands, tried in order; entries containing spaces are split
                        // into separate arguments below.
                        string[] array = new string[]
                        {
                            "gnome-open",
                            "kfmclient exec",
                            "sensible-browser",
                            "x-www-browser",
                            "firefox",
                            "google-chrome",
                            "opera",
                            "konqueror",
                            "epiphany",
                            "netscape",
                            "mozilla"
                        };
                        for (int num = 0; num < array.Length; num++)
                        {
                            try
                            {
                                // Splits on whitespace so "kfmclient exec" becomes two arguments,
                                // then appends the target as the last one, giving for example
                                // {"kfmclient", "exec", target}.
                                string[] array2 = String.instancehelper_split(array[num], "\\s+");
                                string[] array3 = new string[array2.Length + 1];
                                java.lang.System.arraycopy(array2, 0, array3, 0, array2.Length);
                                array3[array3.Length - 1] = str3;
                                Process process = Runtime.getRuntime().exec(array3);
                                // The first command that exits with code 0 ends the loop; a
                                // non-zero exit moves on to the next candidate.
                                if (process.waitFor() == 0)
                                {
                                    break;
                                }
                            }
                            catch (global::System.Exception ex)
                            {
                                // A Java exception from one candidate, for example a program that
                                // is not installed, only moves the loop on; anything that is not a
                                // Java exception is rethrown.
                                if (global::IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.Unused) == null)
                                {
                                    throw;
                                }
                            }
                        }
                        // If no candidate succeeds the method still returns normally, because the
                        // fallback runs only when an exception reaches the outer catch.
                        break;
                    }
                }
            }
            catch (global::System.Exception ex2)
            {
                java.lang.Exception ex = global::IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(ex2, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
                // Non-Java exceptions are rethrown unchanged and skip the fallback.
                if (ex == null)
                {
                    throw;
                }
                try
                {
                    // Last attempt: runs the target's string as a command line; a Java exception
                    // from it is swallowed.
                    Runtime.getRuntime().exec(Object.instancehelper_toString(obj));
                }
                catch (global::System.Exception ex4)
                {
                    if (global::IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(ex4, global::IKVM.Runtime.ByteCodeHelper.MapFlags.Unused) == null)
                    {
                        throw;
                    }
                }
                // Thrown even when the fallback command started, so callers always learn that the
                // platform-specific path failed.
                throw new java.lang.RuntimeException("The using the os specific fallback failed: ", ex);
            }
        }

        public static string GetProtocolVersion()
        {
            return PROTOCOL_VERSION;
        }

        /// <summary>
        /// Stores the flag, but logs the debug warning only when the flag changes from false to
        /// true, so repeated calls with true log once.
        /// </summary>
        internal static void SetProtocolOutdated(bool outdated)
        {
            if (outdated && !ViewerUtils.protocolmismatch)
            {
                ViewerUtils.Debug(new StringBuffer().append("Viewer could be outdated - report comes from a later protocol version: ").append(ViewerUtils.GetProtocolVersion()).toString());
            }
            ViewerUtils.protocolmismatch = outdated;
        }

        /// <summary>
        /// Prints the server version line once, on the first call that finds a log stream. A call
        /// made while the stream is null leaves the once-flag unset, so a later call can still
        /// print.
        /// </summary>
        public static void LogServerVersion(string str)
        {
            PrintStream printStream = ViewerUtils.@out;
            if (!ViewerUtils.serverinfofirsttime && null != printStream)
            {
                ViewerUtils.serverinfofirsttime = true;
                printStream.println(new StringBuffer().append(ViewerUtils.prefix).append(str).toString());
            }
        }

        /// <summary>
        /// A null argument leaves the version already stored; the first argument is the protocol
        /// version and the second the other version string.
        /// </summary>
        public static void SetVersionInfo(string str1, string str2)
        {
            if (str2 != null)
            {
                ViewerUtils.CC_VERSION = str2;
            }
            if (str1 != null)
            {
                ViewerUtils.PROTOCOL_VERSION = str1;
            }
        }

        public static double GetJavaVersion()
        {
            return ViewerUtils.JAVA_VERSION;
        }

        /// <summary>
        /// Returns a cached icon or loads it from a class-path resource. On a missing resource or a
        /// read error it returns a blank transparent 16x16 icon, which is not cached, so later
        /// calls try again.
        /// </summary>
        public static ImageIcon GetImageIcon(string str)
        {
            // Locks on the interned name, so two threads asking for the same image load it once
            // while different names load in parallel.
            lock (String.instancehelper_intern(str))
            {
                ImageIcon imageIcon = (ImageIcon) ViewerUtils.IMAGE_CACHE.get((object) str);
                if (null != imageIcon)
                {
                    return imageIcon;
                }
                try
                {
                    // A name without '/' (character 47) gets "images/" in front and is resolved
                    // relative to this class's package, so "print.gif" becomes "images/print.gif";
                    // a name containing '/' is used as given.
                    string name = String.instancehelper_indexOf(str, 47) < 0 ? new StringBuffer().append("images/").append(str).toString() : str;
                    Class clazz = null != ViewerUtils.ViewerClass ? ViewerUtils.ViewerClass : (ViewerUtils.ViewerClass = ViewerUtils.LoadClass("com.solrivik.viewer.ViewerUtils"));
                    InputStream inputStream = clazz.getResourceAsStream(name);
                    if (null == inputStream)
                    {
                        Error(new StringBuffer().append("Image '").append(str).append("' can't load.").toString());
                        return new ImageIcon(new BufferedImage(16, 16, BufferedImage.TYPE_INT_ARGB));
                    }
                    // The read buffer holds at least 128 bytes, or more when available() reports a
                    // larger size; the loop below copies until read returns -1.
                    int num = Math.max(128, inputStream.available());
                    ByteArrayOutputStream byteArrayOutputStream = new ByteArrayOutputStream(num);
                    byte[] array = new byte[num];
                    int num2;
                    while ((num2 = inputStream.read(array)) > 0)
                    {
                        byteArrayOutputStream.write(array, 0, num2);
                    }
                    inputStream.close();
                    imageIcon = new ImageIcon(byteArrayOutputStream.toByteArray());
                    ViewerUtils.IMAGE_CACHE.put((object) str, (object) imageIcon);
                    return imageIcon;
                }
                catch (IOException ex)
                {
                    // An IOException is printed to standard error, not to the log stream, and the
                    // caller gets a blank icon.
                    IOException ex2 = global::IKVM.Runtime.ByteCodeHelper.MapException<IOException>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.NoRemap);
                    Throwable.instancehelper_printStackTrace(ex2);
                    return new ImageIcon(new BufferedImage(16, 16, BufferedImage.TYPE_INT_ARGB));
                }
            }
        }

        /// <summary>
        /// Builds display text such as "Ctrl+S": the modifier text, a '+', then the key name. When
        /// the key code is 0 the keystroke's character is used instead. A null keystroke gives "".
        /// </summary>
        public static string KeyStrokeToString(KeyStroke ks)
        {
            string str = "";
            if (null != ks)
            {
                int num = ks.getModifiers();
                if (num > 0)
                {
                    // The modifier text, and so the result, follows the platform and locale of the
                    // running JVM.
                    str = KeyEvent.getKeyModifiersText(num);
                    str = new StringBuffer().append(str).append("+").toString();
                }
                int num2 = ks.getKeyCode();
                if (num2 != 0)
                {
                    str = new StringBuffer().append(str).append(KeyEvent.getKeyText(num2)).toString();
                }
                else
                {
                    str = new StringBuffer().append(str).append(ks.getKeyChar()).toString();
                }
            }
            return str;
        }

        /// <summary>
        /// Modifier mask that the platform uses for menu shortcuts.
        /// </summary>
        internal static int GetMenuShortcutMask()
        {
            return Toolkit.getDefaultToolkit().getMenuShortcutKeyMask();
        }

        public static string GetCCVersion()
        {
            return ViewerUtils.CC_VERSION;
        }

        /// <summary>
        /// Reads key str2 from the preferences child node named str1, returning str3 if the key is
        /// absent. When the environment forbids access to preferences, str3 is returned after a
        /// message on the log stream.
        /// </summary>
        public static string GetStringPref(string str1, string str2, string str3)
        {
            try
            {
                return ViewerUtils.GetPreferences(str1).get(str2, str3);
            }
            catch (AccessControlException)
            {
                ViewerUtils.@out.println("Cannot access preferences");
                return str3;
            }
        }

        /// <summary>
        /// Stores str3 under key str2 in node str1; a null value removes the key instead, and only
        /// when it is present. Denied access is reported on the log stream and otherwise ignored.
        /// </summary>
        public static void SetStringPref(string str1, string str2, string str3)
        {
            try
            {
                Preferences preferences = ViewerUtils.GetPreferences(str1);
                if (str3 == null)
                {
                    if (preferences.get(str2, null) != null)
                    {
                        preferences.remove(str2);
                    }
                }
                else
                {
                    preferences.put(str2, str3);
                }
            }
            catch (AccessControlException)
            {
                ViewerUtils.@out.println("Cannot access preferences");
            }
        }

        /// <summary>
        /// Returns the font for a 1-based index from the list of already-loaded fonts. It loads the
        /// font from the render data when there is no entry yet or the entry's Ordinal is below
        /// minOrdinal. When the render data has no bytes for the index it returns plain SansSerif
        /// at size 150 and changes nothing in the list.
        /// </summary>
        internal static Font GetFont(ArrayList fonts, int index, int minOrdinal, RenderData renderData)
        {
            FontInfo fontInfo = null;
            // The index is 1-based: with three fonts loaded, index 3 reads element 2, and index 4
            // finds nothing and leads to a load.
            if (fonts.size() >= index)
            {
                fontInfo = (FontInfo) fonts.get(index - 1);
            }
            if (null == fontInfo || fontInfo.Ordinal < minOrdinal)
            {
                byte[] array = renderData.GetFontData(index);
                if (null != array)
                {
                    FontInfo loaded = new FontLoader().LoadFont(array);
                    if (null == fontInfo)
                    {
                        // A newly loaded font is appended at the end of the list rather than
                        // placed at index - 1.
                        fonts.add((object) loaded);
                    }
                    else
                    {
                        // An outdated entry is replaced at the same position, so the indexes of
                        // the other fonts do not change.
                        fonts.remove((object) fontInfo);
                        fonts.add(index - 1, (object) loaded);
                        ViewerUtils.Debug(new StringBuffer().append("replacing font ").append(fontInfo.font.getName()).append(fontInfo.font.getStyle()).append(" with ").append(loaded.font.getName()).append(loaded.font.getStyle()).toString());
                    }
                    return loaded.font;
                }
                ViewerUtils.Debug(new StringBuffer().append("Problems reading Font ").append(index).toString());
                return new Font("SansSerif", 0, 150);
            }
            return fontInfo.font;
        }

        public static PrintStream GetLogStream()
        {
            return ViewerUtils.@out;
        }

        /// <summary>
        /// Replaces the five characters " &amp; ' &lt; &gt; with numeric character references, for
        /// example "a&lt;b" becomes "a&amp;#60;b". Other characters are copied as they are, and
        /// null gives null.
        /// </summary>
        internal static string HtmlEncode(string str)
        {
            if (null == str)
            {
                return null;
            }
            StringBuffer stringBuffer = new StringBuffer(String.instancehelper_length(str));
            for (int i = 0; i < String.instancehelper_length(str); i++)
            {
                char c = String.instancehelper_charAt(str, i);
                switch (c)
                {
                    case '"':
                        stringBuffer.append("&#34;");
                        break;
                    case '&':
                        stringBuffer.append("&#38;");
                        break;
                    case '\'':
                        stringBuffer.append("&#39;");
                        break;
                    case '<':
                        stringBuffer.append("&#60;");
                        break;
                    case '>':
                        stringBuffer.append("&#62;");
                        break;
                    default:
                        stringBuffer.append(c);
                        break;
                }
            }
            return stringBuffer.toString();
        }

        /// <summary>
        /// Returns null when the lower value obj1 and upper value obj2 form an acceptable range for
        /// the type code i, and an error message otherwise. Both null is accepted, and exactly one
        /// null is rejected. Codes not listed in the switch fall through to the message even when
        /// both values are present.
        /// </summary>
        public static string CheckRange(object obj1, object obj2, int i)
        {
            if (null != obj1 && null != obj2)
            {
                switch (i)
                {
                    // These two codes accept any pair of non-null values without comparing them.
                    case 8:
                    case 14:
                        return null;
                    case 6:
                    case 7:
                        // Both values are cast to Double and may be equal; lower 2.0 with upper
                        // 1.5 gives the error message.
                        if (((Double) obj1).compareTo((Double) obj2) <= 0)
                        {
                            return null;
                        }
                        break;
                    case 9:
                    case 15:
                    {
                        Calendar calendar;
                        // The lower value may be a Calendar or a Date. A Date is wrapped in a
                        // Calendar, and a Date upper value is converted too so that before and
                        // equals compare like with like.
                        if (obj1 is Calendar)
                        {
                            calendar = (Calendar) obj1;
                        }
                        else if (obj1 is Date)
                        {
                            calendar = Calendar.getInstance();
                            calendar.setTime((Date) obj1);
                            if (obj2 is Date)
                            {
                                Calendar calendar2 = Calendar.getInstance();
                                calendar2.setTime((Date) obj2);
                                obj2 = calendar2;
                            }
                        }
                        else
                        {
                            return new StringBuffer().append("Invalid date range: unknown date type: ").append(obj1).toString();
                        }
                        // Calendar.before returns false for an argument that is not a Calendar, so
                        // a range is accepted only when the upper value is a later or equal
                        // Calendar.
                        if (calendar.before(obj2) || Object.instancehelper_equals(calendar, obj2))
                        {
                            return null;
                        }
                        break;
                    }
                    case 10:
                        // Both values are cast to java.sql.Time and compared as Dates; equal times
                        // are accepted.
                        if (((Date) (java.sql.Time) obj1).before((Date) (java.sql.Time) obj2) || Object.instancehelper_equals(obj1, obj2))
                        {
                            return null;
                        }
                        break;
                    case 11:
                        // Strings are compared by character code, so "B" to "a" is accepted
                        // because 'B' (66) is less than 'a' (97).
                        if (String.instancehelper_compareTo((string) obj1, (string) obj2) <= 0)
                        {
                            return null;
                        }
                        break;
                }
            }
            else if (null == obj1 && null == obj2)
            {
                return null;
            }
            return "Invalid range: Upper limit must be higher than lower limit.";
        }

        internal static bool IsProtocolOutdated()
        {
            return ViewerUtils.protocolmismatch;
        }

        /// <summary>
        /// Runs the task on the event dispatch thread and waits for it. When already on that thread
        /// it runs the task directly, because EventQueue.invokeAndWait throws an Error if called
        /// from the dispatch thread. Exceptions from invokeAndWait reach the caller.
        /// </summary>
        internal static void InvokeAndWait(Runnable runnable)
        {
            if (EventQueue.isDispatchThread())
            {
                runnable.run();
            }
            else
            {
                EventQueue.invokeAndWait(runnable);
            }
        }

        /// <summary>
        /// Logs the client version, then the runtime vendor and version, OS name, architecture and
        /// version, one Log line each. The client line is logged before the try, so it still
        /// appears when reading a system property fails and the remaining lines are skipped.
        /// </summary>
        public static void LogClientData(string str)
        {
            if (null != ViewerUtils.@out)
            {
                ViewerUtils.Log(new StringBuffer().append("i-net Crystal-Clear client version: ").append(str).toString());
                try
                {
                    ViewerUtils.Log(new StringBuffer().append("Java vendor: ").append(java.lang.System.getProperty("java.vendor")).toString());
                    ViewerUtils.Log(new StringBuffer().append("Java version: ").append(java.lang.System.getProperty("java.version")).toString());
                    ViewerUtils.Log(new StringBuffer().append("Operating System: ").append(java.lang.System.getProperty("os.name")).toString());
                    ViewerUtils.Log(new StringBuffer().append("OS architecture: ").append(java.lang.System.getProperty("os.arch")).toString());
                    ViewerUtils.Log(new StringBuffer().append("OS version: ").append(java.lang.System.getProperty("os.version")).toString());
                }
                catch (global::System.Exception ex)
                {
                    global::IKVM.Runtime.ByteCodeHelper.MapException<global::System.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.Unused);
                }
            }
        }

        /// <summary>
        /// Replaces the stream used by all log methods; null turns logging off.
        /// </summary>
        public static void SetLogStream(PrintStream ps)
        {
            ViewerUtils.@out = ps;
        }

        public static string EncodeEverythingBetweenSlashes(string str)
        {
            try
            {
                Pattern pattern = Pattern.compile("([/%?&=:]+)([^/%?&=:]+)");
                Matcher matcher = pattern.matcher(CharSequence.Cast(str));
                StringBuffer stringBuffer = new StringBuffer();
                int end = 0;
                if (matcher.find())
                {
                    stringBuffer.append(String.instancehelper_substring(str, 0, matcher.start()));
                    // The first match is handled apart so the text before it can be copied
                    // unencoded; later matches follow on directly because each begins where the
                    // previous one ended.
                    stringBuffer.append(new StringBuffer().append(matcher.group(1)).append(URLEncoder.encode(matcher.group(2), "utf-8")).toString());
                    end = matcher.end();
                    while (matcher.find())
                    {
                        stringBuffer.append(new StringBuffer().append(matcher.group(1)).append(URLEncoder.encode(matcher.group(2), "utf-8")).toString());
                        end = matcher.end();
                    }
                }
                // Appends whatever follows the last match, such as trailing separators; with no
                // match at all, end is 0 and the whole string is copied.
                stringBuffer.append(String.instancehelper_substring(str, end));
                str = stringBuffer.toString();
                return str;
            }
            catch (UnsupportedEncodingException ex)
            {
                // UTF-8 is a charset every Java runtime must support, so this branch returns the
                // input unchanged only if encoding fails.
                UnsupportedEncodingException ex2 = global::IKVM.Runtime.ByteCodeHelper.MapException<UnsupportedEncodingException>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.NoRemap);
                PrintStackTrace(ex2);
            }
            return str;
        }

        /// <summary>
        /// Maps the os.name property to WINDOWS when it contains "Win", MAC when it contains "Mac",
        /// and LINUX for everything else. The checks are case-sensitive.
        /// </summary>
        public static int GetOperatingSystem()
        {
            int result = LINUX;
            try
            {
                string str = java.lang.System.getProperty("os.name");
                if (String.instancehelper_indexOf(str, "Win") != -1)
                {
                    result = WINDOWS;
                }
                else if (String.instancehelper_indexOf(str, "Mac") != -1)
                {
                    result = MAC;
                }
            }
            catch (global::System.Exception ex)
            {
                // Any Java exception, such as a missing property or denied access to it, leaves
                // the result at LINUX; other exceptions are rethrown.
                if (global::IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.Unused) == null)
                {
                    throw;
                }
            }
            return result;
        }

        /// <summary>
        /// Loads a class by name, turning the checked ClassNotFoundException into an unchecked
        /// NoClassDefFoundError with the same message, so callers do not need a catch.
        /// </summary>
        internal static Class LoadClass(string str)
        {
            try
            {
                return Class.forName(str, ViewerUtils.GetCallerId());
            }
            catch (ClassNotFoundException ex)
            {
                ClassNotFoundException ex2 = global::IKVM.Runtime.ByteCodeHelper.MapException<ClassNotFoundException>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.NoRemap);
                string message = Throwable.instancehelper_getMessage(ex2);
                throw new NoClassDefFoundError(message);
            }
        }

        private static Preferences GetRootPreferences()
        {
            // The user preferences node for that class's package is the root under which
            // GetPreferences creates or finds child nodes.
            Class clazz = null != ViewerUtils.ReportViewerClass ? ViewerUtils.ReportViewerClass : (ViewerUtils.ReportViewerClass = ViewerUtils.LoadClass("com.solrivik.viewer.ReportViewer"));
            return Preferences.userNodeForPackage(clazz);
        }

        private static Preferences GetPreferences(string str)
        {
            return ViewerUtils.GetRootPreferences().node(str);
        }

        /// <summary>
        /// Form-style escaping: space becomes '+', letters, digits and * - . _ are kept, and other
        /// ASCII characters become %xx in lowercase hex, so '/' (47) becomes "%2f". Characters at
        /// 128 or above, and '&amp;' (38), become their decimal code between "%26%23" and "%3B", so
        /// 'é' (233) gives "%26%23233%3B".
        /// </summary>
        public static string Encode(string str)
        {
            StringBuffer stringBuffer = new StringBuffer();
            int length = String.instancehelper_length(str);
            for (int j = 0; j < length; j++)
            {
                int c = String.instancehelper_charAt(str, j);
                switch (c)
                {
                    case 32:
                        stringBuffer.append('+');
                        break;
                    case 42:
                    case 45:
                    case 46:
                    case 95:
                        stringBuffer.append((char) c);
                        break;
                    default:
                        if (48 <= c && c <= 57 || (97 <= c && c <= 122) || (65 <= c && c <= 90))
                        {
                            stringBuffer.append((char) c);
                        }
                        else if (c < 128 && c != 38)
                        {
                            stringBuffer.append('%');
                            stringBuffer.append(ViewerUtils.HEX[c >> 4 & 15]);
                            stringBuffer.append(ViewerUtils.HEX[c & 15]);
                        }
                        else
                        {
                            stringBuffer.append("%26%23");
                            stringBuffer.append(c);
                            stringBuffer.append("%3B");
                        }
                        break;
                }
            }
            return stringBuffer.toString();
        }

        /// <summary>
        /// Returns the one shared frame, creating it the first time. addNotify gives it a native
        /// peer without showing it, and the peer is created again when getPeer() reports that it is
        /// gone, so callers receive a frame with a live peer.
        /// </summary>
        internal static Frame GetOrCreateFrame()
        {
            if (null == ViewerUtils.SharedFrame)
            {
                ViewerUtils.SharedFrame = new Frame();
                ViewerUtils.SharedFrame.addNotify();
                ViewerUtils.SharedFrame.setBackground(Color.white);
            }
            else if (null == ViewerUtils.SharedFrame.getPeer())
            {
                ViewerUtils.SharedFrame.addNotify();
            }
            return ViewerUtils.SharedFrame;
        }

        /// <summary>
        /// Opens a mail URL with platform tools, chosen by GetOperatingSystem. It uses the same
        /// fallback as ShowDocumentOldMethod: a Java exception leads to running the URL string as a
        /// command, then a RuntimeException that wraps the first exception.
        /// </summary>
        public static void ShowMailOldMethod(URL url)
        {
            try
            {
                switch (ViewerUtils.GetOperatingSystem())
                {
                    case WINDOWS:
                        // On Windows the URL is passed unchanged, without the truncation and
                        // encoding ShowDocumentOldMethod applies, and the exit code is not
                        // awaited.
                        Runtime.getRuntime().exec(new string[] { "rundll32", "url.dll,FileProtocolHandler", url.toString() });
                        break;
                    case MAC:
                    {
                        Process process = Runtime.getRuntime().exec(new string[] { "open", url.toString() });
                        // If "open" exits with a non-zero code, the URL is opened again with a
                        // mail application given by a fixed path; that second exit code is not
                        // checked.
                        if (process.waitFor() == 0)
                        {
                            break;
                        }
                        Runtime.getRuntime().exec(new string[] { "open", "/Applications/Mail.app", url.toString() });
                        break;
                    }
                    default:
                    {
                        // Candidates already split into separate arguments, tried in order until
                        // one exits with code 0; a Java exception from one moves on to the next.
                        string[][] commands = new string[][]
                        {
                            new string[] { "gnome-open", url.toString() },
                            new string[] { "kfmclient", "exec", url.toString() },
                            new string[] { "thunderbird", url.toString() },
                            new string[] { "evolution", url.toString() }
                        };
                        for (int num = 0; num < commands.Length; num++)
                        {
                            try
                            {
                                if (Runtime.getRuntime().exec(commands[num]).waitFor() == 0)
                                {
                                    break;
                                }
                            }
                            catch (global::System.Exception ex)
                            {
                                if (global::IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.Unused) == null)
                                {
                                    throw;
                                }
                            }
                        }
                        break;
                    }
                }
            }
            catch (global::System.Exception ex2)
            {
                // Non-Java exceptions are rethrown unchanged and skip the fallback.
                java.lang.Exception exception = global::IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(ex2, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
                if (exception == null)
                {
                    throw;
                }
                try
                {
                    Runtime.getRuntime().exec(url.toString());
                }
                catch (global::System.Exception ex3)
                {
                    if (global::IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(ex3, global::IKVM.Runtime.ByteCodeHelper.MapFlags.Unused) == null)
                    {
                        throw;
                    }
                }
                // Thrown even when the fallback command started.
                throw new java.lang.RuntimeException("The using the os specific fallback failed: ", exception);
            }
        }

        /// <summary>
        /// Creates the shared caller identity on first use; it is passed to Class.forName and to
        /// the reflective getMethod and invoke calls in this class. No lock guards it, so two
        /// threads may each create one, and either serves.
        /// </summary>
        private static CallerID GetCallerId()
        {
            if (null == ViewerUtils.callerId)
            {
                ViewerUtils.callerId = new CallerIdImpl();
            }
            return ViewerUtils.callerId;
        }

        /// <summary>
        /// Empty subclass of CallerID; an instance of it serves as the caller identity for this
        /// class's reflective calls.
        /// </summary>
        private sealed class CallerIdImpl : CallerID
        {
            internal CallerIdImpl()
            {
            }
        }
    }
}
