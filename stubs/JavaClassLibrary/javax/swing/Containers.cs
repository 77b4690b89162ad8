// Stand-in for IKVM's Java class library (javax.swing containers: JPanel, Box, BoxLayout, JSeparator, JToolBar,
// JSplitPane, JTabbedPane, JProgressBar, JPopupMenu): headless, so layouts give children plain non-zero bounds
// from their preferred sizes, and selection/visibility changes fire the listeners Swing fires.
using System.Collections.Generic;
using java.awt;
using java.awt.@event;
using javax.swing.@event;
using javax.swing.plaf;
using static javax.swing.SwingConstants.__Fields;

namespace javax.swing
{
	public class JPanel : JComponent
	{
		public JPanel(LayoutManager layout, bool isDoubleBuffered)
		{
			setLayout(layout);
			setDoubleBuffered(isDoubleBuffered);
			setOpaque(true);
		}

		public JPanel(LayoutManager layout) : this(layout, true) { }
		public JPanel(bool isDoubleBuffered) : this(new FlowLayout(), isDoubleBuffered) { }
		public JPanel() : this(new FlowLayout(), true) { }

		protected JPanel(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : this() { }

		public override string getUIClassID() => "PanelUI";

		// IKVM's hidden hook that makes sure JPanel's class is initialised; the project's CloseGlyphPanel calls it from its
		// static constructor. Nothing is left to initialise here.
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public static void __n3f1040d18b54b1c2cd1e4b5e()
		{
		}
	}

	public class BoxLayout : java.lang.Object, LayoutManager2, java.io.Serializable
	{
		public const int X_AXIS = 0;
		public const int Y_AXIS = 1;
		public const int LINE_AXIS = 2;
		public const int PAGE_AXIS = 3;

		private readonly int axis;

		/// <summary>
		/// The target is not kept here, and neither this constructor nor any later call checks it;
		/// Swing's BoxLayout throws AWTError for an axis other than the four constants, and again
		/// when it is asked to size or lay out a container other than its target.
		/// </summary>
		public BoxLayout(Container target, int axis)
		{
			this.axis = axis;
		}

		protected BoxLayout(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
		}

		private bool Horizontal(Container c)
		{
			if (axis == X_AXIS) return true;
			if (axis == Y_AXIS) return false;
			ComponentOrientation o = c.getComponentOrientation();
			bool horizontalText = o == null || o.isHorizontal();
			return axis == LINE_AXIS ? horizontalText : !horizontalText;
		}

		public virtual void addLayoutComponent(string name, Component comp)
		{
			invalidateLayout(comp.getParent());
		}

		public virtual void addLayoutComponent(Component comp, object constraints)
		{
			invalidateLayout(comp.getParent());
		}

		public virtual void removeLayoutComponent(Component comp)
		{
			invalidateLayout(comp.getParent());
		}

		public virtual void invalidateLayout(Container target) { }

		/// <summary>
		/// Across the axis this takes the largest visible child plus insets; Swing's BoxLayout
		/// combines the children by their alignments there, so children with different alignments
		/// can need more cross-axis room in Swing than this gives.
		/// </summary>
		private Dimension Sum(Container parent, System.Func<Component, Dimension> size)
		{
			bool horizontal = Horizontal(parent);
			long along = 0;
			int across = 0;
			foreach (Component c in parent.getComponents())
			{
				if (!c.isVisible()) continue;
				Dimension d = size(c);
				along += horizontal ? d.width : d.height;
				across = System.Math.Max(across, horizontal ? d.height : d.width);
			}
			Insets insets = parent.getInsets();
			int a = (int)System.Math.Min(int.MaxValue, along);
			return horizontal
				? new Dimension(Add(a, insets.left + insets.right), Add(across, insets.top + insets.bottom))
				: new Dimension(Add(across, insets.left + insets.right), Add(a, insets.top + insets.bottom));
		}

		private static int Add(int a, int b) => (int)System.Math.Min(int.MaxValue, (long)a + b);

		public virtual Dimension preferredLayoutSize(Container target) => Sum(target, c => c.getPreferredSize());

		public virtual Dimension minimumLayoutSize(Container target) => Sum(target, c => c.getMinimumSize());

		public virtual Dimension maximumLayoutSize(Container target) => Sum(target, c => c.getMaximumSize());

		/// <summary>
		/// Both alignments are fixed at the centre here; Swing's BoxLayout gives 0.5 only along its
		/// own axis and derives the cross-axis alignment from its children's alignments.
		/// </summary>
		public virtual float getLayoutAlignmentX(Container target) => 0.5f;

		public virtual float getLayoutAlignmentY(Container target) => 0.5f;

