// Stand-in for IKVM's Java class library (java.awt.geom PathIterator, Path2D, GeneralPath, Area): plain path maths.
// Area is modelled as a union of rectangles (each added shape counts by its bounds), which answers contains/intersects/getBounds.
using System.Collections.Generic;

namespace java.awt.geom
{
	public interface PathIterator
	{
		const int WIND_NON_ZERO = 1;

		int getWindingRule();
		bool isDone();
		void next();
		int currentSegment(double[] coords);
	}

	internal sealed class PathBuilder
	{
		internal readonly List<int> Types = new List<int>();
		internal readonly List<double> Coords = new List<double>();

		internal void MoveTo(double x, double y) { Types.Add(0); Coords.Add(x); Coords.Add(y); }
		internal void LineTo(double x, double y) { Types.Add(1); Coords.Add(x); Coords.Add(y); }
		internal void QuadTo(double x1, double y1, double x2, double y2) { Types.Add(2); Coords.Add(x1); Coords.Add(y1); Coords.Add(x2); Coords.Add(y2); }
		internal void CurveTo(double x1, double y1, double x2, double y2, double x3, double y3)
		{
			Types.Add(3); Coords.Add(x1); Coords.Add(y1); Coords.Add(x2); Coords.Add(y2); Coords.Add(x3); Coords.Add(y3);
		}
		internal void Close() { Types.Add(4); }

		internal static int PointCount(int type) { return type == 4 ? 0 : type == 2 ? 2 : type == 3 ? 3 : 1; }

		internal void Append(PathIterator pi, bool connect)
		{
			var c = new double[6];
			while (!pi.isDone())
			{
				int t = pi.currentSegment(c);
				if (t == 0 && connect && Types.Count > 0 && Types[Types.Count - 1] != 4) t = 1;
				connect = false;
				Types.Add(t);
				for (int i = 0; i < PointCount(t) * 2; i++) Coords.Add(c[i]);
				pi.next();
			}
		}

		internal PathIterator Iterator(AffineTransform at, int rule) { return new Iter(Types.ToArray(), Coords.ToArray(), at, rule); }

		private sealed class Iter : java.lang.Object, PathIterator
		{
			private readonly int[] types;
			private readonly double[] coords;
			private readonly AffineTransform at;
			private readonly int rule;
			private int index, coordIndex;

			internal Iter(int[] types, double[] coords, AffineTransform at, int rule)
			{
				this.types = types; this.coords = coords; this.at = at; this.rule = rule;
			}

			public int getWindingRule() { return rule; }
			public bool isDone() { return index >= types.Length; }

			public void next()
			{
				coordIndex += PointCount(types[index]) * 2;
				index++;
			}

			public int currentSegment(double[] c)
			{
				int t = types[index];
				int n = PointCount(t);
				for (int i = 0; i < n; i++)
				{
					double x = coords[coordIndex + 2 * i], y = coords[coordIndex + 2 * i + 1];
					at?.Apply(ref x, ref y);
					c[2 * i] = x; c[2 * i + 1] = y;
				}
				return t;
			}
		}
	}

	public abstract class Path2D : java.lang.Object, java.awt.Shape, java.lang.Cloneable
	{
		public const int WIND_EVEN_ODD = 0;
		public const int WIND_NON_ZERO = 1;

		internal PathBuilder path = new PathBuilder();
		internal int windingRule = WIND_NON_ZERO;

		/// <summary>
		/// Always appends a move, whereas Java's Path2D overwrites the coordinates of a trailing
		/// moveTo rather than adding a second one.
		/// </summary>
		public virtual void moveTo(double x, double y) { path.MoveTo(x, y); }
		/// <summary>
		/// There is no check for an initial moveTo. Java throws IllegalPathStateException from
		/// lineTo, quadTo and curveTo on a path without one, but here the points are stored and
		/// Polygons opens a list for them.
		/// </summary>
		public virtual void lineTo(double x, double y) { path.LineTo(x, y); }
		public virtual void quadTo(double x1, double y1, double x2, double y2) { path.QuadTo(x1, y1, x2, y2); }
		public virtual void curveTo(double x1, double y1, double x2, double y2, double x3, double y3) { path.CurveTo(x1, y1, x2, y2, x3, y3); }
		/// <summary>
		/// Appends a close even right after another close, which Java skips, and on an empty path,
		/// where Java throws IllegalPathStateException.
		/// </summary>
		public virtual void closePath() { path.Close(); }

