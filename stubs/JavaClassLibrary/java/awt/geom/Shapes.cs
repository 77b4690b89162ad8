// Stand-in for IKVM's Java class library (java.awt.geom shapes): plain geometry maths, headless AWT.
using System.Collections.Generic;

namespace java.awt.geom
{
	public abstract class Point2D : java.lang.Object, java.lang.Cloneable
	{
		public abstract double getX();
		public abstract double getY();
		public abstract void setLocation(double x, double y);

		public static double distance(double x1, double y1, double x2, double y2)
		{
			double dx = x2 - x1, dy = y2 - y1;
			return System.Math.Sqrt(dx * dx + dy * dy);
		}

		public virtual double distance(double px, double py) { return distance(getX(), getY(), px, py); }
		public virtual double distance(Point2D p) { return distance(getX(), getY(), p.getX(), p.getY()); }

		public override bool equals(object obj)
		{
			return obj is Point2D p && p.getX() == getX() && p.getY() == getY();
		}

		public override int hashCode() { return getX().GetHashCode() * 31 ^ getY().GetHashCode(); }

		public class Double : Point2D
		{
			public double x, y;
			public Double() { }
			public Double(double x, double y) { this.x = x; this.y = y; }
			public override double getX() { return x; }
			public override double getY() { return y; }
			public override void setLocation(double x, double y) { this.x = x; this.y = y; }
			public override string toString() { return "Point2D.Double[" + x + ", " + y + "]"; }
		}

		public class Float : Point2D
		{
			public float x, y;
			public Float() { }
			public Float(float x, float y) { this.x = x; this.y = y; }
			public override double getX() { return x; }
			public override double getY() { return y; }
			public override void setLocation(double x, double y) { this.x = (float)x; this.y = (float)y; }
			public override string toString() { return "Point2D.Float[" + x + ", " + y + "]"; }
		}
	}

	public abstract class Dimension2D : java.lang.Object, java.lang.Cloneable
	{
		public abstract double getWidth();
		public virtual object clone() { return MemberwiseClone(); }
	}

	// Shared maths for shapes whose outline lies inside a rectangular frame.
	public abstract class RectangularShape : java.lang.Object, java.awt.Shape, java.lang.Cloneable
	{
		public abstract double getX();
		public abstract double getY();
		public abstract double getWidth();
		public abstract double getHeight();
		public abstract bool isEmpty();
		public abstract void setFrame(double x, double y, double w, double h);
		public abstract Rectangle2D getBounds2D();
		public abstract bool contains(double x, double y);
		public abstract bool intersects(double x, double y, double w, double h);
		public abstract bool contains(double x, double y, double w, double h);
		public abstract PathIterator getPathIterator(AffineTransform at);

		public virtual double getMinX() { return getX(); }
		public virtual double getMinY() { return getY(); }
		public virtual double getMaxX() { return getX() + getWidth(); }
		public virtual double getMaxY() { return getY() + getHeight(); }
		public virtual double getCenterX() { return getX() + getWidth() / 2.0; }
		public virtual double getCenterY() { return getY() + getHeight() / 2.0; }

		public virtual bool intersects(Rectangle2D r) { return intersects(r.getX(), r.getY(), r.getWidth(), r.getHeight()); }

		public virtual java.awt.Rectangle getBounds()
		{
			double w = getWidth(), h = getHeight();
			if (w < 0 || h < 0) return new java.awt.Rectangle();
			double x1 = System.Math.Floor(getX()), y1 = System.Math.Floor(getY());
			double x2 = System.Math.Ceiling(getX() + w), y2 = System.Math.Ceiling(getY() + h);
			return new java.awt.Rectangle((int)x1, (int)y1, (int)(x2 - x1), (int)(y2 - y1));
		}

		public virtual object clone() { return MemberwiseClone(); }
	}

	public abstract class Rectangle2D : RectangularShape
	{
		public abstract void setRect(double x, double y, double w, double h);
		public abstract Rectangle2D createIntersection(Rectangle2D r);

		public virtual void setRect(Rectangle2D r) { setRect(r.getX(), r.getY(), r.getWidth(), r.getHeight()); }
		public override void setFrame(double x, double y, double w, double h) { setRect(x, y, w, h); }
		public override Rectangle2D getBounds2D() { return (Rectangle2D)clone(); }

