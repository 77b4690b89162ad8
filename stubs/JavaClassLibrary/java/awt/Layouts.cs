// Stand-in for IKVM's Java class library (java.awt BorderLayout, FlowLayout, GridLayout, CardLayout, GridBagLayout,
// GridBagConstraints), headless AWT: simple honest layouts from the children's preferred sizes.
using System.Collections.Generic;

namespace java.awt
{
	public class BorderLayout : java.lang.Object, LayoutManager2, java.io.Serializable
	{
		public const string NORTH = "North", SOUTH = "South", EAST = "East", WEST = "West", CENTER = "Center";
		public const string BEFORE_FIRST_LINE = "First", AFTER_LAST_LINE = "Last", BEFORE_LINE_BEGINS = "Before", AFTER_LINE_ENDS = "After";
		public const string PAGE_START = BEFORE_FIRST_LINE, PAGE_END = AFTER_LAST_LINE, LINE_START = BEFORE_LINE_BEGINS, LINE_END = AFTER_LINE_ENDS;

		private int hgap, vgap;
		private Component north, south, east, west, center;

		public BorderLayout() : this(0, 0) { }
		public BorderLayout(int hgap, int vgap) { this.hgap = hgap; this.vgap = vgap; }

		public virtual void addLayoutComponent(Component comp, object constraints)
		{
			// A constraint that is not a string fails the cast with an InvalidCastException, where
			// Java's BorderLayout throws IllegalArgumentException. Null is taken as Center, as in
			// Java.
			addLayoutComponent((string)constraints, comp);
		}

		public virtual void addLayoutComponent(string name, Component comp)
		{
			lock (Component.TreeLock)
			{
				// An unknown name is dropped silently, where Java throws IllegalArgumentException.
				// The relative names share the north, south, east and west slots, and LINE_START
				// always means west. Java keeps them in slots of their own, and for a
				// right-to-left container it puts LINE_START on the east.
				switch (name ?? CENTER)
				{
					case CENTER: center = comp; break;
					case NORTH: case PAGE_START: north = comp; break;
					case SOUTH: case PAGE_END: south = comp; break;
					case EAST: case LINE_END: east = comp; break;
					case WEST: case LINE_START: west = comp; break;
				}
			}
		}

		public virtual void removeLayoutComponent(Component comp)
		{
			lock (Component.TreeLock)
			{
				if (comp == center) center = null;
				else if (comp == north) north = null;
				else if (comp == south) south = null;
				else if (comp == east) east = null;
				else if (comp == west) west = null;
			}
		}

		private static bool Shown(Component c) { return c != null && c.isVisible(); }

		private Dimension LayoutSize(Container target, bool preferred)
		{
			lock (Component.TreeLock)
			{
				var dim = new Dimension(0, 0);
				System.Func<Component, Dimension> size = c => preferred ? c.getPreferredSize() : c.getMinimumSize();
				if (Shown(east)) { Dimension d = size(east); dim.width += d.width + hgap; dim.height = System.Math.Max(d.height, dim.height); }
				if (Shown(west)) { Dimension d = size(west); dim.width += d.width + hgap; dim.height = System.Math.Max(d.height, dim.height); }
				if (Shown(center)) { Dimension d = size(center); dim.width += d.width; dim.height = System.Math.Max(d.height, dim.height); }
				if (Shown(north)) { Dimension d = size(north); dim.width = System.Math.Max(d.width, dim.width); dim.height += d.height + vgap; }
				if (Shown(south)) { Dimension d = size(south); dim.width = System.Math.Max(d.width, dim.width); dim.height += d.height + vgap; }
				Insets insets = target.getInsets();
				dim.width += insets.left + insets.right;
				dim.height += insets.top + insets.bottom;
				return dim;
			}
		}

		public virtual Dimension preferredLayoutSize(Container target) { return LayoutSize(target, true); }
		public virtual Dimension minimumLayoutSize(Container target) { return LayoutSize(target, false); }
		public virtual Dimension maximumLayoutSize(Container target) { return new Dimension(int.MaxValue, int.MaxValue); }
		public virtual float getLayoutAlignmentX(Container parent) { return 0.5f; }
		public virtual float getLayoutAlignmentY(Container parent) { return 0.5f; }
		public virtual void invalidateLayout(Container target) { }

