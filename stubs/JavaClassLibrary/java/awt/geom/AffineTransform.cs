// Stand-in for IKVM's Java class library (java.awt.geom.AffineTransform and NoninvertibleTransformException): real 2D affine maths.
namespace java.awt.geom
{
	public class NoninvertibleTransformException : java.lang.Exception
	{
		public NoninvertibleTransformException(string message) : base(message) { }
	}

	public class AffineTransform : java.lang.Object, java.lang.Cloneable, java.io.Serializable
	{
		// x' = m00*x + m01*y + m02 ; y' = m10*x + m11*y + m12
		private double m00 = 1, m10, m01, m11 = 1, m02, m12;

		public AffineTransform() { }
		public AffineTransform(AffineTransform t) { setTransform(t); }
		public AffineTransform(double m00, double m10, double m01, double m11, double m02, double m12) { setTransform(m00, m10, m01, m11, m02, m12); }
		public AffineTransform(float m00, float m10, float m01, float m11, float m02, float m12) { setTransform(m00, m10, m01, m11, m02, m12); }

		public AffineTransform(double[] m)
		{
			m00 = m[0]; m10 = m[1]; m01 = m[2]; m11 = m[3];
			if (m.Length > 5) { m02 = m[4]; m12 = m[5]; }
		}

		public static AffineTransform getTranslateInstance(double tx, double ty) { var t = new AffineTransform(); t.setToTranslation(tx, ty); return t; }
		public static AffineTransform getScaleInstance(double sx, double sy) { var t = new AffineTransform(); t.setToScale(sx, sy); return t; }
		public static AffineTransform getRotateInstance(double theta) { var t = new AffineTransform(); t.setToRotation(theta); return t; }
		public static AffineTransform getRotateInstance(double theta, double ax, double ay) { var t = new AffineTransform(); t.setToRotation(theta, ax, ay); return t; }

		public virtual double getScaleX() { return m00; }
		public virtual double getScaleY() { return m11; }
		public virtual double getShearX() { return m01; }
		public virtual double getShearY() { return m10; }
		public virtual double getDeterminant() { return m00 * m11 - m01 * m10; }

		public virtual void getMatrix(double[] m)
		{
			m[0] = m00; m[1] = m10; m[2] = m01; m[3] = m11;
			if (m.Length > 5) { m[4] = m02; m[5] = m12; }
		}

		public virtual void setToTranslation(double tx, double ty) { setTransform(1, 0, 0, 1, tx, ty); }
		public virtual void setToScale(double sx, double sy) { setTransform(sx, 0, 0, sy, 0, 0); }

		public virtual void setToRotation(double theta)
		{
			double s = System.Math.Sin(theta), c = System.Math.Cos(theta);
			if (System.Math.Abs(s) < 1e-15) s = 0;
			if (System.Math.Abs(c) < 1e-15) c = 0;
			setTransform(c, s, -s, c, 0, 0);
		}

		public virtual void setToRotation(double theta, double ax, double ay)
		{
			setToRotation(theta);
			m02 = ax - (m00 * ax + m01 * ay);
			m12 = ay - (m10 * ax + m11 * ay);
		}

		public virtual void setTransform(AffineTransform t) { setTransform(t.m00, t.m10, t.m01, t.m11, t.m02, t.m12); }

		public virtual void setTransform(double m00, double m10, double m01, double m11, double m02, double m12)
		{
			this.m00 = m00; this.m10 = m10; this.m01 = m01; this.m11 = m11; this.m02 = m02; this.m12 = m12;
		}

		public virtual void translate(double tx, double ty)
		{
			m02 += m00 * tx + m01 * ty;
			m12 += m10 * tx + m11 * ty;
		}

		public virtual void scale(double sx, double sy)
		{
			m00 *= sx; m10 *= sx; m01 *= sy; m11 *= sy;
		}

		public virtual void rotate(double theta) { concatenate(getRotateInstance(theta)); }
		public virtual void rotate(double theta, double ax, double ay) { concatenate(getRotateInstance(theta, ax, ay)); }

		// this = this x t (t applied first)
		public virtual void concatenate(AffineTransform t)
		{
			double n00 = m00 * t.m00 + m01 * t.m10, n01 = m00 * t.m01 + m01 * t.m11, n02 = m00 * t.m02 + m01 * t.m12 + m02;
			double n10 = m10 * t.m00 + m11 * t.m10, n11 = m10 * t.m01 + m11 * t.m11, n12 = m10 * t.m02 + m11 * t.m12 + m12;
			setTransform(n00, n10, n01, n11, n02, n12);
		}

		// this = t x this (t applied last)
		public virtual void preConcatenate(AffineTransform t)
		{
			var copy = new AffineTransform(t);
			copy.concatenate(this);
			setTransform(copy);
		}

		public virtual AffineTransform createInverse()
		{
			double det = getDeterminant();
			if (det == 0 || double.IsNaN(det) || double.IsInfinity(det)) throw new NoninvertibleTransformException("no inverse (determinant " + det + ")");
			return new AffineTransform(m11 / det, -m10 / det, -m01 / det, m00 / det,
				(m01 * m12 - m11 * m02) / det, (m10 * m02 - m00 * m12) / det);
		}

		public virtual Point2D transform(Point2D src, Point2D dst)
		{
			double x = src.getX(), y = src.getY();
			if (dst == null) dst = src is Point2D.Float ? new Point2D.Float() : (Point2D)new Point2D.Double();
			dst.setLocation(m00 * x + m01 * y + m02, m10 * x + m11 * y + m12);
			return dst;
		}

		public virtual java.awt.Shape createTransformedShape(java.awt.Shape s)
		{
			if (s == null) return null;
			return new Path2D.Double(s, this);
		}

		internal void Apply(ref double x, ref double y)
		{
			double nx = m00 * x + m01 * y + m02;
			y = m10 * x + m11 * y + m12;
			x = nx;
		}

		public virtual object clone() { return new AffineTransform(this); }

		public override bool equals(object obj)
		{
			return obj is AffineTransform t && t.m00 == m00 && t.m01 == m01 && t.m02 == m02 && t.m10 == m10 && t.m11 == m11 && t.m12 == m12;
		}

		public override int hashCode()
		{
			return m00.GetHashCode() ^ m01.GetHashCode() * 3 ^ m02.GetHashCode() * 7 ^ m10.GetHashCode() * 11 ^ m11.GetHashCode() * 13 ^ m12.GetHashCode() * 17;
		}

		public override string toString()
		{
			return "AffineTransform[[" + m00 + ", " + m01 + ", " + m02 + "], [" + m10 + ", " + m11 + ", " + m12 + "]]";
		}
	}
}
