// Stand-in for IKVM's Java class library (java.util collections: interfaces, ArrayList, Vector, LinkedList,
// HashMap, Hashtable, WeakHashMap, TreeMap, HashSet, Collections, Arrays), which no registry here serves.
// Built on .NET collections; keys compare with Java's equals/hashCode (java.lang.Object bridges them to Equals/GetHashCode).
using System;
using System.Collections.Generic;
using java.lang;
using JObject = java.lang.Object;

namespace java.util
{
	public interface Iterator
	{
		bool hasNext();
		object next();
		void remove();
	}

	/// <summary>
	/// ListIterator declares no members in this stub, while Java's adds hasPrevious, previous,
	/// nextIndex, previousIndex, set and add, so iterators here only walk forward.
	/// </summary>
	public interface ListIterator : Iterator
	{
	}

	public interface Enumeration
	{
		bool hasMoreElements();
		object nextElement();
	}

	public interface Comparator
	{
		int compare(object o1, object o2);
		bool equals(object obj);
	}

	public interface Collection : Iterable
	{
		int size();
		bool isEmpty();
		bool contains(object o);
		bool add(object o);
		bool remove(object o);
		bool addAll(Collection c);
		bool containsAll(Collection c);
		void clear();
		object[] toArray();
		object[] toArray(object[] a);
	}

	public interface List : Collection
	{
		object get(int index);
		object set(int index, object element);
		void add(int index, object element);
		object remove(int index);
		int indexOf(object o);
	}

	public interface RandomAccess
	{
	}

	public interface Set : Collection
	{
	}

	public interface SortedSet : Set
	{
	}

	/// <summary>
	/// Queue declares nothing in this stub, unlike Java, where it adds offer, poll, peek, element
	/// and a no-argument remove.
	/// </summary>
	public interface Queue : Collection
	{
	}

	public interface Map
	{
		int size();
		bool isEmpty();
		object get(object key);
		object put(object key, object value);
		object remove(object key);
		bool containsKey(object key);
		bool containsValue(object value);
		void putAll(Map m);
		void clear();
		Set keySet();
		Collection values();
		Set entrySet();

		/// <summary>
		/// Entry has only getKey and getValue here, while Java's Map.Entry also has setValue.
		/// </summary>
		public interface Entry
		{
			object getKey();
			object getValue();
		}
	}

	public interface SortedMap : Map
	{
	}

	public class NoSuchElementException : RuntimeException
	{
		public NoSuchElementException() { }
	}

	internal static class Util
	{
		internal static bool Eq(object a, object b) => a == null ? b == null : JObject.instancehelper_equals(a, b);
		internal static int Hash(object a) => a == null ? 0 : JObject.instancehelper_hashCode(a);
		internal static int CompareNatural(object a, object b)
		{
			if (a is string s) return java.lang.String.CompareOrdinal(s, (string)b);
			if (a is Comparable c) return c.compareTo(b);
			if (a is IComparable ic) return ic.CompareTo(b);
			throw new ClassCastException(JObject.instancehelper_getClass(a).getName() + " is not Comparable");
		}

		internal static string Str(object a, object self) => ReferenceEquals(a, self) ? "(this Collection)" : java.lang.String.valueOf(a);

		internal static object[] Fill(Collection c, object[] a)
		{
			object[] src = c.toArray();
			if (a.Length < src.Length)
			{
				a = (object[])System.Array.CreateInstance(a.GetType().GetElementType(), src.Length);
			}
			System.Array.Copy(src, a, src.Length);
			if (a.Length > src.Length) a[src.Length] = null;
			return a;
		}
	}

	// Java equals/hashCode as a .NET comparer, with null allowed.
	internal sealed class JavaEq : IEqualityComparer<object>
	{
		internal static readonly JavaEq Instance = new JavaEq();
		public new bool Equals(object a, object b) => Util.Eq(a, b);
		public int GetHashCode(object o) => Util.Hash(o);
	}

	public abstract class AbstractCollection : JObject, Collection
	{
		public abstract Iterator iterator();
		public abstract int size();
		public virtual bool isEmpty() => size() == 0;

		public virtual bool contains(object o)
		{
			for (Iterator it = iterator(); it.hasNext();)
			{
				if (Util.Eq(o, it.next())) return true;
			}
			return false;
		}

		public virtual bool add(object o) => throw new UnsupportedOperationException();

		public virtual bool remove(object o)
		{
			for (Iterator it = iterator(); it.hasNext();)
			{
				if (Util.Eq(o, it.next())) { it.remove(); return true; }
			}
			return false;
		}

		public virtual bool addAll(Collection c)
		{
			bool changed = false;
			foreach (object o in c.toArray()) changed |= add(o);
			return changed;
		}

