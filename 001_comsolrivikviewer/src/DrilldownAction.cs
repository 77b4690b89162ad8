/*
 * A Swing action tied to one PromptValuesPanel. When triggered, it passes that panel to the static
 * PromptValuesPanel.RunRemoveAction, so the panel's routine does all the work.
 */
using System;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using ikvm.@internal;
using ikvm.runtime;
using IKVM.Attributes;
using IKVM.Runtime;
using java.awt;
using java.awt.@event;
using java.beans;
using java.lang;
using java.lang.reflect;
using java.util;
using javax.swing;

namespace com.solrivik.viewer
{
	[Serializable]
	[SourceFile("SourceFile")]
	[Modifiers(Modifiers.Super)]
	[InnerClass((string)null, default(Modifiers))]
	internal sealed class DrilldownAction : AbstractAction
	{
		/// <summary>
		/// Set once by the constructor, so every event this action handles is routed to this same
		/// panel.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private PromptValuesPanel panel;

		[LineNumberTable(156)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal DrilldownAction(PromptValuesPanel panel)
		{
			this.panel = panel;
		}

		[LineNumberTable(new byte[] { 107, 107 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void actionPerformed(ActionEvent e)
		{
			PromptValuesPanel.RunRemoveAction(panel);
		}

		[HideFromJava]
		protected DrilldownAction(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