		public virtual void layoutContainer(Container target)
		{
			lock (Component.TreeLock)
			{
				Insets insets = target.getInsets();
				int top = insets.top, bottom = target.getHeight() - insets.bottom;
				int left = insets.left, right = target.getWidth() - insets.right;
				if (Shown(north))
				{
					Dimension d = north.getPreferredSize();
					north.setBounds(left, top, right - left, d.height);
					top += d.height + vgap;
				}
				if (Shown(south))
				{
					Dimension d = south.getPreferredSize();
					south.setBounds(left, bottom - d.height, right - left, d.height);
					bottom -= d.height + vgap;
				}
				if (Shown(east))
				{
					Dimension d = east.getPreferredSize();
					east.setBounds(right - d.width, top, d.width, bottom - top);
					right -= d.width + hgap;
				}
				if (Shown(west))
				{
					Dimension d = west.getPreferredSize();
					west.setBounds(left, top, d.width, bottom - top);
					left += d.width + hgap;
				}
				if (Shown(center)) center.setBounds(left, top, right - left, bottom - top);
			}
		}

		public override string toString() { return GetType().FullName + "[hgap=" + hgap + ",vgap=" + vgap + "]"; }
	}

	public class FlowLayout : java.lang.Object, LayoutManager, java.io.Serializable
	{
		public const int LEFT = 0, CENTER = 1, RIGHT = 2, LEADING = 3, TRAILING = 4;

		private int align, hgap, vgap;

		public FlowLayout() : this(CENTER, 5, 5) { }
		public FlowLayout(int align) : this(align, 5, 5) { }
		public FlowLayout(int align, int hgap, int vgap) { this.align = align; this.hgap = hgap; this.vgap = vgap; }

		public virtual int getHgap() { return hgap; }
		public virtual int getVgap() { return vgap; }
		public virtual void addLayoutComponent(string name, Component comp) { }
		public virtual void removeLayoutComponent(Component comp) { }

		private Dimension LayoutSize(Container target, bool preferred)
		{
			lock (Component.TreeLock)
			{
				var dim = new Dimension(0, 0);
				bool first = true;
				foreach (Component m in target.getComponents())
				{
					if (!m.isVisible()) continue;
					Dimension d = preferred ? m.getPreferredSize() : m.getMinimumSize();
					dim.height = System.Math.Max(dim.height, d.height);
					if (!first) dim.width += hgap;
					first = false;
					dim.width += d.width;
				}
				Insets insets = target.getInsets();
				dim.width += insets.left + insets.right + hgap * 2;
				dim.height += insets.top + insets.bottom + vgap * 2;
				return dim;
			}
		}

		public virtual Dimension preferredLayoutSize(Container target) { return LayoutSize(target, true); }
		public virtual Dimension minimumLayoutSize(Container target) { return LayoutSize(target, false); }

		public virtual void layoutContainer(Container target)
		{
			lock (Component.TreeLock)
			{
				Insets insets = target.getInsets();
				int maxWidth = target.getWidth() - (insets.left + insets.right + hgap * 2);
				int y = insets.top + vgap;
				var row = new List<Component>();
				int rowWidth = 0, rowHeight = 0;
				foreach (Component m in target.getComponents())
				{
					if (!m.isVisible()) continue;
					Dimension d = m.getPreferredSize();
					m.setSize(d.width, d.height);
					// A child wraps when the row plus hgap plus its width passes maxWidth. Java's
					// FlowLayout leaves the hgap out of this test. With maxWidth 100, a 50-wide
					// row, hgap 5 and a 48-wide child, Java keeps the child on the row (50+48=98),
					// while this code wraps it (103).
					if (row.Count > 0 && rowWidth + hgap + d.width > maxWidth)
					{
						PlaceRow(target, row, insets, y, rowWidth, rowHeight, maxWidth);
						y += rowHeight + vgap;
						row.Clear();
						rowWidth = 0;
						rowHeight = 0;
					}
					if (row.Count > 0) rowWidth += hgap;
					row.Add(m);
					rowWidth += d.width;
					rowHeight = System.Math.Max(rowHeight, d.height);
				}
				if (row.Count > 0) PlaceRow(target, row, insets, y, rowWidth, rowHeight, maxWidth);
			}
		}

