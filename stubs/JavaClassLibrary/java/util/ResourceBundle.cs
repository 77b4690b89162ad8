// Stand-in for IKVM's Java class library (java.util.ResourceBundle, PropertyResourceBundle, MissingResourceException),
// which no registry here serves. getBundle reads "<base name with '/'>[_lang[_COUNTRY]].properties" embedded resources
// from the loaded assemblies, the caller's assembly first, with Java's locale fallback chain.
using System;
using System.Collections.Generic;
using java.lang;
using JObject = java.lang.Object;

namespace java.util
{
	public class MissingResourceException : RuntimeException
	{
		private readonly string className, key;

		public MissingResourceException(string s, string className, string key) : base(s)
		{
			this.className = className;
			this.key = key;
		}
	}

	public abstract class ResourceBundle : JObject
	{
		private static readonly Dictionary<string, ResourceBundle> cache = new Dictionary<string, ResourceBundle>();

		protected ResourceBundle parent;
		private Locale locale = Locale.ROOT;

		protected abstract object handleGetObject(string key);
		public abstract Enumeration getKeys();

		protected virtual void setParent(ResourceBundle parent) => this.parent = parent;

		public object getObject(string key)
		{
			for (ResourceBundle b = this; b != null; b = b.parent)
			{
				// In PropertyResourceBundle and ListResourceBundle a null key makes Dictionary
				// throw ArgumentNullException, not Java's NullPointerException.
				object o = b.handleGetObject(key);
				if (o != null) return o;
			}
			throw new MissingResourceException("no " + key + " in " + GetType().FullName, GetType().FullName, key);
		}

		/// <summary>
		/// A value that is not a string throws InvalidCastException here rather than Java's
		/// ClassCastException.
		/// </summary>
		public string getString(string key) => (string)getObject(key);

		public static ResourceBundle getBundle(string baseName, ikvm.@internal.CallerID callerId) => Load(baseName, Locale.getDefault(), callerId?.getCallerType().Assembly);

		private static ResourceBundle Load(string baseName, Locale locale, System.Reflection.Assembly preferred)
		{
			string key = baseName + "|" + locale + "|" + (preferred == null ? "" : preferred.FullName);
			lock (cache)
			{
				if (cache.TryGetValue(key, out ResourceBundle cached)) return cached;
			}
			// Candidates from the most specific to the base bundle; each found bundle's parent is the next found one.
			var names = new List<KeyValuePair<string, Locale>>();
			if (locale.getLanguage().Length > 0)
			{
				if (locale.getCountry().Length > 0) names.Add(new KeyValuePair<string, Locale>(baseName + "_" + locale.getLanguage() + "_" + locale.getCountry(), locale));
				names.Add(new KeyValuePair<string, Locale>(baseName + "_" + locale.getLanguage(), new Locale(locale.getLanguage())));
			}
			Locale def = Locale.getDefault();
			if (!def.equals(locale) && def.getLanguage().Length > 0)
			{
				if (def.getCountry().Length > 0) names.Add(new KeyValuePair<string, Locale>(baseName + "_" + def.getLanguage() + "_" + def.getCountry(), def));
				names.Add(new KeyValuePair<string, Locale>(baseName + "_" + def.getLanguage(), new Locale(def.getLanguage())));
			}
			names.Add(new KeyValuePair<string, Locale>(baseName, Locale.ROOT));

			var found = new List<ResourceBundle>();
			foreach (var n in names)
			{
				ResourceBundle b = FindOne(n.Key, preferred);
				if (b != null)
				{
					b.locale = n.Value;
					found.Add(b);
				}
			}
			if (found.Count == 0)
			{
				throw new MissingResourceException("no resources " + baseName + " for " + locale, baseName + "_" + locale, "");
			}
			for (int i = 0; i < found.Count - 1; i++)
			{
				if (found[i].parent == null) found[i].setParent(found[i + 1]);
			}
			lock (cache) cache[key] = found[0];
			return found[0];
		}

		private static ResourceBundle FindOne(string name, System.Reflection.Assembly preferred)
		{
			// A class of that name (a ListResourceBundle or similar) wins, as in Java.
			Type t = Class.FindType(name, preferred);
			if (t != null && typeof(ResourceBundle).IsAssignableFrom(t) && !t.IsAbstract)
			{
				return (ResourceBundle)Activator.CreateInstance(t, true);
			}
			java.io.InputStream s = ClassLoader.OpenResource(preferred, name.Replace('.', '/') + ".properties");
			if (s == null) return null;
			try
			{
				return new PropertyResourceBundle(s);
			}
			finally
			{
				s.close();
			}
		}
	}

	public class PropertyResourceBundle : ResourceBundle
	{
		private readonly Dictionary<string, object> lookup = new Dictionary<string, object>();

		public PropertyResourceBundle(java.io.InputStream stream)
		{
			var p = new Properties();
			p.load(stream);
			Fill(p);
		}

		private void Fill(Properties p)
		{
			for (Enumeration e = p.keys(); e.hasMoreElements();)
			{
				string k = (string)e.nextElement();
				lookup[k] = p.get(k);
			}
		}

		protected override object handleGetObject(string key)
		{
			return lookup.TryGetValue(key, out object v) ? v : null;
		}

		public override Enumeration getKeys()
		{
			var keys = new List<object>(lookup.Keys);
			if (parent != null)
			{
				for (Enumeration e = parent.getKeys(); e.hasMoreElements();)
				{
					object k = e.nextElement();
					if (!lookup.ContainsKey((string)k)) keys.Add(k);
				}
			}
			return new Vector.Enumerator(keys.ToArray());
		}
	}

	public abstract class ListResourceBundle : ResourceBundle
	{
		private Dictionary<string, object> lookup;

		protected abstract object[][] getContents();

		private Dictionary<string, object> Lookup()
		{
			if (lookup == null)
			{
				var d = new Dictionary<string, object>();
				foreach (object[] pair in getContents()) d[(string)pair[0]] = pair[1];
				lookup = d;
			}
			return lookup;
		}

		protected override object handleGetObject(string key) => Lookup().TryGetValue(key, out object v) ? v : null;
		/// <summary>
		/// Only this bundle's own keys are listed. Java's ListResourceBundle.getKeys also includes
		/// the parent chain's keys, as PropertyResourceBundle.getKeys does here.
		/// </summary>
		public override Enumeration getKeys() => new Vector.Enumerator(new List<string>(Lookup().Keys).ToArray());
	}
}
