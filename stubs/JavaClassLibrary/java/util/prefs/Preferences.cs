// Stand-in for IKVM's Java class library (java.util.prefs), which no registry here serves. Preferences are kept
// in memory for the life of the process: a tree of nodes named by package path.
using System.Collections.Generic;
using java.lang;

namespace java.util.prefs
{
	public class BackingStoreException : java.lang.Exception
	{
		public BackingStoreException(string message) : base(message) { }
	}

	public class Preferences : java.lang.Object
	{
		public const int MAX_KEY_LENGTH = 80, MAX_VALUE_LENGTH = 8192, MAX_NAME_LENGTH = 80;

		private static readonly Preferences userRootNode = new Preferences(null, "");
		private static readonly Preferences systemRootNode = new Preferences(null, "");

		private readonly Preferences parentNode;
		private readonly string nodeName;
		private readonly Dictionary<string, string> values = new Dictionary<string, string>();
		private readonly Dictionary<string, Preferences> children = new Dictionary<string, Preferences>();
		private bool removed;

		private Preferences(Preferences parent, string name)
		{
			parentNode = parent;
			nodeName = name;
		}

		public static Preferences userRoot() => userRootNode;
		public static Preferences systemRoot() => systemRootNode;
		public static Preferences userNodeForPackage(Class c) => userRootNode.node(PackagePath(c));
		public static Preferences systemNodeForPackage(Class c) => systemRootNode.node(PackagePath(c));

		private static string PackagePath(Class c)
		{
			string n = c.getName();
			int dot = n.LastIndexOf('.');
			return dot < 0 ? "/<unnamed>" : "/" + n.Substring(0, dot).Replace('.', '/');
		}

		private void CheckRemoved()
		{
			if (removed) throw new IllegalStateException("Node has been removed.");
		}

		public virtual Preferences node(string pathName)
		{
			CheckRemoved();
			if (pathName.EndsWith("/") && pathName.Length > 1) throw new IllegalArgumentException("Path ends with slash");
			if (pathName.Contains("//")) throw new IllegalArgumentException("Path contains consecutive slashes");
			Preferences cur = pathName.StartsWith("/") ? Root() : this;
			lock (typeof(Preferences))
			{
				foreach (string part in pathName.Split('/'))
				{
					if (part.Length == 0) continue;
					if (!cur.children.TryGetValue(part, out Preferences child))
					{
						child = new Preferences(cur, part);
						cur.children[part] = child;
					}
					cur = child;
				}
			}
			return cur;
		}

		private Preferences Root()
		{
			Preferences p = this;
			while (p.parentNode != null) p = p.parentNode;
			return p;
		}

		public virtual bool nodeExists(string pathName)
		{
			if (pathName.Length == 0) return !removed;
			Preferences cur = pathName.StartsWith("/") ? Root() : this;
			lock (typeof(Preferences))
			{
				foreach (string part in pathName.Split('/'))
				{
					if (part.Length == 0) continue;
					if (!cur.children.TryGetValue(part, out cur)) return false;
				}
			}
			return true;
		}

		public virtual string name() => nodeName;
		public virtual string absolutePath() => parentNode == null ? "/" : (parentNode.parentNode == null ? "" : parentNode.absolutePath()) + "/" + nodeName;
		public virtual Preferences parent() => parentNode;
		public virtual bool isUserNode() => Root() == userRootNode;

		public virtual void put(string key, string value)
		{
			if (key == null || value == null) throw new NullPointerException();
			if (key.Length > MAX_KEY_LENGTH) throw new IllegalArgumentException("Key too long: " + key);
			if (value.Length > MAX_VALUE_LENGTH) throw new IllegalArgumentException("Value too long: " + value);
			CheckRemoved();
			lock (values) values[key] = value;
		}

		public virtual string get(string key, string def)
		{
			if (key == null) throw new NullPointerException("Null key");
			CheckRemoved();
			lock (values) return values.TryGetValue(key, out string v) ? v : def;
		}

		public virtual void remove(string key)
		{
			CheckRemoved();
			lock (values) values.Remove(key);
		}

		public virtual void clear()
		{
			CheckRemoved();
			lock (values) values.Clear();
		}

		public virtual void putInt(string key, int value) => put(key, Integer.toString(value));
		public virtual int getInt(string key, int def) { string v = get(key, null); try { return v == null ? def : Integer.parseInt(v); } catch (NumberFormatException) { return def; } }
		public virtual void putLong(string key, long value) => put(key, Long.toString(value));
		public virtual long getLong(string key, long def) { string v = get(key, null); try { return v == null ? def : Long.parseLong(v); } catch (NumberFormatException) { return def; } }
		public virtual void putBoolean(string key, bool value) => put(key, value ? "true" : "false");
		public virtual bool getBoolean(string key, bool def)
		{
			string v = get(key, null);
			if (v == null) return def;
			if (v.Equals("true", System.StringComparison.OrdinalIgnoreCase)) return true;
			if (v.Equals("false", System.StringComparison.OrdinalIgnoreCase)) return false;
			return def;
		}
		public virtual void putDouble(string key, double value) => put(key, java.lang.Double.toString(value));
		public virtual double getDouble(string key, double def) { string v = get(key, null); try { return v == null ? def : java.lang.Double.parseDouble(v); } catch (NumberFormatException) { return def; } }

		public virtual string[] keys()
		{
			CheckRemoved();
			lock (values) return new List<string>(values.Keys).ToArray();
		}

		public virtual string[] childrenNames()
		{
			CheckRemoved();
			lock (typeof(Preferences)) return new List<string>(children.Keys).ToArray();
		}

		public virtual void removeNode()
		{
			if (parentNode == null) throw new UnsupportedOperationException("Can't remove the root!");
			lock (typeof(Preferences))
			{
				parentNode.children.Remove(nodeName);
				MarkRemoved();
			}
		}

		private void MarkRemoved()
		{
			removed = true;
			foreach (var c in children.Values) c.MarkRemoved();
		}

		public virtual void flush() { }
		public virtual void sync() { }
		public override string toString() => (isUserNode() ? "User" : "System") + " Preference Node: " + absolutePath();
	}
}
