/*
 * Tests the instrument explorer in two ways. Some tests build an IocContextController directly
 * through Start, use a FakeBus for discovery and a configuration saved in the registry, and check
 * the model and tree after configuring, discovering, changing, undoing and saving. Others run the
 * whole program through AceRun against the install folder's device table. They select nodes in the
 * shown tree, click menu items or press keys, and then check the node texts and what was saved.
 * Node texts carry markers such as [changed], [ignored], [failed] and [shared]. Configuration
 * events and the LAN server go through the configuration server that HostTests.Server starts. A
 * test that changes the device table or a registry value restores it in a finally block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Agilent.TMFramework.Connectivity;
using Agilent.TMFramework.Connectivity.Common.ApplicationUtilities;
using Agilent.TMFramework.Connectivity.Explorer.Dialogs;
using Microsoft.Win32;
using Xunit;

namespace Ace.Tests
{
	/// <summary>
	/// The instrument explorer: saved configuration, discovery, the controller's changes and undo,
	/// the LAN monitor and the API service; and its jobs as the window, its watchers and the task
	/// guide raise them.
	/// </summary>
	[Collection("ace.exe")]
	public class ExplorerTests
	{
		/// <summary>
		/// A bus with GPIB0 and PXI0 whose devices answer *IDN? as the table says.
		/// </summary>
		private class FakeBus : IConfigAgentDiscovery
		{
			/// <summary>
			/// Maps each VISA address to the *IDN? reply of its device. Every address begins with
			/// its interface's key and "::", and DiscoverInstruments uses that prefix to pick out
			/// an interface's devices.
			/// </summary>
			public Dictionary<string, string> Idn = new Dictionary<string, string>();

			public List<IocInterface> DiscoverInterfaces(IocSystem system)
			{
				// Always the same two interfaces, both tied to the given system by its key.
				return new List<IocInterface> { new IocInterface("GPIB0", "GPIB", system.HashKey), new IocInterface("PXI0", "PXI", system.HashKey) };
			}
			public List<IocInstrument> DiscoverInstruments(IocInterface intf)
			{
				// For example, "GPIB0::22::INSTR" is listed under GPIB0 and never under PXI0.
				return Idn.Keys.Where(a => a.StartsWith(intf.HashKey + "::")).Select(a => IocInstrument.Create(intf, a, Idn[a])).ToList();
			}
			public string Identify(string visaAddress)
			{
				string idn;
				// An address that is not in the table gives null.
				return Idn.TryGetValue(visaAddress, out idn) ? idn : null;
			}
		}

		private static FakeBus Bus(params string[] addressAndIdn)
		{
			FakeBus bus = new FakeBus();
			// The arguments come in pairs: an address, then its reply.
			for (int i = 0; i < addressAndIdn.Length; i += 2) bus.Idn[addressAndIdn[i]] = addressAndIdn[i + 1];
			return bus;
		}

		/// <summary>
		/// Starts the controller as the program does, on the configuration saved now.
		/// </summary>
		private static IocContextController Start(FakeBus bus, ApplicationServices services = null)
		{
			HostTests.Server();
			// The agent's discovery and data manager are static, so each Start replaces the ones
			// the previous Start set.
			IocAgent.AgentDiscovery = bus;
			IocAgent.ConfigurationDataManager = new ConfigDataManagerRegistry();
			services = services ?? new ApplicationServices();
			// Auto configuration is turned on so that configuring adds what discovery finds to the
			// model, as the start test shows.
			services.SettingsManager.UserSettings.SetValue("ApplicationUtilities.AutoConfigurationEnabled", "True");
			IocContextController controller = new IocContextController(services);
			controller.TreeView = new TreeView();
			// ConfigureAll fills the tree from the saved configuration and the discovery results,
			// and selects the root.
			controller.ConfigureAll(null);
			return controller;
		}

		private static void ClearSavedConfiguration()
		{
			// With false, DeleteSubKeyTree does nothing when the key is already gone, so the call
			// needs no check first.
			Registry.CurrentUser.DeleteSubKeyTree(ConfigDataManagerRegistry.ConfigurationKey, false);
		}

		private static string[] Texts(TreeNode node)
		{
			return node.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
		}

		/// <summary>
		/// Saves a configuration of GPIB0 with one instrument that answered idn when it was
		/// configured, ignored or not.
		/// </summary>
		private static void SaveGpibInstrument(string address, string idn, bool ignored)
		{
			ClearSavedConfiguration();
			IocMasterModel saved = new ConfigDataManagerRegistry().Load();
			IocInterface gpib = new IocInterface("GPIB0", "GPIB", saved.Root.HashKey);
			IocInstrument instrument = IocInstrument.Create(gpib, address, idn);
			// Disabled is the state the tree shows as [ignored].
			instrument.Disabled = ignored;
			saved.Elements.AddRange(new IocElement[] { gpib, instrument });
			new ConfigDataManagerRegistry().Save(saved);
		}

		/// <summary>
		/// The shown window's explorer tree.
		/// </summary>
		private static TreeView Tree()
		{
			return AceRun.Window.ActiveOperationalView.Controls.OfType<TreeView>().Single();
		}

		/// <summary>
		/// The tree's node of the element with that key (interface name or VISA address), else null.
		/// </summary>
		private static TreeNode Node(string hashKey)
		{
			// Every node is searched, parents before their children. The result is null when no
			// node has the key.
			return All(Tree().Nodes).SingleOrDefault(n => ((IxTreeNode)n).IocElement.HashKey == hashKey);
		}
		private static IEnumerable<TreeNode> All(TreeNodeCollection nodes)
		{
			return nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(All(n.Nodes)));
		}

		/// <summary>
		/// The text of the element's node, else null.
		/// </summary>
		private static string Text(string hashKey)
		{
			TreeNode node = Node(hashKey);
			return node == null ? null : node.Text;
		}

		/// <summary>
		/// Selects the element's node as the user's click does (the view raises
		/// UpdateExplorerContext); its text.
		/// </summary>
		private static string Select(string hashKey)
		{
			// Setting SelectedNode raises the tree's selection events, as a user's click would.
			Tree().SelectedNode = Node(hashKey);
			return Text(hashKey);
		}

		/// <summary>
		/// Posts the configuration event to the server as another client would, again each second
		/// until the window's watcher has logged it: an event posted before the watcher runs is lost.
		/// </summary>
		private static void Post(string message)
		{
			Appended log = new Appended("ace.log");
			// The event is posted on the first try and then every tenth wait of 100 ms, so once a
			// second, for up to ten seconds. The loop stops once ace.log holds the event line. An
			// Appended made here sees only lines logged after it.
			for (int i = 0; i < 100 && !log.ToString().Contains("[Configuration Event] " + message); i++)
			{
				if (i % 10 == 0) HostTests.Request("post " + message);
				Thread.Sleep(100);
			}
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

			// Discovery answers the saved address with a different reply, so that node is marked
			// [changed]. It also finds a second instrument the saved configuration lacks, and that
			// instrument is added under its model.
			IocContextController controller = Start(Bus("GPIB0::22::INSTR", "Maker,34401A,2,1.0", "GPIB0::5::INSTR", "Maker,E3631A,0,1.0"));

			TreeNode root = controller.TreeView.Nodes[0];
			Assert.Same(root, controller.SelectedIxTreeNode);
			Assert.Equal(new[] { "GPIB0", "PXI0" }, Texts(root));
			Assert.Equal(new[] { "Meter (GPIB0::22::INSTR) [changed]", "E3631A (GPIB0::5::INSTR)" }, Texts(root.Nodes[0]));
			// The alias is a child of its instrument's node.
			Assert.Equal(new[] { "dmm" }, Texts(root.Nodes[0].Nodes[0]));
		}

		[Fact]
		public void ChangesAreSavedAndLoadedAfterARestart()
		{
			ClearSavedConfiguration();
			FakeBus bus = Bus("GPIB0::22::INSTR", "Maker,34401A,1,1.0", "GPIB0::5::INSTR", "Maker,E3631A,0,1.0");
			IocContextController controller = Start(bus);
			IocInstrument meter = (IocInstrument)controller.MasterModel.FindElement("GPIB0::22::INSTR");
			controller.DisableResource(new IxTreeNode(meter));
			controller.AddVisaAlias(meter, "dmm");
			controller.MasterModel.FindElement("GPIB0").Properties[IocInterface.SiclInterfaceId] = "hpib7";
			// The supply's new reply makes the next discovery mark it with a warning, and the
			// warning is saved as well.
			bus.Idn["GPIB0::5::INSTR"] = "Maker,E3631A,0,2.0";
			controller.DiscoverAll(null, null, null);
			controller.SaveAll();

			controller = Start(bus);
			IocMasterModel loaded = controller.MasterModel;
			IocElement supply = loaded.FindElement("GPIB0::5::INSTR");
			Assert.True(supply.Warning);
			IocInstrument again = (IocInstrument)loaded.FindElement("GPIB0::22::INSTR");
			// After the restart the ignored instrument is still ignored, has not failed, and keeps
			// its reply.
			Assert.True(again.Disabled);
			Assert.False(again.Failed);
			Assert.Equal("Maker,34401A,1,1.0", again.Idn);
			Assert.Equal(again.HashKey, loaded.FindElement("dmm").ParentHashKey);
			Assert.Equal("hpib7", loaded.FindElement("GPIB0").Properties[IocInterface.SiclInterfaceId]);
			// ClearResource takes the warning away, and after the next save and restart it stays
			// away.
			controller.ClearResource(new IxTreeNode(supply));
			controller.SaveAll();
			Assert.False(Start(bus).MasterModel.FindElement("GPIB0::5::INSTR").Warning);
		}

		[Fact]
		public void AddedInstrumentIsIdentifiedSelectedAndUndoRemovesIt()
		{
			ClearSavedConfiguration();
			ApplicationServices services = new ApplicationServices();
			FakeBus bus = Bus();
			IocContextController controller = Start(bus, services);
			// The device answers only after Start, so GPIB0::7 enters the model only when
			// AddInstrument identifies it.
			bus.Idn["GPIB0::7::INSTR"] = "Maker,33220A,3,2.0";
			int undoEvents = 0;
			services.UndoStack.SendUndoStackEvent += (s, e) => undoEvents++;

			controller.AddInstrument((IocInterface)controller.MasterModel.FindElement("GPIB0"), "GPIB0::7::INSTR");
			Assert.Equal("33220A (GPIB0::7::INSTR)", controller.SelectedIxTreeNode.Text);

			services.UndoStack.Undo();
			Assert.Null(controller.MasterModel.FindElement("GPIB0::7::INSTR"));
			Assert.Empty(Texts(controller.TreeView.Nodes[0].Nodes[0]));
			// The undo stack raised its event twice, once for the addition and once for the undo.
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

			// Only the instrument with the named model is queried again. The supply no longer
			// answers, so it fails. The meter's new reply is never read, so the meter gets no
			// warning.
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

			// The checks refuse an empty name, with this message, and a name already taken by the
			// alias.
			Assert.Equal("The name must not be empty.", IocElementPropertiesDialog.CheckName(controller.MasterModel, gpib, ""));
			Assert.NotNull(IocElementPropertiesDialog.CheckName(controller.MasterModel, null, "scope"));
			// A GPIB address fits GPIB0, but a USB address does not.
			Assert.Null(gpib.CheckAddress("GPIB0::22::INSTR"));
			Assert.NotNull(gpib.CheckAddress("USB0::0x0957::0x0607::1::INSTR"));
			// An empty interface name or an existing one is refused, while a new TCPIP1 is
			// accepted.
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

			// USB0 is saved, but the bus has no USB interface, so the interface and its instrument
			// fail.
			Assert.True(controller.MasterModel.FindElement("USB0").Failed);
			Assert.True(controller.MasterModel.FindElement("USB0::1::2::3::INSTR").Failed);
			IxTreeNode pxi = new IxTreeNode(controller.MasterModel.FindElement("PXI0"));
			controller.DeleteInterface(pxi);
			controller.DeleteResource(new IxTreeNode(controller.MasterModel.FindElement("PXI0::3-15::INSTR")));
			// Neither delete pushes anything onto the undo stack.
			Assert.Equal(0, services.UndoStack.Count);
			// No instrument may be added to a PXI node, nor when there is no node.
			Assert.False(controller.AddInstrumentAllowed(pxi));
			Assert.False(controller.AddInstrumentAllowed(null));
		}

		[Fact]
		public void DiscoveryFindsTheDeviceTablesInterfacesAndIdentifiesItsInstruments()
		{
			HostTests.Server();
			// The program's own agent finds the device table's interfaces, and the server is
			// started for it first.
			ConfigAgentDiscoveryIntfcfg agent = new ConfigAgentDiscoveryIntfcfg();
			List<IocInterface> interfaces = agent.DiscoverInterfaces(new IocSystem("S"));

			IocInterface gpib = interfaces.Single(i => i.HashKey == "GPIB0");
			Assert.Equal("GPIB", gpib.InterfaceType);
			Assert.Equal("34401A", agent.DiscoverInstruments(gpib).Single(i => i.VisaAddress == "GPIB0::22::INSTR").IdnModelNumber);
			// A TCPIP interface's instruments are created as IocInstrumentTcpip.
			Assert.IsType<IocInstrumentTcpip>(agent.DiscoverInstruments(interfaces.Single(i => i.HashKey == "TCPIP0"))[0]);
		}

		[Fact]
		public void AnnouncedLanInstrumentsAreReportedWhileMonitoringAndTheDebugSettingTurnsLoggingOn()
		{
			HostTests.Server();
			string settings = Path.Combine(IoPaths.IoLogPath, AgDebugSettings.FileName);
			// This file in the log folder turns the monitor's logging on. Without the file the
			// default of 0 is returned.
			File.WriteAllText(settings, "<DebugSettings><mDNSMonitor LoggingEnabled=\"1\"/></DebugSettings>");
			Assert.Equal(1, AgDebugSettings.GetAttributeValueInt("mDNSMonitor", "LoggingEnabled", 0));
			File.Delete(settings);
			Assert.Equal(0, AgDebugSettings.GetAttributeValueInt("mDNSMonitor", "LoggingEnabled", 0));

			List<string> announced = new List<string>();
			// The handler locks the list because it may run on a thread other than the test's.
			Action<string> record = address => { lock (announced) announced.Add(address); };
			mDNSMonitor.InstrumentAnnounced += record;
			mDNSMonitor.StartMonitoring();
			// Waits up to ten seconds for the first announcement.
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
			// ServiceHost is loaded by its assembly-qualified name and used through reflection.
			// Close in the finally block frees the endpoint for later tests.
			Type hostType = Type.GetType("System.ServiceModel.ServiceHost, System.ServiceModel, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089");
			object host = Activator.CreateInstance(hostType, controller, new Uri[0]);
			hostType.GetMethod("Open", Type.EmptyTypes).Invoke(host, null);
			try
			{
				Assert.Contains("<IsVxiPresentResult>false</IsVxiPresentResult>", Call("IsVxiPresent"));
				// Adding a VXI interface changes the answer, so the service reads the live model.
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
			// SOAPAction names the contract's operation under the default WCF namespace. The body
			// is the operation's empty element, so the call passes no arguments.
			client.Headers["SOAPAction"] = "\"http://tempuri.org/IIocExplorerService/" + operation + "\"";
			return client.UploadString("http://127.0.0.1:47012/ace/explorer", "<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body><"
				+ operation + " xmlns=\"http://tempuri.org/\"/></s:Body></s:Envelope>");
		}

		[Fact]
		public void RefreshAllByF5ShowsADeviceAddedToTheTableAndKeepsTheSelection()
		{
			HostTests.Server();
			ClearSavedConfiguration();
			AceRun.Settings("ApplicationUtilities.AutoDiscoveryEnabled", "True", "ApplicationUtilities.AutoConfigurationEnabled", "True");
			// The device table in the install folder is what the running program's discovery
			// reads. Its text is kept so the finally block can write it back.
			string table = IoPaths.InInstallFolder("devices.txt");
			string devices = File.ReadAllText(table);
			string[] refreshed = null;
			string selected = null;
			try
			{
				Assert.Equal(0, AceRun.Main(new string[0], () =>
				{
					if (AceRun.Window == null) return false;
					Select("GPIB0::22::INSTR");
					// The new device line is added after the program has started, so only the F5
					// refresh can find it.
					File.AppendAllText(table, "GPIB0::9::INSTR *IDN? Maker,33220A,3,2.0\n");
					AceRun.Key(AceRun.Window, Keys.F5);
					refreshed = Texts(Node("GPIB0"));
					selected = Tree().SelectedNode.Text;
					AceRun.Window.Close();
					return true;
				}));
			}
			finally
			{
				File.WriteAllText(table, devices);
			}
			Assert.Equal(new[] { "34401A (GPIB0::22::INSTR)", "E3631A (GPIB0::5::INSTR)", "33220A (GPIB0::9::INSTR)" }, refreshed);
			// The selection stays on the same instrument through the refresh.
			Assert.Equal("34401A (GPIB0::22::INSTR)", selected);
		}

		[Fact]
		public void ChangePropertiesOfTheSelectedInterfaceShowsTheNewNameAndSavesItsValues()
		{
			HostTests.Server();
			ClearSavedConfiguration();
			AceRun.Settings();
			string shown = null;

			Assert.Equal(0, AceRun.Main(new string[0], () =>
			{
				if (AceRun.Window == null) return false;
				Select("GPIB0");
				AceRun.Item("m_interfaceModifyMenuItem").PerformClick();
				return true;
			}, () =>
			{
				IocElementPropertiesDialog dialog = AceRun.Open<IocElementPropertiesDialog>();
				if (dialog == null) return false;
				TextBox[] boxes = dialog.Controls.OfType<TextBox>().ToArray();
				boxes[0].Text = "Bench";
				// The first box holds the name, and the box showing "gpib0" is the SICL id field.
				boxes.Single(b => b.Text == "gpib0").Text = "hpib7";
				// The dialog's title is "Properties of" followed by the interface's key.
				return AceRun.Answer("Properties of GPIB0", "OK");
			}, () =>
			{
				if (AceRun.Open<IocElementPropertiesDialog>() != null) return false;
				shown = Text("GPIB0");
				AceRun.Window.Close();
				return true;
			}));

			Assert.Equal("Bench (GPIB0)", shown);
			IocElement saved = new ConfigDataManagerRegistry().Load().FindElement("GPIB0");
			Assert.Equal("Bench", saved.Name);
			Assert.Equal("hpib7", saved.Properties[IocInterface.SiclInterfaceId]);
		}

		[Fact]
		public void AcceptIgnoreStopIgnoringDeleteAndRenameThroughTheMenusAndTheDeleteKeyAreShownAndSaved()
		{
			HostTests.Server();
			// The saved reply differs from the device table's reply, so the node starts as
			// [changed].
			SaveGpibInstrument("GPIB0::22::INSTR", "Maker,34401A,1,1.0", false);
			AceRun.Settings("ApplicationUtilities.AutoConfigurationEnabled", "True");
			string changed = null, accepted = null, ignored = null, stopped = null, renamed = null;
			string[] left = null;

			Assert.Equal(0, AceRun.Main(new string[0], () =>
			{
				if (AceRun.Window == null) return false;
				changed = Select("GPIB0::22::INSTR");
				AceRun.Item("m_acceptChangesMenuItem").PerformClick();
				accepted = Text("GPIB0::22::INSTR");
				AceRun.Item("m_interfaceIgnoreMenuItem").PerformClick();
				ignored = Text("GPIB0::22::INSTR");
				AceRun.Item("m_interfaceStopIgnoringMenuItem").PerformClick();
				stopped = Text("GPIB0::22::INSTR");
				Select("GPIB0::5::INSTR");
				// The Delete item removes the selected instrument, and the Delete key removes the
				// selected ASRL1 interface.
				AceRun.Item("m_deleteMenuItem").PerformClick();
				Select("ASRL1");
				AceRun.Key(AceRun.Window, Keys.Delete);
				Select("GPIB0::22::INSTR");
				// Rename opens a modal input dialog, so the next step runs inside its loop.
				AceRun.Item("m_interfaceRenameMenuItem").PerformClick();
				return true;
			}, () =>
			{
				InputDialog dialog = AceRun.Open<InputDialog>();
				if (dialog == null) return false;
				dialog.Controls.OfType<TextBox>().Single().Text = "Meter";
				return AceRun.Answer("Rename", "OK");
			}, () =>
			{
				if (AceRun.Open<InputDialog>() != null) return false;
				renamed = Text("GPIB0::22::INSTR");
				left = Texts(Tree().Nodes[0]);
				AceRun.Window.Close();
				return true;
			}));

			Assert.Equal("34401A (GPIB0::22::INSTR) [changed]", changed);
			Assert.Equal("34401A (GPIB0::22::INSTR)", accepted);
			Assert.Equal("34401A (GPIB0::22::INSTR) [ignored]", ignored);
			Assert.Equal("34401A (GPIB0::22::INSTR)", stopped);
			Assert.Equal("Meter (GPIB0::22::INSTR)", renamed);
			Assert.DoesNotContain("ASRL1", left);
			IocMasterModel saved = new ConfigDataManagerRegistry().Load();
			Assert.Equal("Meter", saved.FindElement("GPIB0::22::INSTR").Name);
			Assert.False(saved.FindElement("GPIB0::22::INSTR").Disabled);
			Assert.Null(saved.FindElement("GPIB0::5::INSTR"));
			Assert.Null(saved.FindElement("ASRL1"));
		}

		[Fact]
		public void PostedRemoveAndAddEventsRefreshTheNamedInstrumentAndAreLogged()
		{
			HostTests.Server();
			ClearSavedConfiguration();
			AceRun.Settings("ApplicationUtilities.AutoConfigurationEnabled", "True");
			string table = IoPaths.InInstallFolder("devices.txt");
			string devices = File.ReadAllText(table);
			Appended log = new Appended("ace.log");
			string removed = null;
			string[] added = null;
			try
			{
				Assert.Equal(0, AceRun.Main(new string[0], () =>
				{
					if (AceRun.Window == null) return false;
					// The supply's line is taken out of the table before the remove event names
					// its model.
					File.WriteAllLines(table, devices.Split('\n').Where(l => !l.StartsWith("GPIB0::5::INSTR ")));
					Post("remove:E3631A");
					return true;
				}, () =>
				{
					removed = Text("GPIB0::5::INSTR");
					// The step repeats until the refresh has marked the supply [failed].
					if (!removed.EndsWith("[failed]")) return false;
					// The table gets its original lines back plus the new device, which the add
					// event then names.
					File.WriteAllText(table, devices + "GPIB0::9::INSTR *IDN? Maker,33220A,3,2.0\n");
					Post("add:GPIB0::9::INSTR");
					return true;
				}, () =>
				{
					if (Node("GPIB0::9::INSTR") == null) return false;
					added = Texts(Node("GPIB0"));
					AceRun.Window.Close();
					return true;
				}));
			}
			finally
			{
				File.WriteAllText(table, devices);
			}
			Assert.Equal("E3631A (GPIB0::5::INSTR) [failed]", removed);
			Assert.Equal(new[] { "34401A (GPIB0::22::INSTR)", "E3631A (GPIB0::5::INSTR)", "33220A (GPIB0::9::INSTR)" }, added);
			Assert.Contains("[Configuration Event] remove:E3631A", log.ToString());
			Assert.Contains("[Configuration Event] add:GPIB0::9::INSTR", log.ToString());
		}

		[Fact]
		public void RemoteIoServerStartMarksTheSharedInterfacesAndStopClearsThem()
		{
			HostTests.Server();
			ClearSavedConfiguration();
			AceRun.Settings();
			object shared = IoRegistry.ReadValue("RemoteIoSharedInterfaces", string.Empty);
			// Only GPIB0 is listed as shared, so USB0 must stay unmarked.
			IoRegistry.WriteValue("RemoteIoSharedInterfaces", "GPIB0");
			Appended tools = new Appended("tools.log");
			string gpibStarted = null, usbStarted = null, gpibStopped = null;
			try
			{
				Assert.Equal(0, AceRun.Main(new string[0], () =>
				{
					if (AceRun.Window == null) return false;
					AceRun.Item("m_toolsRemoteIoServerStartMenuItem").PerformClick();
					return true;
				}, () =>
				{
					gpibStarted = Text("GPIB0");
					if (!gpibStarted.EndsWith("[shared]")) return false;
					usbStarted = Text("USB0");
					AceRun.Item("m_toolsRemoteIoServerStopMenuItem").PerformClick();
					return true;
				}, () =>
				{
					gpibStopped = Text("GPIB0");
					if (gpibStopped.EndsWith("[shared]")) return false;
					AceRun.Window.Close();
					return true;
				}));
			}
			finally
			{
				IoRegistry.WriteValue("RemoteIoSharedInterfaces", shared);
				// Stops the LAN server if it is still running, so later tests start without it.
				if (HostTests.Request("lan") == "running") HostTests.Request("lan stop");
			}
			Assert.Equal("GPIB0 [shared]", gpibStarted);
			Assert.Equal("USB0", usbStarted);
			Assert.Equal("GPIB0", gpibStopped);
			Assert.Contains("RemoteIoServer -start", tools.ToString());
			Assert.Contains("RemoteIoServer -stop", tools.ToString());
		}

		[Fact]
		public void VisaOpenReportWebPageAndSendCommandsOfTheGuidesContextMenuReachTheirInstruments()
		{
			HostTests.Server();
			// The supply is saved as ignored, and the report lists it as Ignored.
			SaveGpibInstrument("GPIB0::5::INSTR", "Maker,E3631A,0,1.0", true);
			AceRun.Settings("ApplicationUtilities.AutoConfigurationEnabled", "True");
			Appended tools = new Appended("tools.log");
			string[] expected = { "IExplore http://127.0.0.1/\n", "InteractiveIO GPIB0::22::INSTR\n" };
			string report = null, log = null;

			Assert.Equal(0, AceRun.Main(new string[0], () =>
			{
				if (AceRun.Window == null) return false;
				AceRun.Item("m_toolsVisaOpenReporttMenuItem").PerformClick();
				return true;
			}, () =>
			{
				ReportDialog dialog = AceRun.Open<ReportDialog>();
				if (dialog == null) return false;
				report = dialog.Controls.OfType<TextBox>().Single().Text;
				return AceRun.Answer("VISA Open Report", "OK");
			}, () =>
			{
				if (AceRun.Open<ReportDialog>() != null) return false;
				Select("TCPIP0::127.0.0.1::inst0::INSTR");
				AceRun.Item("m_instrumentWebInterfaceMenuItem").PerformClick();
				Select("GPIB0::22::INSTR");
				ContextMenu menu = AceRun.Window.ActiveGuideView.ContextMenu;
				// The guide's context menu has its popup handler run through reflection before
				// Send commands is looked up by its resource text.
				typeof(ContextMenu).GetMethod("OnPopup", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(menu, new object[] { EventArgs.Empty });
				menu.MenuItems.Cast<MenuItem>().Single(i => i.Text == ResMgr.GetString("MenuText_SendCommands")).PerformClick();
				log = tools.Wait(expected).Replace("\r", "");
				AceRun.Window.Close();
				return true;
			}));

			string[] lines = report.Replace("\r", "").Split('\n');
			Assert.Contains(lines, l => l.StartsWith("GPIB0::5::INSTR ") && l.EndsWith(" Ignored"));
			// The line for an opened instrument ends with its *IDN? reply.
			Assert.Contains(lines, l => l.StartsWith("GPIB0::22::INSTR ") && l.EndsWith(" Opened: Agilent Technologies,34401A,MY41000001,11-5-2"));
			Assert.All(expected, line => Assert.Contains(line, log));
		}
	}
}
