using System.Configuration;
using Xunit;

// The tests share one database and the process's appSettings, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PelraRo.Tests
{
	/// <summary>
	/// Changes an appSettings value of the test process, as an edited config file would.
	/// </summary>
	internal static class TestSettings
	{
		/// <summary>
		/// Once a page has run in the test process, Mono reads appSettings from a web
		/// configuration that outside a host holds none; this hands it the test settings.
		/// </summary>
		public static void Restore()
		{
			if (ConfigurationManager.AppSettings["DBType"] != null)
				return;
			foreach (KeyValueConfigurationElement setting in ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).AppSettings.Settings)
				ConfigurationManager.AppSettings[setting.Key] = setting.Value;
		}

		public static void Set(string key, string value)
		{
			Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
			config.AppSettings.Settings[key].Value = value;
			config.Save(ConfigurationSaveMode.Modified);
			ConfigurationManager.RefreshSection("appSettings");
		}
	}
}
