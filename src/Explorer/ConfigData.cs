using System;
using System.Collections.Generic;
using Microsoft.Win32;

namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	/// The saved configuration: interfaces, instruments and aliases with their properties.
	/// </summary>
	public interface IConfigDataManager
	{
		IocMasterModel Load();
		void Save(IocMasterModel model);
	}

	/// <summary>
	/// Finds the interfaces of this computer and identifies the instruments on them.
	/// </summary>
	public interface IConfigAgentDiscovery
	{
		List<IocInterface> DiscoverInterfaces(IocSystem system);
		List<IocInstrument> DiscoverInstruments(IocInterface intf);
		/// <summary>
		/// The *IDN? answer of the device at the address; null when nothing answers.
		/// </summary>
		string Identify(string visaAddress);
	}

	/// <summary>
	/// The discovery agent and configuration manager the discovery code uses.
	/// </summary>
	public static class IocAgent
	{
		public static IConfigAgentDiscovery AgentDiscovery { get; set; }
		public static IConfigDataManager ConfigurationDataManager { get; set; }
	}

	/// <summary>
	/// Keeps the configuration under HKCU\Software\Agilent\IO Libraries\Configuration: one
	/// numbered subkey per element below the root, in model order, holding its kind, key, parent,
	/// name, state and properties ("Property.NAME" values).
	/// </summary>
	public class ConfigDataManagerRegistry : IConfigDataManager
	{
		public const string ConfigurationKey = IoRegistry.IoLibrariesKey + @"\Configuration";
		private const string PropertyPrefix = "Property.";

		/// <summary>
		/// The root system of this computer with the saved elements below it.
		/// </summary>
		public IocMasterModel Load()
		{
			IocMasterModel model = new IocMasterModel();
			IocSystem root = new IocSystem(Environment.MachineName);
			model.Elements.Add(root);
			using (RegistryKey key = Registry.CurrentUser.OpenSubKey(ConfigurationKey))
			{
				if (key == null) return model;
				string[] names = key.GetSubKeyNames();
				Array.Sort(names, StringComparer.Ordinal);
				foreach (string name in names)
				{
					using (RegistryKey entry = key.OpenSubKey(name))
					{
						IocElement element = Create(entry, root.HashKey);
						if (element == null) continue;
						element.Name = (string)entry.GetValue("Name", element.Name);
						element.Disabled = (string)entry.GetValue("Disabled", "0") == "1";
						element.Warning = (string)entry.GetValue("Warning", "0") == "1";
						foreach (string valueName in entry.GetValueNames())
						{
							if (valueName.StartsWith(PropertyPrefix))
							{
								element.Properties[valueName.Substring(PropertyPrefix.Length)] = (string)entry.GetValue(valueName);
							}
						}
						model.Elements.Add(element);
					}
				}
			}
			return model;
		}
		public void Save(IocMasterModel model)
		{
			Registry.CurrentUser.DeleteSubKeyTree(ConfigurationKey, false);
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(ConfigurationKey))
			{
				int index = 0;
				foreach (IocElement element in model.Elements)
				{
					if (element is IocSystem) continue;
					using (RegistryKey entry = key.CreateSubKey((index++).ToString("D4")))
					{
						entry.SetValue("Kind", element.GetType().Name);
						entry.SetValue("HashKey", element.HashKey);
						entry.SetValue("Parent", element.ParentHashKey);
						entry.SetValue("Name", element.Name);
						entry.SetValue("Disabled", element.Disabled ? "1" : "0");
						entry.SetValue("Warning", element.Warning ? "1" : "0");
						if (element is IocInterface) entry.SetValue("InterfaceType", ((IocInterface)element).InterfaceType);
						if (element is IocInstrument) entry.SetValue("Idn", ((IocInstrument)element).Idn ?? string.Empty);
						foreach (KeyValuePair<string, string> property in element.Properties)
						{
							entry.SetValue(PropertyPrefix + property.Key, property.Value ?? string.Empty);
						}
					}
				}
			}
		}
		/// <summary>
		/// Interfaces hang below this computer's root, whatever it was called when saved.
		/// </summary>
		private static IocElement Create(RegistryKey entry, string rootKey)
		{
			string hashKey = (string)entry.GetValue("HashKey");
			string parent = (string)entry.GetValue("Parent");
			string idn = (string)entry.GetValue("Idn", string.Empty);
			IocInstrument instrument = null;
			switch ((string)entry.GetValue("Kind"))
			{
				case "IocInterface":
					return new IocInterface(hashKey, (string)entry.GetValue("InterfaceType"), rootKey);
				case "IocVisaAlias":
					return new IocVisaAlias(hashKey, parent);
				case "IocInstrumentTcpip":
					instrument = new IocInstrumentTcpip(hashKey, parent, hashKey);
					break;
				case "IocInstrument":
					instrument = new IocInstrument(hashKey, parent, hashKey);
					break;
				default:
					return null;
			}
			instrument.Idn = idn.Length == 0 ? null : idn;
			return instrument;
		}
	}

	/// <summary>
	/// Discovery through the I/O libraries: the interfaces they list ("NAME TYPE" lines), the
	/// devices on each, and each device's *IDN? answer.
	/// </summary>
	public class ConfigAgentDiscoveryIntfcfg : IConfigAgentDiscovery
	{
		public List<IocInterface> DiscoverInterfaces(IocSystem system)
		{
			List<IocInterface> interfaces = new List<IocInterface>();
			foreach (string line in IocUtility.FindInterfaces())
			{
				string[] fields = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
				if (fields.Length >= 2)
				{
					interfaces.Add(new IocInterface(fields[0], fields[1].ToUpperInvariant(), system.HashKey));
				}
			}
			return interfaces;
		}
		public List<IocInstrument> DiscoverInstruments(IocInterface intf)
		{
			List<IocInstrument> instruments = new List<IocInstrument>();
			foreach (string address in IocUtility.FindResources(intf.HashKey))
			{
				instruments.Add(IocInstrument.Create(intf, address.Trim(), Identify(address.Trim())));
			}
			return instruments;
		}
		public string Identify(string visaAddress)
		{
			string answer = IocUtility.Query(visaAddress, "*IDN?");
			return answer == null ? null : answer.Trim();
		}
	}

	/// <summary>
	/// Merges what discovery finds now into a configuration: new interfaces and instruments are
	/// added, known ones are marked failed when missing or silent, and changed when their *IDN?
	/// answer differs from the configured one. Ignored (disabled) elements are left alone.
	/// </summary>
	public static class IocDiscovery
	{
		public static void DiscoverAll(IocMasterModel model, IProgressDialog progress, bool addNew)
		{
			IConfigAgentDiscovery agent = IocAgent.AgentDiscovery;
			Report(progress, "Finding interfaces...", 0);
			List<string> found = new List<string>();
			foreach (IocInterface intf in agent.DiscoverInterfaces(model.Root))
			{
				found.Add(intf.HashKey);
				if (model.FindElement(intf.HashKey) == null) model.Elements.Add(intf);
			}
			List<IocInterface> interfaces = model.Elements.FindAll(e => e is IocInterface).ConvertAll(e => (IocInterface)e);
			for (int i = 0; i < interfaces.Count; i++)
			{
				if (interfaces[i].Disabled) continue;
				Report(progress, "Identifying instruments on " + interfaces[i].HashKey + "...", 10 + 90 * i / interfaces.Count);
				interfaces[i].Failed = !found.Contains(interfaces[i].HashKey);
				DiscoverInterface(model, interfaces[i], addNew);
			}
			Report(progress, "Discovery complete", 100);
		}
		/// <summary>
		/// Every configured instrument of the interface identified again; with addNew, the
		/// instruments it lists now that the configuration lacks are added.
		/// </summary>
		public static void DiscoverInterface(IocMasterModel model, IocInterface intf, bool addNew)
		{
			List<IocInstrument> found = intf.Failed ? new List<IocInstrument>() : IocAgent.AgentDiscovery.DiscoverInstruments(intf);
			foreach (IocInstrument instrument in found)
			{
				IocInstrument known = model.FindElement(instrument.HashKey) as IocInstrument;
				if (known == null && addNew) model.Elements.Add(instrument);
				else if (known != null && !known.Disabled) Update(known, instrument.Idn);
			}
			foreach (IocElement child in model.Children(intf))
			{
				IocInstrument instrument = child as IocInstrument;
				if (instrument != null && !instrument.Disabled && !found.Exists(f => f.HashKey == instrument.HashKey))
				{
					Update(instrument, intf.Failed ? null : IocAgent.AgentDiscovery.Identify(instrument.VisaAddress));
				}
			}
		}
		/// <summary>
		/// One element again: the system is everything, an interface its instruments, an
		/// instrument its *IDN? answer, an alias its instrument.
		/// </summary>
		public static void DiscoverElement(IocMasterModel model, IocElement element, bool addNew)
		{
			if (element == null || element.Disabled) return;
			if (element is IocSystem) DiscoverAll(model, null, addNew);
			else if (element is IocInterface) DiscoverInterface(model, (IocInterface)element, addNew);
			else if (element is IocInstrument) Update((IocInstrument)element, IocAgent.AgentDiscovery.Identify(((IocInstrument)element).VisaAddress));
			else if (element is IocVisaAlias) DiscoverElement(model, model.FindElement(element.ParentHashKey), addNew);
		}
		private static void Update(IocInstrument instrument, string idn)
		{
			instrument.Failed = idn == null;
			if (idn == null) return;
			if (!string.IsNullOrEmpty(instrument.Idn) && instrument.Idn != idn) instrument.Warning = true;
			instrument.Idn = idn;
		}
		private static void Report(IProgressDialog progress, string phase, int percent)
		{
			if (progress != null) progress.ReceiveProgressEvent(null, new ProgressEventArgs(phase, percent));
		}
	}

	public interface IDiscoverPxiResources
	{
	}

	public class DiscoverPxiResources : IDiscoverPxiResources
	{
	}

	public interface IFrameworkInstallations
	{
	}

	public class FrameworkInstallations : IFrameworkInstallations
	{
	}
}
