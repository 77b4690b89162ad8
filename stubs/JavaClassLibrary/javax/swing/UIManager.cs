// Stand-in for IKVM's Java class library (javax.swing.UIManager, UIDefaults, LookAndFeel): a table of plain
// default colours, fonts, borders and icons that callers may read and change; the look and feel is only a name.
using System.Collections.Generic;
using java.awt;

namespace javax.swing
{
	public class UIDefaults : java.lang.Object
	{
		private readonly Dictionary<object, object> table = new Dictionary<object, object>();

		public virtual object get(object key)
		{
			lock (table) return key != null && table.TryGetValue(key, out object v) ? v : null;
		}

		public virtual object put(object key, object value)
		{
			lock (table)
			{
				table.TryGetValue(key, out object old);
				if (value == null) table.Remove(key);
				else table[key] = value;
				return old;
			}
		}

		public virtual Color getColor(object key) => get(key) as Color;
		public virtual Font getFont(object key) => get(key) as Font;
		public virtual Icon getIcon(object key) => get(key) as Icon;
		public virtual javax.swing.border.Border getBorder(object key) => get(key) as javax.swing.border.Border;
		public virtual Insets getInsets(object key) => get(key) as Insets;
		public virtual Dimension getDimension(object key) => get(key) as Dimension;
		public virtual string getString(object key) => get(key) as string;
		public virtual int getInt(object key) => get(key) is java.lang.Integer i ? i.intValue() : (get(key) is int n ? n : 0);
		public virtual bool getBoolean(object key) => get(key) is java.lang.Boolean b ? b.booleanValue() : (get(key) is bool v && v);
	}

	public abstract class LookAndFeel : java.lang.Object
	{
		public abstract string getName();
		public abstract string getID();
		public abstract string getDescription();
		public virtual bool isNativeLookAndFeel() => false;
		public virtual bool isSupportedLookAndFeel() => true;
		public virtual UIDefaults getDefaults() => null;
		public override string toString() => "[" + getDescription() + " - " + GetType().FullName + "]";
	}

	/// <summary>The one look and feel of the headless stand-in, known under the names UIManager hands out.</summary>
	internal sealed class PlainLookAndFeel : LookAndFeel
	{
		private readonly string className;

		internal PlainLookAndFeel(string className)
		{
			this.className = className;
		}

		public override string getName() => "Plain";
		public override string getID() => className;
		public override string getDescription() => "Headless plain look and feel";
		public override string toString() => "[" + getDescription() + " - " + className + "]";
	}

	public class UnsupportedLookAndFeelException : java.lang.Exception
	{
		public UnsupportedLookAndFeelException(string s) : base(s) { }
	}

	public class UIManager : java.lang.Object
	{
		private const string SystemLookAndFeel = "javax.swing.plaf.metal.MetalLookAndFeel";
		private const string CrossPlatformLookAndFeel = "javax.swing.plaf.metal.MetalLookAndFeel";
		private static readonly UIDefaults defaults = CreateDefaults();
		private static LookAndFeel lookAndFeel = new PlainLookAndFeel(SystemLookAndFeel);

