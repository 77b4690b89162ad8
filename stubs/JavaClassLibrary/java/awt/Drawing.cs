// Stand-in for IKVM's Java class library (java.awt Stroke, BasicStroke, Composite, AlphaComposite, RenderingHints, Cursor), headless AWT.
using System.Collections.Generic;

namespace java.awt
{
	public interface Stroke
	{
		Shape createStrokedShape(Shape s);
	}

	public class BasicStroke : java.lang.Object, Stroke
	{
		public const int JOIN_MITER = 0;
		public const int CAP_BUTT = 0, CAP_SQUARE = 2;

		private readonly float width, miterLimit, dashPhase;
		private readonly int cap, join;
		private readonly float[] dash;

		public BasicStroke() : this(1f, CAP_SQUARE, JOIN_MITER, 10f, null, 0f) { }
		public BasicStroke(float width) : this(width, CAP_SQUARE, JOIN_MITER, 10f, null, 0f) { }
		public BasicStroke(float width, int cap, int join) : this(width, cap, join, 10f, null, 0f) { }

		public BasicStroke(float width, int cap, int join, float miterlimit, float[] dash, float dashPhase)
		{
			// No argument is checked; java.awt.BasicStroke throws IllegalArgumentException for a
			// negative width, an unknown cap or join, or a bad miter limit or dash array.
			this.width = width; this.cap = cap; this.join = join; this.miterLimit = miterlimit;
			this.dash = dash == null ? null : (float[])dash.Clone();
			this.dashPhase = dashPhase;
		}

		// The outline of a stroked shape: its bounds grown by half the line width.
		public virtual Shape createStrokedShape(Shape s)
		{
			// Cap, join, miter limit and dash are ignored and any shape becomes a rectangle,
			// unlike java.awt.BasicStroke, which outlines the path.
			var b = s.getBounds2D();
			double h = width / 2.0;
			return new java.awt.geom.Rectangle2D.Double(b.getX() - h, b.getY() - h, b.getWidth() + width, b.getHeight() + width);
		}

		public override bool equals(object obj)
		{
			if (!(obj is BasicStroke b)) return false;
			if (b.width != width || b.cap != cap || b.join != join || b.miterLimit != miterLimit || b.dashPhase != dashPhase) return false;
			if (dash == null || b.dash == null) return dash == b.dash;
			return System.Linq.Enumerable.SequenceEqual(dash, b.dash);
		}

		public override int hashCode() { return width.GetHashCode() * 31 + cap * 7 + join; }
	}

	public interface Composite
	{
	}

	public sealed class AlphaComposite : java.lang.Object, Composite
	{
		public const int SRC_OVER = 3;

		public static readonly AlphaComposite SrcOver = new AlphaComposite(SRC_OVER, 1f);

		private readonly int rule;
		private readonly float alpha;

		private AlphaComposite(int rule, float alpha) { this.rule = rule; this.alpha = alpha; }

		public static AlphaComposite getInstance(int rule, float alpha)
		{
			// Rule and alpha go unchecked; java.awt.AlphaComposite throws IllegalArgumentException
			// for an unknown rule or an alpha outside 0 to 1.
			return new AlphaComposite(rule, alpha);
		}

		public override bool equals(object obj) { return obj is AlphaComposite a && a.rule == rule && a.alpha == alpha; }
		public override int hashCode() { return rule * 31 + alpha.GetHashCode(); }
	}

	public class RenderingHints : java.lang.Object, java.lang.Cloneable
	{
		public abstract class Key : java.lang.Object
		{
			private readonly int key;
			protected Key(int privatekey) { key = privatekey; }
			public sealed override int hashCode() { return base.hashCode(); }
			public sealed override bool equals(object o) { return ReferenceEquals(this, o); }
		}

		private sealed class NamedKey : Key
		{
			private readonly string name;
			internal NamedKey(int k, string name) : base(k) { this.name = name; }
			public override string toString() { return name; }
		}

