// Stand-in for IKVM's Java class library (java.awt.Graphics, Graphics2D), headless AWT: abstract as in Java;
// RecordingGraphics (RecordingGraphics.cs) is the one concrete implementation.
namespace java.awt
{
	public abstract class Graphics : java.lang.Object
	{
		protected Graphics() { }

		public abstract Graphics create();

		public virtual Graphics create(int x, int y, int width, int height)
		{
			Graphics g = create();
			if (g == null) return null;
			g.translate(x, y);
			g.clipRect(0, 0, width, height);
			return g;
		}

		public abstract void translate(int x, int y);
		public abstract Color getColor();
		public abstract void setColor(Color c);
		public abstract void setPaintMode();
		public abstract void setXORMode(Color c);
		public abstract Font getFont();
		public abstract void setFont(Font font);
		public virtual FontMetrics getFontMetrics() { return getFontMetrics(getFont()); }
		public abstract FontMetrics getFontMetrics(Font f);
		public abstract Rectangle getClipBounds();
		public abstract void clipRect(int x, int y, int width, int height);
		public abstract void setClip(int x, int y, int width, int height);
		public abstract Shape getClip();
		public abstract void setClip(Shape clip);
		public abstract void copyArea(int x, int y, int width, int height, int dx, int dy);
		public abstract void drawLine(int x1, int y1, int x2, int y2);
		public abstract void fillRect(int x, int y, int width, int height);

		public virtual void drawRect(int x, int y, int width, int height)
		{
			if (width < 0 || height < 0) return;
			drawLine(x, y, x + width, y);
			drawLine(x + width, y, x + width, y + height);
			drawLine(x, y + height, x + width, y + height);
			drawLine(x, y, x, y + height);
		}

		public abstract void clearRect(int x, int y, int width, int height);
		public abstract void drawRoundRect(int x, int y, int width, int height, int arcWidth, int arcHeight);
		public abstract void fillRoundRect(int x, int y, int width, int height, int arcWidth, int arcHeight);

		public virtual void draw3DRect(int x, int y, int width, int height, bool raised)
		{
			Color c = getColor();
			setColor(raised ? c.brighter() : c.darker());
			drawLine(x, y, x, y + height);
			drawLine(x + 1, y, x + width - 1, y);
			setColor(raised ? c.darker() : c.brighter());
			drawLine(x + 1, y + height, x + width, y + height);
			drawLine(x + width, y, x + width, y + height - 1);
			setColor(c);
		}

		public virtual void fill3DRect(int x, int y, int width, int height, bool raised)
		{
			fillRect(x + 1, y + 1, width - 2, height - 2);
			draw3DRect(x, y, width - 1, height - 1, raised);
		}

		public abstract void drawOval(int x, int y, int width, int height);
		public abstract void fillOval(int x, int y, int width, int height);
		public abstract void drawArc(int x, int y, int width, int height, int startAngle, int arcAngle);
		public abstract void fillArc(int x, int y, int width, int height, int startAngle, int arcAngle);
		public abstract void drawPolyline(int[] xPoints, int[] yPoints, int nPoints);
		public abstract void drawPolygon(int[] xPoints, int[] yPoints, int nPoints);
		public virtual void drawPolygon(Polygon p) { drawPolygon(p.xpoints, p.ypoints, p.npoints); }
		public abstract void fillPolygon(int[] xPoints, int[] yPoints, int nPoints);
		public virtual void fillPolygon(Polygon p) { fillPolygon(p.xpoints, p.ypoints, p.npoints); }
		public abstract void drawString(string str, int x, int y);
		public abstract void drawString(java.text.AttributedCharacterIterator iterator, int x, int y);
		public virtual void drawChars(char[] data, int offset, int length, int x, int y) { drawString(new string(data, offset, length), x, y); }

		public virtual void drawBytes(byte[] data, int offset, int length, int x, int y)
		{
			drawString(System.Text.Encoding.Latin1.GetString((byte[])(object)data, offset, length), x, y);
		}

