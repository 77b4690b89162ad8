// Stand-in for IKVM's Java class library (java.awt.geom.AffineTransform and NoninvertibleTransformException): real 2D affine maths.
namespace java.awt.geom
{
	public class NoninvertibleTransformException : java.lang.Exception
	{
		public NoninvertibleTransformException(string message) : base(message) { }
	}

	public class AffineTransform : java.lang.Object, java.lang.Cloneable, java.io.Serializable
	{
		// x' = scaleX*x + shearX*y + moveX ; y' = shearY*x + scaleY*y + moveY
		private double scaleX = 1, shearY, shearX, scaleY = 1, moveX, moveY;

		public AffineTransform() { }
		public AffineTransform(AffineTransform t) { setTransform(t); }
		public AffineTransform(double scaleX, double shearY, double shearX, double scaleY, double moveX, double moveY) { setTransform(scaleX, shearY, shearX, scaleY, moveX, moveY); }

		public static AffineTransform getTranslateInstance(double tx, double ty) { var t = new AffineTransform(); t.setToTranslation(tx, ty); return t; }
		public static AffineTransform getScaleInstance(double sx, double sy) { var t = new AffineTransform(); t.setToScale(sx, sy); return t; }
		public static AffineTransform getRotateInstance(double theta) { var t = new AffineTransform(); t.setToRotation(theta); return t; }
		public static AffineTransform getRotateInstance(double theta, double ax, double ay) { var t = new AffineTransform(); t.setToRotation(theta, ax, ay); return t; }

		public virtual double getScaleX() { return scaleX; }
		public virtual double getScaleY() { return scaleY; }
		public virtual double getShearX() { return shearX; }
		public virtual double getShearY() { return shearY; }
		public virtual double getDeterminant() { return scaleX * scaleY - shearX * shearY; }

		public virtual void getMatrix(double[] m)
		{
			m[0] = scaleX; m[1] = shearY; m[2] = shearX; m[3] = scaleY;
			if (m.Length > 5) { m[4] = moveX; m[5] = moveY; }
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
			moveX = ax - (scaleX * ax + shearX * ay);
			moveY = ay - (shearY * ax + scaleY * ay);
		}

		public virtual void setTransform(AffineTransform t) { setTransform(t.scaleX, t.shearY, t.shearX, t.scaleY, t.moveX, t.moveY); }

		public virtual void setTransform(double scaleX, double shearY, double shearX, double scaleY, double moveX, double moveY)
		{
			this.scaleX = scaleX; this.shearY = shearY; this.shearX = shearX; this.scaleY = scaleY; this.moveX = moveX; this.moveY = moveY;
		}

		public virtual void translate(double tx, double ty)
		{
			moveX += scaleX * tx + shearX * ty;
			moveY += shearY * tx + scaleY * ty;
		}

		public virtual void scale(double sx, double sy)
		{
			scaleX *= sx; shearY *= sx; shearX *= sy; scaleY *= sy;
		}

		public virtual void rotate(double theta) { concatenate(getRotateInstance(theta)); }
		public virtual void rotate(double theta, double ax, double ay) { concatenate(getRotateInstance(theta, ax, ay)); }

		// this = this x t (t applied first)
		public virtual void concatenate(AffineTransform t)
		{
			double n00 = scaleX * t.scaleX + shearX * t.shearY, n01 = scaleX * t.shearX + shearX * t.scaleY, n02 = scaleX * t.moveX + shearX * t.moveY + moveX;
			double n10 = shearY * t.scaleX + scaleY * t.shearY, n11 = shearY * t.shearX + scaleY * t.scaleY, n12 = shearY * t.moveX + scaleY * t.moveY + moveY;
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
			return new AffineTransform(scaleY / det, -shearY / det, -shearX / det, scaleX / det,
				(shearX * moveY - scaleY * moveX) / det, (shearY * moveX - scaleX * moveY) / det);
		}

		public virtual Point2D transform(Point2D src, Point2D dst)
		{
			double x = src.getX(), y = src.getY();
			// With a null dst, every source except Point2D.Float yields Point2D.Double. Java
			// yields Point2D.Double only for a Point2D.Double source and Point2D.Float otherwise,
			// so a java.awt.Point source gives a different type here.
			if (dst == null) dst = src is Point2D.Float ? new Point2D.Float() : (Point2D)new Point2D.Double();
			dst.setLocation(scaleX * x + shearX * y + moveX, shearY * x + scaleY * y + moveY);
			return dst;
		}

		public virtual java.awt.Shape createTransformedShape(java.awt.Shape s)
		{
			if (s == null) return null;
			return new Path2D.Double(s, this);
		}

		internal void Apply(ref double x, ref double y)
		{
			double nx = scaleX * x + shearX * y + moveX;
			y = shearY * x + scaleY * y + moveY;
			x = nx;
		}

		public virtual object clone() { return new AffineTransform(this); }

		public override bool equals(object obj)
		{
			return obj is AffineTransform t && t.scaleX == scaleX && t.shearX == shearX && t.moveX == moveX && t.shearY == shearY && t.scaleY == scaleY && t.moveY == moveY;
		}

		/// <summary>
		/// Hash values differ from Java's, which are built from doubleToLongBits; only equal hashes
		/// for equal transforms carry over.
		/// </summary>
		public override int hashCode()
		{
			return scaleX.GetHashCode() ^ shearX.GetHashCode() * 3 ^ moveX.GetHashCode() * 7 ^ shearY.GetHashCode() * 11 ^ scaleY.GetHashCode() * 13 ^ moveY.GetHashCode() * 17;
		}

		/// <summary>
		/// Values use .NET number formatting, so the identity prints 1 and 0 rather than Java's 1.0
		/// and 0.0.
		/// </summary>
		public override string toString()
		{
			return "AffineTransform[[" + scaleX + ", " + shearX + ", " + moveX + "], [" + shearY + ", " + scaleY + ", " + moveY + "]]";
		}
	}
}
