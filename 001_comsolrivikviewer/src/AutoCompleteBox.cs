/*
 * A Swing panel pairs a text field and drop-down button with a lazily built popup. The popup holds
 * a list of wrapped items, filtered by prefix, plus checkboxes for multiple selection and
 * select-all and a count label. Selection lives on each SuggestItem inside SuggestModel, and
 * SuggestModel keeps an index map for the filtered view. The constructor builds components, lays
 * them out, then registers listeners, which also forces the popup to be built. UpdateSummaryText
 * and UpdateSelectAllState push model state back into the text field, the label and the select-all
 * checkbox.
 */
using System;
using System.Text.RegularExpressions;
using com.solrivik.viewer.widgets;
using java.awt;
using java.awt.@event;
using java.lang;
using java.util;
using javax.swing;
using javax.swing.border;
using javax.swing.@event;

namespace com.solrivik.viewer
{
	[Serializable]
	public class AutoCompleteBox : JPanel
	{
		/// <summary>
		/// Localized template whose first "{0}" is replaced by the selected count in
		/// UpdateSummaryText; the same string also serves as a client property key on the text
		/// field.
		/// </summary>
		private static readonly string multiSelectionText;

		private ListCellRenderer checkBoxRenderer;

		private ListCellRenderer labelRenderer;

		private JTextField textField;

		private DropDownButton dropDownButton;

		private JCheckBox multiCheckBox;

		private JCheckBox selectAllCheckBox;

		private JLabel infoLabel;

		private JPopupMenu popup;

		private JList list;

		private const string KeyPopupInvisibleTime = "KEY_POPUP_INVISIBLE_TIME";

		/// <summary>
		/// Client property key that UpdateSelectAllState puts on the select-all checkbox (as the
		/// literal string) before setting its selection from code.
		/// </summary>
		private const string KeyOffListener = "KEY_OFF_LISTENER";

		static AutoCompleteBox()
		{
			AutoCompleteBox.multiSelectionText = com.solrivik.viewer.i18n.Localizer.GetString("MultiBox.multiSelection");
		}

		internal static string GetSelectionSummaryTemplate()
		{
			return AutoCompleteBox.multiSelectionText;
		}

		/// <summary>
		/// Built once and cached. Later calls return the same popup. The layout is the scrolled
		/// list in the centre, and below it a separator over a left-aligned row of the multi
		/// checkbox, the select-all checkbox and the info label. The list starts with the label
		/// renderer and single selection.
		/// </summary>
		internal virtual JPopupMenu GetDropDownPopup()
		{
			if (this.popup == null)
			{
				JPanel jpanel = new JPanel((LayoutManager)new BorderLayout());
				this.list.setCellRenderer(this.labelRenderer);
				this.list.setVisibleRowCount(6);
				this.list.setSelectionMode(ListSelectionModel.__Fields.SINGLE_SELECTION);
				JScrollPane jscrollPane = new JScrollPane(this.list);
				((JComponent)jscrollPane).setBorder(null);
				jscrollPane.setHorizontalScrollBarPolicy(ScrollPaneConstants.__Fields.HORIZONTAL_SCROLLBAR_NEVER);
				JPanel jpanel2 = new JPanel((LayoutManager)new BorderLayout());
				jpanel2.add(new JSeparator(), "North");
				((JComponent)jpanel2).setBackground(this.list.getBackground());
				JPanel jpanel3 = new JPanel((LayoutManager)new FlowLayout(FlowLayout.LEFT, 0, 0));
				((JComponent)jpanel3).setBackground(this.list.getBackground());
				Dimension preferredSize = ((JComponent)this.multiCheckBox).getPreferredSize();
				((JComponent)this.multiCheckBox).setPreferredSize(new Dimension(preferredSize.width + 30, preferredSize.height));
				jpanel3.add(this.multiCheckBox);
				((JComponent)this.multiCheckBox).setOpaque(false);
				((Component)this.multiCheckBox).setFocusable(false);
				jpanel3.add(this.selectAllCheckBox);
				((JComponent)this.selectAllCheckBox).setPreferredSize(new Dimension(((JComponent)this.selectAllCheckBox).getPreferredSize().width + 30, preferredSize.height));
				((AbstractButton)this.selectAllCheckBox).setEnabled(false);
				((JComponent)this.selectAllCheckBox).setOpaque(false);
				((Component)this.selectAllCheckBox).setFocusable(false);
				jpanel3.add(this.infoLabel);
				jpanel2.add(jpanel3, "Center");
				jpanel.add(jscrollPane, "Center");
				jpanel.add(jpanel2, "South");
				this.popup = new SuggestPopup(this);
				((Container)this.popup).add(jpanel);
			}
			return this.popup;
		}

