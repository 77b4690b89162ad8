/*
 * Stores eight integer settings for drawing a frame: a style for each of the four sides, a line
 * width, an ellipse width and height, and a shadow value. The values are fixed at construction and
 * are read directly by code in the same package. The no-argument constructor leaves every value at
 * 0. toString prints all eight fields as "name=value" pairs and ends with a newline.
 */
using IKVM.Attributes;
using java.awt.geom;
using System;
using System.Runtime.CompilerServices;

namespace com.solrivik.viewer
{
	[Modifiers(Modifiers.Super)]
	[SourceFile("Adornment.java")]
	public sealed class Adornment : java.lang.Object
	{
		internal int leftStyle;

		internal int rightStyle;

		internal int topStyle;

		internal int bottomStyle;

		internal int lineWidth;

		internal int ellipseWidth;

		internal int ellipseHeight;

		internal int shadow;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(15)]
		internal Adornment()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			159,
			104,
			103,
			103,
			103,
			104,
			104,
			104,
			104,
			104
		})]
		internal Adornment(int leftStyle, int rightStyle, int topStyle, int bottomStyle, int lineWidth, int ellipseWidth, int ellipseHeight, int shadow)
		{
			this.leftStyle = leftStyle;
			this.rightStyle = rightStyle;
			this.topStyle = topStyle;
			this.bottomStyle = bottomStyle;
			this.lineWidth = lineWidth;
			this.ellipseWidth = ellipseWidth;
			this.ellipseHeight = ellipseHeight;
			this.shadow = shadow;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(29)]
		public override string toString()
		{
			return new java.lang.StringBuffer().append("Adornment [leftStyle=").append(leftStyle).append(", rightStyle=").append(rightStyle).append(", topStyle=").append(topStyle).append(", bottomStyle=").append(bottomStyle).append(", lineWidth=").append(lineWidth).append(", ellipseWidth=").append(ellipseWidth).append(", ellipseHeight=").append(ellipseHeight).append(", shadow=").append(shadow).append("]\n").toString();
		}
	}
}
