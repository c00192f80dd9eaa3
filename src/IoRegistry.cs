/*
 * Reads and writes per-user registry values under one key. An instance opens the key, creating it
 * if needed, when it is constructed and holds it until Dispose, so SetValue calls must come before
 * Dispose. The static members open the key afresh for each single read or write. Flags are stored
 * as integers, where nonzero means set.
 */
using System;
using Microsoft.Win32;

namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	/// The I/O libraries' registry values under HKEY_CURRENT_USER\Software\Agilent\IO Libraries.
	/// An instance writes values for the life of a using block; the static members read and write
	/// single values.
	/// </summary>
	public class IoRegistry : IDisposable
	{
		public const string IoLibrariesKey = @"Software\Agilent\IO Libraries";
		/// <summary>
		/// CreateSubKey opens the key writable and creates it when absent.
		/// </summary>
		private RegistryKey m_key = Registry.CurrentUser.CreateSubKey(IoLibrariesKey);

		public void SetValue(string name, string value)
		{
			m_key.SetValue(name, value);
		}
		public void Dispose()
		{
			m_key.Close();
		}
		public static string IOLSVersionString
		{
			get { return Convert.ToString(ReadValue("Version", string.Empty)); }
		}
		public static bool AdobeReaderRegistryEntryExists
		{
			get
			{
				using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\Adobe\Acrobat Reader"))
				{
					return key != null;
				}
			}
		}
		public static bool IsIoControlHidden
		{
			// An absent key or value falls back to 0, which reads as false.
			get { return Convert.ToInt32(ReadValue("IoControlHidden", 0)) != 0; }
		}
		public static bool IsVxiResourceManagerHidden
		{
			get { return Convert.ToInt32(ReadValue("VxiResourceManagerHidden", 0)) != 0; }
		}
		public static bool IsLegacyPxiVisaAddressFormat
		{
			get { return Convert.ToInt32(ReadValue("LegacyPxiVisaAddressFormat", 0)) != 0; }
			// A boxed int is stored as a DWORD, 1 or 0, which the getter reads back as nonzero or
			// zero.
			set { WriteValue("LegacyPxiVisaAddressFormat", value ? 1 : 0); }
		}
		public static int Gpib32Status
		{
			get { return Convert.ToInt32(ReadValue("Gpib32Status", 0)); }
			set { WriteValue("Gpib32Status", value); }
		}
		public static int Gpib32StatusSysWow64
		{
			get { return Convert.ToInt32(ReadValue("Gpib32StatusSysWow64", 0)); }
			set { WriteValue("Gpib32StatusSysWow64", value); }
		}
		public static object ReadValue(string name, object defaultValue)
		{
			using (RegistryKey key = Registry.CurrentUser.OpenSubKey(IoLibrariesKey))
			{
				// GetValue also returns defaultValue when the key exists but the name does not.
				return key == null ? defaultValue : key.GetValue(name, defaultValue);
			}
		}
		public static void WriteValue(string name, object value)
		{
			// CreateSubKey makes the key if this is the first write. Each call opens and closes
			// its own handle.
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(IoLibrariesKey))
			{
				key.SetValue(name, value);
			}
		}
	}
}
