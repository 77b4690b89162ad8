// Stand-in for IKVM's Java class library (java.awt.print), headless AWT: one stand-in printer.
// PrinterJob.print() calls the Printable (or Pageable) for each page index until NO_SUCH_PAGE with a recording Graphics
// and prints one line per page to standard output with the strings it received, e.g. "[printer] page 1: Hello | World".
// The print service is the javax.print stand-in's default service (javax.print.PrintServiceLookup).
using System.Collections.Generic;

namespace java.awt.print
{
	public interface Printable
	{
		const int NO_SUCH_PAGE = 1;
		int print(java.awt.Graphics graphics, PageFormat pageFormat, int pageIndex);
	}

	public interface Pageable
	{
		const int UNKNOWN_NUMBER_OF_PAGES = -1;
		int getNumberOfPages();
		PageFormat getPageFormat(int pageIndex);
		Printable getPrintable(int pageIndex);
	}

	public class PrinterException : java.lang.Exception
	{
		public PrinterException() { }
		public PrinterException(string message) : base(message) { }
	}

	public class PrinterAbortException : PrinterException
	{
		public PrinterAbortException() { }
		public PrinterAbortException(string message) : base(message) { }
	}

	public class Paper : java.lang.Object, java.lang.Cloneable
	{
		// US Letter in points, one-inch margins.
		private double width = 612, height = 792;
		private double ix = 72, iy = 72, iw = 468, ih = 648;

		public Paper() { }

		public virtual double getWidth() { return width; }
		public virtual double getHeight() { return height; }

		public virtual void setSize(double width, double height)
		{
			this.width = width;
			this.height = height;
		}

		public virtual double getImageableX() { return ix; }
		public virtual double getImageableY() { return iy; }
		public virtual double getImageableWidth() { return iw; }
		public virtual double getImageableHeight() { return ih; }

		public virtual void setImageableArea(double x, double y, double width, double height)
		{
			ix = x; iy = y; iw = width; ih = height;
		}

		public virtual object clone() { return MemberwiseClone(); }
	}

	public class PageFormat : java.lang.Object, java.lang.Cloneable
	{
		public const int LANDSCAPE = 0, PORTRAIT = 1, REVERSE_LANDSCAPE = 2;

		private Paper paper = new Paper();
		private int orientation = PORTRAIT;

		public PageFormat() { }

		public virtual Paper getPaper() { return (Paper)paper.clone(); }
		public virtual void setPaper(Paper p) { paper = (Paper)p.clone(); }
		public virtual int getOrientation() { return orientation; }

		/// <summary>
		/// Any int is stored here, whereas Java's PageFormat.setOrientation throws
		/// IllegalArgumentException for a value other than LANDSCAPE, PORTRAIT or
		/// REVERSE_LANDSCAPE.
		/// </summary>
		public virtual void setOrientation(int o)
		{
			orientation = o;
		}

		private bool Turned => orientation != PORTRAIT;

		public virtual double getWidth() { return Turned ? paper.getHeight() : paper.getWidth(); }
		public virtual double getHeight() { return Turned ? paper.getWidth() : paper.getHeight(); }

		public virtual double getImageableX()
		{
			switch (orientation)
			{
				case LANDSCAPE: return paper.getHeight() - (paper.getImageableY() + paper.getImageableHeight());
				case REVERSE_LANDSCAPE: return paper.getImageableY();
				default: return paper.getImageableX();
			}
		}

		public virtual double getImageableY()
		{
			switch (orientation)
			{
				case LANDSCAPE: return paper.getImageableX();
				case REVERSE_LANDSCAPE: return paper.getWidth() - (paper.getImageableX() + paper.getImageableWidth());
				default: return paper.getImageableY();
			}
		}

		public virtual double getImageableWidth() { return Turned ? paper.getImageableHeight() : paper.getImageableWidth(); }
		public virtual double getImageableHeight() { return Turned ? paper.getImageableWidth() : paper.getImageableHeight(); }