		internal static JList GetList(AutoCompleteBox box)
		{
			return box.list;
		}

		internal static JTextField GetSearchField(AutoCompleteBox box)
		{
			return box.textField;
		}

		internal static JCheckBox GetSelectAllCheckBox(AutoCompleteBox box)
		{
			return box.selectAllCheckBox;
		}

		/// <summary>
		/// Acts only when the requested state differs from the current visibility. Showing places
		/// the popup at y = getHeight(), directly under the panel.
		/// </summary>
		public virtual void SetPopupVisible(bool b)
		{
			int num = b ? 1 : 0;
			if (num != (this.GetDropDownPopup().isVisible() ? 1 : 0))
			{
				if (num != 0)
				{
					this.GetDropDownPopup().show(this, 0, this.getHeight());
				}
				else
				{
					this.GetDropDownPopup().setVisible(false);
				}
			}
		}

		internal static ListCellRenderer GetItemRenderer(AutoCompleteBox box)
		{
			return box.checkBoxRenderer;
		}

		internal static ListCellRenderer GetLabelRenderer(AutoCompleteBox box)
		{
			return box.labelRenderer;
		}

		internal static void RefreshSelectAllState(AutoCompleteBox box)
		{
			box.UpdateSelectAllState();
		}

		internal static void RefreshSummaryText(AutoCompleteBox box)
		{
			box.UpdateSummaryText();
		}

		public virtual bool IsMultiSelectEnabled()
		{
			return ((AbstractButton)this.multiCheckBox).isSelected();
		}

		private void RegisterListeners()
		{
			((Component)this.dropDownButton).addMouseListener(new ShowPopupOnMouse(this));
			((Component)this.textField).addKeyListener(new TextKeyHandler(this));
			((AbstractButton)this.multiCheckBox).addItemListener(new FilterModeListener(this));
			((AbstractButton)this.selectAllCheckBox).addItemListener(new SelectionStateListener(this));
			// Row height comes from the checkbox renderer, so rows keep one height whichever
			// renderer the list uses.
			this.list.setFixedCellHeight(((Component)this.checkBoxRenderer).getPreferredSize().height);
			ListClickHandler clickHandler = new ListClickHandler(this);
			((Component)this.list).addMouseListener(clickHandler);
			((Component)this.list).addMouseMotionListener(new ListHoverHandler(this));
			// Calling GetDropDownPopup here means the popup already exists once the constructor
			// finishes.
			this.GetDropDownPopup().addPopupMenuListener(new PopupListener(this));
			((Component)this.list).addKeyListener(new EnterKeyClickHandler(this, clickHandler));
			this.textField.addActionListener(new DelayedClickAction(this, clickHandler));
			// One action instance is shared by the mouse and key relays on the text field.
			ClearOffFlagAction clearOffFlagAction = new ClearOffFlagAction(this);
			((Component)this.textField).addMouseListener(new MousePressRelay(this, clearOffFlagAction));
			((Component)this.textField).addKeyListener(new KeyPressRelay(this, clearOffFlagAction));
		}

