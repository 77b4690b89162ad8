/*
 * Builds a Swing prompt panel around a PromptInputPanel editor set up from a PromptData, and reads
 * the entered value back. The constructor stores the PromptData and the option flag before
 * BuildLayout runs, because BuildLayout reads both to decide whether the editor offers choices,
 * masks input and which value it starts with. Default values become editor options, and a preset
 * single value is swapped for the equal option object. GetPromptValue turns the editor's content
 * into a PromptValue, and GetTitle validates that value and stores it in the PromptData, returning
 * a message on failure or null on success.
 */
using System;
using System.Runtime.Serialization;
namespace com.solrivik.viewer
{
	[System.Serializable]
	public class PromptPanel : javax.swing.JPanel, IPanelProvider, IPromptValueSource {
		/// <summary>
		/// Passed unchanged as the last PromptInputPanel argument, so it must be assigned before
		/// BuildLayout runs.
		/// </summary>
		private bool optionFlag;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void EnsurePanelTypeLoaded()
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal virtual void BuildLayout()
		{
			this.setLayout((global::java.awt.LayoutManager)(new global::java.awt.BorderLayout(5, 5)));
			// The editor offers a list of choices when defaults exist, or for a type-8 prompt even
			// when there are none.
			bool hasChoices = promptData.GetDefaultValueList() != null && promptData.GetDefaultValueList().size() > 0 || promptData.type == 8;
			// The second argument is true when the edit mask equals "password" in any letter case;
			// the fourth is true only for a type-11 prompt with no minimum, no range and no
			// multiple values.
			editor = new global::com.solrivik.viewer.PromptInputPanel(hasChoices, global::java.lang.String.instancehelper_equalsIgnoreCase(promptData.GetEditMask(), "password"), promptData.GetType(), !(promptData.minValue != null || promptData.isRange || promptData.IsMultipleAllowed() || promptData.GetType() != 11), optionFlag);
			// Defaults become options before the preset is matched below, so the object
			// FindMatchingValue picks from the same list is already one of the editor's options.
			if (promptData.GetDefaultValueList() != null)
				this.SetValues(promptData.GetDefaultValueList());
			editor.SetColumns(15);
			((global::javax.swing.JComponent)editor).setToolTipText(global::com.solrivik.viewer.i18n.Localizer.GetString("prompt.enter_prompt"));
			this.@add((global::java.awt.Component)editor, (object)"Center");
			editor.SetEditable(promptData.IsChangeable());
			((global::java.awt.Component)editor.GetEditorTextField()).setFocusable(true);
			((global::javax.swing.JComponent)editor.GetEditorTextField()).requestFocusInWindow();
			// Focus is requested now and again later through FocusRequester2, which is queued on
			// the Swing event thread.
			global::javax.swing.SwingUtilities.invokeLater((global::java.lang.Runnable)(new global::com.solrivik.viewer.FocusRequester2(this)));
			if (promptData.setValues != null)
			{
				// A single preset is replaced by the equal default entry when one exists;
				// otherwise FindMatchingValue hands back the preset itself.
				if (promptData.setValues is global::com.solrivik.viewer.TypedPromptValue)
				{
					global::com.solrivik.viewer.TypedPromptValue vals = com.solrivik.viewer.PromptPanel.FindMatchingValue(promptData.GetDefaultValueList(), (com.solrivik.viewer.TypedPromptValue)promptData.GetSetValues(), promptData.IsChangeable());
					// vals is null only when the preset passed in was null; then the editor is
					// cleared only for a type-11 prompt without a minimum, and left as it is
					// otherwise.
					if (vals != null || promptData.GetType() == 11 && promptData.minValue == null)
					{
						editor.SetValue(vals);
					}
				}
				else if (promptData.setValues is global::com.solrivik.viewer.PromptValueList && !(promptData.setValues is global::com.solrivik.viewer.RangePromptValue))
				{
					// A list preset that is not a range is not shown; the editor instead gets a
					// new TypedPromptValue of the prompt's type whose value this class never sets.
					global::com.solrivik.viewer.TypedPromptValue.EnsureValueTypeLoaded();
					com.solrivik.viewer.TypedPromptValue vals = new global::com.solrivik.viewer.TypedPromptValue(promptData.type);
					editor.SetValue(vals);
				}
			}
			else if (promptData.multipleAllowed)
			{
				// With no preset, a prompt that allows multiple values still starts from an empty
				// typed value, while every other prompt starts from null.
				global::com.solrivik.viewer.TypedPromptValue.EnsureValueTypeLoaded();
				com.solrivik.viewer.TypedPromptValue vals = new global::com.solrivik.viewer.TypedPromptValue(promptData.type);
				editor.SetValue(vals);
			}
			else
			{
				editor.SetValue(null);
			}
		}

