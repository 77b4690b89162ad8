// Stand-in for IKVM's Java class library (java.lang.reflect), which no registry here serves. Hands on to System.Reflection.
using MethodInfo = global::System.Reflection.MethodInfo;
using ConstructorInfo = global::System.Reflection.ConstructorInfo;
using FieldInfo = global::System.Reflection.FieldInfo;
using TargetInvocationException = global::System.Reflection.TargetInvocationException;
using SysException = global::System.Exception;

namespace java.lang.reflect
{
	public class InvocationTargetException : ReflectiveOperationException
	{
		private readonly SysException target;

		public InvocationTargetException() { }
		public InvocationTargetException(SysException target) : base(null, target) { this.target = target; }
		public InvocationTargetException(SysException target, string message) : base(message, target) { this.target = target; }

		public SysException getTargetException() => target;
		public override Throwable getCause() => target == null ? null : IKVM.Runtime.ByteCodeHelper.MapException<Throwable>(target, IKVM.Runtime.ByteCodeHelper.MapFlags.None);
	}

	public class UndeclaredThrowableException : RuntimeException
	{
		public UndeclaredThrowableException(SysException cause) : base(cause) { }
	}

	public interface Member
	{
		string getName();
		int getModifiers();
	}

	public static class Modifier
	{
		public const int PUBLIC = 1, PRIVATE = 2, PROTECTED = 4, STATIC = 8, FINAL = 16, ABSTRACT = 1024, INTERFACE = 512;

		internal static int Of(global::System.Type t)
		{
			int m = 0;
			if (t.IsPublic || t.IsNestedPublic) m |= PUBLIC;
			if (t.IsNestedPrivate) m |= PRIVATE;
			if (t.IsSealed && !t.IsAbstract) m |= FINAL;
			if (t.IsAbstract && t.IsSealed) m |= STATIC | FINAL;
			else if (t.IsAbstract) m |= ABSTRACT;
			if (t.IsInterface) m |= INTERFACE | ABSTRACT;
			return m;
		}

		public static bool isPublic(int m) => (m & PUBLIC) != 0;
		public static bool isStatic(int m) => (m & STATIC) != 0;
		public static bool isAbstract(int m) => (m & ABSTRACT) != 0;
		public static bool isFinal(int m) => (m & FINAL) != 0;
	}

	internal static class Invoker
	{
		internal static object Call(global::System.Reflection.MethodBase m, object obj, object[] args)
		{
			try
			{
				if (m is ConstructorInfo c) return c.Invoke(args ?? new object[0]);
				if (!m.IsStatic && obj == null) throw new NullPointerException();
				return m.Invoke(obj, args ?? new object[0]);
			}
			catch (TargetInvocationException e)
			{
				throw new InvocationTargetException(e.InnerException);
			}
			catch (global::System.ArgumentException e)
			{
				throw new IllegalArgumentException(e.Message);
			}
			catch (global::System.Reflection.TargetParameterCountException e)
			{
				throw new IllegalArgumentException(e.Message);
			}
			catch (global::System.Reflection.TargetException e)
			{
				throw new IllegalArgumentException(e.Message);
			}
		}
	}

	public abstract class AccessibleObject : Object
	{
		private bool accessible;
		public virtual bool isAccessible() => accessible;
		public virtual void setAccessible(bool flag) => accessible = flag;
	}

	public sealed class Method : AccessibleObject, Member
	{
		private readonly MethodInfo method;

		internal Method(MethodInfo method) { this.method = method; }

		public string getName() => method.Name;
		public int getModifiers() => (method.IsPublic ? Modifier.PUBLIC : 0) | (method.IsPrivate ? Modifier.PRIVATE : 0) | (method.IsStatic ? Modifier.STATIC : 0) | (method.IsAbstract ? Modifier.ABSTRACT : 0);
		public Class getDeclaringClass() => Class.FromType(method.DeclaringType);
		public Class getReturnType() => Class.FromType(method.ReturnType);
		public Class[] getParameterTypes() => global::System.Array.ConvertAll(method.GetParameters(), p => Class.FromType(p.ParameterType));

		public object invoke(object obj, params object[] args) => Invoker.Call(method, obj, args);
		public object invoke(object obj, object[] args, ikvm.@internal.CallerID callerId) => Invoker.Call(method, obj, args);

		public override string toString() => getReturnType().getName() + " " + getDeclaringClass().getName() + "." + method.Name + "()";
	}

	public sealed class Constructor : AccessibleObject, Member
	{
		private readonly ConstructorInfo ctor;

		internal Constructor(ConstructorInfo ctor) { this.ctor = ctor; }

		public string getName() => Class.FromType(ctor.DeclaringType).getName();
		public int getModifiers() => (ctor.IsPublic ? Modifier.PUBLIC : 0) | (ctor.IsPrivate ? Modifier.PRIVATE : 0);
		public Class getDeclaringClass() => Class.FromType(ctor.DeclaringType);
		public Class[] getParameterTypes() => global::System.Array.ConvertAll(ctor.GetParameters(), p => Class.FromType(p.ParameterType));

		public object newInstance(params object[] args)
		{
			if (ctor.DeclaringType.IsAbstract) throw new InstantiationException(getName());
			return Invoker.Call(ctor, null, args);
		}

		public object newInstance(object[] args, ikvm.@internal.CallerID callerId) => newInstance(args);
	}

	public sealed class Field : AccessibleObject, Member
	{
		private readonly FieldInfo field;

		internal Field(FieldInfo field) { this.field = field; }

		public string getName() => field.Name;
		public int getModifiers() => (field.IsPublic ? Modifier.PUBLIC : 0) | (field.IsPrivate ? Modifier.PRIVATE : 0) | (field.IsStatic ? Modifier.STATIC : 0) | (field.IsInitOnly ? Modifier.FINAL : 0);
		public Class getType() => Class.FromType(field.FieldType);
		public object get(object obj) => field.GetValue(obj);
		public void set(object obj, object value) => field.SetValue(obj, value);
		public int getInt(object obj) => (int)field.GetValue(obj);
	}

	public static class Array
	{
		public static object newInstance(Class componentType, int length) => global::System.Array.CreateInstance(componentType.ToType(), length);
		public static int getLength(object array) => ((global::System.Array)array).Length;
		public static object get(object array, int index) => ((global::System.Array)array).GetValue(index);
		public static void set(object array, int index, object value) => ((global::System.Array)array).SetValue(value, index);
	}
}
