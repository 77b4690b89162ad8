// Stand-in for IKVM's Java class library (javax.swing.plaf and javax.swing.plaf.basic): headless UI delegates.
// They paint nothing of their own and answer sizes and hit tests from the component's state with plain geometry.
using java.awt;
using javax.swing;
using static javax.swing.SwingConstants.__Fields;

namespace javax.swing.plaf
{
	public abstract class ComponentUI : java.lang.Object
	{
		public virtual void installUI(JComponent c)
		{
		}

		public virtual void uninstallUI(JComponent c)
		{
		}

		public virtual void paint(Graphics g, JComponent c)
		{
		}

		public virtual void update(Graphics g, JComponent c)
		{
			if (c.isOpaque() && c.getBackground() != null)
			{
				Color old = g.getColor();
				g.setColor(c.getBackground());
				g.fillRect(0, 0, c.getWidth(), c.getHeight());
				g.setColor(old);
			}
			paint(g, c);
		}

		public virtual Dimension getPreferredSize(JComponent c) => null;

		public virtual Dimension getMinimumSize(JComponent c) => getPreferredSize(c);

		public virtual Dimension getMaximumSize(JComponent c) => getPreferredSize(c);

	}

	public abstract class LabelUI : ComponentUI
	{
	}

	public abstract class TabbedPaneUI : ComponentUI
	{
		public abstract int tabForCoordinate(JTabbedPane pane, int x, int y);

		public abstract Rectangle getTabBounds(JTabbedPane pane, int index);

	}

	public abstract class TreeUI : ComponentUI
	{
		public abstract Rectangle getPathBounds(JTree tree, javax.swing.tree.TreePath path);

		public abstract javax.swing.tree.TreePath getClosestPathForLocation(JTree tree, int x, int y);
	}

	public abstract class ListUI : ComponentUI
	{

	}

	public interface UIResource
	{
	}
}

namespace javax.swing.plaf.basic
{
	using System.Collections.Generic;
	using javax.swing.tree;

	/// <summary>Plain text measurements used by the headless delegates.</summary>
	internal static class TextMeasure
	{
		internal static FontMetrics Metrics(Component c)
		{
			Font f = c?.getFont();
			return f == null ? null : c.getFontMetrics(f);
		}

		internal static int Width(FontMetrics fm, string s)
		{
			if (string.IsNullOrEmpty(s)) return 0;
			return fm != null ? fm.stringWidth(s) : s.Length * 7;
		}

		internal static int Height(FontMetrics fm) => fm != null ? fm.getHeight() : 16;

