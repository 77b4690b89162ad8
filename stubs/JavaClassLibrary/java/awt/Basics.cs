// Stand-in for IKVM's Java class library (java.awt value types and small interfaces: AWTEvent, Shape, Dimension, Point,
// Insets, Rectangle, Polygon, ItemSelectable, Adjustable, ActiveEvent, Transparency, HeadlessException, AWTException), headless AWT.
namespace java.awt
{
	public abstract class AWTEvent : java.util.EventObject
	{
		public const long COMPONENT_EVENT_MASK = 0x01, MOUSE_EVENT_MASK = 0x10, MOUSE_MOTION_EVENT_MASK = 0x20, MOUSE_WHEEL_EVENT_MASK = 0x20000;

		protected internal int id;
		protected internal bool consumed;

		protected AWTEvent(object source, int id) : base(source)
		{
			this.id = id;
		}

		public virtual int getID() { return id; }
		public virtual void setSource(object newSource) { source = newSource; }
		public virtual void consume() { consumed = true; }
		public virtual bool isConsumed() { return consumed; }
		public virtual string paramString() { return ""; }

		public override string toString()
		{
			// AWT prints the source component's name here when the source is a Component, and the
			// source itself otherwise; this stub always appends the source object.
			return GetType().FullName + "[" + paramString() + "] on " + getSource();
		}
	}

	public interface Shape
	{
		Rectangle getBounds();
		java.awt.geom.Rectangle2D getBounds2D();
		bool contains(double x, double y);
		bool intersects(double x, double y, double w, double h);
		bool intersects(java.awt.geom.Rectangle2D r);
		bool contains(double x, double y, double w, double h);
		java.awt.geom.PathIterator getPathIterator(java.awt.geom.AffineTransform at);
	}

	public interface ItemSelectable
	{
		object[] getSelectedObjects();
		void addItemListener(java.awt.@event.ItemListener l);
		void removeItemListener(java.awt.@event.ItemListener l);
	}

	public interface Adjustable
	{
		int getOrientation();
		int getValue();
		void setValue(int v);
		int getMinimum();
		int getMaximum();
		int getVisibleAmount();
	}

	public interface ActiveEvent
	{
		void dispatch();
	}

	public interface Transparency
	{
		const int OPAQUE = 1;
		const int BITMASK = 2;
		const int TRANSLUCENT = 3;
		int getTransparency();
	}

	public class HeadlessException : java.lang.UnsupportedOperationException
	{
		public HeadlessException() : base("headless") { }
	}

	public class AWTException : java.lang.Exception
	{
	}

	public class IllegalComponentStateException : java.lang.IllegalStateException
	{
		public IllegalComponentStateException() { }
		public IllegalComponentStateException(string msg) : base(msg) { }
	}

	public class Dimension : java.awt.geom.Dimension2D, java.io.Serializable
	{
		public int width;
		public int height;

		public Dimension() { }
		public Dimension(int width, int height) { this.width = width; this.height = height; }
		public Dimension(Dimension d) : this(d.width, d.height) { }

		public override double getWidth() { return width; }

		public override bool equals(object obj) { return obj is Dimension d && d.width == width && d.height == height; }
		public override int hashCode() { int s = width + height; return s * (s + 1) / 2 + width; }
		/// <summary>
		/// AWT builds this text from the runtime class name, so a subclass prints its own name;
		/// here the name is always java.awt.Dimension, as it is fixed for Point, Insets and
		/// Rectangle below.
		/// </summary>
		public override string toString() { return "java.awt.Dimension[width=" + width + ",height=" + height + "]"; }
	}

	public class Point : java.awt.geom.Point2D, java.io.Serializable
	{
		public int x;
		public int y;

		public Point() { }
		public Point(int x, int y) { this.x = x; this.y = y; }

		public override double getX() { return x; }
		public override double getY() { return y; }
		public override void setLocation(double x, double y) { this.x = (int)System.Math.Floor(x + 0.5); this.y = (int)System.Math.Floor(y + 0.5); }
		public virtual void translate(int dx, int dy) { x += dx; y += dy; }

		public override bool equals(object obj)
		{
			if (obj is Point p) return p.x == x && p.y == y;
			return base.equals(obj);
		}

		public override int hashCode() { return base.hashCode(); }
		public override string toString() { return "java.awt.Point[x=" + x + ",y=" + y + "]"; }
	}

	public class Insets : java.lang.Object, java.lang.Cloneable, java.io.Serializable
	{
		public int top, left, bottom, right;

		public Insets(int top, int left, int bottom, int right) { set(top, left, bottom, right); }

		public virtual void set(int top, int left, int bottom, int right)
		{
			this.top = top; this.left = left; this.bottom = bottom; this.right = right;
		}

		public virtual object clone() { return new Insets(top, left, bottom, right); }
		public override bool equals(object obj) { return obj is Insets i && i.top == top && i.left == left && i.bottom == bottom && i.right == right; }
		/// <summary>
		/// AWT derives Insets.hashCode from nested triangular sums of the four sides; this XOR of
		/// scaled sides gives other values, so hashes don't match Java's.
		/// </summary>
		public override int hashCode() { return top ^ left * 31 ^ bottom * 131 ^ right * 1031; }
		public override string toString() { return "java.awt.Insets[top=" + top + ",left=" + left + ",bottom=" + bottom + ",right=" + right + "]"; }
	}

