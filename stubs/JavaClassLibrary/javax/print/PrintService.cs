// Stand-in for IKVM's Java class library (javax.print: PrintService, DocFlavor, PrintServiceLookup and the one
// stand-in print service), which no registry here serves. There is no real printer: StandInPrintService is the
// only service PrintServiceLookup finds and the one java.awt.print.PrinterJob uses. It answers the attribute
// queries of a print dialog (media sizes and trays, printable areas, orientation, colour, copies, pages,
// sides, collation, n-up) from its own tables; printing itself is done by PrinterJob.
using Class = java.lang.Class;
using javax.print.attribute;
using javax.print.attribute.standard;

namespace javax.print
{
	public interface PrintService
	{
		string getName();

		bool isDocFlavorSupported(DocFlavor flavor);

		bool isAttributeCategorySupported(Class category);

		object getDefaultAttributeValue(Class category);

		object getSupportedAttributeValues(Class category, DocFlavor flavor, AttributeSet attributes);

		bool isAttributeValueSupported(Attribute attribute, DocFlavor flavor, AttributeSet attributes);

		AttributeSet getUnsupportedAttributes(DocFlavor flavor, AttributeSet attributes);
	}

	public class DocFlavor : java.lang.Object, java.io.Serializable, java.lang.Cloneable
	{
		private readonly string mimeType;
		private readonly string className;

		/// <summary>
		/// Neither argument is checked here; Java's DocFlavor throws NullPointerException for null
		/// and IllegalArgumentException for a malformed MIME type.
		/// </summary>
		public DocFlavor(string mimeType, string className)
		{
			this.mimeType = mimeType;
			this.className = className;
		}

		public override bool equals(object obj)
		{
			// Compares the raw strings; Java compares the canonical form of the MIME type, so
			// differences of case in its type and subtype don't matter there.
			return obj is DocFlavor other && other.mimeType == mimeType && other.className == className;
		}

		public override int hashCode()
		{
			return mimeType.GetHashCode() ^ className.GetHashCode();
		}

		public override string toString()
		{
			return mimeType + "; class=\"" + className + "\"";
		}

		/// <summary>Flavors for print data that the application renders itself (Printable, Pageable).</summary>
		public class SERVICE_FORMATTED : DocFlavor
		{
			public static readonly SERVICE_FORMATTED PRINTABLE = new SERVICE_FORMATTED("java.awt.print.Printable");
			public static readonly SERVICE_FORMATTED PAGEABLE = new SERVICE_FORMATTED("java.awt.print.Pageable");

			public SERVICE_FORMATTED(string className) : base("application/x-java-jvm-local-objectref", className)
			{
			}
		}
	}

	public abstract class PrintServiceLookup : java.lang.Object
	{
		/// <summary>The stand-in service if it supports the flavor and every attribute asked for.</summary>
		public static PrintService[] lookupPrintServices(DocFlavor flavor, AttributeSet attributes)
		{
			PrintService service = StandInPrintService.Instance;
			if (flavor != null && !service.isDocFlavorSupported(flavor))
			{
				return new PrintService[0];
			}
			if (attributes != null && service.getUnsupportedAttributes(flavor, attributes) != null)
			{
				return new PrintService[0];
			}
			return new[] { service };
		}

		public static PrintService lookupDefaultPrintService()
		{
			return StandInPrintService.Instance;
		}
	}

	/// <summary>The one print service of the stand-in: a printer with no paper path that PrinterJob prints to.</summary>
	public sealed class StandInPrintService : java.lang.Object, PrintService
	{
		public static readonly StandInPrintService Instance = new StandInPrintService();

		/// <summary>Unprintable border on every side of a sheet, in inches.</summary>
		public const float HardwareMargin = 0.25f;

		private static readonly DocFlavor[] Flavors = { DocFlavor.SERVICE_FORMATTED.PRINTABLE, DocFlavor.SERVICE_FORMATTED.PAGEABLE };

