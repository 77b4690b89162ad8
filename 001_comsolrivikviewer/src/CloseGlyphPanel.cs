/*
 * Swing panel that paints a small black X glyph over its normal background, keeping the DateWindow
 * passed to its constructor.
 */
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;

namespace com.solrivik.viewer
{
	[System.Serializable]
	[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Super)]
	[IKVM.Attributes.SourceFile("SourceFile")]
	[IKVM.Attributes.InnerClass(null, default(IKVM.Attributes.Modifiers))]
	internal sealed class CloseGlyphPanel : javax.swing.JPanel
	{
		[Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
		private DateWindow dateWindow;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void Placeholder()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(229)]
		internal CloseGlyphPanel(DateWindow owner)
		{
			dateWindow = owner;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			160, 116, 103, 107, 106, 106,
			106, 106
		})]
		public override void paint(java.awt.Graphics graphics)
		{
			// The panel's own painting runs first so the glyph lands on top; drawing before it
			// would let the background cover the lines.
			base.paint(graphics);
			graphics.setColor(java.awt.Color.BLACK);
			// Each diagonal is drawn twice, one pixel apart (1→2 and 7→8), giving two-pixel-thick
			// strokes; the glyph spans pixels 1 to 8, so it shows in full only when the panel is
			// at least 9×9.
			graphics.drawLine(1, 1, 7, 8);
			graphics.drawLine(2, 1, 8, 8);
			graphics.drawLine(8, 1, 2, 8);
			graphics.drawLine(7, 1, 1, 8);
		}

		[HideFromJava]
		static CloseGlyphPanel()
		{
			javax.swing.JPanel.__n3f1040d18b54b1c2cd1e4b5e();
		}

		[HideFromJava]
		protected CloseGlyphPanel(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
