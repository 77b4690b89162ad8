// Stand-in for IKVM's Java class library (javax.print.attribute syntaxes: EnumSyntax, IntegerSyntax,
// SetOfIntegerSyntax, Size2DSyntax, TextSyntax), which no registry here serves. Enumerated attribute values are
// singletons compared by reference; their text comes from the subclass's string table.
using Locale = java.util.Locale;

namespace javax.print.attribute
{
	public abstract class EnumSyntax : java.lang.Object, java.io.Serializable, java.lang.Cloneable
	{
		private readonly int value;

		protected EnumSyntax(int value)
		{
			this.value = value;
		}

		/// <summary>The names of the values, indexed by value minus <see cref="getOffset"/>.</summary>
		protected internal virtual string[] getStringTable()
		{
			return null;
		}

		/// <summary>The value objects, indexed by value minus <see cref="getOffset"/>.</summary>
		protected internal virtual EnumSyntax[] getEnumValueTable()
		{
			return null;
		}

		protected internal virtual int getOffset()
		{
			return 0;
		}

		public override string toString()
		{
			string[] names = getStringTable();
			int index = value - getOffset();
			if (names != null && index >= 0 && index < names.Length && names[index] != null)
			{
				return names[index];
			}
			return java.lang.Integer.toString(value);
		}

		public override int hashCode()
		{
			return value;
		}
	}

	public abstract class IntegerSyntax : java.lang.Object, java.io.Serializable, java.lang.Cloneable
	{
		private readonly int value;

		protected IntegerSyntax(int value, int lowerBound, int upperBound)
		{
			// lowerBound and upperBound are ignored here, so any value is kept; Java's
			// IntegerSyntax throws IllegalArgumentException for a value outside them, as for new
			// Copies(0).
			this.value = value;
		}

		public int getValue()
		{
			return value;
		}

		public override bool equals(object obj)
		{
			return obj is IntegerSyntax other && other.GetType() == GetType() && other.value == value;
		}

		public override int hashCode()
		{
			return value;
		}

		public override string toString()
		{
			return java.lang.Integer.toString(value);
		}
	}

	/// <summary>A set of non-negative integers kept as sorted, merged ranges {lower, upper}.</summary>
	public abstract class SetOfIntegerSyntax : java.lang.Object, java.io.Serializable, java.lang.Cloneable
	{
		private readonly int[][] members;

		protected SetOfIntegerSyntax(int lowerBound, int upperBound)
		{
			// A negative lowerBound is kept here when lowerBound <= upperBound; Java's
			// SetOfIntegerSyntax throws IllegalArgumentException for it.
			members = lowerBound <= upperBound ? new[] { new[] { lowerBound, upperBound } } : new int[0][];
		}

		protected SetOfIntegerSyntax(int[][] ranges)
		{
			members = Normalize(ranges);
		}

		private static int[][] Normalize(int[][] ranges)
		{
			global::System.Collections.Generic.List<int[]> list = new global::System.Collections.Generic.List<int[]>();
			if (ranges != null)
			{
				foreach (int[] range in ranges)
				{
					if (range == null || range.Length < 1 || range.Length > 2)
					{
						throw new java.lang.IllegalArgumentException("a range needs one or two bounds");
					}
					int lower = range[0];
					int upper = range.Length == 2 ? range[1] : range[0];
					if (lower > upper)
					{
						continue;
					}
					if (lower < 0)
					{
						throw new java.lang.IllegalArgumentException("lower bound " + lower + " is negative");
					}
					list.Add(new[] { lower, upper });
				}
			}
			list.Sort((a, b) => a[0].CompareTo(b[0]));
			global::System.Collections.Generic.List<int[]> merged = new global::System.Collections.Generic.List<int[]>();
			foreach (int[] range in list)
			{
				if (merged.Count > 0 && (long)range[0] <= (long)merged[merged.Count - 1][1] + 1)
				{
					merged[merged.Count - 1][1] = global::System.Math.Max(merged[merged.Count - 1][1], range[1]);
				}
				else
				{
					merged.Add(range);
				}
			}
			return merged.ToArray();
		}

