// Stand-in for IKVM's Java class library (java.awt.Image, java.awt.image: ImageObserver, BufferedImage, ImageProducer/
// ImageConsumer/ImageFilter/RGBImageFilter/FilteredImageSource, ColorModel), headless AWT.
// A BufferedImage keeps the strings (and shapes) drawn into it through its recording Graphics, so drawing the image
// hands them on; its ARGB pixels exist only when asked for (setRGB/getRGB/filters) and start transparent/black.
using System.Collections.Generic;

namespace java.awt
{
	public abstract class Image : java.lang.Object
	{
		protected Image() { }

		public abstract int getWidth(java.awt.image.ImageObserver observer);
		public abstract int getHeight(java.awt.image.ImageObserver observer);
		public abstract Graphics getGraphics();

		public virtual void flush() { }
	}
}

namespace java.awt.image
{
	public interface ImageObserver
	{
		const int FRAMEBITS = 16, ALLBITS = 32, ABORT = 128;
		bool imageUpdate(java.awt.Image img, int infoflags, int x, int y, int width, int height);
	}

	public interface RenderedImage
	{
		int getWidth();
		int getHeight();
	}

	public abstract class ColorModel : java.lang.Object, java.awt.Transparency
	{
		private static ColorModel rgbDefault;
		protected int pixel_bits;

		protected ColorModel(int bits) { pixel_bits = bits; }

		public static ColorModel getRGBdefault() { return rgbDefault ??= new DirectColorModel(32, 0x00ff0000, 0x0000ff00, 0x000000ff, unchecked((int)0xff000000)); }

		public abstract int getRGB(int pixel);
		public virtual bool hasAlpha() { return true; }
		public virtual int getTransparency() { return hasAlpha() ? java.awt.Transparency.TRANSLUCENT : java.awt.Transparency.OPAQUE; }
	}

	public class DirectColorModel : ColorModel
	{
		private readonly int rmask, gmask, bmask, amask;

		public DirectColorModel(int bits, int rmask, int gmask, int bmask, int amask) : base(bits)
		{
			this.rmask = rmask; this.gmask = gmask; this.bmask = bmask; this.amask = amask;
		}

		private static int Extract(int pixel, int mask)
		{
			if (mask == 0) return 0;
			uint m = (uint)mask, p = (uint)pixel & m;
			int shift = System.Numerics.BitOperations.TrailingZeroCount(m);
			uint max = m >> shift;
			uint v = p >> shift;
			return max == 255 ? (int)v : (int)(v * 255 / max);
		}

		public override int getRGB(int pixel)
		{
			int a = amask == 0 ? 255 : Extract(pixel, amask);
			return (a << 24) | (Extract(pixel, rmask) << 16) | (Extract(pixel, gmask) << 8) | Extract(pixel, bmask);
		}

		public override bool hasAlpha() { return amask != 0; }
	}

	public interface ImageConsumer
	{
		const int TOPDOWNLEFTRIGHT = 2, COMPLETESCANLINES = 4, SINGLEPASS = 8, SINGLEFRAME = 16;
		const int STATICIMAGEDONE = 3;
		void setDimensions(int width, int height);
		void setProperties(java.util.Hashtable props);
		void setColorModel(ColorModel model);
		void setHints(int hintflags);
		void setPixels(int x, int y, int w, int h, ColorModel model, byte[] pixels, int off, int scansize);
		void setPixels(int x, int y, int w, int h, ColorModel model, int[] pixels, int off, int scansize);
		void imageComplete(int status);
	}

	public interface ImageProducer
	{
		void addConsumer(ImageConsumer ic);
		void removeConsumer(ImageConsumer ic);
		void startProduction(ImageConsumer ic);
		void requestTopDownLeftRightResend(ImageConsumer ic);
	}

	public class ImageFilter : java.lang.Object, ImageConsumer, java.lang.Cloneable
	{
		protected ImageConsumer consumer;