		public override bool contains(double x, double y)
		{
			double x0 = getX(), y0 = getY();
			return x >= x0 && y >= y0 && x < x0 + getWidth() && y < y0 + getHeight();
		}

		public override bool intersects(double x, double y, double w, double h)
		{
			if (isEmpty() || w <= 0 || h <= 0) return false;
			double x0 = getX(), y0 = getY();
			return x + w > x0 && y + h > y0 && x < x0 + getWidth() && y < y0 + getHeight();
		}

		public override bool contains(double x, double y, double w, double h)
		{
			if (isEmpty() || w <= 0 || h <= 0) return false;
			double x0 = getX(), y0 = getY();
			return x >= x0 && y >= y0 && x + w <= x0 + getWidth() && y + h <= y0 + getHeight();
		}

		public virtual bool intersectsLine(double x1, double y1, double x2, double y2)
		{
			return Line2D.RectIntersectsLine(getX(), getY(), getWidth(), getHeight(), x1, y1, x2, y2);
		}

		public virtual void add(Rectangle2D r)
		{
			double x1 = System.Math.Min(getMinX(), r.getMinX()), x2 = System.Math.Max(getMaxX(), r.getMaxX());
			double y1 = System.Math.Min(getMinY(), r.getMinY()), y2 = System.Math.Max(getMaxY(), r.getMaxY());
			setRect(x1, y1, x2 - x1, y2 - y1);
		}

		public static void intersect(Rectangle2D a, Rectangle2D b, Rectangle2D dest)
		{
			double x1 = System.Math.Max(a.getMinX(), b.getMinX()), y1 = System.Math.Max(a.getMinY(), b.getMinY());
			double x2 = System.Math.Min(a.getMaxX(), b.getMaxX()), y2 = System.Math.Min(a.getMaxY(), b.getMaxY());
			dest.setFrame(x1, y1, x2 - x1, y2 - y1);
		}

		public override PathIterator getPathIterator(AffineTransform at)
		{
			double x = getX(), y = getY(), w = getWidth(), h = getHeight();
			var p = new PathBuilder();
			p.MoveTo(x, y); p.LineTo(x + w, y); p.LineTo(x + w, y + h); p.LineTo(x, y + h); p.Close();
			return p.Iterator(at, PathIterator.WIND_NON_ZERO);
		}

		public override bool equals(object obj)
		{
			return obj is Rectangle2D r && r.getX() == getX() && r.getY() == getY() && r.getWidth() == getWidth() && r.getHeight() == getHeight();
		}

		public override int hashCode()
		{
			return getX().GetHashCode() ^ getY().GetHashCode() * 7 ^ getWidth().GetHashCode() * 31 ^ getHeight().GetHashCode() * 131;
		}

		public class Double : Rectangle2D
		{
			public double x, y, width, height;
			public Double() { }
			public Double(double x, double y, double w, double h) { setRect(x, y, w, h); }
			public override double getX() { return x; }
			public override double getY() { return y; }
			public override double getWidth() { return width; }
			public override double getHeight() { return height; }
			public override bool isEmpty() { return width <= 0 || height <= 0; }
			public override void setRect(double x, double y, double w, double h) { this.x = x; this.y = y; width = w; height = h; }
			public override Rectangle2D getBounds2D() { return new Double(x, y, width, height); }
			public override Rectangle2D createIntersection(Rectangle2D r) { var d = new Double(); intersect(this, r, d); return d; }
			public override string toString() { return "java.awt.geom.Rectangle2D$Double[x=" + x + ",y=" + y + ",w=" + width + ",h=" + height + "]"; }
		}

		public class Float : Rectangle2D
		{
			public float x, y, width, height;
			public Float() { }
			public Float(float x, float y, float w, float h) { setRect(x, y, w, h); }
			public override double getX() { return x; }
			public override double getY() { return y; }
			public override double getWidth() { return width; }
			public override double getHeight() { return height; }
			public override bool isEmpty() { return width <= 0 || height <= 0; }
			public virtual void setRect(float x, float y, float w, float h) { this.x = x; this.y = y; width = w; height = h; }
			public override void setRect(double x, double y, double w, double h) { this.x = (float)x; this.y = (float)y; width = (float)w; height = (float)h; }
			public override Rectangle2D getBounds2D() { return new Float(x, y, width, height); }
			/// <summary>
			/// Always builds a Rectangle2D.Double, whereas Java's Rectangle2D.Float returns a Float
			/// when the other rectangle is also a Float.
			/// </summary>
			public override Rectangle2D createIntersection(Rectangle2D r) { var d = new Double(); intersect(this, r, d); return d; }
			public override string toString() { return "java.awt.geom.Rectangle2D$Float[x=" + x + ",y=" + y + ",w=" + width + ",h=" + height + "]"; }
		}
	}