		private void PlaceRow(Container target, List<Component> row, Insets insets, int y, int rowWidth, int rowHeight, int maxWidth)
		{
			bool ltr = target.getComponentOrientation().isLeftToRight();
			int x = insets.left + hgap;
			int a = align == LEADING ? (ltr ? LEFT : RIGHT) : align == TRAILING ? (ltr ? RIGHT : LEFT) : align;
			if (a == CENTER) x += (maxWidth - rowWidth) / 2;
			else if (a == RIGHT) x += maxWidth - rowWidth;
			foreach (Component m in row)
			{
				int h = m.getHeight();
				// Components are always placed left to right. For a right-to-left container, Java
				// mirrors each row, putting the first component at the right.
				m.setLocation(x, y + (rowHeight - h) / 2);
				x += m.getWidth() + hgap;
			}
		}

		public override string toString() { return GetType().FullName + "[hgap=" + hgap + ",vgap=" + vgap + ",align=" + align + "]"; }
	}

	public class GridLayout : java.lang.Object, LayoutManager, java.io.Serializable
	{
		private int rows, cols, hgap, vgap;

		public GridLayout() : this(1, 0, 0, 0) { }
		public GridLayout(int rows, int cols) : this(rows, cols, 0, 0) { }

		public GridLayout(int rows, int cols, int hgap, int vgap)
		{
			// Rows and cols both zero are accepted here, where Java's constructor throws
			// IllegalArgumentException.
			this.rows = rows; this.cols = cols; this.hgap = hgap; this.vgap = vgap;
		}

		public virtual void addLayoutComponent(string name, Component comp) { }
		public virtual void removeLayoutComponent(Component comp) { }

		private void Grid(Container parent, out int nrows, out int ncols)
		{
			int n = parent.getComponentCount();
			nrows = rows; ncols = cols;
			if (nrows > 0) ncols = (n + nrows - 1) / nrows;
			else nrows = (n + ncols - 1) / ncols;
			if (ncols == 0) ncols = 1;
			if (nrows == 0) nrows = 1;
		}

		private Dimension LayoutSize(Container parent, bool preferred)
		{
			lock (Component.TreeLock)
			{
				Grid(parent, out int nrows, out int ncols);
				int w = 0, h = 0;
				foreach (Component c in parent.getComponents())
				{
					Dimension d = preferred ? c.getPreferredSize() : c.getMinimumSize();
					w = System.Math.Max(w, d.width);
					h = System.Math.Max(h, d.height);
				}
				Insets insets = parent.getInsets();
				return new Dimension(insets.left + insets.right + ncols * w + (ncols - 1) * hgap, insets.top + insets.bottom + nrows * h + (nrows - 1) * vgap);
			}
		}

		public virtual Dimension preferredLayoutSize(Container parent) { return LayoutSize(parent, true); }
		public virtual Dimension minimumLayoutSize(Container parent) { return LayoutSize(parent, false); }

		public virtual void layoutContainer(Container parent)
		{
			lock (Component.TreeLock)
			{
				Component[] comps = parent.getComponents();
				if (comps.Length == 0) return;
				Grid(parent, out int nrows, out int ncols);
				Insets insets = parent.getInsets();
				// The remainder of the division is left at the right and bottom edges, while Java
				// shifts the grid by half of it. So 101 pixels over 3 columns gives 33-wide cells
				// starting at x 0 here and at x 1 in Java.
				int w = (parent.getWidth() - (insets.left + insets.right) - (ncols - 1) * hgap) / ncols;
				int h = (parent.getHeight() - (insets.top + insets.bottom) - (nrows - 1) * vgap) / nrows;
				bool ltr = parent.getComponentOrientation().isLeftToRight();
				for (int i = 0; i < comps.Length; i++)
				{
					int r = i / ncols, c = i % ncols;
					if (!ltr) c = ncols - 1 - c;
					comps[i].setBounds(insets.left + c * (w + hgap), insets.top + r * (h + vgap), w, h);
				}
			}
		}

