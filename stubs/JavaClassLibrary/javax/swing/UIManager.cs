// Stand-in for IKVM's Java class library (javax.swing.UIManager, UIDefaults): a table of plain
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
	}

	public class UIManager : java.lang.Object
	{
		private const string SystemLookAndFeel = "javax.swing.plaf.metal.MetalLookAndFeel";
		private static readonly UIDefaults defaults = CreateDefaults();
		// The current look and feel is only its class name: nothing is drawn.
		private static string lookAndFeel = SystemLookAndFeel;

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
			d.put("TextField.inactiveBackground", control);
			d.put("TextField.disabledBackground", control);
			d.put("TitledBorder.titleColor", new Color(51, 51, 51));
			d.put("ToolTip.background", new Color(255, 255, 225));
			d.put("controlShadow", Color.gray);
			d.put("Tree.textForeground", text);
			d.put("Tree.textBackground", Color.white);
			d.put("ScrollPane.border", new javax.swing.border.LineBorder(Color.gray, 1));
			d.put("TextField.border", new javax.swing.border.LineBorder(Color.gray, 1));
			foreach (string icon in new[] { "OptionPane.errorIcon", "OptionPane.informationIcon", "OptionPane.warningIcon", "OptionPane.questionIcon" })
			{
				d.put(icon, new ImageIcon(new java.awt.image.BufferedImage(32, 32, java.awt.image.BufferedImage.TYPE_INT_ARGB), icon));
			}
			foreach (string icon in new[] { "Tree.openIcon", "Tree.closedIcon", "Tree.leafIcon" })
			{
				d.put(icon, new ImageIcon(new java.awt.image.BufferedImage(16, 16, java.awt.image.BufferedImage.TYPE_INT_ARGB), icon));
			}
			return d;
		}

		public static UIDefaults getDefaults() => defaults;
		public static Color getColor(object key) => defaults.getColor(key);
		public static Font getFont(object key) => defaults.getFont(key);
		public static Icon getIcon(object key) => defaults.getIcon(key);
		public static javax.swing.border.Border getBorder(object key) => defaults.getBorder(key);

		/// <summary>
		/// Always the Metal class name, unlike Swing, which returns a look and feel chosen for the
		/// host platform.
		/// </summary>
		public static string getSystemLookAndFeelClassName() => SystemLookAndFeel;

		// Headless: there is one plain look, so the chosen name is only kept.
		public static void setLookAndFeel(string className) => lookAndFeel = className;
	}
}