	public class Rectangle : java.awt.geom.Rectangle2D, Shape, java.io.Serializable
	{
		public int x, y, width, height;

		public Rectangle() { }
		public Rectangle(int x, int y, int width, int height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public Rectangle(int width, int height) : this(0, 0, width, height) { }
		public Rectangle(Dimension d) : this(0, 0, d.width, d.height) { }
		public Rectangle(Rectangle r) : this(r.x, r.y, r.width, r.height) { }

		public override double getX() { return x; }
		public override double getY() { return y; }
		public override double getWidth() { return width; }
		public override double getHeight() { return height; }
		public override bool isEmpty() { return width <= 0 || height <= 0; }
		public override java.awt.Rectangle getBounds() { return new Rectangle(x, y, width, height); }
		public override java.awt.geom.Rectangle2D getBounds2D() { return new Rectangle(x, y, width, height); }
		public virtual void setBounds(int x, int y, int w, int h) { this.x = x; this.y = y; width = w; height = h; }
		public virtual void translate(int dx, int dy) { x += dx; y += dy; }

		/// <summary>
		/// AWT clips coordinates and sizes that leave the int range; here the floor and ceiling go
		/// through a plain (int) cast with no clipping.
		/// </summary>
		public override void setRect(double x, double y, double w, double h)
		{
			int nx = (int)System.Math.Floor(x), ny = (int)System.Math.Floor(y);
			int nw = (int)System.Math.Ceiling(x + w) - nx, nh = (int)System.Math.Ceiling(y + h) - ny;
			setBounds(nx, ny, nw, nh);
		}

		public virtual bool contains(int px, int py) { return inside(px, py); }
		public virtual bool contains(int px, int py, int w, int h) { return contains((double)px, py, w, h); }
		public virtual bool contains(Rectangle r) { return contains(r.x, r.y, r.width, r.height); }

		public virtual bool inside(int px, int py)
		{
			return width > 0 && height > 0 && px >= x && py >= y && px < x + width && py < y + height;
		}

		public virtual bool intersects(Rectangle r)
		{
			if (r.width <= 0 || r.height <= 0 || width <= 0 || height <= 0) return false;
			return r.x + r.width > x && r.y + r.height > y && r.x < x + width && r.y < y + height;
		}

		public virtual Rectangle intersection(Rectangle r)
		{
			int x1 = System.Math.Max(x, r.x), y1 = System.Math.Max(y, r.y);
			int x2 = System.Math.Min(x + width, r.x + r.width), y2 = System.Math.Min(y + height, r.y + r.height);
			return new Rectangle(x1, y1, x2 - x1, y2 - y1);
		}

		/// <summary>
		/// AWT's grow works in long arithmetic and saturates at the int range; these sums are not
		/// clamped.
		/// </summary>
		public virtual void grow(int h, int v) { x -= h; y -= v; width += 2 * h; height += 2 * v; }

		public override java.awt.geom.Rectangle2D createIntersection(java.awt.geom.Rectangle2D r)
		{
			if (r is Rectangle rr) return intersection(rr);
			var d = new java.awt.geom.Rectangle2D.Double(); intersect(this, r, d); return d;
		}

		public override bool equals(object obj)
		{
			if (obj is Rectangle r) return r.x == x && r.y == y && r.width == width && r.height == height;
			return base.equals(obj);
		}

		public override int hashCode() { return base.hashCode(); }
		public override string toString() { return "java.awt.Rectangle[x=" + x + ",y=" + y + ",width=" + width + ",height=" + height + "]"; }
	}

	public class Polygon : java.lang.Object, Shape, java.io.Serializable
	{
		public int npoints;
		public int[] xpoints;
		public int[] ypoints;

		public Polygon() { xpoints = new int[4]; ypoints = new int[4]; }

		/// <summary>
		/// AWT throws NegativeArraySizeException for a negative n and IndexOutOfBoundsException
		/// when n exceeds either array; here such input fails with the .NET exceptions of array
		/// creation and Array.Copy instead.
		/// </summary>
		public Polygon(int[] xs, int[] ys, int n)
		{
			npoints = n;
			xpoints = new int[n]; ypoints = new int[n];
			System.Array.Copy(xs, xpoints, n); System.Array.Copy(ys, ypoints, n);
		}

		private java.awt.geom.Path2D ToPath()
		{
			var p = new java.awt.geom.Path2D.Double(java.awt.geom.Path2D.WIND_EVEN_ODD);
			for (int i = 0; i < npoints; i++) { if (i == 0) p.moveTo(xpoints[i], ypoints[i]); else p.lineTo(xpoints[i], ypoints[i]); }
			if (npoints > 0) p.closePath();
			return p;
		}

		public virtual Rectangle getBounds() { return npoints == 0 ? new Rectangle() : ToPath().getBounds(); }
		public virtual java.awt.geom.Rectangle2D getBounds2D() { return getBounds(); }
		public virtual bool contains(double px, double py) { return ToPath().contains(px, py); }
		public virtual bool intersects(double px, double py, double w, double h) { return ToPath().intersects(px, py, w, h); }
		public virtual bool intersects(java.awt.geom.Rectangle2D r) { return intersects(r.getX(), r.getY(), r.getWidth(), r.getHeight()); }
		public virtual bool contains(double px, double py, double w, double h) { return ToPath().contains(px, py, w, h); }
		public virtual java.awt.geom.PathIterator getPathIterator(java.awt.geom.AffineTransform at) { return ToPath().getPathIterator(at); }
	}
}
