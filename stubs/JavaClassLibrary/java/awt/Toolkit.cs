// Stand-in for IKVM's Java class library (java.awt.Toolkit), headless AWT: a fixed 1280x1024 screen at 96 dpi,
// an in-memory system clipboard, images decoded to their size only (no pixels), beep as a no-op.
using System.Collections.Generic;

namespace java.awt
{
	public abstract class Toolkit : java.lang.Object
	{
		internal const int ScreenWidth = 1280;
		internal const int ScreenHeight = 1024;

		private static readonly Toolkit defaultToolkit = new HeadlessToolkit();

		protected Toolkit() { desktopProperties = new java.beans.PropertyChangeSupport(this); }

		public static Toolkit getDefaultToolkit() { return defaultToolkit; }

		public virtual Dimension getScreenSize() { return new Dimension(ScreenWidth, ScreenHeight); }
		public virtual int getScreenResolution() { return 96; }
		public virtual Insets getScreenInsets(GraphicsConfiguration gc) { return new Insets(0, 0, 0, 0); }
		public virtual int getMenuShortcutKeyMask() { return java.awt.@event.InputEvent.CTRL_MASK; }
		public virtual int getMenuShortcutKeyMaskEx() { return java.awt.@event.InputEvent.CTRL_DOWN_MASK; }
		public virtual void beep() { }
		public virtual void sync() { }
		public abstract java.awt.datatransfer.Clipboard getSystemClipboard();
		public virtual java.awt.datatransfer.Clipboard getSystemSelection() { return null; }
		public virtual java.awt.image.ColorModel getColorModel() { return java.awt.image.ColorModel.getRGBdefault(); }
		public virtual FontMetrics getFontMetrics(Font font) { return new PlainFontMetrics(font); }
		public virtual string[] getFontList() { return new[] { Font.DIALOG, Font.SANS_SERIF, Font.SERIF, Font.MONOSPACED, Font.DIALOG_INPUT }; }
		public virtual EventQueue getSystemEventQueue() { return EventQueue.SystemQueue; }
		public virtual bool getLockingKeyState(int keyCode) { return false; }
		public virtual bool isFrameStateSupported(int state) { return true; }
		public virtual object getDesktopProperty(string propertyName) { return null; }
		public virtual Dimension getBestCursorSize(int preferredWidth, int preferredHeight) { return new Dimension(32, 32); }
		public virtual Cursor createCustomCursor(Image cursor, Point hotSpot, string name) { return Cursor.getDefaultCursor(); }
		public virtual void addAWTEventListener(java.awt.@event.AWTEventListener listener, long eventMask) { }
		public virtual void removeAWTEventListener(java.awt.@event.AWTEventListener listener) { }
		public virtual bool prepareImage(Image image, int width, int height, java.awt.image.ImageObserver observer) { return true; }
		public virtual int checkImage(Image image, int width, int height, java.awt.image.ImageObserver observer) { return java.awt.image.ImageObserver.ALLBITS | java.awt.image.ImageObserver.WIDTH | java.awt.image.ImageObserver.HEIGHT; }

		public virtual Image createImage(java.awt.image.ImageProducer producer) { return java.awt.image.ImageCollector.Collect(producer); }
		public virtual Image createImage(byte[] imagedata) { return createImage(imagedata, 0, imagedata.Length); }

		public virtual Image createImage(byte[] imagedata, int offset, int length)
		{
			var bytes = new byte[length];
			System.Array.Copy(imagedata, offset, bytes, 0, length);
			return java.awt.image.BufferedImage.FromEncoded(bytes) ?? new java.awt.image.BufferedImage(1, 1, java.awt.image.BufferedImage.TYPE_INT_ARGB);
		}

		public virtual Image createImage(string filename)
		{
			try
			{
				return createImage(System.IO.File.ReadAllBytes(filename));
			}
			catch (System.Exception)
			{
				return new java.awt.image.BufferedImage(1, 1, java.awt.image.BufferedImage.TYPE_INT_ARGB);
			}
		}

		public virtual Image createImage(java.net.URL url)
		{
			try
			{
				java.io.InputStream input = url.openStream();
				try
				{
					var ms = new System.IO.MemoryStream();
					var buf = new byte[8192];
					int n;
					while ((n = input.read(buf, 0, buf.Length)) > 0) ms.Write((byte[])(object)buf, 0, n);
					return createImage(ms.ToArray());
				}
				finally
				{
					input.close();
				}
			}
			catch (System.Exception)
			{
				return new java.awt.image.BufferedImage(1, 1, java.awt.image.BufferedImage.TYPE_INT_ARGB);
			}
		}

		// Desktop-property listeners, kept per property name (a headless toolkit has no desktop properties that change).
		private readonly java.beans.PropertyChangeSupport desktopProperties;

		public virtual void addPropertyChangeListener(string name, java.beans.PropertyChangeListener pcl)
		{
			if (pcl != null) desktopProperties.addPropertyChangeListener(name, pcl);
		}

		public virtual void removePropertyChangeListener(string name, java.beans.PropertyChangeListener pcl)
		{
			if (pcl != null) desktopProperties.removePropertyChangeListener(name, pcl);
		}

		public virtual java.beans.PropertyChangeListener[] getPropertyChangeListeners() { return desktopProperties.getPropertyChangeListeners(); }
		public virtual java.beans.PropertyChangeListener[] getPropertyChangeListeners(string name) { return desktopProperties.getPropertyChangeListeners(name); }

		private readonly Dictionary<string, Image> imageCache = new Dictionary<string, Image>();

		public virtual Image getImage(string filename)
		{
			lock (imageCache)
			{
				if (!imageCache.TryGetValue(filename, out Image img)) imageCache[filename] = img = createImage(filename);
				return img;
			}
		}

		public virtual Image getImage(java.net.URL url)
		{
			string key = url.toString();
			lock (imageCache)
			{
				if (!imageCache.TryGetValue(key, out Image img)) imageCache[key] = img = createImage(url);
				return img;
			}
		}
	}

	internal sealed class HeadlessToolkit : Toolkit
	{
		private readonly java.awt.datatransfer.Clipboard clipboard = new java.awt.datatransfer.Clipboard("System");

		public override java.awt.datatransfer.Clipboard getSystemClipboard() { return clipboard; }
	}
}
