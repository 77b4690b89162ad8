using System;
using System.Runtime.Serialization;
using com.solrivik.viewer.i18n;
using IKVM.Runtime;
using java.awt;
using java.awt.@event;
using javax.swing;

namespace com.solrivik.viewer
{
	/// <summary>
	/// Editor for a prompt that takes several values. The upper part edits one value (a range panel
	/// for a range prompt, otherwise the single-value panel in list mode), "Add" puts it into the
	/// list below and "Remove" takes the selected entries out again. On accept the list becomes the
	/// prompt's PromptValueList.
	/// </summary>
	[Serializable]
	public class PromptValuesPanel : JPanel, IPanelProvider, java.util.EventListener, ActionListener
	{
		private readonly PromptData promptData;

		private readonly IPanelProvider valueEditor;

		private readonly DefaultListModel listModel;

		private readonly JList valueList;

		private readonly JButton addButton;

		private readonly JButton removeButton;

		public PromptValuesPanel(JDialog dialog, PromptData promptData)
		{
			this.promptData = promptData;
			// DateRangePanel expects a single range as the set value, so the list of ranges is
			// edited one range at a time with the generic range panel.
			if (promptData.IsRange())
			{
				this.valueEditor = new RangePromptPanel(dialog, promptData);
			}
			else
			{
				this.valueEditor = ViewerWidgets.CreatePromptDialog(dialog, promptData, true);
			}
			this.listModel = new DefaultListModel();
			this.valueList = new JList(this.listModel);
			((Component)this.valueList).setName("promptDialog.valueList");
			this.addButton = new JButton(Localizer.GetString("prompt.add"));
			((Component)this.addButton).setName("promptDialog.addValue");
			((AbstractButton)this.addButton).addActionListener(this);
			this.removeButton = new JButton(new DrilldownAction(this));
			((AbstractButton)this.removeButton).setText(Localizer.GetString("prompt.remove"));
			((Component)this.removeButton).setName("promptDialog.removeValue");
			this.LoadValues(promptData.GetSetValues());
			this.BuildLayout();
		}

		/// <summary>
		/// Fills the list from the values already chosen, or from a single chosen value.
		/// </summary>
		private void LoadValues(PromptValue chosen)
		{
			if (chosen is PromptValueList)
			{
				java.util.Iterator iterator = ((PromptValueList)chosen).GetValues().iterator();
				while (iterator.hasNext())
				{
					object next = iterator.next();
					if (next != null && !this.listModel.contains(next))
					{
						this.listModel.addElement(next);
					}
				}
			}
			else if (chosen != null && chosen.GetValue() != null)
			{
				this.listModel.addElement(chosen);
			}
		}

		private void BuildLayout()
		{
			// Anchor 11 is NORTH and 17 WEST; fill 1 is BOTH and 2 HORIZONTAL.
			this.setLayout(new GridBagLayout());
			this.add(this.valueEditor.GetPanel(), new GridBagConstraints(0, 0, 1, 1, 1.0, 0.0, 17, 2, new Insets(0, 0, 5, 5), 0, 0));
			this.add(this.addButton, new GridBagConstraints(1, 0, 1, 1, 0.0, 0.0, 11, 2, new Insets(0, 0, 5, 0), 0, 0));
			this.add(new JScrollPane(this.valueList), new GridBagConstraints(0, 1, 1, 1, 1.0, 1.0, 17, 1, new Insets(0, 0, 0, 5), 0, 0));
			this.add(this.removeButton, new GridBagConstraints(1, 1, 1, 1, 0.0, 0.0, 11, 2, new Insets(0, 0, 0, 0), 0, 0));
		}

		/// <summary>
		/// The value now in the editor: a range, a single value or a list of ticked entries. It
		/// throws when the text does not parse.
		/// </summary>
		private PromptValue ReadEditorValue()
		{
			if (this.valueEditor is IContentProvider)
			{
				return ((IContentProvider)this.valueEditor).GetContent();
			}
			return ((IPromptValueSource)this.valueEditor).GetPromptValue();
		}

		/// <summary>
		/// Checks one value against the prompt's limits; null means it may be added.
		/// </summary>
		private string CheckValue(PromptValue value)
		{
			if (this.valueEditor is RangePromptPanel)
			{
				string rangeError = ((RangePromptPanel)this.valueEditor).GetRangeError();
				if (rangeError != null)
				{
					return rangeError;
				}
			}
			if (!this.promptData.IsValueValid(value))
			{
				return Localizer.GetString("prompt.isnt_within_limits") + this.promptData.GetMinMaxText();
			}
			return null;
		}

		/// <summary>
		/// Adds the editor's value (each ticked entry of a list) unless it is empty or already
		/// listed. Returns the message of the first value that cannot be added, or null.
		/// </summary>
		private string AddEditorValue()
		{
			PromptValue value;
			try
			{
				value = this.ReadEditorValue();
			}
			catch (System.Exception e)
			{
				java.lang.Exception ex = ByteCodeHelper.MapException<java.lang.Exception>(e, ByteCodeHelper.MapFlags.None);
				if (ex == null)
				{
					throw;
				}
				return ex.getMessage();
			}
			java.util.Vector values = new java.util.Vector();
			if (value is PromptValueList)
			{
				values.addAll(((PromptValueList)value).GetValues());
			}
			else
			{
				values.add(value);
			}
			java.util.Iterator iterator = values.iterator();
			while (iterator.hasNext())
			{
				PromptValue next = (PromptValue)iterator.next();
				// An empty editor adds nothing.
				if (next == null || next.GetValue() == null || "".Equals(next.GetValue()))
				{
					continue;
				}
				string error = this.CheckValue(next);
				if (error != null)
				{
					return error;
				}
				if (!this.listModel.contains(next))
				{
					this.listModel.addElement(next);
				}
			}
			return null;
		}

		public virtual void actionPerformed(ActionEvent e)
		{
			string error = this.AddEditorValue();
			if (error != null)
			{
				JOptionPane.showMessageDialog(this, error, Localizer.GetString("prompt.invalid_value"), 0);
			}
		}

		/// <summary>
		/// Removes the selected entries of the panel's list.
		/// </summary>
		public static void RunRemoveAction(PromptValuesPanel panel)
		{
			panel.RemoveSelectedValues();
		}

		private void RemoveSelectedValues()
		{
			int[] selected = this.valueList.getSelectedIndices();
			// From the last to the first, so the earlier indices stay valid.
			for (int i = selected.Length - 1; i >= 0; i--)
			{
				this.listModel.removeElementAt(selected[i]);
			}
		}

		/// <summary>
		/// Validates the listed values and stores them as the prompt's PromptValueList. A value
		/// typed into the editor but not added yet is taken when the list is empty. Returns null
		/// when the values are stored, otherwise the message to show.
		/// </summary>
		public virtual string GetTitle()
		{
			if (this.listModel.size() == 0)
			{
				string error = this.AddEditorValue();
				if (error != null)
				{
					return error;
				}
			}
			java.util.Vector values = new java.util.Vector();
			for (int i = 0; i < this.listModel.size(); i++)
			{
				values.add(this.listModel.getElementAt(i));
			}
			PromptValueList.DoNothing();
			PromptValueList list = new PromptValueList(values, null, this.promptData.GetType());
			if (!this.promptData.IsValueValid(list))
			{
				return Localizer.GetString("prompt.isnt_within_limits") + this.promptData.GetMinMaxText();
			}
			this.promptData.AssignSetValues(list);
			return null;
		}

		public virtual JPanel GetPanel()
		{
			return this;
		}

		protected PromptValuesPanel(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
