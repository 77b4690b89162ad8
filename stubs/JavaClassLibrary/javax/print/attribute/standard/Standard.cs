// Stand-in for IKVM's Java class library (javax.print.attribute.standard: Media, MediaSizeName, MediaTray,
// MediaSize, MediaPrintableArea, OrientationRequested, Chromaticity, Copies, NumberUp, PageRanges, JobName,
// SheetCollate, Sides), which no registry here serves. Each attribute's category is its own class, except the
// Media subclasses, which share the category Media. MediaSize keeps the table of known sizes per media name.
using Class = java.lang.Class;
using Locale = java.util.Locale;

namespace javax.print.attribute.standard
{
	public abstract class Media : EnumSyntax, DocAttribute, PrintRequestAttribute, PrintJobAttribute
	{
		protected Media(int value) : base(value)
		{
		}

		public Class getCategory()
		{
			return Class.FromType(typeof(Media));
		}

		public string getName()
		{
			return "media";
		}
	}

	public class MediaSizeName : Media
	{
		/// <summary>
		/// Only these eight names exist here, numbered 0 to 7 in this order; Java's MediaSizeName
		/// defines many more, so its integer values and hash codes differ from these.
		/// </summary>
		private static readonly string[] Names = { "iso-a3", "iso-a4", "iso-a5", "iso-b5", "na-letter", "na-legal", "executive", "tabloid" };

		public static readonly MediaSizeName ISO_A3 = new MediaSizeName(0);
		public static readonly MediaSizeName ISO_A4 = new MediaSizeName(1);
		public static readonly MediaSizeName ISO_A5 = new MediaSizeName(2);
		public static readonly MediaSizeName ISO_B5 = new MediaSizeName(3);
		public static readonly MediaSizeName NA_LETTER = new MediaSizeName(4);
		public static readonly MediaSizeName NA_LEGAL = new MediaSizeName(5);
		public static readonly MediaSizeName EXECUTIVE = new MediaSizeName(6);
		public static readonly MediaSizeName TABLOID = new MediaSizeName(7);

		private static readonly MediaSizeName[] Values = { ISO_A3, ISO_A4, ISO_A5, ISO_B5, NA_LETTER, NA_LEGAL, EXECUTIVE, TABLOID };

		protected MediaSizeName(int value) : base(value)
		{
		}

		protected internal override string[] getStringTable()
		{
			return (string[])Names.Clone();
		}

		/// <summary>The runtime type is MediaSizeName[], so callers may cast the result to it.</summary>
		protected internal override EnumSyntax[] getEnumValueTable()
		{
			return (MediaSizeName[])Values.Clone();
		}
	}

	public class MediaTray : Media
	{
		/// <summary>
		/// Java's MediaTray also has middle, envelope, large-capacity and side trays, and it
		/// numbers the trays differently.
		/// </summary>
		private static readonly string[] Names = { "top", "bottom", "manual", "main" };

		public static readonly MediaTray TOP = new MediaTray(0);
		public static readonly MediaTray BOTTOM = new MediaTray(1);
		public static readonly MediaTray MANUAL = new MediaTray(2);
		public static readonly MediaTray MAIN = new MediaTray(3);

		private static readonly MediaTray[] Values = { TOP, BOTTOM, MANUAL, MAIN };

		protected MediaTray(int value) : base(value)
		{
		}

		protected internal override string[] getStringTable()
		{
			return (string[])Names.Clone();
		}

		protected internal override EnumSyntax[] getEnumValueTable()
		{
			return (MediaTray[])Values.Clone();
		}
	}

	/// <summary>
	/// A sheet size (x across, y down, x &lt;= y). A size made with a media name is registered for that name, unless
	/// the name already has one, so <see cref="getMediaSizeForName"/> and <see cref="findMedia"/> find it.
	/// </summary>
	public class MediaSize : Size2DSyntax, Attribute
	{
		private static readonly object Gate = new object();
		private static readonly global::System.Collections.Generic.List<MediaSize> Registered = new global::System.Collections.Generic.List<MediaSize>();
		private static readonly global::System.Collections.Generic.Dictionary<MediaSizeName, MediaSize> ByName = new global::System.Collections.Generic.Dictionary<MediaSizeName, MediaSize>();