		private static readonly global::System.Type[] Categories =
		{
			typeof(Copies), typeof(PageRanges), typeof(Media), typeof(MediaPrintableArea), typeof(OrientationRequested),
			typeof(Chromaticity), typeof(NumberUp), typeof(JobName), typeof(SheetCollate), typeof(Sides),
		};

		private static readonly MediaSizeName[] Sizes =
		{
			MediaSizeName.ISO_A4, MediaSizeName.ISO_A3, MediaSizeName.ISO_A5, MediaSizeName.ISO_B5,
			MediaSizeName.NA_LETTER, MediaSizeName.NA_LEGAL, MediaSizeName.EXECUTIVE, MediaSizeName.TABLOID,
		};

		private static readonly MediaTray[] Trays = { MediaTray.MAIN, MediaTray.MANUAL };

		private static readonly int[] NumberUpValues = { 1, 2, 4, 8, 9, 16 };

		public StandInPrintService()
		{
		}

		public string getName()
		{
			return "Stand-in Printer";
		}

		public bool isDocFlavorSupported(DocFlavor flavor)
		{
			return global::System.Array.IndexOf(Flavors, flavor) >= 0 || (flavor != null && global::System.Array.Exists(Flavors, f => f.equals(flavor)));
		}

		public bool isAttributeCategorySupported(Class category)
		{
			return global::System.Array.IndexOf(Categories, category.ToType()) >= 0;
		}

		/// <summary>The default media follows the region: Letter in the US and Canada, otherwise A4.</summary>
		private static MediaSizeName DefaultMedia()
		{
			string region = global::System.Globalization.CultureInfo.CurrentCulture.Name;
			return region.EndsWith("-US", global::System.StringComparison.Ordinal) || region.EndsWith("-CA", global::System.StringComparison.Ordinal)
				? MediaSizeName.NA_LETTER
				: MediaSizeName.ISO_A4;
		}

		public object getDefaultAttributeValue(Class category)
		{
			global::System.Type type = category.ToType();
			if (type == typeof(Copies)) return new Copies(1);
			if (type == typeof(PageRanges)) return new PageRanges(1, int.MaxValue);
			if (type == typeof(Media)) return DefaultMedia();
			if (type == typeof(MediaPrintableArea)) return AreaFor(MediaSize.getMediaSizeForName(DefaultMedia()));
			if (type == typeof(OrientationRequested)) return OrientationRequested.PORTRAIT;
			if (type == typeof(Chromaticity)) return Chromaticity.COLOR;
			if (type == typeof(NumberUp)) return new NumberUp(1);
			if (type == typeof(JobName)) return new JobName("Stand-in print job", null);
			if (type == typeof(SheetCollate)) return SheetCollate.UNCOLLATED;
			if (type == typeof(Sides)) return Sides.ONE_SIDED;
			return null;
		}

		/// <summary>The area inside the hardware margin of a sheet.</summary>
		private static MediaPrintableArea AreaFor(MediaSize size)
		{
			if (size == null)
			{
				return null;
			}
			float width = size.getX(Size2DSyntax.INCH) - 2 * HardwareMargin;
			float height = size.getY(Size2DSyntax.INCH) - 2 * HardwareMargin;
			if (width <= 0f || height <= 0f)
			{
				return null;
			}
			return new MediaPrintableArea(HardwareMargin, HardwareMargin, width, height, MediaPrintableArea.INCH);
		}

		/// <summary>The sheet the attributes ask for (their Media, if it is a size with known dimensions), else the default.</summary>
		private static MediaSize SheetFor(AttributeSet attributes)
		{
			if (attributes != null && attributes.get(Class.FromType(typeof(Media))) is MediaSizeName name)
			{
				MediaSize size = MediaSize.getMediaSizeForName(name);
				if (size != null)
				{
					return size;
				}
			}
			return MediaSize.getMediaSizeForName(DefaultMedia());
		}