		public override string toString() { return GetType().FullName + "[hgap=" + hgap + ",vgap=" + vgap + ",rows=" + rows + ",cols=" + cols + "]"; }
	}

	public class CardLayout : java.lang.Object, LayoutManager2, java.io.Serializable
	{
		private int hgap, vgap;
		private readonly List<KeyValuePair<string, Component>> cards = new List<KeyValuePair<string, Component>>();
		private int current;

		public CardLayout() : this(0, 0) { }
		public CardLayout(int hgap, int vgap) { this.hgap = hgap; this.vgap = vgap; }

		public virtual void addLayoutComponent(Component comp, object constraints)
		{
			// A null constraint becomes the empty name, and a non-string one fails the cast.
			// Java's CardLayout throws IllegalArgumentException for both.
			addLayoutComponent((string)constraints ?? "", comp);
		}

		public virtual void addLayoutComponent(string name, Component comp)
		{
			lock (Component.TreeLock)
			{
				if (cards.Count > 0) comp.setVisible(false);
				int i = cards.FindIndex(e => e.Key == name);
				if (i >= 0) cards[i] = new KeyValuePair<string, Component>(name, comp);
				else cards.Add(new KeyValuePair<string, Component>(name, comp));
			}
		}

		public virtual void removeLayoutComponent(Component comp)
		{
			lock (Component.TreeLock)
			{
				int i = cards.FindIndex(e => e.Value == comp);
				if (i < 0) return;
				cards.RemoveAt(i);
				// The card leaves the list before Next runs with step 0, which re-shows whichever
				// child is visible first. Java calls next() before removing, which shows the
				// following card, and it lowers its current index when an earlier card goes.
				if (comp.isVisible() && comp.getParent() != null) Next(comp.getParent(), 0);
				if (current >= cards.Count) current = 0;
			}
		}

		private Dimension LayoutSize(Container parent, bool preferred)
		{
			lock (Component.TreeLock)
			{
				int w = 0, h = 0;
				foreach (Component c in parent.getComponents())
				{
					Dimension d = preferred ? c.getPreferredSize() : c.getMinimumSize();
					w = System.Math.Max(w, d.width);
					h = System.Math.Max(h, d.height);
				}
				Insets insets = parent.getInsets();
				return new Dimension(insets.left + insets.right + w + hgap * 2, insets.top + insets.bottom + h + vgap * 2);
			}
		}

		public virtual Dimension preferredLayoutSize(Container parent) { return LayoutSize(parent, true); }
		public virtual Dimension minimumLayoutSize(Container parent) { return LayoutSize(parent, false); }
		public virtual Dimension maximumLayoutSize(Container target) { return new Dimension(int.MaxValue, int.MaxValue); }
		public virtual float getLayoutAlignmentX(Container parent) { return 0.5f; }
		public virtual float getLayoutAlignmentY(Container parent) { return 0.5f; }
		public virtual void invalidateLayout(Container target) { }

		public virtual void layoutContainer(Container parent)
		{
			lock (Component.TreeLock)
			{
				Insets insets = parent.getInsets();
				bool anyVisible = false;
				foreach (Component c in parent.getComponents())
				{
					c.setBounds(hgap + insets.left, vgap + insets.top, parent.getWidth() - (hgap * 2 + insets.left + insets.right),
						parent.getHeight() - (vgap * 2 + insets.top + insets.bottom));
					anyVisible |= c.isVisible();
				}
				if (!anyVisible && parent.getComponentCount() > 0) parent.getComponent(0).setVisible(true);
			}
		}

		private void Show(Container parent, int index)
		{
			Component[] comps = parent.getComponents();
			if (comps.Length == 0) return;
			index = ((index % comps.Length) + comps.Length) % comps.Length;
			for (int i = 0; i < comps.Length; i++)
			{
				if (i != index && comps[i].isVisible()) comps[i].setVisible(false);
			}
			current = index;
			comps[index].setVisible(true);
			parent.validate();
		}

