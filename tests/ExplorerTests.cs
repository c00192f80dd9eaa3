using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using Agilent.TMFramework.Connectivity;
using Agilent.TMFramework.Connectivity.Common.ApplicationUtilities;
using Microsoft.Win32;
using Xunit;

namespace Ace.Tests
{
	/// <summary>
	/// The instrument explorer: saved configuration, discovery, the controller's changes and undo,
	/// the LAN monitor and the API service.
	/// </summary>
	[Collection("ace.exe")]
	public class ExplorerTests
	{
		/// <summary>
		/// A bus with GPIB0 and PXI0 whose devices answer *IDN? as the table says.
		/// </summary>
		private class FakeBus : IConfigAgentDiscovery
		{
			public Dictionary<string, string> Idn = new Dictionary<string, string>();

			public List<IocInterface> DiscoverInterfaces(IocSystem system)
			{
				return new List<IocInterface> { new IocInterface("GPIB0", "GPIB", system.HashKey), new IocInterface("PXI0", "PXI", system.HashKey) };
			}
			public List<IocInstrument> DiscoverInstruments(IocInterface intf)
			{
				return Idn.Keys.Where(a => a.StartsWith(intf.HashKey + "::")).Select(a => IocInstrument.Create(intf, a, Idn[a])).ToList();
			}
			public string Identify(string visaAddress)
			{
				string idn;
				return Idn.TryGetValue(visaAddress, out idn) ? idn : null;
			}
		}

		private static FakeBus Bus(params string[] addressAndIdn)
		{
			FakeBus bus = new FakeBus();
			for (int i = 0; i < addressAndIdn.Length; i += 2) bus.Idn[addressAndIdn[i]] = addressAndIdn[i + 1];
			return bus;
		}

		/// <summary>
		/// Starts the controller as the program does, on the configuration saved now.
		/// </summary>
		private static IocContextController Start(FakeBus bus, ApplicationServices services = null)
		{
			HostTests.Server();
			IocAgent.AgentDiscovery = bus;
			IocAgent.ConfigurationDataManager = new ConfigDataManagerRegistry();
			services = services ?? new ApplicationServices();
			services.SettingsManager.UserSettings.SetValue("ApplicationUtilities.AutoConfigurationEnabled", "True");
			IocContextController controller = new IocContextController(services);
			controller.TreeView = new TreeView();
			controller.ConfigureAll(null);
			return controller;
		}

		private static void ClearSavedConfiguration()
		{
			Registry.CurrentUser.DeleteSubKeyTree(ConfigDataManagerRegistry.ConfigurationKey, false);
		}

		private static string[] Texts(TreeNode node)
		{
			return node.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
		}

		[Fact]
		public void StartBuildsTheTreeFromTheSavedConfigurationAndWhatDiscoveryFindsNow()
		{
			ClearSavedConfiguration();
			IocMasterModel saved = new ConfigDataManagerRegistry().Load();
			IocInterface gpib = new IocInterface("GPIB0", "GPIB", saved.Root.HashKey);
			IocInstrument meter = IocInstrument.Create(gpib, "GPIB0::22::INSTR", "Maker,34401A,1,1.0");
			meter.Name = "Meter";
			saved.Elements.AddRange(new IocElement[] { gpib, meter, new IocVisaAlias("dmm", meter.HashKey) });
			new ConfigDataManagerRegistry().Save(saved);

			IocContextController controller = Start(Bus("GPIB0::22::INSTR", "Maker,34401A,2,1.0", "GPIB0::5::INSTR", "Maker,E3631A,0,1.0"));

			TreeNode root = controller.TreeView.Nodes[0];
			Assert.Same(root, controller.SelectedIxTreeNode);
			Assert.Equal(new[] { "GPIB0", "PXI0" }, Texts(root));
			Assert.Equal(new[] { "Meter (GPIB0::22::INSTR) [changed]", "E3631A (GPIB0::5::INSTR)" }, Texts(root.Nodes[0]));
			Assert.Equal(new[] { "dmm" }, Texts(root.Nodes[0].Nodes[0]));
		}