		public virtual void layoutContainer(Container target)
		{
			bool horizontal = Horizontal(target);
			Insets insets = target.getInsets();
			int availAlong = horizontal ? target.getWidth() - insets.left - insets.right : target.getHeight() - insets.top - insets.bottom;
			int availAcross = horizontal ? target.getHeight() - insets.top - insets.bottom : target.getWidth() - insets.left - insets.right;
			List<Component> comps = new List<Component>();
			foreach (Component c in target.getComponents())
			{
				if (c.isVisible()) comps.Add(c);
			}
			int n = comps.Count;
			long[] sizes = new long[n];
			long[] mins = new long[n];
			long[] maxs = new long[n];
			long totalPref = 0;
			for (int i = 0; i < n; i++)
			{
				Dimension p = comps[i].getPreferredSize();
				Dimension mn = comps[i].getMinimumSize();
				Dimension mx = comps[i].getMaximumSize();
				sizes[i] = horizontal ? p.width : p.height;
				mins[i] = System.Math.Min(sizes[i], horizontal ? mn.width : mn.height);
				maxs[i] = System.Math.Max(sizes[i], horizontal ? mx.width : mx.height);
				totalPref += sizes[i];
			}
			if (availAlong > totalPref)
			{
				long extra = availAlong - totalPref;
				long room = 0;
				for (int i = 0; i < n; i++) room += maxs[i] - sizes[i];
				if (room > 0)
				{
					long given = System.Math.Min(extra, room);
					for (int i = 0; i < n; i++)
					{
						sizes[i] += (long)((double)given * (maxs[i] - sizes[i]) / room);
					}
				}
			}
			else if (availAlong < totalPref)
			{
				long shortage = totalPref - availAlong;
				long room = 0;
				for (int i = 0; i < n; i++) room += sizes[i] - mins[i];
				if (room > 0)
				{
					long taken = System.Math.Min(shortage, room);
					for (int i = 0; i < n; i++)
					{
						sizes[i] -= (long)((double)taken * (sizes[i] - mins[i]) / room);
					}
				}
			}
			long pos = horizontal ? insets.left : insets.top;
			for (int i = 0; i < n; i++)
			{
				Component c = comps[i];
				Dimension mx = c.getMaximumSize();
				Dimension mn = c.getMinimumSize();
				int maxAcross = horizontal ? mx.height : mx.width;
				int minAcross = horizontal ? mn.height : mn.width;
				int across = System.Math.Max(System.Math.Min(availAcross, maxAcross), System.Math.Min(minAcross, availAcross));
				// A child whose cross size comes out as 0 or less is stretched to the whole cross
				// extent, and to at least 1 pixel, so it still gets non-zero bounds. For example,
				// horizontal glue in a 20-pixel-high horizontal box has a maximum height of 0, so
				// it comes out 20 pixels high here, where Swing would give it a height of 0.
				if (across <= 0) across = System.Math.Max(1, availAcross);
				float align = horizontal ? c.getAlignmentY() : c.getAlignmentX();
				int offset = (int)((availAcross - across) * align);
				int along = (int)System.Math.Min(int.MaxValue, sizes[i]);
				if (horizontal)
				{
					c.setBounds((int)pos, insets.top + offset, along, across);
				}
				else
				{
					c.setBounds(insets.left + offset, (int)pos, across, along);
				}
				pos += along;
			}
		}
	}

	public class Box : JComponent
	{

		public static Component createRigidArea(Dimension d) => new Filler(d, d, d);
		public static Component createHorizontalGlue() => new Filler(new Dimension(0, 0), new Dimension(0, 0), new Dimension(short.MaxValue, 0));

		public class Filler : JComponent
		{
			public Filler(Dimension min, Dimension pref, Dimension max)
			{
				setMinimumSize(min);
				setPreferredSize(pref);
				setMaximumSize(max);
			}

		}
	}

	public class JSeparator : JComponent, SwingConstants
	{
		private int orientation;

		public JSeparator() : this(HORIZONTAL) { }

		/// <summary>
		/// Swing's JSeparator throws IllegalArgumentException for an orientation other than
		/// HORIZONTAL or VERTICAL; neither this constructor nor setOrientation checks the value,
		/// and anything but VERTICAL is sized as horizontal.
		/// </summary>
		public JSeparator(int orientation)
		{
			this.orientation = orientation;
			setFocusable(false);
		}

		public virtual int getOrientation() => orientation;

		public virtual void setOrientation(int orientation)
		{
			int old = this.orientation;
			this.orientation = orientation;
			firePropertyChange("orientation", old, orientation);
			revalidate();
		}

		public override Dimension getPreferredSize()
		{
			if (isPreferredSizeSet()) return base.getPreferredSize();
			return orientation == VERTICAL ? new Dimension(2, 0) : new Dimension(0, 2);
		}

		public override Dimension getMaximumSize()
		{
			if (isMaximumSizeSet()) return base.getMaximumSize();
			return orientation == VERTICAL ? new Dimension(2, short.MaxValue) : new Dimension(short.MaxValue, 2);
		}

		public override Dimension getMinimumSize() => isMinimumSizeSet() ? base.getMinimumSize() : getPreferredSize();

		public override string getUIClassID() => "SeparatorUI";
	}

	public class JToolBar : JComponent, SwingConstants
	{
		private int orientation;
		private bool floatable = true;
		private bool rollover;
		private bool borderPainted = true;
		private Insets margin;

		public JToolBar() : this(HORIZONTAL) { }
		public JToolBar(int orientation) : this(null, orientation) { }
		public JToolBar(string name) : this(name, HORIZONTAL) { }

		/// <summary>
		/// This stub accepts any orientation, here and in setOrientation; Swing's JToolBar throws
		/// IllegalArgumentException for anything but HORIZONTAL or VERTICAL. Any value other than
		/// VERTICAL gets a LINE_AXIS box layout.
		/// </summary>
		public JToolBar(string name, int orientation)
		{
			setName(name);
			this.orientation = orientation;
			setLayout(new BoxLayout(this, orientation == VERTICAL ? BoxLayout.PAGE_AXIS : BoxLayout.LINE_AXIS));
		}

