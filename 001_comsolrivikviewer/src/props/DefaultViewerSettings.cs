namespace com.solrivik.viewer.props
{
	/// <summary>
	/// The viewer's own settings store: a map from SettingKey to DefaultSetting. A key that was
	/// never set reads as null.
	/// </summary>
	public class DefaultViewerSettings : java.lang.Object, ISettingsStore
	{
		private readonly java.util.HashMap settings;

		public DefaultViewerSettings()
		{
			settings = new java.util.HashMap();
		}

		public virtual DefaultSetting GetSetting(DefaultSetting.SettingKey ds)
		{
			if (ds == null)
			{
				throw new java.lang.IllegalArgumentException("No setting key given");
			}
			lock (settings)
			{
				return (DefaultSetting)settings.get(ds);
			}
		}

		/// <summary>
		/// A null value removes the key, so it reads as unset again.
		/// </summary>
		public virtual void SetSetting(DefaultSetting.SettingKey ds1, DefaultSetting ds2)
		{
			if (ds1 == null)
			{
				throw new java.lang.IllegalArgumentException("No setting key given");
			}
			lock (settings)
			{
				if (ds2 == null)
				{
					settings.remove(ds1);
				}
				else
				{
					settings.put(ds1, ds2);
				}
			}
		}
	}
}