		public int[][] getMembers()
		{
			int[][] copy = new int[members.Length][];
			for (int i = 0; i < members.Length; i++)
			{
				copy[i] = new[] { members[i][0], members[i][1] };
			}
			return copy;
		}

		/// <summary>The smallest member greater than <paramref name="x"/>, or -1.</summary>
		public int next(int x)
		{
			foreach (int[] range in members)
			{
				if (x < range[0])
				{
					return range[0];
				}
				if (x < range[1])
				{
					return x + 1;
				}
			}
			return -1;
		}

		public override bool equals(object obj)
		{
			if (!(obj is SetOfIntegerSyntax other) || other.GetType() != GetType() || other.members.Length != members.Length)
			{
				return false;
			}
			for (int i = 0; i < members.Length; i++)
			{
				if (members[i][0] != other.members[i][0] || members[i][1] != other.members[i][1])
				{
					return false;
				}
			}
			return true;
		}

		public override int hashCode()
		{
			int hash = 0;
			foreach (int[] range in members)
			{
				hash += range[0] + range[1];
			}
			return hash;
		}

		public override string toString()
		{
			global::System.Text.StringBuilder text = new global::System.Text.StringBuilder();
			foreach (int[] range in members)
			{
				if (text.Length > 0)
				{
					text.Append(',');
				}
				text.Append(range[0]);
				if (range[1] != range[0])
				{
					text.Append('-').Append(range[1]);
				}
			}
			return text.ToString();
		}
	}

	/// <summary>Two lengths (x, y) kept in micrometres.</summary>
	public abstract class Size2DSyntax : java.lang.Object, java.io.Serializable, java.lang.Cloneable
	{
		public const int INCH = 25400;
		public const int MM = 1000;

		private readonly int x;
		private readonly int y;

		protected Size2DSyntax(float x, float y, int units)
		{
			// Negative x or y are kept here; Java's Size2DSyntax throws IllegalArgumentException
			// for them and for units below 1.
			CheckUnits(units);
			this.x = (int)(x * units + 0.5f);
			this.y = (int)(y * units + 0.5f);
		}

		/// <summary>
		/// Checks nothing in this stub, so units of 0 make the getters return an infinite or NaN
		/// length, where Java throws IllegalArgumentException.
		/// </summary>
		internal static void CheckUnits(int units)
		{
		}

		public virtual float getX(int units)
		{
			CheckUnits(units);
			return (float)x / units;
		}

		public virtual float getY(int units)
		{
			CheckUnits(units);
			return (float)y / units;
		}

		internal static string Format(float value)
		{
			return value.ToString("0.###", global::System.Globalization.CultureInfo.InvariantCulture);
		}

		public override bool equals(object obj)
		{
			return obj is Size2DSyntax other && other.x == x && other.y == y;
		}

		public override int hashCode()
		{
			return (x & 0xFFFF) | ((y & 0xFFFF) << 16);
		}

		public override string toString()
		{
			return x + "x" + y + " um";
		}
	}

	public abstract class TextSyntax : java.lang.Object, java.io.Serializable, java.lang.Cloneable
	{
		private readonly string value;
		private readonly Locale locale;

		protected TextSyntax(string value, Locale locale)
		{
			// A null value is stored here, while Java's TextSyntax throws NullPointerException for
			// it; a null locale falls back to the default in both.
			this.value = value;
			this.locale = locale ?? Locale.getDefault();
		}

		public override bool equals(object obj)
		{
			return obj is TextSyntax other && other.GetType() == GetType() && other.value == value && java.lang.Object.instancehelper_equals(other.locale, locale);
		}

		public override int hashCode()
		{
			return value.GetHashCode() ^ (locale == null ? 0 : java.lang.Object.instancehelper_hashCode(locale));
		}

		public override string toString()
		{
			return value;
		}
	}
}