		public virtual Rectangle2D getBounds2D()
		{
			if (path.Coords.Count < 2) return new Rectangle2D.Double();
			double x1 = double.MaxValue, y1 = double.MaxValue, x2 = double.MinValue, y2 = double.MinValue;
			for (int i = 0; i + 1 < path.Coords.Count; i += 2)
			{
				x1 = System.Math.Min(x1, path.Coords[i]); x2 = System.Math.Max(x2, path.Coords[i]);
				y1 = System.Math.Min(y1, path.Coords[i + 1]); y2 = System.Math.Max(y2, path.Coords[i + 1]);
			}
			return new Rectangle2D.Double(x1, y1, x2 - x1, y2 - y1);
		}

		public virtual java.awt.Rectangle getBounds() { return getBounds2D().getBounds(); }

		// Point in polygon over the path's points (curves by their control points), honouring the winding rule.
		public virtual bool contains(double px, double py)
		{
			var flat = Polygons();
			int wind = 0, crossings = 0;
			foreach (var poly in flat)
			{
				for (int i = 0; i < poly.Count; i++)
				{
					var a = poly[i]; var b = poly[(i + 1) % poly.Count];
					if ((a.y <= py) != (b.y <= py))
					{
						double x = a.x + (py - a.y) * (b.x - a.x) / (b.y - a.y);
						if (px < x) { crossings++; wind += b.y > a.y ? 1 : -1; }
					}
				}
			}
			return windingRule == WIND_EVEN_ODD ? (crossings & 1) != 0 : wind != 0;
		}

		private List<List<(double x, double y)>> Polygons()
		{
			var result = new List<List<(double x, double y)>>();
			List<(double x, double y)> cur = null;
			int ci = 0;
			foreach (int t in path.Types)
			{
				int n = PathBuilder.PointCount(t);
				if (t == 0) { cur = new List<(double, double)>(); result.Add(cur); }
				for (int i = 0; i < n; i++)
				{
					if (cur == null) { cur = new List<(double, double)>(); result.Add(cur); }
					cur.Add((path.Coords[ci + 2 * i], path.Coords[ci + 2 * i + 1]));
				}
				ci += n * 2;
				if (t == 4) cur = null;
			}
			return result;
		}

		/// <summary>
		/// Only the four corners are tested, and a width or height of zero or less is not rejected.
		/// So a concave path whose edge cuts through the rectangle can still give true, where Java
		/// returns false for empty sizes and for any crossing edge.
		/// </summary>
		public virtual bool contains(double x, double y, double w, double h) { return contains(x, y) && contains(x + w, y) && contains(x, y + h) && contains(x + w, y + h); }
		public virtual bool intersects(double x, double y, double w, double h)
		{
			if (!getBounds2D().intersects(x, y, w, h)) return false;
			if (contains(x, y) || contains(x + w / 2, y + h / 2)) return true;
			var r = new Rectangle2D.Double(x, y, w, h);
			foreach (var poly in Polygons())
			{
				for (int i = 0; i < poly.Count; i++)
				{
					var a = poly[i]; var b = poly[(i + 1) % poly.Count];
					if (r.intersectsLine(a.x, a.y, b.x, b.y)) return true;
				}
			}
			return false;
		}
		public virtual bool intersects(Rectangle2D r) { return intersects(r.getX(), r.getY(), r.getWidth(), r.getHeight()); }
		public virtual PathIterator getPathIterator(AffineTransform at) { return path.Iterator(at, windingRule); }

		public class Double : Path2D
		{
			public Double() { }
			public Double(int rule) { windingRule = rule; }
			public Double(java.awt.Shape s, AffineTransform at)
			{
				var pi = s.getPathIterator(at);
				windingRule = pi.getWindingRule();
				path.Append(pi, false);
			}
		}

		public class Float : Path2D
		{
			public Float() { }
			public Float(int rule) { windingRule = rule; }
			/// <summary>
			/// Coordinates are stored as doubles, so Float paths keep full double precision instead
			/// of rounding to float as Java's do.
			/// </summary>
			public virtual void moveTo(float x, float y) { path.MoveTo(x, y); }
			public virtual void lineTo(float x, float y) { path.LineTo(x, y); }
		}
	}

	public sealed class GeneralPath : Path2D.Float
	{
		public GeneralPath() { }
		public GeneralPath(int rule) : base(rule) { }
	}

	public class Area : java.lang.Object, java.awt.Shape, java.lang.Cloneable
	{
		private List<Rectangle2D> parts = new List<Rectangle2D>();

