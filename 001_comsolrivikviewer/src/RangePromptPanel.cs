/*
 * Lets the user enter a range for a prompt. It has two PromptPanel editors for the lower and upper
 * limits, an include checkbox beside each, and a combo box offering the RangePromptValue entries
 * from the prompt's default list. The constructor must call LoadValues first, because the preset
 * logic selects into rangeCombo. It then calls BuildLayout, which creates itemListener, and only
 * after that UpdateComboText, which detaches and reattaches that listener. GetContent reads the
 * controls into a RangePromptValue, and GetRangeError and GetTitle turn validation failures into
 * message strings.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using ikvm.@internal;
using ikvm.runtime;
using IKVM.Attributes;
using IKVM.Runtime;
using java.awt;
using java.awt.print;

namespace com.solrivik.viewer
{
	[ImplementsAttribute(new string[] { "com.solrivik.viewer.IPanelProvider", "com.solrivik.viewer.IContentProvider" })]
	[Serializable]
	[SourceFile("SourceFile")]
	public class RangePromptPanel : javax.swing.JPanel, IPanelProvider, IContentProvider
	{
		// Supplies the defaults, the limits, the prompt type and any preset range; GetTitle writes
		// the accepted range back into it.
		private PromptData promptData;

		private java.awt.@event.ItemListener itemListener;

		private PromptPanel lowerField;

		private PromptPanel upperField;

		// LoadValues always sets this; it is hidden when the default list holds no range values.
		private javax.swing.JComboBox rangeCombo;

		private javax.swing.JCheckBox includeLowerCheck;

		private javax.swing.JCheckBox includeUpperCheck;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void EnsureInitialized()
		{
		}

		[LineNumberTable(new byte[]
		{
			12,
			232,
			53,
			154,
			250,
			75,
			103,
			145,
			110,
			142,
			122,
			154,
			117,
			149,
			108,
			140,
			130,
			127,
			6,
			145,
			113,
			113,
			118,
			182,
			108,
			108,
			113,
			144,
			115,
			113,
			104,
			108,
			104,
			103,
			108,
			108,
			226,
			70,
			102,
			102
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public RangePromptPanel(javax.swing.JDialog jd, PromptData pd)
		{
			this.includeLowerCheck = new javax.swing.JCheckBox(com.solrivik.viewer.i18n.Localizer.GetString("prompt.include_value"));
			this.includeUpperCheck = new javax.swing.JCheckBox(com.solrivik.viewer.i18n.Localizer.GetString("prompt.include_value"));
			this.promptData = pd;
			this.LoadValues(this.promptData.GetDefaultValueList());
			this.lowerField = ViewerWidgets.CreatePromptDialog(jd, pd, false);
			this.upperField = ViewerWidgets.CreatePromptDialog(jd, pd, false);
			this.lowerField.GetEditor().setToolTipText(com.solrivik.viewer.i18n.Localizer.GetString("prompt.enter_lower_limit"));
			this.upperField.GetEditor().setToolTipText(com.solrivik.viewer.i18n.Localizer.GetString("prompt.enter_upper_limit"));
			((javax.swing.JComponent)this.includeLowerCheck).setToolTipText(com.solrivik.viewer.i18n.Localizer.GetString("prompt.include_limit"));
			((javax.swing.JComponent)this.includeUpperCheck).setToolTipText(com.solrivik.viewer.i18n.Localizer.GetString("prompt.include_limit"));
			((javax.swing.AbstractButton)this.includeLowerCheck).setSelected(true);
			((javax.swing.AbstractButton)this.includeUpperCheck).setSelected(true);
			// A previously set range takes priority over the defaults; otherwise the first
			// RangePromptValue in the default list is preselected.
			if (this.promptData.setValues != null && this.promptData.setValues is RangePromptValue)
			{
				RangePromptValue range = (RangePromptValue)this.promptData.setValues;
				((javax.swing.AbstractButton)this.includeLowerCheck).setSelected(range.IsStartExclusive());
				((javax.swing.AbstractButton)this.includeUpperCheck).setSelected(range.IsEndExclusive());
				this.lowerField.GetEditor().SetValue(range.GetStart());
				this.upperField.GetEditor().SetValue(range.GetEnd());
				// A non-editable JComboBox ignores setSelectedItem for an object that is not in
				// its model, so editing is switched on briefly to let a set range that is not
				// among the defaults show.
				this.rangeCombo.setEditable(true);
				this.rangeCombo.setSelectedItem(range);
				this.rangeCombo.setEditable(false);
			}
			else if (this.promptData.GetDefaultValueList() != null && this.promptData.GetDefaultValueList().size() > 0)
			{
				java.util.Iterator iterator = this.promptData.GetDefaultValueList().iterator();
				while (iterator.hasNext())
				{
					PromptValue current = (PromptValue)iterator.next();
					if (current is RangePromptValue)
					{
						RangePromptValue range = (RangePromptValue)current;
						// This object is in the combo's model, because LoadValues filled the combo
						// from the same default list; break keeps only the first range.
						this.rangeCombo.setSelectedItem(range);
						this.rangeCombo.setEditable(false);
						break;
					}
				}
			}
			// UpdateComboText then replaces the shown item with a summary built from the fields,
			// so a range selected above is displayed in that form.
			this.BuildLayout();
			this.UpdateComboText();
		}

		// These static accessors give code in the same assembly the live private controls, not
		// copies.
		[LineNumberTable(38)]
		internal static PromptPanel GetLowerField(RangePromptPanel panel)
		{
			return panel.lowerField;
		}

		[LineNumberTable(38)]
		internal static PromptPanel GetUpperField(RangePromptPanel panel)
		{
			return panel.upperField;
		}

		[LineNumberTable(38)]
		internal static javax.swing.JCheckBox GetIncludeLowerCheck(RangePromptPanel panel)
		{
			return panel.includeLowerCheck;
		}

		[LineNumberTable(38)]
		internal static javax.swing.JCheckBox GetIncludeUpperCheck(RangePromptPanel panel)
		{
			return panel.includeUpperCheck;
		}

		[LineNumberTable(new byte[]
		{
			160,
			150,
			127,
			6,
			109,
			155,
			123,
			109,
			155,
			123,
			127,
			2,
			113,
			108,
			108,
			108,
			113
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void UpdateComboText()
		{
			// Builds a summary with an underscore marking an excluded end. For lower "1" unchecked
			// and upper "5" checked, text goes "1 ", then "1 _", then "1 _to", then "1 _to ", and
			// finally "1 _to 5".
			string text = this.lowerField.GetText() + " ";
			if (!((javax.swing.AbstractButton)this.includeLowerCheck).isSelected())
			{
				text = text + "_";
			}
			text = text + "to";
			if (!((javax.swing.AbstractButton)this.includeUpperCheck).isSelected())
			{
				text = text + "_";
			}
			text = text + " ";
			text = text + this.upperField.GetText();
			// The listener is detached so that selecting the summary string does not raise an
			// ItemEvent back into it. Editable is toggled because a non-editable combo ignores
			// items absent from its model.
			this.rangeCombo.removeItemListener(this.itemListener);
			this.rangeCombo.setEditable(true);
			this.rangeCombo.setSelectedItem(text);
			this.rangeCombo.setEditable(false);
			this.rangeCombo.addItemListener(this.itemListener);
		}

		[LineNumberTable(new byte[]
		{
			93,
			236,
			76,
			113,
			107,
			127,
			15,
			159,
			15,
			127,
			9,
			127,
			14,
			127,
			14,
			127,
			9,
			127,
			14,
			159,
			14,
			241,
			77,
			241,
			77,
			241,
			70,
			241,
			69,
			104,
			191,
			14
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void BuildLayout()
		{
			// Listening starts only here, so the preset selections made earlier in the constructor
			// raise no item events.
			this.itemListener = new ItemSelectionListener(this);
			this.rangeCombo.addItemListener(this.itemListener);
			this.setLayout(new GridBagLayout());
			javax.swing.JLabel component = new javax.swing.JLabel(com.solrivik.viewer.i18n.Localizer.GetString("prompt.from") + ": ");
			javax.swing.JLabel component2 = new javax.swing.JLabel(com.solrivik.viewer.i18n.Localizer.GetString("prompt.to") + ": ");
			// Row 0 holds the From label, the lower editor and its include box, and row 1 the same
			// for the upper limit. Only the editor column takes extra width (weightx 1.0),
			// anchored WEST (17) and filled HORIZONTAL (2).
			this.add(component, new GridBagConstraints(0, 0, 1, 1, 0.0, 0.0, 17, 2, new Insets(0, 0, 5, 0), 0, 0));
			this.add(this.lowerField, new GridBagConstraints(1, 0, 1, 1, 1.0, 0.0, 17, 2, new Insets(0, 5, 5, 5), 0, 0));
			this.add(this.includeLowerCheck, new GridBagConstraints(2, 0, 1, 1, 0.0, 0.0, 17, 0, new Insets(0, 0, 5, 0), 0, 0));
			this.add(component2, new GridBagConstraints(0, 1, 1, 1, 0.0, 0.0, 17, 2, new Insets(0, 0, 5, 0), 0, 0));
			this.add(this.upperField, new GridBagConstraints(1, 1, 1, 1, 1.0, 0.0, 17, 2, new Insets(0, 5, 5, 5), 0, 0));
			this.add(this.includeUpperCheck, new GridBagConstraints(2, 1, 1, 1, 0.0, 0.0, 17, 0, new Insets(0, 0, 5, 0), 0, 0));
			this.lowerField.AddDocumentListener(new DocumentUpdateListener(this));
			this.upperField.AddDocumentListener(new DocumentEditListener(this));
			((javax.swing.AbstractButton)this.includeUpperCheck).addActionListener(new ActionPerformedListener(this));
			((javax.swing.AbstractButton)this.includeLowerCheck).addActionListener(new ActionPerformedHandler(this));
			if (this.rangeCombo != null)
			{
				// Row 2 holds the combo, spanning all three columns and anchored NORTH (11).
				this.add(this.rangeCombo, new GridBagConstraints(0, 2, 3, 1, 1.0, 0.0, 11, 2, new Insets(0, 0, 0, 0), 0, 0));
			}
		}

		[LineNumberTable(new byte[]
		{
			160,
			101,
			113,
			113
		})]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		public virtual RangePromptValue GetContent()
		{
			// An exception from either editor or from the cast propagates to the caller. The new
			// range takes its type from the lower value.
			TypedPromptValue lower = (TypedPromptValue)this.lowerField.GetPromptValue();
			TypedPromptValue upper = (TypedPromptValue)this.upperField.GetPromptValue();
			RangePromptValue.EnsureInitialized2();
			return new RangePromptValue(lower, upper, ((javax.swing.AbstractButton)this.includeLowerCheck).isSelected(), ((javax.swing.AbstractButton)this.includeUpperCheck).isSelected(), lower.GetType());
		}

		[LineNumberTable(new byte[]
		{
			160,
			113,
			113,
			113,
			123,
			127,
			16,
			98
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string GetRangeError()
		{
			string result;
			try
			{
				TypedPromptValue lower = (TypedPromptValue)this.lowerField.GetPromptValue();
				TypedPromptValue upper = (TypedPromptValue)this.upperField.GetPromptValue();
				int type = this.promptData.GetType();
				// The prompt type is reduced modulo 128 before the check, so 130 and 2, for
				// example, are checked the same way.
				int num = type % 128;
				result = ViewerUtils.CheckRange(lower.GetValue(), upper.GetValue(), num);
			}
			catch (System.Exception e)
			{
				// Java exceptions, including any that CheckRange throws, become the returned
				// message; anything that does not map to java.lang.Exception is rethrown
				// unchanged.
				java.lang.Exception ex = ByteCodeHelper.MapException<java.lang.Exception>(e, ByteCodeHelper.MapFlags.None);
				if (ex == null)
				{
					throw;
				}
				result = ex.getMessage();
			}
			return result;
		}

		[LineNumberTable(new byte[]
		{
			68,
			102,
			98,
			104,
			103,
			104,
			108,
			104,
			104,
			196,
			99,
			142,
			107,
			172
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void LoadValues(java.util.Vector vector)
		{
			// Keeps only the RangePromptValue entries, in list order; flag records whether any
			// were found.
			java.util.Vector vector2 = new java.util.Vector();
			bool flag = false;
			if (!vector.isEmpty())
			{
				java.util.Iterator iterator = vector.iterator();
				while (iterator.hasNext())
				{
					PromptValue current = (PromptValue)iterator.next();
					if (current is RangePromptValue)
					{
						vector2.add(current);
						flag = true;
					}
				}
			}
			if (flag)
			{
				this.rangeCombo = new javax.swing.JComboBox(vector2);
			}
			else
			{
				// With no range defaults the combo stays empty and hidden, but BuildLayout still
				// adds it to the grid.
				this.rangeCombo = new javax.swing.JComboBox();
				((javax.swing.JComponent)this.rangeCombo).setVisible(false);
			}
		}

		[LineNumberTable(new byte[]
		{
			160,
			129,
			103,
			103,
			120,
			127,
			44,
			120,
			159,
			46,
			99,
			130,
			191,
			6,
			2,
			98,
			136
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string GetTitle()
		{
			try
			{
				// Returns null when the input is accepted and a message otherwise. GetContent runs
				// first so that an unreadable editor fails before any limit check. The lower and
				// then the upper value are checked against the prompt's limits, then
				// GetRangeError's result is checked, and only when all pass is the range stored.
				RangePromptValue range = this.GetContent();
				string text = this.GetRangeError();
				if (!this.promptData.IsValueValid(this.lowerField.GetPromptValue()))
				{
					return com.solrivik.viewer.i18n.Localizer.GetString("prompt.isnt_within_limits") + this.promptData.GetMinMaxText();
				}
				if (!this.promptData.IsValueValid(this.upperField.GetPromptValue()))
				{
					return com.solrivik.viewer.i18n.Localizer.GetString("prompt.isnt_within_limits") + this.promptData.GetMinMaxText();
				}
				if (text != null)
				{
					return text;
				}
				this.promptData.AssignSetValues(range);
			}
			catch (System.Exception e)
			{
				java.lang.Exception ex = ByteCodeHelper.MapException<java.lang.Exception>(e, ByteCodeHelper.MapFlags.None);
				if (ex == null)
				{
					throw;
				}
				// Any Java exception from the steps above becomes the returned message, and the
				// range is not stored.
				return ex.getMessage();
			}
			return null;
		}

		public virtual javax.swing.JPanel GetPanel()
		{
			return this;
		}

		[HideFromJava]
		protected RangePromptPanel(SerializationInfo A_1, StreamingContext A_2) : base(A_1, A_2)
		{
		}
	}
}
