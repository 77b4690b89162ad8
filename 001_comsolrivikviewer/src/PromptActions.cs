/*
 * Holds the small Swing actions that connect keys and buttons to the prompt dialog. Each action
 * keeps the SwingPromptDialog it was created with. When fired, it calls one of that dialog's
 * internal static hooks: cancel, move the tree selection up, or move it down. The dialog's
 * constructor creates one of each and binds them to the Escape key, the Previous button and the Up
 * and Down arrow keys.
 */
namespace com.solrivik.viewer
{
	using IKVM.Attributes;
	using IKVM.Runtime;
	using global::System;
	using global::System.Runtime.CompilerServices;
	using global::System.Runtime.Serialization;
	using global::java.awt.@event;
	using global::java.lang;
	using global::javax.swing;
	
	/// <summary>
	/// Cancel action. It is bound to Escape and to the Cancel button, and firing it discards the
	/// user's edits and closes the dialog through SwingPromptDialog.Cancel.
	/// </summary>
	[Modifiers(Modifiers.Super)]
	[InnerClass(null, 0)]
	[Serializable]
	internal sealed class PromptAction : AbstractAction
	{
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private SwingPromptDialog dialog;
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void actionPerformed(ActionEvent paramActionEvent)
		{
			SwingPromptDialog.InvokeCancel(this.dialog);
		}
		[LineNumberTable(122)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal PromptAction(SwingPromptDialog owner)
		{
			this.dialog = owner;
		}
		/// <summary>
		/// Deserialization constructor. It only passes the serialization data to AbstractAction and
		/// leaves the dialog reference unset.
		/// </summary>
		[HideFromJava]
		protected PromptAction(SerializationInfo paramSerializationInfo, StreamingContext paramStreamingContext) : base(paramSerializationInfo, paramStreamingContext)
		{
		}
	}
	
	/// <summary>
	/// The Previous-prompt action. It is the only action here with a text and icon (the dialog
	/// passes a null name and a left-arrow icon), and it selects the row above the current one.
	/// </summary>
	[Modifiers(Modifiers.Super)]
	[Serializable]
	[InnerClass(null, 0)]
	internal sealed class NamedPromptAction : AbstractAction
	{
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private SwingPromptDialog dialog;
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void actionPerformed(ActionEvent paramActionEvent)
		{
			SwingPromptDialog.MoveSelectionUp(this.dialog);
		}
		[LineNumberTable(134)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal NamedPromptAction(SwingPromptDialog owner, string name, Icon icon) : base(name, icon)
		{
			this.dialog = owner;
		}
		[HideFromJava]
		protected NamedPromptAction(SerializationInfo paramSerializationInfo, StreamingContext paramStreamingContext) : base(paramSerializationInfo, paramStreamingContext)
		{
		}
	}
	
	/// <summary>
	/// Bound to the Up arrow key, so it selects the previous tree row exactly as the Previous
	/// button does.
	/// </summary>
	[Modifiers(Modifiers.Super)]
	[Serializable]
	[InnerClass(null, 0)]
	internal sealed class CommandPromptAction : AbstractAction
	{
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private SwingPromptDialog dialog;
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void actionPerformed(ActionEvent paramActionEvent)
		{
			SwingPromptDialog.MoveSelectionUp(this.dialog);
		}
		[LineNumberTable(140)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal CommandPromptAction(SwingPromptDialog owner)
		{
			this.dialog = owner;
		}
		[HideFromJava]
		protected CommandPromptAction(SerializationInfo paramSerializationInfo, StreamingContext paramStreamingContext) : base(paramSerializationInfo, paramStreamingContext)
		{
		}
	}
	
	/// <summary>
	/// Bound to the Down arrow key, and selects the next tree row. SelectNext does nothing when the
	/// last row is already selected.
	/// </summary>
	[Serializable]
	[Modifiers(Modifiers.Super)]
	[InnerClass(null, 0)]
	internal sealed class AlternatePromptAction : AbstractAction
	{
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private SwingPromptDialog dialog;
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void actionPerformed(ActionEvent paramActionEvent)
		{
			SwingPromptDialog.MoveSelectionDown(this.dialog);
		}
		[LineNumberTable(147)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal AlternatePromptAction(SwingPromptDialog owner)
		{
			this.dialog = owner;
		}
		[HideFromJava]
		protected AlternatePromptAction(SerializationInfo paramSerializationInfo, StreamingContext paramStreamingContext) : base(paramSerializationInfo, paramStreamingContext)
		{
		}
	}
}
