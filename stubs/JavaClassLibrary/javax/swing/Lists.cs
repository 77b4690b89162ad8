// Stand-in for IKVM's Java class library (javax.swing list and combo box: ListModel, AbstractListModel, DefaultListModel,
// ComboBoxModel, DefaultComboBoxModel, ListSelectionModel, DefaultListSelectionModel, ListCellRenderer,
// DefaultListCellRenderer, JList, JComboBox, ComboBoxEditor): models keep their items and tell their listeners of
// changes; selection changes fire list selection, item and action events as Swing does; the screen shows the items
// through the cell renderer.
using System.Collections.Generic;
using java.awt;
using java.awt.@event;
using javax.swing.@event;

namespace javax.swing
{
	public interface ListModel
	{
		int getSize();
		object getElementAt(int index);
		void addListDataListener(ListDataListener l);
		void removeListDataListener(ListDataListener l);
	}

	public abstract class AbstractListModel : java.lang.Object, ListModel, java.io.Serializable
	{
		private readonly List<ListDataListener> listeners = new List<ListDataListener>();

		protected AbstractListModel()
		{
		}

		protected AbstractListModel(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
		}

		public abstract int getSize();

		public abstract object getElementAt(int index);

		public virtual void addListDataListener(ListDataListener l) { if (l != null) lock (listeners) listeners.Add(l); }
		public virtual void removeListDataListener(ListDataListener l) { lock (listeners) listeners.Remove(l); }
		public virtual ListDataListener[] getListDataListeners() { lock (listeners) return listeners.ToArray(); }

		protected internal virtual void fireContentsChanged(object source, int index0, int index1)
		{
			ListDataListener[] copy = getListDataListeners();
			ListDataEvent e = new ListDataEvent(source, ListDataEvent.CONTENTS_CHANGED, index0, index1);
			for (int i = copy.Length - 1; i >= 0; i--) copy[i].contentsChanged(e);
		}

		protected internal virtual void fireIntervalAdded(object source, int index0, int index1)
		{
			ListDataListener[] copy = getListDataListeners();
			ListDataEvent e = new ListDataEvent(source, ListDataEvent.INTERVAL_ADDED, index0, index1);
			for (int i = copy.Length - 1; i >= 0; i--) copy[i].intervalAdded(e);
		}

		protected internal virtual void fireIntervalRemoved(object source, int index0, int index1)
		{
			ListDataListener[] copy = getListDataListeners();
			ListDataEvent e = new ListDataEvent(source, ListDataEvent.INTERVAL_REMOVED, index0, index1);
			for (int i = copy.Length - 1; i >= 0; i--) copy[i].intervalRemoved(e);
		}
	}

	public class DefaultListModel : AbstractListModel
	{
		private readonly List<object> delegates = new List<object>();

		public override int getSize() => delegates.Count;
		public override object getElementAt(int index) => delegates[index];
		public virtual int size() => delegates.Count;
		public virtual bool isEmpty() => delegates.Count == 0;
		public virtual bool contains(object elem) => IndexOf(elem) >= 0;
		public virtual int indexOf(object elem) => IndexOf(elem);
		public virtual object elementAt(int index) => delegates[index];
		public virtual object get(int index) => delegates[index];
		public virtual object[] toArray() => delegates.ToArray();

		private int IndexOf(object elem)
		{
			for (int i = 0; i < delegates.Count; i++)
			{
				if (Equals(delegates[i], elem)) return i;
			}
			return -1;
		}

		public virtual object set(int index, object element)
		{
			object old = delegates[index];
			delegates[index] = element;
			fireContentsChanged(this, index, index);
			return old;
		}

		public virtual void addElement(object element)
		{
			delegates.Add(element);
			fireIntervalAdded(this, delegates.Count - 1, delegates.Count - 1);
		}

		public virtual void add(int index, object element)
		{
			delegates.Insert(index, element);
			fireIntervalAdded(this, index, index);
		}

		public virtual void insertElementAt(object element, int index) => add(index, element);

		public virtual object remove(int index)
		{
			object old = delegates[index];
			delegates.RemoveAt(index);
			fireIntervalRemoved(this, index, index);
			return old;
		}

		public virtual void removeElementAt(int index) => remove(index);

		public virtual bool removeElement(object obj)
		{
			int index = IndexOf(obj);
			if (index < 0) return false;
			remove(index);
			return true;
		}

		public virtual void removeAllElements()
		{
			int index1 = delegates.Count - 1;
			delegates.Clear();
			if (index1 >= 0) fireIntervalRemoved(this, 0, index1);
		}

		public virtual void clear() => removeAllElements();

		public override string toString() => "[" + string.Join(", ", delegates) + "]";
	}

	public interface ComboBoxModel : ListModel
	{
		void setSelectedItem(object anItem);
		object getSelectedItem();
	}

	public interface MutableComboBoxModel : ComboBoxModel
	{
		void addElement(object obj);
		void removeElement(object obj);
		void insertElementAt(object obj, int index);
		void removeElementAt(int index);
	}

	public class DefaultComboBoxModel : AbstractListModel, MutableComboBoxModel
	{
		private readonly List<object> objects = new List<object>();
		private object selectedObject;

		public DefaultComboBoxModel()
		{
		}

		public DefaultComboBoxModel(object[] items)
		{
			objects.AddRange(items);
			if (objects.Count > 0) selectedObject = objects[0];
		}

		public DefaultComboBoxModel(java.util.Vector v)
		{
			for (int i = 0; i < v.size(); i++) objects.Add(v.elementAt(i));
			if (objects.Count > 0) selectedObject = objects[0];
		}

		public virtual void setSelectedItem(object anObject)
		{
			if (Equals(selectedObject, anObject)) return;
			selectedObject = anObject;
			fireContentsChanged(this, -1, -1);
		}

		public virtual object getSelectedItem() => selectedObject;
		public override int getSize() => objects.Count;
		public override object getElementAt(int index) => index >= 0 && index < objects.Count ? objects[index] : null;

		public virtual int getIndexOf(object anObject)
		{
			for (int i = 0; i < objects.Count; i++)
			{
				if (Equals(objects[i], anObject)) return i;
			}
			return -1;
		}

		public virtual void addElement(object anObject)
		{
			objects.Add(anObject);
			fireIntervalAdded(this, objects.Count - 1, objects.Count - 1);
			if (objects.Count == 1 && selectedObject == null && anObject != null) setSelectedItem(anObject);
		}

		public virtual void insertElementAt(object anObject, int index)
		{
			objects.Insert(index, anObject);
			fireIntervalAdded(this, index, index);
		}

