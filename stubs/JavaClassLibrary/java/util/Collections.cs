// Stand-in for IKVM's Java class library (java.util collections: interfaces, ArrayList, Vector, LinkedList, Stack,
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

	public interface ListIterator : Iterator
	{
		bool hasPrevious();
		object previous();
		int nextIndex();
		int previousIndex();
		void set(object o);
		void add(object o);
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
		bool removeAll(Collection c);
		bool retainAll(Collection c);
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
		int lastIndexOf(object o);
		List subList(int fromIndex, int toIndex);
		ListIterator listIterator();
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

		public interface Entry
		{
			object getKey();
			object getValue();
			object setValue(object value);
		}
	}

	public interface SortedMap : Map
	{
	}

	public class NoSuchElementException : RuntimeException
	{
		public NoSuchElementException() { }
		public NoSuchElementException(string message) : base(message) { }
	}

	public class ConcurrentModificationException : RuntimeException
	{
		public ConcurrentModificationException() { }
		public ConcurrentModificationException(string message) : base(message) { }
	}

	public class EmptyStackException : RuntimeException
	{
		public EmptyStackException() { }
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
			throw new ClassCastException(JObject.instancehelper_getClass(a).getName() + " cannot be cast to java.lang.Comparable");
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

		public virtual bool removeAll(Collection c)
		{
			bool changed = false;
			for (Iterator it = iterator(); it.hasNext();)
			{
				if (c.contains(it.next())) { it.remove(); changed = true; }
			}
			return changed;
		}

		public virtual bool retainAll(Collection c)
		{
			bool changed = false;
			for (Iterator it = iterator(); it.hasNext();)
			{
				if (!c.contains(it.next())) { it.remove(); changed = true; }
			}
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
		protected internal int modCount;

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

		public virtual int lastIndexOf(object o)
		{
			for (int i = size() - 1; i >= 0; i--)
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

		public virtual bool addAll(int index, Collection c)
		{
			object[] a = c.toArray();
			for (int i = 0; i < a.Length; i++) add(index + i, a[i]);
			return a.Length > 0;
		}

		public override Iterator iterator() => new Itr(this, 0);
		public virtual ListIterator listIterator() => new Itr(this, 0);
		public virtual ListIterator listIterator(int index) => new Itr(this, index);
		public virtual List subList(int fromIndex, int toIndex) => new SubList(this, fromIndex, toIndex);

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

		protected virtual void removeRange(int fromIndex, int toIndex)
		{
			for (int i = toIndex - 1; i >= fromIndex; i--) remove(i);
		}

		internal void RemoveRangeInternal(int fromIndex, int toIndex) => removeRange(fromIndex, toIndex);

		private sealed class Itr : ListIterator
		{
			private readonly AbstractList list;
			private int cursor;
			private int lastRet = -1;
			private int expectedMod;

			internal Itr(AbstractList list, int index)
			{
				if (index < 0 || index > list.size()) throw new IndexOutOfBoundsException("Index: " + index);
				this.list = list;
				cursor = index;
				expectedMod = list.modCount;
			}

			private void Check()
			{
				if (list.modCount != expectedMod) throw new ConcurrentModificationException();
			}

			public bool hasNext() => cursor < list.size();

			public object next()
			{
				Check();
				if (cursor >= list.size()) throw new NoSuchElementException();
				object o = list.get(cursor);
				lastRet = cursor++;
				return o;
			}

			public bool hasPrevious() => cursor > 0;

			public object previous()
			{
				Check();
				if (cursor <= 0) throw new NoSuchElementException();
				object o = list.get(--cursor);
				lastRet = cursor;
				return o;
			}

			public int nextIndex() => cursor;
			public int previousIndex() => cursor - 1;

			public void remove()
			{
				if (lastRet < 0) throw new IllegalStateException();
				Check();
				list.remove(lastRet);
				if (lastRet < cursor) cursor--;
				lastRet = -1;
				expectedMod = list.modCount;
			}

			public void set(object o)
			{
				if (lastRet < 0) throw new IllegalStateException();
				Check();
				list.set(lastRet, o);
				expectedMod = list.modCount;
			}

			public void add(object o)
			{
				Check();
				list.add(cursor++, o);
				lastRet = -1;
				expectedMod = list.modCount;
			}
		}

		private sealed class SubList : AbstractList
		{
			private readonly AbstractList parent;
			private readonly int offset;
			private int count;

			internal SubList(AbstractList parent, int from, int to)
			{
				if (from < 0 || to > parent.size() || from > to) throw new IndexOutOfBoundsException("fromIndex: " + from + ", toIndex: " + to);
				this.parent = parent;
				offset = from;
				count = to - from;
			}

			private void Range(int i, int max)
			{
				if (i < 0 || i > max) throw new IndexOutOfBoundsException("Index: " + i + ", Size: " + count);
			}

			public override int size() => count;
			public override object get(int index) { Range(index, count - 1); return parent.get(offset + index); }
			public override object set(int index, object element) { Range(index, count - 1); return parent.set(offset + index, element); }
			public override void add(int index, object element) { Range(index, count); parent.add(offset + index, element); count++; modCount++; }
			public override object remove(int index) { Range(index, count - 1); object o = parent.remove(offset + index); count--; modCount++; return o; }
		}
	}

	public abstract class AbstractSequentialList : AbstractList
	{
	}

	public class ArrayList : AbstractList, RandomAccess, Cloneable, java.io.Serializable
	{
		internal System.Collections.Generic.List<object> items;

		public ArrayList() { items = new System.Collections.Generic.List<object>(); }
		public ArrayList(int initialCapacity)
		{
			if (initialCapacity < 0) throw new IllegalArgumentException("Illegal Capacity: " + initialCapacity);
			items = new System.Collections.Generic.List<object>(initialCapacity);
		}
		public ArrayList(Collection c) { items = new System.Collections.Generic.List<object>(c.toArray()); }

		private void Range(int index)
		{
			if (index < 0 || index >= items.Count) throw new IndexOutOfBoundsException("Index: " + index + ", Size: " + items.Count);
		}

		public override int size() => items.Count;
		public override bool isEmpty() => items.Count == 0;
		public override object get(int index) { Range(index); return items[index]; }
		public override object set(int index, object element) { Range(index); object o = items[index]; items[index] = element; return o; }
		public override bool add(object o) { modCount++; items.Add(o); return true; }

		public override void add(int index, object element)
		{
			if (index < 0 || index > items.Count) throw new IndexOutOfBoundsException("Index: " + index + ", Size: " + items.Count);
			modCount++;
			items.Insert(index, element);
		}

		public override object remove(int index)
		{
			Range(index);
			modCount++;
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

		public override void clear() { modCount++; items.Clear(); }
		public override bool addAll(Collection c) { object[] a = c.toArray(); modCount++; items.AddRange(a); return a.Length > 0; }

		public override bool addAll(int index, Collection c)
		{
			if (index < 0 || index > items.Count) throw new IndexOutOfBoundsException("Index: " + index + ", Size: " + items.Count);
			object[] a = c.toArray();
			modCount++;
			items.InsertRange(index, a);
			return a.Length > 0;
		}

		public override int indexOf(object o) => items.FindIndex(x => Util.Eq(o, x));
		public override int lastIndexOf(object o) => items.FindLastIndex(x => Util.Eq(o, x));
		public override object[] toArray() => items.ToArray();

		protected override void removeRange(int fromIndex, int toIndex)
		{
			modCount++;
			items.RemoveRange(fromIndex, toIndex - fromIndex);
		}

		public virtual void ensureCapacity(int minCapacity) { if (items.Capacity < minCapacity) items.Capacity = minCapacity; }
		public virtual void trimToSize() => items.TrimExcess();

		public virtual object clone()
		{
			var c = (ArrayList)MemberwiseClone();
			c.items = new System.Collections.Generic.List<object>(items);
			c.modCount = 0;
			return c;
		}
	}

	public class Vector : AbstractList, RandomAccess, Cloneable, java.io.Serializable
	{
		protected internal object[] elementData;
		protected internal int elementCount;
		protected internal int capacityIncrement;

		public Vector() : this(10) { }
		public Vector(int initialCapacity) : this(initialCapacity, 0) { }
		public Vector(int initialCapacity, int capacityIncrement)
		{
			if (initialCapacity < 0) throw new IllegalArgumentException("Illegal Capacity: " + initialCapacity);
			elementData = new object[initialCapacity];
			this.capacityIncrement = capacityIncrement;
		}
		public Vector(Collection c) { elementData = c.toArray(); elementCount = elementData.Length; }

		private void Ensure(int min)
		{
			if (min > elementData.Length)
			{
				int n = capacityIncrement > 0 ? elementData.Length + capacityIncrement : System.Math.Max(1, elementData.Length * 2);
				System.Array.Resize(ref elementData, System.Math.Max(n, min));
			}
		}

		private void Range(int index)
		{
			if (index < 0 || index >= elementCount) throw new ArrayIndexOutOfBoundsException(index >= elementCount ? index + " >= " + elementCount : "Array index out of range: " + index);
		}

		public override int size() { lock (this) return elementCount; }
		public override bool isEmpty() { lock (this) return elementCount == 0; }
		public virtual int capacity() => elementData.Length;
		public override object get(int index) { lock (this) { Range(index); return elementData[index]; } }
		public virtual object elementAt(int index) => get(index);
		public virtual object firstElement() { lock (this) { if (elementCount == 0) throw new NoSuchElementException(); return elementData[0]; } }
		public virtual object lastElement() { lock (this) { if (elementCount == 0) throw new NoSuchElementException(); return elementData[elementCount - 1]; } }

		public override object set(int index, object element)
		{
			lock (this)
			{
				Range(index);
				object o = elementData[index];
				elementData[index] = element;
				return o;
			}
		}

		public virtual void setElementAt(object obj, int index) => set(index, obj);

		public override void add(int index, object element)
		{
			lock (this)
			{
				if (index < 0 || index > elementCount) throw new ArrayIndexOutOfBoundsException(index + " > " + elementCount);
				modCount++;
				Ensure(elementCount + 1);
				System.Array.Copy(elementData, index, elementData, index + 1, elementCount - index);
				elementData[index] = element;
				elementCount++;
			}
		}

		public override bool add(object o) { add(size(), o); return true; }
		public virtual void addElement(object obj) => add(obj);
		public virtual void insertElementAt(object obj, int index) => add(index, obj);

		public override object remove(int index)
		{
			lock (this)
			{
				Range(index);
				modCount++;
				object o = elementData[index];
				System.Array.Copy(elementData, index + 1, elementData, index, elementCount - index - 1);
				elementData[--elementCount] = null;
				return o;
			}
		}

		public override bool remove(object o)
		{
			lock (this)
			{
				int i = indexOf(o);
				if (i < 0) return false;
				remove(i);
				return true;
			}
		}

		public virtual void removeElementAt(int index) => remove(index);
		public virtual bool removeElement(object obj) => remove(obj);

		public override void clear()
		{
			lock (this)
			{
				modCount++;
				System.Array.Clear(elementData, 0, elementCount);
				elementCount = 0;
			}
		}

		public virtual void removeAllElements() => clear();

		public virtual void setSize(int newSize)
		{
			lock (this)
			{
				if (newSize < 0) throw new ArrayIndexOutOfBoundsException(newSize);
				modCount++;
				Ensure(newSize);
				for (int i = newSize; i < elementCount; i++) elementData[i] = null;
				elementCount = newSize;
			}
		}

		public override int indexOf(object o) => indexOf(o, 0);

		public virtual int indexOf(object o, int index)
		{
			lock (this)
			{
				for (int i = index; i < elementCount; i++)
				{
					if (Util.Eq(o, elementData[i])) return i;
				}
				return -1;
			}
		}

		public override object[] toArray()
		{
			lock (this)
			{
				object[] r = new object[elementCount];
				System.Array.Copy(elementData, r, elementCount);
				return r;
			}
		}

		public virtual void copyInto(object[] anArray)
		{
			lock (this) System.Array.Copy(elementData, anArray, elementCount);
		}

		public virtual Enumeration elements() => new Enumerator(toArray());

		public virtual object clone()
		{
			lock (this)
			{
				var v = (Vector)MemberwiseClone();
				v.elementData = (object[])elementData.Clone();
				v.modCount = 0;
				return v;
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
				if (i >= items.Length) throw new NoSuchElementException("Vector Enumeration");
				return items[i++];
			}
		}
	}

	public class Stack : Vector
	{
		public Stack() { }
		public virtual object push(object item) { addElement(item); return item; }
		public virtual object pop()
		{
			lock (this)
			{
				object o = peek();
				removeElementAt(size() - 1);
				return o;
			}
		}
		public virtual object peek()
		{
			lock (this)
			{
				if (size() == 0) throw new EmptyStackException();
				return elementAt(size() - 1);
			}
		}
		public virtual bool empty() => size() == 0;
		public virtual int search(object o)
		{
			int i = lastIndexOf(o);
			return i >= 0 ? size() - i : -1;
		}
	}

	public class LinkedList : AbstractSequentialList, Queue, Cloneable, java.io.Serializable
	{
		private System.Collections.Generic.List<object> items = new System.Collections.Generic.List<object>();

		public LinkedList() { }
		public LinkedList(Collection c) { items.AddRange(c.toArray()); }

		public override int size() => items.Count;
		public override object get(int index) { Range(index); return items[index]; }
		public override object set(int index, object element) { Range(index); object o = items[index]; items[index] = element; return o; }
		public override void add(int index, object element)
		{
			if (index < 0 || index > items.Count) throw new IndexOutOfBoundsException("Index: " + index + ", Size: " + items.Count);
			modCount++;
			items.Insert(index, element);
		}
		public override object remove(int index) { Range(index); modCount++; object o = items[index]; items.RemoveAt(index); return o; }

		private void Range(int index)
		{
			if (index < 0 || index >= items.Count) throw new IndexOutOfBoundsException("Index: " + index + ", Size: " + items.Count);
		}

		public virtual void addFirst(object o) => add(0, o);
		public virtual void addLast(object o) => add(items.Count, o);
		public virtual object getFirst() { if (items.Count == 0) throw new NoSuchElementException(); return items[0]; }
		public virtual object getLast() { if (items.Count == 0) throw new NoSuchElementException(); return items[items.Count - 1]; }
		public virtual object removeFirst() { if (items.Count == 0) throw new NoSuchElementException(); return remove(0); }
		public virtual object removeLast() { if (items.Count == 0) throw new NoSuchElementException(); return remove(items.Count - 1); }
		public virtual bool offer(object o) => add(o);
		public virtual object poll() => items.Count == 0 ? null : remove(0);
		public virtual object peek() => items.Count == 0 ? null : items[0];

		public virtual object clone()
		{
			var c = (LinkedList)MemberwiseClone();
			c.items = new System.Collections.Generic.List<object>(items);
			return c;
		}
	}
}
