/*
 * Sorts search hits into reading order: top to bottom, then left to right. Two hits count as on
 * the same line when their y values differ by no more than a tolerance taken from their line
 * heights.
 */
using System;
using System.Runtime.CompilerServices;
using com.solrivik.viewer.archive.search;
using IKVM.Attributes;
using IKVM.Runtime;
using java.io;
using java.util;

namespace com.solrivik.viewer.archive.search
{
	[Implements(new string[] { "java.util.Comparator" })]
	[InnerClass(null, Modifiers.Static)]
	[SourceFile("SourceFile")]
	internal sealed class HitComparator : Object, Comparator
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal HitComparator()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int compare(object obj, object obj2)
		{
			SearchHit hit = (SearchHit)obj;
			SearchHit hit2 = (SearchHit)obj2;
			// The tolerance is a quarter of the two line heights added together. With heights 12
			// and 12 it is 6, so y values 100 and 104 count as one line and x decides.
			int num = (SearchHit.GetLineHeight(hit) + SearchHit.GetLineHeight(hit2)) / 4;
			if (SearchHit.GetY(hit) < SearchHit.GetY(hit2) - num)
			{
				return -1;
			}
			if (SearchHit.GetY(hit) > SearchHit.GetY(hit2) + num)
			{
				return 1;
			}
			if (SearchHit.GetX(hit) < SearchHit.GetX(hit2))
			{
				return -1;
			}
			if (SearchHit.GetX(hit) > SearchHit.GetX(hit2))
			{
				return 1;
			}
			return 0;
		}

		bool Comparator.equals(object obj)
		{
			return java.lang.Object.instancehelper_equals(this, obj);
		}
	}
}