		private void UpdateSummaryText()
		{
			object[] array = ((AutoCompleteBox.SuggestModel)this.list.getModel()).GetSelectedValues();
			// 1 only when multiple mode is on and more than one value is selected. For example,
			// with multi on and 3 selected, the client property is Integer(3), the text is emptied
			// and the label reads the template with "3".
			int num = (!this.IsMultiSelectEnabled() || array.Length <= 1) ? 0 : 1;
			this.textField.putClientProperty(AutoCompleteBox.multiSelectionText, (this.IsMultiSelectEnabled() && array.Length > 1) ? new Integer(array.Length) : null);
			// Zero or several selections clear the text. Exactly one shows that value's string, or
			// "" for a null value.
			int num2 = array.Length;
			if (num2 != 0)
			{
				if (num2 != 1)
				{
					this.textField.setText("");
				}
				else
				{
					this.textField.setText((array[0] != null) ? array[0].ToString() : "");
				}
			}
			else
			{
				this.textField.setText("");
			}
			// The count replaces only the first "{0}" in the template, because the replace count
			// argument is 1.
			this.infoLabel.setText((num == 0) ? "" : new Regex("\\{0\\}").Replace(AutoCompleteBox.multiSelectionText, java.lang.String.valueOf(array.Length), 1));
			((Component)this.textField).repaint();
		}

		/// <summary>
		/// The flag is set before setSelected and cleared through invokeLater, so it stays set
		/// while any listeners fire synchronously from setSelected.
		/// </summary>
		private void UpdateSelectAllState()
		{
			((JComponent)this.selectAllCheckBox).putClientProperty("KEY_OFF_LISTENER", java.lang.Boolean.TRUE);
			((AbstractButton)this.selectAllCheckBox).setSelected(((AutoCompleteBox.SuggestModel)this.list.getModel()).AreAllSelected());
			SwingUtilities.invokeLater(new ClearOffListenerTask(this));
		}

		private void InitializeLayout()
		{
			this.add(this.textField, "Center");
			this.add(this.dropDownButton, "East");
			((Component)this.dropDownButton).setName("btnDropDownMultiSelectionCombo");
			((Component)this.list).setName("listMultiSelection");
			((Component)this.multiCheckBox).setName("chkMulti");
			((Component)this.selectAllCheckBox).setName("chkAll");
			((Component)this.infoLabel).setName("lInfo");
			((Component)this.dropDownButton).setFocusable(false);
			this.dropDownButton.SetArrowSize(4);
			((JComponent)this.dropDownButton).setPreferredSize(new Dimension(((JComponent)this.dropDownButton).getPreferredSize().width, this.getPreferredSize().height));
		}

		public override Dimension getPreferredSize()
		{
			Dimension preferredSize = this.textField.getPreferredSize();
			Dimension preferredSize2 = ((JComponent)this.dropDownButton).getPreferredSize();
			// Width is at least 400. For example, a field of 150 plus a button of 20 gives 170, so
			// 400 is used. Height is the taller of the two.
			return new Dimension(java.lang.Math.max(400, preferredSize.width + preferredSize2.width), java.lang.Math.max(preferredSize.height, preferredSize2.height));
		}

		/// <summary>
		/// Every field must be assigned before InitializeLayout and RegisterListeners, which use
		/// all of them.
		/// </summary>
		public AutoCompleteBox() : base(new BorderLayout())
		{
			this.checkBoxRenderer = new AutoCompleteBox.CheckBoxItemRenderer(this, null);
			this.labelRenderer = new AutoCompleteBox.LabelItemRenderer(this, null);
			this.textField = new HintTextField(this);
			this.dropDownButton = new DropDownButton(3);
			this.list = new JList(new AutoCompleteBox.SuggestModel(this, null));
			this.multiCheckBox = new JCheckBox(com.solrivik.viewer.i18n.Localizer.GetString("MultiBox.multiple"));
			this.selectAllCheckBox = new JCheckBox(com.solrivik.viewer.i18n.Localizer.GetString("MultiBox.selectAll"));
			this.infoLabel = new JLabel();
			this.InitializeLayout();
			this.RegisterListeners();
		}

		/// <summary>
		/// Replaces all entries; null input leaves the list empty. FilterItems(null) drops any
		/// filter, refreshes select-all and fires a change over the old size.
		/// </summary>
		public virtual void SetItems(object[] objarr)
		{
			AutoCompleteBox.SuggestModel model = (AutoCompleteBox.SuggestModel)this.list.getModel();
			AutoCompleteBox.SuggestModel.GetEntries(model).clear();
			if (objarr != null)
			{
				for (int i = 0; i < objarr.Length; i++)
				{
					AutoCompleteBox.SuggestModel.GetEntries(model).add(new AutoCompleteBox.SuggestItem(objarr[i]));
				}
			}
			model.FilterItems(null);
		}