		private int VisibleIndex(Container parent)
		{
			Component[] comps = parent.getComponents();
			for (int i = 0; i < comps.Length; i++) if (comps[i].isVisible()) return i;
			return -1;
		}

		private void Next(Container parent, int step)
		{
			int i = VisibleIndex(parent);
			Show(parent, (i < 0 ? 0 : i) + step);
		}

		/// <summary>
		/// Only show is public here. Java's CardLayout also has first, last, next and previous, and
		/// getters for the gaps.
		/// </summary>
		public virtual void show(Container parent, string name)
		{
			lock (Component.TreeLock)
			{
				int i = cards.FindIndex(e => e.Key == name);
				if (i < 0) return;
				Component target = cards[i].Value;
				Component[] comps = parent.getComponents();
				int index = System.Array.IndexOf(comps, target);
				if (index >= 0) Show(parent, index);
			}
		}

		public override string toString() { return GetType().FullName + "[hgap=" + hgap + ",vgap=" + vgap + "]"; }
	}

	public class GridBagConstraints : java.lang.Object, java.lang.Cloneable, java.io.Serializable
	{
		public const int RELATIVE = -1, REMAINDER = 0;
		public const int NONE = 0, BOTH = 1, HORIZONTAL = 2, VERTICAL = 3;
		/// <summary>
		/// Java's BASELINE anchor constants are not defined here.
		/// </summary>
		public const int CENTER = 10, NORTH = 11, NORTHEAST = 12, EAST = 13, SOUTHEAST = 14, SOUTH = 15, SOUTHWEST = 16, WEST = 17, NORTHWEST = 18;
		public const int PAGE_START = 19, PAGE_END = 20, LINE_START = 21, LINE_END = 22, FIRST_LINE_START = 23, FIRST_LINE_END = 24, LAST_LINE_START = 25, LAST_LINE_END = 26;

		public int gridx = RELATIVE, gridy = RELATIVE, gridwidth = 1, gridheight = 1;
		public double weightx, weighty;
		public int anchor = CENTER, fill = NONE;
		public Insets insets = new Insets(0, 0, 0, 0);
		public int ipadx, ipady;

		public GridBagConstraints() { }

		public GridBagConstraints(int gridx, int gridy, int gridwidth, int gridheight, double weightx, double weighty,
			int anchor, int fill, Insets insets, int ipadx, int ipady)
		{
			this.gridx = gridx; this.gridy = gridy; this.gridwidth = gridwidth; this.gridheight = gridheight;
			this.weightx = weightx; this.weighty = weighty; this.anchor = anchor; this.fill = fill;
			this.insets = insets; this.ipadx = ipadx; this.ipady = ipady;
		}

		public virtual object clone()
		{
			var c = (GridBagConstraints)MemberwiseClone();
			c.insets = insets == null ? null : (Insets)insets.clone();
			return c;
		}
	}

	// Rows and columns from the constraints; each column/row as wide/tall as its widest/tallest single-cell child,
	// spare space shared by weight; children placed by fill and anchor within their cells.
	public class GridBagLayout : java.lang.Object, LayoutManager2, java.io.Serializable
	{
		protected internal readonly Dictionary<Component, GridBagConstraints> comptable = new Dictionary<Component, GridBagConstraints>();
		protected internal GridBagConstraints defaultConstraints = new GridBagConstraints();
		public int[] columnWidths, rowHeights;
		public double[] columnWeights, rowWeights;

		/// <summary>
		/// Java's GridBagLayout also offers getLayoutDimensions, getLayoutWeights, getLayoutOrigin
		/// and location, which are not defined here.
		/// </summary>
		public GridBagLayout() { }

		public virtual void setConstraints(Component comp, GridBagConstraints constraints)
		{
			lock (Component.TreeLock) comptable[comp] = (GridBagConstraints)constraints.clone();
		}

		public virtual GridBagConstraints getConstraints(Component comp)
		{
			return (GridBagConstraints)LookupConstraints(comp).clone();
		}