		public Area() { }

		/// <summary>
		/// A null shape gives an empty Area here; Java throws NullPointerException.
		/// </summary>
		public Area(java.awt.Shape s)
		{
			if (s is Area a) { foreach (var r in a.parts) parts.Add(r.getBounds2D()); }
			else if (s != null)
			{
				var b = s.getBounds2D();
				if (!b.isEmpty()) parts.Add(b);
			}
		}

		public virtual void add(Area other)
		{
			foreach (var r in other.parts)
			{
				foreach (var piece in Subtract(new List<Rectangle2D> { r.getBounds2D() }, parts)) parts.Add(piece);
			}
		}

		public virtual void subtract(Area other) { parts = Subtract(parts, other.parts); }

		public virtual void intersect(Area other)
		{
			var result = new List<Rectangle2D>();
			foreach (var a in parts)
			{
				foreach (var b in other.parts)
				{
					var i = a.createIntersection(b);
					if (!i.isEmpty()) result.Add(i);
				}
			}
			parts = result;
		}

		public virtual bool isEmpty() { return parts.Count == 0; }

		/// <summary>
		/// Each piece becomes the bounds of its transformed rectangle, so a rotation or shear
		/// enlarges the area, unlike Java's exact transform.
		/// </summary>
		public virtual void transform(AffineTransform at)
		{
			var result = new List<Rectangle2D>();
			foreach (var r in parts)
			{
				var b = at.createTransformedShape(r).getBounds2D();
				if (!b.isEmpty()) result.Add(b);
			}
			parts = result;
		}

		// Rectangle difference: each rectangle of 'from' minus every rectangle of 'minus', as disjoint pieces.
		private static List<Rectangle2D> Subtract(List<Rectangle2D> from, List<Rectangle2D> minus)
		{
			var current = new List<Rectangle2D>();
			foreach (var r in from) current.Add(r.getBounds2D());
			foreach (var m in minus)
			{
				var next = new List<Rectangle2D>();
				foreach (var r in current)
				{
					if (!r.intersects(m)) { next.Add(r); continue; }
					double rx1 = r.getMinX(), ry1 = r.getMinY(), rx2 = r.getMaxX(), ry2 = r.getMaxY();
					double ix1 = System.Math.Max(rx1, m.getMinX()), iy1 = System.Math.Max(ry1, m.getMinY());
					double ix2 = System.Math.Min(rx2, m.getMaxX()), iy2 = System.Math.Min(ry2, m.getMaxY());
					if (iy1 > ry1) next.Add(new Rectangle2D.Double(rx1, ry1, rx2 - rx1, iy1 - ry1));
					if (ry2 > iy2) next.Add(new Rectangle2D.Double(rx1, iy2, rx2 - rx1, ry2 - iy2));
					if (ix1 > rx1) next.Add(new Rectangle2D.Double(rx1, iy1, ix1 - rx1, iy2 - iy1));
					if (rx2 > ix2) next.Add(new Rectangle2D.Double(ix2, iy1, rx2 - ix2, iy2 - iy1));
				}
				current = next;
			}
			return current;
		}

		public virtual Rectangle2D getBounds2D()
		{
			if (parts.Count == 0) return new Rectangle2D.Double();
			Rectangle2D b = parts[0].getBounds2D();
			for (int i = 1; i < parts.Count; i++) b.add(parts[i]);
			return b;
		}

		public virtual java.awt.Rectangle getBounds() { return getBounds2D().getBounds(); }

		public virtual bool contains(double x, double y)
		{
			foreach (var r in parts) if (r.contains(x, y)) return true;
			return false;
		}

		public virtual bool contains(double x, double y, double w, double h)
		{
			if (w <= 0 || h <= 0) return false;
			var rest = Subtract(new List<Rectangle2D> { new Rectangle2D.Double(x, y, w, h) }, parts);
			return rest.Count == 0;
		}

		public virtual bool intersects(double x, double y, double w, double h)
		{
			foreach (var r in parts) if (r.intersects(x, y, w, h)) return true;
			return false;
		}

		public virtual bool intersects(Rectangle2D r) { return intersects(r.getX(), r.getY(), r.getWidth(), r.getHeight()); }

		public virtual PathIterator getPathIterator(AffineTransform at)
		{
			var p = new PathBuilder();
			foreach (var r in parts) p.Append(r.getPathIterator(null), false);
			return p.Iterator(at, Path2D.WIND_NON_ZERO);
		}
	}
}
