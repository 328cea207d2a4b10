using System;
using System.Configuration;
using System.Drawing;
using System.Windows.Forms;

namespace PrileDex.TransmutePlus.Properties
{
	/// <summary>
	/// User settings of the main window and the update check.
	/// </summary>
	internal sealed class Settings : ApplicationSettingsBase
	{
		private static Settings defaultInstance = (Settings)Synchronized(new Settings());

		public static Settings Default
		{
			get { return defaultInstance; }
		}

		[UserScopedSetting, DefaultSettingValue("0, 0")]
		public Size MainWindowSize
		{
			get { return (Size)this["MainWindowSize"]; }
			set { this["MainWindowSize"] = value; }
		}

		[UserScopedSetting, DefaultSettingValue("0, 0")]
		public Point MainWindowLocation
		{
			get { return (Point)this["MainWindowLocation"]; }
			set { this["MainWindowLocation"] = value; }
		}

		[UserScopedSetting, DefaultSettingValue("Normal")]
		public FormWindowState MainWindowState
		{
			get { return (FormWindowState)this["MainWindowState"]; }
			set { this["MainWindowState"] = value; }
		}

		[UserScopedSetting, DefaultSettingValue("0")]
		public int LastActivityDisplayMode
		{
			get { return (int)this["LastActivityDisplayMode"]; }
			set { this["LastActivityDisplayMode"] = value; }
		}

		[UserScopedSetting, DefaultSettingValue("False")]
		public bool MinimalHeader
		{
			get { return (bool)this["MinimalHeader"]; }
			set { this["MinimalHeader"] = value; }
		}

		[UserScopedSetting, DefaultSettingValue("False")]
		public bool SettingsReadOnly
		{
			get { return (bool)this["SettingsReadOnly"]; }
			set { this["SettingsReadOnly"] = value; }
		}

		[UserScopedSetting, DefaultSettingValue("")]
		public string LastCulture
		{
			get { return (string)this["LastCulture"]; }
			set { this["LastCulture"] = value; }
		}

		[UserScopedSetting, DefaultSettingValue("")]
		public string LastUICulture
		{
			get { return (string)this["LastUICulture"]; }
			set { this["LastUICulture"] = value; }
		}

		[UserScopedSetting, DefaultSettingValue("True")]
		public bool UpdateCheckAutomatically
		{
			get { return (bool)this["UpdateCheckAutomatically"]; }
			set { this["UpdateCheckAutomatically"] = value; }
		}

		/// <summary>
		/// In UTC; MinValue means never.
		/// </summary>
		[UserScopedSetting, DefaultSettingValue("0001-01-01T00:00:00")]
		public DateTime UpdateCheckLastCompleted
		{
			get { return (DateTime)this["UpdateCheckLastCompleted"]; }
			set { this["UpdateCheckLastCompleted"] = value; }
		}

		[UserScopedSetting, DefaultSettingValue("7.00:00:00")]
		public TimeSpan UpdateCheckFrequency
		{
			get { return (TimeSpan)this["UpdateCheckFrequency"]; }
			set { this["UpdateCheckFrequency"] = value; }
		}

		[UserScopedSetting, DefaultSettingValue("False")]
		public bool UpdateCheckFoundUpdate
		{
			get { return (bool)this["UpdateCheckFoundUpdate"]; }
			set { this["UpdateCheckFoundUpdate"] = value; }
		}

		/// <summary>
		/// Where UpdateService reads the latest version's text (file, http or ftp); the default is
		/// the update server replacement in stubs/. Application-scoped, so that saving the user
		/// settings does not write it empty.
		/// </summary>
		[ApplicationScopedSetting, DefaultSettingValue("http://127.0.0.1:8765/version.txt")]
		public string UpdateCheckAddress
		{
			get { return (string)this["UpdateCheckAddress"]; }
		}
	}
}
