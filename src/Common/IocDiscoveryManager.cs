using System.Collections.Generic;

namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	/// The silent mode's work, on the explorer's discovery agent and configuration manager
	/// (IocAgent): adding what discovery finds, or removing it, in the saved configuration.
	/// </summary>
	public static class IocDiscoveryManager
	{
		/// <summary>
		/// Adds the interfaces and instruments discovery finds that the configuration lacks; with
		/// writeConfiguration the configuration is saved.
		/// </summary>
		public static void AutoConfiguration(ApplicationServices services, bool writeConfiguration)
		{
			IocMasterModel model = IocAgent.ConfigurationDataManager.Load();
			foreach (IocElement element in Discover(model))
			{
				if (model.FindElement(element.HashKey) == null)
				{
					model.Elements.Add(element);
					IoLog.Message(element.HashKey, "IocDiscoveryManager.AutoConfiguration");
				}
			}
			if (writeConfiguration)
			{
				IocAgent.ConfigurationDataManager.Save(model);
			}
		}
		/// <summary>
		/// Removes every instrument discovery finds, with its aliases, from the saved configuration.
		/// </summary>
		public static void RemoveConfiguration(ApplicationServices services)
		{
			IocMasterModel model = IocAgent.ConfigurationDataManager.Load();
			foreach (IocElement element in Discover(model))
			{
				if (element is IocInstrument)
				{
					model.Elements.RemoveAll(e => e.HashKey == element.HashKey || e.ParentHashKey == element.HashKey);
					IoLog.Message(element.HashKey, "IocDiscoveryManager.RemoveConfiguration");
				}
			}
			IocAgent.ConfigurationDataManager.Save(model);
		}
		/// <summary>
		/// The interfaces of this computer, each followed by the instruments found on it.
		/// </summary>
		private static List<IocElement> Discover(IocMasterModel model)
		{
			List<IocElement> found = new List<IocElement>();
			foreach (IocInterface intf in IocAgent.AgentDiscovery.DiscoverInterfaces(model.Root))
			{
				found.Add(intf);
				found.AddRange(IocAgent.AgentDiscovery.DiscoverInstruments(intf));
			}
			return found;
		}
	}
}