		private readonly MediaSizeName mediaName;

		static MediaSize()
		{
			new MediaSize(297f, 420f, MM, MediaSizeName.ISO_A3);
			new MediaSize(210f, 297f, MM, MediaSizeName.ISO_A4);
			new MediaSize(148f, 210f, MM, MediaSizeName.ISO_A5);
			new MediaSize(176f, 250f, MM, MediaSizeName.ISO_B5);
			new MediaSize(8.5f, 11f, INCH, MediaSizeName.NA_LETTER);
			new MediaSize(8.5f, 14f, INCH, MediaSizeName.NA_LEGAL);
			new MediaSize(7.25f, 10.5f, INCH, MediaSizeName.EXECUTIVE);
			new MediaSize(11f, 17f, INCH, MediaSizeName.TABLOID);
		}

		public MediaSize(float x, float y, int units) : this(x, y, units, null)
		{
		}

		public MediaSize(float x, float y, int units, MediaSizeName media) : base(x, y, units)
		{
			// x greater than y is accepted here; Java's MediaSize throws IllegalArgumentException
			// for it.
			mediaName = media;
			if (media != null)
			{
				lock (Gate)
				{
					if (!ByName.ContainsKey(media))
					{
						ByName[media] = this;
						Registered.Add(this);
					}
				}
			}
		}

		public MediaSizeName getMediaSizeName()
		{
			return mediaName;
		}

		public static MediaSize getMediaSizeForName(MediaSizeName media)
		{
			if (media == null)
			{
				return null;
			}
			lock (Gate)
			{
				return ByName.TryGetValue(media, out MediaSize size) ? size : null;
			}
		}

		/// <summary>The registered name whose size is nearest to (x, y); null if none is registered.</summary>
		public static MediaSizeName findMedia(float x, float y, int units)
		{
			CheckUnits(units);
			MediaSize[] sizes;
			lock (Gate)
			{
				sizes = Registered.ToArray();
			}
			MediaSizeName best = null;
			double bestDistance = double.MaxValue;
			foreach (MediaSize size in sizes)
			{
				double dx = size.getX(units) - x;
				double dy = size.getY(units) - y;
				double distance = dx * dx + dy * dy;
				if (distance < bestDistance)
				{
					bestDistance = distance;
					best = size.getMediaSizeName();
				}
			}
			return best;
		}

		public Class getCategory()
		{
			return Class.FromType(typeof(MediaSize));
		}

		public string getName()
		{
			return "media-size";
		}

		public override bool equals(object obj)
		{
			return obj is MediaSize && base.equals(obj);
		}

		public override int hashCode()
		{
			return base.hashCode();
		}
	}

	/// <summary>The printable part of the sheet: x, y, width and height, kept in micrometres.</summary>
	public sealed class MediaPrintableArea : java.lang.Object, DocAttribute, PrintRequestAttribute, PrintJobAttribute
	{
		public const int INCH = Size2DSyntax.INCH;
		public const int MM = Size2DSyntax.MM;

		private readonly int x, y, w, h;

		public MediaPrintableArea(float x, float y, float w, float h, int units)
		{
			// No bounds are checked here; Java's MediaPrintableArea throws
			// IllegalArgumentException for negative x or y, for a width or height that is not
			// above zero, or for units below 1.
			this.x = (int)(x * units + 0.5f);
			this.y = (int)(y * units + 0.5f);
			this.w = (int)(w * units + 0.5f);
			this.h = (int)(h * units + 0.5f);
		}

		public float getX(int units)
		{
			Size2DSyntax.CheckUnits(units);
			return (float)x / units;
		}

		public float getY(int units)
		{
			Size2DSyntax.CheckUnits(units);
			return (float)y / units;
		}

