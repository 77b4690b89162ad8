// Stand-in for IKVM's Java class library (java.beans property change support), which no registry here serves.
using java.lang;
using JObject = java.lang.Object;

namespace java.beans
{
	public interface PropertyChangeListener : java.util.EventListener
	{
		void propertyChange(PropertyChangeEvent evt);
	}

	public class PropertyChangeEvent : java.util.EventObject
	{
		private readonly string propertyName;
		private readonly object oldValue, newValue;
		/// <summary>
		/// This stub has no setPropagationId, so propagationId stays null and toString always shows
		/// propagationId=null, whereas Java's PropertyChangeEvent lets it be set.
		/// </summary>
		private object propagationId;

		public PropertyChangeEvent(object source, string propertyName, object oldValue, object newValue) : base(source)
		{
			this.propertyName = propertyName;
			this.oldValue = oldValue;
			this.newValue = newValue;
		}

		public virtual string getPropertyName() => propertyName;
		public virtual object getOldValue() => oldValue;
		public virtual object getNewValue() => newValue;

		public override string toString() => GetType().FullName + "[propertyName=" + propertyName + "; oldValue=" + java.lang.String.valueOf(oldValue)
			+ "; newValue=" + java.lang.String.valueOf(newValue) + "; propagationId=" + java.lang.String.valueOf(propagationId) + "; source=" + java.lang.String.valueOf(source) + "]";
	}

	public class PropertyChangeListenerProxy : java.util.EventListenerProxy, PropertyChangeListener
	{
		private readonly string propertyName;
		public PropertyChangeListenerProxy(string propertyName, PropertyChangeListener listener) : base(listener) { this.propertyName = propertyName; }
		public virtual void propertyChange(PropertyChangeEvent evt) => ((PropertyChangeListener)getListener()).propertyChange(evt);
		public virtual string getPropertyName() => propertyName;
	}

	public class PropertyChangeSupport : JObject, java.io.Serializable
	{
		private readonly object source;
		private readonly System.Collections.Generic.List<PropertyChangeListener> all = new System.Collections.Generic.List<PropertyChangeListener>();
		private readonly System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<PropertyChangeListener>> named = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<PropertyChangeListener>>();

		public PropertyChangeSupport(object sourceBean)
		{
			source = sourceBean;
		}

		public virtual void addPropertyChangeListener(PropertyChangeListener listener)
		{
			if (listener == null) return;
			if (listener is PropertyChangeListenerProxy proxy)
			{
				addPropertyChangeListener(proxy.getPropertyName(), (PropertyChangeListener)proxy.getListener());
				return;
			}
			lock (this) all.Add(listener);
		}

		public virtual void removePropertyChangeListener(PropertyChangeListener listener)
		{
			if (listener == null) return;
			if (listener is PropertyChangeListenerProxy proxy)
			{
				removePropertyChangeListener(proxy.getPropertyName(), (PropertyChangeListener)proxy.getListener());
				return;
			}
			lock (this) all.Remove(listener);
		}

		public virtual void addPropertyChangeListener(string propertyName, PropertyChangeListener listener)
		{
			if (listener == null || propertyName == null) return;
			lock (this)
			{
				if (!named.TryGetValue(propertyName, out var l)) named[propertyName] = l = new System.Collections.Generic.List<PropertyChangeListener>();
				l.Add(listener);
			}
		}

		public virtual void removePropertyChangeListener(string propertyName, PropertyChangeListener listener)
		{
			if (listener == null || propertyName == null) return;
			lock (this)
			{
				if (named.TryGetValue(propertyName, out var l)) l.Remove(listener);
			}
		}

		public virtual PropertyChangeListener[] getPropertyChangeListeners()
		{
			lock (this)
			{
				var r = new System.Collections.Generic.List<PropertyChangeListener>(all);
				foreach (var kv in named)
					foreach (var l in kv.Value) r.Add(new PropertyChangeListenerProxy(kv.Key, l));
				return r.ToArray();
			}
		}

		public virtual PropertyChangeListener[] getPropertyChangeListeners(string propertyName)
		{
			// A null propertyName throws ArgumentNullException from Dictionary.TryGetValue here,
			// where Java returns an empty array.
			lock (this) return named.TryGetValue(propertyName, out var l) ? l.ToArray() : new PropertyChangeListener[0];
		}

		public virtual void firePropertyChange(string propertyName, object oldValue, object newValue)
		{
			if (oldValue == null || newValue == null || !JObject.instancehelper_equals(oldValue, newValue))
			{
				firePropertyChange(new PropertyChangeEvent(source, propertyName, oldValue, newValue));
			}
		}

		public virtual void firePropertyChange(string propertyName, int oldValue, int newValue)
		{
			if (oldValue != newValue) firePropertyChange(propertyName, Integer.valueOf(oldValue), Integer.valueOf(newValue));
		}

		public virtual void firePropertyChange(string propertyName, bool oldValue, bool newValue)
		{
			if (oldValue != newValue) firePropertyChange(propertyName, java.lang.Boolean.valueOf(oldValue), java.lang.Boolean.valueOf(newValue));
		}

		public virtual void firePropertyChange(PropertyChangeEvent evt)
		{
			object oldValue = evt.getOldValue(), newValue = evt.getNewValue();
			if (oldValue != null && newValue != null && JObject.instancehelper_equals(oldValue, newValue)) return;
			PropertyChangeListener[] common, specific = null;
			lock (this)
			{
				common = all.ToArray();
				string name = evt.getPropertyName();
				if (name != null && named.TryGetValue(name, out var l)) specific = l.ToArray();
			}
			foreach (var l in common) l.propertyChange(evt);
			if (specific != null) foreach (var l in specific) l.propertyChange(evt);
		}
	}
}

namespace java.util
{
	public abstract class EventListenerProxy : java.lang.Object, EventListener
	{
		private readonly EventListener listener;
		protected EventListenerProxy(EventListener listener) { this.listener = listener; }
		public EventListener getListener() => listener;
	}
}