	public abstract class RoundRectangle2D : RectangularShape
	{
		public abstract double getArcWidth();
		public abstract double getArcHeight();
		public abstract void setRoundRect(double x, double y, double w, double h, double arcW, double arcH);

		public override void setFrame(double x, double y, double w, double h) { setRoundRect(x, y, w, h, getArcWidth(), getArcHeight()); }
		public override Rectangle2D getBounds2D() { return new Rectangle2D.Double(getX(), getY(), getWidth(), getHeight()); }

		public override bool contains(double px, double py)
		{
			if (isEmpty()) return false;
			double x = getX(), y = getY(), w = getWidth(), h = getHeight();
			if (px < x || py < y || px >= x + w || py >= y + h) return false;
			double aw = System.Math.Min(w, System.Math.Abs(getArcWidth())) / 2.0, ah = System.Math.Min(h, System.Math.Abs(getArcHeight())) / 2.0;
			double cx, cy;
			if (px < x + aw) cx = x + aw; else if (px > x + w - aw) cx = x + w - aw; else return true;
			if (py < y + ah) cy = y + ah; else if (py > y + h - ah) cy = y + h - ah; else return true;
			if (aw <= 0 || ah <= 0) return true;
			double dx = (px - cx) / aw, dy = (py - cy) / ah;
			return dx * dx + dy * dy <= 1.0;
		}

		/// <summary>
		/// Only the bounding frame is tested here, so a rectangle that touches just a cut-away
		/// corner counts as intersecting; Java's RoundRectangle2D takes the rounded corners into
		/// account.
		/// </summary>
		public override bool intersects(double x, double y, double w, double h)
		{
			return getBounds2D().intersects(x, y, w, h);
		}

		/// <summary>
		/// A rectangle with zero or negative width or height is not turned away first here, unlike
		/// Java, which returns false for it before testing corners.
		/// </summary>
		public override bool contains(double x, double y, double w, double h)
		{
			return contains(x, y) && contains(x + w, y) && contains(x, y + h) && contains(x + w, y + h);
		}

		/// <summary>
		/// Each corner is traced here as one quadratic curve, while Java's RoundRectangle2D
		/// iterator uses cubic curves for the corners.
		/// </summary>
		public override PathIterator getPathIterator(AffineTransform at)
		{
			double x = getX(), y = getY(), w = getWidth(), h = getHeight();
			double aw = System.Math.Min(w, getArcWidth()) / 2.0, ah = System.Math.Min(h, getArcHeight()) / 2.0;
			var p = new PathBuilder();
			p.MoveTo(x + aw, y);
			p.LineTo(x + w - aw, y);
			p.QuadTo(x + w, y, x + w, y + ah);
			p.LineTo(x + w, y + h - ah);
			p.QuadTo(x + w, y + h, x + w - aw, y + h);
			p.LineTo(x + aw, y + h);
			p.QuadTo(x, y + h, x, y + h - ah);
			p.LineTo(x, y + ah);
			p.QuadTo(x, y, x + aw, y);
			p.Close();
			return p.Iterator(at, PathIterator.WIND_NON_ZERO);
		}

		public class Double : RoundRectangle2D
		{
			public double x, y, width, height, arcwidth, archeight;
			public Double() { }
			public Double(double x, double y, double w, double h, double arcw, double arch) { setRoundRect(x, y, w, h, arcw, arch); }
			public override double getX() { return x; }
			public override double getY() { return y; }
			public override double getWidth() { return width; }
			public override double getHeight() { return height; }
			public override double getArcWidth() { return arcwidth; }
			public override double getArcHeight() { return archeight; }
			public override bool isEmpty() { return width <= 0 || height <= 0; }
			public override void setRoundRect(double x, double y, double w, double h, double arcw, double arch)
			{
				this.x = x; this.y = y; width = w; height = h; arcwidth = arcw; archeight = arch;
			}
		}