		public virtual void removeElementAt(int index)
		{
			if (getElementAt(index) == selectedObject)
			{
				// The selection moves to a neighbour: the one before, or the next for the first.
				setSelectedItem(getElementAt(index == 0 ? 1 : index - 1));
			}
			objects.RemoveAt(index);
			fireIntervalRemoved(this, index, index);
		}

		public virtual void removeElement(object anObject)
		{
			int index = objects.IndexOf(anObject);
			if (index != -1) removeElementAt(index);
		}

		public virtual void removeAllElements()
		{
			int count = objects.Count;
			objects.Clear();
			selectedObject = null;
			if (count > 0) fireIntervalRemoved(this, 0, count - 1);
		}
	}

	public interface ListSelectionModel
	{
		void setSelectionInterval(int index0, int index1);
		void addSelectionInterval(int index0, int index1);
		void removeSelectionInterval(int index0, int index1);
		int getMinSelectionIndex();
		int getMaxSelectionIndex();
		bool isSelectedIndex(int index);
		int getAnchorSelectionIndex();
		void setAnchorSelectionIndex(int index);
		int getLeadSelectionIndex();
		void setLeadSelectionIndex(int index);
		void clearSelection();
		bool isSelectionEmpty();
		void insertIndexInterval(int index, int length, bool before);
		void removeIndexInterval(int index0, int index1);
		void setValueIsAdjusting(bool valueIsAdjusting);
		bool getValueIsAdjusting();
		void setSelectionMode(int selectionMode);
		int getSelectionMode();
		void addListSelectionListener(ListSelectionListener x);
		void removeListSelectionListener(ListSelectionListener x);

		public const int SINGLE_SELECTION = 0;
		public const int SINGLE_INTERVAL_SELECTION = 1;
		public const int MULTIPLE_INTERVAL_SELECTION = 2;

		public static class __Fields
		{
			public const int SINGLE_SELECTION = 0;
			public const int SINGLE_INTERVAL_SELECTION = 1;
			public const int MULTIPLE_INTERVAL_SELECTION = 2;
		}
	}

	public class DefaultListSelectionModel : java.lang.Object, ListSelectionModel, java.lang.Cloneable, java.io.Serializable
	{
		private readonly SortedSet<int> selected = new SortedSet<int>();
		private int selectionMode = ListSelectionModel.MULTIPLE_INTERVAL_SELECTION;
		private int anchorIndex = -1;
		private int leadIndex = -1;
		private bool isAdjusting;
		private bool leadAnchorNotificationEnabled = true;
		private int firstChanged = int.MaxValue;
		private int lastChanged = -1;
		private readonly List<ListSelectionListener> listeners = new List<ListSelectionListener>();

		public virtual int getMinSelectionIndex() => selected.Count == 0 ? -1 : selected.Min;
		public virtual int getMaxSelectionIndex() => selected.Count == 0 ? -1 : selected.Max;
		public virtual bool getValueIsAdjusting() => isAdjusting;
		public virtual int getSelectionMode() => selectionMode;

		public virtual void setSelectionMode(int selectionMode)
		{
			// Any value is taken here; Swing's DefaultListSelectionModel throws
			// IllegalArgumentException for a value other than the three selection modes.
			this.selectionMode = selectionMode;
		}

		public virtual bool isSelectedIndex(int index) => selected.Contains(index);
		public virtual bool isSelectionEmpty() => selected.Count == 0;

		public virtual void addListSelectionListener(ListSelectionListener l) { if (l != null) lock (listeners) listeners.Add(l); }
		public virtual void removeListSelectionListener(ListSelectionListener l) { lock (listeners) listeners.Remove(l); }
		public virtual ListSelectionListener[] getListSelectionListeners() { lock (listeners) return listeners.ToArray(); }

		protected internal virtual void fireValueChanged(bool isAdjusting)
		{
			if (lastChanged == -1) return;
			int first = firstChanged;
			int last = lastChanged;
			firstChanged = int.MaxValue;
			lastChanged = -1;
			fireValueChanged(first, last, isAdjusting);
		}

		protected internal virtual void fireValueChanged(int firstIndex, int lastIndex, bool isAdjusting)
		{
			ListSelectionListener[] copy = getListSelectionListeners();
			ListSelectionEvent e = new ListSelectionEvent(this, firstIndex, lastIndex, isAdjusting);
			for (int i = copy.Length - 1; i >= 0; i--) copy[i].valueChanged(e);
		}

		private void MarkChanged(int index)
		{
			if (index < 0) return;
			firstChanged = System.Math.Min(firstChanged, index);
			lastChanged = System.Math.Max(lastChanged, index);
		}

		private void FireIfNeeded()
		{
			// While valueIsAdjusting is true this stub sends no event and only gathers the changed
			// range for the one event that setValueIsAdjusting(false) fires; Swing also sends an
			// event with isAdjusting true after each change made during the adjustment.
			if (!isAdjusting) fireValueChanged(false);
		}

		private void SetLeadAnchor(int anchor, int lead)
		{
			if (leadAnchorNotificationEnabled)
			{
				if (anchorIndex != anchor)
				{
					MarkChanged(anchorIndex);
					MarkChanged(anchor);
				}
				if (leadIndex != lead)
				{
					MarkChanged(leadIndex);
					MarkChanged(lead);
				}
			}
			anchorIndex = anchor;
			leadIndex = lead;
		}

		private void Select(int index)
		{
			if (selected.Add(index)) MarkChanged(index);
		}

		private void Deselect(int index)
		{
			if (selected.Remove(index)) MarkChanged(index);
		}

		public virtual void setSelectionInterval(int index0, int index1)
		{
			if (index0 == -1 || index1 == -1) return;
			if (selectionMode == ListSelectionModel.SINGLE_SELECTION) index0 = index1;
			int lo = System.Math.Min(index0, index1);
			int hi = System.Math.Max(index0, index1);
			foreach (int i in new List<int>(selected))
			{
				if (i < lo || i > hi) Deselect(i);
			}
			for (int i = lo; i <= hi; i++) Select(i);
			SetLeadAnchor(index0, index1);
			FireIfNeeded();
		}

		public virtual void addSelectionInterval(int index0, int index1)
		{
			if (index0 == -1 || index1 == -1) return;
			if (selectionMode == ListSelectionModel.SINGLE_SELECTION)
			{
				setSelectionInterval(index0, index1);
				return;
			}
			// Here the single-interval test looks only at whether index0 - 1 or index1 + 1 is
			// selected, so with 3..5 selected, addSelectionInterval(2, 1) replaces the selection
			// with 1..2; Swing compares the new range's min and max with the selection's and joins
			// them into 1..5.
			if (selectionMode == ListSelectionModel.SINGLE_INTERVAL_SELECTION && !selected.Contains(index0 - 1) && !selected.Contains(index1 + 1))
			{
				setSelectionInterval(index0, index1);
				return;
			}
			int lo = System.Math.Min(index0, index1);
			int hi = System.Math.Max(index0, index1);
			for (int i = lo; i <= hi; i++) Select(i);
			SetLeadAnchor(index0, index1);
			FireIfNeeded();
		}