		public abstract bool drawImage(Image img, int x, int y, java.awt.image.ImageObserver observer);
		public abstract bool drawImage(Image img, int x, int y, int width, int height, java.awt.image.ImageObserver observer);
		public abstract bool drawImage(Image img, int x, int y, Color bgcolor, java.awt.image.ImageObserver observer);
		public abstract bool drawImage(Image img, int x, int y, int width, int height, Color bgcolor, java.awt.image.ImageObserver observer);
		public abstract bool drawImage(Image img, int dx1, int dy1, int dx2, int dy2, int sx1, int sy1, int sx2, int sy2, java.awt.image.ImageObserver observer);
		public abstract bool drawImage(Image img, int dx1, int dy1, int dx2, int dy2, int sx1, int sy1, int sx2, int sy2, Color bgcolor, java.awt.image.ImageObserver observer);
		public abstract void dispose();

		[System.Obsolete]
		public virtual Rectangle getClipRect() { return getClipBounds(); }

		public virtual bool hitClip(int x, int y, int width, int height)
		{
			Rectangle clip = getClipBounds();
			if (clip == null) return true;
			return clip.intersects(new Rectangle(x, y, width, height));
		}

		public virtual Rectangle getClipBounds(Rectangle r)
		{
			Rectangle clip = getClipBounds();
			if (clip != null)
			{
				r.setBounds(clip.x, clip.y, clip.width, clip.height);
			}
			return r;
		}

		public override string toString() { return GetType().FullName + "[font=" + getFont() + ",color=" + getColor() + "]"; }
	}

	public abstract class Graphics2D : Graphics
	{
		protected Graphics2D() { }

		public abstract void draw(Shape s);
		public abstract bool drawImage(Image img, java.awt.geom.AffineTransform xform, java.awt.image.ImageObserver obs);
		public abstract void drawImage(java.awt.image.BufferedImage img, java.awt.image.BufferedImageOp op, int x, int y);
		public abstract void drawString(string str, float x, float y);
		public abstract void drawString(java.text.AttributedCharacterIterator iterator, float x, float y);
		public abstract void drawGlyphVector(java.awt.font.GlyphVector g, float x, float y);
		public abstract void fill(Shape s);
		public abstract bool hit(Rectangle rect, Shape s, bool onStroke);
		public abstract GraphicsConfiguration getDeviceConfiguration();
		public abstract void setComposite(Composite comp);
		public abstract void setPaint(Paint paint);
		public abstract void setStroke(Stroke s);
		public abstract void setRenderingHint(RenderingHints.Key hintKey, object hintValue);
		public abstract object getRenderingHint(RenderingHints.Key hintKey);
		public abstract void setRenderingHints(java.util.Map hints);
		public abstract void addRenderingHints(java.util.Map hints);
		public abstract RenderingHints getRenderingHints();
		public abstract void translate(double tx, double ty);
		public abstract void rotate(double theta);
		public abstract void rotate(double theta, double x, double y);
		public abstract void scale(double sx, double sy);
		public abstract void shear(double shx, double shy);
		public abstract void transform(java.awt.geom.AffineTransform tx);
		public abstract void setTransform(java.awt.geom.AffineTransform tx);
		public abstract java.awt.geom.AffineTransform getTransform();
		public abstract Paint getPaint();
		public abstract Composite getComposite();
		public abstract void setBackground(Color color);
		public abstract Color getBackground();
		public abstract Stroke getStroke();
		public abstract void clip(Shape s);
		public abstract java.awt.font.FontRenderContext getFontRenderContext();

		public override void draw3DRect(int x, int y, int width, int height, bool raised)
		{
			Paint p = getPaint();
			base.draw3DRect(x, y, width, height, raised);
			setPaint(p);
		}

		public override void fill3DRect(int x, int y, int width, int height, bool raised)
		{
			Paint p = getPaint();
			base.fill3DRect(x, y, width, height, raised);
			setPaint(p);
		}
	}

	public abstract class GraphicsConfiguration : java.lang.Object
	{
		protected GraphicsConfiguration() { }

		public abstract GraphicsDevice getDevice();
		public abstract Rectangle getBounds();

		public virtual java.awt.image.BufferedImage createCompatibleImage(int width, int height)
		{
			return new java.awt.image.BufferedImage(width, height, java.awt.image.BufferedImage.TYPE_INT_RGB);
		}