		/// <summary>The visible text of a possibly HTML string (tags dropped, entities kept plain).</summary>
		internal static string PlainText(string s)
		{
			if (s == null) return null;
			if (!s.TrimStart().StartsWith("<html", System.StringComparison.OrdinalIgnoreCase)) return s;
			string noTags = System.Text.RegularExpressions.Regex.Replace(s, "<br\\s*/?>", "\n", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
			noTags = System.Text.RegularExpressions.Regex.Replace(noTags, "<[^>]*>", "");
			return System.Net.WebUtility.HtmlDecode(noTags).Trim();
		}

		/// <summary>Width given in an HTML string's width attribute or style, or -1.</summary>
		internal static int HtmlWidth(string s)
		{
			if (s == null) return -1;
			var m = System.Text.RegularExpressions.Regex.Match(s, "width\\s*[=:]\\s*'?\"?(\\d+)", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
			return m.Success ? int.Parse(m.Groups[1].Value) : -1;
		}

		internal static Dimension TextSize(Component c, string text)
		{
			FontMetrics fm = Metrics(c);
			string plain = PlainText(text) ?? "";
			int lineHeight = Height(fm);
			int wrap = HtmlWidth(text);
			int width = 0;
			int lines = 0;
			foreach (string line in plain.Split('\n'))
			{
				int w = Width(fm, line);
				if (wrap > 0 && w > wrap)
				{
					lines += (w + wrap - 1) / wrap;
					width = System.Math.Max(width, wrap);
				}
				else
				{
					lines++;
					width = System.Math.Max(width, w);
				}
			}
			return new Dimension(width, plain.Length == 0 ? 0 : lines * lineHeight);
		}
	}

	public class BasicLabelUI : LabelUI
	{
		public override Dimension getPreferredSize(JComponent c)
		{
			JLabel label = (JLabel)c;
			Insets insets = c.getInsets();
			// HTML text is sized from its plain text with tags stripped, and a width in the markup
			// only splits long lines by division (a 150-wide line with width 100 counts as 2
			// lines), where the real BasicLabelUI sizes HTML from a rendered view.
			Dimension text = TextMeasure.TextSize(c, label.getText());
			Icon icon = label.isEnabled() ? label.getIcon() : (label.getDisabledIcon() ?? label.getIcon());
			int iw = icon?.getIconWidth() ?? 0;
			int ih = icon?.getIconHeight() ?? 0;
			int gap = icon != null && text.width > 0 ? label.getIconTextGap() : 0;
			int w = iw + gap + text.width;
			int h = System.Math.Max(ih, text.height == 0 && icon == null ? TextMeasure.Height(TextMeasure.Metrics(c)) : text.height);
			return new Dimension(w + insets.left + insets.right, h + insets.top + insets.bottom);
		}
	}

	public class BasicTabbedPaneUI : TabbedPaneUI, SwingConstants
	{
		protected internal JTabbedPane tabPane;
		protected internal int textIconGap = 4;
		protected internal Insets tabInsets = new Insets(0, 4, 1, 4);
		protected internal Insets tabAreaInsets = new Insets(3, 2, 0, 2);
		protected internal Rectangle[] rects = new Rectangle[0];

		public BasicTabbedPaneUI()
		{
		}

		public override void installUI(JComponent c)
		{
			tabPane = (JTabbedPane)c;
		}

		public override void uninstallUI(JComponent c)
		{
			tabPane = null;
		}

		protected internal virtual int calculateTabHeight(int tabPlacement, int tabIndex, int fontHeight)
		{
			Icon icon = tabPane.getIconAt(tabIndex);
			int h = System.Math.Max(fontHeight, icon?.getIconHeight() ?? 0);
			return h + tabInsets.top + tabInsets.bottom + 2;
		}

		protected internal virtual int calculateTabWidth(int tabPlacement, int tabIndex, FontMetrics metrics)
		{
			Icon icon = tabPane.getIconAt(tabIndex);
			string title = tabPane.getTitleAt(tabIndex);
			int w = tabInsets.left + tabInsets.right + 3 + TextMeasure.Width(metrics, title);
			if (icon != null) w += icon.getIconWidth() + textIconGap;
			return w;
		}

		// Tabs lie in one run along the top (or left for LEFT/RIGHT placement) of the pane.
		private void LayoutTabs(JTabbedPane pane)
		{
			int count = pane.getTabCount();
			FontMetrics fm = TextMeasure.Metrics(pane);
			int fontHeight = TextMeasure.Height(fm);
			Rectangle[] r = new Rectangle[count];
			int placement = pane.getTabPlacement();
			bool vertical = placement == LEFT || placement == RIGHT;
			int x = tabAreaInsets.left;
			int y = tabAreaInsets.top;
			// Tabs are never wrapped into further runs or scrolled, so with many tabs they run
			// past the pane's edge, where the real BasicTabbedPaneUI starts new runs under its
			// default wrap policy.
			for (int i = 0; i < count; i++)
			{
				int w = calculateTabWidth(placement, i, fm);
				int h = calculateTabHeight(placement, i, fontHeight);
				if (vertical)
				{
					r[i] = new Rectangle(placement == LEFT ? tabAreaInsets.left : pane.getWidth() - w - tabAreaInsets.right, y, w, h);
					y += h;
				}
				else
				{
					r[i] = new Rectangle(x, placement == BOTTOM ? pane.getHeight() - h - tabAreaInsets.bottom : tabAreaInsets.top, w, h);
					x += w;
				}
			}
			rects = r;
		}

		public override int tabForCoordinate(JTabbedPane pane, int x, int y)
		{
			LayoutTabs(pane);
			for (int i = 0; i < rects.Length; i++)
			{
				if (rects[i].contains(x, y)) return i;
			}
			return -1;
		}

		public override Rectangle getTabBounds(JTabbedPane pane, int index)
		{
			LayoutTabs(pane);
			return index >= 0 && index < rects.Length ? new Rectangle(rects[index].x, rects[index].y, rects[index].width, rects[index].height) : null;
		}

		/// <summary>Height (or width for side placement) of the tab area.</summary>
		internal int TabAreaExtent(JTabbedPane pane)
		{
			LayoutTabs(pane);
			int placement = pane.getTabPlacement();
			int extent = 0;
			foreach (Rectangle r in rects)
			{
				extent = System.Math.Max(extent, placement == LEFT || placement == RIGHT ? r.width : r.height);
			}
			if (extent == 0) extent = TextMeasure.Height(TextMeasure.Metrics(pane)) + tabInsets.top + tabInsets.bottom + 2;
			return extent + tabAreaInsets.top + tabAreaInsets.bottom;
		}

		protected internal virtual javax.swing.text.View getTextViewForTab(int tabIndex) => null;

		protected internal virtual int getTabLabelShiftX(int tabPlacement, int tabIndex, bool isSelected)
		{
			switch (tabPlacement)
			{
				case LEFT: return isSelected ? -1 : 1;
				case RIGHT: return isSelected ? 1 : -1;
				default: return 0;
			}
		}

		protected internal virtual int getTabLabelShiftY(int tabPlacement, int tabIndex, bool isSelected)
		{
			switch (tabPlacement)
			{
				case BOTTOM: return isSelected ? 1 : -1;
				case LEFT:
				case RIGHT: return 0;
				default: return isSelected ? -1 : 1;
			}
		}

		protected virtual void layoutLabel(int tabPlacement, FontMetrics metrics, int tabIndex, string title, Icon icon, Rectangle tabRect, Rectangle iconRect, Rectangle textRect, bool isSelected)
		{
			textRect.x = textRect.y = iconRect.x = iconRect.y = 0;
			SwingUtilities.layoutCompoundLabel(tabPane, metrics, title, icon, CENTER, CENTER, CENTER, TRAILING, tabRect, iconRect, textRect, textIconGap);
			int shiftX = getTabLabelShiftX(tabPlacement, tabIndex, isSelected);
			int shiftY = getTabLabelShiftY(tabPlacement, tabIndex, isSelected);
			iconRect.x += shiftX;
			iconRect.y += shiftY;
			textRect.x += shiftX;
			textRect.y += shiftY;
		}

		protected internal virtual void paintTab(Graphics g, int tabPlacement, Rectangle[] rects, int tabIndex, Rectangle iconRect, Rectangle textRect)
		{
			Rectangle tabRect = rects[tabIndex];
			bool selected = tabPane.getSelectedIndex() == tabIndex;
			string title = tabPane.getTitleAt(tabIndex);
			Icon icon = tabPane.getIconAt(tabIndex);
			FontMetrics fm = TextMeasure.Metrics(tabPane);
			layoutLabel(tabPlacement, fm, tabIndex, title, icon, tabRect, iconRect, textRect, selected);
			// Only the icon and a gray outline are drawn. The title is laid out into textRect but
			// never painted, and there is no tab background or focus mark, unlike the real
			// BasicTabbedPaneUI.
			icon?.paintIcon(tabPane, g, iconRect.x, iconRect.y);
			Color old = g.getColor();
			g.setColor(Color.gray);
			g.drawRect(tabRect.x, tabRect.y, tabRect.width - 1, tabRect.height - 1);
			g.setColor(old);
		}

		public override void paint(Graphics g, JComponent c)
		{
			JTabbedPane pane = (JTabbedPane)c;
			LayoutTabs(pane);
			for (int i = 0; i < rects.Length; i++)
			{
				paintTab(g, pane.getTabPlacement(), rects, i, new Rectangle(), new Rectangle());
			}
		}
	}

	public class BasicTreeUI : TreeUI
	{
		protected internal int leftChildIndent = 7;
		protected internal int rightChildIndent = 13;
		protected internal JTree tree;

		public BasicTreeUI()
		{
		}

		public override void installUI(JComponent c)
		{
			tree = (JTree)c;
		}

		public override void uninstallUI(JComponent c)
		{
			tree = null;
		}

		public virtual void setLeftChildIndent(int newAmount)
		{
			leftChildIndent = newAmount;
			tree?.revalidate();
		}

		public virtual void setRightChildIndent(int newAmount)
		{
			rightChildIndent = newAmount;
			tree?.revalidate();
		}

		// Each row is as tall as its renderer wants (or the tree's fixed row height) and indented by its depth.
		internal List<Rectangle> RowBoxes(JTree t)
		{
			List<Rectangle> boxes = new List<Rectangle>();
			int y = t.getInsets().top;
			int count = t.getRowCount();
			for (int row = 0; row < count; row++)
			{
				TreePath path = t.getPathForRow(row);
				object value = path.getLastPathComponent();
				bool leaf = t.getModel().isLeaf(value);
				Component c = t.getCellRenderer()?.getTreeCellRendererComponent(t, value, t.isPathSelected(path), t.isExpanded(path), leaf, row, false);
				Dimension pref = c?.getPreferredSize() ?? new Dimension(TextMeasure.Width(TextMeasure.Metrics(t), t.convertValueToText(value, false, false, leaf, row, false)) + 20, 16);
				int h = t.getRowHeight() > 0 ? t.getRowHeight() : System.Math.Max(1, pref.height);
				int depth = path.getPathCount() - (t.isRootVisible() ? 1 : 2);
				int x = t.getInsets().left + depth * (leftChildIndent + rightChildIndent) + (t.getShowsRootHandles() ? leftChildIndent + rightChildIndent : 0);
				boxes.Add(new Rectangle(x, y, pref.width, h));
				y += h;
			}
			return boxes;
		}

		public override Rectangle getPathBounds(JTree t, TreePath path)
		{
			int row = t.getRowForPath(path);
			if (row < 0) return null;
			List<Rectangle> boxes = RowBoxes(t);
			return row < boxes.Count ? boxes[row] : null;
		}

		public override TreePath getClosestPathForLocation(JTree t, int x, int y)
		{
			List<Rectangle> boxes = RowBoxes(t);
			if (boxes.Count == 0) return null;
			int row = boxes.Count - 1;
			for (int i = 0; i < boxes.Count; i++)
			{
				if (y < boxes[i].y + boxes[i].height)
				{
					row = i;
					break;
				}
			}
			return t.getPathForRow(row);
		}

		public override Dimension getPreferredSize(JComponent c)
		{
			JTree t = (JTree)c;
			int w = 0;
			int h = 0;
			foreach (Rectangle r in RowBoxes(t))
			{
				w = System.Math.Max(w, r.x + r.width);
				h = r.y + r.height;
			}
			Insets insets = t.getInsets();
			return new Dimension(System.Math.Max(w, 1) + insets.right, System.Math.Max(h, insets.top) + insets.bottom);
		}
	}

	public class BasicGraphicsUtils : java.lang.Object
	{
		public static void drawDashedRect(Graphics g, int x, int y, int width, int height)
		{
			for (int vx = x; vx < x + width; vx += 2)
			{
				g.fillRect(vx, y, 1, 1);
				g.fillRect(vx, y + height - 1, 1, 1);
			}
			for (int vy = y; vy < y + height; vy += 2)
			{
				g.fillRect(x, vy, 1, 1);
				g.fillRect(x + width - 1, vy, 1, 1);
			}
		}

		public static void drawString(Graphics g, string text, int underlinedChar, int x, int y)
		{
			// underlinedChar is ignored; the real BasicGraphicsUtils.drawString underlines the
			// mnemonic character it names.
			if (text != null) g.drawString(text, x, y);
		}
	}
}