		public ImageFilter() { }

		public virtual ImageFilter getFilterInstance(ImageConsumer ic)
		{
			var f = (ImageFilter)MemberwiseClone();
			f.consumer = ic;
			return f;
		}

		public virtual void setDimensions(int width, int height) { consumer.setDimensions(width, height); }
		public virtual void setProperties(java.util.Hashtable props) { consumer.setProperties(props); }
		public virtual void setColorModel(ColorModel model) { consumer.setColorModel(model); }
		public virtual void setHints(int hints) { consumer.setHints(hints); }
		public virtual void setPixels(int x, int y, int w, int h, ColorModel model, byte[] pixels, int off, int scansize) { consumer.setPixels(x, y, w, h, model, pixels, off, scansize); }
		public virtual void setPixels(int x, int y, int w, int h, ColorModel model, int[] pixels, int off, int scansize) { consumer.setPixels(x, y, w, h, model, pixels, off, scansize); }
		public virtual void imageComplete(int status) { consumer.imageComplete(status); }
	}

	public abstract class RGBImageFilter : ImageFilter
	{
		protected RGBImageFilter() { }

		public abstract int filterRGB(int x, int y, int rgb);

		public override void setColorModel(ColorModel model) { consumer.setColorModel(ColorModel.getRGBdefault()); }

		public virtual void filterRGBPixels(int x, int y, int w, int h, int[] pixels, int off, int scansize)
		{
			int index = off;
			for (int cy = 0; cy < h; cy++)
			{
				for (int cx = 0; cx < w; cx++)
				{
					pixels[index + cx] = filterRGB(x + cx, y + cy, pixels[index + cx]);
				}
				index += scansize;
			}
			consumer.setPixels(x, y, w, h, ColorModel.getRGBdefault(), pixels, off, scansize);
		}

		public override void setPixels(int x, int y, int w, int h, ColorModel model, byte[] pixels, int off, int scansize)
		{
			var rgb = new int[w];
			for (int cy = 0; cy < h; cy++)
			{
				for (int cx = 0; cx < w; cx++) rgb[cx] = model.getRGB(pixels[off + cy * scansize + cx] & 0xff);
				filterRGBPixels(x, y + cy, w, 1, rgb, 0, w);
			}
		}

		public override void setPixels(int x, int y, int w, int h, ColorModel model, int[] pixels, int off, int scansize)
		{
			var rgb = new int[w];
			for (int cy = 0; cy < h; cy++)
			{
				for (int cx = 0; cx < w; cx++) rgb[cx] = model.getRGB(pixels[off + cy * scansize + cx]);
				filterRGBPixels(x, y + cy, w, 1, rgb, 0, w);
			}
		}
	}

	public class FilteredImageSource : java.lang.Object, ImageProducer
	{
		private readonly ImageProducer src;
		private readonly ImageFilter filter;
		private readonly Dictionary<ImageConsumer, ImageFilter> proxies = new Dictionary<ImageConsumer, ImageFilter>();

		internal ImageProducer Source => src;

		private ImageFilter Proxy(ImageConsumer ic)
		{
			lock (proxies)
			{
				if (!proxies.TryGetValue(ic, out var f)) proxies[ic] = f = filter.getFilterInstance(ic);
				return f;
			}
		}

		public virtual void addConsumer(ImageConsumer ic) { src.addConsumer(Proxy(ic)); }

		public virtual void removeConsumer(ImageConsumer ic)
		{
			ImageFilter f;
			lock (proxies)
			{
				if (!proxies.TryGetValue(ic, out f)) return;
				proxies.Remove(ic);
			}
			src.removeConsumer(f);
		}

		public virtual void startProduction(ImageConsumer ic) { src.startProduction(Proxy(ic)); }
		public virtual void requestTopDownLeftRightResend(ImageConsumer ic) { src.requestTopDownLeftRightResend(Proxy(ic)); }
	}