		public class Float : RoundRectangle2D
		{
			public float x, y, width, height, arcwidth, archeight;
			public Float() { }
			public Float(float x, float y, float w, float h, float arcw, float arch) { setRoundRect(x, y, w, h, arcw, arch); }
			public override double getX() { return x; }
			public override double getY() { return y; }
			public override double getWidth() { return width; }
			public override double getHeight() { return height; }
			public override double getArcWidth() { return arcwidth; }
			public override double getArcHeight() { return archeight; }
			public override bool isEmpty() { return width <= 0 || height <= 0; }
			public override void setRoundRect(double x, double y, double w, double h, double arcw, double arch)
			{
				this.x = (float)x; this.y = (float)y; width = (float)w; height = (float)h; arcwidth = (float)arcw; archeight = (float)arch;
			}
		}
	}

	public abstract class Ellipse2D : RectangularShape
	{
		public override Rectangle2D getBounds2D() { return new Rectangle2D.Double(getX(), getY(), getWidth(), getHeight()); }

		public override bool contains(double px, double py)
		{
			double w = getWidth(), h = getHeight();
			if (w <= 0 || h <= 0) return false;
			double nx = (px - getX()) / w - 0.5, ny = (py - getY()) / h - 0.5;
			return nx * nx + ny * ny < 0.25;
		}

		public override bool intersects(double x, double y, double w, double h)
		{
			if (w <= 0 || h <= 0 || isEmpty()) return false;
			double cx = getCenterX(), cy = getCenterY();
			double nx = System.Math.Max(x, System.Math.Min(cx, x + w)), ny = System.Math.Max(y, System.Math.Min(cy, y + h));
			return contains(nx, ny);
		}

		public override bool contains(double x, double y, double w, double h)
		{
			return contains(x, y) && contains(x + w, y) && contains(x, y + h) && contains(x + w, y + h);
		}

		/// <summary>
		/// The outline becomes a 24-sided polygon of straight segments here, while Java's Ellipse2D
		/// iterator describes it with four cubic curves.
		/// </summary>
		public override PathIterator getPathIterator(AffineTransform at)
		{
			double x = getX(), y = getY(), w = getWidth(), h = getHeight();
			var p = new PathBuilder();
			const int n = 24;
			for (int i = 0; i <= n; i++)
			{
				double a = 2 * System.Math.PI * i / n;
				double px = x + w / 2 + w / 2 * System.Math.Cos(a), py = y + h / 2 + h / 2 * System.Math.Sin(a);
				if (i == 0) p.MoveTo(px, py); else p.LineTo(px, py);
			}
			p.Close();
			return p.Iterator(at, PathIterator.WIND_NON_ZERO);
		}

		/// <summary>
		/// Only the empty constructor exists in this stub; Java's Ellipse2D.Double also has one
		/// taking x, y, w and h.
		/// </summary>
		public class Double : Ellipse2D
		{
			public double x, y, width, height;
			public Double() { }
			public override double getX() { return x; }
			public override double getY() { return y; }
			public override double getWidth() { return width; }
			public override double getHeight() { return height; }
			public override bool isEmpty() { return width <= 0 || height <= 0; }
			public override void setFrame(double x, double y, double w, double h) { this.x = x; this.y = y; width = w; height = h; }
		}

		public class Float : Ellipse2D
		{
			public float x, y, width, height;
			public Float() { }
			public Float(float x, float y, float w, float h) { setFrame(x, y, w, h); }
			public override double getX() { return x; }
			public override double getY() { return y; }
			public override double getWidth() { return width; }
			public override double getHeight() { return height; }
			public override bool isEmpty() { return width <= 0 || height <= 0; }
			public override void setFrame(double x, double y, double w, double h) { this.x = (float)x; this.y = (float)y; width = (float)w; height = (float)h; }
		}
	}

	public abstract class Line2D : java.lang.Object, java.awt.Shape, java.lang.Cloneable
	{
		public abstract double getX1();
		public abstract double getY1();
		public abstract double getX2();
		public abstract double getY2();
		public abstract void setLine(double x1, double y1, double x2, double y2);
		public abstract Rectangle2D getBounds2D();

