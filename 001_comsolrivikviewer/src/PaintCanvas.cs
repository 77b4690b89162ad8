/*
 * Implements a drawing surface over a Java2D Graphics2D that works in two modes: while recording
 * is on, font definitions, adornments and draw items are collected into lists, and the drawing
 * methods paint shapes, text and images straight onto the current Graphics2D using the stored fill
 * and stroke paints. SetGraphics must run before any drawing: it installs the base graphics under
 * key 0, sets rendering hints and applies the zoom scale, which captures baseTransform and
 * baseClip. Later transforms, clips and text positions are computed relative to those two values.
 * SetRenderHint adds derived graphics under other keys, SetRotation switches between them, and
 * Dispose drops the current one and returns to key 0. Text uses the font selected by index through
 * SetOpacity, and bordered boxes use the adornment selected through SetLineWidth; Restore empties
 * the recorded lists and turns recording back on.
 */
namespace com.solrivik.viewer
{
	internal sealed class PaintCanvas : global::java.lang.Object, global::com.solrivik.viewer.IGraphicsSurface
	{
		/// <summary>
		/// Above this many device pixels, DrawImageData draws the image directly instead of
		/// pre-scaling it with ScaleImage.
		/// </summary>
		private const int MaxDirectPixels = 1000000;
		/// <summary>
		/// Line style codes read by ApplyLineStyle, DrawBitmapRegion and DrawGrid; zero means no
		/// line, and any other positive value not listed here draws a solid line.
		/// </summary>
		private const int LineStyleNone = 0;
		private const int LineStyleDouble = 2;
		private const int LineStyleDashed = 3;
		private const int LineStyleDotted = 4;
		/// <summary>
		/// Font size is divided by these values to get underline and strikethrough offsets and
		/// thicknesses. The negative strikethrough divisor puts that line above the baseline.
		/// </summary>
		private const float UnderlineOffsetDivisor = 16.437788f;
		private const float BoldUnderlineThicknessDivisor = 9.65334f;
		private const float UnderlineThicknessDivisor = 12.525581f;
		private const float StrikethroughOffsetDivisor = -3.564151f;
		private const float StrikethroughThicknessDivisor = 20.078432f;
		
		/// <summary>
		/// Rotation angles precomputed once by the static constructor and used by DrawRotatedChars.
		/// </summary>
		internal static readonly double quarterTurnRadians;
		internal static readonly double halfTurnRadians;
		
		/// <summary>
		/// FontState entries added by DrawFontText and DrawString; currentFontIndex indexes into
		/// this list.
		/// </summary>
		private global::java.util.ArrayList fonts;
		private global::java.util.ArrayList auxiliaryItems;
		private global::java.util.ArrayList adornments;
		/// <summary>
		/// Draw items kept unchanged by DrawSegment, read through GetItems and cleared under a lock
		/// in Restore.
		/// </summary>
		private global::java.util.ArrayList items;
		/// <summary>
		/// Draw items already scaled by the zoom factor that was current when DrawSegments or
		/// FillSegments recorded them.
		/// </summary>
		private global::java.util.ArrayList scaledItems;
		/// <summary>
		/// The zoom whose scale is currently folded into the graphics transform; SetZoomFactor
		/// scales by the ratio of the new zoom to this value.
		/// </summary>
		private float zoomFactor;
		private global::java.awt.Paint fillPaint;
		private global::java.awt.Paint strokePaint;
		private global::com.solrivik.viewer.Adornment currentAdornment;
		/// <summary>
		/// Index into fonts, validated by SetOpacity; Restore clears fonts but leaves this index
		/// unchanged.
		/// </summary>
		private int currentFontIndex;
		private int rotation;
		private bool fitText;
		/// <summary>
		/// Ratio of the fitted to the base font size, set by DrawStyledString and applied once by
		/// the next DrawTextLayout, then reset to 1.
		/// </summary>
		private float fontScale;
		private global::java.awt.Graphics2D graphics;
		/// <summary>
		/// Key under which the current graphics is stored in graphicsByKey; 0 is the base graphics
		/// installed by SetGraphics.
		/// </summary>
		private global::java.lang.Integer graphicsKey;
		/// <summary>
		/// While true, the font, adornment and segment methods append to their lists; ResetState
		/// turns it off and Restore turns it back on.
		/// </summary>
		private bool recording;
		/// <summary>
		/// Transform captured right after the last zoom scaling; SetTransform, SetClip(Shape) and
		/// DrawTextLayout all work relative to it.
		/// </summary>
		private global::java.awt.geom.AffineTransform baseTransform;
		private global::java.awt.Stroke defaultStroke;
		/// <summary>
		/// Clip captured along with baseTransform; Flush restores it, and SetClip(Shape) never lets
		/// a clip extend past it.
		/// </summary>
		private global::java.awt.Shape baseClip;
		/// <summary>
		/// When true, AdjustPaint returns paints unchanged; when false, translucent colors are
		/// blended onto white.
		/// </summary>
		private bool keepTransparency;
		/// <summary>
		/// Maps Integer keys to Graphics2D objects so SetRotation can switch back to a graphics
		/// created earlier by SetRenderHint.
		/// </summary>
		private readonly global::java.util.Hashtable graphicsByKey;
		
		/// <summary>
		/// Precomputes the 90 and 180 degree angles in radians.
		/// </summary>
		static PaintCanvas()
		{
			global::com.solrivik.viewer.PaintCanvas.quarterTurnRadians = (double)global::java.lang.Math.toRadians(90d);
			global::com.solrivik.viewer.PaintCanvas.halfTurnRadians = (double)global::java.lang.Math.toRadians(180d);
		}
		
		/// <summary>
		/// Does nothing until a graphics is installed. Each call multiplies the current scale, so
		/// repeated calls compound.
		/// </summary>
		private void ApplyScale(double factor)
		{
			if ((object)this.graphics != null)
			{
				this.graphics.scale(factor, factor);
				// baseTransform and baseClip are refreshed after every scale change, so everything
				// measured against them follows the new zoom.
				this.baseTransform = this.graphics.getTransform();
				this.baseClip = ((global::java.awt.Graphics)this.graphics).getClip();
				// Resets the stroke to a 15-unit butt-capped stroke; DrawBitmapRegion and DrawGrid
				// restore this stroke after drawing styled lines.
				this.defaultStroke = new global::java.awt.BasicStroke(15f, global::java.awt.BasicStroke.CAP_BUTT, global::java.awt.BasicStroke.JOIN_MITER);
				this.graphics.setStroke(this.defaultStroke);
			}
		}
		
		/// <summary>
		/// Style is a bit set: 1 bold, 2 oblique, 4 underline, 8 strikethrough. For example, style
		/// 5 gives bold and underlined text at the given size.
		/// </summary>
		private static global::java.util.Hashtable CreateFontAttributes(int style, int size)
		{
			global::java.util.Hashtable attributes = new global::java.util.Hashtable();
			attributes.put(global::java.awt.font.TextAttribute.SIZE, new global::java.lang.Float((float)size));
			// Each flag is tested on its own, so any mix of the four bits can be set.
			if ((style & 1) > 0)
			{
				attributes.put(global::java.awt.font.TextAttribute.WEIGHT, global::java.awt.font.TextAttribute.WEIGHT_BOLD);
			}
			if ((style & 2) > 0)
			{
				attributes.put(global::java.awt.font.TextAttribute.POSTURE, global::java.awt.font.TextAttribute.POSTURE_OBLIQUE);
			}
			if ((style & 4) > 0)
			{
				attributes.put(global::java.awt.font.TextAttribute.UNDERLINE, global::java.awt.font.TextAttribute.UNDERLINE_ON);
			}
			if ((style & 8) > 0)
			{
				attributes.put(global::java.awt.font.TextAttribute.STRIKETHROUGH, global::java.awt.font.TextAttribute.STRIKETHROUGH_ON);
			}
			return attributes;
		}
		