		protected JToolBar(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : this() { }

		public override string getUIClassID() => "ToolBarUI";

		public virtual JButton add(Action a)
		{
			JButton b = createActionComponent(a);
			b.setAction(a);
			add((Component)b);
			return b;
		}

		protected internal virtual JButton createActionComponent(Action a)
		{
			JButton b = new JButton();
			if (a != null && (a.getValue(Action.SMALL_ICON) != null || a.getValue("SwingLargeIconKey") != null))
			{
				b.setHideActionText(true);
			}
			b.setHorizontalTextPosition(CENTER);
			b.setVerticalTextPosition(BOTTOM);
			return b;
		}

		public virtual int getOrientation() => orientation;

		public virtual void setOrientation(int o)
		{
			int old = orientation;
			if (old == o) return;
			orientation = o;
			if (getLayout() is BoxLayout) setLayout(new BoxLayout(this, o == VERTICAL ? BoxLayout.PAGE_AXIS : BoxLayout.LINE_AXIS));
			firePropertyChange("orientation", old, o);
			revalidate();
		}

		public virtual void setFloatable(bool b) { bool old = floatable; floatable = b; firePropertyChange("floatable", old, b); }
		public virtual bool isRollover() => rollover;
		public virtual void setRollover(bool b) { bool old = rollover; rollover = b; firePropertyChange("JToolBar.isRollover", old, b); }
		public virtual void setBorderPainted(bool b) { bool old = borderPainted; borderPainted = b; firePropertyChange("borderPainted", old, b); }
		public virtual void setMargin(Insets m) { Insets old = margin; margin = m; firePropertyChange("margin", old, m); }

		public class Separator : JSeparator
		{
			private Dimension separatorSize;

			public Separator() : this(null) { }

			public Separator(Dimension size) : base(HORIZONTAL)
			{
				setSeparatorSize(size);
			}

			public virtual void setSeparatorSize(Dimension size)
			{
				separatorSize = size ?? new Dimension(10, 10);
				revalidate();
			}

			public override Dimension getPreferredSize() => isPreferredSizeSet() ? base.getPreferredSize() : new Dimension(separatorSize.width, separatorSize.height);
			public override Dimension getMinimumSize() => isMinimumSizeSet() ? base.getMinimumSize() : getPreferredSize();
			public override Dimension getMaximumSize() => isMaximumSizeSet() ? base.getMaximumSize() : getPreferredSize();
			public override string getUIClassID() => "ToolBarSeparatorUI";
		}
	}

	public class JSplitPane : JComponent
	{
		public const int VERTICAL_SPLIT = 0;
		public const int HORIZONTAL_SPLIT = 1;
		public const string LEFT = "left";
		public const string RIGHT = "right";
		public const string TOP = "top";
		public const string BOTTOM = "bottom";
		public const string DIVIDER_LOCATION_PROPERTY = "dividerLocation";
		public const string DIVIDER_SIZE_PROPERTY = "dividerSize";
		public const string ONE_TOUCH_EXPANDABLE_PROPERTY = "oneTouchExpandable";
		public const string ORIENTATION_PROPERTY = "orientation";

		protected internal int orientation;
		protected internal Component leftComponent;
		protected internal Component rightComponent;
		protected internal int dividerSize = 8;
		protected internal bool oneTouchExpandable;
		private int dividerLocation = -1;

		public JSplitPane(int orientation, Component left, Component right)
		{
			// This stub accepts any orientation, here and in setOrientation, and lays out every
			// value but VERTICAL_SPLIT side by side; Swing's JSplitPane throws
			// IllegalArgumentException for an orientation other than VERTICAL_SPLIT or
			// HORIZONTAL_SPLIT.
			this.orientation = orientation;
			setLayout(new SplitLayout(this));
			if (left != null) setLeftComponent(left);
			if (right != null) setRightComponent(right);
		}

		public override string getUIClassID() => "SplitPaneUI";

		public virtual void setLeftComponent(Component comp)
		{
			if (comp == null)
			{
				if (leftComponent != null)
				{
					remove(leftComponent);
					leftComponent = null;
				}
			}
			else
			{
				add(comp, LEFT);
			}
		}

		public virtual void setRightComponent(Component comp)
		{
			if (comp == null)
			{
				if (rightComponent != null)
				{
					remove(rightComponent);
					rightComponent = null;
				}
			}
			else
			{
				add(comp, RIGHT);
			}
		}

		protected internal override void addImpl(Component comp, object constraints, int index)
		{
			string where = constraints as string;
			if (where == null)
			{
				where = leftComponent == null ? LEFT : (rightComponent == null ? RIGHT : null);
			}
			if (where == LEFT || where == TOP)
			{
				if (leftComponent != null && leftComponent != comp) remove(leftComponent);
				leftComponent = comp;
			}
			else if (where == RIGHT || where == BOTTOM)
			{
				if (rightComponent != null && rightComponent != comp) remove(rightComponent);
				rightComponent = comp;
			}
			base.addImpl(comp, where, index);
			revalidate();
			repaint();
		}

		public override void remove(Component comp)
		{
			if (comp == leftComponent) leftComponent = null;
			else if (comp == rightComponent) rightComponent = null;
			base.remove(comp);
			revalidate();
			repaint();
		}

		public override void removeAll()
		{
			leftComponent = rightComponent = null;
			base.removeAll();
			revalidate();
			repaint();
		}

		public virtual int getOrientation() => orientation;

		public virtual void setOrientation(int o)
		{
			int old = orientation;
			orientation = o;
			firePropertyChange(ORIENTATION_PROPERTY, old, o);
			revalidate();
		}

		public virtual void setDividerSize(int newSize) { int old = dividerSize; dividerSize = newSize; firePropertyChange(DIVIDER_SIZE_PROPERTY, old, newSize); revalidate(); }
		public virtual void setOneTouchExpandable(bool b) { bool old = oneTouchExpandable; oneTouchExpandable = b; firePropertyChange(ONE_TOUCH_EXPANDABLE_PROPERTY, old, b); }

		public virtual int getDividerLocation() => dividerLocation;

		public virtual void setDividerLocation(int location)
		{
			int old = dividerLocation;
			dividerLocation = location;
			firePropertyChange(DIVIDER_LOCATION_PROPERTY, old, location);
			revalidate();
			repaint();
		}

		public virtual void setDividerLocation(double proportionalLocation)
		{
			// Swing throws IllegalArgumentException for a proportion below 0.0 or above 1.0, but
			// this stub takes any value. With the pane 0 pixels across, as before its first
			// layout, the result is negative. For example, 0.5 with the default divider size gives
			// (0 - 8) * 0.5 = -4. The layout treats a negative location as unset and moves the
			// divider to the left component's preferred size.
			int extent = orientation == VERTICAL_SPLIT ? getHeight() : getWidth();
			setDividerLocation((int)((extent - dividerSize) * proportionalLocation));
		}