	// Produces a BufferedImage's pixels for consumers.
	internal sealed class BufferedImageSource : java.lang.Object, ImageProducer
	{
		private readonly BufferedImage image;
		private readonly List<ImageConsumer> consumers = new List<ImageConsumer>();

		public void addConsumer(ImageConsumer ic) { lock (consumers) if (!consumers.Contains(ic)) consumers.Add(ic); }
		public void removeConsumer(ImageConsumer ic) { lock (consumers) consumers.Remove(ic); }

		public void startProduction(ImageConsumer ic)
		{
			addConsumer(ic);
			int w = image.getWidth(), h = image.getHeight();
			ic.setDimensions(w, h);
			ic.setColorModel(ColorModel.getRGBdefault());
			ic.setHints(ImageConsumer.TOPDOWNLEFTRIGHT | ImageConsumer.COMPLETESCANLINES | ImageConsumer.SINGLEPASS | ImageConsumer.SINGLEFRAME);
			int[] pixels = image.getRGB(0, 0, w, h, null, 0, w);
			ic.setPixels(0, 0, w, h, ColorModel.getRGBdefault(), pixels, 0, w);
			ic.imageComplete(ImageConsumer.STATICIMAGEDONE);
			removeConsumer(ic);
		}

		public void requestTopDownLeftRightResend(ImageConsumer ic) { }

		internal BufferedImage Image => image;
	}

	// Builds a BufferedImage from what a producer delivers (Toolkit.createImage(ImageProducer)).
	internal sealed class ImageCollector : java.lang.Object, ImageConsumer
	{
		private int width = -1, height = -1;
		private int[] pixels;

		private static BufferedImage Root(ImageProducer p)
		{
			if (p is BufferedImageSource bis) return bis.Image;
			if (p is FilteredImageSource fis) return Root(fis.Source);
			return null;
		}

		public void setDimensions(int w, int h)
		{
			width = w; height = h;
			pixels = new int[System.Math.Max(w, 0) * System.Math.Max(h, 0)];
		}

		public void setProperties(java.util.Hashtable props) { }
		public void setColorModel(ColorModel model) { }
		public void setHints(int hintflags) { }

		public void setPixels(int x, int y, int w, int h, ColorModel model, byte[] px, int off, int scansize)
		{
			for (int cy = 0; cy < h; cy++)
				for (int cx = 0; cx < w; cx++)
					Put(x + cx, y + cy, model.getRGB(px[off + cy * scansize + cx] & 0xff));
		}

		public void setPixels(int x, int y, int w, int h, ColorModel model, int[] px, int off, int scansize)
		{
			for (int cy = 0; cy < h; cy++)
				for (int cx = 0; cx < w; cx++)
					Put(x + cx, y + cy, model.getRGB(px[off + cy * scansize + cx]));
		}

		private void Put(int x, int y, int rgb)
		{
			if (pixels == null || x < 0 || y < 0 || x >= width || y >= height) return;
			pixels[y * width + x] = rgb;
		}

		public void imageComplete(int status) { }
	}

	public class BufferedImage : java.awt.Image, RenderedImage, java.awt.Transparency
	{
		public const int TYPE_INT_RGB = 1, TYPE_INT_ARGB = 2, TYPE_INT_ARGB_PRE = 3, TYPE_4BYTE_ABGR = 6, TYPE_4BYTE_ABGR_PRE = 7;

		private readonly int width, height, imageType;
		private int[] pixels;
		internal java.awt.Recording recording;

		public BufferedImage(int width, int height, int imageType)
		{
			this.width = width;
			this.height = height;
			this.imageType = imageType;
			recording = new java.awt.Recording(new java.awt.geom.Rectangle2D.Double(0, 0, width, height));
		}