		private sealed class NamedValue : java.lang.Object
		{
			internal readonly Key Owner;
			private readonly string name;
			internal NamedValue(Key owner, string name) { Owner = owner; this.name = name; }
			public override string toString() { return name; }
		}

		private static NamedValue V(Key k, string n) { return new NamedValue(k, n); }

		public static readonly Key KEY_ANTIALIASING = new NamedKey(0, "Global antialiasing enable key");
		public static readonly object VALUE_ANTIALIAS_ON = V(KEY_ANTIALIASING, "Antialiased rendering mode");
		public static readonly object VALUE_ANTIALIAS_OFF = V(KEY_ANTIALIASING, "Nonantialiased rendering mode");
		public static readonly Key KEY_TEXT_ANTIALIASING = new NamedKey(3, "Text-specific antialiasing enable key");
		public static readonly object VALUE_TEXT_ANTIALIAS_ON = V(KEY_TEXT_ANTIALIASING, "Antialiased text mode");
		public static readonly Key KEY_FRACTIONALMETRICS = new NamedKey(4, "Fractional metrics enable key");
		public static readonly object VALUE_FRACTIONALMETRICS_ON = V(KEY_FRACTIONALMETRICS, "Fractional text metrics mode");
		public static readonly Key KEY_INTERPOLATION = new NamedKey(5, "Image interpolation method key");
		public static readonly object VALUE_INTERPOLATION_BILINEAR = V(KEY_INTERPOLATION, "Bilinear image interpolation mode");
		public static readonly Key KEY_ALPHA_INTERPOLATION = new NamedKey(6, "Alpha blending interpolation method key");
		public static readonly object VALUE_ALPHA_INTERPOLATION_QUALITY = V(KEY_ALPHA_INTERPOLATION, "Highest quality alpha blending methods");

		internal readonly Dictionary<object, object> hints = new Dictionary<object, object>();

		public RenderingHints(Key key, object value)
		{
			if (key != null) put(key, value);
		}

		public virtual object get(object key) { return key != null && hints.TryGetValue(key, out var v) ? v : null; }

		public virtual object put(object key, object value)
		{
			var old = get(key);
			// There is no check that the value suits the key, unlike java.awt.RenderingHints,
			// which throws IllegalArgumentException.
			hints[key] = value;
			return old;
		}

		public virtual void add(RenderingHints other) { foreach (var e in other.hints) hints[e.Key] = e.Value; }

		public virtual object clone()
		{
			var c = new RenderingHints(null, null);
			c.add(this);
			return c;
		}
	}

	public class Cursor : java.lang.Object, java.io.Serializable
	{
		public const int DEFAULT_CURSOR = 0, CROSSHAIR_CURSOR = 1, TEXT_CURSOR = 2, WAIT_CURSOR = 3, HAND_CURSOR = 12;

		private static readonly string[] Names = { "Default Cursor", "Crosshair Cursor", "Text Cursor", "Wait Cursor",
			"Southwest Resize Cursor", "Southeast Resize Cursor", "Northwest Resize Cursor", "Northeast Resize Cursor",
			"North Resize Cursor", "South Resize Cursor", "West Resize Cursor", "East Resize Cursor", "Hand Cursor", "Move Cursor" };
		private static readonly Cursor[] Predefined = new Cursor[Names.Length];

		protected string name;
		private readonly int type;

		public Cursor(int type)
		{
			this.type = type;
			// An unknown type fails here with IndexOutOfRangeException, where java.awt.Cursor
			// throws IllegalArgumentException.
			name = Names[type];
		}

		public static Cursor getPredefinedCursor(int type)
		{
			lock (Predefined)
			{
				return Predefined[type] ??= new Cursor(type);
			}
		}

		public static Cursor getDefaultCursor() { return getPredefinedCursor(DEFAULT_CURSOR); }
		public virtual int getType() { return type; }
		public override string toString() { return GetType().FullName + "[" + name + "]"; }
	}
}