		public virtual void removeSelectionInterval(int index0, int index1)
		{
			if (index0 == -1 || index1 == -1) return;
			int lo = System.Math.Min(index0, index1);
			int hi = System.Math.Max(index0, index1);
			// Outside multiple-interval mode Swing extends a removal from inside the selection to
			// its end, so 2..6 minus 4 leaves 2..3; this stub removes only the given range and
			// leaves 2, 3, 5 and 6.
			for (int i = lo; i <= hi; i++) Deselect(i);
			SetLeadAnchor(index0, index1);
			FireIfNeeded();
		}

		public virtual void clearSelection()
		{
			foreach (int i in new List<int>(selected)) Deselect(i);
			FireIfNeeded();
		}

		// Rows were added to the list: selected rows at or after the first new row move down by the number added.
		public virtual void insertIndexInterval(int index, int length, bool before)
		{
			// New rows are never selected here and the lead and anchor stay put: with row 2
			// selected and lead 2, insertIndexInterval(2, 3, true) gives selection 5 and lead 2,
			// where Swing (outside single-selection mode) gives the new rows the state of the row
			// at index, selecting 2..5, and moves the lead to 5.
			int first = before ? index : index + 1;
			List<int> old = new List<int>(selected);
			selected.Clear();
			foreach (int i in old) selected.Add(i >= first ? i + length : i);
			if (old.Count > 0 && old[old.Count - 1] >= first)
			{
				MarkChanged(first);
				MarkChanged(old[old.Count - 1] + length);
			}
			FireIfNeeded();
		}

		// Rows were taken out of the list: their selection goes, later rows move up.
		public virtual void removeIndexInterval(int index0, int index1)
		{
			int lo = System.Math.Min(index0, index1);
			int hi = System.Math.Max(index0, index1);
			List<int> old = new List<int>(selected);
			selected.Clear();
			foreach (int i in old)
			{
				if (i < lo || i > hi) selected.Add(AfterRemoval(i, lo, hi));
			}
			if (old.Count > 0)
			{
				MarkChanged(lo);
				MarkChanged(old[old.Count - 1]);
			}
			// A lead or anchor of 0 becomes -1 here when rows from 0 are removed, where Swing
			// leaves it at 0; their rows are also not added to the event range, which Swing does
			// while lead/anchor notification is on.
			leadIndex = AfterRemoval(leadIndex, lo, hi);
			anchorIndex = AfterRemoval(anchorIndex, lo, hi);
			FireIfNeeded();
		}

		// Where an index ends up after rows lo..hi are removed; one inside the run lands just before it.
		private static int AfterRemoval(int i, int lo, int hi) => i > hi ? i - (hi - lo + 1) : (i >= lo ? lo - 1 : i);

		public virtual void setValueIsAdjusting(bool isAdjusting)
		{
			if (isAdjusting != this.isAdjusting)
			{
				this.isAdjusting = isAdjusting;
				fireValueChanged(isAdjusting);
			}
		}

		public virtual int getAnchorSelectionIndex() => anchorIndex;
		public virtual int getLeadSelectionIndex() => leadIndex;

		public virtual void setAnchorSelectionIndex(int anchorIndex)
		{
			SetLeadAnchor(anchorIndex, leadIndex);
			FireIfNeeded();
		}

		public virtual void setLeadSelectionIndex(int leadIndex)
		{
			SetLeadAnchor(anchorIndex, leadIndex);
			FireIfNeeded();
		}

		public virtual void setLeadAnchorNotificationEnabled(bool flag) => leadAnchorNotificationEnabled = flag;

		public virtual object clone()
		{
			// The copy starts with valueIsAdjusting false and lead/anchor notification on; Swing's
			// clone copies these fields as well.
			DefaultListSelectionModel c = new DefaultListSelectionModel();
			foreach (int i in selected) c.selected.Add(i);
			c.selectionMode = selectionMode;
			c.anchorIndex = anchorIndex;
			c.leadIndex = leadIndex;
			return c;
		}

		/// <summary>
		/// Swing's toString puts "~" (adjusting) or "=" before the indices and writes them as "{1,
		/// 2}"; this stub writes "[1,2]" with no marker.
		/// </summary>
		public override string toString() => GetType().FullName + " " + hashCode() + " [" + string.Join(",", selected) + "]";
	}

	public interface ListCellRenderer
	{
		Component getListCellRendererComponent(JList list, object value, int index, bool isSelected, bool cellHasFocus);
	}

	public class DefaultListCellRenderer : JLabel, ListCellRenderer, java.io.Serializable
	{
		protected internal static javax.swing.border.Border noFocusBorder = new javax.swing.border.EmptyBorder(1, 1, 1, 1);

		public DefaultListCellRenderer()
		{
			setOpaque(true);
			setBorder(noFocusBorder);
		}

		protected DefaultListCellRenderer(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : this() { }

		public virtual Component getListCellRendererComponent(JList list, object value, int index, bool isSelected, bool cellHasFocus)
		{
			setComponentOrientation(list.getComponentOrientation());
			if (isSelected)
			{
				setBackground(list.getSelectionBackground());
				setForeground(list.getSelectionForeground());
			}
			else
			{
				setBackground(list.getBackground());
				setForeground(list.getForeground());
			}
			// An icon value is shown as the icon; anything else as its text.
			setIcon(value as Icon);
			setText(value == null || value is Icon ? "" : value.ToString());
			setEnabled(list.isEnabled());
			setFont(list.getFont());
			// cellHasFocus is ignored here, so every cell gets noFocusBorder; Swing's renderer
			// uses "List.focusCellHighlightBorder" (or "List.focusSelectedCellHighlightBorder" for
			// a selected cell) when the cell has focus.
			setBorder(noFocusBorder);
			return this;
		}

		// The renderer is only used to stamp cells: of its own changes it reports the text alone, and it never
		// asks for layout or painting (that would only make the list paint again).
		protected internal override void firePropertyChange(string propertyName, object oldValue, object newValue)
		{
			// Swing's renderer also passes on "font" and "foreground" changes when the value
			// changes and the label holds HTML; this stub drops them.
			if (propertyName == "text") base.firePropertyChange(propertyName, oldValue, newValue);
		}

		public override void validate() { }
		public override void invalidate() { }
		public override void revalidate() { }
		public override void repaint(long tm, int x, int y, int width, int height) { }
		public override void repaint() { }

		public class UIResource : DefaultListCellRenderer, javax.swing.plaf.UIResource
		{
		}
	}