		public virtual object clone()
		{
			var c = (PageFormat)MemberwiseClone();
			c.paper = (Paper)paper.clone();
			return c;
		}
	}

	/// <summary>
	/// This stub's Book has no append methods, so it stays empty and getNumberOfPages gives 0. Page
	/// then throws ArgumentOutOfRangeException from the List indexer for any index, where Java's
	/// Book throws IndexOutOfBoundsException for an index outside its pages.
	/// </summary>
	public class Book : java.lang.Object, Pageable
	{
		private readonly List<KeyValuePair<Printable, PageFormat>> pages = new List<KeyValuePair<Printable, PageFormat>>();

		public Book() { }

		public virtual int getNumberOfPages() { return pages.Count; }
		public virtual PageFormat getPageFormat(int pageIndex) { return Page(pageIndex).Value; }
		public virtual Printable getPrintable(int pageIndex) { return Page(pageIndex).Key; }

		private KeyValuePair<Printable, PageFormat> Page(int i)
		{
			return pages[i];
		}
	}

	public abstract class PrinterJob : java.lang.Object
	{
		public PrinterJob() { }

		public static PrinterJob getPrinterJob() { return new StandInPrinterJob(); }

		public static javax.print.PrintService[] lookupPrintServices()
		{
			return javax.print.PrintServiceLookup.lookupPrintServices(null, null);
		}

		public virtual javax.print.PrintService getPrintService() { return null; }

		public virtual void setPrintService(javax.print.PrintService service)
		{
			throw new PrinterException("this job prints only on its own service");
		}

		public abstract void setPrintable(Printable painter);
		public abstract void setPrintable(Printable painter, PageFormat format);
		public abstract PageFormat defaultPage(PageFormat page);
		public virtual PageFormat defaultPage() { return defaultPage(new PageFormat()); }
		public virtual PageFormat getPageFormat(javax.print.attribute.PrintRequestAttributeSet attributes) { return defaultPage(); }
		public abstract void print();
		public virtual void print(javax.print.attribute.PrintRequestAttributeSet attributes) { print(); }
		public abstract void cancel();
	}

	internal sealed class StandInPrinterJob : PrinterJob
	{
		private Pageable pageable;
		private Printable printable;
		private PageFormat format = new PageFormat();
		private bool formatGiven;
		private javax.print.PrintService service;
		private int copies = 1;
		private volatile bool cancelled;

		internal StandInPrinterJob()
		{
			service = javax.print.PrintServiceLookup.lookupDefaultPrintService();
		}

		public override javax.print.PrintService getPrintService() { return service; }

		public override void setPrintService(javax.print.PrintService s)
		{
			if (s == null) throw new PrinterException("no service given");
			service = s;
		}

		public override void setPrintable(Printable painter)
		{
			setPrintable(painter, defaultPage());
			formatGiven = false;
		}

		public override void setPrintable(Printable painter, PageFormat f)
		{
			printable = painter;
			pageable = null;
			format = f == null ? new PageFormat() : (PageFormat)f.clone();
			formatGiven = true;
		}

		public override PageFormat defaultPage(PageFormat page) { return (PageFormat)page.clone(); }
		public override void cancel() { cancelled = true; }

		private static javax.print.attribute.Attribute Get(javax.print.attribute.AttributeSet attributes, System.Type category)
		{
			return attributes?.get(java.lang.Class.FromType(category));
		}