		/// <summary>
		/// Returns the entry of values whose GetValue equals that of value, so the editor gets the
		/// option object itself. Range entries are checked through both ends, and only when
		/// changeable. Returns value unchanged when nothing matches, values is empty or value is
		/// null. Example: defaults [A(5), Range(B(1), C(9))], value X(9), changeable true, gives C;
		/// with changeable false it gives X.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static TypedPromptValue FindMatchingValue(global::java.util.Vector values, TypedPromptValue value, bool changeable)
		{
			if (value != null && values.size() > 0)
			{
				int count = values.size();
				for (int index = 0; index < count; index++)
				{
					object start;
					if (values.@get(index) is global::com.solrivik.viewer.RangePromptValue)
					{
						if (changeable)
						{
							start = ((global::com.solrivik.viewer.RangePromptValue)values.@get(index)).GetStart();
							global::com.solrivik.viewer.TypedPromptValue end = ((global::com.solrivik.viewer.RangePromptValue)values.@get(index)).GetEnd();
							// The start is checked before the end, so a range whose two ends hold
							// equal values yields its start.
							if (global::java.lang.Object.instancehelper_equals(((global::com.solrivik.viewer.TypedPromptValue)start).GetValue(), value.GetValue()))
								return (com.solrivik.viewer.TypedPromptValue)start;
							if (global::java.lang.Object.instancehelper_equals(end.GetValue(), value.GetValue()))
								return end;
						}
					}
					else if (values.@get(index) is global::com.solrivik.viewer.TypedPromptValue)
					{
						com.solrivik.viewer.TypedPromptValue entry = (com.solrivik.viewer.TypedPromptValue)values.@get(index);
						// An entry whose value is null never matches, even when value also holds
						// null.
						if (entry.GetValue() != null && global::java.lang.Object.instancehelper_equals(entry.GetValue(), value.GetValue()))
							return entry;
					}
				}
			}
			return value;
		}

		/// <summary>
		/// Typed values and lists from the editor are returned as they are. Any other non-null
		/// content is turned into text and parsed into a new TypedPromptValue of the prompt's type,
		/// so text that does not parse throws ViewerException here. Null content gives null.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual global::com.solrivik.viewer.PromptValue GetPromptValue()
		{
			object o = editor.GetValue();
			if (o is global::com.solrivik.viewer.TypedPromptValue)
			{
				return (com.solrivik.viewer.TypedPromptValue)o;
			}
			else if (o is global::com.solrivik.viewer.PromptValueList)
			{
				return (com.solrivik.viewer.PromptValueList)o;
			}
			else if (editor.GetValue() != null)
			{
				global::com.solrivik.viewer.TypedPromptValue.EnsureValueTypeLoaded();
				var vl = new global::com.solrivik.viewer.TypedPromptValue(promptData.GetType(), global::java.lang.Object.instancehelper_toString(editor.GetValue()));
				return vl;
			}
			return null;
		}

		/// <summary>
		/// Adds each entry as an editor option in list order; a range entry adds its start and then
		/// its end, and only when the prompt is changeable.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal virtual void SetValues(global::java.util.Vector values)
		{
			for (int xtc = 0; xtc < values.size(); xtc++)
			{
				if (values.@get(xtc) is global::com.solrivik.viewer.RangePromptValue)
				{
					if (promptData.IsChangeable())
					{
						global::com.solrivik.viewer.TypedPromptValue k1 = ((global::com.solrivik.viewer.RangePromptValue)values.@get(xtc)).GetStart();
						global::com.solrivik.viewer.TypedPromptValue k2 = ((global::com.solrivik.viewer.RangePromptValue)values.@get(xtc)).GetEnd();
						editor.AddOption(k1);
						editor.AddOption(k2);
					}
				}
				else
				{
					editor.AddOption((com.solrivik.viewer.TypedPromptValue)values.@get(xtc));
				}
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public PromptPanel(global::javax.swing.JDialog jd, global::com.solrivik.viewer.PromptData pd, bool b) : base()
		{
			promptData = pd;
			optionFlag = b;
			this.BuildLayout();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override global::java.awt.Dimension getPreferredSize()
		{
			// Keeps the width from the layout but fixes the height at 26 pixels.
			return new global::java.awt.Dimension(base.getPreferredSize().width, 26);
		}

		/// <summary>
		/// Validates the current entry and stores it with AssignSetValues only if it passes.
		/// Returns null on success. An invalid value returns the enter-prompt text when it is null,
		/// or the out-of-limits text when it is not, each followed by the min/max text. A Java
		/// exception while reading or storing returns its message.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual string GetTitle()
		{
			TypedPromptValue value;
			try
			{
				value = (TypedPromptValue)GetPromptValue();
				if (!promptData.IsValueValid(value))
				{
					string xm = (value == null ? com.solrivik.viewer.i18n.Localizer.GetString("prompt.enter_prompt") : com.solrivik.viewer.i18n.Localizer.GetString("prompt.isnt_within_limits"));
					string mh = promptData.GetMinMaxText();
					return xm + mh;
				}
			}
			catch (Exception E)
			{
				// A Java exception becomes the method's result as its message; anything that does
				// not map to java.lang.Exception is rethrown.
				global::java.lang.Exception e = global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.Exception>(E, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				if ((object)e != null)
				{
					return global::java.lang.Throwable.instancehelper_getMessage(e);
				}
				else
				{
					throw;
				}
			}
			try
			{
				// Reached only after validation passed, so an invalid value is never stored.
				promptData.AssignSetValues(value);
			}
			catch (Exception E)
			{
				global::java.lang.Exception e = global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.Exception>(E, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				if ((object)e != null)
				{
					return global::java.lang.Throwable.instancehelper_getMessage(e);
				}
				else
				{
					throw;
				}
			}
			return null;
		}

		public virtual global::javax.swing.JPanel GetPanel()
		{
			return this;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal virtual string GetText()
		{
			return editor.GetText();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void AddDocumentListener(global::javax.swing.@event.DocumentListener dl)
		{
			editor.AddDocumentListener(dl);
		}

		internal virtual PromptInputPanel GetEditor()
		{
			return editor;
		}

		/// <summary>
		/// Assigned by the constructor before BuildLayout, which reads it throughout.
		/// </summary>
		protected internal PromptData promptData;
		/// <summary>
		/// Created in BuildLayout; every method that delegates to it relies on the constructor
		/// having run.
		/// </summary>
		protected internal PromptInputPanel editor;

		/// <summary>
		/// Assigns neither promptData nor editor and does not call BuildLayout.
		/// </summary>
		protected PromptPanel(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}
	}
}
