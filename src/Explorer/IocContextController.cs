using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.ServiceModel;
using System.Text;
using System.Windows.Forms;
using Agilent.TMFramework.Connectivity.Explorer.Dialogs;

namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	/// The instrument explorer's controller. It keeps the master model, draws it into the tree
	/// that the explorer view hands it, and records each change on the undo stack as a snapshot
	/// of the model to go back to. Hosted as the API service over IIocExplorerService.
	/// </summary>
	[ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
	public class IocContextController : IContextController, IIocExplorerService
	{
		private static readonly string[] s_interfaceTypes = new string[] { "GPIB", "USB", "ASRL", "TCPIP", "VXI" };
		private ApplicationServices m_services;
		private IocMasterModel m_model = new IocMasterModel();
		private TreeView m_treeView;

		public IocContextController(ApplicationServices services)
		{
			m_services = services;
			m_model.Elements.Add(new IocSystem(Environment.MachineName));
			mDNSMonitor.InstrumentAnnounced += new Action<string>(mDNSMonitor_InstrumentAnnounced);
		}
		public TreeView TreeView
		{
			get { return m_treeView; }
			set { m_treeView = value; }
		}
		public IocMasterModel MasterModel
		{
			get { return m_model; }
		}
		public IxTreeNode SelectedIxTreeNode
		{
			get { return m_treeView == null ? null : m_treeView.SelectedNode as IxTreeNode; }
		}
		public void SetSelectedNode(IxTreeNode node)
		{
			if (m_treeView == null || node == null) return;
			m_treeView.SelectedNode = FindNode(m_treeView.Nodes, node.IocElement.HashKey) ?? m_treeView.SelectedNode;
		}
		public void UpdateNodeView(IxTreeNode node)
		{
			RebuildTree(null);
		}
		public bool AddInstrumentAllowed(IxTreeNode node)
		{
			IocElement element = node == null ? null : node.IocElement;
			return element is IocInterface && !element.IsPxi && !element.Disabled;
		}
		public bool IsVxiPresent()
		{
			return m_model.Elements.Exists(e => e is IocInterface && ((IocInterface)e).InterfaceType == "VXI");
		}
		public bool IsRemoteIoServerRunning()
		{
			return IocUtility.LanServerRunning();
		}
		/// <summary>
		/// Start-up: the saved configuration, then what discovery and the LAN announcements find
		/// now, with progress to the splash.
		/// </summary>
		public void ConfigureAll(IProgressDialog progress)
		{
			m_model = IocAgent.ConfigurationDataManager.Load();
			IocDiscovery.DiscoverAll(m_model, progress, AutoConfigurationEnabled());
			AddAnnounced(mDNSMonitor.Announced);
			UpdateRemotelySharedState();
		}
		/// <summary>
		/// Starts the I/O control tool hidden ("-s1") unless it runs already.
		/// </summary>
		public void StartIoControlSilently()
		{
			if (!IocUtility.IoControlRunning()) StartTool(IoPaths.IoControl, "-s1");
		}
		public bool IsRebootActionNeeded()
		{
			return IocUtility.RebootRequired;
		}
		/// <summary>
		/// The reboot prompt; Yes means reboot now.
		/// </summary>
		public DialogResult ShowRebootDialog(bool b)
		{
			return MessageBox.Show(ResMgr.GetString("Status_RebootRequired"), ResMgr.GetString("Application_ApplicationName"),
				MessageBoxButtons.YesNo, MessageBoxIcon.Question);
		}
		public void SaveAll()
		{
			IocAgent.ConfigurationDataManager.Save(m_model);
		}
		/// <summary>
		/// Starts the soft front panel tool with the PXI instrument's address (an alias's
		/// instrument); false when there is no instrument or no tool.
		/// </summary>
		public bool ShowSoftFrontPanel(IxTreeNode node)
		{
			IocElement element = Current(node == null ? null : node.IocElement);
			if (element is IocVisaAlias) element = m_model.FindElement(element.ParentHashKey);
			IocInstrument instrument = element as IocInstrument;
			return instrument != null && StartTool(IoPaths.InInstallFolder("bin/SoftFrontPanel.exe"), instrument.VisaAddress);
		}
		public void DiscoverResource(IxTreeNode node, string progressTitle, string progressDescription)
		{
			IocDiscovery.DiscoverElement(m_model, Current(node == null ? null : node.IocElement), AutoConfigurationEnabled());
			RebuildTree(null);
		}
		public void DiscoverAll(IxTreeNode node, string progressTitle, string progressDescription)
		{
			if (progressTitle != null) IoLog.Message(progressTitle, "IocContextController.DiscoverAll");
			IocDiscovery.DiscoverAll(m_model, null, AutoConfigurationEnabled());
			RebuildTree(null);
		}
		public void DiscoverAllFromExternalEvent(IxTreeNode selected, string progressTitle, string progressDescription)
		{
			DiscoverAll(selected, progressTitle, progressDescription);
			SetSelectedNode(selected);
		}
		/// <summary>
		/// The element named by a configuration event (key, label or alias) is discovered again.
		/// </summary>
		public void DiscoverSelectedVisaIdFromExternalEvent(IxTreeNode selected, string instrumentName, string progressTitle, string progressDescription)
		{
			IoLog.Message(progressTitle + " " + instrumentName, "IocContextController.DiscoverSelectedVisaIdFromExternalEvent");
			IocDiscovery.DiscoverElement(m_model, m_model.FindElement(instrumentName), AutoConfigurationEnabled());
			RebuildTree(null);
			SetSelectedNode(selected);
		}
		public void RenameResource(IxTreeNode node)
		{
			IocElement element = Current(node == null ? null : node.IocElement);
			if (element == null || element.IsReadOnly) return;
			InputDialog dialog = new InputDialog("Rename", "New name:", element.Name, null,
				(choice, value) => IocElementPropertiesDialog.CheckName(m_model, element, value));
			if (dialog.ShowDialog() == DialogResult.OK) Change(() => element.Name = dialog.Value, null);
		}
		/// <summary>
		/// Accepts the changed identity of an element with a warning.
		/// </summary>
		public void ClearResource(IxTreeNode node)
		{
			IocElement element = Current(node == null ? null : node.IocElement);
			if (element != null && element.Warning) Change(() => element.Warning = false, null);
		}
		public void AddInterface()
		{
			InputDialog dialog = new InputDialog("Add Interface", "VISA interface name:", string.Empty, s_interfaceTypes, CheckInterface);
			if (dialog.ShowDialog() == DialogResult.OK) AddInterface(dialog.Choice, dialog.Value);
		}
		/// <summary>
		/// Null when an interface of the type can be added under the name, else why not.
		/// </summary>
		public string CheckInterface(string type, string name)
		{
			if (name.Length == 0) return "The name must not be empty.";
			if (m_model.FindElement(name) != null) return name + " is already configured.";
			return null;
		}
		public IocInterface AddInterface(string type, string name)
		{
			IocInterface intf = new IocInterface(name.ToUpperInvariant(), type, m_model.Root.HashKey);
			Change(() => m_model.Elements.Add(intf), intf.HashKey);
			return intf;
		}
		public void AddInstrument(IxTreeNode node)
		{
			IocInterface intf = Current(node == null ? null : node.IocElement) as IocInterface;
			if (intf == null) return;
			InputDialog dialog = new InputDialog("Add Instrument", "VISA address on " + intf.HashKey + ":", intf.HashKey + "::", null,
				(choice, value) => value.Length == 0 ? "The address must not be empty." : intf.CheckAddress(value)
					?? (m_model.FindElement(value) == null ? null : value + " is already configured."));
			if (dialog.ShowDialog() == DialogResult.OK) AddInstrument(intf, dialog.Value);
		}
		/// <summary>
		/// Adds the instrument at the address, identified with *IDN? (failed when it does not answer).
		/// </summary>
		public IocInstrument AddInstrument(IocInterface intf, string address)
		{
			IocInstrument instrument = IocInstrument.Create(intf, address, IocAgent.AgentDiscovery.Identify(address));
			Change(() => m_model.Elements.Add(instrument), instrument.HashKey);
			return instrument;
		}
		public void AddVisaAlias(IxTreeNode node)
		{
			IocDevice device = Current(node == null ? null : node.IocElement) as IocDevice;
			if (device == null) return;
			InputDialog dialog = new InputDialog("Add VISA Alias", "Alias for " + device.VisaAddress + ":", string.Empty, null,
				(choice, value) => IocElementPropertiesDialog.CheckName(m_model, null, value));
			if (dialog.ShowDialog() == DialogResult.OK) AddVisaAlias(device, dialog.Value);
		}
		public IocVisaAlias AddVisaAlias(IocDevice device, string alias)
		{
			IocVisaAlias visaAlias = new IocVisaAlias(alias, device.HashKey);
			Change(() => m_model.Elements.Add(visaAlias), visaAlias.HashKey);
			return visaAlias;
		}
		public void ShowVisaOpenReport()
		{
			new ReportDialog("VISA Open Report", VisaOpenReport()).ShowDialog();
		}
		/// <summary>
		/// Each configured instrument opened now: its address and answer, or why it failed.
		/// </summary>
		public string VisaOpenReport()
		{
			StringBuilder report = new StringBuilder();
			foreach (IocElement element in m_model.Elements)
			{
				IocInstrument instrument = element as IocInstrument;
				if (instrument == null) continue;
				string idn = instrument.Disabled ? null : IocAgent.AgentDiscovery.Identify(instrument.VisaAddress);
				report.AppendFormat("{0,-40} {1}", instrument.VisaAddress, instrument.Disabled ? "Ignored"
					: idn == null ? "Failed: no answer to *IDN?" : "Opened: " + idn).AppendLine();
			}
			return report.Length == 0 ? "No instruments are configured." : report.ToString();
		}
		/// <summary>
		/// Whether this VISA loads first in 64-bit programs, kept in the registry (Visa64Preferred).
		/// </summary>
		public void ShowVisa64ConflictManager()
		{
			Visa64ConflictManagerDialog dialog = new Visa64ConflictManagerDialog(AgtVisaCMBase.InstalledVisaCount,
				Convert.ToInt32(IoRegistry.ReadValue("Visa64Preferred", 0)) != 0);
			if (dialog.ShowDialog() == DialogResult.OK) IoRegistry.WriteValue("Visa64Preferred", dialog.Preferred ? 1 : 0);
		}
		public void ModifyResource(IxTreeNode node, IocElementPropertiesDialog dialog)
		{
			IocElement element = Current(dialog == null ? null : dialog.Element);
			if (element == null || dialog.ShowDialog() != DialogResult.OK) return;
			Change(() =>
			{
				element.Name = dialog.ElementName;
				foreach (KeyValuePair<string, string> property in dialog.PropertyValues) element.Properties[property.Key] = property.Value;
			}, null);
		}
		public void DeleteInterface(IxTreeNode node)
		{
			IocInterface intf = Current(node == null ? null : node.IocElement) as IocInterface;
			if (intf != null && !intf.IsPxi) Change(() => m_model.Remove(intf), intf.ParentHashKey);
		}
		/// <summary>
		/// Deletes an instrument (with its aliases) or an alias; PXI instruments stay.
		/// </summary>
		public void DeleteResource(IxTreeNode node)
		{
			IocElement element = Current(node == null ? null : node.IocElement);
			if ((element is IocDevice || element is IocVisaAlias) && !element.IsPxi) Change(() => m_model.Remove(element), element.ParentHashKey);
		}
		public void EnableResource(IxTreeNode node)
		{
			IocElement element = Current(node == null ? null : node.IocElement);
			if (element != null && element.Disabled) Change(() => element.Disabled = false, null);
		}
		public void DisableResource(IxTreeNode node)
		{
			IocElement element = Current(node == null ? null : node.IocElement);
			if (element != null && !element.IsReadOnly && !element.Disabled) Change(() => element.Disabled = true, null);
		}
		/// <summary>
		/// The port and shared interfaces of the remote I/O server, kept in the registry
		/// (RemoteIoServerPort, RemoteIoSharedInterfaces).
		/// </summary>
		public void ConfigureRemoteIoServer()
		{
			List<string> interfaces = m_model.Elements.FindAll(e => e is IocInterface).ConvertAll(e => e.HashKey);
			RemoteIoServerDialog dialog = new RemoteIoServerDialog(Convert.ToInt32(IoRegistry.ReadValue("RemoteIoServerPort", 4880)),
				interfaces, SharedInterfaces());
			if (dialog.ShowDialog() != DialogResult.OK) return;
			IoRegistry.WriteValue("RemoteIoServerPort", dialog.Port);
			IoRegistry.WriteValue("RemoteIoSharedInterfaces", string.Join(",", dialog.SharedInterfaces.ToArray()));
			UpdateRemotelySharedState();
		}
		public void StartRemoteIoServer()
		{
			StartTool(IoPaths.RemoteIoServer, "-start");
		}
		public void StopRemoteIoServer()
		{
			StartTool(IoPaths.RemoteIoServer, "-stop");
		}
		/// <summary>
		/// Marks the system (server running) and the interfaces it shares now.
		/// </summary>
		public void UpdateRemotelySharedState()
		{
			bool running = IocUtility.LanServerRunning();
			List<string> shared = SharedInterfaces();
			m_model.Root.RemotelyShared = running;
			foreach (IocElement element in m_model.Elements)
			{
				if (element is IocInterface) element.RemotelyShared = running && shared.Contains(element.HashKey);
			}
			RebuildTree(null);
		}
		/// <summary>
		/// Opens the LAN instrument's web page in the browser.
		/// </summary>
		public void ShowWebPageForNode(IxTreeNode node)
		{
			IocInstrumentTcpip instrument = Current(node == null ? null : node.IocElement) as IocInstrumentTcpip;
			if (instrument == null) return;
			string url = "http://" + instrument.Host + "/";
			try
			{
				// The browser is started by name, as the HTM manuals are.
				Process.Start("IExplore.exe", url);
			}
			catch (Exception exception)
			{
				IoLog.Error(exception.ToString(), "IocContextController.ShowWebPageForNode");
				MessageBox.Show(string.Format(ResMgr.GetString("DialogMessage_FailedToShowWebSite"), url), ResMgr.GetString("DialogTitle_ConnectionExpert"),
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}
		private static List<string> SharedInterfaces()
		{
			string shared = Convert.ToString(IoRegistry.ReadValue("RemoteIoSharedInterfaces", string.Empty));
			return new List<string>(shared.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
		}
		/// <summary>
		/// The element of the current model with the same key (a node may hold one from before an undo).
		/// </summary>
		private IocElement Current(IocElement element)
		{
			return element == null ? null : m_model.Elements.Find(e => e.HashKey == element.HashKey);
		}
		/// <summary>
		/// Makes a change the user can undo: a snapshot of the model goes on the undo stack first.
		/// The tree then shows the change, with selectKey's element selected (null: the same one).
		/// </summary>
		private void Change(Action change, string selectKey)
		{
			IocMasterModel snapshot = m_model.Clone();
			change();
			m_services.UndoStack.Push(delegate { m_model = snapshot; RebuildTree(null); });
			RebuildTree(selectKey);
		}
		/// <summary>
		/// With auto configuration (an option) discovery adds the instruments it finds; without it,
		/// it identifies the configured ones only. A missing setting reads as false.
		/// </summary>
		private bool AutoConfigurationEnabled()
		{
			return Convert.ToBoolean(m_services.SettingsManager.UserSettings.GetValue("ApplicationUtilities.AutoConfigurationEnabled"));
		}
		private bool StartTool(string path, string arguments)
		{
			if (!File.Exists(path)) return false;
			try
			{
				Process.Start(path, arguments);
				return true;
			}
			catch (Exception exception)
			{
				IoLog.Error(exception.ToString(), "IocContextController.StartTool");
				return false;
			}
		}
		/// <summary>
		/// The LAN instruments announced on the network that the configuration lacks, added below
		/// their interface (skipped when it is not configured or ignored).
		/// </summary>
		private void AddAnnounced(IEnumerable<string> addresses)
		{
			foreach (string address in addresses)
			{
				IocInterface intf = m_model.FindElement(address.Split(':')[0]) as IocInterface;
				if (m_model.FindElement(address) != null || intf == null || intf.Disabled) continue;
				m_model.Elements.Add(IocInstrument.Create(intf, address, IocAgent.AgentDiscovery.Identify(address)));
				mDNSDiscoveryLog.Log("Added announced instrument " + address);
			}
		}
		/// <summary>
		/// Called on the monitor's thread; the tree is changed on its own thread once it exists.
		/// </summary>
		private void mDNSMonitor_InstrumentAnnounced(string address)
		{
			if (m_treeView == null || !m_treeView.IsHandleCreated) return;
			m_treeView.BeginInvoke(new MethodInvoker(delegate
			{
				AddAnnounced(new string[] { address });
				RebuildTree(null);
			}));
		}
		/// <summary>
		/// Draws the model into the tree and selects selectKey's element, else the one selected
		/// before, else the root.
		/// </summary>
		private void RebuildTree(string selectKey)
		{
			if (m_treeView == null) return;
			if (SelectedIxTreeNode != null) selectKey = selectKey ?? SelectedIxTreeNode.IocElement.HashKey;
			m_treeView.BeginUpdate();
			m_treeView.Nodes.Clear();
			m_treeView.Nodes.Add(CreateNode(m_model.Root));
			m_treeView.ExpandAll();
			m_treeView.EndUpdate();
			m_treeView.SelectedNode = FindNode(m_treeView.Nodes, selectKey) ?? m_treeView.Nodes[0];
		}
		private IxTreeNode CreateNode(IocElement element)
		{
			IxTreeNode node = new IxTreeNode(element);
			foreach (IocElement child in m_model.Children(element))
			{
				node.Nodes.Add(CreateNode(child));
			}
			return node;
		}
		private static IxTreeNode FindNode(TreeNodeCollection nodes, string hashKey)
		{
			foreach (IxTreeNode node in nodes)
			{
				if (node.IocElement.HashKey == hashKey) return node;
				IxTreeNode found = FindNode(node.Nodes, hashKey);
				if (found != null) return found;
			}
			return null;
		}
	}
}