		/// <summary>
		/// Fills rather than outlines the rectangle with the fill paint; FillRect delegates here
		/// with antialiasing off.
		/// </summary>
		public void DrawBorder(int x, int y, int width, int height, bool antialias)
		{
			// One unit is added to the extent so that zero-width or zero-height shapes still form
			// a non-empty box for the clip test; shapes fully outside the clip are skipped.
			if (!((global::java.awt.Graphics)this.graphics).getClip().intersects((double)x, (double)y, (double)(global::java.lang.Math.abs(width) + 1), (double)global::java.lang.Math.abs(height + 1)))
			{
				return;
			}
			// A fill Color whose alpha is 0 draws nothing.
			if (this.IsVisible(this.fillPaint))
			{
				// The previous antialias hint is saved so turning it off affects only this fill.
				object previousHint = this.graphics.getRenderingHint(global::java.awt.RenderingHints.KEY_ANTIALIASING);
				if (!antialias)
				{
					this.graphics.setRenderingHint(global::java.awt.RenderingHints.KEY_ANTIALIASING, global::java.awt.RenderingHints.VALUE_ANTIALIAS_OFF);
				}
				this.graphics.setPaint(this.fillPaint);
				((global::java.awt.Graphics)this.graphics).fillRect(x, y, width, height);
				if (!antialias)
				{
					this.graphics.setRenderingHint(global::java.awt.RenderingHints.KEY_ANTIALIASING, previousHint);
				}
			}
		}
		
		/// <summary>
		/// Builds and installs a stroke for a line style. Dashed uses dash = max(10, width) × 5
		/// with pattern (dash − width, dash + width); width 4 gives dash 50 and pattern [46, 54].
		/// </summary>
		private void ApplyLineStyle(int style, int width, bool squareCaps)
		{
			float[] dashes;
			if (style == LineStyleDashed)
			{
				// The dash length is computed from the width before the width ≤ 0 clamp below, so
				// width 0 gives the pattern [50, 50] with a 1-unit stroke.
				float dash = global::java.lang.Math.max(10, width) * 5;
				dashes = new float[] { (float)(dash - width), (float)(dash + width) };
			}
			else if (style == LineStyleDotted)
			{
				// Dots are max(15, width) long with equal gaps; width 20 gives [20, 20].
				float dot = global::java.lang.Math.max(15, width);
				dashes = new float[] { dot, dot };
				// Square caps would lengthen each dot and close its gaps, so dotted lines always
				// use butt caps.
				squareCaps = false;
			}
			else
			{
				dashes = null;
			}
			// A zero or negative width becomes a 1-unit stroke.
			if (width <= 0)
			{
				width = 1;
			}
			// Styles other than dashed and dotted get a null dash array, which gives a solid line;
			// the miter limit is 10.
			this.graphics.setStroke(new global::java.awt.BasicStroke(width, squareCaps ? global::java.awt.BasicStroke.CAP_SQUARE : global::java.awt.BasicStroke.CAP_BUTT, global::java.awt.BasicStroke.JOIN_MITER, 10f, dashes, 0f));
		}
		
		/// <summary>
		/// strokePaint must be a Color here because of the cast. The shadow uses that color at
		/// alpha 128, passed through AdjustPaint.
		/// </summary>
		private void DrawShadow(global::java.awt.geom.RoundRectangle2D rect, int lineWidth)
		{
			global::java.awt.Color color = (global::java.awt.Color)this.strokePaint;
			this.graphics.setPaint(this.AdjustPaint(new global::java.awt.Color(color.getRed(), color.getGreen(), color.getBlue(), 128)));
			// The shadow rectangle is the box grown by half the line width on each side and
			// shifted 75 units right and down.
			global::java.awt.geom.RoundRectangle2D.Double shadow = new global::java.awt.geom.RoundRectangle2D.Double(rect.getX() - lineWidth / 2d + 75d, rect.getY() - lineWidth / 2d + 75d, rect.getWidth() + lineWidth, rect.getHeight() + lineWidth, rect.getArcWidth(), rect.getArcHeight());
			global::java.awt.geom.Area area = new global::java.awt.geom.Area(shadow);
			// Subtracting the original box leaves only the part of the shadow that sticks out from
			// behind it.
			area.subtract(new global::java.awt.geom.Area(rect));
			this.graphics.fill(area);
		}
		
		/// <summary>
		/// Resizes an image into a new ARGB image. Non-progressive scaling takes one step.
		/// Progressive scaling halves each dimension per step until both reach the target; for
		/// example, 800×600 to 100×100 goes 400×300, 200×150, then 100×100, where the height 75 is
		/// clamped up to 100.
		/// </summary>
		public global::java.awt.image.BufferedImage ScaleImage(global::java.awt.image.BufferedImage image, int targetWidth, int targetHeight, object interpolationHint, bool progressive)
		{
			if (targetWidth <= 0 || targetHeight <= 0)
			{
				string message = new global::java.lang.StringBuffer().append("targetWidth or targetHeight may not be 0 or less! ").append(targetWidth).append(", ").append(targetHeight).toString();
				throw new global::java.lang.IllegalArgumentException(message);
			}
			int imageType = global::java.awt.image.BufferedImage.TYPE_INT_ARGB;
			global::java.awt.image.BufferedImage result = image;
			int width, height;
			// If the source is smaller than the target in either dimension, both sizes jump
			// straight to the target, so upscaling always takes a single step.
			if (progressive)
			{
				width = image.getWidth();
				height = image.getHeight();
				// The comparison is per dimension but the reset covers both, so a wide but short
				// source is also scaled in one step.
				if (width < targetWidth || height < targetHeight)
				{
					width = targetWidth;
					height = targetHeight;
				}
			}
			else
			{
				width = targetWidth;
				height = targetHeight;
			}
			// Each pass draws the previous result into a fresh image using the given interpolation
			// hint; the loop ends only when both sizes equal the target, which the clamping
			// guarantees.
			do
			{
				// Halving never goes below the target.
				if (progressive && width > targetWidth)
				{
					width /= 2;
					if (width < targetWidth)
					{
						width = targetWidth;
					}
				}
				if (progressive && height > targetHeight)
				{
					height /= 2;
					if (height < targetHeight)
					{
						height = targetHeight;
					}
				}
				// Keeps the intermediate image at least 1×1.
				if (height <= 0)
				{
					height = 1;
				}
				if (width <= 0)
				{
					width = 1;
				}
				// Each step's graphics is disposed once the draw is done.
				global::java.awt.image.BufferedImage step = new global::java.awt.image.BufferedImage(width, height, imageType);
				global::java.awt.Graphics2D stepGraphics = step.createGraphics();
				stepGraphics.setRenderingHint(global::java.awt.RenderingHints.KEY_INTERPOLATION, interpolationHint);
				((global::java.awt.Graphics)stepGraphics).drawImage(result, 0, 0, width, height, (global::java.awt.image.ImageObserver)null);
				((global::java.awt.Graphics)stepGraphics).dispose();
				result = step;
			}
			while (width != targetWidth || height != targetHeight);
			return result;
		}
		
