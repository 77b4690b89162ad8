/*
 * Reads and writes DefaultSetting values keyed by DefaultSetting.SettingKey; a read is declared to
 * throw IllegalArgumentException.
 */
using IKVM.Attributes;
using ikvm.@internal;
using java.lang;

namespace com.solrivik.viewer.props
{
	[SourceFile("SourceFile")]
	public interface ISettingsStore
	{
		[Throws(new string[] { "java.lang.IllegalArgumentException" })]
		DefaultSetting GetSetting(DefaultSetting.SettingKey ds);

		void SetSetting(DefaultSetting.SettingKey ds1, DefaultSetting ds2);
	}
}
