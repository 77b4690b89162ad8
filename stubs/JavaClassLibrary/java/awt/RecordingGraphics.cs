// Stand-in for IKVM's Java class library (the concrete java.awt.Graphics2D behind components, images and printing), headless AWT.
// No pixels: it records what is drawn (strings with their device positions, lines, rectangles, shapes, images) into a
// Recording shared by all Graphics created from it, and keeps transform, clip, colour, paint, font, stroke, composite and
// rendering hints as real state. Drawing a BufferedImage hands the image's recorded strings on to this recording.
using System.Collections.Generic;
using java.awt.geom;

namespace java.awt
{
	internal enum DrawnKind { String, Line, Rect, Shape, Image }

	internal sealed class DrawnItem
	{
		internal DrawnKind Kind;
		internal string Text;
		internal double X, Y, X2, Y2; // device coordinates: string baseline origin / line ends / shape bounds corners
		internal Font Font;
		internal bool Filled;
	}

	// What was drawn through one family of Graphics (a window's paint, an image, a printed page).
	internal sealed class Recording
	{
		private readonly List<DrawnItem> items = new List<DrawnItem>();
		internal readonly Rectangle2D Bounds; // device area, or null when unbounded

		internal Recording(Rectangle2D bounds) { Bounds = bounds; }

		internal void Add(DrawnItem item)
		{
			lock (items) items.Add(item);
		}

		internal DrawnItem[] Items()
		{
			lock (items) return items.ToArray();
		}

		internal List<DrawnItem> Strings()
		{
			lock (items) return items.FindAll(i => i.Kind == DrawnKind.String);
		}

		// The strings in reading order: rows by baseline (top to bottom), then left to right.
		internal List<string> TextLines()
		{
			var strings = Strings();
			strings.Sort((a, b) => System.Math.Abs(a.Y - b.Y) > 2 ? a.Y.CompareTo(b.Y) : a.X.CompareTo(b.X));
			var lines = new List<string>();
			double lastY = double.NaN;
			var cur = new List<string>();
			foreach (var s in strings)
			{
				if (cur.Count > 0 && System.Math.Abs(s.Y - lastY) > 2)
				{
					lines.Add(string.Join(" ", cur));
					cur.Clear();
				}
				if (cur.Count == 0) lastY = s.Y;
				cur.Add(s.Text);
			}
			if (cur.Count > 0) lines.Add(string.Join(" ", cur));
			return lines;
		}
	}

	internal sealed class RecordingGraphics : Graphics2D
	{
		internal readonly Recording recording;
		private AffineTransform tx = new AffineTransform();
		private Rectangle2D deviceClip; // null: unclipped
		private Color color = Color.black;
		private Paint paint = Color.black;
		private Color background = Color.white;
		private Color xorColor;
		private Font font = new Font(Font.DIALOG, Font.PLAIN, 12);
		private Stroke stroke = new BasicStroke();
		private Composite composite = AlphaComposite.SrcOver;
		private RenderingHints hints = new RenderingHints(null, null);
		private bool disposed;

		internal RecordingGraphics(Recording recording)
		{
			this.recording = recording ?? new Recording(null);
			if (this.recording.Bounds != null) deviceClip = this.recording.Bounds.getBounds2D();
		}

		internal static RecordingGraphics ForArea(int width, int height)
		{
			return new RecordingGraphics(new Recording(new Rectangle2D.Double(0, 0, width, height)));
		}

		private RecordingGraphics(RecordingGraphics from)
		{
			recording = from.recording;
			tx = new AffineTransform(from.tx);
			deviceClip = from.deviceClip?.getBounds2D();
			color = from.color;
			paint = from.paint;
			background = from.background;
			xorColor = from.xorColor;
			font = from.font;
			stroke = from.stroke;
			composite = from.composite;
			hints = (RenderingHints)from.hints.clone();
		}

		public override Graphics create() { return new RecordingGraphics(this); }

		public override void dispose() { disposed = true; }

		// ---- state ----

		public override Color getColor() { return color; }

