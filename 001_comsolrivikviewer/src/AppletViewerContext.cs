/*
 * Wraps another ViewerContext for use inside an applet. Export, Print, ShowError, ShowInfo,
 * ShowStatusMessage and ShowPrompts are passed straight to the wrapped context. ShowUrl is handled
 * here instead: it first tries to open the address through ViewerUtils' desktop "browse" call, and
 * if that fails it asks the applet's context to open the address in a new window, adding any
 * properties as a query string.
 */
using IKVM.Attributes;
using IKVM.Runtime;
using java.applet;
using java.io;
using java.net;
using java.util;
using System;
using System.Runtime.CompilerServices;

namespace com.solrivik.viewer
{
	[Implements(new string[]
	{
		"com.solrivik.viewer.ViewerContext"
	})]
	[SourceFile("AppletViewerContext.java")]
	public class AppletViewerContext : java.lang.Object, ViewerContext
	{
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private Applet applet;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private ViewerContext innerContext;

		[LineNumberTable(new byte[]
		{
			159,
			169,
			104,
			103,
			103
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal AppletViewerContext(ViewerContext viewerContext, Applet applet)
		{
			innerContext = viewerContext;
			this.applet = applet;
		}

		[LineNumberTable(new byte[]
		{
			159,
			179,
			108
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void Export(ReportView reportView)
		{
			innerContext.Export(reportView);
		}

		[LineNumberTable(new byte[]
		{
			159,
			187,
			108
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void Print(ReportView reportView)
		{
			innerContext.Print(reportView);
		}

		[LineNumberTable(new byte[]
		{
			3,
			109
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void ShowError(System.Exception t, object obj)
		{
			innerContext.ShowError(t, obj);
		}

		[LineNumberTable(new byte[]
		{
			11,
			107
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void ShowInfo()
		{
			innerContext.ShowInfo();
		}

		[LineNumberTable(new byte[]
		{
			159,
			125,
			99,
			110
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void ShowStatusMessage(ReportView reportView, string text, bool b)
		{
			innerContext.ShowStatusMessage(reportView, text, b);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.net.MalformedURLException"
		})]
		[LineNumberTable(new byte[]
		{
			27,
			127,
			8,
			193,
			2,
			97,
			170,
			107,
			159,
			1,
			102,
			104,
			105,
			113,
			103,
			98,
			107,
			99,
			132,
			137,
			109,
			105,
			137,
			191,
			5,
			5,
			129,
			133,
			131,
			140,
			189,
			2,
			193,
			159,
			6
		})]
		public virtual void ShowUrl(string str, Properties properties)
		{
			try
			{
				// A true result means the desktop handled the address, so nothing more is done. A
				// false result drops through to the applet fallback, just as an exception does.
				if (ViewerUtils.UseDesktopMethod("browse", new URI(str)))
				{
					return;
				}
			}
			catch (System.Exception)
			{
				// This catches every exception from the attempt, including a string that cannot be
				// parsed as a URI. It only logs a debug message and continues.
				ViewerUtils.Debug("java.awt.Desktop not available. Attempting showDocument.");
			}
			if (properties == null || ((Hashtable)properties).size() == 0)
			{
				// With no properties, the address is opened as given. A malformed address throws
				// MalformedURLException to the caller.
				applet.getAppletContext().showDocument(new URL(str), "_blank");
			}
			else
			{
				java.lang.StringBuffer stringBuffer = new java.lang.StringBuffer();
				stringBuffer.append(str);
				stringBuffer.append('?');
				// This removes "stacktrace" from the caller's own Properties object, so the caller
				// no longer has that entry afterwards. Holding it back here lets it be appended
				// after every other parameter.
				string stackTrace = (string)((Hashtable)properties).remove("stacktrace");
				java.util.Enumeration enumeration = ((Hashtable)properties).keys();
				bool first = true;
				while (enumeration.hasMoreElements())
				{
					if (first)
					{
						first = false;
					}
					else
					{
						stringBuffer.append('&');
					}
					string key = (string)enumeration.nextElement();
					stringBuffer.append(key);
					stringBuffer.append('=');
					try
					{
						// If UTF-8 encoding failed, the value would be left out and the key would
						// be sent as "key=".
						stringBuffer.append(URLEncoder.encode(properties.getProperty(key), "UTF-8"));
					}
					catch (UnsupportedEncodingException)
					{
					}
				}
				if (stackTrace != null)
				{
					stringBuffer.append("&stacktrace=");
					try
					{
						stringBuffer.append(URLEncoder.encode(stackTrace, "UTF-8"));
					}
					catch (UnsupportedEncodingException)
					{
					}
				}
				AppletContext appletContext = applet.getAppletContext();
				appletContext.showDocument(new URL(stringBuffer.toString()), "_blank");
			}
		}

		public virtual ViewerContext GetInnerContext()
		{
			return innerContext;
		}

		[LineNumberTable(133)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool ShowPrompts(PromptData[] array, RenderData renderData)
		{
			return innerContext.ShowPrompts(array, renderData);
		}
	}
}