		public virtual void resetToPreferredSizes()
		{
			// The divider location is worked out here from the left component alone; Swing's
			// JSplitPane hands resetToPreferredSizes to its UI, and does nothing when there is no
			// UI.
			Insets i = getInsets();
			if (leftComponent == null || !leftComponent.isVisible())
			{
				setDividerLocation(orientation == VERTICAL_SPLIT ? i.top : i.left);
				return;
			}
			Dimension p = leftComponent.getPreferredSize();
			setDividerLocation(orientation == VERTICAL_SPLIT ? i.top + p.height : i.left + p.width);
		}

		private sealed class SplitLayout : java.lang.Object, LayoutManager2
		{
			private readonly JSplitPane pane;

			internal SplitLayout(JSplitPane pane)
			{
				this.pane = pane;
			}

			public void addLayoutComponent(string name, Component comp) { }
			public void addLayoutComponent(Component comp, object constraints) { }
			public void removeLayoutComponent(Component comp) { }
			public void invalidateLayout(Container target) { }
			public float getLayoutAlignmentX(Container target) => 0.5f;
			public float getLayoutAlignmentY(Container target) => 0.5f;
			public Dimension maximumLayoutSize(Container target) => new Dimension(int.MaxValue, int.MaxValue);

			private Dimension Size(System.Func<Component, Dimension> size)
			{
				bool vertical = pane.orientation == VERTICAL_SPLIT;
				int along = pane.dividerSize;
				int across = 0;
				foreach (Component c in new[] { pane.leftComponent, pane.rightComponent })
				{
					if (c == null || !c.isVisible()) continue;
					Dimension d = size(c);
					along += vertical ? d.height : d.width;
					across = System.Math.Max(across, vertical ? d.width : d.height);
				}
				Insets i = pane.getInsets();
				return vertical ? new Dimension(across + i.left + i.right, along + i.top + i.bottom) : new Dimension(along + i.left + i.right, across + i.top + i.bottom);
			}

			public Dimension preferredLayoutSize(Container parent) => Size(c => c.getPreferredSize());
			public Dimension minimumLayoutSize(Container parent) => Size(c => c.getMinimumSize());

			public void layoutContainer(Container parent)
			{
				bool vertical = pane.orientation == VERTICAL_SPLIT;
				Insets i = pane.getInsets();
				int start = vertical ? i.top : i.left;
				int extent = vertical ? pane.getHeight() - i.top - i.bottom : pane.getWidth() - i.left - i.right;
				int across = vertical ? pane.getWidth() - i.left - i.right : pane.getHeight() - i.top - i.bottom;
				Component left = pane.leftComponent != null && pane.leftComponent.isVisible() ? pane.leftComponent : null;
				Component right = pane.rightComponent != null && pane.rightComponent.isVisible() ? pane.rightComponent : null;
				int divider = pane.dividerLocation;
				if (left == null) divider = start - pane.dividerSize;
				else if (right == null) divider = start + extent;
				else if (divider < 0)
				{
					Dimension p = left.getPreferredSize();
					divider = start + (vertical ? p.height : p.width);
					pane.dividerLocation = divider;
				}
				divider = System.Math.Min(divider, start + extent);
				if (left != null)
				{
					int size = System.Math.Max(0, divider - start);
					if (vertical) left.setBounds(i.left, start, across, size);
					else left.setBounds(start, i.top, size, across);
				}
				if (right != null)
				{
					int rs = System.Math.Max(0, divider + pane.dividerSize);
					int size = System.Math.Max(0, start + extent - rs);
					if (vertical) right.setBounds(i.left, rs, across, size);
					else right.setBounds(rs, i.top, size, across);
				}
			}
		}
	}

	public interface SingleSelectionModel
	{
		int getSelectedIndex();
		void setSelectedIndex(int index);
		void clearSelection();
		bool isSelected();
		void addChangeListener(ChangeListener listener);
		void removeChangeListener(ChangeListener listener);
	}

	public class DefaultSingleSelectionModel : java.lang.Object, SingleSelectionModel, java.io.Serializable
	{
		private int index = -1;
		private readonly List<ChangeListener> listeners = new List<ChangeListener>();

		public virtual int getSelectedIndex() => index;

		public virtual void setSelectedIndex(int index)
		{
			if (this.index != index)
			{
				this.index = index;
				fireStateChanged();
			}
		}

		public virtual void clearSelection() => setSelectedIndex(-1);
		public virtual bool isSelected() => index != -1;
		public virtual void addChangeListener(ChangeListener l) { lock (listeners) listeners.Add(l); }
		public virtual void removeChangeListener(ChangeListener l) { lock (listeners) listeners.Remove(l); }
		public virtual ChangeListener[] getChangeListeners() { lock (listeners) return listeners.ToArray(); }

		protected internal virtual void fireStateChanged()
		{
			ChangeListener[] copy = getChangeListeners();
			ChangeEvent e = new ChangeEvent(this);
			for (int i = copy.Length - 1; i >= 0; i--) copy[i].stateChanged(e);
		}
	}

	public class JTabbedPane : JComponent, SwingConstants
	{
		public const int WRAP_TAB_LAYOUT = 0;

		private sealed class Page
		{
			internal string title;
			internal Icon icon;
			internal Component component;
			internal string tip;
			internal bool enabled = true;
		}

		private readonly List<Page> pages = new List<Page>();
		protected internal int tabPlacement = TOP;
		protected internal SingleSelectionModel model;
		private readonly List<ChangeListener> changeListeners = new List<ChangeListener>();
		private readonly ChangeRelay relay;
		// The page component now shown; the others are hidden.
		private Component shown;