		private static UIDefaults CreateDefaults()
		{
			UIDefaults d = new UIDefaults();
			Color control = new Color(238, 238, 238);
			Color text = Color.black;
			Color selection = new Color(184, 207, 229);
			Font dialog = new Font("Dialog", Font.PLAIN, 12);
			Font bold = new Font("Dialog", Font.BOLD, 12);
			foreach (string c in new[] { "Panel", "Label", "Button", "ToggleButton", "CheckBox", "RadioButton", "ComboBox", "List", "Tree", "TabbedPane", "ScrollPane", "Viewport", "ToolBar", "PopupMenu", "MenuItem", "CheckBoxMenuItem", "OptionPane", "Spinner", "ProgressBar", "SplitPane", "TextField", "FormattedTextField", "PasswordField", "TextArea", "EditorPane", "ToolTip", "TitledBorder", "FileChooser", "ScrollBar", "Separator", "RootPane" })
			{
				d.put(c + ".background", control);
				d.put(c + ".foreground", text);
				d.put(c + ".font", c == "TitledBorder" || c == "Label" || c == "Button" ? bold : dialog);
			}
			foreach (string c in new[] { "TextField", "FormattedTextField", "PasswordField", "TextArea", "EditorPane", "List", "Tree" })
			{
				d.put(c + ".background", Color.white);
				d.put(c + ".selectionBackground", selection);
				d.put(c + ".selectionForeground", text);
			}
			d.put("OptionPane.messageFont", dialog);
			d.put("OptionPane.buttonFont", dialog);
			d.put("TextField.inactiveBackground", control);
			d.put("TextField.disabledBackground", control);
			d.put("TextField.inactiveForeground", Color.gray);
			d.put("Label.disabledForeground", Color.gray);
			d.put("TitledBorder.titleColor", new Color(51, 51, 51));
			d.put("ToolTip.background", new Color(255, 255, 225));
			d.put("control", control);
			d.put("controlText", text);
			d.put("controlShadow", Color.gray);
			d.put("controlDkShadow", Color.darkGray);
			d.put("controlHighlight", Color.white);
			d.put("Tree.selectionBorderColor", Color.black);
			d.put("Tree.textForeground", text);
			d.put("Tree.textBackground", Color.white);
			d.put("Tree.leftChildIndent", java.lang.Integer.valueOf(7));
			d.put("Tree.rightChildIndent", java.lang.Integer.valueOf(13));
			d.put("ScrollPane.border", new javax.swing.border.LineBorder(Color.gray, 1));
			d.put("TextField.border", new javax.swing.border.LineBorder(Color.gray, 1));
			d.put("Button.border", new javax.swing.border.EmptyBorder(2, 14, 2, 14));
			foreach (string icon in new[] { "OptionPane.errorIcon", "OptionPane.informationIcon", "OptionPane.warningIcon", "OptionPane.questionIcon" })
			{
				d.put(icon, new ImageIcon(new java.awt.image.BufferedImage(32, 32, java.awt.image.BufferedImage.TYPE_INT_ARGB), icon));
			}
			foreach (string icon in new[] { "Tree.openIcon", "Tree.closedIcon", "Tree.leafIcon", "Tree.expandedIcon", "Tree.collapsedIcon" })
			{
				d.put(icon, new ImageIcon(new java.awt.image.BufferedImage(16, 16, java.awt.image.BufferedImage.TYPE_INT_ARGB), icon));
			}
			return d;
		}

		public static UIDefaults getDefaults() => defaults;
		public static UIDefaults getLookAndFeelDefaults() => defaults;
		public static object get(object key) => defaults.get(key);
		public static object put(object key, object value) => defaults.put(key, value);
		public static Color getColor(object key) => defaults.getColor(key);
		public static Font getFont(object key) => defaults.getFont(key);
		public static Icon getIcon(object key) => defaults.getIcon(key);
		public static javax.swing.border.Border getBorder(object key) => defaults.getBorder(key);
		public static Insets getInsets(object key) => defaults.getInsets(key);
		public static Dimension getDimension(object key) => defaults.getDimension(key);
		public static string getString(object key) => defaults.getString(key);
		public static int getInt(object key) => defaults.getInt(key);
		public static bool getBoolean(object key) => defaults.getBoolean(key);

		public static string getSystemLookAndFeelClassName() => SystemLookAndFeel;
		public static string getCrossPlatformLookAndFeelClassName() => CrossPlatformLookAndFeel;
		public static LookAndFeel getLookAndFeel() => lookAndFeel;

		public static void setLookAndFeel(LookAndFeel newLookAndFeel)
		{
			if (newLookAndFeel != null && !newLookAndFeel.isSupportedLookAndFeel())
			{
				throw new UnsupportedLookAndFeelException(newLookAndFeel.ToString() + " not supported on this platform");
			}
			lookAndFeel = newLookAndFeel;
		}

		public static void setLookAndFeel(string className)
		{
			if (className == null) throw new java.lang.NullPointerException();
			if (className == SystemLookAndFeel || className == CrossPlatformLookAndFeel)
			{
				lookAndFeel = new PlainLookAndFeel(className);
				return;
			}
			object laf = java.lang.Class.forName(className).newInstance();
			if (!(laf is LookAndFeel l)) throw new java.lang.ClassCastException(className + " is not a LookAndFeel");
			setLookAndFeel(l);
		}
	}
}