		/// <summary>
		/// Appends without firing a model event or re-filtering. An existing filteredIndices does
		/// not include the new entry until FilterItems runs again.
		/// </summary>
		public virtual void AddItem(object obj)
		{
			AutoCompleteBox.SuggestModel model = (AutoCompleteBox.SuggestModel)this.list.getModel();
			AutoCompleteBox.SuggestModel.GetEntries(model).add(new AutoCompleteBox.SuggestItem(obj));
		}

		public virtual JTextField GetTextField()
		{
			return this.textField;
		}

		/// <summary>
		/// In single mode the result is the text field's current text, not the list selection.
		/// </summary>
		public virtual object[] GetSelectedItems()
		{
			if (this.IsMultiSelectEnabled())
			{
				return ((AutoCompleteBox.SuggestModel)this.list.getModel()).GetSelectedValues();
			}
			return new object[]
			{
				this.textField.getText()
			};
		}

		[Serializable]
		internal sealed class LabelItemRenderer : DefaultListCellRenderer
		{
			private javax.swing.border.Border border;

			private AutoCompleteBox owner;

			/// <summary>
			/// The second argument is ignored; construction delegates to the private constructor.
			/// </summary>
			internal LabelItemRenderer(AutoCompleteBox owner, HintTextField unused) : this(owner)
			{
			}

			private LabelItemRenderer(AutoCompleteBox owner)
			{
				this.owner = owner;
				this.border = BorderFactory.createEmptyBorder(0, 4, 0, 0);
			}

			public override Component getListCellRendererComponent(JList list, object value, int index, bool isSelected, bool cellHasFocus)
			{
				JLabel text = (JLabel)base.getListCellRendererComponent(list, value, index, isSelected, cellHasFocus);
				((JComponent)text).setBorder(this.border);
				AutoCompleteBox.SuggestItem item = (AutoCompleteBox.SuggestItem)value;
				if (item != null)
				{
					text.setText(item.toString());
				}
				// Highlight follows the list's selected index rather than the isSelected argument.
				// It is set on this renderer, which the base call returns as the label.
				this.setBackground((list.getSelectedIndex() != index) ? ((Component)list).getBackground() : list.getSelectionBackground());
				return text;
			}
		}

		/// <summary>
		/// Wraps an item value with its own checked flag; list selection and this flag are
		/// separate.
		/// </summary>
		internal sealed class SuggestItem : java.lang.Object
		{
			private object value;

			private bool selected;

			public override string toString()
			{
				return (this.value == null) ? "" : this.value.ToString();
			}

			internal static bool IsSelected(AutoCompleteBox.SuggestItem item)
			{
				return item.selected;
			}

			/// <summary>
			/// Returns the value just stored.
			/// </summary>
			internal static bool SetSelected(AutoCompleteBox.SuggestItem item, bool selected)
			{
				item.selected = selected;
				return selected;
			}

			public SuggestItem(object obj)
			{
				this.value = obj;
			}

			internal static object GetValue(AutoCompleteBox.SuggestItem item)
			{
				return item.value;
			}
		}

		[Serializable]
		internal sealed class SuggestModel : AbstractListModel
		{
			private AutoCompleteBox owner;

			/// <summary>
			/// Null means unfiltered. Otherwise it maps view positions to entry indices. For
			/// example, entries apple, avocado, banana filtered by "a" give [0,1], and
			/// getElementAt(1) returns avocado.
			/// </summary>
			private int[] filteredIndices;

			private java.util.List entries;

			public override object getElementAt(int i)
			{
				// Bounds are checked against the view size, filtered or not.
				if (i >= 0 && i < this.getSize())
				{
					return this.entries.get(this.IsFiltered() ? this.filteredIndices[i] : i);
				}
				string s = "index is out of range " + i;
				throw new IllegalArgumentException(s);
			}

