// Stand-in for IKVM's Java class library (java.util.prefs), which no registry here serves. Preferences are kept
// in memory for the life of the process: a tree of nodes named by package path.
using System.Collections.Generic;
using java.lang;

namespace java.util.prefs
{
	public class Preferences : java.lang.Object
	{
		private static readonly Preferences userRootNode = new Preferences(null, "");

		private readonly Preferences parentNode;
		private readonly string nodeName;
		private readonly Dictionary<string, string> values = new Dictionary<string, string>();
		private readonly Dictionary<string, Preferences> children = new Dictionary<string, Preferences>();

		private Preferences(Preferences parent, string name)
		{
			parentNode = parent;
			nodeName = name;
		}

		public static Preferences userNodeForPackage(Class c) => userRootNode.node(PackagePath(c));

		private static string PackagePath(Class c)
		{
			string n = c.getName();
			int dot = n.LastIndexOf('.');
			return dot < 0 ? "/<unnamed>" : "/" + n.Substring(0, dot).Replace('.', '/');
		}

		/// <summary>
		/// Empty path parts are skipped here, so "a//b" or a trailing slash still reaches a node.
		/// Java's node throws IllegalArgumentException for consecutive slashes, or for a trailing
		/// slash on a path longer than one character.
		/// </summary>
		public virtual Preferences node(string pathName)
		{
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

		public virtual string absolutePath() => parentNode == null ? "/" : (parentNode.parentNode == null ? "" : parentNode.absolutePath()) + "/" + nodeName;

		public virtual void put(string key, string value)
		{
			lock (values) values[key] = value;
		}

		public virtual string get(string key, string def)
		{
			lock (values) return values.TryGetValue(key, out string v) ? v : def;
		}

		public virtual void remove(string key)
		{
			lock (values) values.Remove(key);
		}

		public override string toString() => "preferences " + absolutePath();
	}
}
