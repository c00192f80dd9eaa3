namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	/// The silent mode's work, on the explorer's discovery agent and configuration manager
	/// (IocAgent): adding what discovery finds to the saved configuration, or removing it.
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
			IocDiscovery.DiscoverAll(model, null, true);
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
			foreach (IocInterface intf in IocAgent.AgentDiscovery.DiscoverInterfaces(model.Root))
			{
				foreach (IocInstrument instrument in IocAgent.AgentDiscovery.DiscoverInstruments(intf))
				{
					model.Elements.RemoveAll(e => e.HashKey == instrument.HashKey || e.ParentHashKey == instrument.HashKey);
				}
			}
			IocAgent.ConfigurationDataManager.Save(model);
		}
	}
}