		[Fact]
		public void ChangesAreSavedAndLoadedAfterARestart()
		{
			ClearSavedConfiguration();
			IocContextController controller = Start(Bus("GPIB0::22::INSTR", "Maker,34401A,1,1.0"));
			IocInstrument meter = (IocInstrument)controller.MasterModel.FindElement("GPIB0::22::INSTR");
			controller.DisableResource(new IxTreeNode(meter));
			controller.AddVisaAlias(meter, "dmm");
			controller.MasterModel.FindElement("GPIB0").Properties[IocInterface.SiclInterfaceId] = "hpib7";
			controller.SaveAll();

			IocMasterModel loaded = Start(Bus()).MasterModel;
			IocInstrument again = (IocInstrument)loaded.FindElement("GPIB0::22::INSTR");
			Assert.True(again.Disabled);
			Assert.False(again.Failed);
			Assert.Equal("Maker,34401A,1,1.0", again.Idn);
			Assert.Equal(again.HashKey, loaded.FindElement("dmm").ParentHashKey);
			Assert.Equal("hpib7", loaded.FindElement("GPIB0").Properties[IocInterface.SiclInterfaceId]);
		}

		[Fact]
		public void AddedInstrumentIsIdentifiedSelectedAndUndoRemovesIt()
		{
			ClearSavedConfiguration();
			ApplicationServices services = new ApplicationServices();
			FakeBus bus = Bus();
			IocContextController controller = Start(bus, services);
			bus.Idn["GPIB0::7::INSTR"] = "Maker,33220A,3,2.0";
			int undoEvents = 0;
			services.UndoStack.SendUndoStackEvent += (s, e) => undoEvents++;

			controller.AddInstrument((IocInterface)controller.MasterModel.FindElement("GPIB0"), "GPIB0::7::INSTR");
			Assert.Equal("33220A (GPIB0::7::INSTR)", controller.SelectedIxTreeNode.Text);

			services.UndoStack.Undo();
			Assert.Null(controller.MasterModel.FindElement("GPIB0::7::INSTR"));
			Assert.Empty(Texts(controller.TreeView.Nodes[0].Nodes[0]));
			Assert.Equal(2, undoEvents);
		}

		[Fact]
		public void ExternalEventRefreshesOnlyTheNamedInstrument()
		{
			ClearSavedConfiguration();
			FakeBus bus = Bus("GPIB0::22::INSTR", "Maker,34401A,1,1.0", "GPIB0::5::INSTR", "Maker,E3631A,0,1.0");
			IocContextController controller = Start(bus);
			bus.Idn["GPIB0::22::INSTR"] = "Maker,34401A,1,2.0";
			bus.Idn.Remove("GPIB0::5::INSTR");

			controller.DiscoverSelectedVisaIdFromExternalEvent(null, "E3631A", "title", "description");

			Assert.True(controller.MasterModel.FindElement("GPIB0::5::INSTR").Failed);
			Assert.False(controller.MasterModel.FindElement("GPIB0::22::INSTR").Warning);
		}

		[Fact]
		public void InputTheConfigurationCannotTakeIsRefused()
		{
			ClearSavedConfiguration();
			IocContextController controller = Start(Bus());
			IocInterface gpib = (IocInterface)controller.MasterModel.FindElement("GPIB0");
			controller.AddVisaAlias(controller.AddInstrument(gpib, "GPIB0::3::INSTR"), "scope");

			Assert.Equal("The name must not be empty.", IocElementPropertiesDialog.CheckName(controller.MasterModel, gpib, ""));
			Assert.NotNull(IocElementPropertiesDialog.CheckName(controller.MasterModel, null, "scope"));
			Assert.Null(gpib.CheckAddress("GPIB0::22::INSTR"));
			Assert.NotNull(gpib.CheckAddress("USB0::0x0957::0x0607::1::INSTR"));
			Assert.NotNull(controller.CheckInterface("GPIB", ""));
			Assert.NotNull(controller.CheckInterface("GPIB", "GPIB0"));
			Assert.Null(controller.CheckInterface("TCPIP", "TCPIP1"));
		}

