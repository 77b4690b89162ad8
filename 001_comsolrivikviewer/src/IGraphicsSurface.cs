/*
 * Declares a drawing target built on java.awt types. A caller hands it a java.awt.Graphics through
 * SetGraphics. It then sets state such as paint, stroke, line width, opacity, clip, transform,
 * composite and antialiasing. Finally it issues drawing calls for text, shapes, images and report
 * items.
 */
using IKVM.Attributes;
using ikvm.@internal;
using java.lang;

namespace com.solrivik.viewer
{
	[SourceFile("SourceFile")]
	public interface IGraphicsSurface
	{
		/// <summary>
		/// The four ALIGN values are consecutive integers 0 to 3, not bit flags, so only one
		/// alignment can be given at a time.
		/// </summary>
		public const int ALIGN_LEFT = 0;

		public const int ALIGN_CENTER = 1;

		public const int ALIGN_RIGHT = 2;

		public const int ALIGN_FILL = 3;

		void SetGraphics(java.awt.Graphics graphics);

		void DrawString(string text, int x, int y);

		void DrawImage(Adornment adornment);

		void DrawCell(ViewerOptions options);

		void DrawRecord(RotationProvider rotation);

		void DrawSegment(DrawItem item);

		/// <summary>
		/// Clipping has two overloads: this one takes an integer rectangle, and the later one takes
		/// any java.awt.Shape.
		/// </summary>
		void SetClip(int x, int y, int width, int height);

		void Flush();

		void DrawStyledString(string text, int x, int y, int width, int height, int arg5, int arg6, int arg7);

		void DrawLine(int x1, int y1, int x2, int y2);

		void DrawBitmapRegion(int x, int y, int width, int height, int arg4, int arg5);

		void DrawRect(int x, int y, int width, int height);

		void DrawGrid(int x, int y, int width, int height);

		void FillRect(int x, int y, int width, int height);

		void DrawBorder(int x, int y, int width, int height, bool flag);

		void DrawRoundRect(int x, int y, int width, int height, int arcWidth, int arcHeight);

		void FillRoundRect(int x, int y, int width, int height, int arcWidth, int arcHeight);

		void DrawImageData(byte[] data, int x, int y, int width, int height, int arg5, int arg6);

		void DrawPolygon(java.awt.Polygon polygon);

		void FillPolygon(java.awt.Polygon polygon);

		void DrawOval(int x, int y, int width, int height);

		void FillOval(int x, int y, int width, int height);

		void DrawArc(int x, int y, int width, int height, int startAngle, int arcAngle);

		void FillArc(int x, int y, int width, int height, int startAngle, int arcAngle);

		/// <summary>
		/// DrawSegments and FillSegments take the same DrawItem type as DrawSegment, split into
		/// outline and filled forms.
		/// </summary>
		void DrawSegments(DrawItem item);

		void FillSegments(DrawItem item);

		void ResetState();

		void SetOpacity(int opacity);

		void SetPaint(java.awt.Paint paint);

		void SetLineWidth(int width);

		void SetBackground(java.awt.Paint paint);

		void Restore();

		/// <summary>
		/// Unlike the other drawing calls, this one returns a TextRun to the caller.
		/// </summary>
		TextRun DrawTextLayout(string text, int x, int y, int width, int height);

		void SetRenderHint(int hint);

		void Dispose();

		void SetRotation(int rotation);

		void SetClip(java.awt.Shape shape);

		void Draw(java.awt.Shape shape);

		void Fill(java.awt.Shape shape);

		void Transform(java.awt.geom.AffineTransform transform);

		void SetTransform(java.awt.geom.AffineTransform transform);

		void SetAntialias(bool antialias);

		void SetStroke(java.awt.Stroke stroke);

		void DrawFontText(java.awt.Font font, int x, int y);

		void SetComposite(java.awt.Composite composite);
	}
}
