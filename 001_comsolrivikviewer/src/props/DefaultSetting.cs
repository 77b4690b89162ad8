namespace com.solrivik.viewer.props
{
	/// <summary>
	/// One value of a viewer setting, stored in an ISettingsStore under a SettingKey. Values and
	/// keys are compared by reference, so callers use the shared instances below.
	/// </summary>
	public sealed class DefaultSetting : java.lang.Object
	{
		/// <summary>
		/// Key under which the drill-down setting is stored. SwingReportView reads it when it is
		/// built; any value other than VALUE_DRILLDOWN_DISABLED leaves drill-down enabled.
		/// </summary>
		public static readonly SettingKey DEFAULT_DRILLDOWN_ENABLED = new SettingKey("DEFAULT_DRILLDOWN_ENABLED");

		public static readonly DefaultSetting VALUE_DRILLDOWN_DISABLED = new DefaultSetting("VALUE_DRILLDOWN_DISABLED");

		private readonly string name;

		private DefaultSetting(string name)
		{
			this.name = name;
		}

		public override string toString()
		{
			return name;
		}

		/// <summary>
		/// Names one setting of the store.
		/// </summary>
		public sealed class SettingKey : java.lang.Object
		{
			private readonly string name;

			internal SettingKey(string name)
			{
				this.name = name;
			}

			public override string toString()
			{
				return name;
			}
		}
	}
}