		public virtual java.awt.image.BufferedImage createCompatibleImage(int width, int height, int transparency)
		{
			return new java.awt.image.BufferedImage(width, height, transparency == Transparency.OPAQUE ? java.awt.image.BufferedImage.TYPE_INT_RGB : java.awt.image.BufferedImage.TYPE_INT_ARGB);
		}

		public virtual java.awt.geom.AffineTransform getDefaultTransform() { return new java.awt.geom.AffineTransform(); }
		public virtual java.awt.geom.AffineTransform getNormalizingTransform() { return new java.awt.geom.AffineTransform(); }
	}

	public abstract class GraphicsDevice : java.lang.Object
	{
		public const int TYPE_RASTER_SCREEN = 0, TYPE_PRINTER = 1, TYPE_IMAGE_BUFFER = 2;
		protected GraphicsDevice() { }
		public abstract int getType();
		public abstract string getIDstring();
		public abstract GraphicsConfiguration[] getConfigurations();
		public abstract GraphicsConfiguration getDefaultConfiguration();
	}

	public abstract class GraphicsEnvironment : java.lang.Object
	{
		protected GraphicsEnvironment() { }

		private static readonly GraphicsEnvironment local = new HeadlessEnvironment();

		public static GraphicsEnvironment getLocalGraphicsEnvironment() { return local; }
		public static bool isHeadless() { return true; }
		public virtual bool isHeadlessInstance() { return true; }

		public abstract GraphicsDevice[] getScreenDevices();
		public abstract GraphicsDevice getDefaultScreenDevice();
		public abstract Graphics2D createGraphics(java.awt.image.BufferedImage img);
		public abstract Font[] getAllFonts();
		public abstract string[] getAvailableFontFamilyNames();
		public abstract string[] getAvailableFontFamilyNames(java.util.Locale l);
		public virtual bool registerFont(Font font) { return true; }
		public virtual Rectangle getMaximumWindowBounds() { return getDefaultScreenDevice().getDefaultConfiguration().getBounds(); }
		public virtual Point getCenterPoint() { Rectangle r = getMaximumWindowBounds(); return new Point(r.x + r.width / 2, r.y + r.height / 2); }
	}

	// The stand-in's one screen (1280x1024) and its fonts.
	internal sealed class HeadlessEnvironment : GraphicsEnvironment
	{
		private static readonly string[] Families = { Font.DIALOG, Font.DIALOG_INPUT, Font.MONOSPACED, Font.SANS_SERIF, Font.SERIF };
		private readonly HeadlessDevice device = new HeadlessDevice();

		public override GraphicsDevice[] getScreenDevices() { return new GraphicsDevice[] { device }; }
		public override GraphicsDevice getDefaultScreenDevice() { return device; }
		public override Graphics2D createGraphics(java.awt.image.BufferedImage img) { return img.createGraphics(); }

		public override Font[] getAllFonts()
		{
			var fonts = new Font[Families.Length];
			for (int i = 0; i < fonts.Length; i++) fonts[i] = new Font(Families[i], Font.PLAIN, 1);
			return fonts;
		}

		public override string[] getAvailableFontFamilyNames() { return (string[])Families.Clone(); }
		public override string[] getAvailableFontFamilyNames(java.util.Locale l) { return getAvailableFontFamilyNames(); }

		private sealed class HeadlessDevice : GraphicsDevice
		{
			private readonly HeadlessConfiguration config;
			internal HeadlessDevice() { config = new HeadlessConfiguration(this); }
			public override int getType() { return TYPE_RASTER_SCREEN; }
			public override string getIDstring() { return ":0.0"; }
			public override GraphicsConfiguration[] getConfigurations() { return new GraphicsConfiguration[] { config }; }
			public override GraphicsConfiguration getDefaultConfiguration() { return config; }
		}

		private sealed class HeadlessConfiguration : GraphicsConfiguration
		{
			private readonly GraphicsDevice device;
			internal HeadlessConfiguration(GraphicsDevice device) { this.device = device; }
			public override GraphicsDevice getDevice() { return device; }
			public override Rectangle getBounds() { return new Rectangle(0, 0, Toolkit.ScreenWidth, Toolkit.ScreenHeight); }
		}

		internal static GraphicsConfiguration DefaultConfiguration => getLocalGraphicsEnvironment().getDefaultScreenDevice().getDefaultConfiguration();
	}
}
