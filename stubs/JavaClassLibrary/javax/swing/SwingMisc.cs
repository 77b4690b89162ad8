// Stand-in for IKVM's Java class library (javax.swing constants, Icon/ImageIcon/GrayFilter, ToolTipManager, JToolTip,
// PopupFactory/Popup): headless, so icons keep an image of the right size (blank when the bytes cannot be read)
// and popups are small windows holding their contents.
using java.awt;
using java.awt.image;

namespace javax.swing
{
	public interface SwingConstants
	{
		public const int CENTER = 0;
		public const int TOP = 1;
		public const int LEFT = 2;
		public const int BOTTOM = 3;
		public const int RIGHT = 4;
		public const int NORTH = 1;
		public const int EAST = 3;
		public const int SOUTH = 5;
		public const int WEST = 7;
		public const int HORIZONTAL = 0;
		public const int VERTICAL = 1;
		public const int LEADING = 10;
		public const int TRAILING = 11;

		public static class __Fields
		{
			public const int CENTER = 0;
			public const int TOP = 1;
			public const int LEFT = 2;
			public const int BOTTOM = 3;
			public const int RIGHT = 4;
			public const int NORTH = 1;
			public const int EAST = 3;
			public const int SOUTH = 5;
			public const int WEST = 7;
			public const int HORIZONTAL = 0;
			public const int VERTICAL = 1;
			public const int LEADING = 10;
			public const int TRAILING = 11;
		}
	}

	public interface ScrollPaneConstants
	{
		public const int VERTICAL_SCROLLBAR_AS_NEEDED = 20;
		public const int VERTICAL_SCROLLBAR_NEVER = 21;
		public const int VERTICAL_SCROLLBAR_ALWAYS = 22;
		public const int HORIZONTAL_SCROLLBAR_AS_NEEDED = 30;
		public const int HORIZONTAL_SCROLLBAR_NEVER = 31;
		public const int HORIZONTAL_SCROLLBAR_ALWAYS = 32;

		public static class __Fields
		{
			public const int VERTICAL_SCROLLBAR_AS_NEEDED = 20;
			public const int VERTICAL_SCROLLBAR_NEVER = 21;
			public const int VERTICAL_SCROLLBAR_ALWAYS = 22;
			public const int HORIZONTAL_SCROLLBAR_AS_NEEDED = 30;
			public const int HORIZONTAL_SCROLLBAR_NEVER = 31;
			public const int HORIZONTAL_SCROLLBAR_ALWAYS = 32;
		}
	}

	public interface WindowConstants
	{
		public const int DO_NOTHING_ON_CLOSE = 0;
		public const int HIDE_ON_CLOSE = 1;
		public const int DISPOSE_ON_CLOSE = 2;
		public const int EXIT_ON_CLOSE = 3;
	}

	public interface Icon
	{
		void paintIcon(Component c, Graphics g, int x, int y);
		int getIconWidth();
		int getIconHeight();
	}

	public class ImageIcon : java.lang.Object, Icon, java.io.Serializable
	{
		private Image image;
		private string description;
		private java.net.URL location;
		private int width = -1;
		private int height = -1;

		public ImageIcon()
		{
		}

		public ImageIcon(Image image)
		{
			setImage(image);
		}

		public ImageIcon(Image image, string description)
		{
			setImage(image);
			this.description = description;
		}

		public ImageIcon(byte[] imageData)
		{
			setImage(ImageBytes.ToImage(imageData));
		}

		public ImageIcon(java.net.URL location)
		{
			this.location = location;
			// A null URL gives an icon with no image and size -1 here, where Swing throws
			// NullPointerException.
			description = location?.toExternalForm();
			byte[] data = null;
			try
			{
				java.io.InputStream input = location.openStream();
				try
				{
					data = ImageBytes.ReadAll(input);
				}
				finally
				{
					input.close();
				}
			}
			catch (System.Exception)
			{
				// An image that cannot be read gives an icon of size -1 x -1, as Swing's does.
			}
			if (data != null) setImage(ImageBytes.ToImage(data));
		}

		public ImageIcon(string filename)
		{
			description = filename;
			if (System.IO.File.Exists(filename)) setImage(ImageBytes.ToImage(System.IO.File.ReadAllBytes(filename)));
		}

		public virtual Image getImage() => image;

		public virtual void setImage(Image image)
		{
			this.image = image;
			if (image != null)
			{
				width = image.getWidth(null);
				height = image.getHeight(null);
			}
			else
			{
				width = -1;
				height = -1;
			}
		}

		public virtual string getDescription() => description;

		public virtual int getIconWidth() => width;

		public virtual int getIconHeight() => height;

		public virtual void paintIcon(Component c, Graphics g, int x, int y)
		{
			if (image != null) g.drawImage(image, x, y, null);
		}

		public override string toString() => description ?? base.toString();
	}

	/// <summary>Reads the size of PNG, GIF, JPEG and BMP bytes and makes a blank image of that size.</summary>
	internal static class ImageBytes
	{
		internal static byte[] ReadAll(java.io.InputStream input)
		{
			System.IO.MemoryStream ms = new System.IO.MemoryStream();
			byte[] buffer = new byte[8192];
			int n;
			while ((n = input.read(buffer, 0, buffer.Length)) > 0)
			{
				ms.Write(buffer, 0, n);
			}
			return ms.ToArray();
		}

