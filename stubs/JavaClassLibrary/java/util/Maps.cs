// Stand-in for IKVM's Java class library (java.util maps and sets: HashMap, Hashtable, WeakHashMap,
// TreeMap, HashSet, TreeSet, Dictionary), which no registry here serves. Keys compare with Java's equals/hashCode.
using System;
using System.Collections.Generic;
using java.lang;
using JObject = java.lang.Object;

namespace java.util
{
	internal sealed class Entry : JObject, Map.Entry
	{
		private readonly AbstractMap map;
		private readonly object key;
		private object value;

		internal Entry(AbstractMap map, object key, object value) { this.map = map; this.key = key; this.value = value; }

		public object getKey() => key;
		public object getValue() => value;

		public override bool equals(object obj) => obj is Map.Entry e && Util.Eq(key, e.getKey()) && Util.Eq(value, e.getValue());
		public override int hashCode() => Util.Hash(key) ^ Util.Hash(value);
		public override string toString() => java.lang.String.valueOf(key) + "=" + java.lang.String.valueOf(value);
	}

	public abstract class AbstractMap : JObject, Map
	{
		// The map's entries in iteration order.
		internal abstract IEnumerable<KeyValuePair<object, object>> Pairs();

		public abstract int size();
		public virtual bool isEmpty() => size() == 0;
		public abstract object get(object key);
		public abstract object put(object key, object value);
		public abstract object remove(object key);
		public abstract bool containsKey(object key);
		public abstract void clear();

		public virtual bool containsValue(object value)
		{
			foreach (var kv in Pairs())
			{
				if (Util.Eq(value, kv.Value)) return true;
			}
			return false;
		}

		public virtual void putAll(Map m)
		{
			for (Iterator it = m.entrySet().iterator(); it.hasNext();)
			{
				var e = (Map.Entry)it.next();
				put(e.getKey(), e.getValue());
			}
		}

		private List<KeyValuePair<object, object>> Snapshot() => new List<KeyValuePair<object, object>>(Pairs());

		public virtual Set keySet() => new ViewSet(this, 0);
		/// <summary>
		/// The values view is the same ViewSet, so its equals compares as a set. Java's values
		/// collection for HashMap or TreeMap compares only by identity.
		/// </summary>
		public virtual Collection values() => new ViewSet(this, 1);
		public virtual Set entrySet() => new ViewSet(this, 2);

		public override bool equals(object obj)
		{
			if (ReferenceEquals(obj, this)) return true;
			if (!(obj is Map m) || m.size() != size()) return false;
			foreach (var kv in Pairs())
			{
				if (!m.containsKey(kv.Key) || !Util.Eq(kv.Value, m.get(kv.Key))) return false;
			}
			return true;
		}

		public override int hashCode()
		{
			int h = 0;
			foreach (var kv in Pairs()) h += Util.Hash(kv.Key) ^ Util.Hash(kv.Value);
			return h;
		}

		public override string toString()
		{
			var sb = new System.Text.StringBuilder("{");
			bool first = true;
			foreach (var kv in Pairs())
			{
				if (!first) sb.Append(", ");
				first = false;
				sb.Append(Util.Str(kv.Key, this)).Append('=').Append(Util.Str(kv.Value, this));
			}
			return sb.Append('}').ToString();
		}

		// keySet (0), values (1) and entrySet (2): live views; iterating walks a snapshot, remove goes to the map.
		private sealed class ViewSet : AbstractCollection, Set
		{
			private readonly AbstractMap map;
			private readonly int kind;

			internal ViewSet(AbstractMap map, int kind) { this.map = map; this.kind = kind; }

			public override int size() => map.size();
			public override void clear() => map.clear();

			public override bool contains(object o)
			{
				if (kind == 0) return map.containsKey(o);
				if (kind == 1) return map.containsValue(o);
				return o is Map.Entry e && map.containsKey(e.getKey()) && Util.Eq(map.get(e.getKey()), e.getValue());
			}

			public override bool remove(object o)
			{
				if (kind == 0)
				{
					if (!map.containsKey(o)) return false;
					map.remove(o);
					return true;
				}
				return base.remove(o);
			}

			/// <summary>
			/// Each iterator copies the entries when it is created. Changing the map during a loop
			/// therefore never throws ConcurrentModificationException here, as Java's fail-fast
			/// iterators can, and the loop keeps seeing the old entries.
			/// </summary>
			public override Iterator iterator() => new Itr(this);

			public override bool equals(object obj)
			{
				if (!(obj is Set s) || s.size() != size()) return false;
				return containsAll(s);
			}

			public override int hashCode()
			{
				int h = 0;
				for (Iterator it = iterator(); it.hasNext();) h += Util.Hash(it.next());
				return h;
			}

			private sealed class Itr : Iterator
			{
				private readonly ViewSet view;
				private readonly List<KeyValuePair<object, object>> items;
				private int i;

				internal Itr(ViewSet view) { this.view = view; items = view.map.Snapshot(); }

