/*
 * Five Swing and AWT listeners, each holding the RangePromptPanel it was built with, keep that
 * panel's controls in step. When an item is selected, the item listener copies the chosen
 * RangePromptValue's start, end and two exclusivity flags into the panel's lower and upper fields
 * and its two check boxes. The two document listeners and two action listeners all send text
 * inserts, text removals and action events to the panel's UpdateComboText, so the combo text is
 * rebuilt after each edit.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;

namespace com.solrivik.viewer
{
	[SourceFile("SourceFile")]
	[Modifiers(Modifiers.Super)]
	[InnerClass(null, 0)]
	[Implements(new string[] { "java.awt.event.ItemListener" })]
	internal sealed class ItemSelectionListener : java.lang.Object, java.util.EventListener, java.awt.@event.ItemListener
	{
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private RangePromptPanel panel;
		[LineNumberTable(144)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal ItemSelectionListener(RangePromptPanel panel)
		{
			this.panel = panel;
		}

		[LineNumberTable(new byte[]
		{
			95,
			108,
			108,
			123,
			123,
			118,
			150
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void itemStateChanged(java.awt.@event.ItemEvent e)
		{
			// 1 is ItemEvent.SELECTED; the matching DESELECTED event for the old item is skipped,
			// so a selection change is handled once, for the new item.
			if (e.getStateChange() == 1)
			{
				// The cast assumes selected items are RangePromptValue instances; any other type
				// throws ClassCastException here.
				RangePromptValue value = (RangePromptValue)e.getItem();
				// Start goes to the lower field's editor and end to the upper one, with no check
				// here that start does not exceed end.
				RangePromptPanel.GetLowerField(this.panel).GetEditor().SetValue(value.GetStart());
				RangePromptPanel.GetUpperField(this.panel).GetEditor().SetValue(value.GetEnd());
				RangePromptPanel.GetIncludeLowerCheck(this.panel).setSelected(value.IsStartExclusive());
				RangePromptPanel.GetIncludeUpperCheck(this.panel).setSelected(value.IsEndExclusive());
			}
		}
	}
	[SourceFile("SourceFile")]
	[Modifiers(Modifiers.Super)]
	[InnerClass(null, 0)]
	[Implements(new string[] { "javax.swing.event.DocumentListener" })]
	internal sealed class DocumentUpdateListener : java.lang.Object, java.util.EventListener, javax.swing.@event.DocumentListener
	{
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private RangePromptPanel panel;
		[LineNumberTable(175)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal DocumentUpdateListener(RangePromptPanel panel)
		{
			this.panel = panel;
		}

		// Plain text documents do not fire attribute changes, so only inserts and removes need
		// handling.
		public void changedUpdate(javax.swing.@event.DocumentEvent e)
		{
		}

		[LineNumberTable(new byte[]
		{
			122,
			107
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void insertUpdate(javax.swing.@event.DocumentEvent e)
		{
			// Runs inside the document's change notification, so UpdateComboText must not change
			// this same document, which Swing rejects with IllegalStateException.
			this.panel.UpdateComboText();
		}

		[LineNumberTable(new byte[]
		{
			126,
			107
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void removeUpdate(javax.swing.@event.DocumentEvent e)
		{
			// Removals take the same path as inserts, so deleting characters refreshes the combo
			// text too.
			this.panel.UpdateComboText();
		}
	}
	/// <summary>
	/// Same behaviour as DocumentUpdateListener: inserts and removes go to UpdateComboText and
	/// attribute changes are ignored.
	/// </summary>
	[SourceFile("SourceFile")]
	[Modifiers(Modifiers.Super)]
	[InnerClass(null, 0)]
	[Implements(new string[] { "javax.swing.event.DocumentListener" })]
	internal sealed class DocumentEditListener : java.lang.Object, java.util.EventListener, javax.swing.@event.DocumentListener
	{
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private RangePromptPanel panel;
		[LineNumberTable(188)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal DocumentEditListener(RangePromptPanel panel)
		{
			this.panel = panel;
		}

		public void changedUpdate(javax.swing.@event.DocumentEvent e)
		{
		}

		[LineNumberTable(new byte[]
		{
			160,
			71,
			107
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void insertUpdate(javax.swing.@event.DocumentEvent e)
		{
			this.panel.UpdateComboText();
		}

		[LineNumberTable(new byte[]
		{
			160,
			75,
			107
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void removeUpdate(javax.swing.@event.DocumentEvent e)
		{
			this.panel.UpdateComboText();
		}
	}
	/// <summary>
	/// Sends every action event from the component it is registered on to UpdateComboText, ignoring
	/// the event's content.
	/// </summary>
	[SourceFile("SourceFile")]
	[Modifiers(Modifiers.Super)]
	[InnerClass(null, 0)]
	[Implements(new string[] { "java.awt.event.ActionListener" })]
	internal sealed class ActionPerformedListener : java.lang.Object, java.util.EventListener, java.awt.@event.ActionListener
	{
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private RangePromptPanel panel;
		[LineNumberTable(194)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal ActionPerformedListener(RangePromptPanel panel)
		{
			this.panel = panel;
		}

		[LineNumberTable(new byte[]
		{
			160,
			81,
			107
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void actionPerformed(java.awt.@event.ActionEvent e)
		{
			this.panel.UpdateComboText();
		}
	}
	/// <summary>
	/// Same as ActionPerformedListener: the event's content is ignored and it only triggers
	/// UpdateComboText.
	/// </summary>
	[SourceFile("SourceFile")]
	[Modifiers(Modifiers.Super)]
	[InnerClass(null, 0)]
	[Implements(new string[] { "java.awt.event.ActionListener" })]
	internal sealed class ActionPerformedHandler : java.lang.Object, java.util.EventListener, java.awt.@event.ActionListener
	{
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private RangePromptPanel panel;
		[LineNumberTable(200)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal ActionPerformedHandler(RangePromptPanel panel)
		{
			this.panel = panel;
		}

		[LineNumberTable(new byte[]
		{
			160,
			87,
			107
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void actionPerformed(java.awt.@event.ActionEvent e)
		{
			this.panel.UpdateComboText();
		}
	}
}