		// The page format the attributes ask for: media size, orientation and printable area (in points).
		public override PageFormat getPageFormat(javax.print.attribute.PrintRequestAttributeSet attributes)
		{
			var pf = new PageFormat();
			var paper = pf.getPaper();
			if (Get(attributes, typeof(javax.print.attribute.standard.Media)) is javax.print.attribute.standard.MediaSizeName name)
			{
				var size = javax.print.attribute.standard.MediaSize.getMediaSizeForName(name);
				if (size != null)
				{
					double w = size.getX(javax.print.attribute.standard.MediaSize.INCH) * 72.0, h = size.getY(javax.print.attribute.standard.MediaSize.INCH) * 72.0;
					paper.setSize(w, h);
					paper.setImageableArea(72, 72, System.Math.Max(w - 144, 1), System.Math.Max(h - 144, 1));
				}
			}
			if (Get(attributes, typeof(javax.print.attribute.standard.MediaPrintableArea)) is javax.print.attribute.standard.MediaPrintableArea area)
			{
				const int inch = javax.print.attribute.standard.MediaPrintableArea.INCH;
				paper.setImageableArea(area.getX(inch) * 72.0, area.getY(inch) * 72.0, area.getWidth(inch) * 72.0, area.getHeight(inch) * 72.0);
			}
			pf.setPaper(paper);
			var orientation = Get(attributes, typeof(javax.print.attribute.standard.OrientationRequested));
			if (orientation == javax.print.attribute.standard.OrientationRequested.LANDSCAPE) pf.setOrientation(PageFormat.LANDSCAPE);
			else if (orientation == javax.print.attribute.standard.OrientationRequested.REVERSE_LANDSCAPE) pf.setOrientation(PageFormat.REVERSE_LANDSCAPE);
			return pf;
		}

		// Honours PageRanges (1-based page numbers, printed as 0-based page indexes) and Copies, as Java's job does.
		public override void print(javax.print.attribute.PrintRequestAttributeSet attributes)
		{
			int[][] ranges = (Get(attributes, typeof(javax.print.attribute.standard.PageRanges)) as javax.print.attribute.standard.PageRanges)?.getMembers();
			int oldCopies = copies;
			PageFormat oldFormat = format;
			if (Get(attributes, typeof(javax.print.attribute.standard.Copies)) is javax.print.attribute.standard.Copies c) copies = System.Math.Max(1, c.getValue());
			if (!formatGiven && pageable == null && attributes != null) format = getPageFormat(attributes);
			try
			{
				PrintPages(ranges);
			}
			finally
			{
				copies = oldCopies;
				format = oldFormat;
			}
		}

		public override void print() { PrintPages(null); }

		private static IEnumerable<int> Indexes(int[][] ranges)
		{
			if (ranges == null)
			{
				for (int i = 0; i < int.MaxValue; i++) yield return i;
				yield break;
			}
			foreach (int[] r in ranges)
			{
				for (long p = r[0]; p <= r[1]; p++) yield return (int)(p - 1);
			}
		}

		private void PrintPages(int[][] ranges)
		{
			if (service == null) throw new PrinterException("no printer");
			cancelled = false;
			int total = pageable?.getNumberOfPages() ?? Pageable.UNKNOWN_NUMBER_OF_PAGES;
			for (int copy = 0; copy < copies; copy++)
			{
				foreach (int index in Indexes(ranges))
				{
					if (total != Pageable.UNKNOWN_NUMBER_OF_PAGES && index >= total) break;
					if (cancelled) throw new PrinterAbortException("cancelled");
					Printable painter = pageable != null ? pageable.getPrintable(index) : printable;
					PageFormat pf = pageable != null ? pageable.getPageFormat(index) : format;
					if (painter == null) return;
					var g = java.awt.RecordingGraphics.ForArea((int)System.Math.Ceiling(pf.getWidth()), (int)System.Math.Ceiling(pf.getHeight()));
					int result;
					try
					{
						result = painter.print(g, pf, index);
					}
					finally
					{
						g.dispose();
					}
					if (result == Printable.NO_SUCH_PAGE) break;
					if (cancelled) throw new PrinterAbortException("cancelled");
					string line = "[printer] page " + (index + 1) + ": " + string.Join(" | ", g.recording.TextLines());
					lock (typeof(StandInPrinterJob))
					{
						System.Console.Out.WriteLine(line);
						System.Console.Out.Flush();
					}
				}
			}
		}
	}
}