		private GridBagConstraints LookupConstraints(Component comp)
		{
			lock (Component.TreeLock)
			{
				if (!comptable.TryGetValue(comp, out var c))
				{
					setConstraints(comp, defaultConstraints);
					c = comptable[comp];
				}
				return c;
			}
		}

		public virtual void addLayoutComponent(string name, Component comp) { }

		public virtual void addLayoutComponent(Component comp, object constraints)
		{
			// Constraints of any other non-null type are ignored, where Java's GridBagLayout
			// throws IllegalArgumentException.
			if (constraints is GridBagConstraints gbc) setConstraints(comp, gbc);
		}

		public virtual void removeLayoutComponent(Component comp)
		{
			lock (Component.TreeLock) comptable.Remove(comp);
		}

		private sealed class Cell
		{
			internal Component Comp;
			internal GridBagConstraints C;
			internal int X, Y, W, H;
			internal Dimension Size;
		}

		private sealed class Grid
		{
			internal List<Cell> Cells = new List<Cell>();
			internal int[] ColW, RowH;
			internal double[] ColWeight, RowWeight;
		}

		private Grid Arrange(Container parent, bool preferred)
		{
			var g = new Grid();
			int curY = 0, lastRowY = 0;
			int maxX = 0, maxY = 0;
			var rowNextFree = new Dictionary<int, int>();
			foreach (Component comp in parent.getComponents())
			{
				if (!comp.isVisible()) continue;
				GridBagConstraints c = LookupConstraints(comp);
				int w = c.gridwidth <= 0 ? 1 : c.gridwidth, h = c.gridheight <= 0 ? 1 : c.gridheight;
				int x = c.gridx, y = c.gridy;
				if (y < 0) y = x < 0 ? curY : lastRowY;
				if (x < 0)
				{
					x = rowNextFree.TryGetValue(y, out int nf) ? nf : 0;
				}
				var cell = new Cell { Comp = comp, C = c, X = x, Y = y, W = w, H = h };
				Dimension d = preferred ? comp.getPreferredSize() : comp.getMinimumSize();
				Insets ins = c.insets ?? new Insets(0, 0, 0, 0);
				cell.Size = new Dimension(d.width + c.ipadx + ins.left + ins.right, d.height + c.ipady + ins.top + ins.bottom);
				g.Cells.Add(cell);
				for (int r = y; r < y + h; r++) rowNextFree[r] = System.Math.Max(rowNextFree.TryGetValue(r, out int v) ? v : 0, x + w);
				maxX = System.Math.Max(maxX, x + w);
				maxY = System.Math.Max(maxY, y + h);
				lastRowY = y;
				if (c.gridwidth == GridBagConstraints.REMAINDER)
				{
					curY = y + h;
					lastRowY = curY;
				}
				else
				{
					curY = y;
				}
			}
			// REMAINDER cells stretch to the last column / row, RELATIVE ones to the one before it.
			foreach (var cell in g.Cells)
			{
				if (cell.C.gridwidth == GridBagConstraints.REMAINDER) cell.W = System.Math.Max(1, maxX - cell.X);
				if (cell.C.gridheight == GridBagConstraints.REMAINDER) cell.H = System.Math.Max(1, maxY - cell.Y);
				if (cell.C.gridwidth == GridBagConstraints.RELATIVE) cell.W = System.Math.Max(1, maxX - 1 - cell.X);
				if (cell.C.gridheight == GridBagConstraints.RELATIVE) cell.H = System.Math.Max(1, maxY - 1 - cell.Y);
			}
			int cols = System.Math.Max(maxX, columnWidths?.Length ?? 0), rows = System.Math.Max(maxY, rowHeights?.Length ?? 0);
			g.ColW = new int[cols]; g.RowH = new int[rows];
			g.ColWeight = new double[cols]; g.RowWeight = new double[rows];
			if (columnWidths != null) for (int i = 0; i < columnWidths.Length; i++) g.ColW[i] = columnWidths[i];
			if (rowHeights != null) for (int i = 0; i < rowHeights.Length; i++) g.RowH[i] = rowHeights[i];
			// Single-span cells first, then spanning cells share what is still missing.
			foreach (var cell in g.Cells)
			{
				if (cell.W == 1) g.ColW[cell.X] = System.Math.Max(g.ColW[cell.X], cell.Size.width);
				if (cell.H == 1) g.RowH[cell.Y] = System.Math.Max(g.RowH[cell.Y], cell.Size.height);
				if (cell.W == 1) g.ColWeight[cell.X] = System.Math.Max(g.ColWeight[cell.X], cell.C.weightx);
				if (cell.H == 1) g.RowWeight[cell.Y] = System.Math.Max(g.RowWeight[cell.Y], cell.C.weighty);
			}
			foreach (var cell in g.Cells)
			{
				if (cell.W > 1)
				{
					int have = 0;
					double wsum = 0;
					for (int i = cell.X; i < cell.X + cell.W; i++) { have += g.ColW[i]; wsum += g.ColWeight[i]; }
					// A spanning cell's missing width all goes to its last column. Its weightx is
					// used only when the spanned columns have no weight. Java spreads both the
					// missing pixels and any shortfall of weight over the spanned columns by their
					// weights, giving the remainder to the last column.
					if (wsum == 0 && cell.C.weightx > 0) g.ColWeight[cell.X + cell.W - 1] = System.Math.Max(g.ColWeight[cell.X + cell.W - 1], cell.C.weightx);
					if (have < cell.Size.width) g.ColW[cell.X + cell.W - 1] += cell.Size.width - have;
				}
				if (cell.H > 1)
				{
					int have = 0;
					double wsum = 0;
					for (int i = cell.Y; i < cell.Y + cell.H; i++) { have += g.RowH[i]; wsum += g.RowWeight[i]; }
					if (wsum == 0 && cell.C.weighty > 0) g.RowWeight[cell.Y + cell.H - 1] = System.Math.Max(g.RowWeight[cell.Y + cell.H - 1], cell.C.weighty);
					if (have < cell.Size.height) g.RowH[cell.Y + cell.H - 1] += cell.Size.height - have;
				}
			}
			if (columnWeights != null) for (int i = 0; i < columnWeights.Length && i < cols; i++) g.ColWeight[i] = System.Math.Max(g.ColWeight[i], columnWeights[i]);
			if (rowWeights != null) for (int i = 0; i < rowWeights.Length && i < rows; i++) g.RowWeight[i] = System.Math.Max(g.RowWeight[i], rowWeights[i]);
			return g;
		}