		/// <summary>
		/// Swing decodes the pixels; here only the header size of the four formats is read, so
		/// other data or a non-positive size gives null and the icon size stays -1.
		/// </summary>
		internal static Image ToImage(byte[] data)
		{
			if (data == null) return null;
			if (!TryGetSize(data, out int w, out int h) || w <= 0 || h <= 0) return null;
			return new BufferedImage(w, h, BufferedImage.TYPE_INT_ARGB);
		}

		private static bool TryGetSize(byte[] d, out int w, out int h)
		{
			w = h = 0;
			if (d.Length >= 24 && d[0] == 0x89 && d[1] == (byte)'P' && d[2] == (byte)'N' && d[3] == (byte)'G')
			{
				w = (d[16] << 24) | (d[17] << 16) | (d[18] << 8) | d[19];
				h = (d[20] << 24) | (d[21] << 16) | (d[22] << 8) | d[23];
				return true;
			}
			if (d.Length >= 10 && d[0] == (byte)'G' && d[1] == (byte)'I' && d[2] == (byte)'F')
			{
				w = d[6] | (d[7] << 8);
				h = d[8] | (d[9] << 8);
				return true;
			}
			if (d.Length >= 26 && d[0] == (byte)'B' && d[1] == (byte)'M')
			{
				w = System.BitConverter.ToInt32(d, 18);
				h = System.Math.Abs(System.BitConverter.ToInt32(d, 22));
				return true;
			}
			if (d.Length >= 4 && d[0] == 0xFF && d[1] == 0xD8)
			{
				int i = 2;
				while (i + 9 < d.Length)
				{
					if (d[i] != 0xFF)
					{
						i++;
						continue;
					}
					int marker = d[i + 1];
					int len = (d[i + 2] << 8) | d[i + 3];
					if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
					{
						h = (d[i + 5] << 8) | d[i + 6];
						w = (d[i + 7] << 8) | d[i + 8];
						return true;
					}
					i += 2 + len;
				}
			}
			return false;
		}
	}

	public class GrayFilter : java.lang.Object
	{
		// Headless: no pixels are drawn, so the disabled look is a blank image of the same size.
		public static Image createDisabledImage(Image i)
		{
			if (i == null) return null;
			int w = i.getWidth(null);
			int h = i.getHeight(null);
			if (w <= 0 || h <= 0) return i;
			return new BufferedImage(w, h, BufferedImage.TYPE_INT_ARGB);
		}
	}

	public class ToolTipManager : java.lang.Object
	{
		private static readonly ToolTipManager shared = new ToolTipManager();
		private int initialDelay = 750;
		private int reshowDelay = 500;
		private bool enabled = true;

		public static ToolTipManager sharedInstance() => shared;

		// Headless: no pointer hovers over a component, so there is no tip to show; the tip text stays on the
		// component itself and nothing is held here.
		public virtual void registerComponent(JComponent component)
		{
		}

		public virtual void unregisterComponent(JComponent component)
		{
		}

		public virtual void setInitialDelay(int milliseconds) => initialDelay = milliseconds;
		public virtual void setReshowDelay(int milliseconds) => reshowDelay = milliseconds;
		public virtual void setEnabled(bool flag) => enabled = flag;
		public virtual bool isEnabled() => enabled;
	}

	public class JToolTip : JComponent
	{
		private string tipText;
		private JComponent component;

		public JToolTip()
		{
			setOpaque(true);
		}

		public virtual void setTipText(string tipText)
		{
			string old = this.tipText;
			this.tipText = tipText;
			firePropertyChange("tiptext", old, tipText);
			repaint();
		}

		public virtual JComponent getComponent() => component;

		public override string getUIClassID() => "ToolTipUI";

		internal override string PictureText() => tipText;
	}

	public class PopupFactory : java.lang.Object
	{
		private static PopupFactory shared = new PopupFactory();

		public static PopupFactory getSharedInstance() => shared;

		public virtual Popup getPopup(Component owner, Component contents, int x, int y)
		{
			// Always a separate window, where Swing may place a lightweight popup inside the
			// owner's window; null contents are not refused here, while Swing throws
			// IllegalArgumentException.
			return new Popup(owner, contents, x, y);
		}
	}

	/// <summary>A popup shown as a small undecorated window at the given screen location.</summary>
	public class Popup : java.lang.Object
	{
		private JWindow window;

		protected internal Popup(Component owner, Component contents, int x, int y)
		{
			Window ownerWindow = owner == null ? null : (owner is Window w ? w : SwingUtilities.getWindowAncestor(owner));
			window = new JWindow(ownerWindow);
			window.getContentPane().add(contents, BorderLayout.CENTER);
			window.setLocation(x, y);
			window.pack();
		}

		protected internal Popup()
		{
		}

		public virtual void show()
		{
			window?.setVisible(true);
		}

		public virtual void hide()
		{
			if (window != null)
			{
				window.setVisible(false);
				window.getContentPane().removeAll();
				window.dispose();
			}
			window = null;
		}
	}
}