	/// <summary>Reads the text a cell renderer shows for a value (used by the screen picture).</summary>
	internal static class RendererText
	{
		internal static string Of(Component c)
		{
			if (c == null) return "";
			return c.PictureText() ?? "";
		}
	}

	public class JList : JComponent, Scrollable
	{
		public const int VERTICAL = 0;

		private ListModel dataModel;
		private ListSelectionModel selectionModel;
		private ListCellRenderer cellRenderer;
		private int visibleRowCount = 8;
		private int fixedCellWidth = -1;
		private int fixedCellHeight = -1;
		private object prototypeCellValue;
		private Color selectionForeground;
		private Color selectionBackground;
		private readonly List<ListSelectionListener> selectionListeners = new List<ListSelectionListener>();
		private readonly SelectionRelay selectionRelay;
		private readonly DataRelay dataRelay;

		public JList(ListModel dataModel)
		{
			selectionRelay = new SelectionRelay(this);
			dataRelay = new DataRelay(this);
			selectionForeground = UIManager.getColor("List.selectionForeground");
			selectionBackground = UIManager.getColor("List.selectionBackground");
			setBackground(UIManager.getColor("List.background"));
			cellRenderer = new DefaultListCellRenderer();
			setModel(dataModel);
			setSelectionModel(createSelectionModel());
			setOpaque(true);
			InputMap keys = getInputMap(WHEN_FOCUSED);
			keys.put(KeyStroke.getKeyStroke(KeyEvent.VK_UP, 0), "selectPreviousRow");
			keys.put(KeyStroke.getKeyStroke(KeyEvent.VK_DOWN, 0), "selectNextRow");
			keys.put(KeyStroke.getKeyStroke(KeyEvent.VK_HOME, 0), "selectFirstRow");
			keys.put(KeyStroke.getKeyStroke(KeyEvent.VK_END, 0), "selectLastRow");
			getActionMap().put("selectPreviousRow", new MoveAction(this, -1));
			getActionMap().put("selectNextRow", new MoveAction(this, 1));
			getActionMap().put("selectFirstRow", new MoveAction(this, int.MinValue));
			getActionMap().put("selectLastRow", new MoveAction(this, int.MaxValue));
		}

		private sealed class MoveAction : AbstractAction
		{
			private readonly JList list;
			private readonly int step;

			internal MoveAction(JList list, int step)
			{
				this.list = list;
				this.step = step;
			}

			public override void actionPerformed(ActionEvent e)
			{
				int size = list.getModel().getSize();
				if (size == 0) return;
				int lead = list.getLeadSelectionIndex();
				int target = step == int.MinValue ? 0 : step == int.MaxValue ? size - 1 : System.Math.Max(0, System.Math.Min(size - 1, (lead < 0 ? (step > 0 ? -1 : size) : lead) + step));
				list.setSelectedIndex(target);
				list.ensureIndexIsVisible(target);
			}
		}

		public JList(object[] listData) : this(new ArrayListModel(listData)) { }
		public JList(java.util.Vector listData) : this(new ArrayListModel(VectorItems(listData))) { }
		public JList() : this(new ArrayListModel(new object[0])) { }

