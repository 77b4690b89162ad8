// Stand-in for IKVM's Java class library (javax.print.attribute: the attribute interfaces and the hash attribute
// sets), which no registry here serves. A set maps each attribute's category (its Class) to one attribute, so
// adding an attribute replaces the one of the same category.
using Class = java.lang.Class;

namespace javax.print.attribute
{
	public interface Attribute : java.io.Serializable
	{
		Class getCategory();

		string getName();
	}

	public interface DocAttribute : Attribute
	{
	}

	public interface PrintRequestAttribute : Attribute
	{
	}

	public interface PrintJobAttribute : Attribute
	{
	}

	public interface SupportedValuesAttribute : Attribute
	{
	}

	public interface AttributeSet
	{
		bool add(Attribute attribute);

		bool addAll(AttributeSet attributes);

		Attribute get(Class category);

		bool remove(Class category);

		bool remove(Attribute attribute);

		bool containsValue(Attribute attribute);

		int size();

		bool isEmpty();

		Attribute[] toArray();
	}

	public interface PrintRequestAttributeSet : AttributeSet
	{
	}

	public class HashAttributeSet : java.lang.Object, AttributeSet, java.io.Serializable
	{
		// Insertion order is kept so toArray and toString are stable.
		private readonly global::System.Collections.Generic.List<Class> order = new global::System.Collections.Generic.List<Class>();
		private readonly global::System.Collections.Generic.Dictionary<Class, Attribute> map = new global::System.Collections.Generic.Dictionary<Class, Attribute>();
		private readonly global::System.Type allowed;

		public HashAttributeSet() : this(typeof(Attribute))
		{
		}

		/// <summary>For the typed sets: only attributes implementing <paramref name="allowedInterface"/> may be added.</summary>
		protected HashAttributeSet(global::System.Type allowedInterface)
		{
			allowed = allowedInterface;
		}

		protected void AddSet(AttributeSet attributes)
		{
			if (attributes != null)
			{
				addAll(attributes);
			}
		}

		public virtual bool add(Attribute attribute)
		{
			if (!allowed.IsInstanceOfType(attribute))
			{
				throw new java.lang.ClassCastException(java.lang.Object.instancehelper_getClass(attribute).getName() + " is not a " + allowed.Name);
			}
			Class category = attribute.getCategory();
			lock (map)
			{
				map.TryGetValue(category, out Attribute old);
				if (old == null)
				{
					// A category seen for the first time is appended to order, and a replacement
					// keeps its first slot, so toArray and toString list categories by first
					// insertion; Java's HashAttributeSet keeps a HashMap, whose order is not
					// specified.
					order.Add(category);
				}
				map[category] = attribute;
				return old == null || !java.lang.Object.instancehelper_equals(attribute, old);
			}
		}

		public virtual bool addAll(AttributeSet attributes)
		{
			bool changed = false;
			foreach (Attribute attribute in attributes.toArray())
			{
				changed |= add(attribute);
			}
			return changed;
		}

		public virtual Attribute get(Class category)
		{
			lock (map)
			{
				return map.TryGetValue(category, out Attribute attribute) ? attribute : null;
			}
		}

		public virtual bool remove(Class category)
		{
			if (category == null)
			{
				return false;
			}
			lock (map)
			{
				// Dropping the category's slot means that adding the category again places it
				// last.
				order.Remove(category);
				return map.Remove(category);
			}
		}

		/// <summary>Removes whatever the set holds in the attribute's category.</summary>
		public virtual bool remove(Attribute attribute)
		{
			return attribute != null && remove(attribute.getCategory());
		}

		public virtual bool containsValue(Attribute attribute)
		{
			return attribute != null && java.lang.Object.instancehelper_equals(attribute, get(attribute.getCategory()));
		}

		public virtual int size()
		{
			lock (map)
			{
				return map.Count;
			}
		}

		public virtual bool isEmpty()
		{
			return size() == 0;
		}

		public virtual Attribute[] toArray()
		{
			lock (map)
			{
				Attribute[] result = new Attribute[order.Count];
				for (int i = 0; i < order.Count; i++)
				{
					result[i] = map[order[i]];
				}
				return result;
			}
		}

		public override bool equals(object obj)
		{
			if (!(obj is AttributeSet other) || other.size() != size())
			{
				return false;
			}
			foreach (Attribute attribute in toArray())
			{
				if (!other.containsValue(attribute))
				{
					return false;
				}
			}
			return true;
		}

		public override int hashCode()
		{
			int hash = 0;
			foreach (Attribute attribute in toArray())
			{
				hash += java.lang.Object.instancehelper_hashCode(attribute);
			}
			return hash;
		}

		public override string toString()
		{
			global::System.Text.StringBuilder text = new global::System.Text.StringBuilder("{");
			foreach (Attribute attribute in toArray())
			{
				if (text.Length > 1)
				{
					text.Append(", ");
				}
				text.Append(attribute.getName()).Append('=').Append(java.lang.Object.instancehelper_toString(attribute));
			}
			return text.Append('}').ToString();
		}
	}

	public class HashPrintRequestAttributeSet : HashAttributeSet, PrintRequestAttributeSet
	{
		public HashPrintRequestAttributeSet() : base(typeof(PrintRequestAttribute))
		{
		}

		public HashPrintRequestAttributeSet(PrintRequestAttributeSet attributes) : base(typeof(PrintRequestAttribute))
		{
			AddSet(attributes);
		}
	}
}
