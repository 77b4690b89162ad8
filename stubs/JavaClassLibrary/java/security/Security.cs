// Stand-in for IKVM's Java class library (java.security: AccessController, PrivilegedAction, permissions),
// which no registry here serves. There is no security manager on .NET here, so privileged actions simply run.
using java.lang;

namespace java.security
{
	public interface PrivilegedAction
	{
		object run();
	}

	public interface PrivilegedExceptionAction
	{
		object run();
	}

	public class PrivilegedActionException : java.lang.Exception
	{
		private readonly System.Exception exception;
		public PrivilegedActionException(System.Exception exception) : base(null, exception) { this.exception = exception; }
		public virtual System.Exception getException() => exception;
	}

	public class GeneralSecurityException : java.lang.Exception
	{
		public GeneralSecurityException() { }
		public GeneralSecurityException(string message) : base(message) { }
	}

	public abstract class Permission : java.lang.Object, java.io.Serializable
	{
		private readonly string name;
		protected Permission(string name) { this.name = name; }
		public string getName() => name;
		public abstract string getActions();
	}

	public class BasicPermission : Permission
	{
		/// <summary>
		/// Unlike Java's BasicPermission, neither constructor rejects a null or empty name.
		/// </summary>
		public BasicPermission(string name) : base(name) { }
		public BasicPermission(string name, string actions) : base(name) { }
		public override string getActions() => "";
	}

	public class AllPermission : Permission
	{
		public AllPermission() : base("<all permissions>") { }
		public override string getActions() => "<all actions>";
	}

	public class AccessControlException : SecurityException
	{
		private readonly Permission perm;
		public AccessControlException(string message) : base(message) { }
		public AccessControlException(string message, Permission p) : base(message) { perm = p; }
		public Permission getPermission() => perm;
	}

	public sealed class AccessControlContext : java.lang.Object
	{
		public void checkPermission(Permission perm) { }
	}

	public static class AccessController
	{
		public static object doPrivileged(PrivilegedAction action) => action.run();
		public static object doPrivileged(PrivilegedAction action, ikvm.@internal.CallerID callerId) => action.run();
		public static object doPrivileged(PrivilegedAction action, AccessControlContext context) => action.run();

		public static object doPrivileged(PrivilegedExceptionAction action) => RunChecked(action);
		public static object doPrivileged(PrivilegedExceptionAction action, ikvm.@internal.CallerID callerId) => RunChecked(action);

		private static object RunChecked(PrivilegedExceptionAction action)
		{
			try
			{
				return action.run();
			}
			catch (RuntimeException)
			{
				throw;
			}
			catch (java.lang.Exception e)
			{
				throw new PrivilegedActionException(e);
			}
		}

		public static AccessControlContext getContext() => new AccessControlContext();
		/// <summary>
		/// Never throws here; Java's AccessController.checkPermission throws AccessControlException
		/// when the current context lacks the permission.
		/// </summary>
		public static void checkPermission(Permission perm) { }
	}
}