		// Headless: tabs are laid out in one row whatever the layout policy.
		public JTabbedPane(int tabPlacement, int tabLayoutPolicy)
		{
			// Neither argument is range-checked; Swing's JTabbedPane throws
			// IllegalArgumentException for an unknown tab placement or tab layout policy.
			relay = new ChangeRelay(this);
			this.tabPlacement = tabPlacement;
			setModel(new DefaultSingleSelectionModel());
			setLayout(new TabbedLayout(this));
			setUI(new javax.swing.plaf.basic.BasicTabbedPaneUI());
		}

		protected JTabbedPane(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : this(TOP, WRAP_TAB_LAYOUT) { }

		public virtual TabbedPaneUI getUI() => (TabbedPaneUI)ui;
		public virtual void setUI(TabbedPaneUI ui) => base.setUI(ui);
		/// <summary>
		/// Empty here, so the BasicTabbedPaneUI set in the constructor stays for good; Swing's
		/// updateUI installs the UI that UIManager names for the current look and feel.
		/// </summary>
		public override void updateUI() { }
		public override string getUIClassID() => "TabbedPaneUI";

		public virtual SingleSelectionModel getModel() => model;

		public virtual void setModel(SingleSelectionModel model)
		{
			SingleSelectionModel old = this.model;
			old?.removeChangeListener(relay);
			this.model = model;
			model?.addChangeListener(relay);
			firePropertyChange("model", old, model);
			repaint();
		}

		private sealed class ChangeRelay : java.lang.Object, ChangeListener
		{
			private readonly JTabbedPane pane;
			internal ChangeRelay(JTabbedPane pane) { this.pane = pane; }
			public void stateChanged(ChangeEvent e)
			{
				pane.UpdateVisibleComponent();
				pane.fireStateChanged();
			}
		}

		private void UpdateVisibleComponent()
		{
			int index = getSelectedIndex();
			Component selected = index >= 0 && index < pages.Count ? pages[index].component : null;
			if (shown != null && shown != selected && shown.getParent() == this) shown.setVisible(false);
			selected?.setVisible(true);
			shown = selected;
			revalidate();
			repaint();
		}

		public virtual void addChangeListener(ChangeListener l) { if (l != null) lock (changeListeners) changeListeners.Add(l); }
		public virtual void removeChangeListener(ChangeListener l) { lock (changeListeners) changeListeners.Remove(l); }
		public virtual ChangeListener[] getChangeListeners() { lock (changeListeners) return changeListeners.ToArray(); }

		protected internal virtual void fireStateChanged()
		{
			ChangeListener[] copy = getChangeListeners();
			ChangeEvent e = new ChangeEvent(this);
			for (int i = copy.Length - 1; i >= 0; i--) copy[i].stateChanged(e);
		}

		public virtual int getTabPlacement() => tabPlacement;

		public virtual int getSelectedIndex() => model.getSelectedIndex();

		public virtual void setSelectedIndex(int index)
		{
			model.setSelectedIndex(index);
		}

		public virtual Component getSelectedComponent()
		{
			int index = getSelectedIndex();
			return index == -1 ? null : getComponentAt(index);
		}

		public virtual void setSelectedComponent(Component c)
		{
			int index = indexOfComponent(c);
			setSelectedIndex(index);
		}

		public virtual int getTabCount() => pages.Count;

		public virtual void insertTab(string title, Icon icon, Component component, string tip, int index)
		{
			// A component that is already a tab moves to the new place.
			int existing = component == null ? -1 : indexOfComponent(component);
			if (existing != -1)
			{
				removeTabAt(existing);
				if (index > existing) index--;
			}
			int selectedIndex = getSelectedIndex();
			pages.Insert(index, new Page { title = title ?? "", icon = icon, component = component, tip = tip });
			if (component != null)
			{
				addImpl(component, null, -1);
				component.setVisible(false);
			}
			if (pages.Count == 1)
			{
				setSelectedIndex(0);
			}
			else if (selectedIndex >= index)
			{
				// The selected page keeps its selection at its new index, without a change event.
				SetSelectedIndexQuietly(selectedIndex + 1);
			}
			if (tip != null) ToolTipManager.sharedInstance().registerComponent(this);
			revalidate();
			repaint();
		}

		private void SetSelectedIndexQuietly(int index)
		{
			model.removeChangeListener(relay);
			model.setSelectedIndex(index);
			model.addChangeListener(relay);
		}

		public virtual void addTab(string title, Icon icon, Component component, string tip) => insertTab(title, icon, component, tip, pages.Count);
		public virtual void addTab(string title, Icon icon, Component component) => insertTab(title, icon, component, null, pages.Count);
		public virtual void addTab(string title, Component component) => insertTab(title, null, component, null, pages.Count);

		public override Component add(Component component)
		{
			addTab(component.getName(), component);
			return component;
		}

		public override Component add(string title, Component component)
		{
			addTab(title, component);
			return component;
		}

		public override Component add(Component component, int index)
		{
			insertTab(component.getName(), null, component, null, index == -1 ? getTabCount() : index);
			return component;
		}

		public override void add(Component component, object constraints)
		{
			if (constraints is string s) addTab(s, component);
			else if (constraints is Icon icon) addTab(null, icon, component);
			else add(component);
		}

		public virtual void removeTabAt(int index)
		{
			int selected = getSelectedIndex();
			Component component = pages[index].component;
			pages.RemoveAt(index);
			if (index < selected)
			{
				// The same tab stays selected under its new index.
				SetSelectedIndexQuietly(selected - 1);
			}
			else if (index == selected)
			{
				// The next tab takes the removed one's place; after the last, the one before it.
				if (selected >= pages.Count) setSelectedIndex(pages.Count - 1);
				else
				{
					UpdateVisibleComponent();
					fireStateChanged();
				}
			}
			if (component != null)
			{
				if (component == shown) shown = null;
				// By child index: Container.remove(Component) would land in this class's remove(int), which takes a tab index.
				int child = getComponentZOrder(component);
				if (child >= 0) base.remove(child);
				component.setVisible(true);
			}
			revalidate();
			repaint();
		}

		public override void remove(Component component)
		{
			int index = indexOfComponent(component);
			if (index != -1) removeTabAt(index);
			else base.remove(component);
		}

		public override void remove(int index)
		{
			removeTabAt(index);
		}

		public override void removeAll()
		{
			for (int i = pages.Count - 1; i >= 0; i--) removeTabAt(i);
		}

		public virtual int indexOfComponent(Component component)
		{
			for (int i = 0; i < pages.Count; i++)
			{
				Component c = pages[i].component;
				if ((c != null && c.Equals(component)) || (c == null && component == null)) return i;
			}
			return -1;
		}

		public virtual int indexAtLocation(int x, int y) => getUI()?.tabForCoordinate(this, x, y) ?? -1;

		public virtual string getTitleAt(int index) => pages[index].title;

		public virtual void setTitleAt(int index, string title)
		{
			string old = pages[index].title;
			pages[index].title = title;
			if (old != title) firePropertyChange("indexForTitle", -1, index);
			revalidate();
			repaint();
		}

		public virtual Icon getIconAt(int index) => pages[index].icon;

		public virtual void setToolTipTextAt(int index, string toolTipText)
		{
			pages[index].tip = toolTipText;
			if (toolTipText != null) ToolTipManager.sharedInstance().registerComponent(this);
		}

		public virtual bool isEnabledAt(int index) => pages[index].enabled;

		public virtual Component getComponentAt(int index) => pages[index].component;

		protected internal override void processMouseEvent(MouseEvent e)
		{
			if (e.getID() == MouseEvent.MOUSE_PRESSED && isEnabled() && SwingUtilities.isLeftMouseButton(e))
			{
				int index = indexAtLocation(e.getX(), e.getY());
				if (index >= 0 && isEnabledAt(index))
				{
					if (index == getSelectedIndex()) requestFocus();
					else setSelectedIndex(index);
				}
			}
			base.processMouseEvent(e);
		}

		public virtual Rectangle getBoundsAt(int index) => getUI()?.getTabBounds(this, index);

		public override string getToolTipText(MouseEvent e)
		{
			int index = indexAtLocation(e.getX(), e.getY());
			return index != -1 ? pages[index].tip : base.getToolTipText(e);
		}

		internal override string PictureText()
		{
			if (pages.Count == 0) return null;
			int selected = getSelectedIndex();
			System.Text.StringBuilder sb = new System.Text.StringBuilder("tabs:");
			for (int i = 0; i < pages.Count; i++)
			{
				sb.Append(' ').Append(i == selected ? "<" + pages[i].title + ">" : pages[i].title);
			}
			return sb.ToString();
		}

		private sealed class TabbedLayout : java.lang.Object, LayoutManager
		{
			private readonly JTabbedPane pane;

			internal TabbedLayout(JTabbedPane pane)
			{
				this.pane = pane;
			}

			public void addLayoutComponent(string name, Component comp) { }
			public void removeLayoutComponent(Component comp) { }

			private int TabArea() => pane.ui is javax.swing.plaf.basic.BasicTabbedPaneUI b ? b.TabAreaExtent(pane) : 24;

			private Dimension Size(bool minimum)
			{
				int w = 0;
				int h = 0;
				foreach (Page p in pane.pages)
				{
					if (p.component == null) continue;
					Dimension d = minimum ? p.component.getMinimumSize() : p.component.getPreferredSize();
					w = System.Math.Max(w, d.width);
					h = System.Math.Max(h, d.height);
				}
				Insets i = pane.getInsets();
				int tabArea = TabArea();
				bool side = pane.tabPlacement == LEFT || pane.tabPlacement == RIGHT;
				int tabsAlong = 0;
				for (int t = 0; t < pane.pages.Count; t++)
				{
					Rectangle r = pane.getBoundsAt(t);
					if (r != null) tabsAlong += side ? r.height : r.width;
				}
				if (side) return new Dimension(w + tabArea + i.left + i.right + 4, System.Math.Max(h, tabsAlong) + i.top + i.bottom + 4);
				return new Dimension(System.Math.Max(w, tabsAlong) + i.left + i.right + 4, h + tabArea + i.top + i.bottom + 4);
			}

			public Dimension preferredLayoutSize(Container parent) => Size(false);
			public Dimension minimumLayoutSize(Container parent) => Size(true);

			public void layoutContainer(Container parent)
			{
				Insets i = pane.getInsets();
				int tabArea = pane.pages.Count > 0 ? TabArea() : 0;
				int x = i.left + 2;
				int y = i.top + 2;
				int w = pane.getWidth() - i.left - i.right - 4;
				int h = pane.getHeight() - i.top - i.bottom - 4;
				switch (pane.tabPlacement)
				{
					case LEFT: x += tabArea; w -= tabArea; break;
					case RIGHT: w -= tabArea; break;
					case BOTTOM: h -= tabArea; break;
					default: y += tabArea; h -= tabArea; break;
				}
				int selected = pane.getSelectedIndex();
				for (int t = 0; t < pane.pages.Count; t++)
				{
					Component c = pane.pages[t].component;
					if (c == null) continue;
					if (t == selected)
					{
						c.setBounds(x, y, System.Math.Max(0, w), System.Math.Max(0, h));
					}
				}
			}
		}
	}

