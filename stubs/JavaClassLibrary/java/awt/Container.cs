// Stand-in for IKVM's Java class library (java.awt.Container, LayoutManager, LayoutManager2), headless AWT.
// Children are kept in order; validate() lays them out through the layout manager; paint() paints the visible children
// through translated, clipped Graphics.
using System.Collections.Generic;
using System.Runtime.Serialization;
using java.awt.@event;

namespace java.awt
{
	public interface LayoutManager
	{
		void addLayoutComponent(string name, Component comp);
		void removeLayoutComponent(Component comp);
		Dimension preferredLayoutSize(Container parent);
		Dimension minimumLayoutSize(Container parent);
		void layoutContainer(Container parent);
	}

	public interface LayoutManager2 : LayoutManager
	{
		void addLayoutComponent(Component comp, object constraints);
		Dimension maximumLayoutSize(Container target);
		float getLayoutAlignmentX(Container target);
		float getLayoutAlignmentY(Container target);
		void invalidateLayout(Container target);
	}

	public class Container : Component
	{
		private readonly List<Component> components = new List<Component>();
		private LayoutManager layoutMgr;
		private readonly List<ContainerListener> containerListeners = new List<ContainerListener>();
		private bool focusCycleRoot;
		private FocusTraversalPolicy focusTraversalPolicy;

		public Container()
		{
		}

