// Stand-in for IKVM's Java class library (javax.swing Action, AbstractAction, KeyStroke, InputMap, ActionMap):
// actions keep their values and enabled state and tell their property change listeners of changes;
// key strokes are shared value objects; input and action maps are plain lookups with parents.
using System.Collections.Generic;
using java.awt.@event;
using java.beans;

namespace javax.swing
{
	public interface Action : ActionListener
	{
		object getValue(string key);
		void putValue(string key, object value);
		void setEnabled(bool b);
		bool isEnabled();
		void addPropertyChangeListener(PropertyChangeListener listener);
		void removePropertyChangeListener(PropertyChangeListener listener);

		public const string DEFAULT = "Default";
		public const string NAME = "Name";
		public const string SHORT_DESCRIPTION = "ShortDescription";
		public const string SMALL_ICON = "SmallIcon";
		public const string ACTION_COMMAND_KEY = "ActionCommandKey";
		public const string ACCELERATOR_KEY = "AcceleratorKey";
		/// <summary>
		/// Swing's Action also defines other keys, such as LARGE_ICON_KEY and SELECTED_KEY, which
		/// this stub lacks.
		/// </summary>
		public const string MNEMONIC_KEY = "MnemonicKey";
	}

	public abstract class AbstractAction : java.lang.Object, Action, java.lang.Cloneable, java.io.Serializable
	{
		public const string DEFAULT = "Default";
		public const string NAME = "Name";
		public const string SHORT_DESCRIPTION = "ShortDescription";
		public const string SMALL_ICON = "SmallIcon";
		public const string ACTION_COMMAND_KEY = "ActionCommandKey";
		public const string ACCELERATOR_KEY = "AcceleratorKey";
		public const string MNEMONIC_KEY = "MnemonicKey";

		protected internal bool enabled = true;
		private readonly Dictionary<string, object> values = new Dictionary<string, object>();
		private readonly List<PropertyChangeListener> listeners = new List<PropertyChangeListener>();

		public AbstractAction()
		{
		}

		public AbstractAction(string name)
		{
			putValue(NAME, name);
		}

		public AbstractAction(string name, Icon icon)
		{
			putValue(NAME, name);
			putValue(SMALL_ICON, icon);
		}

		protected AbstractAction(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
		}

		public virtual object getValue(string key)
		{
			lock (values)
			{
				return key != null && values.TryGetValue(key, out object v) ? v : null;
			}
		}

		/// <summary>
		/// Swing treats the key "enabled" apart: putValue sets the enabled state from it and
		/// getValue returns that state. This stub stores "enabled" in the table like any other key,
		/// so isEnabled does not follow it.
		/// </summary>
		public virtual void putValue(string key, object newValue)
		{
			object old;
			lock (values)
			{
				values.TryGetValue(key, out old);
				if (newValue == null) values.Remove(key);
				else values[key] = newValue;
			}
			firePropertyChange(key, old, newValue);
		}

		public virtual bool isEnabled() => enabled;

		public virtual void setEnabled(bool newValue)
		{
			bool old = enabled;
			if (old != newValue)
			{
				enabled = newValue;
				firePropertyChange("enabled", java.lang.Boolean.valueOf(old), java.lang.Boolean.valueOf(newValue));
			}
		}

		public virtual object[] getKeys()
		{
			lock (values)
			{
				if (values.Count == 0) return null;
				return new List<string>(values.Keys).ToArray();
			}
		}

		public virtual void addPropertyChangeListener(PropertyChangeListener listener)
		{
			if (listener == null) return;
			lock (listeners) listeners.Add(listener);
		}

		public virtual void removePropertyChangeListener(PropertyChangeListener listener)
		{
			lock (listeners) listeners.Remove(listener);
		}

		public virtual PropertyChangeListener[] getPropertyChangeListeners()
		{
			lock (listeners) return listeners.ToArray();
		}

		protected internal virtual void firePropertyChange(string propertyName, object oldValue, object newValue)
		{
			if (oldValue != null && newValue != null && oldValue.Equals(newValue)) return;
			PropertyChangeListener[] copy;
			lock (listeners)
			{
				if (listeners.Count == 0) return;
				copy = listeners.ToArray();
			}
			PropertyChangeEvent e = new PropertyChangeEvent(this, propertyName, oldValue, newValue);
			foreach (PropertyChangeListener l in copy) l.propertyChange(e);
		}

		public abstract void actionPerformed(ActionEvent e);
	}

	public class KeyStroke : java.lang.Object, java.io.Serializable
	{
		private static readonly Dictionary<(char, int, int, bool), KeyStroke> cache = new Dictionary<(char, int, int, bool), KeyStroke>();

		private readonly char keyChar;
		private readonly int keyCode;
		private readonly int modifiers;
		private readonly bool onKeyRelease;

		private KeyStroke(char keyChar, int keyCode, int modifiers, bool onKeyRelease)
		{
			this.keyChar = keyChar;
			this.keyCode = keyCode;
			this.modifiers = modifiers;
			this.onKeyRelease = onKeyRelease;
		}

		private static KeyStroke get(char keyChar, int keyCode, int modifiers, bool onKeyRelease)
		{
			modifiers = NormalizeModifiers(modifiers);
			lock (cache)
			{
				var key = (keyChar, keyCode, modifiers, onKeyRelease);
				if (!cache.TryGetValue(key, out KeyStroke ks))
				{
					ks = new KeyStroke(keyChar, keyCode, modifiers, onKeyRelease);
					cache[key] = ks;
				}
				return ks;
			}
		}

