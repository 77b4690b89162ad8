// Stand-in for IKVM's Java class library (javax.accessibility): the accessible context a component hands out,
// with its name, role and state set kept as plain state.
using System.Collections.Generic;

namespace javax.accessibility
{
	public interface Accessible
	{
		AccessibleContext getAccessibleContext();
	}

	public abstract class AccessibleContext : java.lang.Object
	{
		protected internal string accessibleName;
		protected internal Accessible accessibleParent;

		public virtual string getAccessibleName() => accessibleName;

		/// <summary>
		/// No property change is fired here; Java's AccessibleContext fires
		/// ACCESSIBLE_NAME_PROPERTY when the name is set.
		/// </summary>
		public virtual void setAccessibleName(string s)
		{
			accessibleName = s;
		}

		public virtual Accessible getAccessibleParent() => accessibleParent;

		public abstract AccessibleRole getAccessibleRole();

		public abstract AccessibleStateSet getAccessibleStateSet();
	}

	public class AccessibleBundle : java.lang.Object
	{
		protected internal string key;

		protected internal AccessibleBundle(string key)
		{
			this.key = key;
		}

		/// <summary>
		/// Returns the key itself; Java's toString gives the localized display string for the key.
		/// </summary>
		public override string toString() => key;
	}

	public class AccessibleRole : AccessibleBundle
	{
		public static readonly AccessibleRole FRAME = new AccessibleRole("frame");
		public static readonly AccessibleRole PANEL = new AccessibleRole("panel");
		public static readonly AccessibleRole DIALOG = new AccessibleRole("dialog");
		public static readonly AccessibleRole ROOT_PANE = new AccessibleRole("root pane");
		public static readonly AccessibleRole PUSH_BUTTON = new AccessibleRole("push button");
		public static readonly AccessibleRole LABEL = new AccessibleRole("label");
		public static readonly AccessibleRole TEXT = new AccessibleRole("text");
		public static readonly AccessibleRole UNKNOWN = new AccessibleRole("unknown");

		protected internal AccessibleRole(string key) : base(key) { }
	}

	public class AccessibleState : AccessibleBundle
	{
		public static readonly AccessibleState ACTIVE = new AccessibleState("active");
		public static readonly AccessibleState ENABLED = new AccessibleState("enabled");
		public static readonly AccessibleState VISIBLE = new AccessibleState("visible");
		public static readonly AccessibleState SHOWING = new AccessibleState("showing");
		public static readonly AccessibleState FOCUSABLE = new AccessibleState("focusable");
		public static readonly AccessibleState FOCUSED = new AccessibleState("focused");
		public static readonly AccessibleState SELECTED = new AccessibleState("selected");
		public static readonly AccessibleState OPAQUE = new AccessibleState("opaque");

		protected internal AccessibleState(string key) : base(key) { }
	}

	public class AccessibleStateSet : java.lang.Object
	{
		private readonly List<AccessibleState> states = new List<AccessibleState>();

		public AccessibleStateSet()
		{
		}

		public virtual bool add(AccessibleState state)
		{
			if (states.Contains(state)) return false;
			states.Add(state);
			return true;
		}

		public virtual bool remove(AccessibleState state) => states.Remove(state);

		public virtual bool contains(AccessibleState state) => states.Contains(state);

		public virtual void clear() => states.Clear();

		public virtual AccessibleState[] toArray() => states.ToArray();

		public override string toString() => string.Join(",", states);
	}
}
