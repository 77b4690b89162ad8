/*
 * Registers user-defined media sizes as extra MediaSizeName enum values. Every name and instance
 * is kept in static lists, so the enum's string and value tables grow with each new size.
 */
using java.lang;
using java.util;
using javax.print.attribute;
using javax.print.attribute.standard;


namespace com.solrivik.viewer.print
{
	[System.Serializable]
	public class CustomMediaSize : MediaSizeName
	{
		public static void InitializeCustomSizes()
		{
		}

		/// <summary>
		/// The enum value is the current list size, so it indexes this instance's own list entries.
		/// For example, the first size created, (8.5, 11), gets value 0 and the name "Custom 8.5 x
		/// 11.0". The paired LandscapeMediaSize is not stored here.
		/// </summary>
		public CustomMediaSize(float f1, float f2, int i) : base(names.size())
		{
			names.@add(new StringBuffer().append("Custom ").append(f1).append(" x ").append(f2).toString());
			values.@add(this);
			new LandscapeMediaSize(f1, f2, i, this);
		}

		private CustomMediaSize() : base(0)
		{
		}

		protected internal virtual MediaSizeName[] CreateMediaSizeValues()
		{
			return (MediaSizeName[])base.getEnumValueTable();
		}

		protected internal override string[] getStringTable()
		{
			string[] array = new string[names.size()];
			return (string[])names.toArray(array);
		}

		protected internal override EnumSyntax[] getEnumValueTable()
		{
			MediaSizeName[] array = new MediaSizeName[values.size()];
			return (MediaSizeName[])values.toArray(array);
		}

		/// <summary>
		/// Takes one snapshot through a throwaway instance on the first call; sizes added
		/// afterwards are not in the cached array.
		/// </summary>
		public static MediaSizeName[] GetMediaSizeValues()
		{
			if (mediaSizeValues == null)
			{
				mediaSizeValues = new CustomMediaSize().CreateMediaSizeValues();
			}
			return mediaSizeValues;
		}

		static CustomMediaSize()
		{
			names = new ArrayList();
			values = new ArrayList();
		}

		private static ArrayList names;

		private static ArrayList values;

		private static MediaSizeName[] mediaSizeValues;

		[System.Serializable]
		internal sealed class LandscapeMediaSize : MediaSize
		{
			public static void InitializeLandscape()
			{
			}

			/// <summary>
			/// The base always gets the smaller dimension as its width, and rotated records that
			/// the first argument was the larger. For example, (11, 8.5) is stored as 8.5 by 11,
			/// and getX then returns 11.
			/// </summary>
			public LandscapeMediaSize(float f1, float f2, int i, MediaSizeName d) : base(Math.min(f1, f2), Math.max(f1, f2), i, d)
			{
				this.rotated = (f1 > f2);
			}

			public override float getX(int n)
			{
				if (this.rotated)
				{
					return base.getY(n);
				}
				return base.getX(n);
			}

			public override float getY(int n)
			{
				if (this.rotated)
				{
					return base.getX(n);
				}
				return base.getY(n);
			}

			/// <summary>
			/// Two sizes with equal dimensions are unequal if only one of them is rotated.
			/// </summary>
			public override bool equals(object obj)
			{
				return base.equals(obj) && obj is LandscapeMediaSize && ((LandscapeMediaSize)obj).rotated == this.rotated;
			}

			private readonly bool rotated;
		}
	}
}