		protected JList(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : this() { }

		private static object[] VectorItems(java.util.Vector v)
		{
			object[] items = new object[v.size()];
			for (int i = 0; i < items.Length; i++) items[i] = v.elementAt(i);
			return items;
		}

		private sealed class ArrayListModel : AbstractListModel
		{
			private readonly object[] items;
			internal ArrayListModel(object[] items) { this.items = items ?? new object[0]; }
			public override int getSize() => items.Length;
			public override object getElementAt(int i) => items[i];
		}

		public override string getUIClassID() => "ListUI";

		protected internal virtual ListSelectionModel createSelectionModel() => new DefaultListSelectionModel();

		public virtual ListModel getModel() => dataModel;

		public virtual void setModel(ListModel model)
		{
			ListModel old = dataModel;
			old?.removeListDataListener(dataRelay);
			dataModel = model;
			// A null model throws NullReferenceException here after the old model has lost its
			// listener and the field is already null; Swing's JList throws
			// IllegalArgumentException before changing anything, as it does for a null selection
			// model and in the constructor.
			model.addListDataListener(dataRelay);
			firePropertyChange("model", old, model);
			clearSelection();
			revalidate();
			repaint();
		}

		public virtual void setListData(object[] listData) => setModel(new ArrayListModel(listData));
		public virtual void setListData(java.util.Vector listData) => setModel(new ArrayListModel(VectorItems(listData)));

		public virtual ListSelectionModel getSelectionModel() => selectionModel;

		public virtual void setSelectionModel(ListSelectionModel selectionModel)
		{
			ListSelectionModel old = this.selectionModel;
			old?.removeListSelectionListener(selectionRelay);
			this.selectionModel = selectionModel;
			selectionModel.addListSelectionListener(selectionRelay);
			firePropertyChange("selectionModel", old, selectionModel);
		}

		public virtual ListCellRenderer getCellRenderer() => cellRenderer;

		public virtual void setCellRenderer(ListCellRenderer cellRenderer)
		{
			ListCellRenderer old = this.cellRenderer;
			this.cellRenderer = cellRenderer;
			firePropertyChange("cellRenderer", old, cellRenderer);
			revalidate();
			repaint();
		}

		public virtual Color getSelectionForeground() => selectionForeground;
		public virtual Color getSelectionBackground() => selectionBackground;
		public virtual void setVisibleRowCount(int n) { int old = visibleRowCount; visibleRowCount = System.Math.Max(0, n); firePropertyChange("visibleRowCount", old, n); }
		public virtual void setFixedCellHeight(int height) { int old = fixedCellHeight; fixedCellHeight = height; firePropertyChange("fixedCellHeight", old, height); }
		public virtual void setPrototypeCellValue(object v) { object old = prototypeCellValue; prototypeCellValue = v; firePropertyChange("prototypeCellValue", old, v); }
		public virtual int getSelectionMode() => selectionModel.getSelectionMode();
		public virtual void setSelectionMode(int selectionMode) => selectionModel.setSelectionMode(selectionMode);
		public virtual bool getValueIsAdjusting() => selectionModel.getValueIsAdjusting();
		public virtual void setValueIsAdjusting(bool b) => selectionModel.setValueIsAdjusting(b);

		// ---- selection ----

		public virtual void addListSelectionListener(ListSelectionListener l) { if (l != null) lock (selectionListeners) selectionListeners.Add(l); }
		public virtual void removeListSelectionListener(ListSelectionListener l) { lock (selectionListeners) selectionListeners.Remove(l); }
		public virtual ListSelectionListener[] getListSelectionListeners() { lock (selectionListeners) return selectionListeners.ToArray(); }

		protected internal virtual void fireSelectionValueChanged(int firstIndex, int lastIndex, bool isAdjusting)
		{
			ListSelectionListener[] copy = getListSelectionListeners();
			ListSelectionEvent e = new ListSelectionEvent(this, firstIndex, lastIndex, isAdjusting);
			for (int i = copy.Length - 1; i >= 0; i--) copy[i].valueChanged(e);
		}

		private sealed class SelectionRelay : java.lang.Object, ListSelectionListener
		{
			private readonly JList list;
			internal SelectionRelay(JList list) { this.list = list; }

			public void valueChanged(ListSelectionEvent e)
			{
				list.fireSelectionValueChanged(e.getFirstIndex(), e.getLastIndex(), e.getValueIsAdjusting());
				list.repaint();
			}
		}

		private sealed class DataRelay : java.lang.Object, ListDataListener
		{
			private readonly JList list;
			internal DataRelay(JList list) { this.list = list; }

			public void intervalAdded(ListDataEvent e)
			{
				list.selectionModel?.insertIndexInterval(e.getIndex0(), e.getIndex1() - e.getIndex0() + 1, true);
				list.revalidate();
				list.repaint();
			}

			public void intervalRemoved(ListDataEvent e)
			{
				list.selectionModel?.removeIndexInterval(e.getIndex0(), e.getIndex1());
				list.revalidate();
				list.repaint();
			}

			public void contentsChanged(ListDataEvent e)
			{
				list.revalidate();
				list.repaint();
			}
		}

		public virtual void clearSelection() => selectionModel?.clearSelection();
		public virtual void setSelectionInterval(int anchor, int lead) => selectionModel.setSelectionInterval(anchor, lead);
		public virtual void addSelectionInterval(int anchor, int lead) => selectionModel.addSelectionInterval(anchor, lead);
		public virtual void removeSelectionInterval(int index0, int index1) => selectionModel.removeSelectionInterval(index0, index1);
		public virtual int getMinSelectionIndex() => selectionModel.getMinSelectionIndex();
		public virtual int getMaxSelectionIndex() => selectionModel.getMaxSelectionIndex();
		public virtual bool isSelectedIndex(int index) => selectionModel.isSelectedIndex(index);
		public virtual bool isSelectionEmpty() => selectionModel.isSelectionEmpty();
		public virtual int getAnchorSelectionIndex() => selectionModel.getAnchorSelectionIndex();
		public virtual int getLeadSelectionIndex() => selectionModel.getLeadSelectionIndex();
		public virtual int getSelectedIndex() => getMinSelectionIndex();

		public virtual void setSelectedIndex(int index)
		{
			if (index >= getModel().getSize()) return;
			selectionModel.setSelectionInterval(index, index);
		}

		public virtual int[] getSelectedIndices()
		{
			List<int> list = new List<int>();
			int min = selectionModel.getMinSelectionIndex();
			int max = selectionModel.getMaxSelectionIndex();
			if (min < 0) return new int[0];
			for (int i = min; i <= max; i++)
			{
				if (selectionModel.isSelectedIndex(i)) list.Add(i);
			}
			return list.ToArray();
		}

		public virtual object getSelectedValue()
		{
			int i = getMinSelectionIndex();
			return i == -1 || i >= dataModel.getSize() ? null : dataModel.getElementAt(i);
		}

		// ---- mouse: the look and feel's list listener selects the row under the pointer on press ----

		protected internal override void processMouseEvent(MouseEvent e)
		{
			if (e.getID() == MouseEvent.MOUSE_PRESSED && isEnabled() && SwingUtilities.isLeftMouseButton(e))
			{
				int index = locationToIndex(e.getPoint());
				Rectangle cell = index >= 0 ? getCellBounds(index, index) : null;
				if (cell != null && e.getY() < cell.y + cell.height)
				{
					if (isRequestFocusEnabled()) requestFocus();
					if ((e.getModifiers() & InputEvent.CTRL_MASK) != 0)
					{
						if (isSelectedIndex(index)) removeSelectionInterval(index, index);
						else addSelectionInterval(index, index);
					}
					else if ((e.getModifiers() & InputEvent.SHIFT_MASK) != 0 && getAnchorSelectionIndex() >= 0)
					{
						setSelectionInterval(getAnchorSelectionIndex(), index);
					}
					else
					{
						setSelectionInterval(index, index);
					}
				}
			}
			base.processMouseEvent(e);
		}

		// ---- geometry: one row per item, each as tall as its renderer wants ----

		private Dimension CellSize(int index)
		{
			object value = prototypeCellValue ?? (index >= 0 && index < dataModel.getSize() ? dataModel.getElementAt(index) : null);
			int w = fixedCellWidth;
			int h = fixedCellHeight;
			if (w < 0 || h < 0)
			{
				Component c = cellRenderer?.getListCellRendererComponent(this, value, index, false, false);
				Dimension d = c?.getPreferredSize() ?? new Dimension(16, 16);
				if (w < 0) w = d.width;
				if (h < 0) h = System.Math.Max(1, d.height);
			}
			return new Dimension(w, h);
		}

		public virtual Rectangle getCellBounds(int index0, int index1)
		{
			int size = dataModel.getSize();
			int lo = System.Math.Min(index0, index1);
			int hi = System.Math.Max(index0, index1);
			if (lo < 0 || hi >= size) return null;
			Insets insets = getInsets();
			int y = insets.top;
			for (int i = 0; i < lo; i++) y += CellSize(i).height;
			int h = 0;
			for (int i = lo; i <= hi; i++) h += CellSize(i).height;
			return new Rectangle(insets.left, y, System.Math.Max(1, getWidth() - insets.left - insets.right), h);
		}

		public virtual Point indexToLocation(int index)
		{
			Rectangle r = getCellBounds(index, index);
			return r == null ? null : new Point(r.x, r.y);
		}

		public virtual int locationToIndex(Point location)
		{
			int size = dataModel.getSize();
			if (size == 0) return -1;
			int y = getInsets().top;
			for (int i = 0; i < size; i++)
			{
				int h = CellSize(i).height;
				if (location.y < y + h) return i;
				y += h;
			}
			return size - 1;
		}

		public virtual void ensureIndexIsVisible(int index)
		{
			Rectangle cellBounds = getCellBounds(index, index);
			if (cellBounds != null) scrollRectToVisible(cellBounds);
		}

		public override Dimension getPreferredSize()
		{
			if (isPreferredSizeSet()) return base.getPreferredSize();
			int w = 0;
			int h = 0;
			int size = dataModel.getSize();
			for (int i = 0; i < size; i++)
			{
				Dimension d = CellSize(i);
				w = System.Math.Max(w, d.width);
				h += d.height;
			}
			Insets insets = getInsets();
			return new Dimension(w + insets.left + insets.right, h + insets.top + insets.bottom);
		}

		public virtual Dimension getPreferredScrollableViewportSize()
		{
			Insets insets = getInsets();
			int dx = insets.left + insets.right;
			int dy = insets.top + insets.bottom;
			int rowHeight = dataModel.getSize() > 0 ? CellSize(0).height : (fixedCellHeight > 0 ? fixedCellHeight : 16);
			// With items, Swing's JList uses the preferred width as it is, using 256 only for an
			// empty list; here a list whose rows want 80 pixels still asks for 256 plus insets.
			int width = fixedCellWidth > 0 ? fixedCellWidth : System.Math.Max(getPreferredSize().width - dx, 256);
			return new Dimension(width + dx, visibleRowCount * rowHeight + dy);
		}

		public virtual int getScrollableUnitIncrement(Rectangle visibleRect, int orientation, int direction)
		{
			if (orientation == SwingConstants.HORIZONTAL) return 1;
			int size = dataModel.getSize();
			// visibleRect and direction are ignored and row 0's height is returned; Swing's
			// vertical increment is the distance from the visible rectangle to the next or
			// previous row edge.
			return size > 0 ? CellSize(0).height : 16;
		}

		public virtual int getScrollableBlockIncrement(Rectangle visibleRect, int orientation, int direction) => orientation == SwingConstants.VERTICAL ? visibleRect.height : visibleRect.width;

		public virtual bool getScrollableTracksViewportWidth() => getParent() is JViewport vp && vp.getWidth() > getPreferredSize().width;

		public virtual bool getScrollableTracksViewportHeight() => getParent() is JViewport vp && vp.getHeight() > getPreferredSize().height;

		protected override void paintComponent(Graphics g)
		{
			base.paintComponent(g);
			int size = dataModel.getSize();
			int y = getInsets().top;
			for (int i = 0; i < size; i++)
			{
				// Every cell is painted with cellHasFocus false here; Swing's list UI passes true
				// for the lead row while the list has focus.
				Component c = cellRenderer?.getListCellRendererComponent(this, dataModel.getElementAt(i), i, isSelectedIndex(i), false);
				Dimension d = CellSize(i);
				if (c != null)
				{
					c.setBounds(0, 0, System.Math.Max(1, getWidth()), d.height);
					Graphics cg = g.create(0, y, System.Math.Max(1, getWidth()), d.height);
					try
					{
						c.paint(cg);
					}
					finally
					{
						cg.dispose();
					}
				}
				y += d.height;
			}
		}

		internal override string PictureText()
		{
			int size = dataModel.getSize();
			List<string> rows = new List<string>();
			for (int i = 0; i < size; i++)
			{
				object v = dataModel.getElementAt(i);
				Component c = cellRenderer?.getListCellRendererComponent(this, v, i, isSelectedIndex(i), false);
				string text = c != null ? RendererText.Of(c) : v?.ToString() ?? "";
				rows.Add(isSelectedIndex(i) ? "*" + text : text);
			}
			return string.Join("\n", rows);
		}
	}

