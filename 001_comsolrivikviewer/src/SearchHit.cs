/*
 * Holds one match found by a search: the start and end indexes of the matched text, an x and y
 * position, and the number of the page it lies on. All fields are set once by the constructor and
 * not changed afterwards.
 */
using java.lang;
using java.util;
using com.solrivik.viewer;
using System;
using System.Runtime;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;

namespace com.solrivik.viewer {
	[SourceFile("SourceFile")]
	[Modifiers(Modifiers.Super)]
	public sealed class SearchHit : java.lang.Object {
		[Modifiers(Modifiers.Final)]
		internal int endIndex;

		[Modifiers(Modifiers.Final)]
		internal int PageNumber;

		[Modifiers(Modifiers.Final)]
		internal int startIndex;

		[Modifiers(Modifiers.Final)]
		internal int x;

		[Modifiers(Modifiers.Final)]
		internal int y;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 157, 104, 103, 103, 103, 104, 104 })]
		public SearchHit(int startIndex, int endIndex, int x, int y, int pageNumber) {
			this.startIndex = startIndex;
			this.endIndex = endIndex;
			this.x = x;
			this.y = y;
			PageNumber = pageNumber;
		}
	}
}
