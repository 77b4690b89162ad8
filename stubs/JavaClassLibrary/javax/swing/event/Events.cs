// Stand-in for IKVM's Java class library (javax.swing.event): the Swing listener interfaces and event objects.
// Plain holders of what the firing component passes in.
using java.awt.@event;
using java.util;

namespace javax.swing.@event
{
	public class ChangeEvent : EventObject
	{
		public ChangeEvent(object source) : base(source) { }
	}

	public interface ChangeListener : EventListener
	{
		void stateChanged(ChangeEvent e);
	}

	public interface DocumentEvent
	{
		int getOffset();
		int getLength();
		javax.swing.text.Document getDocument();
		EventType getType();

		/// <summary>
		/// Only INSERT and REMOVE exist here; the real DocumentEvent.EventType also has CHANGE.
		/// </summary>
		public sealed class EventType
		{
			public static readonly EventType INSERT = new EventType("INSERT");
			public static readonly EventType REMOVE = new EventType("REMOVE");
			private readonly string name;
			private EventType(string name) { this.name = name; }
			public override string ToString() => name;
		}
	}

	public interface DocumentListener : EventListener
	{
		void insertUpdate(DocumentEvent e);
		void removeUpdate(DocumentEvent e);
		void changedUpdate(DocumentEvent e);
	}

	public class HyperlinkEvent : EventObject
	{
		/// <summary>
		/// Only ACTIVATED exists here; the real HyperlinkEvent.EventType also has ENTERED and
		/// EXITED.
		/// </summary>
		public sealed class EventType
		{
			public static readonly EventType ACTIVATED = new EventType("ACTIVATED");
			private readonly string name;
			private EventType(string name) { this.name = name; }
			public override string ToString() => name;
		}

		private readonly EventType type;
		private readonly java.net.URL url;
		private readonly string description;
		private readonly javax.swing.text.Element sourceElement;

		public HyperlinkEvent(object source, EventType type, java.net.URL u) : this(source, type, u, null, null) { }
		public HyperlinkEvent(object source, EventType type, java.net.URL u, string desc, javax.swing.text.Element sourceElement) : base(source)
		{
			this.type = type;
			url = u;
			description = desc;
			this.sourceElement = sourceElement;
		}

		public EventType getEventType() => type;
		public java.net.URL getURL() => url;
		public string getDescription() => description;
	}

	public interface HyperlinkListener : EventListener
	{
		void hyperlinkUpdate(HyperlinkEvent e);
	}

	public class PopupMenuEvent : EventObject
	{
		public PopupMenuEvent(object source) : base(source) { }
	}

	public interface PopupMenuListener : EventListener
	{
		void popupMenuWillBecomeVisible(PopupMenuEvent e);
		void popupMenuWillBecomeInvisible(PopupMenuEvent e);
		void popupMenuCanceled(PopupMenuEvent e);
	}

	public class TreeSelectionEvent : EventObject
	{
		private readonly javax.swing.tree.TreePath[] paths;
		private readonly bool[] areNew;
		private readonly javax.swing.tree.TreePath oldLead;
		private readonly javax.swing.tree.TreePath newLead;

		public TreeSelectionEvent(object source, javax.swing.tree.TreePath[] paths, bool[] areNew, javax.swing.tree.TreePath oldLeadSelectionPath, javax.swing.tree.TreePath newLeadSelectionPath) : base(source)
		{
			this.paths = paths;
			this.areNew = areNew;
			oldLead = oldLeadSelectionPath;
			newLead = newLeadSelectionPath;
		}

		public javax.swing.tree.TreePath getPath() => paths != null && paths.Length > 0 ? paths[0] : null;
		public javax.swing.tree.TreePath[] getPaths() => paths;
		public bool isAddedPath(javax.swing.tree.TreePath path)
		{
			for (int i = 0; i < paths.Length; i++)
			{
				if (paths[i].equals(path)) return areNew[i];
			}
			// A path that is not in the event gives false here, where the real TreeSelectionEvent
			// throws IllegalArgumentException.
			return false;
		}
		public javax.swing.tree.TreePath getOldLeadSelectionPath() => oldLead;
		public javax.swing.tree.TreePath getNewLeadSelectionPath() => newLead;
	}

	public interface TreeSelectionListener : EventListener
	{
		void valueChanged(TreeSelectionEvent e);
	}

	public class ListSelectionEvent : EventObject
	{
		private readonly int first;
		private readonly int last;
		private readonly bool adjusting;

		public ListSelectionEvent(object source, int firstIndex, int lastIndex, bool isAdjusting) : base(source)
		{
			first = firstIndex;
			last = lastIndex;
			adjusting = isAdjusting;
		}

		public int getFirstIndex() => first;
		public int getLastIndex() => last;
		public bool getValueIsAdjusting() => adjusting;
	}

	public interface ListSelectionListener : EventListener
	{
		void valueChanged(ListSelectionEvent e);
	}

	public class ListDataEvent : EventObject
	{
		public const int CONTENTS_CHANGED = 0;
		public const int INTERVAL_ADDED = 1;
		public const int INTERVAL_REMOVED = 2;
		private readonly int type;
		private readonly int index0;
		private readonly int index1;

		public ListDataEvent(object source, int type, int index0, int index1) : base(source)
		{
			this.type = type;
			this.index0 = System.Math.Min(index0, index1);
			this.index1 = System.Math.Max(index0, index1);
		}

		public int getType() => type;
		public int getIndex0() => index0;
		public int getIndex1() => index1;
	}

	public interface ListDataListener : EventListener
	{
		void intervalAdded(ListDataEvent e);
		void intervalRemoved(ListDataEvent e);
		void contentsChanged(ListDataEvent e);
	}

	public interface MouseInputListener : MouseListener, MouseMotionListener
	{
	}

	public abstract class MouseInputAdapter : MouseAdapter, MouseInputListener
	{
	}
}

namespace javax.swing.@event
{
	public class TreeModelEvent : java.util.EventObject
	{
		protected internal javax.swing.tree.TreePath path;
		protected internal int[] childIndices;
		protected internal object[] children;

		public TreeModelEvent(object source, object[] path, int[] childIndices, object[] children) : this(source, path == null ? null : new javax.swing.tree.TreePath(path), childIndices, children) { }

		public TreeModelEvent(object source, javax.swing.tree.TreePath path, int[] childIndices, object[] children) : base(source)
		{
			this.path = path;
			this.childIndices = childIndices;
			this.children = children;
		}

		public virtual javax.swing.tree.TreePath getTreePath() => path;
		public virtual object[] getPath() => path?.getPath();
		public virtual object[] getChildren() => children;
	}

	public interface TreeModelListener : java.util.EventListener
	{
		void treeNodesChanged(TreeModelEvent e);
		void treeNodesInserted(TreeModelEvent e);
		void treeNodesRemoved(TreeModelEvent e);
		void treeStructureChanged(TreeModelEvent e);
	}

}