		public override void setColor(Color c)
		{
			if (c == null) return;
			color = c;
			paint = c;
		}

		public override Paint getPaint() { return paint; }

		public override void setPaint(Paint p)
		{
			if (p == null) return;
			paint = p;
			if (p is Color c) color = c;
		}

		public override Font getFont() { return font; }

		public override void setFont(Font f)
		{
			if (f != null) font = f;
		}

		public override FontMetrics getFontMetrics(Font f) { return new PlainFontMetrics(f); }
		public override void setBackground(Color c) { background = c; }

		public override void setStroke(Stroke s)
		{
			// Unlike Java's Graphics2D, which throws IllegalArgumentException for a null stroke,
			// this stub stores null, and a later draw(Shape) then calls createStrokedShape on it.
			stroke = s;
		}

		public override void setComposite(Composite comp)
		{
			// Unlike Java's Graphics2D, which throws IllegalArgumentException for a null
			// composite, this stub stores null without a check.
			composite = comp;
		}

		public override void setRenderingHint(RenderingHints.Key hintKey, object hintValue) { hints.put(hintKey, hintValue); }
		public override object getRenderingHint(RenderingHints.Key hintKey) { return hints.get(hintKey); }

		public override java.awt.font.FontRenderContext getFontRenderContext()
		{
			bool aa = hints.get(RenderingHints.KEY_TEXT_ANTIALIASING) == RenderingHints.VALUE_TEXT_ANTIALIAS_ON
				|| hints.get(RenderingHints.KEY_ANTIALIASING) == RenderingHints.VALUE_ANTIALIAS_ON;
			bool fm = hints.get(RenderingHints.KEY_FRACTIONALMETRICS) == RenderingHints.VALUE_FRACTIONALMETRICS_ON;
			var frcTx = new AffineTransform(tx.getScaleX(), tx.getShearY(), tx.getShearX(), tx.getScaleY(), 0, 0);
			return new java.awt.font.FontRenderContext(frcTx, aa, fm);
		}

		// ---- transform ----

		public override void translate(int x, int y) { tx.translate(x, y); }
		public override void translate(double dx, double dy) { tx.translate(dx, dy); }
		public override void rotate(double theta) { tx.rotate(theta); }
		public override void rotate(double theta, double x, double y) { tx.rotate(theta, x, y); }
		public override void scale(double sx, double sy) { tx.scale(sx, sy); }
		public override void transform(AffineTransform t) { tx.concatenate(t); }
		public override void setTransform(AffineTransform t) { tx = new AffineTransform(t); }
		public override AffineTransform getTransform() { return new AffineTransform(tx); }

		// ---- clip (kept in device space) ----

		private Rectangle2D ToDevice(Shape s) { return tx.createTransformedShape(s).getBounds2D(); }

		public override Shape getClip()
		{
			if (deviceClip == null) return null;
			try
			{
				Rectangle2D user = tx.createInverse().createTransformedShape(deviceClip).getBounds2D();
				if (user.getX() == System.Math.Floor(user.getX()) && user.getY() == System.Math.Floor(user.getY())
					&& user.getWidth() == System.Math.Floor(user.getWidth()) && user.getHeight() == System.Math.Floor(user.getHeight()))
				{
					return new Rectangle((int)user.getX(), (int)user.getY(), (int)user.getWidth(), (int)user.getHeight());
				}
				return user;
			}
			catch (NoninvertibleTransformException)
			{
				return null;
			}
		}

		public override Rectangle getClipBounds()
		{
			Shape c = getClip();
			return c?.getBounds();
		}

		public override void clipRect(int x, int y, int width, int height) { clip(new Rectangle(x, y, width, height)); }