		public virtual bool containsAll(Collection c)
		{
			foreach (object o in c.toArray())
			{
				if (!contains(o)) return false;
			}
			return true;
		}

		public virtual void clear()
		{
			for (Iterator it = iterator(); it.hasNext();) { it.next(); it.remove(); }
		}

		public virtual object[] toArray()
		{
			var l = new System.Collections.Generic.List<object>();
			for (Iterator it = iterator(); it.hasNext();) l.Add(it.next());
			return l.ToArray();
		}

		public virtual object[] toArray(object[] a) => Util.Fill(this, a);

		public override string toString()
		{
			var sb = new System.Text.StringBuilder("[");
			bool first = true;
			for (Iterator it = iterator(); it.hasNext();)
			{
				if (!first) sb.Append(", ");
				first = false;
				sb.Append(Util.Str(it.next(), this));
			}
			return sb.Append(']').ToString();
		}
	}

	public abstract class AbstractList : AbstractCollection, List
	{
		public abstract object get(int index);
		public virtual object set(int index, object element) => throw new UnsupportedOperationException();
		public virtual void add(int index, object element) => throw new UnsupportedOperationException();
		public virtual object remove(int index) => throw new UnsupportedOperationException();

		public override bool add(object o)
		{
			add(size(), o);
			return true;
		}

		public virtual int indexOf(object o)
		{
			int n = size();
			for (int i = 0; i < n; i++)
			{
				if (Util.Eq(o, get(i))) return i;
			}
			return -1;
		}

		public override bool contains(object o) => indexOf(o) >= 0;

		public override void clear()
		{
			for (int i = size() - 1; i >= 0; i--) remove(i);
		}

		public override Iterator iterator() => new Itr(this, 0);

		public override bool equals(object obj)
		{
			if (ReferenceEquals(obj, this)) return true;
			if (!(obj is List other) || other.size() != size()) return false;
			for (int i = 0; i < size(); i++)
			{
				if (!Util.Eq(get(i), other.get(i))) return false;
			}
			return true;
		}

		public override int hashCode()
		{
			int h = 1;
			for (int i = 0; i < size(); i++) h = 31 * h + Util.Hash(get(i));
			return h;
		}

		// Walks the list by position; remove() takes out the element next() gave last.
		private sealed class Itr : ListIterator
		{
			private readonly AbstractList list;
			private int position;
			private bool gave;

			internal Itr(AbstractList list, int index)
			{
				this.list = list;
				position = index;
			}

			public bool hasNext() => position < list.size();

			/// <summary>
			/// No modification count is kept, so changing the list outside this iterator never
			/// throws ConcurrentModificationException as Java's AbstractList iterator does; it just
			/// reads whatever sits at the next position.
			/// </summary>
			public object next()
			{
				if (position >= list.size()) throw new NoSuchElementException();
				gave = true;
				return list.get(position++);
			}

			public void remove()
			{
				if (!gave) throw new IllegalStateException();
				list.remove(--position);
				gave = false;
			}
		}

		private sealed class SubList : AbstractList
		{
			private readonly AbstractList parent;
			private readonly int offset;
			private int count;

			private void Range(int i, int max)
			{
				if (i < 0 || i > max) throw new IndexOutOfBoundsException(i + " is not in 0.." + count);
			}

			public override int size() => count;
			public override object get(int index) { Range(index, count - 1); return parent.get(offset + index); }
			public override object set(int index, object element) { Range(index, count - 1); return parent.set(offset + index, element); }
			public override void add(int index, object element) { Range(index, count); parent.add(offset + index, element); count++; }
			public override object remove(int index) { Range(index, count - 1); object o = parent.remove(offset + index); count--; return o; }
		}
	}

	public abstract class AbstractSequentialList : AbstractList
	{
	}

	public class ArrayList : AbstractList, RandomAccess, Cloneable, java.io.Serializable
	{
		internal System.Collections.Generic.List<object> items;

		public ArrayList() { items = new System.Collections.Generic.List<object>(); }
		/// <summary>
		/// A negative capacity reaches the .NET List constructor, which throws
		/// ArgumentOutOfRangeException, not the IllegalArgumentException that Java's ArrayList
		/// throws.
		/// </summary>
		public ArrayList(int initialCapacity)
		{
			items = new System.Collections.Generic.List<object>(initialCapacity);
		}
		public ArrayList(Collection c) { items = new System.Collections.Generic.List<object>(c.toArray()); }

		private void Range(int index)
		{
			if (index < 0 || index >= items.Count) throw new IndexOutOfBoundsException(index + " is not in 0.." + items.Count);
		}