		// Old (SHIFT_MASK=1, CTRL_MASK=2, META_MASK=4, ALT_MASK=8, ALT_GRAPH_MASK=32) and extended
		// (SHIFT_DOWN=64, CTRL_DOWN=128, META_DOWN=256, ALT_DOWN=512, ALT_GRAPH_DOWN=8192) masks are both kept.
		private static int NormalizeModifiers(int m)
		{
			if ((m & 1) != 0 || (m & 64) != 0) m |= 1 | 64;
			if ((m & 2) != 0 || (m & 128) != 0) m |= 2 | 128;
			if ((m & 4) != 0 || (m & 256) != 0) m |= 4 | 256;
			if ((m & 8) != 0 || (m & 512) != 0) m |= 8 | 512;
			if ((m & 32) != 0 || (m & 8192) != 0) m |= 32 | 8192;
			return m & (1 | 2 | 4 | 8 | 32 | 64 | 128 | 256 | 512 | 8192);
		}

		public static KeyStroke getKeyStroke(int keyCode, int modifiers) => get('\uffff', keyCode, modifiers, false);

		public static KeyStroke getKeyStroke(int keyCode, int modifiers, bool onKeyRelease) => get('\uffff', keyCode, modifiers, onKeyRelease);

		public static KeyStroke getKeyStrokeForEvent(KeyEvent anEvent)
		{
			switch (anEvent.getID())
			{
				case KeyEvent.KEY_PRESSED:
					return get('\uffff', anEvent.getKeyCode(), anEvent.getModifiers(), false);
				case KeyEvent.KEY_RELEASED:
					return get('\uffff', anEvent.getKeyCode(), anEvent.getModifiers(), true);
				case KeyEvent.KEY_TYPED:
					return get(anEvent.getKeyChar(), 0, anEvent.getModifiers(), false);
				default:
					return null;
			}
		}

		public char getKeyChar() => keyChar;
		public int getKeyCode() => keyCode;
		public int getModifiers() => modifiers;

		public override int hashCode() => System.HashCode.Combine(keyChar, keyCode, modifiers, onKeyRelease);

		public override bool equals(object obj) => obj is KeyStroke k && k.keyChar == keyChar && k.keyCode == keyCode && k.modifiers == modifiers && k.onKeyRelease == onKeyRelease;

		public override string toString()
		{
			string mods = "";
			if ((modifiers & 1) != 0) mods += "shift ";
			if ((modifiers & 2) != 0) mods += "ctrl ";
			if ((modifiers & 4) != 0) mods += "meta ";
			if ((modifiers & 8) != 0) mods += "alt ";
			if (keyCode == 0) return mods + "typed " + keyChar;
			// Swing writes the key as its constant name without the VK_ prefix, such as ENTER, and
			// names Alt Graph among the modifiers. This stub uses KeyEvent.getKeyText and leaves
			// Alt Graph out.
			return mods + (onKeyRelease ? "released " : "pressed ") + KeyEvent.getKeyText(keyCode);
		}
	}

	public class InputMap : java.lang.Object, java.io.Serializable
	{
		private readonly Dictionary<KeyStroke, object> bindings = new Dictionary<KeyStroke, object>();
		private InputMap parent;

		public InputMap()
		{
		}

		public virtual void setParent(InputMap map)
		{
			parent = map;
		}

		public virtual InputMap getParent() => parent;

		public virtual void put(KeyStroke keyStroke, object actionMapKey)
		{
			if (keyStroke == null) return;
			if (actionMapKey == null) bindings.Remove(keyStroke);
			else bindings[keyStroke] = actionMapKey;
		}

		// The project's decompiled callers pass the key stroke typed as object.
		public virtual void put(object keyStroke, object actionMapKey) => put((KeyStroke)keyStroke, actionMapKey);

		public virtual object get(KeyStroke keyStroke)
		{
			if (keyStroke != null && bindings.TryGetValue(keyStroke, out object v)) return v;
			return parent?.get(keyStroke);
		}

		public virtual void remove(KeyStroke key)
		{
			if (key != null) bindings.Remove(key);
		}

		public virtual void clear() => bindings.Clear();

		public virtual KeyStroke[] keys() => bindings.Count == 0 ? null : new List<KeyStroke>(bindings.Keys).ToArray();

		public virtual int size() => bindings.Count;
	}

	public class ComponentInputMap : InputMap
	{
		private readonly JComponent component;

		/// <summary>
		/// Swing throws IllegalArgumentException for a null component and refuses a parent that is
		/// not a ComponentInputMap of the same component. This stub takes any component, and
		/// setParent takes any map.
		/// </summary>
		public ComponentInputMap(JComponent component)
		{
			this.component = component;
		}

		public virtual JComponent getComponent() => component;
	}

	public class ActionMap : java.lang.Object, java.io.Serializable
	{
		private readonly Dictionary<object, Action> bindings = new Dictionary<object, Action>();
		private ActionMap parent;

		public virtual void setParent(ActionMap map)
		{
			parent = map;
		}

		public virtual ActionMap getParent() => parent;

		public virtual void put(object key, Action action)
		{
			if (key == null) return;
			if (action == null) bindings.Remove(key);
			else bindings[key] = action;
		}

		public virtual Action get(object key)
		{
			if (key != null && bindings.TryGetValue(key, out Action a)) return a;
			return parent?.get(key);
		}

		public virtual void remove(object key)
		{
			if (key != null) bindings.Remove(key);
		}

		public virtual void clear() => bindings.Clear();

		public virtual object[] keys() => bindings.Count == 0 ? null : new List<object>(bindings.Keys).ToArray();

		public virtual int size() => bindings.Count;
	}
}