		public override void clip(Shape s)
		{
			if (s == null) { deviceClip = null; return; }
			// Java intersects the exact clip shape, but this stub keeps only the device-space
			// bounding rectangle, so a rotated rectangle or an ellipse clips as its whole bounding
			// box.
			Rectangle2D d = ToDevice(s);
			if (deviceClip == null) deviceClip = d;
			else
			{
				Rectangle2D i = deviceClip.createIntersection(d);
				if (i.getWidth() < 0 || i.getHeight() < 0) i = new Rectangle2D.Double(i.getX(), i.getY(), System.Math.Max(0, i.getWidth()), System.Math.Max(0, i.getHeight()));
				deviceClip = i;
			}
		}

		public override void setClip(int x, int y, int width, int height) { setClip(new Rectangle(x, y, width, height)); }
		public override void setClip(Shape s) { deviceClip = s == null ? null : ToDevice(s); }

		private bool Visible(Rectangle2D device)
		{
			if (deviceClip == null) return true;
			if (device.getWidth() <= 0 && device.getHeight() <= 0) return deviceClip.contains(device.getX(), device.getY());
			double w = System.Math.Max(device.getWidth(), 1), h = System.Math.Max(device.getHeight(), 1);
			return deviceClip.intersects(device.getX(), device.getY(), w, h);
		}

		// ---- recording ----

		private void RecordShape(DrawnKind kind, Shape userShape, bool filled)
		{
			if (disposed) return;
			Rectangle2D d = ToDevice(userShape);
			if (!Visible(d)) return;
			recording.Add(new DrawnItem { Kind = kind, X = d.getMinX(), Y = d.getMinY(), X2 = d.getMaxX(), Y2 = d.getMaxY(), Filled = filled });
		}

		internal void RecordString(string text, double x, double y, Font f)
		{
			// A null string is silently skipped here, whereas Java's drawString throws
			// NullPointerException for null.
			if (disposed || string.IsNullOrEmpty(text)) return;
			f ??= font;
			var box = new Rectangle2D.Double(x, y - f.Ascent, f.TextWidth(text), f.Ascent + f.Descent);
			if (!Visible(ToDevice(box))) return;
			double dx = x, dy = y;
			tx.Apply(ref dx, ref dy);
			recording.Add(new DrawnItem { Kind = DrawnKind.String, Text = text, X = dx, Y = dy, Font = f });
		}

		public override void drawString(string str, int x, int y)
		{
			RecordString(str, x, y, font);
		}

		public override void drawString(string str, float x, float y)
		{
			RecordString(str, x, y, font);
		}

		public override void drawString(java.text.AttributedCharacterIterator iterator, float x, float y)
		{
			var sb = new System.Text.StringBuilder();
			for (char c = iterator.first(); c != java.text.CharacterIterator.DONE; c = iterator.next()) sb.Append(c);
			// Only the FONT attribute at the iterator's first position is read and applied to the
			// whole text, while Java renders each attributed run with its own styling.
			Font f = iterator.getAttribute(java.awt.font.TextAttribute.FONT) as Font;
			iterator.first();
			RecordString(sb.ToString(), x, y, f ?? font);
		}

		public override void drawLine(int x1, int y1, int x2, int y2)
		{
			if (disposed) return;
			double ax = x1, ay = y1, bx = x2, by = y2;
			tx.Apply(ref ax, ref ay);
			tx.Apply(ref bx, ref by);
			var d = new Rectangle2D.Double(System.Math.Min(ax, bx), System.Math.Min(ay, by), System.Math.Abs(bx - ax), System.Math.Abs(by - ay));
			if (!Visible(d)) return;
			recording.Add(new DrawnItem { Kind = DrawnKind.Line, X = ax, Y = ay, X2 = bx, Y2 = by });
		}

		public override void fillRect(int x, int y, int width, int height)
		{
			if (width <= 0 || height <= 0) return;
			RecordShape(DrawnKind.Rect, new Rectangle(x, y, width, height), true);
		}

		public override void drawRect(int x, int y, int width, int height)
		{
			if (width < 0 || height < 0) return;
			RecordShape(DrawnKind.Rect, new Rectangle(x, y, width, height), false);
		}

		public override void drawRoundRect(int x, int y, int width, int height, int arcWidth, int arcHeight)
		{
			RecordShape(DrawnKind.Shape, new RoundRectangle2D.Float(x, y, width, height, arcWidth, arcHeight), false);
		}