			public override int getSize()
			{
				return this.IsFiltered() ? this.filteredIndices.Length : this.entries.size();
			}

			public void FilterItems(string s)
			{
				// Size is captured before the filter changes so the change event covers the old
				// range. An empty list yields the range 0 to -1.
				int size = this.getSize();
				// Null or empty text clears the filter and shows all entries.
				if (s != null && s.Length > 0)
				{
					ArrayList arrayList = new ArrayList();
					for (int i = 0; i < this.entries.size(); i++)
					{
						// Case-sensitive ordinal prefix match on the item's display string.
						if (((AutoCompleteBox.SuggestItem)this.entries.get(i)).toString().StartsWith(s, StringComparison.Ordinal))
						{
							arrayList.add(new Integer(i));
						}
					}
					this.filteredIndices = new int[arrayList.size()];
					for (int i = 0; i < arrayList.size(); i++)
					{
						this.filteredIndices[i] = ((Integer)arrayList.get(i)).intValue();
					}
				}
				else
				{
					this.filteredIndices = null;
				}
				AutoCompleteBox.RefreshSelectAllState(this.owner);
				this.fireContentsChanged(this, 0, size - 1);
			}

			public bool IsFiltered()
			{
				return this.filteredIndices != null;
			}

			/// <summary>
			/// Touches only the items in the current view; filtered-out entries keep their flags.
			/// </summary>
			public void SetAllSelected(bool flag)
			{
				for (int i = 0; i < this.getSize(); i++)
				{
					AutoCompleteBox.SuggestItem.SetSelected((AutoCompleteBox.SuggestItem)this.getElementAt(i), flag);
				}
			}

			internal SuggestModel(AutoCompleteBox owner, HintTextField unused) : this(owner)
			{
			}

			/// <summary>
			/// Scans every entry, ignoring the filter, and returns values in entry order.
			/// </summary>
			public object[] GetSelectedValues()
			{
				ArrayList arrayList = new ArrayList();
				for (int i = 0; i < this.entries.size(); i++)
				{
					AutoCompleteBox.SuggestItem item = (AutoCompleteBox.SuggestItem)this.entries.get(i);
					if (AutoCompleteBox.SuggestItem.IsSelected(item))
					{
						arrayList.add(AutoCompleteBox.SuggestItem.GetValue(item));
					}
				}
				return arrayList.toArray();
			}

			/// <summary>
			/// Checks only visible items, so an empty view counts as all selected.
			/// </summary>
			public bool AreAllSelected()
			{
				for (int i = 0; i < this.getSize(); i++)
				{
					if (!AutoCompleteBox.SuggestItem.IsSelected((AutoCompleteBox.SuggestItem)this.getElementAt(i)))
					{
						return false;
					}
				}
				return true;
			}

			internal static java.util.List GetEntries(AutoCompleteBox.SuggestModel model)
			{
				return model.entries;
			}

			private SuggestModel(AutoCompleteBox owner)
			{
				this.owner = owner;
				this.entries = new ArrayList();
				this.filteredIndices = null;
			}
		}

		[Serializable]
		internal sealed class CheckBoxItemRenderer : JCheckBox, ListCellRenderer
		{
			private AutoCompleteBox owner;

			internal CheckBoxItemRenderer(AutoCompleteBox owner, HintTextField unused) : this(owner)
			{
			}

			private CheckBoxItemRenderer(AutoCompleteBox owner)
			{
				this.owner = owner;
			}

			/// <summary>
			/// One checkbox instance is reconfigured and returned for every row. A null value keeps
			/// the previous row's check state and text.
			/// </summary>
			public Component getListCellRendererComponent(JList list, object value, int index, bool isSelected, bool cellHasFocus)
			{
				AutoCompleteBox.SuggestItem item = (AutoCompleteBox.SuggestItem)value;
				if (item != null)
				{
					((AbstractButton)this).setSelected(AutoCompleteBox.SuggestItem.IsSelected(item));
					((AbstractButton)this).setText(item.toString());
				}
				this.setBackground((list.getSelectedIndex() != index) ? ((Component)list).getBackground() : list.getSelectionBackground());
				return this;
			}
		}
	}
}