		private static int Sum(int[] a) { int s = 0; foreach (int v in a) s += v; return s; }

		private Dimension LayoutSize(Container parent, bool preferred)
		{
			lock (Component.TreeLock)
			{
				Grid g = Arrange(parent, preferred);
				Insets insets = parent.getInsets();
				return new Dimension(Sum(g.ColW) + insets.left + insets.right, Sum(g.RowH) + insets.top + insets.bottom);
			}
		}

		public virtual Dimension preferredLayoutSize(Container parent) { return LayoutSize(parent, true); }
		public virtual Dimension minimumLayoutSize(Container parent) { return LayoutSize(parent, false); }
		public virtual Dimension maximumLayoutSize(Container target) { return new Dimension(int.MaxValue, int.MaxValue); }
		public virtual float getLayoutAlignmentX(Container parent) { return 0.5f; }
		public virtual float getLayoutAlignmentY(Container parent) { return 0.5f; }
		public virtual void invalidateLayout(Container target) { }

		private static void Distribute(int[] sizes, double[] weights, int extra)
		{
			double total = 0;
			foreach (double w in weights) total += w;
			if (total <= 0 || extra == 0) return;
			int given = 0, last = -1;
			for (int i = 0; i < sizes.Length; i++)
			{
				if (weights[i] <= 0) continue;
				int add = (int)(extra * weights[i] / total);
				sizes[i] += add;
				given += add;
				last = i;
			}
			if (last >= 0) sizes[last] += extra - given;
			for (int i = 0; i < sizes.Length; i++) if (sizes[i] < 0) sizes[i] = 0;
		}

