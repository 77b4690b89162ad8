/*
 * A Swing panel that draws a DocumentView's page: its paint override first runs the normal JPanel
 * painting, then passes the same Graphics to DocumentView.PaintPage for the view given to the
 * constructor.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;
using System.Security.Permissions;
using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;
using java.awt;
using java.awt.print;

namespace com.solrivik.viewer
{
	[Serializable]
	[Modifiers(Modifiers.Super)]
	[InnerClass(null, 0)]
	[SourceFile("SourceFile")]
	internal sealed class PaintOverlayPanel : javax.swing.JPanel
	{
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private DocumentView view;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void EnsureInitialized()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(212)]
		internal PaintOverlayPanel(DocumentView A_1)
		{
			this.view = A_1;
		}

		[LineNumberTable(new byte[]
		{
			160,
			99,
			103,
			108
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void paint(Graphics A_1)
		{
			base.paint(A_1);
			// This runs after base.paint, so the page is drawn over the panel's own background and
			// children rather than being covered by them.
			DocumentView.PaintPage(this.view, A_1);
		}

		[HideFromJava]
		protected PaintOverlayPanel(SerializationInfo A_1, StreamingContext A_2) : base(A_1, A_2)
		{
		}
	}
}