		public float getWidth(int units)
		{
			Size2DSyntax.CheckUnits(units);
			return (float)w / units;
		}

		public float getHeight(int units)
		{
			Size2DSyntax.CheckUnits(units);
			return (float)h / units;
		}

		public Class getCategory()
		{
			return Class.FromType(typeof(MediaPrintableArea));
		}

		public string getName()
		{
			return "media-printable-area";
		}

		public override bool equals(object obj)
		{
			return obj is MediaPrintableArea other && other.x == x && other.y == y && other.w == w && other.h == h;
		}

		public override int hashCode()
		{
			return ((x + 37 * y) * 43 + w) * 47 + h;
		}

		public string toString(int units, string unitsName)
		{
			// Format drops trailing zeros, so an x of 10 mm prints as 10 here, where Java, which
			// concatenates the float, prints 10.0.
			return "(" + Size2DSyntax.Format(getX(units)) + "," + Size2DSyntax.Format(getY(units)) + ")->(" + Size2DSyntax.Format(getWidth(units)) + ","
				+ Size2DSyntax.Format(getHeight(units)) + ")" + (unitsName == null ? "" : " " + unitsName);
		}

		public override string toString()
		{
			return toString(MM, "mm");
		}
	}

	public sealed class OrientationRequested : EnumSyntax, DocAttribute, PrintRequestAttribute, PrintJobAttribute
	{
		private static readonly string[] Names = { "portrait", "landscape", "reverse-landscape", "reverse-portrait" };

		public static readonly OrientationRequested PORTRAIT = new OrientationRequested(3);
		public static readonly OrientationRequested LANDSCAPE = new OrientationRequested(4);
		public static readonly OrientationRequested REVERSE_LANDSCAPE = new OrientationRequested(5);
		public static readonly OrientationRequested REVERSE_PORTRAIT = new OrientationRequested(6);

		private static readonly OrientationRequested[] Values = { PORTRAIT, LANDSCAPE, REVERSE_LANDSCAPE, REVERSE_PORTRAIT };

		private OrientationRequested(int value) : base(value)
		{
		}

		protected internal override string[] getStringTable()
		{
			return (string[])Names.Clone();
		}

		protected internal override EnumSyntax[] getEnumValueTable()
		{
			return (OrientationRequested[])Values.Clone();
		}

		protected internal override int getOffset()
		{
			return 3;
		}

		public Class getCategory()
		{
			return Class.FromType(typeof(OrientationRequested));
		}

		public string getName()
		{
			return "orientation-requested";
		}
	}

	public sealed class Chromaticity : EnumSyntax, DocAttribute, PrintRequestAttribute, PrintJobAttribute
	{
		private static readonly string[] Names = { "monochrome", "color" };

		public static readonly Chromaticity MONOCHROME = new Chromaticity(0);
		public static readonly Chromaticity COLOR = new Chromaticity(1);

		private static readonly Chromaticity[] Values = { MONOCHROME, COLOR };

		private Chromaticity(int value) : base(value)
		{
		}

		protected internal override string[] getStringTable()
		{
			return (string[])Names.Clone();
		}

		protected internal override EnumSyntax[] getEnumValueTable()
		{
			return (Chromaticity[])Values.Clone();
		}

		public Class getCategory()
		{
			return Class.FromType(typeof(Chromaticity));
		}

		public string getName()
		{
			return "chromaticity";
		}
	}

	public sealed class SheetCollate : EnumSyntax, DocAttribute, PrintRequestAttribute, PrintJobAttribute
	{
		private static readonly string[] Names = { "uncollated", "collated" };

		public static readonly SheetCollate UNCOLLATED = new SheetCollate(0);
		public static readonly SheetCollate COLLATED = new SheetCollate(1);

		private static readonly SheetCollate[] Values = { UNCOLLATED, COLLATED };

		private SheetCollate(int value) : base(value)
		{
		}

		protected internal override string[] getStringTable()
		{
			return (string[])Names.Clone();
		}

		protected internal override EnumSyntax[] getEnumValueTable()
		{
			return (SheetCollate[])Values.Clone();
		}