		protected Container(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		// ---- children ----

		public virtual int getComponentCount()
		{
			lock (TreeLock) return components.Count;
		}

		public virtual Component getComponent(int n)
		{
			lock (TreeLock)
			{
				return components[n];
			}
		}

		public virtual Component[] getComponents()
		{
			lock (TreeLock) return components.ToArray();
		}

		public virtual Component add(Component comp)
		{
			addImpl(comp, null, -1);
			return comp;
		}

		public virtual Component add(string name, Component comp)
		{
			addImpl(comp, name, -1);
			return comp;
		}

		public virtual Component add(Component comp, int index)
		{
			addImpl(comp, null, index);
			return comp;
		}

		public virtual void add(Component comp, object constraints) { addImpl(comp, constraints, -1); }
		public virtual void add(Component comp, object constraints, int index) { addImpl(comp, constraints, index); }

		protected internal virtual void addImpl(Component comp, object constraints, int index)
		{
			lock (TreeLock)
			{
				// The loop body is empty, so adding a container into itself or into one of its own
				// descendants is not refused here; java.awt.Container throws
				// IllegalArgumentException in that case.
				for (Container p = this; p != null; p = p.parent)
				{
				}
				if (comp.parent != null)
				{
					if (comp.parent == this && index >= 0)
					{
						int old = components.IndexOf(comp);
						if (old < index) index--;
					}
					comp.parent.remove(comp);
					// After removal from the old parent, a position beyond the end is clamped to
					// the end here, and a move within this container first shifts the index down
					// by one; java.awt.Container throws IllegalArgumentException for such a
					// position.
					if (index > components.Count) index = components.Count;
				}
				if (index == -1) components.Add(comp); else components.Insert(index, comp);
				comp.parent = this;
				invalidate();
				// For a layout manager that is not a LayoutManager2, constraints are cast to
				// string, so a non-string constraint throws InvalidCastException and a null one is
				// passed on; java.awt.Container calls addLayoutComponent only when the constraint
				// is a String.
				if (layoutMgr is LayoutManager2 lm2) lm2.addLayoutComponent(comp, constraints);
				else if (layoutMgr != null) layoutMgr.addLayoutComponent((string)constraints, comp);
			}
			if (displayable) comp.addNotify();
			comp.FireHierarchyChanged(HierarchyEvent.PARENT_CHANGED, comp, this);
			FireContainerEvent(ContainerEvent.COMPONENT_ADDED, comp);
			if (comp.visible) repaint();
		}

		public virtual void remove(int index)
		{
			Component comp;
			lock (TreeLock)
			{
				comp = components[index];
			}
			RemoveCore(comp, index);
		}

		public virtual void remove(Component comp)
		{
			int index;
			lock (TreeLock) index = comp == null ? -1 : components.IndexOf(comp);
			if (index >= 0) remove(index);
		}

		private void RemoveCore(Component comp, int index)
		{
			if (displayable) comp.removeNotify();
			lock (TreeLock)
			{
				layoutMgr?.removeLayoutComponent(comp);
				int i = components.IndexOf(comp);
				if (i >= 0) components.RemoveAt(i);
				comp.parent = null;
				invalidate();
			}
			comp.FireHierarchyChanged(HierarchyEvent.PARENT_CHANGED, comp, this);
			FireContainerEvent(ContainerEvent.COMPONENT_REMOVED, comp);
			if (comp.visible) repaint();
		}

		public virtual void removeAll()
		{
			Component[] all = getComponents();
			for (int i = all.Length - 1; i >= 0; i--) remove(all[i]);
		}

		public virtual bool isAncestorOf(Component c)
		{
			for (Container p = c?.parent; p != null; p = p.parent)
			{
				if (p == this) return true;
			}
			return false;
		}

		public virtual int getComponentZOrder(Component comp)
		{
			lock (TreeLock) return comp?.parent == this ? components.IndexOf(comp) : -1;
		}

		private void FireContainerEvent(int id, Component child)
		{
			ContainerListener[] ls;
			lock (containerListeners) ls = containerListeners.ToArray();
			if (ls.Length == 0) return;
			var e = new ContainerEvent(this, id, child);
			foreach (var l in ls)
			{
				if (id == ContainerEvent.COMPONENT_ADDED) l.componentAdded(e); else l.componentRemoved(e);
			}
		}

		// ---- displayability ----

		public override void addNotify()
		{
			base.addNotify();
			foreach (Component c in getComponents()) c.addNotify();
		}

		public override void removeNotify()
		{
			foreach (Component c in getComponents()) c.removeNotify();
			base.removeNotify();
		}

		// ---- layout ----

		public virtual LayoutManager getLayout() { return layoutMgr; }

		public virtual void setLayout(LayoutManager mgr)
		{
			layoutMgr = mgr;
			invalidate();
		}

		public virtual Insets getInsets() { return new Insets(0, 0, 0, 0); }

		public override void invalidate()
		{
			if (layoutMgr is LayoutManager2 lm2) lm2.invalidateLayout(this);
			base.invalidate();
		}

		public override void doLayout()
		{
			layoutMgr?.layoutContainer(this);
		}

		public override void validate()
		{
			if (valid) return;
			lock (TreeLock)
			{
				validateTree();
			}
		}

		protected internal virtual void validateTree()
		{
			doLayout();
			foreach (Component c in getComponents())
			{
				if (c is Container cc) { if (!cc.valid) cc.validateTree(); else cc.ValidateDescendants(); }
				else c.validate();
			}
			valid = true;
		}

		// Children of a valid container may have been invalidated on their own (a revalidate below this level).
		private void ValidateDescendants()
		{
			foreach (Component c in getComponents())
			{
				if (c is Container cc)
				{
					if (!cc.valid) cc.validateTree(); else cc.ValidateDescendants();
				}
				else if (!c.valid) c.validate();
			}
		}

		public override Dimension getPreferredSize()
		{
			if (isPreferredSizeSet() || layoutMgr == null) return base.getPreferredSize();
			return layoutMgr.preferredLayoutSize(this);
		}

		public override Dimension getMinimumSize()
		{
			if (isMinimumSizeSet() || layoutMgr == null) return base.getMinimumSize();
			return layoutMgr.minimumLayoutSize(this);
		}

		public override Dimension getMaximumSize()
		{
			if (!isMaximumSizeSet() && layoutMgr is LayoutManager2 lm2) return lm2.maximumLayoutSize(this);
			return base.getMaximumSize();
		}

		public override float getAlignmentX()
		{
			if (layoutMgr is LayoutManager2 lm2) return lm2.getLayoutAlignmentX(this);
			return base.getAlignmentX();
		}

		public override float getAlignmentY()
		{
			if (layoutMgr is LayoutManager2 lm2) return lm2.getLayoutAlignmentY(this);
			return base.getAlignmentY();
		}

		// ---- painting ----

		public override void paint(Graphics g) { paintComponents(g); }

		public override void update(Graphics g) { paint(g); }

		public virtual void paintComponents(Graphics g)
		{
			Component[] children = getComponents();
			for (int i = children.Length - 1; i >= 0; i--)
			{
				Component c = children[i];
				if (!c.visible || c.width <= 0 || c.height <= 0) continue;
				Graphics cg = g.create(c.x, c.y, c.width, c.height);
				try
				{
					c.paint(cg);
				}
				finally
				{
					cg.dispose();
				}
			}
		}

		// ---- finding children ----

		public virtual Component findComponentAt(int px, int py)
		{
			if (!visible || !contains(px, py)) return null;
			foreach (Component c in getComponents())
			{
				if (!c.visible) continue;
				if (c is Container cc)
				{
					Component found = cc.findComponentAt(px - c.x, py - c.y);
					if (found != null) return found;
				}
				else if (c.contains(px - c.x, py - c.y))
				{
					return c;
				}
			}
			return this;
		}

		// ---- focus ----

		public virtual void setFocusCycleRoot(bool b) { focusCycleRoot = b; }
		/// <summary>
		/// Both setters only store the value; java.awt.Container also fires a property change for
		/// each.
		/// </summary>
		public virtual void setFocusTraversalPolicy(FocusTraversalPolicy policy) { focusTraversalPolicy = policy; }

		[System.Serializable]
		public abstract class AccessibleAWTContainer : AccessibleAWTComponent
		{
			protected internal AccessibleAWTContainer(Container container) : base(container) { }
		}

		protected internal override string paramString()
		{
			string s = base.paramString();
			if (layoutMgr != null) s += ",layout=" + layoutMgr.GetType().FullName;
			return s;
		}
	}

	public abstract class FocusTraversalPolicy : java.lang.Object
	{
	}
}
