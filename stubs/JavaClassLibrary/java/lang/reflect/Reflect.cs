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

		public SysException getTargetException() => target;
		public override Throwable getCause() => target == null ? null : IKVM.Runtime.ByteCodeHelper.MapException<Throwable>(target, IKVM.Runtime.ByteCodeHelper.MapFlags.None);
	}

	public interface Member
	{
		string getName();
	}

	internal static class Invoker
	{
		internal static object Call(global::System.Reflection.MethodBase m, object obj, object[] args)
		{
			try
			{
				if (m is ConstructorInfo c) return c.Invoke(args ?? new object[0]);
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
	}

	public sealed class Method : AccessibleObject, Member
	{
		private readonly MethodInfo method;

		internal Method(MethodInfo method) { this.method = method; }

		public string getName() => method.Name;
		public Class getDeclaringClass() => Class.FromType(method.DeclaringType);
		public Class getReturnType() => Class.FromType(method.ReturnType);

		/// <summary>
		/// callerId is ignored and no access check is made, unlike Java's Method.invoke, which
		/// throws IllegalAccessException for a member that is not accessible unless
		/// setAccessible(true) was called.
		/// </summary>
		public object invoke(object obj, object[] args, ikvm.@internal.CallerID callerId) => Invoker.Call(method, obj, args);

		/// <summary>
		/// Always prints empty parentheses and no modifiers, unlike Java, which lists the modifiers
		/// and the parameter types, as in "public static void Foo.bar(int)".
		/// </summary>
		public override string toString() => getReturnType().getName() + " " + getDeclaringClass().getName() + "." + method.Name + "()";
	}

	public sealed class Constructor : AccessibleObject, Member
	{
		private readonly ConstructorInfo ctor;

		internal Constructor(ConstructorInfo ctor) { this.ctor = ctor; }

		public string getName() => Class.FromType(ctor.DeclaringType).getName();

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

		public string getName() => field.Name;
	}
}
