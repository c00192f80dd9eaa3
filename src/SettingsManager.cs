using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.IO;
using System.Xml;
using Agilent.TMFramework.Connectivity.ApplicationUtilities;

namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	/// UserSettings are kept per user in a file under the user's application data folder and
	/// survive every run; ConfigSettings are read from the program's config file (appSettings).
	/// </summary>
	public class SettingsManager
	{
		private Settings m_userSettings;
		private Settings m_configSettings;

		public SettingsManager()
		{
			string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Agilent", "ace");
			m_userSettings = new Settings(Path.Combine(folder, "UserSettings.xml"));
			m_configSettings = new Settings(null);
		}
		public Settings UserSettings
		{
			get { return m_userSettings; }
		}
		public Settings ConfigSettings
		{
			get { return m_configSettings; }
		}
		/// <summary>
		/// Reads the config file's settings; the user settings are loaded by their own LoadSettings.
		/// </summary>
		public void InitializeSettings()
		{
			NameValueCollection appSettings = ConfigurationManager.AppSettings;
			foreach (string name in appSettings.AllKeys)
			{
				m_configSettings.SetValue(name, appSettings[name]);
			}
		}
	}

	/// <summary>
	/// A set of named string settings. A store with a file loads from and saves to it.
	/// </summary>
	public class Settings
	{
		private string m_fileName;
		private Dictionary<string, string> m_values = new Dictionary<string, string>();

		public Settings(string fileName)
		{
			m_fileName = fileName;
		}
		public void LoadSettings()
		{
			m_values.Clear();
			if (m_fileName == null || !File.Exists(m_fileName)) return;
			XmlDocument document = new XmlDocument();
			document.Load(m_fileName);
			foreach (XmlElement setting in document.DocumentElement.GetElementsByTagName("setting"))
			{
				m_values[setting.GetAttribute("name")] = setting.GetAttribute("value");
			}
		}
		public void SaveSettings()
		{
			if (m_fileName == null) return;
			Directory.CreateDirectory(Path.GetDirectoryName(m_fileName));
			XmlDocument document = new XmlDocument();
			XmlElement root = document.CreateElement("settings");
			document.AppendChild(root);
			foreach (KeyValuePair<string, string> pair in m_values)
			{
				XmlElement setting = document.CreateElement("setting");
				setting.SetAttribute("name", pair.Key);
				setting.SetAttribute("value", pair.Value);
				root.AppendChild(setting);
			}
			document.Save(m_fileName);
		}
		/// <summary>
		/// Every setting lives in the one user scope, so the scope only names where it belongs.
		/// </summary>
		public bool FindSetting(string name, SettingsScope scope)
		{
			return m_values.ContainsKey(name);
		}
		public void AddSetting(string name, string defaultValue, SettingsScope scope)
		{
			m_values[name] = defaultValue;
		}
		/// <summary>
		/// An unknown name gives null.
		/// </summary>
		public string GetValue(string name)
		{
			string value;
			return m_values.TryGetValue(name, out value) ? value : null;
		}
		public void SetValue(string name, string value)
		{
			m_values[name] = value;
		}
		public void SetValue(string name, string value, SettingsScope scope)
		{
			SetValue(name, value);
		}
	}
}
