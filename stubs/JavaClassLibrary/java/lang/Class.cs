// Stand-in for IKVM's Java class library (java.lang.Class, ClassLoader), which no registry here serves.
// A Class wraps a System.Type. Java names are .NET full names ('$' for nested types); forName searches the loaded
// assemblies. Resources are embedded resources whose manifest name is the Java path (e.g. "com/x/images/a.gif").
using SysType = global::System.Type;
using Assembly = global::System.Reflection.Assembly;
using BindingFlags = global::System.Reflection.BindingFlags;

namespace java.lang
{
	public sealed class Class : Object, java.io.Serializable
	{
		private static readonly global::System.Collections.Concurrent.ConcurrentDictionary<SysType, Class> classes = new global::System.Collections.Concurrent.ConcurrentDictionary<SysType, Class>();

		private static readonly global::System.Collections.Generic.Dictionary<string, SysType> javaNames = new global::System.Collections.Generic.Dictionary<string, SysType>
		{
			{ "java.lang.String", typeof(string) },
			{ "int", typeof(int) }, { "long", typeof(long) }, { "short", typeof(short) }, { "byte", typeof(byte) },
			{ "char", typeof(char) }, { "boolean", typeof(bool) }, { "float", typeof(float) }, { "double", typeof(double) },
			{ "void", typeof(void) },
		};

		private readonly SysType type;

		private Class(SysType type) { this.type = type; }

		public static Class FromType(SysType type) => type == null ? null : classes.GetOrAdd(type, t => new Class(t));

		public SysType ToType() => type;

		/// <summary>
		/// With no loader, FindType searches every loaded assembly; Java's one-argument forName
		/// uses the caller's class loader.
		/// </summary>
		public static Class forName(string className) => forName(className, true, null);
		public static Class forName(string className, ikvm.@internal.CallerID callerId) => forName(className, true, callerId == null ? null : callerId.getCallerClassLoader());
		public static Class forName(string className, bool initialize, ClassLoader loader)
		{
			SysType t = FindType(className, loader == null ? null : loader.Assembly);
			if (t == null) throw new ClassNotFoundException(className);
			if (initialize) global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(t.TypeHandle);
			return FromType(t);
		}

		internal static SysType FindType(string javaName, Assembly preferred)
		{
			if (javaNames.TryGetValue(javaName, out SysType known) && known != typeof(void) && !IsPrimitiveName(javaName)) return known;
			// Array names such as "[I" give null here, so forName throws ClassNotFoundException
			// for them; Java loads array classes by these names.
			if (javaName.Length == 0 || javaName.Contains("/") || javaName.StartsWith("[")) return null;
			string netName = javaName.Replace('$', '+');
			if (preferred != null)
			{
				SysType t = preferred.GetType(netName, false);
				if (t != null) return t;
			}
			foreach (Assembly a in global::System.AppDomain.CurrentDomain.GetAssemblies())
			{
				if (a.IsDynamic) continue;
				SysType t = a.GetType(netName, false);
				if (t != null) return t;
			}
			return null;
		}

		private static bool IsPrimitiveName(string n) => n.IndexOf('.') < 0;

		public string getName()
		{
			if (type.IsArray)
			{
				SysType e = type.GetElementType();
				string code = e == typeof(int) ? "I" : e == typeof(long) ? "J" : e == typeof(short) ? "S" : e == typeof(byte) ? "B" : e == typeof(char) ? "C"
					: e == typeof(bool) ? "Z" : e == typeof(float) ? "F" : e == typeof(double) ? "D" : null;
				if (code != null) return "[" + code;
				string inner = FromType(e).getName();
				return e.IsArray ? "[" + inner : "[L" + inner + ";";
			}
			foreach (var kv in javaNames)
			{
				if (kv.Value == type) return kv.Key;
			}
			if (type == typeof(object)) return "java.lang.Object";
			if (type.IsGenericParameter) return type.Name;
			return (type.FullName ?? type.Name).Replace('+', '$');
		}

		public string getSimpleName()
		{
			if (type.IsArray) return FromType(type.GetElementType()).getSimpleName() + "[]";
			string n = getName();
			int i = global::System.Math.Max(n.LastIndexOf('.'), n.LastIndexOf('$'));
			return n.Substring(i + 1);
		}

		public bool isInstance(object o) => o != null && type.IsInstanceOfType(o);
		/// <summary>
		/// For a value type such as int this gives the Class of System.ValueType, and for an array
		/// the Class of System.Array; Java's getSuperclass gives null for primitives and Object for
		/// arrays.
		/// </summary>
		public Class getSuperclass() => type.IsInterface ? null : FromType(type.BaseType == typeof(object) && type != typeof(Object) ? typeof(Object) : type.BaseType);

		public object newInstance(ikvm.@internal.CallerID callerId)
		{
			if (type.IsAbstract || type.IsInterface) throw new InstantiationException(getName());
			var ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, SysType.EmptyTypes, null);
			if (ctor == null) throw new InstantiationException(getName());
			if (!ctor.IsPublic && !ctor.IsAssembly) throw new IllegalAccessException(getName());
			try
			{
				return ctor.Invoke(null);
			}
			catch (global::System.Reflection.TargetInvocationException e)
			{
				global::System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
		}

		public ClassLoader getClassLoader() => ClassLoader.ForAssembly(type.Assembly);
		public ClassLoader getClassLoader(ikvm.@internal.CallerID callerId) => getClassLoader();

		public java.lang.reflect.Method getMethod(string name, Class[] parameterTypes, ikvm.@internal.CallerID callerId)
		{
			var m = type.GetMethod(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.FlattenHierarchy, null, ToTypes(parameterTypes), null);
			if (m == null) throw new NoSuchMethodException(getName() + "." + name);
			return new java.lang.reflect.Method(m);
		}