		public override int size() => items.Count;
		public override bool isEmpty() => items.Count == 0;
		public override object get(int index) { Range(index); return items[index]; }
		public override object set(int index, object element) { Range(index); object o = items[index]; items[index] = element; return o; }
		public override bool add(object o) { items.Add(o); return true; }

		public override void add(int index, object element)
		{
			if (index < 0 || index > items.Count) throw new IndexOutOfBoundsException(index + " is not in 0.." + items.Count);
			items.Insert(index, element);
		}

		public override object remove(int index)
		{
			Range(index);
			object o = items[index];
			items.RemoveAt(index);
			return o;
		}

		public override bool remove(object o)
		{
			int i = indexOf(o);
			if (i < 0) return false;
			remove(i);
			return true;
		}

		public override void clear() { items.Clear(); }
		public override bool addAll(Collection c) { object[] a = c.toArray(); items.AddRange(a); return a.Length > 0; }

		public override int indexOf(object o) => items.FindIndex(x => Util.Eq(o, x));
		public override object[] toArray() => items.ToArray();
	}

	// A synchronized list: every call holds the vector's own lock.
	public class Vector : AbstractList, RandomAccess, Cloneable, java.io.Serializable
	{
		private System.Collections.Generic.List<object> items;

		public Vector() { items = new System.Collections.Generic.List<object>(); }

		private void Range(int index, int last)
		{
			if (index < 0 || index > last) throw new ArrayIndexOutOfBoundsException(index + " is not in 0.." + last);
		}

		public override int size() { lock (this) return items.Count; }
		public override bool isEmpty() { lock (this) return items.Count == 0; }
		public override object get(int index) { lock (this) { Range(index, items.Count - 1); return items[index]; } }
		public virtual object elementAt(int index) => get(index);

		public override object set(int index, object element)
		{
			lock (this)
			{
				Range(index, items.Count - 1);
				object old = items[index];
				items[index] = element;
				return old;
			}
		}

		public override void add(int index, object element)
		{
			lock (this)
			{
				Range(index, items.Count);
				items.Insert(index, element);
			}
		}

		public override bool add(object o) { lock (this) items.Add(o); return true; }
		public virtual void addElement(object obj) => add(obj);

		public override object remove(int index)
		{
			lock (this)
			{
				Range(index, items.Count - 1);
				object old = items[index];
				items.RemoveAt(index);
				return old;
			}
		}

		public override bool remove(object o)
		{
			lock (this)
			{
				int i = indexOf(o);
				if (i >= 0) items.RemoveAt(i);
				return i >= 0;
			}
		}

		public virtual void removeElementAt(int index) => remove(index);
		public virtual bool removeElement(object obj) => remove(obj);
		public override void clear() { lock (this) items.Clear(); }
		public override int indexOf(object o) { lock (this) return items.FindIndex(x => Util.Eq(o, x)); }
		public override object[] toArray() { lock (this) return items.ToArray(); }
		/// <summary>
		/// The enumeration walks a copy taken at this call, so later adds or removes don't show in
		/// it, unlike Java's Vector, whose enumeration reads the live vector.
		/// </summary>
		public virtual Enumeration elements() => new Enumerator(toArray());

		public virtual object clone()
		{
			lock (this)
			{
				var copy = (Vector)MemberwiseClone();
				copy.items = new System.Collections.Generic.List<object>(items);
				return copy;
			}
		}

		internal sealed class Enumerator : Enumeration
		{
			private readonly object[] items;
			private int i;
			internal Enumerator(object[] items) { this.items = items; }
			public bool hasMoreElements() => i < items.Length;
			public object nextElement()
			{
				if (i >= items.Length) throw new NoSuchElementException();
				return items[i++];
			}
		}
	}

	/// <summary>
	/// This stub is backed by a .NET List, so get by index reads directly. It has none of Java's
	/// LinkedList queue and deque methods, such as addFirst, getFirst, removeFirst, offer, poll or
	/// peek.
	/// </summary>
	public class LinkedList : AbstractSequentialList, Queue, Cloneable, java.io.Serializable
	{
		private System.Collections.Generic.List<object> items = new System.Collections.Generic.List<object>();

		public LinkedList() { }

		public override int size() => items.Count;
		public override object get(int index) { Range(index); return items[index]; }
		public override object set(int index, object element) { Range(index); object o = items[index]; items[index] = element; return o; }
		public override void add(int index, object element)
		{
			if (index < 0 || index > items.Count) throw new IndexOutOfBoundsException(index + " is not in 0.." + items.Count);
			items.Insert(index, element);
		}
		public override object remove(int index) { Range(index); object o = items[index]; items.RemoveAt(index); return o; }

		private void Range(int index)
		{
			if (index < 0 || index >= items.Count) throw new IndexOutOfBoundsException(index + " is not in 0.." + items.Count);
		}
	}
}