		public virtual void layoutContainer(Container parent)
		{
			lock (Component.TreeLock)
			{
				Grid g = Arrange(parent, true);
				Insets insets = parent.getInsets();
				int availW = parent.getWidth() - insets.left - insets.right, availH = parent.getHeight() - insets.top - insets.bottom;
				int prefW = Sum(g.ColW), prefH = Sum(g.RowH);
				// Each axis falls back to minimum sizes on its own. Java switches both axes to
				// minimum sizes as soon as either one does not fit.
				if (prefW > availW)
				{
					Grid gm = Arrange(parent, false);
					g.ColW = gm.ColW;
					prefW = Sum(g.ColW);
				}
				if (prefH > availH)
				{
					Grid gm = Arrange(parent, false);
					g.RowH = gm.RowH;
					prefH = Sum(g.RowH);
				}
				Distribute(g.ColW, g.ColWeight, availW - prefW);
				Distribute(g.RowH, g.RowWeight, availH - prefH);
				// Without weights the grid is centred, as in AWT.
				double cw = 0, rw = 0;
				foreach (double v in g.ColWeight) cw += v;
				foreach (double v in g.RowWeight) rw += v;
				int offX = cw > 0 ? 0 : System.Math.Max(0, (availW - prefW) / 2);
				int offY = rw > 0 ? 0 : System.Math.Max(0, (availH - prefH) / 2);
				bool ltr = parent.getComponentOrientation().isLeftToRight();
				foreach (var cell in g.Cells)
				{
					int cx = insets.left + offX, cy = insets.top + offY;
					for (int i = 0; i < cell.X; i++) cx += g.ColW[i];
					for (int i = 0; i < cell.Y; i++) cy += g.RowH[i];
					int cwid = 0, chei = 0;
					for (int i = cell.X; i < cell.X + cell.W && i < g.ColW.Length; i++) cwid += g.ColW[i];
					for (int i = cell.Y; i < cell.Y + cell.H && i < g.RowH.Length; i++) chei += g.RowH[i];
					GridBagConstraints c = cell.C;
					Insets ins = c.insets ?? new Insets(0, 0, 0, 0);
					cx += ins.left; cy += ins.top;
					cwid -= ins.left + ins.right; chei -= ins.top + ins.bottom;
					Dimension pref = cell.Comp.getPreferredSize();
					int w = pref.width + c.ipadx, h = pref.height + c.ipady;
					if (c.fill == GridBagConstraints.BOTH || c.fill == GridBagConstraints.HORIZONTAL || w > cwid) w = cwid;
					if (c.fill == GridBagConstraints.BOTH || c.fill == GridBagConstraints.VERTICAL || h > chei) h = chei;
					int dx = cwid - w, dy = chei - h;
					int ax, ay;
					switch (c.anchor)
					{
						case GridBagConstraints.NORTH: case GridBagConstraints.PAGE_START: ax = dx / 2; ay = 0; break;
						case GridBagConstraints.NORTHEAST: case GridBagConstraints.FIRST_LINE_END: ax = dx; ay = 0; break;
						case GridBagConstraints.EAST: case GridBagConstraints.LINE_END: ax = dx; ay = dy / 2; break;
						case GridBagConstraints.SOUTHEAST: case GridBagConstraints.LAST_LINE_END: ax = dx; ay = dy; break;
						case GridBagConstraints.SOUTH: case GridBagConstraints.PAGE_END: ax = dx / 2; ay = dy; break;
						case GridBagConstraints.SOUTHWEST: case GridBagConstraints.LAST_LINE_START: ax = 0; ay = dy; break;
						case GridBagConstraints.WEST: case GridBagConstraints.LINE_START: ax = 0; ay = dy / 2; break;
						case GridBagConstraints.NORTHWEST: case GridBagConstraints.FIRST_LINE_START: ax = 0; ay = 0; break;
						default: ax = dx / 2; ay = dy / 2; break;
					}
					int fx = cx + ax;
					if (!ltr) fx = parent.getWidth() - (fx + w);
					cell.Comp.setBounds(fx, cy + ay, System.Math.Max(w, 0), System.Math.Max(h, 0));
				}
			}
		}

		public override string toString() { return GetType().FullName; }
	}
}
