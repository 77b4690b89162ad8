/*
 * Builds at run time a copy of a template object's class with its superclass swapped for the class
 * of a given Swing UI delegate, then returns a new instance of that copy. PrivilegedLoaderHost
 * gets a UiClassRewritingLoader from a privileged action when it is constructed, and Adapt passes
 * each template and delegate pair to that loader's RewriteClass. RewriteClass reads the template's
 * own class file bytes, patches the superclass name in them, defines the result under the
 * template's class name and instantiates it. On any failure the unchanged template is returned.
 */
using System.Runtime.CompilerServices;
using ikvm.@internal;
using IKVM.Runtime;
using IKVM.Attributes;
using java.io;
using java.lang;
using java.security;
using javax.swing.plaf;

namespace com.solrivik.viewer
{
	[SourceFile("SourceFile")]
	[Modifiers(Modifiers.Super)]
	internal sealed class PrivilegedLoaderHost : Object
	{
		/// <summary>
		/// Stays null if the privileged action throws, which makes Adapt pass templates through
		/// unchanged.
		/// </summary>
		private UiClassRewritingLoader rewritingLoader;

		[SpecialName]
		private static CallerID callerId;

		[LineNumberTable(new byte[] { 159, 183, 168, byte.MaxValue, 14, 71, 2, 161 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal PrivilegedLoaderHost(ClassLoader parent)
		{
			try
			{
				// Whatever the action returns is cast to the loader type, so it runs with the
				// privileges granted to this code rather than those of its callers.
				rewritingLoader = (UiClassRewritingLoader)AccessController.doPrivileged(
					(PrivilegedAction)new LoaderPrivilegedAction(this, parent),
					GetCallerId()
					);
			}
			catch (System.Exception exception)
			{
				ByteCodeHelper.MapException<System.Exception>(
			exception
			, ByteCodeHelper.MapFlags.Unused);
			}
		}

		[LineNumberTable(new byte[] { 14, 104, 144 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal object Adapt(object template, object delegateUi)
		{
			// With no loader, the template is returned as is.
			if (rewritingLoader != null)
			{
				return rewritingLoader.RewriteClass(template, delegateUi);
			}

			return template;
		}

		[SpecialName]
		private static CallerID GetCallerId()
		{
			if (callerId == null)
			{
				callerId = new LoaderCallerId();
			}

			return callerId;
		}

		[SourceFile("SourceFile")]
		[InnerClass(null, Modifiers.Private | Modifiers.Static)]
		internal sealed class UiClassRewritingLoader : ClassLoader
		{
			[SpecialName]
			private static CallerID callerId;

			[LineNumberTable(new byte[] { 32, 103 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal UiClassRewritingLoader(ClassLoader parent)
				: base(parent)
			{
			}

			public static void EnsureInitialized()
			{
			}

			[LineNumberTable(new byte[]
			{
				47, 117, 117, 173, 127, 9, 100, 149, 155, 127,
				18, 110, 110, 167, 116, 107, 117, 114, 110, 106,
				47, 200, 127, 26, 161
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public object RewriteClass(object template, object delegateUi)
			{
				string className;
				string targetName;
				ComponentUI[] uis;
				ComponentUI firstUi;
				string superName;
				InputStream stream;
				byte[] bytes;
				StringBuffer buffer;
				int index;
				int i;
				object instance;
				try
				{
					className = String.instancehelper_replace(
					Object.instancehelper_getClass(template).getName(), 
					'.', 
					'/'
					);
					targetName = String.instancehelper_replace(
					Object.instancehelper_getClass(delegateUi).getName(), 
					'.', 
					'/'
					);
					// For a Multi look-and-feel delegate, the class of the first UI in getUIs()
					// becomes the new superclass; an empty array throws and falls through to the
					// catch.
					if (String.instancehelper_startsWith(targetName, "javax/swing/plaf/multi/Multi"))
					{
						uis = (ComponentUI[])Object.instancehelper_getClass(delegateUi)
								.getMethod("getUIs", (Class[])null, GetCallerId())
								.invoke(
									delegateUi, 
									(object[])null, 
									GetCallerId()
									);
						firstUi = uis[0];
						targetName = String.instancehelper_replace(
					Object.instancehelper_getClass(firstUi).getName(), 
					'.', 
					'/'
					);
					}

					superName = String.instancehelper_replace(
					Object.instancehelper_getClass(template).getSuperclass().getName(), 
					'.', 
					'/'
					);
					// Reads the template's compiled class from the classpath through this loader's
					// class.
					stream = base.getClass().getResourceAsStream(
					new StringBuffer().append("/").append(className).append(".class")
						.toString()
					);
					bytes = new byte[stream.available()];
					new DataInputStream(stream).readFully(bytes);
					stream.close();
					// Each byte becomes one char with a zero high byte, so char indices equal byte
					// offsets and the loop below can cast them back.
					buffer = new StringBuffer(String.newhelper(bytes, 0));
					// The first occurrence of the superclass's internal name in the bytes is taken
					// to be its constant-pool UTF-8 entry.
					index = buffer.indexOf(superName);
					buffer.replace(index, index + String.instancehelper_length(superName), targetName);
					// In the class file format, the byte before a UTF-8 entry's text holds the low
					// byte of its length. For example, replacing "a/B" (3) with "x/Yz" (4) sets
					// that byte to 4.
					buffer.setCharAt(index - 1, (char)String.instancehelper_length(targetName));
					bytes = new byte[buffer.length()];
					for (i = 0; i < bytes.Length; i++)
					{
						bytes[i] = (byte)buffer.charAt(i);
					}

					// Defined in this loader under the same name as the template's class, then
					// built with newInstance, which needs a no-argument constructor.
					instance = base.defineClass(
				Object.instancehelper_getClass(template).getName(), 
				bytes, 
				0, 
				bytes.Length
				).newInstance(
				GetCallerId()
				);
				}
				catch (System.Exception exception)
				{
					ByteCodeHelper.MapException<System.Exception>(
			exception
			, ByteCodeHelper.MapFlags.Unused);
					// Any exception while reading, patching, defining or instantiating returns the
					// original template.
					return template;
				}

				return instance;
			}

			[SpecialName]
			private static CallerID GetCallerId()
			{
				if (callerId == null)
				{
					callerId = new RewriterCallerId();
				}
				return callerId;
			}

			internal sealed class RewriterCallerId : CallerID
			{
				internal RewriterCallerId()
				{
				}
			}
		}

		private sealed class LoaderCallerId : CallerID
		{
			internal LoaderCallerId()
			{
			}
		}
	}
}