		public override void fillRoundRect(int x, int y, int width, int height, int arcWidth, int arcHeight)
		{
			RecordShape(DrawnKind.Shape, new RoundRectangle2D.Float(x, y, width, height, arcWidth, arcHeight), true);
		}

		public override void drawOval(int x, int y, int width, int height) { RecordShape(DrawnKind.Shape, new Ellipse2D.Float(x, y, width, height), false); }
		public override void fillOval(int x, int y, int width, int height) { RecordShape(DrawnKind.Shape, new Ellipse2D.Float(x, y, width, height), true); }
		/// <summary>
		/// The arc angles are ignored: both drawArc and fillArc record the full bounding rectangle,
		/// where Java paints only the swept arc or pie.
		/// </summary>
		public override void drawArc(int x, int y, int width, int height, int startAngle, int arcAngle) { RecordShape(DrawnKind.Shape, new Rectangle(x, y, width, height), false); }
		public override void fillArc(int x, int y, int width, int height, int startAngle, int arcAngle) { RecordShape(DrawnKind.Shape, new Rectangle(x, y, width, height), true); }

		public override void drawPolygon(int[] xPoints, int[] yPoints, int nPoints)
		{
			if (nPoints > 0) RecordShape(DrawnKind.Shape, new Polygon(xPoints, yPoints, nPoints), false);
		}

		public override void fillPolygon(int[] xPoints, int[] yPoints, int nPoints)
		{
			if (nPoints > 0) RecordShape(DrawnKind.Shape, new Polygon(xPoints, yPoints, nPoints), true);
		}

		public override void draw(Shape s) { RecordShape(DrawnKind.Shape, stroke.createStrokedShape(s), false); }
		public override void fill(Shape s) { RecordShape(DrawnKind.Shape, s, true); }

		// ---- images: the image's own recording is handed on, placed and scaled ----

		private bool DrawImageCore(Image img, AffineTransform placement)
		{
			if (img == null || disposed) return true;
			int iw = img.getWidth(null), ih = img.getHeight(null);
			var at = new AffineTransform(tx);
			at.concatenate(placement);
			Rectangle2D d = at.createTransformedShape(new Rectangle2D.Double(0, 0, System.Math.Max(iw, 0), System.Math.Max(ih, 0))).getBounds2D();
			if (!Visible(d)) return true;
			recording.Add(new DrawnItem { Kind = DrawnKind.Image, X = d.getMinX(), Y = d.getMinY(), X2 = d.getMaxX(), Y2 = d.getMaxY() });
			Recording source = (img as java.awt.image.BufferedImage)?.recording;
			if (source == null || source == recording) return true;
			foreach (DrawnItem item in source.Items())
			{
				double x1 = item.X, y1 = item.Y, x2 = item.X2, y2 = item.Y2;
				at.Apply(ref x1, ref y1);
				at.Apply(ref x2, ref y2);
				if (item.Kind == DrawnKind.String)
				{
					if (deviceClip != null && !deviceClip.contains(x1, y1) && !deviceClip.contains(x1 + 1, y1 - 1)) continue;
				}
				recording.Add(new DrawnItem { Kind = item.Kind, Text = item.Text, X = x1, Y = y1, X2 = x2, Y2 = y2, Font = item.Font, Filled = item.Filled });
			}
			return true;
		}

		public override bool drawImage(Image img, int x, int y, java.awt.image.ImageObserver observer)
		{
			return DrawImageCore(img, AffineTransform.getTranslateInstance(x, y));
		}

		public override bool drawImage(Image img, int x, int y, int width, int height, java.awt.image.ImageObserver observer)
		{
			if (img == null) return true;
			int iw = img.getWidth(null), ih = img.getHeight(null);
			var at = AffineTransform.getTranslateInstance(x, y);
			if (iw > 0 && ih > 0) at.scale((double)width / iw, (double)height / ih);
			return DrawImageCore(img, at);
		}
	}
}