				public bool hasNext() => i < items.Count;

				public object next()
				{
					if (i >= items.Count) throw new NoSuchElementException();
					var kv = items[i++];
					if (view.kind == 0) return kv.Key;
					if (view.kind == 1) return kv.Value;
					return new Entry(view.map, kv.Key, kv.Value);
				}

				public void remove()
				{
					// Calling this before next reads items[-1] and throws
					// ArgumentOutOfRangeException, where Java throws IllegalStateException. A
					// second call for the same element removes the key again instead of throwing.
					view.map.remove(items[i - 1].Key);
				}
			}
		}
	}

	public class HashMap : AbstractMap, Cloneable, java.io.Serializable
	{
		// Entries in insertion order, found through a dictionary keyed with Java's equals/hashCode.
		private static readonly object NullKey = new object();
		private Dictionary<object, LinkedListNode<KeyValuePair<object, object>>> dict = new Dictionary<object, LinkedListNode<KeyValuePair<object, object>>>(JavaEq.Instance);
		private LinkedList<KeyValuePair<object, object>> order = new LinkedList<KeyValuePair<object, object>>();

		public HashMap() { }
		public HashMap(Map m) { putAll(m); }

		private static object K(object key) => key ?? NullKey;

		/// <summary>
		/// Iteration, toString and keySet follow insertion order here, and so does HashSet. Java's
		/// HashMap orders entries by hash bucket, so loop order and printed maps can differ from
		/// Java.
		/// </summary>
		internal override IEnumerable<KeyValuePair<object, object>> Pairs()
		{
			var r = new KeyValuePair<object, object>[order.Count];
			order.CopyTo(r, 0);
			return r;
		}

		public override int size() => dict.Count;
		public override object get(object key) => dict.TryGetValue(K(key), out var n) ? n.Value.Value : null;
		public override bool containsKey(object key) => dict.ContainsKey(K(key));

		public override object put(object key, object value)
		{
			object k = K(key);
			if (dict.TryGetValue(k, out var n))
			{
				object old = n.Value.Value;
				n.Value = new KeyValuePair<object, object>(n.Value.Key, value);
				return old;
			}
			dict[k] = order.AddLast(new KeyValuePair<object, object>(key, value));
			return null;
		}

		public override object remove(object key)
		{
			object k = K(key);
			if (!dict.TryGetValue(k, out var n)) return null;
			dict.Remove(k);
			order.Remove(n);
			return n.Value.Value;
		}

		public override void clear() { dict.Clear(); order.Clear(); }
	}

	public class TreeMap : AbstractMap, SortedMap, Cloneable, java.io.Serializable
	{
		private readonly Comparator comparator;
		private readonly List<KeyValuePair<object, object>> items = new List<KeyValuePair<object, object>>();

		public TreeMap() { }
		public TreeMap(Comparator c) { comparator = c; }

		private int Cmp(object a, object b) => comparator != null ? comparator.compare(a, b) : Util.CompareNatural(a, b);

		private int Find(object key)
		{
			int lo = 0, hi = items.Count - 1;
			while (lo <= hi)
			{
				int mid = (lo + hi) >> 1;
				int c = Cmp(items[mid].Key, key);
				if (c < 0) lo = mid + 1;
				else if (c > 0) hi = mid - 1;
				else return mid;
			}
			return ~lo;
		}

		internal override IEnumerable<KeyValuePair<object, object>> Pairs() => items.ToArray();
		public override int size() => items.Count;
		public override object get(object key) { int i = Find(key); return i >= 0 ? items[i].Value : null; }
		public override bool containsKey(object key) => Find(key) >= 0;

		public override object put(object key, object value)
		{
			// On an empty map Find compares nothing, so a first key that the ordering cannot
			// handle is stored here. Java's TreeMap.put compares the key with itself first and
			// throws.
			int i = Find(key);
			if (i >= 0)
			{
				object old = items[i].Value;
				items[i] = new KeyValuePair<object, object>(items[i].Key, value);
				return old;
			}
			items.Insert(~i, new KeyValuePair<object, object>(key, value));
			return null;
		}

		public override object remove(object key)
		{
			int i = Find(key);
			if (i < 0) return null;
			object old = items[i].Value;
			items.RemoveAt(i);
			return old;
		}

		public override void clear() => items.Clear();
	}

	public abstract class Dictionary : JObject
	{
		public abstract int size();
		public abstract Enumeration keys();
		public abstract object get(object key);
		public abstract object put(object key, object value);
		public abstract object remove(object key);
	}

	public class Hashtable : Dictionary, Map, Cloneable, java.io.Serializable
	{
		private HashMap map = new HashMap();

		public Hashtable() { }
		public Hashtable(int initialCapacity) { }

		public override int size() { lock (this) return map.size(); }
		public virtual bool isEmpty() { lock (this) return map.isEmpty(); }

		public override object get(object key)
		{
			// A null key reaches the HashMap, which allows it, so get, remove and containsKey
			// return null or false here. Java's Hashtable throws NullPointerException for these.
			lock (this) return map.get(key);
		}

