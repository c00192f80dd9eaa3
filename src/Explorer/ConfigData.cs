using System.Collections.Generic;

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
	}

	/// <summary>
	/// The discovery agent and configuration manager the discovery code uses.
	/// </summary>
	public static class IocAgent
	{
		public static IConfigAgentDiscovery AgentDiscovery { get; set; }
		public static IConfigDataManager ConfigurationDataManager { get; set; }
	}

	public class ConfigDataManagerRegistry : IConfigDataManager
	{
		public IocMasterModel Load()
		{
			IocMasterModel model = new IocMasterModel();
			model.Elements.Add(new IocSystem(System.Environment.MachineName));
			return model;
		}
		public void Save(IocMasterModel model)
		{
		}
	}

	public class ConfigAgentDiscoveryIntfcfg : IConfigAgentDiscovery
	{
		public List<IocInterface> DiscoverInterfaces(IocSystem system)
		{
			return new List<IocInterface>();
		}
		public List<IocInstrument> DiscoverInstruments(IocInterface intf)
		{
			return new List<IocInstrument>();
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