		/// <summary>
		/// Draws text one character at a time, each on its own copy of the graphics rotated about
		/// (x, y): direction 1 turns +90°, 2 turns −90° and 3 turns 180°. Any other value draws
		/// without rotation.
		/// </summary>
		private void DrawRotatedChars(string text, global::java.awt.Font font, int x, int y, int direction)
		{
			char[] chars = global::java.lang.String.instancehelper_toCharArray(text);
			((global::java.awt.Graphics)this.graphics).setFont(font);
			global::java.awt.font.FontRenderContext context = this.graphics.getFontRenderContext();
			// Ascent and descent are measured on the whole string and truncated to integers. Their
			// sum is the step between characters for the 90° directions.
			int ascent = global::IKVM.Runtime.ByteCodeHelper.f2i(font.getLineMetrics(text, context).getAscent());
			int descent = global::IKVM.Runtime.ByteCodeHelper.f2i(font.getLineMetrics(text, context).getDescent());
			int lineHeight = ascent + descent;
			// Each copy created here is disposed after its character, so the rotations never build
			// up on this.graphics.
			for (int index = 0; index < chars.Length; index++)
			{
				global::java.awt.geom.Rectangle2D charBounds = font.getStringBounds(global::java.lang.String.instancehelper_substring(text, index, index + 1), context);
				int charWidth = global::IKVM.Runtime.ByteCodeHelper.d2i(charBounds.getWidth());
				global::java.awt.Graphics2D charGraphics = (global::java.awt.Graphics2D)((global::java.awt.Graphics)this.graphics).create();
				// The translations shift the rotated glyph so it sits centered across the line.
				switch (direction)
				{
					case 1:
					{
						charGraphics.rotate(global::com.solrivik.viewer.PaintCanvas.quarterTurnRadians, (double)x, (double)y);
						charGraphics.translate((charWidth - ascent) / 2 - charWidth, -descent);
						break;
					}
					
					case 2:
					{
						charGraphics.rotate(-global::com.solrivik.viewer.PaintCanvas.quarterTurnRadians, (double)x, (double)y);
						charGraphics.translate((ascent - charWidth) / 2, ascent);
						break;
					}
					
					case 3:
					{
						charGraphics.rotate(global::com.solrivik.viewer.PaintCanvas.halfTurnRadians, (double)x, (double)y);
						charGraphics.translate(-charWidth, ascent / 2);
						break;
					}
				}
				((global::java.awt.Graphics)charGraphics).drawChars(chars, index, 1, x, y);
				((global::java.awt.Graphics)charGraphics).dispose();
				// Turned glyphs advance by the line height; upside-down glyphs (direction 3)
				// advance by their own width.
				if (direction != 3)
				{
					x += lineHeight;
				}
				else
				{
					x += charWidth;
				}
			}
		}
		
		/// <summary>
		/// Measures text for the given direction. Direction 0 uses the normal string bounds.
		/// Direction 3 sums the widths of single characters. The 90° directions use (ascent +
		/// descent) per character for the width and add leading for the height; four characters
		/// with ascent 10 and descent 3 give a width of 52.
		/// </summary>
		private global::java.awt.geom.Rectangle2D GetTextBounds(string text, global::java.awt.Font font, global::java.awt.font.FontRenderContext context, int direction)
		{
			global::java.awt.geom.Rectangle2D bounds;
			if (direction == 0)
			{
				bounds = font.getStringBounds(text, context);
			}
			else
			{
				// The height for direction 3 still comes from the whole string.
				if (direction == 3)
				{
					double totalWidth = 0f;
					for (int index = 0; index < global::java.lang.String.instancehelper_length(text); index++)
					{
						totalWidth = (double)(totalWidth + font.getStringBounds(global::java.lang.String.instancehelper_substring(text, index, index + 1), context).getWidth());
					}
					return new global::java.awt.geom.Rectangle2D.Double((double)0f, (double)0f, totalWidth, font.getStringBounds(text, context).getHeight());
				}
				// The layout is built only to read ascent, descent and leading.
				global::java.awt.font.TextLayout layout = new global::java.awt.font.TextLayout(text, font, context);
				double height = (float)((float)(layout.getAscent() + layout.getDescent()) + layout.getLeading());
				bounds = new global::java.awt.geom.Rectangle2D.Double((double)0f, (double)0f, (double)(float)(global::java.lang.String.instancehelper_length(text) * (float)(layout.getAscent() + layout.getDescent())), height);
			}
			return bounds;
		}
		
		/// <summary>
		/// Draws an underline as a filled rectangle below the baseline. The offset and thickness
		/// scale with the font size, bold text gets a thicker line, and the length comes from
		/// GetTextBounds for the same direction.
		/// </summary>
		private void DrawUnderline(string text, global::java.awt.Font font, global::java.awt.font.FontRenderContext context, int x, int y, int direction)
		{
			// The offset is positive, so the line sits below y in the graphics' y-down
			// coordinates.
			float offset = (float)(font.getSize2D() / UnderlineOffsetDivisor);
			float thickness;
			if (font.isBold())
			{
				thickness = (float)(font.getSize2D() / BoldUnderlineThicknessDivisor);
			}
			else
			{
				thickness = (float)(font.getSize2D() / UnderlineThicknessDivisor);
			}
			((global::java.awt.Graphics)this.graphics).fillRect(x, global::IKVM.Runtime.ByteCodeHelper.f2i((float)(y + offset)), global::IKVM.Runtime.ByteCodeHelper.d2i(this.GetTextBounds(text, font, context, direction).getWidth()), global::IKVM.Runtime.ByteCodeHelper.f2i(thickness));
		}
		
		/// <summary>
		/// Only an index at or past the list size is rejected here, with a localized
		/// ViewerException that names the kind of list.
		/// </summary>
		private void CheckIndex(global::java.util.ArrayList list, int index, string kind)
		{
			if (index >= list.size())
			{
				string message = new global::java.lang.StringBuffer().append(global::com.solrivik.viewer.i18n.Localizer.GetString("error.index_out_of_bounds")).append(" ").append(index).append(" >= ").append(list.size()).append(" (").append(kind).append(")").toString();
				throw new global::com.solrivik.viewer.ViewerException(message);
			}
		}
		
		/// <summary>
		/// Only a Color can count as invisible, and only when its alpha is 0. Gradients and other
		/// paints always count as visible.
		/// </summary>
		private bool IsVisible(global::java.awt.Paint paint)
		{
			if ((object)paint is global::java.awt.Color)
			{
				return ((global::java.awt.Color)paint).getAlpha() != 0;
			}
			return true;
		}
		
		/// <summary>
		/// Draws a strikethrough as a filled rectangle. Horizontal text uses a size-based offset
		/// above the baseline; rotated directions put the line half the ascent above y.
		/// </summary>
		private void DrawStrikethrough(string text, global::java.awt.Font font, global::java.awt.font.FontRenderContext context, int x, int y, int direction)
		{
			double offset;
			// The divisor is negative, so this offset moves the line up.
			if (direction == 0)
			{
				offset = (float)(font.getSize2D() / StrikethroughOffsetDivisor);
			}
			else
			{
				// The ascent is negated, so the line sits above y.
				offset = (float)(-font.getLineMetrics(text, context).getAscent() / 2f);
			}
			float thickness = (float)(font.getSize2D() / StrikethroughThicknessDivisor);
			((global::java.awt.Graphics)this.graphics).fillRect(x, global::IKVM.Runtime.ByteCodeHelper.d2i(y + offset), global::IKVM.Runtime.ByteCodeHelper.d2i(this.GetTextBounds(text, font, context, direction).getWidth()), global::IKVM.Runtime.ByteCodeHelper.f2i(thickness));
		}
		
		/// <summary>
		/// Decodes image bytes with ImageIO. A decoding exception is printed and turned into null.
		/// </summary>
		private global::java.awt.image.BufferedImage LoadImage(byte[] data)
		{
			try
			{
				return global::javax.imageio.ImageIO.read(new global::java.io.ByteArrayInputStream(data));
			}
			catch (global::System.Exception ex)
			{
				global::com.solrivik.viewer.ViewerUtils.PrintStackTrace(global::IKVM.Runtime.ByteCodeHelper.MapException<global::System.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None));
				return null;
			}
		}
		
