/*
 * Drives a java.awt.print PrinterJob from a worker thread to print report pages from RenderData,
 * optionally placing several pages on one sheet. The constructor reads the PageRanges attribute.
 * run then calls Init, which fills in missing ranges and reduces the NumberUp attribute to a
 * supported layout, and hands this object to the job as its Printable. The job calls print once
 * per sheet index. print maps that index to a report page, prepares a transformed Graphics2D copy
 * for each cell, and renders the page bytes through a new ReportRenderer on one shared
 * PaintCanvas. The nested PrintCallbackHandler is the renderer's host; it reads this object's
 * private state through the static accessors, so pageFormat and the imageable area mean something
 * to it only once print has started.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;


namespace com.solrivik.viewer
{
	
	[SourceFile("SourceFile")]
	[Implements(new string[] { "java.awt.print.Printable" })]
	public class PrinterJobProgress : ProgressTask, java.awt.print.Printable
	{
		
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private RenderData renderData;
		
		// Pages to print, numbered from 1. It comes from the attribute set when one is supplied;
		// otherwise Init builds firstPage..lastPage.
		private javax.print.attribute.standard.PageRanges pageRanges;
		
		// Highest page number in pageRanges, taken from the last member's upper bound. Init
		// replaces it with the report's page count when it is 0 or less or Integer.MAX_VALUE.
		private int lastPage;
		
		private int firstPage;
		
		// Number of pages across all ranges, used as TotalProgress; for ranges 1-3,7-9 the
		// constructor sums 3 + 3 = 6.
		private int totalPages;
		
		// Largest page number already counted toward Progress, so a page rendered again by a
		// repeated print call is not counted twice.
		private int maxPrintedPage;
		
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private java.awt.print.PrinterJob printerJob;
		
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private PaintCanvas canvas;
		
		// Page number whose bytes are held in pageData; the handler reports it as the current page
		// index.
		private int currentPage;
		
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private javax.print.attribute.PrintRequestAttributeSet attributes;
		
		// Set by each print call and null before the first one, which is how CanDraw tells the
		// setup render in run apart from real printing.
		private java.awt.print.PageFormat pageFormat;
		
		// Shared with the handler: GetFont reads it and ClearState empties it.
		private java.util.ArrayList items;
		
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private PrinterJobProgress.PrintCallbackHandler callbackHandler;
		
		// Makes the first print call log the paper size and run Init again.
		private bool firstPrint;
		
		// Cached bytes of currentPage. It is cleared whenever another page is requested, so
		// repeated print calls for the same page fetch it only once.
		private byte[] pageData;
		
		// Pages per sheet. Starts at 1; ApplyNumberUp only ever sets it to 1, 2, 4, 8, 9 or 16.
		private int numberUp;
		
		// Attribute categories loaded by name on first use and kept for all instances; each use
		// checks for null before calling LoadClass.
		internal static java.lang.Class PageRangesClass;
		
		internal static java.lang.Class MediaClass;
		
		internal static java.lang.Class OrientationClass;
		
		internal static java.lang.Class PrintableAreaClass;
		
		internal static java.lang.Class TransparencyClass;
		
		internal static java.lang.Class NumberUpClass;
		
		
		// Imageable height in points. When a MediaPrintableArea attribute is present, it is read
		// in inches (25400 is the javax.print INCH unit) and multiplied by 72; otherwise the
		// current PageFormat supplies it. A landscape orientation attribute makes it read the
		// area's width instead.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
			{
				161, 90, 127, 16, 99, 104, 151, 183
			})]
		private double GetImageableHeight()
		{
			if (PrintableAreaClass == null)
			{
				PrintableAreaClass = PrinterJobProgress.LoadClass("javax.print.attribute.standard.MediaPrintableArea");
			}
			javax.print.attribute.standard.MediaPrintableArea mediaPrintableArea = (javax.print.attribute.standard.MediaPrintableArea)this.attributes.get(PrintableAreaClass);
			double result;
			if (mediaPrintableArea != null)
			{
				if (this.IsPortrait())
				{
					result = mediaPrintableArea.getHeight(25400) * 72.0;
				}
				else
				{
					result = mediaPrintableArea.getWidth(25400) * 72.0;
				}
			}
			else
			{
				result = this.pageFormat.getImageableHeight();
			}
			return result;
		}
		
		// Same rule as GetImageableHeight on the other axis; a 6.5 inch wide area gives 6.5 * 72 =
		// 468 points.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
			{
				161, 72, 127, 16, 99, 104, 151, 183
			})]
		private double GetImageableWidth()
		{
			if (PrintableAreaClass == null)
			{
				PrintableAreaClass = PrinterJobProgress.LoadClass("javax.print.attribute.standard.MediaPrintableArea");
			}
			javax.print.attribute.standard.MediaPrintableArea mediaPrintableArea = (javax.print.attribute.standard.MediaPrintableArea)this.attributes.get(PrintableAreaClass);
			double result;
			if (mediaPrintableArea != null)
			{
				if (this.IsPortrait())
				{
					result = mediaPrintableArea.getWidth(25400) * 72.0;
				}
				else
				{
					result = mediaPrintableArea.getHeight(25400) * 72.0;
				}
			}
			else
			{
				result = this.pageFormat.getImageableWidth();
			}
			return result;
		}
		
		// Left edge of the imageable area in points, taken from the area's y offset when the
		// orientation attribute is landscape.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
			{
				161, 108, 127, 16, 99, 104, 151, 183
			})]
		private double GetImageableX()
		{
			if (PrintableAreaClass == null)
			{
				PrintableAreaClass = PrinterJobProgress.LoadClass("javax.print.attribute.standard.MediaPrintableArea");
			}
			javax.print.attribute.standard.MediaPrintableArea mediaPrintableArea = (javax.print.attribute.standard.MediaPrintableArea)this.attributes.get(PrintableAreaClass);
			double result;
			if (mediaPrintableArea != null)
			{
				if (this.IsPortrait())
				{
					result = mediaPrintableArea.getX(25400) * 72.0;
				}
				else
				{
					result = mediaPrintableArea.getY(25400) * 72.0;
				}
			}
			else
			{
				result = this.pageFormat.getImageableX();
			}
			return result;
		}
		
		// Top edge counterpart of GetImageableX, with x and y swapped for landscape.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
			{
				161, 126, 127, 16, 99, 104, 151, 183
			})]
		private double GetImageableY()
		{
			if (PrintableAreaClass == null)
			{
				PrintableAreaClass = PrinterJobProgress.LoadClass("javax.print.attribute.standard.MediaPrintableArea");
			}
			javax.print.attribute.standard.MediaPrintableArea mediaPrintableArea = (javax.print.attribute.standard.MediaPrintableArea)this.attributes.get(PrintableAreaClass);
			double result;
			if (mediaPrintableArea != null)
			{
				if (this.IsPortrait())
				{
					result = mediaPrintableArea.getY(25400) * 72.0;
				}
				else
				{
					result = mediaPrintableArea.getX(25400) * 72.0;
				}
			}
			else
			{
				result = this.pageFormat.getImageableY();
			}
			return result;
		}
		
		// Completes setup before printing. If no usable range came from the attributes, it prints
		// every report page from firstPage to the page count. It enables antialiasing when the
		// Transparency attribute is present and reduces NumberUp. Called from run and again on the
		// first print call; on that second pass the ranges are normally already set and
		// ApplyNumberUp finds no attribute left.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
			{
				100, 126, 124, 151, 159, 27, 102
			})]
		private void Init()
		{
			if (this.pageRanges == null || this.lastPage <= 0 || this.lastPage == 2147483647)
			{
				int pageCount = this.renderData.GetPageCount();
				this.totalPages = pageCount;
				this.lastPage = pageCount;
				this.pageRanges = new javax.print.attribute.standard.PageRanges(this.firstPage, this.lastPage);
			}
			if (TransparencyClass == null)
			{
				TransparencyClass = PrinterJobProgress.LoadClass("com.solrivik.viewer.print.Transparency");
			}
			this.canvas.SetAntialias(this.attributes.get(TransparencyClass) != null);
			this.ApplyNumberUp();
		}
		
		// Positions one cell of an n-up sheet on graphics. The scale is the smaller of the width
		// and height ratios; for 4-up with a 612 point page width and a 468 point imageable width,
		// the width ratio is 468 / (612 + 468) ≈ 0.43. Layouts 2 and 8 first rotate a quarter turn
		// and shift by the page width. For numberUp 1 the graphics is left unchanged.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
			{
				160, 212, 239, 70, 99, 104, 104, 109, 
				144, 104, 104, 109, 174, 159, 47, 102, 
				104, 172, 111, 151, 110, 101, 165, 104, 
				105, 172, 110, 101, 165, 105, 114, 172, 
				111, 183, 110, 101, 165, 114, 115, 140, 
				110, 101, 162, 114, 115, 140, 110, 101, 
				194, 129, 99, 100, 100, 196, 191, 11, 
				223, 7, 202
			})]
		private void ApplyNumberUpTransform(java.awt.Graphics2D graphics, int index)
		{
			// PageFormat.PORTRAIT is 1; here the orientation comes from the page format, not from
			// the attribute set that IsPortrait reads.
			bool portrait = this.pageFormat.getOrientation() == 1;
			double imageableWidth;
			double imageableHeight;
			double pageWidth;
			double pageHeight;
			if (portrait)
			{
				imageableWidth = this.GetImageableWidth();
				imageableHeight = this.GetImageableHeight();
				pageWidth = this.pageFormat.getWidth();
				pageHeight = this.pageFormat.getHeight();
			}
			else
			{
				imageableWidth = this.GetImageableHeight();
				imageableHeight = this.GetImageableWidth();
				pageWidth = this.pageFormat.getHeight();
				pageHeight = this.pageFormat.getWidth();
			}
			double widthRatio;
			double heightRatio;
			double scale;
			int column;
			int row;
			switch (this.numberUp)
			{
			case 2:
				widthRatio = imageableWidth / imageableHeight;
				heightRatio = imageableHeight / (pageWidth + imageableWidth);
				scale = java.lang.Math.min(widthRatio, heightRatio);
				graphics.rotate(1.5707963267948966);
				graphics.translate(0.0, -this.pageFormat.getWidth());
				// Two cells: index 0 and 1 give columns 0 and 1 of row 0.
				column = index % 2;
				row = index / 2;
				break;
			case 4:
				widthRatio = imageableWidth / (pageWidth + imageableWidth);
				heightRatio = imageableHeight / (pageHeight + imageableHeight);
				scale = java.lang.Math.min(widthRatio, heightRatio);
				column = index % 2;
				row = index / 2;
				break;
			case 8:
				widthRatio = imageableWidth / (pageHeight + imageableHeight);
				heightRatio = imageableHeight / (3.0 * pageWidth + imageableWidth);
				scale = java.lang.Math.min(widthRatio, heightRatio);
				graphics.rotate(1.5707963267948966);
				graphics.translate(0.0, -this.pageFormat.getWidth());
				// Eight cells in a 4 by 2 grid; index 5 gives column 1, row 1.
				column = index % 4;
				row = index / 4;
				break;
			case 9:
				widthRatio = imageableWidth / (2.0 * pageWidth + imageableWidth);
				heightRatio = imageableHeight / (2.0 * pageHeight + imageableHeight);
				scale = java.lang.Math.min(widthRatio, heightRatio);
				column = index % 3;
				row = index / 3;
				break;
			case 16:
				widthRatio = imageableWidth / (3.0 * pageWidth + imageableWidth);
				heightRatio = imageableHeight / (3.0 * pageHeight + imageableHeight);
				scale = java.lang.Math.min(widthRatio, heightRatio);
				column = index % 4;
				row = index / 4;
				break;
			default:
				return;
			}
			// Column and row trade places when the page format is landscape.
			if (!portrait)
			{
				int swap = column;
				column = row;
				row = swap;
			}
			// Shifts to the cell's origin, measured in scaled page sizes.
			graphics.translate(column * this.pageFormat.getWidth() * scale, row * this.pageFormat.getHeight() * scale);
			// Moves by X - X * scale so the imageable origin stays in place after scaling; with X
			// = 72 and scale 0.5, the shift is 36.
			graphics.translate(this.GetImageableX() - this.GetImageableX() * scale, this.GetImageableY() - this.GetImageableY() * scale);
			graphics.scale(scale, scale);
		}
		
		// Reads the NumberUp attribute and removes it from the attribute set, so the job receives
		// no NumberUp of its own. It then rounds the value to a supported layout: 3 becomes 2, 5
		// to 7 become 4, 10 to 15 become 9, and any other unlisted value becomes 16. Because the
		// attribute is removed, later calls return without changing numberUp.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
			{
				113, 127, 16, 99, 129, 109, 140, 255, 
				48, 72, 130, 103, 194, 103, 226, 71, 
				104, 162, 168
			})]
		private void ApplyNumberUp()
		{
			if (NumberUpClass == null)
			{
				NumberUpClass = PrinterJobProgress.LoadClass("javax.print.attribute.standard.NumberUp");
			}
			javax.print.attribute.standard.NumberUp numberUpAttribute = (javax.print.attribute.standard.NumberUp)this.attributes.get(NumberUpClass);
			if (numberUpAttribute == null)
			{
				return;
			}
			this.attributes.remove(numberUpAttribute);
			this.numberUp = numberUpAttribute.getValue();
			switch (this.numberUp)
			{
			case 1:
			case 2:
			case 4:
			case 8:
			case 9:
			case 16:
				return;
			case 3:
				this.numberUp = 2;
				return;
			case 5:
			case 6:
			case 7:
				this.numberUp = 4;
				return;
			case 10:
			case 11:
			case 12:
			case 13:
			case 14:
			case 15:
				this.numberUp = 9;
				return;
			default:
				this.numberUp = 16;
				return;
			}
		}
		
		// True when no orientation is requested, or the request is portrait or reverse portrait;
		// any landscape request gives false.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
			{
				161, 60, 127, 11
			})]
		private bool IsPortrait()
		{
			if (OrientationClass == null)
			{
				OrientationClass = PrinterJobProgress.LoadClass("javax.print.attribute.standard.OrientationRequested");
			}
			javax.print.attribute.Attribute attribute = this.attributes.get(OrientationClass);
			return attribute == null || attribute == javax.print.attribute.standard.OrientationRequested.PORTRAIT || attribute == javax.print.attribute.standard.OrientationRequested.REVERSE_PORTRAIT;
		}
		
		// Looks up a class by name and turns ClassNotFoundException into NoClassDefFoundError with
		// the same message.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(72)]
		internal static java.lang.Class LoadClass(string text)
		{
			try
			{
				return java.lang.Class.forName(text);
			}
			catch (java.lang.ClassNotFoundException ex)
			{
				java.lang.ClassNotFoundException classNotFoundException = ByteCodeHelper.MapException<java.lang.ClassNotFoundException>(ex, ByteCodeHelper.MapFlags.NoRemapping);
				throw new java.lang.NoClassDefFoundError(classNotFoundException.getMessage());
			}
		}
		
		// Turns the job's zero-based sheet index into the first report page on that sheet. With
		// one page per sheet it returns index + 1 whatever the ranges are. Otherwise it finds the
		// position p of page index + 1 in the ranges, then walks p * (numberUp - 1) further pages,
		// landing on position p * numberUp. Example: ranges 1-10, 4-up, index 1: page 2 sits at
		// position 1, and three more steps give page 5.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
			{
				160, 96, 105, 196, 98, 130, 109, 102, 
				130, 100, 130, 166, 107, 102, 109, 100, 
				226, 61, 230, 70
			})]
		private int MapPageIndex(int index)
		{
			if (this.numberUp == 1)
			{
				return index + 1;
			}
			int page = 0;
			int count = 0;
			while (true)
			{
				// PageRanges.next returns the next member above page, or -1 once none is left, so
				// a page number that is not itself in the ranges runs the walk out to -1.
				page = this.pageRanges.next(page);
				if (page == index + 1)
				{
					break;
				}
				if (page <= 0)
				{
					return -1;
				}
				count++;
			}
			count *= this.numberUp - 1;
			for (int i = 0; i < count; i++)
			{
				page = this.pageRanges.next(page);
				if (page == -1)
				{
					return -1;
				}
			}
			return page;
		}
		
		// Stores the job, attributes and render data, and reads any PageRanges attribute.
		// firstPage comes from the first member, lastPage from the last member's upper bound, and
		// totalPages from the summed member sizes. Without that attribute, firstPage is 1 and Init
		// fills in the rest.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
			{
				21, 234, 42, 107, 167, 107, 109, 135, 
				231, 79, 127, 16, 103, 104, 108, 103, 
				100, 99, 137, 118, 233, 58, 230, 73, 
				103, 103, 104
			})]
		public PrinterJobProgress(SwingReportView srv, java.awt.print.PrinterJob pj, javax.print.attribute.PrintRequestAttributeSet pras, RenderData rd) : base(srv, 1)
		{
			this.canvas = new PaintCanvas();
			this.currentPage = 0;
			this.items = new java.util.ArrayList();
			this.callbackHandler = new PrinterJobProgress.PrintCallbackHandler(this);
			this.firstPrint = true;
			this.numberUp = 1;
			if (PageRangesClass == null)
			{
				PageRangesClass = PrinterJobProgress.LoadClass("javax.print.attribute.standard.PageRanges");
			}
			this.pageRanges = (javax.print.attribute.standard.PageRanges)pras.get(PageRangesClass);
			this.firstPage = 1;
			if (this.pageRanges != null)
			{
				int[][] members = this.pageRanges.getMembers();
				for (int i = 0; i < members.Length; i++)
				{
					int[] array = members[i];
					if (i == 0)
					{
						this.firstPage = array[0];
					}
					// Each member holds an inclusive lower and upper bound, so 7-9 adds 3.
					this.totalPages += array[1] - array[0] + 1;
					this.lastPage = array[1];
				}
			}
			this.printerJob = pj;
			this.attributes = pras;
			this.renderData = rd;
		}
		
		public sealed override string GetName()
		{
			return "PrinterJobProgress";
		}
		
		// Cancels the job, sets status 3 and interrupts the worker thread.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
			{
				55, 107, 103, 107
			})]
		public override void Cancel()
		{
			this.printerJob.cancel();
			this.Status = 3;
			this.worker.interrupt();
		}
		
		// Worker body. Init runs and TotalProgress is set first. Unless the attributes already
		// hold Media, OrientationRequested and MediaPrintableArea, page 1 is rendered once while
		// pageFormat is still null, so the handler's CanDraw hands the provider and attribute set
		// to SwingReportView.ApplyPageAttributes. Only then does the job start with those
		// attributes; status 2 is set after print returns.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
			{
				67, 102, 108, 159, 98, 116, 109, 135, 
				102, 108, 113, 244, 78, 76, 102, 228, 
				51, 98, 137, 246, 69, 108, 171, 73, 
				98, 98
			})]
		public override void run()
		{
			try
			{
				this.Init();
				this.TotalProgress = this.totalPages;
				bool pageSetupComplete = false;
				if (MediaClass == null)
				{
					MediaClass = PrinterJobProgress.LoadClass("javax.print.attribute.standard.Media");
				}
				if (this.attributes.get(MediaClass) != null)
				{
					if (OrientationClass == null)
					{
						OrientationClass = PrinterJobProgress.LoadClass("javax.print.attribute.standard.OrientationRequested");
					}
					if (this.attributes.get(OrientationClass) != null)
					{
						if (PrintableAreaClass == null)
						{
							PrintableAreaClass = PrinterJobProgress.LoadClass("javax.print.attribute.standard.MediaPrintableArea");
						}
						pageSetupComplete = this.attributes.get(PrintableAreaClass) != null;
					}
				}
				if (!pageSetupComplete)
				{
					ReportRenderer renderer = new ReportRenderer(this.canvas, this.callbackHandler, false, true);
					byte[] array = this.renderData.GetPageData(1);
					renderer.LoadData(array);
				}
				// Returns at once unless a NumberUp attribute has appeared since Init removed the
				// first one.
				this.ApplyNumberUp();
				this.printerJob.setPrintable(this);
				this.printerJob.print(this.attributes);
				this.Status = 2;
			}
			catch (System.Exception ex)
			{
				System.Exception ex2 = ByteCodeHelper.MapException<System.Exception>(ex, ByteCodeHelper.MapFlags.None);
				// An aborted job is logged and given status 3, the same as Cancel; any other
				// failure goes to ShowError.
				if (ex2 is java.awt.print.PrinterAbortException)
				{
					ViewerUtils.Debug(ex2.ToString());
					this.Status = 3;
				}
				else
				{
					this.ShowError(new ViewerException(ex2.ToString(), ex2));
				}
			}
			finally
			{
				// CleanUp runs whether printing finished, was aborted or failed.
				this.CleanUp();
			}
		}
		
		// Printable callback, invoked by the job with a zero-based sheet index, possibly more than
		// once for the same index. It returns NO_SUCH_PAGE (1) when the sheet's first page lies
		// outside the ranges, which ends the job, and PAGE_EXISTS (0) otherwise. Each of the
		// numberUp cells gets its own Graphics2D copy, clipped to the page and transformed by
		// ApplyNumberUpTransform, and a fresh ReportRenderer loads the page bytes. Failures are
		// logged and rethrown.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
			{
				160, 138, 104, 103, 127, 66, 134, 135, 
				136, 109, 103, 191, 19, 109, 109, 103, 
				255, 33, 70, 105, 103, 167, 109, 127, 
				0, 106, 109, 149, 136, 119, 104, 191, 
				55, 255, 46, 69, 234, 60, 98, 110, 
				106, 159, 16, 110, 108, 142, 237, 27, 
				255, 17, 103, 98, 98, 103, 104, 98, 
				103
			})]
		[ThrowsAttribute(new string[] { "java.awt.print.PrinterException" })]
		public virtual int print(java.awt.Graphics g, java.awt.print.PageFormat pf, int i)
		{
			try
			{
				if (this.firstPrint)
				{
					this.firstPrint = false;
					// Logs width and height in centimetres, as points / 72 * 2.54; 595 points
					// gives about 21.0.
					ViewerUtils.Debug(new java.lang.StringBuffer().append("PageFormat:").append(pf.getWidth() / 72.0 * 2.54).append(" * ").append(pf.getHeight() / 72.0 * 2.54).toString());
					this.Init();
				}
				// CanDraw and the imageable getters read this, so it must be set before any
				// rendering below.
				this.pageFormat = pf;
				int num = this.MapPageIndex(i);
				if (num > this.lastPage || num <= 0)
				{
					this.pageData = null;
					return 1;
				}
				for (int j = 0; j < this.numberUp; j++)
				{
					// A later cell past the last page ends the sheet early, but the sheet still
					// counts as printed.
					if (num > this.lastPage || num <= 0)
					{
						this.pageData = null;
						return 0;
					}
					if (this.currentPage != num)
					{
						this.pageData = null;
						this.currentPage = num;
					}
					java.awt.Graphics2D graphics2D = (java.awt.Graphics2D)g.create();
					graphics2D.setClip(0, 0, ByteCodeHelper.d2i(pf.getWidth()), ByteCodeHelper.d2i(pf.getHeight()));
					this.ApplyNumberUpTransform(graphics2D, j);
					this.canvas.SetGraphics(graphics2D);
					ReportRenderer renderer = new ReportRenderer(this.canvas, this.callbackHandler, false, true);
					try
					{
						if (this.pageData == null)
						{
							this.pageData = this.renderData.GetPageData(this.currentPage);
							if (this.pageData == null)
							{
								// Missing data on the first cell means there is no sheet; on a
								// later cell the partly filled sheet is kept.
								return (j == 0) ? 1 : 0;
							}
						}
						renderer.LoadData(this.pageData);
					}
					catch (System.Exception ex)
					{
						// When mapping yields no Java exception, the original is rethrown
						// unchanged; otherwise a PrinterException carrying the cause is thrown.
						java.lang.Exception cause = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
						if (cause == null)
						{
							throw;
						}
						java.awt.print.PrinterException printerException = new java.awt.print.PrinterException(cause.ToString());
						printerException.initCause(cause);
						throw printerException;
					}
					// Progress rises once per new highest page.
					if (this.maxPrintedPage < this.currentPage)
					{
						this.maxPrintedPage = this.currentPage;
						this.Progress = this.Progress + 1;
					}
					// Moves to the next page in the ranges for the following cell; a result of -1
					// makes that cell's range check return PAGE_EXISTS.
					num = this.pageRanges.next(num);
				}
				return 0;
			}
			catch (java.awt.print.PrinterException ex)
			{
				java.awt.print.PrinterException printerException = ByteCodeHelper.MapException<java.awt.print.PrinterException>(ex, ByteCodeHelper.MapFlags.NoRemapping);
				ViewerUtils.PrintStackTrace(printerException);
				throw printerException;
			}
			catch (System.Exception ex)
			{
				java.lang.RuntimeException runtimeException = ByteCodeHelper.MapException<java.lang.RuntimeException>(ex, ByteCodeHelper.MapFlags.None);
				if (runtimeException == null)
				{
					throw;
				}
				ViewerUtils.PrintStackTrace(runtimeException);
				throw runtimeException;
			}
		}

		// Static accessors through which PrintCallbackHandler reads the private state of its
		// owner.
		[LineNumberTable(40)]
		internal static RenderData ReportDataOf(PrinterJobProgress progress)
		{
			return progress.renderData;
		}

		[LineNumberTable(40)]
		internal static int CurrentPageOf(PrinterJobProgress progress)
		{
			return progress.currentPage;
		}

		[LineNumberTable(40)]
		internal static javax.print.attribute.PrintRequestAttributeSet AttributesOf(PrinterJobProgress progress)
		{
			return progress.attributes;
		}

		[LineNumberTable(40)]
		internal static java.awt.print.PageFormat PageFormatOf(PrinterJobProgress progress)
		{
			return progress.pageFormat;
		}

		// The imageable values are recomputed on each call from the current attributes and
		// pageFormat.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(40)]
		internal static double ImageableWidthOf(PrinterJobProgress progress)
		{
			return progress.GetImageableWidth();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(40)]
		internal static double ImageableHeightOf(PrinterJobProgress progress)
		{
			return progress.GetImageableHeight();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(40)]
		internal static double ImageableXOf(PrinterJobProgress progress)
		{
			return progress.GetImageableX();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(40)]
		internal static double ImageableYOf(PrinterJobProgress progress)
		{
			return progress.GetImageableY();
		}

		[LineNumberTable(40)]
		internal static PaintCanvas RendererOf(PrinterJobProgress progress)
		{
			return progress.canvas;
		}

		[LineNumberTable(40)]
		internal static java.util.ArrayList ItemsOf(PrinterJobProgress progress)
		{
			return progress.items;
		}
		
		// Host given to every ReportRenderer created here. LoadData and ShowPrompts do nothing,
		// IsReady and HasPendingPrompts return false, and GetReportBytes returns null. It serves
		// the owner's render data, current page, fonts and drawing setup.
		[InnerClass(null, Modifiers.Private)]
		[SourceFile("SourceFile")]
		[Implements(new string[] { "com.solrivik.viewer.IReportHost" })]
		internal sealed class PrintCallbackHandler : java.lang.Object, IReportHost
		{
			
			[Modifiers(Modifiers.Private | Modifiers.Final)]
			private PrinterJobProgress owner;
			
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(510)]
			internal PrintCallbackHandler(PrinterJobProgress owner)
			{
				this.owner = owner;
			}
			
			public void LoadData(byte[] data)
			{
			}
			
			public byte[] GetReportBytes()
			{
				return null;
			}
			
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(531)]
			public RenderData GetReportData()
			{
				return PrinterJobProgress.ReportDataOf(this.owner);
			}
			
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(540)]
			public int GetCurrentPageIndex()
			{
				return PrinterJobProgress.CurrentPageOf(this.owner);
			}
			
			// Passes the options and the print attributes to SwingReportView.ApplyJobAttributes
			// and always allows the cell.
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
				{
					161, 178, 113
				})]
			public bool CanDrawCell(ViewerOptions options)
			{
				SwingReportView.ApplyJobAttributes(options, PrinterJobProgress.AttributesOf(this.owner));
				return true;
			}
			
			// Before the first print call, pageFormat is null: the provider and attribute set go
			// to SwingReportView.ApplyPageAttributes and false is returned. After that, it scales
			// the content to the imageable area and shifts the canvas graphics so the content's
			// margins meet the imageable origin.
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
				{
					161, 186, 205, 113, 226, 69, 127, 0, 
					127, 0, 169, 159, 52, 114
				})]
			public bool CanDraw(RotationProvider provider)
			{
				if (PrinterJobProgress.PageFormatOf(this.owner) == null)
				{
					SwingReportView.ApplyPageAttributes(provider, PrinterJobProgress.AttributesOf(this.owner));
					return false;
				}
				// Ratio of imageable size to content size, times 15; for example 468 / 9360 * 15 =
				// 0.75. The smaller axis wins, so content fits both ways.
				double widthScale = PrinterJobProgress.ImageableWidthOf(this.owner) / provider.GetContentWidth() * 15.0;
				double heightScale = PrinterJobProgress.ImageableHeightOf(this.owner) / provider.GetContentHeight() * 15.0;
				double scale = java.lang.Math.min(widthScale, heightScale);
				PrinterJobProgress.RendererOf(this.owner).GetGraphics().translate(PrinterJobProgress.ImageableXOf(this.owner) * 15.0 - provider.GetLeftMargin() * scale, PrinterJobProgress.ImageableYOf(this.owner) * 15.0 - provider.GetTopMargin() * scale);
				PrinterJobProgress.RendererOf(this.owner).SetZoomFactor((float)scale);
				return true;
			}
			
			public bool IsReady()
			{
				return false;
			}
			
			public void ShowPrompts(PromptData[] prompts)
			{
			}
			
			// Font lookup shares the owner's items list, which ClearState empties.
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(596)]
			public java.awt.Font GetFont(int prevCusror, int cursor)
			{
				return ViewerUtils.GetFont(PrinterJobProgress.ItemsOf(this.owner), prevCusror, cursor, PrinterJobProgress.ReportDataOf(this.owner));
			}
			
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
				{
					161, 231, 108
				})]
			public void ShowError(System.Exception exception)
			{
				// Errors raised while rendering go to the owner's ShowError.
				this.owner.ShowError(exception);
			}
			
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
				{
					161, 236, 112
				})]
			public void ClearState()
			{
				PrinterJobProgress.ItemsOf(this.owner).clear();
			}
			
			public bool HasPendingPrompts()
			{
				return false;
			}
		}
	}
}