		public java.lang.reflect.Method getDeclaredMethod(string name, Class[] parameterTypes, ikvm.@internal.CallerID callerId)
		{
			var m = type.GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly, null, ToTypes(parameterTypes), null);
			if (m == null) throw new NoSuchMethodException(getName() + "." + name);
			return new java.lang.reflect.Method(m);
		}

		public java.lang.reflect.Constructor getConstructor(Class[] parameterTypes, ikvm.@internal.CallerID callerId)
		{
			var c = type.GetConstructor(BindingFlags.Public | BindingFlags.Instance, null, ToTypes(parameterTypes), null);
			if (c == null) throw new NoSuchMethodException(getName() + ".<init>");
			return new java.lang.reflect.Constructor(c);
		}

		public java.lang.reflect.Constructor getDeclaredConstructor(params Class[] parameterTypes)
		{
			var c = type.GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, ToTypes(parameterTypes), null);
			if (c == null) throw new NoSuchMethodException(getName() + ".<init>");
			return new java.lang.reflect.Constructor(c);
		}

		internal static SysType[] ToTypes(Class[] classes)
		{
			if (classes == null) return SysType.EmptyTypes;
			var r = new SysType[classes.Length];
			for (int i = 0; i < r.Length; i++) r[i] = classes[i].type;
			return r;
		}

		// Resources: "/a/b.txt" is absolute; "b.txt" is relative to the class's package (namespace) as a folder.
		private string ResolveName(string name)
		{
			if (name.StartsWith("/")) return name.Substring(1);
			SysType t = type;
			while (t.IsArray) t = t.GetElementType();
			string ns = t.Namespace;
			return string.IsNullOrEmpty(ns) ? name : ns.Replace('.', '/') + "/" + name;
		}

		public java.net.URL getResource(string name)
		{
			string path = ResolveName(name);
			java.net.URL url = ClassLoader.FindResource(type.Assembly, path);
			if (url != null) return url;
			// IKVM answers a class's own ".class" resource with an ikvmres: URL into the assembly that holds the type.
			if (path.EndsWith(".class"))
			{
				SysType t = FindType(path.Substring(0, path.Length - 6).Replace('/', '.'), type.Assembly);
				if (t != null) return java.net.URL.ForAssemblyResource(t.Assembly, path);
			}
			return null;
		}

		public java.io.InputStream getResourceAsStream(string name) => ClassLoader.OpenResource(type.Assembly, ResolveName(name));

		/// <summary>
		/// typeof(void) is not a .NET primitive, so void prints as "class void" here, while Java
		/// prints just "void".
		/// </summary>
		public override string toString() => (type.IsInterface ? "interface " : type.IsPrimitive ? "" : "class ") + getName();
		public override bool equals(object obj) => ReferenceEquals(this, obj);
		public override int hashCode() => type.GetHashCode();
	}

	public class ClassFormatError : LinkageError
	{
		public ClassFormatError() { }
		public ClassFormatError(string message) : base(message) { }
	}

	public class ClassLoader : Object
	{
		private static readonly global::System.Collections.Concurrent.ConcurrentDictionary<Assembly, ClassLoader> loaders = new global::System.Collections.Concurrent.ConcurrentDictionary<Assembly, ClassLoader>();
		private readonly ClassLoader parent;
		internal readonly Assembly Assembly;

		protected ClassLoader() : this(getSystemClassLoader()) { }
		protected ClassLoader(ClassLoader parent) { this.parent = parent; Assembly = parent?.Assembly; }
		private ClassLoader(Assembly assembly, bool unused) { Assembly = assembly; }

		internal static ClassLoader ForAssembly(Assembly a) => loaders.GetOrAdd(a, x => new ClassLoader(x, true));

		public static ClassLoader getSystemClassLoader() => ForAssembly(Assembly.GetEntryAssembly() ?? typeof(ClassLoader).Assembly);

		// .NET can't load JVM class files, so a class can't be defined from bytes here.
		protected Class defineClass(string name, byte[] b, int off, int len) => throw new ClassFormatError(name + ": class files can't be defined on .NET");

		// Resource names are the Java path; a build on Windows may have embedded them with '\\' separators.
		internal static string ManifestName(Assembly a, string path)
		{
			if (HasResource(a, path)) return path;
			string alt = path.Replace('/', '\\');
			return alt != path && HasResource(a, alt) ? alt : null;
		}

		internal static Assembly FindResourceAssembly(Assembly first, string path)
		{
			if (first != null && ManifestName(first, path) != null) return first;
			foreach (Assembly a in global::System.AppDomain.CurrentDomain.GetAssemblies())
			{
				if (!a.IsDynamic && a != first && ManifestName(a, path) != null) return a;
			}
			return null;
		}

		private static bool HasResource(Assembly a, string path)
		{
			try
			{
				return a.GetManifestResourceInfo(path) != null;
			}
			catch (global::System.Exception)
			{
				return false;
			}
		}

		internal static java.net.URL FindResource(Assembly first, string path)
		{
			Assembly a = FindResourceAssembly(first, path);
			return a == null ? null : java.net.URL.ForAssemblyResource(a, path);
		}

		internal static java.io.InputStream OpenResource(Assembly first, string path)
		{
			Assembly a = FindResourceAssembly(first, path);
			if (a == null) return null;
			global::System.IO.Stream s = a.GetManifestResourceStream(ManifestName(a, path));
			return s == null ? null : new java.io.DotNetInputStream(s);
		}
	}
}