		/// <summary>
		/// With keepTransparency off, a translucent Color is blended onto white: each channel
		/// becomes 255·(1−a) + channel·a. A half-transparent black becomes a mid grey of roughly
		/// 127 per channel. Gradients have both end colors blended this way.
		/// </summary>
		private global::java.awt.Paint AdjustPaint(global::java.awt.Paint paint)
		{
			if (this.keepTransparency)
			{
				return paint;
			}
			// The paint is cast to Transparency; the codes 1 and 2 are Java2D's opaque and bitmask
			// transparency, and both are returned unchanged.
			int transparency = ((global::java.awt.Transparency)paint).getTransparency();
			if (transparency == 1 || transparency == 2)
			{
				return paint;
			}
			// The new Color has no alpha, so the result is opaque.
			if ((object)paint is global::java.awt.Color)
			{
				global::java.awt.Color color = (global::java.awt.Color)paint;
				float alpha = (float)(color.getAlpha() / 255f);
				int white = global::IKVM.Runtime.ByteCodeHelper.f2i((float)(255f * (float)(1f - alpha)));
				return new global::java.awt.Color(white + global::IKVM.Runtime.ByteCodeHelper.f2i((float)(color.getRed() * alpha)), white + global::IKVM.Runtime.ByteCodeHelper.f2i((float)(color.getGreen() * alpha)), white + global::IKVM.Runtime.ByteCodeHelper.f2i((float)(color.getBlue() * alpha)));
			}
			// Gradient end points are kept, and only the two colors are adjusted.
			if ((object)paint is global::java.awt.GradientPaint)
			{
				global::java.awt.GradientPaint gradient = (global::java.awt.GradientPaint)paint;
				global::java.awt.Color color1 = (global::java.awt.Color)this.AdjustPaint(gradient.getColor1());
				// An end color that is still invisible after adjusting becomes white.
				if (!this.IsVisible(color1))
				{
					color1 = global::java.awt.Color.WHITE;
				}
				global::java.awt.Color color2 = (global::java.awt.Color)this.AdjustPaint(gradient.getColor2());
				if (!this.IsVisible(color2))
				{
					color2 = global::java.awt.Color.WHITE;
				}
				return new global::java.awt.GradientPaint(gradient.getPoint1(), color1, gradient.getPoint2(), color2);
			}
			return paint;
		}
		
		/// <summary>
		/// Switches the current graphics to the one stored under the key. An unknown key leaves
		/// graphics null.
		/// </summary>
		public void SetRotation(int key)
		{
			this.graphicsKey = new global::java.lang.Integer(key);
			this.graphics = (global::java.awt.Graphics2D)this.graphicsByKey.get(this.graphicsKey);
		}
		
		/// <summary>
		/// Starts with recording on, transparency kept, fitting on, zoom 1 and empty lists with
		/// room for 8 entries.
		/// </summary>
		internal PaintCanvas()
		{
			this.recording = true;
			this.keepTransparency = true;
			this.graphicsByKey = new global::java.util.Hashtable();
			this.fonts = new global::java.util.ArrayList(8);
			this.auxiliaryItems = new global::java.util.ArrayList(8);
			this.adornments = new global::java.util.ArrayList(8);
			this.items = new global::java.util.ArrayList(8);
			this.scaledItems = new global::java.util.ArrayList(8);
			this.zoomFactor = 1f;
			this.currentFontIndex = 0;
			this.rotation = 0;
			this.fitText = true;
			this.fontScale = 1f;
		}
		
		/// <summary>
		/// Scales by the ratio of the new zoom to the old one, so the applied scale always tracks
		/// the zoom: 1 to 2 scales by 2, then 2 to 1.5 scales by 0.75. Without a graphics only the
		/// value is stored, and SetGraphics applies it later.
		/// </summary>
		public void SetZoomFactor(float zoom)
		{
			this.ApplyScale((double)(float)(zoom / this.zoomFactor));
			this.zoomFactor = zoom;
		}
		
		/// <summary>
		/// Records a FontState built from a font plus the style and size attributes; the new
		/// entry's index is the list size before the add.
		/// </summary>
		public void DrawFontText(global::java.awt.Font font, int style, int size)
		{
			if (!this.recording)
			{
				return;
			}
			this.fonts.add(new global::com.solrivik.viewer.FontState(font, global::com.solrivik.viewer.PaintCanvas.CreateFontAttributes(style, size)));
		}
		
		/// <summary>
		/// Records a FontState defined only by attributes, with the family name added to the style
		/// and size set.
		/// </summary>
		public void DrawString(string family, int style, int size)
		{
			if (!this.recording)
			{
				return;
			}
			global::java.util.Hashtable attributes = global::com.solrivik.viewer.PaintCanvas.CreateFontAttributes(style, size);
			attributes.put(global::java.awt.font.TextAttribute.FAMILY, family);
			this.fonts.add(new global::com.solrivik.viewer.FontState(attributes));
		}
		
		/// <summary>
		/// Recorded adornments are selected later by index through SetLineWidth and used by
		/// DrawGrid.
		/// </summary>
		public void DrawImage(global::com.solrivik.viewer.Adornment adornment)
		{
			if (this.recording)
			{
				this.adornments.add(adornment);
			}
		}
		
		public void DrawCell(global::com.solrivik.viewer.ViewerOptions options)
		{
		}
		
		/// <summary>
		/// Stores the provider's GetPageNumber value, which is passed into each TextRun that
		/// DrawTextLayout builds.
		/// </summary>
		public void DrawRecord(global::com.solrivik.viewer.RotationProvider provider)
		{
			this.rotation = provider.GetPageNumber();
		}
		
		/// <summary>
		/// Stores the item as given, without applying the zoom.
		/// </summary>
		public void DrawSegment(global::com.solrivik.viewer.DrawItem item)
		{
			if (this.recording)
			{
				this.items.add(item);
			}
		}
		
		/// <summary>
		/// Intersects the current clip with the rectangle, so repeated calls only narrow it; Flush
		/// undoes them.
		/// </summary>
		public void SetClip(int x, int y, int width, int height)
		{
			this.graphics.clip(new global::java.awt.Rectangle(x, y, width, height));
		}
		
		/// <summary>
		/// Puts back the clip captured by the last zoom scaling.
		/// </summary>
		public void Flush()
		{
			((global::java.awt.Graphics)this.graphics).setClip(this.baseClip);
		}
		
		/// <summary>
		/// Selects the recorded adornment that DrawGrid will use; the index must be below the
		/// number of recorded adornments.
		/// </summary>
		public void SetLineWidth(int index)
		{
			this.CheckIndex(this.adornments, index, "Adornment");
			this.currentAdornment = (global::com.solrivik.viewer.Adornment)this.adornments.get(index);
		}
		
		/// <summary>
		/// Stroke paint is stored already adjusted by AdjustPaint, so the drawing methods use it as
		/// stored.
		/// </summary>
		public void SetPaint(global::java.awt.Paint paint)
		{
			this.strokePaint = this.AdjustPaint(paint);
		}
		
		public void SetBackground(global::java.awt.Paint paint)
		{
			this.fillPaint = this.AdjustPaint(paint);
		}
		
		/// <summary>
		/// Selects the recorded font used by DrawTextLayout and DrawStyledString; the index must be
		/// below the number of recorded fonts.
		/// </summary>
		public void SetOpacity(int index)
		{
			this.CheckIndex(this.fonts, index, "Font");
			this.currentFontIndex = index;
		}
		