		/// <summary>
		/// flavor is not checked; Java's PrintService contract throws IllegalArgumentException for
		/// an unsupported one.
		/// </summary>
		public object getSupportedAttributeValues(Class category, DocFlavor flavor, AttributeSet attributes)
		{
			global::System.Type type = category.ToType();
			if (type == typeof(Copies)) return new CopiesSupported(1, 999);
			if (type == typeof(PageRanges)) return new[] { new PageRanges(1, int.MaxValue) };
			if (type == typeof(Media))
			{
				Media[] media = new Media[Sizes.Length + Trays.Length];
				global::System.Array.Copy(Sizes, media, Sizes.Length);
				global::System.Array.Copy(Trays, 0, media, Sizes.Length, Trays.Length);
				return media;
			}
			if (type == typeof(MediaPrintableArea))
			{
				MediaPrintableArea area = AreaFor(SheetFor(attributes));
				return area == null ? new MediaPrintableArea[0] : new[] { area };
			}
			if (type == typeof(OrientationRequested))
			{
				return new[] { OrientationRequested.PORTRAIT, OrientationRequested.LANDSCAPE, OrientationRequested.REVERSE_LANDSCAPE, OrientationRequested.REVERSE_PORTRAIT };
			}
			if (type == typeof(Chromaticity)) return new[] { Chromaticity.MONOCHROME, Chromaticity.COLOR };
			if (type == typeof(NumberUp)) return global::System.Array.ConvertAll(NumberUpValues, n => new NumberUp(n));
			if (type == typeof(JobName)) return getDefaultAttributeValue(category);
			if (type == typeof(SheetCollate)) return new[] { SheetCollate.UNCOLLATED, SheetCollate.COLLATED };
			if (type == typeof(Sides)) return new[] { Sides.ONE_SIDED, Sides.TWO_SIDED_LONG_EDGE, Sides.TWO_SIDED_SHORT_EDGE };
			return null;
		}

		public bool isAttributeValueSupported(Attribute attribute, DocFlavor flavor, AttributeSet attributes)
		{
			// An unsupported flavor gives false here; Java's PrintService contract throws
			// IllegalArgumentException for it.
			if (flavor != null && !isDocFlavorSupported(flavor))
			{
				return false;
			}
			Class category = attribute.getCategory();
			if (!isAttributeCategorySupported(category))
			{
				return false;
			}
			switch (attribute)
			{
				case Copies copies:
					return copies.getValue() <= 999;
				case PageRanges _:
				case JobName _:
					return true;
				case MediaPrintableArea area:
				{
					MediaSize sheet = SheetFor(attributes);
					MediaPrintableArea inside = AreaFor(sheet);
					const int u = Size2DSyntax.INCH;
					return inside != null && area.getX(u) >= inside.getX(u) - 0.001f && area.getY(u) >= inside.getY(u) - 0.001f
						&& area.getX(u) + area.getWidth(u) <= inside.getX(u) + inside.getWidth(u) + 0.001f
						&& area.getY(u) + area.getHeight(u) <= inside.getY(u) + inside.getHeight(u) + 0.001f;
				}
			}
			object supported = getSupportedAttributeValues(category, flavor, attributes);
			if (supported is object[] values)
			{
				foreach (object value in values)
				{
					if (java.lang.Object.instancehelper_equals(value, attribute))
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>The attributes of the set this service can't honour, or null if it can honour all.</summary>
		public AttributeSet getUnsupportedAttributes(DocFlavor flavor, AttributeSet attributes)
		{
			// With an unsupported flavor every attribute is listed as unsupported, since
			// isAttributeValueSupported then returns false; Java throws IllegalArgumentException
			// instead.
			if (attributes == null)
			{
				return null;
			}
			HashAttributeSet unsupported = new HashAttributeSet();
			foreach (Attribute attribute in attributes.toArray())
			{
				if (!isAttributeValueSupported(attribute, flavor, attributes))
				{
					unsupported.add(attribute);
				}
			}
			return unsupported.isEmpty() ? null : unsupported;
		}

		public override bool equals(object obj)
		{
			return obj is StandInPrintService;
		}

		public override int hashCode()
		{
			return getName().GetHashCode();
		}

		public override string toString()
		{
			return "Stand-in print service: " + getName();
		}
	}
}