	public interface BoundedRangeModel
	{
		int getMinimum();
		void setMinimum(int newMinimum);
		int getMaximum();
		void setMaximum(int newMaximum);
		int getValue();
		void setValue(int newValue);
		void setValueIsAdjusting(bool b);
		bool getValueIsAdjusting();
		int getExtent();
		void setExtent(int newExtent);
		void setRangeProperties(int value, int extent, int min, int max, bool adjusting);
		void addChangeListener(ChangeListener x);
		void removeChangeListener(ChangeListener x);
	}

	public class DefaultBoundedRangeModel : java.lang.Object, BoundedRangeModel, java.io.Serializable
	{
		private int value;
		private int extent;
		private int min;
		private int max = 100;
		private bool isAdjusting;
		private readonly List<ChangeListener> listeners = new List<ChangeListener>();

		public DefaultBoundedRangeModel()
		{
		}

		public DefaultBoundedRangeModel(int value, int extent, int min, int max)
		{
			// The arguments are stored as given. Swing's DefaultBoundedRangeModel throws
			// IllegalArgumentException unless min <= value <= value + extent <= max, so an
			// inconsistent model can exist here until its first setter runs.
			this.value = value;
			this.extent = extent;
			this.min = min;
			this.max = max;
		}

		public virtual int getValue() => value;
		public virtual int getExtent() => extent;
		public virtual int getMinimum() => min;
		public virtual int getMaximum() => max;
		public virtual bool getValueIsAdjusting() => isAdjusting;