		/// <summary>
		/// Builds a TextRun instead of drawing. The layouts are created at unzoomed scale, with a
		/// transform stripped of translation, and (x, y) is converted into coordinates relative to
		/// baseTransform. Direction 3 gets one layout per character; every other direction gets a
		/// single layout for the whole string.
		/// </summary>
		public global::com.solrivik.viewer.TextRun DrawTextLayout(string text, int x, int y, int alignment, int direction)
		{
			global::com.solrivik.viewer.FontState state = (global::com.solrivik.viewer.FontState)this.fonts.get(this.currentFontIndex);
			global::java.awt.Font font = state.GetFont();
			// Applies the fitting ratio left by the last DrawStyledString, then resets it so it is
			// used once. DrawStyledString therefore has to come first for the fitted size to carry
			// over.
			if (this.fitText)
			{
				font = font.deriveFont((float)(font.getSize2D() * this.fontScale));
				this.fontScale = 1f;
			}
			// Dividing out the zoom for a moment makes the font render context, and so the
			// layouts, match an unzoomed size; the transform is put back after the layouts are
			// built.
			global::java.awt.geom.AffineTransform previousTransform = this.graphics.getTransform();
			this.graphics.scale((double)(float)(1f / this.zoomFactor), (double)(float)(1f / this.zoomFactor));
			global::java.awt.geom.AffineTransform textTransform = this.graphics.getTransform();
			double[] matrix = new double[6];
			textTransform.getMatrix(matrix);
			// Only the scale and shear terms are kept; the translation is dropped.
			textTransform.setTransform(matrix[0], matrix[1], matrix[2], matrix[3], (double)0f, (double)0f);
			global::java.util.ArrayList layouts = new global::java.util.ArrayList();
			if (direction != 3)
			{
				layouts.add(new global::java.awt.font.TextLayout(text, font, this.graphics.getFontRenderContext()));
			}
			else
			{
				for (int index = 0; index < global::java.lang.String.instancehelper_length(text); index++)
				{
					layouts.add(new global::java.awt.font.TextLayout(global::java.lang.String.instancehelper_substring(text, index, index + 1), font, this.graphics.getFontRenderContext()));
				}
			}
			// Restores the transform before the position is mapped, so the position uses the real
			// transform.
			this.graphics.setTransform(previousTransform);
			global::java.awt.geom.Point2D.Double position = new global::java.awt.geom.Point2D.Double((double)x, (double)y);
			// Maps (x, y) to device space, then through the inverse of baseTransform back to base
			// coordinates. If the inverse fails, the device position is used and the error is
			// printed.
			previousTransform.transform(position, position);
			try
			{
				this.baseTransform.createInverse().transform(position, position);
			}
			catch (global::java.awt.geom.NoninvertibleTransformException ex)
			{
				global::com.solrivik.viewer.ViewerUtils.PrintStackTrace(ex);
			}
			if (direction != 3)
			{
				// Adding 0.5 before truncating rounds non-negative coordinates to the nearest
				// integer.
				return new global::com.solrivik.viewer.TextRun((global::java.awt.font.TextLayout)layouts.get(0), textTransform, global::IKVM.Runtime.ByteCodeHelper.d2i(position.getX() + 0.5), global::IKVM.Runtime.ByteCodeHelper.d2i(position.getY() + 0.5), this.rotation, text, alignment, direction);
			}
			return new global::com.solrivik.viewer.TextRun(layouts, textTransform, global::IKVM.Runtime.ByteCodeHelper.d2i(position.getX() + 0.5), global::IKVM.Runtime.ByteCodeHelper.d2i(position.getY() + 0.5), this.rotation, text, alignment, direction);
		}
		
		/// <summary>
		/// Draws text on the graphics, rotated by angle degrees about (x, y) and, when fitting is
		/// on and fitMode is positive, resized to fit width. The resulting size ratio is left in
		/// fontScale for the next DrawTextLayout.
		/// </summary>
		public void DrawStyledString(string text, int x, int y, int angle, int alignment, int direction, int width, int fitMode)
		{
			global::com.solrivik.viewer.FontState state = (global::com.solrivik.viewer.FontState)this.fonts.get(this.currentFontIndex);
			global::java.awt.Font baseFont = state.GetFont();
			// On the base graphics (key 0), text whose line height times the zoom is under 10 is
			// skipped entirely.
			if (this.graphicsKey.intValue() == 0)
			{
				global::java.awt.font.TextLayout layout = new global::java.awt.font.TextLayout(text, baseFont, this.graphics.getFontRenderContext());
				float lineHeight = (float)(layout.getAscent() + layout.getDescent());
				if ((float)(lineHeight * this.zoomFactor) < 10f)
				{
					return;
				}
			}
			this.graphics.setPaint(this.strokePaint);
			int originX = x;
			int originY = y;
			// A negative Java2D rotation turns the text counter-clockwise on the y-down screen. It
			// is undone after drawing, around the saved origin.
			this.graphics.rotate((float)(-(float)angle / 180f) * 3.141592653589793, (double)x, (double)y);
			// At 180° the text runs backwards from x, so x is moved back by the width to keep the
			// text inside its box.
			if (angle == 180)
			{
				x -= width;
			}
			try
			{
				global::java.awt.Font font = baseFont;
				global::java.awt.font.FontRenderContext context = new global::java.awt.font.FontRenderContext((global::java.awt.geom.AffineTransform)null, false, true);
				// Widths are measured with an identity, non-antialiased, fractional-metrics
				// context, so fitting does not depend on the graphics transform.
				if (this.fitText && fitMode > 0)
				{
					global::java.awt.geom.Rectangle2D bounds = this.GetTextBounds(text, font, context, direction);
					float textWidth = (float)bounds.getWidth();
					bool scaled = false;
					int attempts = 0;
					// Fitting stops within 10 units of the target or after 100 tries. The first
					// try scales the size by width/textWidth: size 12, width 1000 and text width
					// 800 give 15. Later tries nudge the size by 1% toward the target.
					while (global::java.lang.Math.abs((float)(textWidth - width)) > 10f && attempts < 100)
					{
						float size = font.getSize2D();
						if (!scaled)
						{
							font = font.deriveFont((float)((float)(size * width) / textWidth));
							scaled = true;
						}
						else
						{
							font = font.deriveFont((float)(size * (textWidth > width ? 0.99f : 1.01f)));
						}
						bounds = this.GetTextBounds(text, font, context, direction);
						textWidth = (float)bounds.getWidth();
						attempts++;
					}
				}
				// A ratio of 1 means no fitting took place.
				this.fontScale = (float)(font.getSize2D() / baseFont.getSize2D());
				global::java.text.AttributedString attributed = new global::java.text.AttributedString(text);
				global::java.util.Map attributes = state.GetAttributes();
				attributed.addAttribute(global::java.awt.font.TextAttribute.FONT, font);
				// When the reported runtime version is at least 1.6 and the text is horizontal,
				// underline and strikethrough are passed as text attributes for Java2D to draw.
				// Otherwise they are drawn as rectangles by DrawUnderline and DrawStrikethrough.
				if (global::com.solrivik.viewer.ViewerUtils.GetJavaVersion() >= 1.6 && direction == 0)
				{
					object value = attributes.get(global::java.awt.font.TextAttribute.STRIKETHROUGH);
					if (value != null)
					{
						attributed.addAttribute(global::java.awt.font.TextAttribute.STRIKETHROUGH, value);
					}
					value = attributes.get(global::java.awt.font.TextAttribute.UNDERLINE);
					if (value != null)
					{
						attributed.addAttribute(global::java.awt.font.TextAttribute.UNDERLINE, value);
					}
				}
				else
				{
					if (attributes.get(global::java.awt.font.TextAttribute.UNDERLINE) != null)
					{
						int offset = 0;
						// For 270° text with direction 2, the underline is moved up by the text
						// height.
						if (angle == 270 && direction == 2)
						{
							offset = -global::IKVM.Runtime.ByteCodeHelper.d2i(this.GetTextBounds(text, font, context, direction).getHeight());
						}
						this.DrawUnderline(text, font, context, x, y + offset, direction);
					}
					if (attributes.get(global::java.awt.font.TextAttribute.STRIKETHROUGH) != null)
					{
						this.DrawStrikethrough(text, font, context, x, y, direction);
					}
				}
				// Rotated directions draw character by character; decoration rectangles for them
				// have already been drawn above.
				if (direction != 0)
				{
					this.DrawRotatedChars(text, font, x, y, direction);
				}
				else
				{
					global::java.text.AttributedCharacterIterator iterator = attributed.getIterator();
					// The first character carries only the FONT attribute when no decorations were
					// added, so a plain drawString with that font is enough.
					if (iterator.getAttributes().size() == 1)
					{
						((global::java.awt.Graphics)this.graphics).setFont(font);
						this.graphics.drawString(text, x, y);
					}
					else
					{
						this.graphics.drawString(attributed.getIterator(), x, y);
					}
				}
			}
			catch (global::System.Exception ex)
			{
				// Java exceptions are printed and drawing continues with the rotation undone
				// below. Any other exception is rethrown, which skips the undo.
				global::java.lang.Exception mapped = global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				if ((object)mapped == null)
				{
					throw;
				}
				global::com.solrivik.viewer.ViewerUtils.PrintStackTrace(mapped);
			}
			// Reverses the earlier rotation around the original (x, y), since x may have moved for
			// 180° text.
			this.graphics.rotate((float)(angle / 180f) * 3.141592653589793, (double)originX, (double)originY);
		}
		
