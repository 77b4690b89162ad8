/*
 * Looks up localized strings in the LanguageResources bundle and formats them with MessageFormat.
 * A missing key or a bad pattern never throws: the failure comes back as text wrapped in dollar
 * signs, so gaps are visible in the UI. Every lookup fetches the bundle again through
 * GetResourceBundle, which passes a caller identity created on first use. FormatMessage has two
 * fallbacks, one for a failed lookup and one for failed formatting.
 */
using java.lang;
using java.text;
using java.util;


namespace com.solrivik.viewer.i18n
{
	public class Localizer : java.lang.Object
	{
		/// <summary>
		/// If the bundle is missing, GetResourceBundle returns null and the getString call fails as
		/// well. That failure and a missing key both land in the catch, so key "actions.print"
		/// gives the text "$actions.print$".
		/// </summary>
		public static string GetString(string str)
		{
			string result;
			try
			{
				result = GetResourceBundle().getString(str);
			}
			catch (global::System.Exception)
			{
				result = new StringBuffer().append("$").append(str).append("$").toString();
			}
			return result;
		}

		public static string FormatMessage(string str, object obj)
		{
			return FormatMessage(str, new object[] { obj });
		}

		/// <summary>
		/// Returns null instead of throwing when the bundle cannot be found, so callers have to
		/// catch the failure that follows.
		/// </summary>
		private static ResourceBundle GetResourceBundle()
		{
			ResourceBundle result;
			try
			{
				result = ResourceBundle.getBundle("com.solrivik.viewer.i18n.LanguageResources", GetCallerId());
			}
			catch (MissingResourceException)
			{
				result = null;
			}
			return result;
		}

		/// <summary>
		/// For a missing key, a pattern is built from the key with one placeholder per argument:
		/// key "k" with two arguments gives "k({0},{1})", which formats and wraps to "$k(a,b)$".
		/// That text then also passes through the second format step.
		/// </summary>
		public static string FormatMessage(string str, object[] objarr)
		{
			string text;
			try
			{
				text = GetResourceBundle().getString(str);
			}
			catch (global::System.Exception)
			{
				StringBuffer stringBuffer = new StringBuffer();
				stringBuffer.append(str);
				stringBuffer.append('(');
				for (int i = 0; i < objarr.Length; i++)
				{
					if (i > 0)
					{
						stringBuffer.append(',');
					}
					stringBuffer.append('{');
					stringBuffer.append(i);
					stringBuffer.append('}');
				}
				stringBuffer.append(')');
				text = new StringBuffer().append("$").append(MessageFormat.format(stringBuffer.toString(), objarr)).append("$").toString();
			}
			// A formatting failure, such as a malformed pattern in the bundle, yields the
			// exception text, the key and the raw arguments, for example "$<exception>_k(a,b)$".
			try
			{
				text = MessageFormat.format(text, objarr);
			}
			catch (global::System.Exception ex)
			{
				StringBuffer stringBuffer = new StringBuffer();
				stringBuffer.append('$').append(Throwable.instancehelper_toString(ex)).append('_').append(str).append('(');
				for (int i = 0; i < objarr.Length; i++)
				{
					if (i > 0)
					{
						stringBuffer.append(',');
					}
					stringBuffer.append(objarr[i]);
				}
				stringBuffer.append(')').append('$');
				text = stringBuffer.toString();
			}
			return text;
		}

		public Localizer()
		{
		}

		/// <summary>
		/// Created on first use and reused after that; getBundle receives it as the identity of the
		/// calling code.
		/// </summary>
		private static ikvm.@internal.CallerID GetCallerId()
		{
			if (callerId == null)
			{
				callerId = new CallerIdHolder();
			}
			return callerId;
		}

		/// <summary>
		/// Bundle keys for toolbar actions and value prompts, meant to be passed to GetString or
		/// FormatMessage.
		/// </summary>
		public const string ActionHandTool = "actions.handtool";

		public const string ActionTextSelect = "actions.text_select";

		public const string ActionImageSelect = "actions.image_select";

		public const string ActionFirstPage = "actions.first_page";

		public const string ActionPrevPage = "actions.prev_page";

		public const string ActionNextPage = "actions.next_page";

		public const string ActionLastPage = "actions.last_page";

		public const string ActionZoomIn = "actions.zoom_in";

		public const string ActionZoomOut = "actions.zoom_out";

		public const string ActionSinglePage = "actions.single_page";

		public const string ActionSingleContinuous = "actions.single_continuous";

		public const string ActionDoublePage = "actions.double_page";

		public const string ActionDoubleContinuous = "actions.double_continuous";

		public const string ActionPrint = "actions.print";

		public const string ActionExport = "actions.export";

		public const string ActionJraLoad = "actions.jra_load";

		public const string ActionJraSave = "actions.jra_save";

		public const string ActionSearch = "actions.search";

		public const string ActionRefresh = "actions.refresh";

		public const string ActionInfo = "actions.info";

		public const string PromptAddSingleValue = "prompt.add_single_value";

		public const string PromptAddRangeValue = "prompt.add_range_value";

		public const string PromptOpenCalendar = "prompt.open_calendar";

		public const string PromptRemoveValue = "prompt.remove_value";

		private static ikvm.@internal.CallerID callerId;

		private sealed class CallerIdHolder : ikvm.@internal.CallerID
		{
			internal CallerIdHolder()
			{
			}
		}
	}
}