	public interface ComboBoxEditor
	{
		Component getEditorComponent();
		void setItem(object anObject);
		object getItem();
		void selectAll();
		void addActionListener(ActionListener l);
		void removeActionListener(ActionListener l);
	}

	/// <summary>The default combo box editor: a text field showing the item's text.</summary>
	internal sealed class PlainComboBoxEditor : java.lang.Object, ComboBoxEditor
	{
		private readonly JTextField editor = new JTextField("", 9);
		private object oldValue;

		internal PlainComboBoxEditor()
		{
			editor.setBorder(null);
		}

		public Component getEditorComponent() => editor;

		public void setItem(object anObject)
		{
			string text = anObject?.ToString() ?? "";
			if (text != editor.getText()) editor.setText(text);
			// A null item clears oldValue here; Swing's editor keeps the previous oldValue when
			// given null.
			oldValue = anObject;
		}

		public object getItem()
		{
			string text = editor.getText();
			// When the text no longer matches a non-string old value, Swing's BasicComboBoxEditor
			// calls a static valueOf(String) of the old value's class (an Integer 5 edited to "7"
			// comes back as Integer 7); this stub returns the string "7".
			if (oldValue != null && !(oldValue is string) && text == oldValue.ToString()) return oldValue;
			return text;
		}

		public void selectAll()
		{
			editor.selectAll();
			editor.requestFocus();
		}

		public void addActionListener(ActionListener l) => editor.addActionListener(l);
		public void removeActionListener(ActionListener l) => editor.removeActionListener(l);
	}

	public class JComboBox : JComponent, ItemSelectable, ListDataListener, ActionListener
	{
		protected internal ComboBoxModel dataModel;
		protected internal ListCellRenderer renderer;
		protected internal ComboBoxEditor editor;
		protected internal int maximumRowCount = 8;
		protected internal bool editable;
		private object lastSelection; // the selection the item listeners last heard of
		protected internal string actionCommand = "comboBoxChanged";
		private object prototypeDisplayValue;
		private bool popupVisible;
		private bool firingActionEvent;
		private bool changingSelection;
		private Action action;
		private readonly List<ActionListener> actionListeners = new List<ActionListener>();
		private readonly List<ItemListener> itemListeners = new List<ItemListener>();
		private readonly List<PopupMenuListener> popupListeners = new List<PopupMenuListener>();

		public JComboBox(ComboBoxModel aModel)
		{
			renderer = new DefaultListCellRenderer();
			setModel(aModel);
			setEditor(new PlainComboBoxEditor());
			setFocusable(true);
		}

		public JComboBox(object[] items) : this(new DefaultComboBoxModel(items)) { }
		public JComboBox(java.util.Vector items) : this(new DefaultComboBoxModel(items)) { }
		public JComboBox() : this(new DefaultComboBoxModel()) { }