		public override object put(object key, object value)
		{
			if (key == null || value == null) throw new NullPointerException();
			lock (this) return map.put(key, value);
		}

		public override object remove(object key)
		{
			lock (this) return map.remove(key);
		}

		public virtual bool containsKey(object key)
		{
			lock (this) return map.containsKey(key);
		}

		public virtual bool containsValue(object value) { lock (this) return map.containsValue(value); }
		public virtual void putAll(Map m) { lock (this) { for (Iterator it = m.entrySet().iterator(); it.hasNext();) { var e = (Map.Entry)it.next(); put(e.getKey(), e.getValue()); } } }
		public virtual void clear() { lock (this) map.clear(); }
		/// <summary>
		/// These views come straight from the inner HashMap and take no lock. Java's Hashtable
		/// returns views that synchronize on the table.
		/// </summary>
		public virtual Set keySet() => map.keySet();
		public virtual Collection values() => map.values();
		public virtual Set entrySet() => map.entrySet();
		public override Enumeration keys() { lock (this) return new Vector.Enumerator(map.keySet().toArray()); }

		public override bool equals(object obj) => ReferenceEquals(obj, this) || map.equals(obj);
		public override int hashCode() => map.hashCode();
		public override string toString() { lock (this) return map.toString(); }
	}

	public class WeakHashMap : AbstractMap
	{
		// Keys are held weakly: an entry goes once its key is collected.
		private readonly List<KeyValuePair<WeakReference, object>> items = new List<KeyValuePair<WeakReference, object>>();

		public WeakHashMap() { }

		private void DropCollected() => items.RemoveAll(kv => kv.Key.Target == null && !ReferenceEquals(kv.Key, NullRef));
		private static readonly WeakReference NullRef = new WeakReference(null);

		private int Find(object key)
		{
			DropCollected();
			if (key == null) return items.FindIndex(kv => ReferenceEquals(kv.Key, NullRef));
			int h = Util.Hash(key);
			return items.FindIndex(kv => { object k = kv.Key.Target; return k != null && Util.Hash(k) == h && Util.Eq(key, k); });
		}

		internal override IEnumerable<KeyValuePair<object, object>> Pairs()
		{
			DropCollected();
			var r = new List<KeyValuePair<object, object>>();
			foreach (var kv in items)
			{
				object k = kv.Key.Target;
				if (k != null || ReferenceEquals(kv.Key, NullRef)) r.Add(new KeyValuePair<object, object>(k, kv.Value));
			}
			return r;
		}

		public override int size() { DropCollected(); return items.Count; }
		public override object get(object key) { int i = Find(key); return i >= 0 ? items[i].Value : null; }
		public override bool containsKey(object key) => Find(key) >= 0;

		public override object put(object key, object value)
		{
			int i = Find(key);
			if (i >= 0)
			{
				object old = items[i].Value;
				items[i] = new KeyValuePair<WeakReference, object>(items[i].Key, value);
				return old;
			}
			items.Add(new KeyValuePair<WeakReference, object>(key == null ? NullRef : new WeakReference(key), value));
			return null;
		}

		public override object remove(object key)
		{
			int i = Find(key);
			if (i < 0) return null;
			object old = items[i].Value;
			items.RemoveAt(i);
			return old;
		}

		public override void clear() => items.Clear();
	}

	public abstract class AbstractSet : AbstractCollection, Set
	{
		public override bool equals(object obj)
		{
			if (ReferenceEquals(obj, this)) return true;
			if (!(obj is Set s) || s.size() != size()) return false;
			return containsAll(s);
		}

		public override int hashCode()
		{
			int h = 0;
			for (Iterator it = iterator(); it.hasNext();) h += Util.Hash(it.next());
			return h;
		}
	}

	public class HashSet : AbstractSet, Cloneable, java.io.Serializable
	{
		private HashMap map = new HashMap();

		public HashSet() { }

		public override Iterator iterator() => map.keySet().iterator();
		public override int size() => map.size();
		public override bool contains(object o) => map.containsKey(o);
		public override bool add(object o) { if (map.containsKey(o)) return false; map.put(o, JObject.instancehelper_getClass(this)); return true; }
		public override bool remove(object o) { if (!map.containsKey(o)) return false; map.remove(o); return true; }
		public override void clear() => map.clear();
	}

	public class TreeSet : AbstractSet, SortedSet, Cloneable, java.io.Serializable
	{
		private readonly TreeMap map;

		public TreeSet() { map = new TreeMap(); }

		public override Iterator iterator() => map.keySet().iterator();
		public override int size() => map.size();
		public override bool contains(object o) => map.containsKey(o);
		public override bool add(object o) { if (map.containsKey(o)) return false; map.put(o, java.lang.Boolean.TRUE); return true; }
		public override bool remove(object o) { if (!map.containsKey(o)) return false; map.remove(o); return true; }
		public override void clear() => map.clear();
	}
}