		/// <summary>
		/// Plain line in the stroke paint with the current stroke; skipped when its bounds miss the
		/// clip.
		/// </summary>
		public void DrawLine(int x1, int y1, int x2, int y2)
		{
			// The end point is pushed out by one unit only for the clip test, so horizontal or
			// vertical lines still have a non-empty bounding box.
			global::java.awt.geom.Line2D.Double line = new global::java.awt.geom.Line2D.Double((double)x1, (double)y1, (double)(x2 + 1), (double)(y2 + 1));
			if (!((global::java.awt.Graphics)this.graphics).getClip().intersects(line.getBounds2D()))
			{
				return;
			}
			this.graphics.setPaint(this.strokePaint);
			((global::java.awt.Graphics)this.graphics).drawLine(x1, y1, x2, y2);
		}
		
		public void DrawBitmapRegion(int x1, int y1, int x2, int y2, int style, int lineWidth)
		{
			global::java.awt.geom.Line2D.Double line = new global::java.awt.geom.Line2D.Double((double)x1, (double)y1, (double)(x2 + 1), (double)(y2 + 1));
			if (!((global::java.awt.Graphics)this.graphics).getClip().intersects(line.getBounds2D()))
			{
				return;
			}
			if (style <= 0)
			{
				return;
			}
			this.ApplyLineStyle(style, lineWidth, false);
			this.graphics.setPaint(this.strokePaint);
			((global::java.awt.Graphics)this.graphics).drawLine(x1, y1, x2, y2);
			// A line width of 0 is treated as 1 for the offset of the second line.
			if (style == LineStyleDouble)
			{
				if (lineWidth == 0)
				{
					lineWidth = 1;
				}
				if (y1 == y2)
				{
					((global::java.awt.Graphics)this.graphics).drawLine(x1, y1 + 2 * lineWidth, x2, y2 + 2 * lineWidth);
				}
				else
				{
					((global::java.awt.Graphics)this.graphics).drawLine(x1 + 2 * lineWidth, y1, x2 + 2 * lineWidth, y2);
				}
			}
			// Puts back the default stroke so later plain drawing is not dashed.
			this.graphics.setStroke(this.defaultStroke);
		}
		
		/// <summary>
		/// Outline in the stroke paint; skipped when outside the clip.
		/// </summary>
		public void DrawRect(int x, int y, int width, int height)
		{
			if (!((global::java.awt.Graphics)this.graphics).getClip().intersects((double)x, (double)y, (double)(global::java.lang.Math.abs(width) + 1), (double)global::java.lang.Math.abs(height + 1)))
			{
				return;
			}
			this.graphics.setPaint(this.strokePaint);
			((global::java.awt.Graphics)this.graphics).drawRect(x, y, width, height);
		}
		
		/// <summary>
		/// Falls back to a square rectangle unless the OR of the two arc sizes is positive, so zero
		/// or negative arcs give sharp corners.
		/// </summary>
		public void DrawRoundRect(int x, int y, int width, int height, int arcWidth, int arcHeight)
		{
			if (!((global::java.awt.Graphics)this.graphics).getClip().intersects((double)x, (double)y, (double)(global::java.lang.Math.abs(width) + 1), (double)global::java.lang.Math.abs(height + 1)))
			{
				return;
			}
			this.graphics.setPaint(this.strokePaint);
			// The OR is positive only when neither arc is negative and at least one is non-zero.
			if ((arcWidth | arcHeight) > 0)
			{
				((global::java.awt.Graphics)this.graphics).drawRoundRect(x, y, width, height, arcWidth, arcHeight);
			}
			else
			{
				((global::java.awt.Graphics)this.graphics).drawRect(x, y, width, height);
			}
		}
		
		/// <summary>
		/// Unlike the other fills, this one does not check whether the fill paint is visible.
		/// </summary>
		public void FillRoundRect(int x, int y, int width, int height, int arcWidth, int arcHeight)
		{
			if (!((global::java.awt.Graphics)this.graphics).getClip().intersects((double)x, (double)y, (double)(global::java.lang.Math.abs(width) + 1), (double)global::java.lang.Math.abs(height + 1)))
			{
				return;
			}
			this.graphics.setPaint(this.fillPaint);
			((global::java.awt.Graphics)this.graphics).fillRoundRect(x, y, width, height, arcWidth, arcHeight);
		}
		
		/// <summary>
		/// Draws a box framed by the current adornment. Rounded boxes use the top style for the
		/// whole outline. Square boxes can give each side its own style, with double sides pushed
		/// outward by 2×lineWidth. Does nothing when no adornment has been selected.
		/// </summary>
		public void DrawGrid(int x, int y, int width, int height)
		{
			if (!((global::java.awt.Graphics)this.graphics).getClip().intersects((double)x, (double)y, (double)(global::java.lang.Math.abs(width) + 1), (double)(global::java.lang.Math.abs(height) + 1)))
			{
				return;
			}
			// The box is filled first when the fill paint is visible, and the border is skipped
			// when the stroke paint is invisible.
			global::com.solrivik.viewer.Adornment adornment = this.currentAdornment;
			if ((object)adornment == null)
			{
				return;
			}
			int arcWidth = adornment.ellipseWidth;
			int arcHeight = adornment.ellipseHeight;
			int lineWidth = adornment.lineWidth;
			global::java.awt.geom.RoundRectangle2D.Float box = new global::java.awt.geom.RoundRectangle2D.Float((float)x, (float)y, (float)width, (float)height, (float)arcWidth, (float)arcHeight);
			if (this.IsVisible(this.fillPaint))
			{
				this.graphics.setPaint(this.fillPaint);
				this.graphics.fill(box);
			}
			if (!this.IsVisible(this.strokePaint))
			{
				return;
			}
			// Any non-zero arc takes the rounded path, which returns early.
			if ((arcWidth | arcHeight) != 0)
			{
				if (adornment.topStyle != LineStyleNone)
				{
					this.graphics.setPaint(this.strokePaint);
					this.ApplyLineStyle(adornment.topStyle, lineWidth, true);
					this.graphics.draw(box);
					// The outer outline of a double border grows the box by 2×lineWidth on every
					// side and its arcs by 4×lineWidth. The shadow then follows this outer box.
					if (adornment.topStyle == LineStyleDouble)
					{
						box = new global::java.awt.geom.RoundRectangle2D.Float((float)(x - 2 * lineWidth), (float)(y - 2 * lineWidth), (float)(width + 4 * lineWidth), (float)(height + 4 * lineWidth), (float)(arcWidth + 4 * lineWidth), (float)(arcHeight + 4 * lineWidth));
						this.graphics.draw(box);
					}
				}
				// The shadow is drawn after the outline, around whichever box was drawn last.
				if (adornment.shadow != 0)
				{
					this.DrawShadow(box, lineWidth);
				}
				this.graphics.setStroke(this.defaultStroke);
				return;
			}
			// Outer edges start on the inner edges and move out only for sides styled as double.
			// For example, x 100, width 200 and lineWidth 5 with double left and right give outer
			// edges 90 and 310.
			int left = x;
			int right = x + width;
			int top = y;
			int bottom = y + height;
			int outerLeft = left;
			int outerRight = right;
			int outerTop = top;
			int outerBottom = bottom;
			// Only the top edge moves up; bottom and right grow outward, and left moves left.
			if (adornment.topStyle == LineStyleDouble)
			{
				outerTop -= 2 * lineWidth;
			}
			if (adornment.rightStyle == LineStyleDouble)
			{
				outerRight += 2 * lineWidth;
			}
			if (adornment.bottomStyle == LineStyleDouble)
			{
				outerBottom += 2 * lineWidth;
			}
			if (adornment.leftStyle == LineStyleDouble)
			{
				outerLeft -= 2 * lineWidth;
			}
			// The shadow follows the outer edges and is drawn before the border, so the border
			// paints over it.
			if (adornment.shadow != 0)
			{
				this.DrawShadow(new global::java.awt.geom.RoundRectangle2D.Float((float)outerLeft, (float)outerTop, (float)(outerRight - outerLeft), (float)(outerBottom - outerTop), 0f, 0f), lineWidth);
			}
			this.graphics.setPaint(this.strokePaint);
			// When all four sides share one visible style, the border is drawn as a whole
			// rectangle, plus an outer one when the style is double.
			if (adornment.topStyle != LineStyleNone && adornment.topStyle == adornment.rightStyle && adornment.topStyle == adornment.leftStyle && adornment.topStyle == adornment.bottomStyle)
			{
				this.ApplyLineStyle(adornment.topStyle, lineWidth, true);
				((global::java.awt.Graphics)this.graphics).drawRect(left, top, right - left, bottom - top);
				// Since all sides share one style, a moved top edge means every side is double.
				if (top != outerTop)
				{
					((global::java.awt.Graphics)this.graphics).drawRect(outerLeft, outerTop, outerRight - outerLeft, outerBottom - outerTop);
				}
			}
			else
			{
				// Mixed styles: each visible side gets its own stroke and line, and a double side
				// adds the outer line spanning the full outer extent.
				if (adornment.topStyle != LineStyleNone)
				{
					this.ApplyLineStyle(adornment.topStyle, lineWidth, true);
					((global::java.awt.Graphics)this.graphics).drawLine(left, top, right, top);
					if (top != outerTop)
					{
						((global::java.awt.Graphics)this.graphics).drawLine(outerLeft, outerTop, outerRight, outerTop);
					}
				}
				if (adornment.rightStyle != LineStyleNone)
				{
					this.ApplyLineStyle(adornment.rightStyle, lineWidth, true);
					((global::java.awt.Graphics)this.graphics).drawLine(right, top, right, bottom);
					if (right != outerRight)
					{
						((global::java.awt.Graphics)this.graphics).drawLine(outerRight, outerTop, outerRight, outerBottom);
					}
				}
				if (adornment.bottomStyle != LineStyleNone)
				{
					this.ApplyLineStyle(adornment.bottomStyle, lineWidth, true);
					((global::java.awt.Graphics)this.graphics).drawLine(left, bottom, right, bottom);
					if (bottom != outerBottom)
					{
						((global::java.awt.Graphics)this.graphics).drawLine(outerLeft, outerBottom, outerRight, outerBottom);
					}
				}
				if (adornment.leftStyle != LineStyleNone)
				{
					this.ApplyLineStyle(adornment.leftStyle, lineWidth, true);
					((global::java.awt.Graphics)this.graphics).drawLine(left, top, left, bottom);
					if (left != outerLeft)
					{
						((global::java.awt.Graphics)this.graphics).drawLine(outerLeft, outerTop, outerLeft, outerBottom);
					}
				}
			}
			// Restores the default stroke after any styled side.
			this.graphics.setStroke(this.defaultStroke);
		}
		