		public Class getCategory()
		{
			return Class.FromType(typeof(SheetCollate));
		}

		public string getName()
		{
			return "sheet-collate";
		}
	}

	public sealed class Sides : EnumSyntax, DocAttribute, PrintRequestAttribute, PrintJobAttribute
	{
		private static readonly string[] Names = { "one-sided", "two-sided-long-edge", "two-sided-short-edge" };

		public static readonly Sides ONE_SIDED = new Sides(0);
		/// <summary>
		/// Java's Sides also names DUPLEX and TUMBLE for the two-sided values; this stub has no
		/// such aliases.
		/// </summary>
		public static readonly Sides TWO_SIDED_LONG_EDGE = new Sides(1);
		public static readonly Sides TWO_SIDED_SHORT_EDGE = new Sides(2);

		private static readonly Sides[] Values = { ONE_SIDED, TWO_SIDED_LONG_EDGE, TWO_SIDED_SHORT_EDGE };

		private Sides(int value) : base(value)
		{
		}

		protected internal override string[] getStringTable()
		{
			return (string[])Names.Clone();
		}

		protected internal override EnumSyntax[] getEnumValueTable()
		{
			return (Sides[])Values.Clone();
		}

		public Class getCategory()
		{
			return Class.FromType(typeof(Sides));
		}

		public string getName()
		{
			return "sides";
		}
	}

	public sealed class Copies : IntegerSyntax, PrintRequestAttribute, PrintJobAttribute
	{
		public Copies(int value) : base(value, 1, int.MaxValue)
		{
		}

		public Class getCategory()
		{
			return Class.FromType(typeof(Copies));
		}

		public string getName()
		{
			return "copies";
		}
	}

	/// <summary>The copy counts a service accepts (a range).</summary>
	public sealed class CopiesSupported : SetOfIntegerSyntax, SupportedValuesAttribute
	{
		/// <summary>
		/// Here a lowerBound above upperBound gives an empty set, and a lowerBound below 1 is kept;
		/// Java's CopiesSupported throws IllegalArgumentException in both cases.
		/// </summary>
		public CopiesSupported(int lowerBound, int upperBound) : base(lowerBound, upperBound)
		{
		}

		public Class getCategory()
		{
			return Class.FromType(typeof(CopiesSupported));
		}

		public string getName()
		{
			return "copies-supported";
		}
	}

	/// <summary>How many report pages go on one sheet.</summary>
	public sealed class NumberUp : IntegerSyntax, DocAttribute, PrintRequestAttribute, PrintJobAttribute
	{
		public NumberUp(int value) : base(value, 1, int.MaxValue)
		{
		}

		public Class getCategory()
		{
			return Class.FromType(typeof(NumberUp));
		}

		public string getName()
		{
			return "number-up";
		}
	}

	/// <summary>The pages to print, numbered from 1.</summary>
	public sealed class PageRanges : SetOfIntegerSyntax, DocAttribute, PrintRequestAttribute, PrintJobAttribute
	{
		public PageRanges(int lowerBound, int upperBound) : base(lowerBound, upperBound)
		{
			Check();
		}

		public PageRanges(int[][] members) : base(members)
		{
			Check();
		}

		private void Check()
		{
			int[][] members = getMembers();
			if (members.Length == 0)
			{
				throw new java.lang.IllegalArgumentException("no pages");
			}
			if (members[0][0] < 1)
			{
				throw new java.lang.IllegalArgumentException("pages start at 1");
			}
		}

		public Class getCategory()
		{
			return Class.FromType(typeof(PageRanges));
		}

		public string getName()
		{
			return "page-ranges";
		}
	}

	public sealed class JobName : TextSyntax, PrintRequestAttribute, PrintJobAttribute
	{
		public JobName(string jobName, Locale locale) : base(jobName, locale)
		{
		}

		public Class getCategory()
		{
			return Class.FromType(typeof(JobName));
		}

		public string getName()
		{
			return "job-name";
		}
	}
}