		// Each setter keeps the others as far as it can; Set keeps min <= value <= value + extent <= max.
		public virtual void setValue(int n) => Set(System.Math.Max(min, System.Math.Min(n, max - extent)), extent, min, max, isAdjusting);
		public virtual void setExtent(int n) => Set(value, n, min, max, isAdjusting);
		public virtual void setMinimum(int n) => Set(value, extent, n, System.Math.Max(n, max), isAdjusting);

		public virtual void setMaximum(int n)
		{
			// The extent is kept where it fits; the value moves down to make room for it.
			int newMin = System.Math.Min(n, min);
			int newExtent = System.Math.Min(extent, n - newMin);
			Set(System.Math.Min(value, n - newExtent), newExtent, newMin, n, isAdjusting);
		}

		public virtual void setValueIsAdjusting(bool b) => Set(value, extent, min, max, b);
		public virtual void setRangeProperties(int newValue, int newExtent, int newMin, int newMax, bool adjusting) => Set(newValue, newExtent, newMin, newMax, adjusting);

		private void Set(int newValue, int newExtent, int newMin, int newMax, bool adjusting)
		{
			// The range is handled differently from Swing here. This stub raises a maximum below
			// the minimum and pulls the value into the range. Swing's setRangeProperties lowers
			// the minimum to the maximum and then widens the range to take in the value. For
			// example, (value 150, extent 0, min 0, max 100) gives value 100 and max 100 here, but
			// value 150 and max 150 in Swing.
			newMax = System.Math.Max(newMax, newMin);
			newValue = System.Math.Max(newMin, System.Math.Min(newValue, newMax));
			newExtent = System.Math.Max(0, System.Math.Min(newExtent, newMax - newValue));
			if (newValue == value && newExtent == extent && newMin == min && newMax == max && adjusting == isAdjusting) return;
			value = newValue;
			extent = newExtent;
			min = newMin;
			max = newMax;
			isAdjusting = adjusting;
			fireStateChanged();
		}

		public virtual void addChangeListener(ChangeListener l) { lock (listeners) listeners.Add(l); }
		public virtual void removeChangeListener(ChangeListener l) { lock (listeners) listeners.Remove(l); }
		public virtual ChangeListener[] getChangeListeners() { lock (listeners) return listeners.ToArray(); }

		protected internal virtual void fireStateChanged()
		{
			ChangeListener[] copy = getChangeListeners();
			ChangeEvent e = new ChangeEvent(this);
			for (int i = copy.Length - 1; i >= 0; i--) copy[i].stateChanged(e);
		}

		public override string toString() => GetType().FullName + "[value=" + value + ", extent=" + extent + ", min=" + min + ", max=" + max + ", adj=" + isAdjusting + "]";
	}

	public class JProgressBar : JComponent, SwingConstants
	{
		protected internal BoundedRangeModel model;
		protected internal int orientation;
		protected internal bool paintString;
		protected internal string progressString;
		private readonly List<ChangeListener> listeners = new List<ChangeListener>();
		private readonly ProgressRelay relay;

		public JProgressBar() : this(HORIZONTAL, 0, 100) { }

		public JProgressBar(int orient, int min, int max)
		{
			relay = new ProgressRelay(this);
			// The orientation is stored unchecked, here and in setOrientation; Swing's
			// JProgressBar throws IllegalArgumentException for anything but HORIZONTAL or
			// VERTICAL.
			orientation = orient;
			setModel(new DefaultBoundedRangeModel(min, 0, min, max));
		}

		private sealed class ProgressRelay : java.lang.Object, ChangeListener
		{
			private readonly JProgressBar bar;
			internal ProgressRelay(JProgressBar bar) { this.bar = bar; }
			public void stateChanged(ChangeEvent e) { bar.fireStateChanged(); bar.repaint(); }
		}

		public virtual BoundedRangeModel getModel() => model;

		public virtual void setModel(BoundedRangeModel newModel)
		{
			BoundedRangeModel old = model;
			old?.removeChangeListener(relay);
			model = newModel;
			newModel?.addChangeListener(relay);
			firePropertyChange("model", old, newModel);
		}

		public virtual int getValue() => model.getValue();
		public virtual void setValue(int n) => model.setValue(n);
		public virtual int getMinimum() => model.getMinimum();
		public virtual void setMinimum(int n) => model.setMinimum(n);
		public virtual int getMaximum() => model.getMaximum();
		public virtual void setMaximum(int n) => model.setMaximum(n);
		public virtual int getOrientation() => orientation;
		public virtual void setOrientation(int o) { int old = orientation; orientation = o; firePropertyChange("orientation", old, o); }

		public virtual double getPercentComplete()
		{
			long span = (long)model.getMaximum() - model.getMinimum();
			// An empty range gives 0 here; Swing's JProgressBar divides regardless, so a minimum
			// equal to the maximum gives NaN there.
			return span == 0 ? 0 : (double)((long)model.getValue() - model.getMinimum()) / span;
		}