		/// <summary>
		/// Fills with the fill paint, antialiasing off, through DrawBorder.
		/// </summary>
		public void FillRect(int x, int y, int width, int height)
		{
			this.DrawBorder(x, y, width, height, false);
		}
		
		/// <summary>
		/// Draws encoded image bytes into a rectangle. The uniform device scale is taken as the
		/// square root of the transform's determinant; with determinant 4, a 300×200 target becomes
		/// 600×400 device pixels. That image is pre-scaled progressively and drawn with the
		/// transform's scale divided out.
		/// </summary>
		public void DrawImageData(byte[] data, int x, int y, int width, int height, int sourceWidth, int sourceHeight)
		{
			if (!((global::java.awt.Graphics)this.graphics).getClip().intersects((double)x, (double)y, (double)(global::java.lang.Math.abs(width) + 1), (double)global::java.lang.Math.abs(height + 1)))
			{
				return;
			}
			global::java.awt.image.BufferedImage image = this.LoadImage(data);
			try
			{
				global::java.awt.geom.AffineTransform transform = this.graphics.getTransform();
				// A negative determinant, as in a mirrored transform, leaves the scale at 1.
				double determinant = (double)transform.getDeterminant();
				double scale = 1f;
				if (determinant >= 0f)
				{
					scale = (double)global::java.lang.Math.sqrt(determinant);
				}
				int scaledWidth = global::IKVM.Runtime.ByteCodeHelper.d2i(width * scale);
				int scaledHeight = global::IKVM.Runtime.ByteCodeHelper.d2i(height * scale);
				// Targets over a million device pixels skip pre-scaling and let Graphics draw the
				// image at the requested size.
				if (scaledWidth * scaledHeight > MaxDirectPixels)
				{
					((global::java.awt.Graphics)this.graphics).drawImage(image, x, y, width, height, (global::java.awt.image.ImageObserver)null);
					return;
				}
				// A target that rounds to zero device pixels draws nothing.
				if (scaledWidth <= 0 || scaledHeight <= 0)
				{
					return;
				}
				try
				{
					// Dividing out the scale makes one image pixel one device pixel, so the
					// position is multiplied by the same scale.
					this.graphics.scale(1f / scale, 1f / scale);
					((global::java.awt.Graphics)this.graphics).drawImage(this.ScaleImage(image, scaledWidth, scaledHeight, global::java.awt.RenderingHints.VALUE_INTERPOLATION_BILINEAR, true), global::IKVM.Runtime.ByteCodeHelper.d2i(x * scale), global::IKVM.Runtime.ByteCodeHelper.d2i(y * scale), (global::java.awt.image.ImageObserver)null);
				}
				finally
				{
					// The finally block restores the transform even if scaling or drawing fails.
					this.graphics.setTransform(transform);
				}
			}
			catch (global::System.Exception ex)
			{
				// Any failure here, including a null from LoadImage, is printed and the image is
				// skipped.
				global::com.solrivik.viewer.ViewerUtils.PrintStackTrace(global::IKVM.Runtime.ByteCodeHelper.MapException<global::System.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None));
			}
		}
		
		/// <summary>
		/// Polygon outline in the stroke paint, tested against the clip by its bounding box.
		/// </summary>
		public void DrawPolygon(global::java.awt.Polygon polygon)
		{
			if (!((global::java.awt.Graphics)this.graphics).getClip().intersects(polygon.getBounds2D()))
			{
				return;
			}
			this.graphics.setPaint(this.strokePaint);
			((global::java.awt.Graphics)this.graphics).drawPolygon(polygon);
		}
		
		public void FillPolygon(global::java.awt.Polygon polygon)
		{
			if (!((global::java.awt.Graphics)this.graphics).getClip().intersects(polygon.getBounds2D()))
			{
				return;
			}
			// Polygons, ovals and arcs are filled only when the fill paint is visible.
			if (this.IsVisible(this.fillPaint))
			{
				this.graphics.setPaint(this.fillPaint);
				((global::java.awt.Graphics)this.graphics).fillPolygon(polygon);
			}
		}
		
		public void DrawOval(int x, int y, int width, int height)
		{
			if (!((global::java.awt.Graphics)this.graphics).getClip().intersects((double)x, (double)y, (double)(global::java.lang.Math.abs(width) + 1), (double)global::java.lang.Math.abs(height + 1)))
			{
				return;
			}
			this.graphics.setPaint(this.strokePaint);
			((global::java.awt.Graphics)this.graphics).drawOval(x, y, width, height);
		}
		
		public void FillOval(int x, int y, int width, int height)
		{
			if (!((global::java.awt.Graphics)this.graphics).getClip().intersects((double)x, (double)y, (double)(global::java.lang.Math.abs(width) + 1), (double)global::java.lang.Math.abs(height + 1)))
			{
				return;
			}
			if (this.IsVisible(this.fillPaint))
			{
				this.graphics.setPaint(this.fillPaint);
				((global::java.awt.Graphics)this.graphics).fillOval(x, y, width, height);
			}
		}
		
		public void DrawArc(int x, int y, int width, int height, int startAngle, int arcAngle)
		{
			if (!((global::java.awt.Graphics)this.graphics).getClip().intersects((double)x, (double)y, (double)(global::java.lang.Math.abs(width) + 1), (double)global::java.lang.Math.abs(height + 1)))
			{
				return;
			}
			this.graphics.setPaint(this.strokePaint);
			((global::java.awt.Graphics)this.graphics).drawArc(x, y, width, height, startAngle, arcAngle);
		}
		
		public void FillArc(int x, int y, int width, int height, int startAngle, int arcAngle)
		{
			if (!((global::java.awt.Graphics)this.graphics).getClip().intersects((double)x, (double)y, (double)(global::java.lang.Math.abs(width) + 1), (double)global::java.lang.Math.abs(height + 1)))
			{
				return;
			}
			if (this.IsVisible(this.fillPaint))
			{
				this.graphics.setPaint(this.fillPaint);
				((global::java.awt.Graphics)this.graphics).fillArc(x, y, width, height, startAngle, arcAngle);
			}
		}
		
		/// <summary>
		/// Stores a copy of the item scaled by the current zoom factor; FillSegments does the same.
		/// </summary>
		public void DrawSegments(global::com.solrivik.viewer.DrawItem item)
		{
			if (this.recording)
			{
				this.scaledItems.add(item.Scale(this.zoomFactor));
			}
		}
		
		public void FillSegments(global::com.solrivik.viewer.DrawItem item)
		{
			if (this.recording)
			{
				this.scaledItems.add(item.Scale(this.zoomFactor));
			}
		}
		
		/// <summary>
		/// Stops recording; drawing calls still paint.
		/// </summary>
		public void ResetState()
		{
			this.recording = false;
		}
		
		/// <summary>
		/// Installs a new base graphics under key 0 and forgets all derived graphics. Passing null
		/// leaves graphics null with an empty map.
		/// </summary>
		public void SetGraphics(global::java.awt.Graphics g)
		{
			this.graphics = (global::java.awt.Graphics2D)g;
			this.graphicsKey = new global::java.lang.Integer(0);
			this.graphicsByKey.clear();
			if ((object)this.graphics != null)
			{
				this.graphicsByKey.put(this.graphicsKey, this.graphics);
				this.graphics.setRenderingHint(global::java.awt.RenderingHints.KEY_FRACTIONALMETRICS, global::java.awt.RenderingHints.VALUE_FRACTIONALMETRICS_ON);
				this.graphics.setRenderingHint(global::java.awt.RenderingHints.KEY_ANTIALIASING, global::java.awt.RenderingHints.VALUE_ANTIALIAS_ON);
				this.graphics.setRenderingHint(global::java.awt.RenderingHints.KEY_ALPHA_INTERPOLATION, global::java.awt.RenderingHints.VALUE_ALPHA_INTERPOLATION_QUALITY);
				// The base scale is the zoom factor times a fixed factor. This also captures
				// baseTransform and baseClip and sets the default stroke.
				this.ApplyScale(0.06666666666666667 * this.zoomFactor);
			}
		}
		
		/// <summary>
		/// Sets keepTransparency, which decides whether AdjustPaint blends translucent colors onto
		/// white; it affects paints set after this call.
		/// </summary>
		public void SetAntialias(bool value)
		{
			this.keepTransparency = value;
		}
		
		/// <summary>
		/// Clears every recorded list and turns recording on again. The two draw-item lists are
		/// cleared under a lock on the list object itself.
		/// </summary>
		public void Restore()
		{
			this.auxiliaryItems.clear();
			this.fonts.clear();
			// Code that holds the same lock while iterating GetScaledItems or GetItems never sees
			// a half-cleared list.
			lock (this.scaledItems)
			{
				this.scaledItems.clear();
			}
			lock (this.items)
			{
				this.items.clear();
			}
			this.adornments.clear();
			this.recording = true;
		}
		
		/// <summary>
		/// Creates a copy of the current graphics with a default BasicStroke, makes it current and
		/// stores it under the key, replacing any graphics already stored there.
		/// </summary>
		public void SetRenderHint(int key)
		{
			this.graphics = (global::java.awt.Graphics2D)((global::java.awt.Graphics)this.graphics).create();
			this.graphics.setStroke(new global::java.awt.BasicStroke());
			this.graphicsKey = new global::java.lang.Integer(key);
			this.graphicsByKey.put(this.graphicsKey, this.graphics);
		}
		
		/// <summary>
		/// Disposes the current graphics, drops its key and always returns to the base graphics,
		/// even when the previous one had another key.
		/// </summary>
		public void Dispose()
		{
			((global::java.awt.Graphics)this.graphics).dispose();
			this.graphicsByKey.remove(this.graphicsKey);
			// Returning to key 0 looks up the graphics that SetGraphics installed.
			this.SetRotation(0);
		}
		
		public void Transform(global::java.awt.geom.AffineTransform transform)
		{
			this.graphics.transform(transform);
		}
		
		/// <summary>
		/// The given transform is taken relative to baseTransform, so zoom still applies. The
		/// argument object itself is modified.
		/// </summary>
		public void SetTransform(global::java.awt.geom.AffineTransform transform)
		{
			transform.preConcatenate(this.baseTransform);
			this.graphics.setTransform(transform);
		}
		
		/// <summary>
		/// Limits the new clip to baseClip. baseClip is moved to device space through
		/// baseTransform, then back into current user space through the inverse transform, and
		/// intersected with the requested shape. If that fails, the requested shape is used as
		/// given.
		/// </summary>
		public void SetClip(global::java.awt.Shape clip)
		{
			global::java.awt.Shape result = clip;
			try
			{
				// baseClip was captured in base coordinates, so it must go to device space first.
				global::java.awt.Shape bounds = this.baseTransform.createTransformedShape(this.baseClip);
				bounds = this.graphics.getTransform().createInverse().createTransformedShape(bounds);
				global::java.awt.geom.Area area = new global::java.awt.geom.Area(bounds);
				area.intersect(new global::java.awt.geom.Area(clip));
				result = area;
			}
			catch (global::System.Exception ex)
			{
				// Java exceptions, such as a non-invertible transform, are printed and the
				// unbounded clip is used; other exceptions are rethrown.
				global::java.lang.Exception mapped = global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				if ((object)mapped == null)
				{
					throw;
				}
				global::com.solrivik.viewer.ViewerUtils.PrintStackTrace(mapped);
			}
			((global::java.awt.Graphics)this.graphics).setClip(result);
		}
		
		/// <summary>
		/// Draw and Fill use the stroke and fill paints without clip tests or visibility checks.
		/// </summary>
		public void Draw(global::java.awt.Shape shape)
		{
			this.graphics.setPaint(this.strokePaint);
			this.graphics.draw(shape);
		}
		
		public void Fill(global::java.awt.Shape shape)
		{
			this.graphics.setPaint(this.fillPaint);
			this.graphics.fill(shape);
		}
		
		public void SetStroke(global::java.awt.Stroke stroke)
		{
			this.graphics.setStroke(stroke);
		}
		
		public void SetComposite(global::java.awt.Composite composite)
		{
			this.graphics.setComposite(composite);
		}
		
		/// <summary>
		/// Gives direct access to the current graphics, whose transform, clip and stroke this class
		/// changes as it draws.
		/// </summary>
		internal global::java.awt.Graphics2D GetGraphics()
		{
			return this.graphics;
		}
		
		internal global::java.util.ArrayList GetItems()
		{
			return this.items;
		}
		
		internal global::java.util.ArrayList GetScaledItems()
		{
			return this.scaledItems;
		}
		
		internal void ClearGraphics()
		{
			this.graphics = null;
		}
		
		/// <summary>
		/// Turns off fitting both in DrawStyledString and in the size carry-over read by
		/// DrawTextLayout.
		/// </summary>
		internal void SetFitText(bool value)
		{
			this.fitText = value;
		}
	}
}