		public virtual int getWidth() { return width; }
		public virtual int getHeight() { return height; }
		public override int getWidth(ImageObserver observer) { return width; }
		public override int getHeight(ImageObserver observer) { return height; }
		public virtual int getTransparency() { return imageType == TYPE_INT_ARGB || imageType == TYPE_INT_ARGB_PRE || imageType == TYPE_4BYTE_ABGR || imageType == TYPE_4BYTE_ABGR_PRE ? java.awt.Transparency.TRANSLUCENT : java.awt.Transparency.OPAQUE; }

		public override java.awt.Graphics getGraphics() { return createGraphics(); }

		public virtual java.awt.Graphics2D createGraphics()
		{
			var g = new java.awt.RecordingGraphics(recording);
			g.setColor(java.awt.Color.white);
			g.setBackground(java.awt.Color.black);
			return g;
		}

		private bool HasAlpha => getTransparency() != java.awt.Transparency.OPAQUE;

		private int[] Pixels()
		{
			if (pixels == null)
			{
				pixels = new int[width * height];
				if (!HasAlpha) System.Array.Fill(pixels, unchecked((int)0xff000000));
			}
			return pixels;
		}

		/// <summary>
		/// An x past the end of a row but still inside the array reads a pixel from the next row
		/// here, while Java's BufferedImage throws for any coordinate outside the image.
		/// </summary>
		public virtual int getRGB(int x, int y)
		{
			return Pixels()[y * width + x];
		}

		public virtual int[] getRGB(int startX, int startY, int w, int h, int[] rgbArray, int offset, int scansize)
		{
			rgbArray ??= new int[offset + h * scansize];
			for (int y = 0; y < h; y++)
				for (int x = 0; x < w; x++)
					rgbArray[offset + y * scansize + x] = getRGB(startX + x, startY + y);
			return rgbArray;
		}

		public override string toString() { return "BufferedImage@" + hashCode().ToString("x") + ": type = " + imageType + " width = " + width + " height = " + height; }

		// Reads the pixel size from PNG, GIF, JPEG or BMP data (what ImageIO/ImageIcon/Toolkit decode) into a blank image.
		internal static BufferedImage FromEncoded(byte[] data)
		{
			if (!EncodedSize(data, out int w, out int h)) return null;
			return new BufferedImage(w, h, TYPE_INT_ARGB);
		}

		internal static bool EncodedSize(byte[] d, out int w, out int h)
		{
			w = h = 0;
			if (d == null || d.Length < 10) return false;
			if (d.Length >= 24 && d[0] == 0x89 && d[1] == (byte)'P' && d[2] == (byte)'N' && d[3] == (byte)'G')
			{
				w = (d[16] << 24) | (d[17] << 16) | (d[18] << 8) | d[19];
				h = (d[20] << 24) | (d[21] << 16) | (d[22] << 8) | d[23];
			}
			else if (d[0] == (byte)'G' && d[1] == (byte)'I' && d[2] == (byte)'F')
			{
				w = d[6] | (d[7] << 8);
				h = d[8] | (d[9] << 8);
			}
			else if (d[0] == (byte)'B' && d[1] == (byte)'M' && d.Length >= 26)
			{
				w = System.BitConverter.ToInt32(d, 18);
				h = System.Math.Abs(System.BitConverter.ToInt32(d, 22));
			}
			else if (d[0] == 0xFF && d[1] == 0xD8)
			{
				int i = 2;
				while (i + 9 < d.Length)
				{
					if (d[i] != 0xFF) { i++; continue; }
					int marker = d[i + 1];
					if (marker == 0xD8 || marker == 0x01 || (marker >= 0xD0 && marker <= 0xD7)) { i += 2; continue; }
					int len = (d[i + 2] << 8) | d[i + 3];
					if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
					{
						h = (d[i + 5] << 8) | d[i + 6];
						w = (d[i + 7] << 8) | d[i + 8];
						break;
					}
					i += 2 + len;
				}
			}
			return w > 0 && h > 0;
		}
	}
}
