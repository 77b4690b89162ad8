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
		public abstract Font getFont();
		public abstract void setFont(Font font);
		public virtual FontMetrics getFontMetrics() { return getFontMetrics(getFont()); }
		public abstract FontMetrics getFontMetrics(Font f);
		public abstract Rectangle getClipBounds();
		public abstract void clipRect(int x, int y, int width, int height);
		public abstract void setClip(int x, int y, int width, int height);
		public abstract Shape getClip();
		public abstract void setClip(Shape clip);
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
			// The interior is filled in the current colour whatever raised says. Java's Graphics
			// fills a sunken (raised false) rectangle in the darker colour.
			fillRect(x + 1, y + 1, width - 2, height - 2);
			draw3DRect(x, y, width - 1, height - 1, raised);
		}

		public abstract void drawOval(int x, int y, int width, int height);
		public abstract void fillOval(int x, int y, int width, int height);
		public abstract void drawArc(int x, int y, int width, int height, int startAngle, int arcAngle);
		public abstract void fillArc(int x, int y, int width, int height, int startAngle, int arcAngle);
		public abstract void drawPolygon(int[] xPoints, int[] yPoints, int nPoints);
		public virtual void drawPolygon(Polygon p) { drawPolygon(p.xpoints, p.ypoints, p.npoints); }
		public abstract void fillPolygon(int[] xPoints, int[] yPoints, int nPoints);
		public virtual void fillPolygon(Polygon p) { fillPolygon(p.xpoints, p.ypoints, p.npoints); }
		public abstract void drawString(string str, int x, int y);
		public virtual void drawChars(char[] data, int offset, int length, int x, int y) { drawString(new string(data, offset, length), x, y); }

		public abstract bool drawImage(Image img, int x, int y, java.awt.image.ImageObserver observer);
		public abstract bool drawImage(Image img, int x, int y, int width, int height, java.awt.image.ImageObserver observer);
		public abstract void dispose();

		public override string toString() { return GetType().FullName + "[font=" + getFont() + ",color=" + getColor() + "]"; }
	}

	public abstract class Graphics2D : Graphics
	{
		protected Graphics2D() { }

		public abstract void draw(Shape s);
		public abstract void drawString(string str, float x, float y);
		public abstract void drawString(java.text.AttributedCharacterIterator iterator, float x, float y);
		public abstract void fill(Shape s);
		public abstract void setComposite(Composite comp);
		public abstract void setPaint(Paint paint);
		public abstract void setStroke(Stroke s);
		public abstract void setRenderingHint(RenderingHints.Key hintKey, object hintValue);
		public abstract object getRenderingHint(RenderingHints.Key hintKey);
		public abstract void translate(double tx, double ty);
		public abstract void rotate(double theta);
		public abstract void rotate(double theta, double x, double y);
		public abstract void scale(double sx, double sy);
		public abstract void transform(java.awt.geom.AffineTransform tx);
		public abstract void setTransform(java.awt.geom.AffineTransform tx);
		public abstract java.awt.geom.AffineTransform getTransform();
		public abstract Paint getPaint();
		public abstract void setBackground(Color color);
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

	/// <summary>
	/// Only the protected constructors are kept for these three classes. In Java,
	/// GraphicsEnvironment also has getLocalGraphicsEnvironment, the font family lists and the
	/// screen devices, and GraphicsDevice and GraphicsConfiguration carry their own abstract
	/// members.
	/// </summary>
	public abstract class GraphicsConfiguration : java.lang.Object
	{
		protected GraphicsConfiguration() { }
	}

	public abstract class GraphicsDevice : java.lang.Object
	{
		protected GraphicsDevice() { }
	}

	public abstract class GraphicsEnvironment : java.lang.Object
	{
		protected GraphicsEnvironment() { }
	}

	// The stand-in's one screen (1280x1024) and its fonts.
	internal sealed class HeadlessEnvironment : GraphicsEnvironment
	{
		private sealed class HeadlessDevice : GraphicsDevice
		{
			private readonly HeadlessConfiguration config;
			internal HeadlessDevice() { config = new HeadlessConfiguration(this); }
		}

		private sealed class HeadlessConfiguration : GraphicsConfiguration
		{
			private readonly GraphicsDevice device;
			internal HeadlessConfiguration(GraphicsDevice device) { this.device = device; }
		}
	}
}