		/// <summary>
		/// The percentage is truncated here and has no locale formatting, so 0.996 shows as "99%".
		/// Swing's JProgressBar formats the fraction with the locale's percent NumberFormat, which
		/// rounds it to "100%".
		/// </summary>
		public virtual string getString() => progressString ?? ((int)(getPercentComplete() * 100)) + "%";

		public virtual void addChangeListener(ChangeListener l) { lock (listeners) listeners.Add(l); }
		public virtual void removeChangeListener(ChangeListener l) { lock (listeners) listeners.Remove(l); }

		protected internal virtual void fireStateChanged()
		{
			ChangeListener[] copy;
			lock (listeners) copy = listeners.ToArray();
			ChangeEvent e = new ChangeEvent(this);
			for (int i = copy.Length - 1; i >= 0; i--) copy[i].stateChanged(e);
		}

		public override Dimension getPreferredSize()
		{
			if (isPreferredSizeSet()) return base.getPreferredSize();
			return orientation == VERTICAL ? new Dimension(12, 146) : new Dimension(146, 12);
		}

		internal override string PictureText() => paintString ? getString() : null;
	}

	public class JPopupMenu : JComponent, MenuElement
	{
		private Component invoker;
		private bool shown;
		private JWindow popupWindow;
		private string label;
		private readonly List<PopupMenuListener> popupListeners = new List<PopupMenuListener>();
		private int desiredX;
		private int desiredY;

		public JPopupMenu() : this(null) { }

		public JPopupMenu(string label)
		{
			this.label = label;
			setLayout(new BoxLayout(this, BoxLayout.Y_AXIS));
			setFocusable(false);
			base.setVisible(false);
		}

		protected JPopupMenu(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : this() { }

		public override string getUIClassID() => "PopupMenuUI";

		public virtual JMenuItem add(JMenuItem menuItem)
		{
			base.add(menuItem);
			return menuItem;
		}

		public virtual JMenuItem add(string s) => add(new JMenuItem(s));

		public virtual JMenuItem add(Action a)
		{
			JMenuItem mi = new JMenuItem();
			mi.setAction(a);
			mi.setHorizontalTextPosition(TRAILING_POS);
			mi.setVerticalTextPosition(CENTER_POS);
			add(mi);
			return mi;
		}

		private const int TRAILING_POS = 11;
		private const int CENTER_POS = 0;

		public virtual void insert(Component component, int index)
		{
			base.add(component, index);
		}

		public virtual void setInvoker(Component invoker) { Component old = this.invoker; this.invoker = invoker; firePropertyChange("invoker", old, invoker); }
		public virtual bool isPopupTrigger(MouseEvent e) => e.isPopupTrigger();

		public virtual void pack()
		{
			if (popupWindow != null) popupWindow.pack();
			else setSize(getPreferredSize());
		}

		public virtual void addPopupMenuListener(PopupMenuListener l) { if (l != null) lock (popupListeners) popupListeners.Add(l); }
		public virtual void removePopupMenuListener(PopupMenuListener l) { lock (popupListeners) popupListeners.Remove(l); }
		public virtual PopupMenuListener[] getPopupMenuListeners() { lock (popupListeners) return popupListeners.ToArray(); }

		protected internal virtual void firePopupMenuWillBecomeVisible()
		{
			PopupMenuListener[] copy = getPopupMenuListeners();
			PopupMenuEvent e = new PopupMenuEvent(this);
			for (int i = copy.Length - 1; i >= 0; i--) copy[i].popupMenuWillBecomeVisible(e);
		}

		protected internal virtual void firePopupMenuWillBecomeInvisible()
		{
			PopupMenuListener[] copy = getPopupMenuListeners();
			PopupMenuEvent e = new PopupMenuEvent(this);
			for (int i = copy.Length - 1; i >= 0; i--) copy[i].popupMenuWillBecomeInvisible(e);
		}

		public virtual void show(Component invoker, int x, int y)
		{
			setInvoker(invoker);
			Point p = new Point(x, y);
			if (invoker != null) SwingUtilities.convertPointToScreen(p, invoker);
			setLocation(p.x, p.y);
			setVisible(true);
		}

		public override void setLocation(int x, int y)
		{
			desiredX = x;
			desiredY = y;
			if (popupWindow != null) popupWindow.setLocation(x, y);
		}

		public override bool isVisible() => shown;

		public override void setVisible(bool b)
		{
			if (b == shown) return;
			if (b)
			{
				firePopupMenuWillBecomeVisible();
				shown = true;
				Window owner = invoker == null ? null : (invoker is Window w ? w : SwingUtilities.getWindowAncestor(invoker));
				popupWindow = new JWindow(owner);
				base.setVisible(true);
				popupWindow.getContentPane().add(this, BorderLayout.CENTER);
				popupWindow.setLocation(desiredX, desiredY);
				popupWindow.pack();
				popupWindow.setVisible(true);
			}
			else
			{
				firePopupMenuWillBecomeInvisible();
				shown = false;
				JWindow window = popupWindow;
				popupWindow = null;
				if (window != null)
				{
					window.setVisible(false);
					window.getContentPane().remove(this);
					window.dispose();
				}
				base.setVisible(false);
			}
			firePropertyChange("visible", !b, b);
		}

		public virtual MenuElement[] getSubElements()
		{
			List<MenuElement> list = new List<MenuElement>();
			foreach (Component c in getComponents())
			{
				if (c is MenuElement m) list.Add(m);
			}
			return list.ToArray();
		}

		public virtual Component getComponent() => this;

		internal override string PictureText() => label;

		public class Separator : JSeparator
		{
			public Separator() : base(HORIZONTAL) { }
			public override string getUIClassID() => "PopupMenuSeparatorUI";
		}
	}

	public interface MenuElement
	{
		MenuElement[] getSubElements();
		Component getComponent();
	}
}