		// Which side of the line through (x1,y1)-(x2,y2) the point is on, by the sign of the cross product.
		// A point on that line gives -1 before the start, 1 past the end and 0 on the segment.
		public static int relativeCCW(double x1, double y1, double x2, double y2, double px, double py)
		{
			double dx = x2 - x1, dy = y2 - y1, qx = px - x1, qy = py - y1;
			double cross = qx * dy - qy * dx;
			if (cross != 0.0) return cross > 0.0 ? 1 : -1;
			double along = qx * dx + qy * dy;
			if (along < 0.0) return -1;
			return along > dx * dx + dy * dy ? 1 : 0;
		}

		public static bool linesIntersect(double x1, double y1, double x2, double y2, double x3, double y3, double x4, double y4)
		{
			return relativeCCW(x1, y1, x2, y2, x3, y3) * relativeCCW(x1, y1, x2, y2, x4, y4) <= 0
				&& relativeCCW(x3, y3, x4, y4, x1, y1) * relativeCCW(x3, y3, x4, y4, x2, y2) <= 0;
		}

		internal static bool RectIntersectsLine(double rx, double ry, double rw, double rh, double x1, double y1, double x2, double y2)
		{
			if (rw <= 0 || rh <= 0) return false;
			bool Inside(double px, double py) => px >= rx && py >= ry && px <= rx + rw && py <= ry + rh;
			if (Inside(x1, y1) || Inside(x2, y2)) return true;
			return linesIntersect(x1, y1, x2, y2, rx, ry, rx + rw, ry) || linesIntersect(x1, y1, x2, y2, rx + rw, ry, rx + rw, ry + rh)
				|| linesIntersect(x1, y1, x2, y2, rx, ry + rh, rx + rw, ry + rh) || linesIntersect(x1, y1, x2, y2, rx, ry, rx, ry + rh);
		}

		public virtual bool contains(double x, double y) { return false; }
		public virtual bool contains(double x, double y, double w, double h) { return false; }
		public virtual bool intersects(double x, double y, double w, double h) { return RectIntersectsLine(x, y, w, h, getX1(), getY1(), getX2(), getY2()); }
		public virtual bool intersects(Rectangle2D r) { return intersects(r.getX(), r.getY(), r.getWidth(), r.getHeight()); }
		public virtual java.awt.Rectangle getBounds() { return getBounds2D().getBounds(); }

		public virtual PathIterator getPathIterator(AffineTransform at)
		{
			var p = new PathBuilder();
			p.MoveTo(getX1(), getY1()); p.LineTo(getX2(), getY2());
			return p.Iterator(at, PathIterator.WIND_NON_ZERO);
		}

		public class Double : Line2D
		{
			public double x1, y1, x2, y2;
			public Double() { }
			public Double(double x1, double y1, double x2, double y2) { setLine(x1, y1, x2, y2); }
			public override double getX1() { return x1; }
			public override double getY1() { return y1; }
			public override double getX2() { return x2; }
			public override double getY2() { return y2; }
			public override void setLine(double x1, double y1, double x2, double y2) { this.x1 = x1; this.y1 = y1; this.x2 = x2; this.y2 = y2; }
			public override Rectangle2D getBounds2D()
			{
				return new Rectangle2D.Double(System.Math.Min(x1, x2), System.Math.Min(y1, y2), System.Math.Abs(x2 - x1), System.Math.Abs(y2 - y1));
			}
		}

		/// <summary>
		/// Only the empty constructor exists in this stub; Java's Line2D.Float also has one taking
		/// the four end coordinates.
		/// </summary>
		public class Float : Line2D
		{
			public float x1, y1, x2, y2;
			public Float() { }
			public override double getX1() { return x1; }
			public override double getY1() { return y1; }
			public override double getX2() { return x2; }
			public override double getY2() { return y2; }
			public override void setLine(double x1, double y1, double x2, double y2) { this.x1 = (float)x1; this.y1 = (float)y1; this.x2 = (float)x2; this.y2 = (float)y2; }
			public override Rectangle2D getBounds2D()
			{
				return new Rectangle2D.Float(System.Math.Min(x1, x2), System.Math.Min(y1, y2), System.Math.Abs(x2 - x1), System.Math.Abs(y2 - y1));
			}
		}
	}
}
