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

		/// <summary>
		/// Always Ctrl in this stub, unlike Java, where the mask depends on the platform and is
		/// Meta on macOS.
		/// </summary>
		public virtual int getMenuShortcutKeyMask() { return java.awt.@event.InputEvent.CTRL_MASK; }
		public virtual void beep() { }
		public abstract java.awt.datatransfer.Clipboard getSystemClipboard();

		public virtual Image createImage(byte[] imagedata) { return createImage(imagedata, 0, imagedata.Length); }

		public virtual Image createImage(byte[] imagedata, int offset, int length)
		{
			var bytes = new byte[length];
			System.Array.Copy(imagedata, offset, bytes, 0, length);
			// Bytes that cannot be decoded give a 1x1 image here, unlike Java, whose image reports
			// an error to its observers when it is loaded.
			return java.awt.image.BufferedImage.FromEncoded(bytes) ?? new java.awt.image.BufferedImage(1, 1, java.awt.image.BufferedImage.TYPE_INT_ARGB);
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

		public virtual java.beans.PropertyChangeListener[] getPropertyChangeListeners(string name) { return desktopProperties.getPropertyChangeListeners(name); }

		private readonly Dictionary<string, Image> imageCache = new Dictionary<string, Image>();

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