		protected JComboBox(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : this() { }

		public override string getUIClassID() => "ComboBoxUI";

		public virtual ComboBoxModel getModel() => dataModel;

		public virtual void setModel(ComboBoxModel aModel)
		{
			ComboBoxModel old = dataModel;
			old?.removeListDataListener(this);
			dataModel = aModel;
			dataModel.addListDataListener(this);
			lastSelection = dataModel.getSelectedItem();
			firePropertyChange("model", old, dataModel);
			if (editor != null) editor.setItem(getSelectedItem());
			revalidate();
			repaint();
		}

		public virtual ComboBoxEditor getEditor() => editor;

		public virtual void setEditor(ComboBoxEditor anEditor)
		{
			ComboBoxEditor old = editor;
			if (old != null)
			{
				old.removeActionListener(this);
				if (old.getEditorComponent().getParent() == this) remove(old.getEditorComponent());
			}
			editor = anEditor;
			if (editor != null)
			{
				editor.setItem(getSelectedItem());
				editor.addActionListener(this);
				if (editable) AddEditorComponent();
			}
			firePropertyChange("editor", old, editor);
		}

		private void AddEditorComponent()
		{
			Component c = editor.getEditorComponent();
			if (c.getParent() != this)
			{
				setLayout(new BorderLayout());
				add(c, BorderLayout.CENTER);
			}
		}

		public virtual bool isEditable() => editable;

		public virtual void setEditable(bool aFlag)
		{
			bool old = editable;
			editable = aFlag;
			if (aFlag && editor != null) AddEditorComponent();
			else if (!aFlag && editor != null && editor.getEditorComponent().getParent() == this) remove(editor.getEditorComponent());
			firePropertyChange("editable", old, aFlag);
			revalidate();
		}

		public virtual void setMaximumRowCount(int count) { int old = maximumRowCount; maximumRowCount = count; firePropertyChange("maximumRowCount", old, count); }
		public virtual void setPrototypeDisplayValue(object v) { object old = prototypeDisplayValue; prototypeDisplayValue = v; firePropertyChange("prototypeDisplayValue", old, v); revalidate(); }
		public virtual void setActionCommand(string aCommand) => actionCommand = aCommand;
		public virtual string getActionCommand() => actionCommand;

		public virtual Action getAction() => action;

		public virtual void setAction(Action a)
		{
			Action old = action;
			if (old == a) return;
			if (old != null) removeActionListener(old);
			action = a;
			if (a != null)
			{
				setEnabled(a.isEnabled());
				// The action command is not taken from the action's ACTION_COMMAND_KEY and later
				// changes to the action are not followed, and setAction(null) leaves enabled and
				// tooltip as they were; Swing does all three, re-enabling the combo box and
				// clearing its tooltip for null.
				setToolTipText(a.getValue(Action.SHORT_DESCRIPTION) as string);
				bool listening;
				lock (actionListeners) listening = actionListeners.Contains(a);
				if (!listening) addActionListener(a);
			}
			firePropertyChange("action", old, a);
		}

		// ---- items and selection ----

		public virtual object getSelectedItem() => dataModel.getSelectedItem();

		public virtual void setSelectedItem(object anObject)
		{
			if (lastSelection == null || !lastSelection.Equals(anObject))
			{
				// A closed combo box takes only its own items.
				int index = anObject == null || editable ? -1 : IndexInModel(anObject);
				if (anObject != null && !editable && index < 0) return;
				changingSelection = true;
				dataModel.setSelectedItem(index < 0 ? anObject : dataModel.getElementAt(index));
				changingSelection = false;
				NotifySelection();
			}
			fireActionEvent();
		}

		private int IndexInModel(object item)
		{
			for (int i = 0; i < dataModel.getSize(); i++)
			{
				if (item.Equals(dataModel.getElementAt(i))) return i;
			}
			return -1;
		}

		public virtual int getSelectedIndex()
		{
			object selected = dataModel.getSelectedItem();
			return selected == null ? -1 : IndexInModel(selected);
		}

		public virtual void setSelectedIndex(int anIndex)
		{
			// With a DefaultComboBoxModel an index below -1 or past the last item gives null here
			// and so clears the selection; Swing's JComboBox throws IllegalArgumentException for
			// it.
			setSelectedItem(anIndex == -1 ? null : dataModel.getElementAt(anIndex));
		}

		public virtual object[] getSelectedObjects()
		{
			object selected = getSelectedItem();
			return selected == null ? new object[0] : new object[] { selected };
		}

		public virtual int getItemCount() => dataModel.getSize();
		public virtual object getItemAt(int index) => dataModel.getElementAt(index);

		/// <summary>
		/// A model that is not a MutableComboBoxModel throws InvalidCastException here and in
		/// removeAllItems; Swing throws a RuntimeException saying the method cannot be used with a
		/// non-mutable model.
		/// </summary>
		public virtual void addItem(object anObject) => ((MutableComboBoxModel)dataModel).addElement(anObject);

		public virtual void removeAllItems()
		{
			MutableComboBoxModel model = (MutableComboBoxModel)dataModel;
			if (model is DefaultComboBoxModel d)
			{
				d.removeAllElements();
			}
			else
			{
				for (int i = model.getSize() - 1; i >= 0; i--) model.removeElementAt(i);
			}
			lastSelection = null;
			if (editable) editor.setItem(null);
		}

		// Tells the item listeners when the model's selection is not the one they last heard of.
		private void NotifySelection()
		{
			object now = dataModel.getSelectedItem();
			if (now == lastSelection) return;
			object old = lastSelection;
			lastSelection = now;
			if (old != null) fireItemStateChanged(new ItemEvent(this, ItemEvent.ITEM_STATE_CHANGED, old, ItemEvent.DESELECTED));
			if (now != null) fireItemStateChanged(new ItemEvent(this, ItemEvent.ITEM_STATE_CHANGED, now, ItemEvent.SELECTED));
		}

		// ---- listeners ----

		public virtual void addItemListener(ItemListener l) { if (l != null) lock (itemListeners) itemListeners.Add(l); }
		public virtual void removeItemListener(ItemListener l) { lock (itemListeners) itemListeners.Remove(l); }
		public virtual ItemListener[] getItemListeners() { lock (itemListeners) return itemListeners.ToArray(); }
		public virtual void addActionListener(ActionListener l) { if (l != null) lock (actionListeners) actionListeners.Add(l); }
		public virtual void removeActionListener(ActionListener l) { lock (actionListeners) actionListeners.Remove(l); }
		public virtual ActionListener[] getActionListeners() { lock (actionListeners) return actionListeners.ToArray(); }
		public virtual void addPopupMenuListener(PopupMenuListener l) { if (l != null) lock (popupListeners) popupListeners.Add(l); }
		public virtual void removePopupMenuListener(PopupMenuListener l) { lock (popupListeners) popupListeners.Remove(l); }
		public virtual PopupMenuListener[] getPopupMenuListeners() { lock (popupListeners) return popupListeners.ToArray(); }

		protected internal virtual void fireItemStateChanged(ItemEvent e)
		{
			ItemListener[] copy = getItemListeners();
			for (int i = copy.Length - 1; i >= 0; i--) copy[i].itemStateChanged(e);
		}

		protected internal virtual void fireActionEvent()
		{
			if (firingActionEvent) return;
			firingActionEvent = true;
			try
			{
				ActionListener[] copy = getActionListeners();
				// Swing stamps the event with the time of the most recent queued event and the
				// modifiers of the event being handled; this stub uses the current time and 0
				// modifiers.
				ActionEvent e = new ActionEvent(this, ActionEvent.ACTION_PERFORMED, getActionCommand(), java.lang.System.currentTimeMillis(), 0);
				for (int i = copy.Length - 1; i >= 0; i--) copy[i].actionPerformed(e);
			}
			finally
			{
				firingActionEvent = false;
			}
		}

		public virtual void firePopupMenuWillBecomeVisible()
		{
			PopupMenuListener[] copy = getPopupMenuListeners();
			PopupMenuEvent e = new PopupMenuEvent(this);
			for (int i = copy.Length - 1; i >= 0; i--) copy[i].popupMenuWillBecomeVisible(e);
		}

		public virtual void firePopupMenuWillBecomeInvisible()
		{
			PopupMenuListener[] copy = getPopupMenuListeners();
			PopupMenuEvent e = new PopupMenuEvent(this);
			for (int i = copy.Length - 1; i >= 0; i--) copy[i].popupMenuWillBecomeInvisible(e);
		}

		public virtual bool isPopupVisible() => popupVisible;

		// The drop-down: a popup menu holding a list of the items below the combo box; choosing a row in it
		// selects that item and closes the popup, as the look and feel's combo popup does.
		private JPopupMenu popupMenu;
		private JList popupList;

		public virtual void setPopupVisible(bool v)
		{
			if (v == popupVisible) return;
			if (v)
			{
				firePopupMenuWillBecomeVisible();
				popupVisible = true;
				if (isShowing())
				{
					popupList = new JList(dataModel);
					popupList.setCellRenderer(renderer);
					popupList.setSelectionMode(ListSelectionModel.SINGLE_SELECTION);
					popupList.setVisibleRowCount(System.Math.Min(maximumRowCount, System.Math.Max(1, dataModel.getSize())));
					int selected = getSelectedIndex();
					if (selected >= 0) popupList.setSelectedIndex(selected);
					popupList.addListSelectionListener(new PopupChooser(this));
					popupMenu = new JPopupMenu();
					popupMenu.setLayout(new BorderLayout());
					popupMenu.add(new JScrollPane(popupList), BorderLayout.CENTER);
					popupMenu.setPreferredSize(new Dimension(System.Math.Max(getWidth(), popupList.getPreferredScrollableViewportSize().width), popupList.getPreferredScrollableViewportSize().height + 4));
					popupMenu.show(this, 0, getHeight());
				}
			}
			else
			{
				firePopupMenuWillBecomeInvisible();
				popupVisible = false;
				JPopupMenu menu = popupMenu;
				JList list = popupList;
				popupMenu = null;
				popupList = null;
				menu?.setVisible(false);
				list?.setModel(new DefaultListModel());
			}
			repaint();
		}

		private sealed class PopupChooser : java.lang.Object, ListSelectionListener
		{
			private readonly JComboBox combo;
			internal PopupChooser(JComboBox combo) { this.combo = combo; }

			public void valueChanged(ListSelectionEvent e)
			{
				JList list = combo.popupList;
				if (list == null || e.getValueIsAdjusting()) return;
				int index = list.getSelectedIndex();
				if (index < 0) return;
				combo.setPopupVisible(false);
				if (index != combo.getSelectedIndex() || combo.editable) combo.setSelectedIndex(index);
			}
		}

		protected internal override void processMouseEvent(MouseEvent e)
		{
			if (e.getID() == MouseEvent.MOUSE_PRESSED && isEnabled() && SwingUtilities.isLeftMouseButton(e) && !editable)
			{
				if (isRequestFocusEnabled()) requestFocus();
				setPopupVisible(!isPopupVisible());
			}
			base.processMouseEvent(e);
		}

		public virtual void showPopup() => setPopupVisible(true);

		// The editor's Enter: the typed text becomes the selected item.
		public virtual void actionPerformed(ActionEvent e)
		{
			// Swing acts only when the event's source is the editor or its component; this stub
			// takes the editor's item for any action event passed in.
			object newItem = getEditor().getItem();
			setPopupVisible(false);
			getModel().setSelectedItem(newItem);
			string oldCommand = getActionCommand();
			setActionCommand("comboBoxEdited");
			fireActionEvent();
			setActionCommand(oldCommand);
		}

		public virtual void contentsChanged(ListDataEvent e)
		{
			if (lastSelection == null || !lastSelection.Equals(dataModel.getSelectedItem()))
			{
				NotifySelection();
				if (!changingSelection) fireActionEvent();
			}
			if (editor != null) editor.setItem(dataModel.getSelectedItem());
			repaint();
		}

		public virtual void intervalAdded(ListDataEvent e)
		{
			NotifySelection();
			revalidate();
			repaint();
		}

		public virtual void intervalRemoved(ListDataEvent e) => contentsChanged(e);

		public override void setEnabled(bool b)
		{
			base.setEnabled(b);
			editor?.getEditorComponent().setEnabled(b);
		}

		public override Dimension getPreferredSize()
		{
			if (isPreferredSizeSet()) return base.getPreferredSize();
			int w = 0;
			int h = javax.swing.plaf.basic.TextMeasure.Height(javax.swing.plaf.basic.TextMeasure.Metrics(this));
			JList list = new JList();
			for (int i = -1; i < dataModel.getSize(); i++)
			{
				object v = i < 0 ? prototypeDisplayValue : dataModel.getElementAt(i);
				if (i < 0 && v == null) continue;
				Component c = renderer?.getListCellRendererComponent(list, v, i, false, false);
				Dimension d = c?.getPreferredSize() ?? new Dimension(0, 0);
				w = System.Math.Max(w, d.width);
				h = System.Math.Max(h, d.height);
				if (i < 0) break;
			}
			if (editable && editor != null)
			{
				Dimension ed = editor.getEditorComponent().getPreferredSize();
				w = System.Math.Max(w, ed.width);
				h = System.Math.Max(h, ed.height);
			}
			Insets insets = getInsets();
			return new Dimension(w + 20 + insets.left + insets.right, h + 4 + insets.top + insets.bottom);
		}

		internal override string PictureText()
		{
			if (editable) return null;
			object selected = getSelectedItem();
			Component c = renderer?.getListCellRendererComponent(new JList(), selected, -1, false, false);
			return (c != null ? RendererText.Of(c) : selected?.ToString() ?? "") + " v";
		}
	}
}
