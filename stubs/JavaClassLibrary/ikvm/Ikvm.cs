// Stand-in for IKVM's ikvm.internal / ikvm.runtime / ikvm.lang helpers, which no registry here serves.
// CallerID tells caller-sensitive methods (Class.forName, ResourceBundle.getBundle, ...) which class calls them:
// the library nests a CallerIdImpl class in each calling class, so the caller is that nested class's declaring type.
namespace ikvm.@internal
{
	public abstract class CallerID
	{
		protected CallerID() { }

		public virtual global::System.Type getCallerType()
		{
			global::System.Type t = GetType();
			return t.DeclaringType ?? t;
		}

		public virtual java.lang.ClassLoader getCallerClassLoader() => java.lang.ClassLoader.ForAssembly(getCallerType().Assembly);
	}
}

namespace ikvm.runtime
{
	public static class Util
	{
		public static global::System.Exception mapException(global::System.Exception x) =>
			IKVM.Runtime.ByteCodeHelper.MapException<global::System.Exception>(x, IKVM.Runtime.ByteCodeHelper.MapFlags.None);
	}
}

namespace ikvm.lang
{
	public interface DynamicOnly
	{
	}
}

namespace ikvm.@internal
{
	// .NET serialization of Java objects as IKVM does it: every instance field of the class chain goes into the SerializationInfo.
	public static class Serialization
	{
		private static System.Collections.Generic.IEnumerable<System.Reflection.FieldInfo> Fields(object obj)
		{
			const System.Reflection.BindingFlags flags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly;
			for (System.Type t = obj.GetType(); t != null && t != typeof(object); t = t.BaseType)
			{
				foreach (var f in t.GetFields(flags))
				{
					if (!f.IsNotSerialized && !f.IsLiteral) yield return f;
				}
			}
		}

		private static string Key(System.Reflection.FieldInfo f) => f.DeclaringType.FullName + "::" + f.Name;

		public static void writeObject(object obj, System.Runtime.Serialization.SerializationInfo info)
		{
			foreach (var f in Fields(obj)) info.AddValue(Key(f), f.GetValue(obj), f.FieldType);
		}

		public static void readObject(object obj, System.Runtime.Serialization.SerializationInfo info)
		{
			foreach (var f in Fields(obj))
			{
				try
				{
					f.SetValue(obj, info.GetValue(Key(f), f.FieldType));
				}
				catch (System.Runtime.Serialization.SerializationException)
				{
					// a field the stream doesn't carry keeps its default
				}
			}
		}
	}
}
