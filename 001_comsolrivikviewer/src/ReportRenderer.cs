/*
 * Renders one report page. run fetches the page bytes through the host and hands them back to the
 * host. LoadData stores bytes in the inherited data field, and Render sets default paint and
 * background and then calls the inherited ReadTokens. Load decodes the operands of one token in a
 * fixed order and calls the matching IGraphicsSurface method, and tokens with no case here go to
 * the base loader. Styled text tokens can also collect TextRun objects in Commands unless
 * suppressTextRuns is set. ViewerExceptions raised while fetching are routed to the host either as
 * prompts or as an error.
 */
using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;
using System.Runtime.CompilerServices;
using java.awt;
using java.awt.geom;
using java.awt.image;
using java.io;
using java.lang;
using java.lang.reflect;
using java.net;
using java.util;
using javax.swing;
using sun.@misc;

namespace com.solrivik.viewer
{
	[Implements(new string[] { "java.lang.Runnable" })]
	[SourceFile("SourceFile")]
	[Modifiers(Modifiers.Super)]
	internal sealed class ReportRenderer : com.solrivik.viewer.Loader, java.lang.Runnable
	{
		// When the exception asks for prompts and the host already reports ready, the thread
		// yields in a loop until IsReady turns false and shows nothing. Only a host that is not
		// ready gets ShowPrompts with the exception's prompts.
		[LineNumberTable(new byte[] { 121, 104, 109, 141, 199, 177 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void HandlePrompts(com.solrivik.viewer.ViewerException exception)
		{
			if (exception.NeedPrompts)
			{
				if (host.IsReady())
				{
					while (true)
					{
						if (!host.IsReady())
						{
							break;
						}
						java.lang.Thread.@yield();
					}
				}
				else
				{
					host.ShowPrompts(exception.Prompts);
				}
			}
		}

		// Fetches the host's page from its render data (a refresh asks the server to run the report
		// again) and hands the bytes to the host. A prompt request goes to HandlePrompts; other
		// errors go to the host.
		public override void run()
		{
			try
			{
				RenderData data = host.GetReportData();
				byte[] bytes = null;
				if (renderFlag)
				{
					host.ClearState();
					bytes = data.RefreshPageData(host.GetCurrentPageIndex());
				}
				// Reached when renderFlag is off or when RefreshPageData returned null. The page
				// data for the same index is used instead.
				if (bytes == null)
				{
					bytes = data.GetPageData(host.GetCurrentPageIndex());
				}
				host.LoadData(bytes);
			}
			catch (com.solrivik.viewer.ViewerException exception)
			{
				if (exception.NeedPrompts)
				{
					HandlePrompts(exception);
				}
				else
				{
					host.ShowError(exception);
				}
			}
		}

		// Vector.contains compares with equals, so a run equal to one already collected is not
		// added a second time.
		[LineNumberTable(new byte[] { 161, 162, 110, 141 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AddTextRun(com.solrivik.viewer.TextRun run)
		{
			if (!Commands.contains(run))
			{
				Commands.add(run);
			}
		}

		[LineNumberTable(new byte[] { 160, 74, 118, 112, 102 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Render()
		{
			// Set before any token is read, so a page whose stream sets no colours still starts
			// from this background and black paint.
			surface.SetBackground(new Color(16777215, true));
			surface.SetPaint(Color.BLACK);
			ReadTokens();
		}

		[LineNumberTable(new byte[] { 159, 129, 134, 232, 161, 217, 235, 158, 40, 103, 103, 103, 103 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ReportRenderer(com.solrivik.viewer.IGraphicsSurface graphicsSurface, com.solrivik.viewer.IReportHost reportHost, bool flag, bool suppressRuns)
		{
			// Commands starts empty. The four arguments are stored as given and the fields are
			// never reassigned afterwards.
			Commands = new Vector();
			surface = graphicsSurface;
			host = reportHost;
			renderFlag = flag;
			suppressTextRuns = suppressRuns;
		}

		[LineNumberTable(new byte[] { 20, 107, 99, 103, 102, 139 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void LoadData(byte[] bytes)
		{
			// Restore is called even when bytes is null. In that case nothing is rendered and the
			// data field keeps its earlier value.
			surface.Restore();
			if (bytes != null)
			{
				data = bytes;
				Render();
				surface.ResetState();
			}
		}

		[LineNumberTable(new byte[]
		{
			160, 85, 159, 161, 82, 98, 120, 103, 103, 103,
			103, 104, 104, 104, 104, 202, 113, 147, 144, 105,
			201, 120, 103, 103, 103, 127, 33, 206, 103, 140,
			133, 124, 133, 124, 133, 113, 133, 113, 133, 103,
			140, 165, 135, 103, 109, 109, 109, 109, 110, 110,
			174, 104, 110, 105, 51, 200, 109, 141, 111, 130,
			109, 165, 103, 109, 109, 109, 109, 109, 109, 109,
			109, 109, 111, 130, 109, 165, 103, 103, 104, 104,
			136, 100, 152, 113, 133, 107, 133, 103, 103, 104,
			232, 69, 106, 115, 104, 136, 104, 112, 133, 121,
			107, 117, 205, 104, 104, 104, 136, 115, 133, 255,
			16, 70, 133, 103, 103, 104, 104, 113, 133, 103,
			103, 104, 104, 113, 133, 103, 103, 104, 104, 114,
			133, 103, 103, 104, 104, 113, 133, 127, 16, 133,
			127, 16, 133, 103, 103, 104, 104, 104, 104, 104,
			104, 136, 104, 135, 255, 14, 69, 113, 133, 113,
			133, 113, 113, 133, 103, 103, 104, 136, 113, 133,
			103, 103, 104, 136, 113, 133, 103, 103, 104, 104,
			104, 136, 117, 133, 103, 103, 104, 104, 104, 200,
			117, 133, 113, 133, 107, 133, 113, 133, 113, 133,
			113, 133, 113, 133, 113, 133, 127, 21, 133, 124,
			165, 103, 103, 104, 104, 104, 136, 223, 3, 226,
			61, 130, 140, 104, 100, 127, 2, 104, 130, 212,
			226, 61, 129, 130, 122, 100, 250, 70, 136
		})]
		protected internal override bool Load(int token)
		{
			// In cases that build an object from several Read calls in one argument list, C#
			// evaluates arguments left to right. So that order is the order in which operands are
			// taken from the stream. Load returns true for a handled token and false when the host
			// refuses a cell or a record.
			switch (token)
			{
				// Reads text records until offset reaches oldOffset + tokenSize, the end of this
				// token. Each record starts with an ignored int and its byte length. After
				// drawing, offset jumps to start + length, which skips any fields past those read.
				// For example, if offset is 100 just after a length of 30 is read, the next record
				// begins at 130.
				case 10:
				{
					while (true)
					{
						if (offset >= oldOffset + tokenSize)
						{
							break;
						}
						ReadInt();
						int length = ReadInt();
						int start = offset;
						string fontName = ReadString();
						int x = ReadInt();
						int y = ReadInt();
						int fontIndex = ReadInt();
						int fontSize = ReadInt();
						// A positive font index and size select a font from the host. Otherwise
						// the fontName string itself is drawn with DrawString at x, y.
						if (fontIndex > 0 && fontSize > 0)
						{
							Font font = host.GetFont(fontIndex, fontSize);
							surface.DrawFontText(font, x, y);
						}
						else
						{
							surface.DrawString(fontName, x, y);
						}
						offset = start + length;
					}
					break;
				}
				// Uses the same record framing as case 10. Each record carries eight ints that
				// become one Adornment.
				case 12:
				{
					while (true)
					{
						if (offset >= oldOffset + tokenSize)
						{
							break;
						}
						ReadInt();
						int length = ReadInt();
						int start = offset;
						surface.DrawImage(new com.solrivik.viewer.Adornment(ReadInt(), ReadInt(), ReadInt(), ReadInt(), ReadInt(), ReadInt(), ReadInt(), ReadInt()));
						offset = start + length;
					}
					break;
				}
				case 16:
				{
					int opacity = ReadInt();
					surface.SetOpacity(opacity);
					break;
				}
				case 17:
				{
					IGraphicsSurface target = surface;
					target.SetPaint(new Color(Read4ByteInt(), true));
					break;
				}
				case 18:
				{
					IGraphicsSurface target = surface;
					target.SetBackground(new Color(Read4ByteInt(), true));
					break;
				}
				case 20:
				{
					surface.SetPaint(ReadGradientPaint());
					break;
				}
				case 21:
				{
					surface.SetBackground(ReadGradientPaint());
					break;
				}
				case 19:
				{
					int lineWidth = ReadInt();
					surface.SetLineWidth(lineWidth);
					break;
				}
				case 5:
				{
					com.solrivik.viewer.ViewerOptions options = new com.solrivik.viewer.ViewerOptions();
					int flags = ReadInt();
					// Each bit of flags sets one option. For example, flags 5 sets Option1 and
					// Option4 and leaves the other five false.
					options.Option1 = (flags & 1) > 0;
					options.Option2 = (flags & 2) > 0;
					options.Option4 = (flags & 4) > 0;
					options.Option8 = (flags & 8) > 0;
					options.Option16 = (flags & 16) > 0;
					options.Option32 = (flags & 32) > 0;
					options.Option64 = (flags & 64) > 0;
					int count = ReadInt();
					options.Items = new ArrayList(count);
					int index = 0;
					while (true)
					{
						if (index >= count)
						{
							break;
						}
						options.Items.add(ReadString());
						index++;
					}
					options.title = ReadString();
					options.Comment = ReadString();
					// If the host declines, Load returns false before drawing, after every field
					// of the cell has been read.
					if (!host.CanDrawCell(options))
					{
						return false;
					}
					surface.DrawCell(options);
					break;
				}
				case 6:
				{
					RotationProvider record = new RotationProvider();
					record.SetPageNumber(ReadInt());
					record.SetContentWidth(ReadInt());
					record.SetContentHeight(ReadInt());
					record.SetLeftMargin(ReadInt());
					record.SetRightMargin(ReadInt());
					record.SetTopMargin(ReadInt());
					record.SetBottomMargin(ReadInt());
					record.SetOrientation(ReadInt());
					record.SetTimestamp(Read8ByteLong());
					// Same host check as the cell case, made after the eight ints and the long
					// have been read.
					if (!host.CanDraw(record))
					{
						return false;
					}
					surface.DrawRecord(record);
					break;
				}
				case 30:
				{
					int x = ReadTwip();
					int y = ReadTwip();
					int width = ReadTwip();
					int height = ReadTwip();
					string text = ReadString();
					// A null text skips the segment, but the clip is set to the rectangle either
					// way.
					if (text != null)
					{
						surface.DrawSegment(new DrawItem(x, y, width, height, text));
					}
					surface.SetClip(x, y, width, height);
					break;
				}
				case 28:
				{
					surface.Flush();
					break;
				}
				case 31:
				{
					int x = ReadTwip();
					int y = ReadTwip();
					int style = ReadInt();
					int packed = ReadInt();
					// packed carries two values: the quotient by 512 becomes upper, and the
					// remainder replaces packed. For example, 1030 gives upper 2 and packed 6.
					int upper = packed / 512;
					int dividend = packed;
					int divisor = 512;
					int remainder = ((divisor == -1) ? 0 : dividend % divisor);
					packed = remainder;
					int width = ReadTwip();
					int height = ReadTwip();
					string text = ReadString();
					if (text != null)
					{
						// An empty text ends the case before drawing, and a null text draws
						// nothing too. In both cases every field has been read.
						if (text.Length == 0)
						{
							break;
						}
						surface.DrawStyledString(text, x, y, packed, style, upper, width, height);
						// The TextRun returned by DrawTextLayout is kept in Commands unless
						// suppressTextRuns was set at construction.
						if (!suppressTextRuns)
						{
							TextRun run = surface.DrawTextLayout(text, x, y, packed, upper);
							AddTextRun(run);
						}
					}
					break;
				}
				case 32:
				{
					int x1 = ReadTwip();
					int y1 = ReadTwip();
					int x2 = ReadTwip();
					int y2 = ReadTwip();
					surface.DrawLine(x1, y1, x2, y2);
					break;
				}
				case 45:
				{
					surface.DrawBitmapRegion(ReadTwip(), ReadTwip(), ReadTwip(), ReadTwip(), ReadInt(), ReadTwip());
					break;
				}
				case 33:
				{
					int x = ReadTwip();
					int y = ReadTwip();
					int width = ReadTwip();
					int height = ReadTwip();
					surface.DrawRect(x, y, width, height);
					break;
				}
				case 34:
				{
					int x = ReadTwip();
					int y = ReadTwip();
					int width = ReadTwip();
					int height = ReadTwip();
					surface.DrawGrid(x, y, width, height);
					break;
				}
				case 48:
				{
					int x = ReadTwip();
					int y = ReadTwip();
					int width = ReadTwip();
					int height = ReadTwip();
					surface.DrawBorder(x, y, width, height, true);
					break;
				}
				case 35:
				{
					int x = ReadTwip();
					int y = ReadTwip();
					int width = ReadTwip();
					int height = ReadTwip();
					surface.FillRect(x, y, width, height);
					break;
				}
				case 46:
				{
					surface.DrawRoundRect(ReadTwip(), ReadTwip(), ReadTwip(), ReadTwip(), ReadTwip(), ReadTwip());
					break;
				}
				case 47:
				{
					surface.FillRoundRect(ReadTwip(), ReadTwip(), ReadTwip(), ReadTwip(), ReadTwip(), ReadTwip());
					break;
				}
				case 36:
				{
					int x = ReadTwip();
					int y = ReadTwip();
					int width = ReadTwip();
					int height = ReadTwip();
					int inset1 = ReadTwip();
					int inset2 = ReadTwip();
					int inset3 = ReadTwip();
					int inset4 = ReadTwip();
					int mode = ReadTwip();
					byte[] imageData = ReadByteArray();
					// Without image bytes nothing is drawn, though all nine values before them
					// were read.
					if (imageData != null)
					{
						// The insets are left, top, right and bottom. For example, x 100, width
						// 500, inset1 10 and inset3 20 give x 110 and width 470.
						surface.DrawImageData(imageData, x + inset1, y + inset2, width - inset1 - inset3, height - inset4 - inset2, 0, mode);
					}
					break;
				}
				case 38:
				{
					surface.DrawPolygon(ReadPolygon());
					break;
				}
				case 39:
				{
					surface.FillPolygon(ReadPolygon());
					break;
				}
				// Reads two polygons: the first is outlined and the second filled.
				case 40:
				{
					surface.DrawPolygon(ReadPolygon());
					surface.FillPolygon(ReadPolygon());
					break;
				}
				case 41:
				{
					int x = ReadTwip();
					int y = ReadTwip();
					int width = ReadTwip();
					int height = ReadTwip();
					surface.DrawOval(x, y, width, height);
					break;
				}
				case 42:
				{
					int x = ReadTwip();
					int y = ReadTwip();
					int width = ReadTwip();
					int height = ReadTwip();
					surface.FillOval(x, y, width, height);
					break;
				}
				case 43:
				{
					int x = ReadTwip();
					int y = ReadTwip();
					int width = ReadTwip();
					int height = ReadTwip();
					int startAngle = ReadInt();
					int arcAngle = ReadInt();
					surface.DrawArc(x, y, width, height, startAngle, arcAngle);
					break;
				}
				case 44:
				{
					int x = ReadTwip();
					int y = ReadTwip();
					int width = ReadTwip();
					int height = ReadTwip();
					int startAngle = ReadInt();
					int arcAngle = ReadInt();
					surface.FillArc(x, y, width, height, startAngle, arcAngle);
					break;
				}
				case 100:
				{
					surface.SetRenderHint(ReadInt());
					break;
				}
				case 101:
				{
					surface.Dispose();
					break;
				}
				case 102:
				{
					surface.SetRotation(ReadInt());
					break;
				}
				case 103:
				{
					surface.Transform(ReadTransform());
					break;
				}
				case 104:
				{
					surface.SetTransform(ReadTransform());
					break;
				}
				case 105:
				{
					surface.SetClip(ReadShape());
					break;
				}
				case 106:
				{
					surface.Draw(ReadShape());
					break;
				}
				case 107:
				{
					surface.Fill(ReadShape());
					break;
				}
				case 108:
				{
					surface.SetStroke(new BasicStroke(ReadFloat(), ReadInt(), ReadInt(), ReadFloat(), ReadFloatArray(), ReadFloat()));
					break;
				}
				case 109:
				{
					surface.SetComposite(AlphaComposite.getInstance(ReadInt(), ReadFloat()));
					break;
				}
				case 29:
				{
					int x = ReadInt();
					int y = ReadInt();
					int width = ReadInt();
					int height = ReadInt();
					// linkType 0 draws segments with target and tooltip. 1 needs target to parse
					// as a URL. Any other value reads every field and draws nothing.
					int linkType = ReadInt();
					string target = ReadString();
					try
					{
						// If UTF-8 is reported as unsupported, the error is logged and the
						// undecoded target is kept.
						target = URLDecoder.decode(target, "UTF-8");
					}
					catch (UnsupportedEncodingException ex)
					{
						ViewerUtils.Error(ex.ToString());
					}
					string tooltip = ReadString();
					if (linkType == 0)
					{
						surface.DrawSegments(new DrawItem(x, y, width, height, linkType, target, tooltip));
					}
					else if (linkType == 1)
					{
						URL url;
						try
						{
							url = new URL(target);
						}
						catch (MalformedURLException)
						{
							// A malformed URL leaves the case without drawing. All the link's
							// fields, tooltip included, were read before this point.
							break;
						}
						surface.FillSegments(new DrawItem(x, y, width, height, linkType, url));
						// Only when a tooltip is present is it drawn as a separate text segment
						// over the same rectangle.
						if (tooltip != null)
						{
							surface.DrawSegment(new DrawItem(x, y, width, height, tooltip));
						}
					}
					break;
				}
				default:
					// The base loader's result is returned directly, so true or false comes from
					// there.
					return base.Load(token);
			}
			return true;
		}

		// TextRun objects gathered from styled text tokens, in the order first seen, with each
		// equal run kept once.
		[Modifiers(Modifiers.Final)]
		internal java.util.Vector Commands;

		// When true, run clears the host state and tries RefreshPageData before falling back to
		// GetPageData.
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private bool renderFlag;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private com.solrivik.viewer.IGraphicsSurface surface;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private com.solrivik.viewer.IReportHost host;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private bool suppressTextRuns;
	}
}