		[Fact]
		public void MissingAndSilentElementsFailAndPxiIsNeitherDeletedNorGivenInstruments()
		{
			ClearSavedConfiguration();
			IocMasterModel saved = new ConfigDataManagerRegistry().Load();
			IocInterface usb = new IocInterface("USB0", "USB", saved.Root.HashKey);
			saved.Elements.AddRange(new IocElement[] { usb, IocInstrument.Create(usb, "USB0::1::2::3::INSTR", "Maker,U2701A,1,1") });
			new ConfigDataManagerRegistry().Save(saved);
			ApplicationServices services = new ApplicationServices();
			IocContextController controller = Start(Bus("PXI0::3-15::INSTR", "Maker,M9018A,1,1"), services);

			Assert.True(controller.MasterModel.FindElement("USB0").Failed);
			Assert.True(controller.MasterModel.FindElement("USB0::1::2::3::INSTR").Failed);
			IxTreeNode pxi = new IxTreeNode(controller.MasterModel.FindElement("PXI0"));
			controller.DeleteInterface(pxi);
			controller.DeleteResource(new IxTreeNode(controller.MasterModel.FindElement("PXI0::3-15::INSTR")));
			Assert.Equal(0, services.UndoStack.Count);
			Assert.False(controller.AddInstrumentAllowed(pxi));
			Assert.False(controller.AddInstrumentAllowed(null));
		}

		[Fact]
		public void DiscoveryFindsTheDeviceTablesInterfacesAndIdentifiesItsInstruments()
		{
			HostTests.Server();
			ConfigAgentDiscoveryIntfcfg agent = new ConfigAgentDiscoveryIntfcfg();
			List<IocInterface> interfaces = agent.DiscoverInterfaces(new IocSystem("S"));

			IocInterface gpib = interfaces.Single(i => i.HashKey == "GPIB0");
			Assert.Equal("GPIB", gpib.InterfaceType);
			Assert.Equal("34401A", agent.DiscoverInstruments(gpib).Single(i => i.VisaAddress == "GPIB0::22::INSTR").IdnModelNumber);
			Assert.IsType<IocInstrumentTcpip>(agent.DiscoverInstruments(interfaces.Single(i => i.HashKey == "TCPIP0"))[0]);
		}

		[Fact]
		public void AnnouncedLanInstrumentsAreReportedWhileMonitoringAndTheDebugSettingTurnsLoggingOn()
		{
			HostTests.Server();
			string settings = Path.Combine(IoPaths.IoLogPath, AgDebugSettings.FileName);
			File.WriteAllText(settings, "<DebugSettings><mDNSMonitor LoggingEnabled=\"1\"/></DebugSettings>");
			Assert.Equal(1, AgDebugSettings.GetAttributeValueInt("mDNSMonitor", "LoggingEnabled", 0));
			File.Delete(settings);
			Assert.Equal(0, AgDebugSettings.GetAttributeValueInt("mDNSMonitor", "LoggingEnabled", 0));

			List<string> announced = new List<string>();
			Action<string> record = address => { lock (announced) announced.Add(address); };
			mDNSMonitor.InstrumentAnnounced += record;
			mDNSMonitor.StartMonitoring();
			for (int i = 0; i < 100 && announced.Count == 0; i++) Thread.Sleep(100);
			mDNSMonitor.StopMonitoring();
			mDNSMonitor.InstrumentAnnounced -= record;
			Assert.Contains(announced, a => a.StartsWith("TCPIP0::127.0.0.1::"));
		}

		/// <summary>
		/// Hosts the controller as the window does (new ServiceHost(controller)) and asks it as any
		/// SOAP client on this computer would, at the endpoint of the program's config.
		/// </summary>
		[Fact]
		public void ApiServiceAnswersAClientOnThisComputer()
		{
			ClearSavedConfiguration();
			IocContextController controller = Start(Bus());
			Type hostType = Type.GetType("System.ServiceModel.ServiceHost, System.ServiceModel, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089");
			object host = Activator.CreateInstance(hostType, controller, new Uri[0]);
			hostType.GetMethod("Open", Type.EmptyTypes).Invoke(host, null);
			try
			{
				Assert.Contains("<IsVxiPresentResult>false</IsVxiPresentResult>", Call("IsVxiPresent"));
				controller.AddInterface("VXI", "VXI0");
				Assert.Contains("<IsVxiPresentResult>true</IsVxiPresentResult>", Call("IsVxiPresent"));
			}
			finally
			{
				hostType.GetMethod("Close", Type.EmptyTypes).Invoke(host, null);
			}
		}

		private static string Call(string operation)
		{
			WebClient client = new WebClient();
			client.Headers["Content-Type"] = "text/xml; charset=utf-8";
			client.Headers["SOAPAction"] = "\"http://tempuri.org/IIocExplorerService/" + operation + "\"";
			return client.UploadString("http://127.0.0.1:47012/ace/explorer", "<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body><"
				+ operation + " xmlns=\"http://tempuri.org/\"/></s:Body></s:Envelope>");
		}
	}
}
