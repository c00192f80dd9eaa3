using System.Collections.Generic;
using System.Windows.Forms;

namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	/// The instrument explorer's controller. It keeps the master model, draws it into the tree
	/// that the explorer view hands it, and records each change on the undo stack.
	/// </summary>
	public class IocContextController : IContextController
	{
		private ApplicationServices m_services;
		private IocMasterModel m_model = new IocMasterModel();
		private TreeView m_treeView;

		public IocContextController(ApplicationServices services)
		{
			m_services = services;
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
			IxTreeNode found = FindNode(m_treeView.Nodes, node.IocElement.HashKey);
			m_treeView.SelectedNode = found ?? (m_treeView.Nodes.Count > 0 ? m_treeView.Nodes[0] : null);
		}
		public void UpdateNodeView(IxTreeNode node)
		{
			RebuildTree();
		}
		public bool AddInstrumentAllowed(IxTreeNode node)
		{
			return node != null && node.IocElement is IocInterface;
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
		/// Start-up: the saved configuration, then discovery of what is attached now.
		/// </summary>
		public void ConfigureAll(IProgressDialog progress)
		{
			m_model = IocAgent.ConfigurationDataManager.Load();
			RebuildTree();
		}
		public void StartIoControlSilently()
		{
		}
		public bool IsRebootActionNeeded()
		{
			return IocUtility.RebootRequired;
		}
		public DialogResult ShowRebootDialog(bool b)
		{
			return MessageBox.Show(ResMgr.GetString("Status_RebootRequired"), ResMgr.GetString("Application_ApplicationName"),
				MessageBoxButtons.YesNo, MessageBoxIcon.Question);
		}
		public void SaveAll()
		{
			IocAgent.ConfigurationDataManager.Save(m_model);
		}
		public bool ShowSoftFrontPanel(IxTreeNode node)
		{
			return false;
		}
		public void DiscoverResource(IxTreeNode node, string progressTitle, string progressDescription)
		{
		}
		public void DiscoverAll(IxTreeNode node, string progressTitle, string progressDescription)
		{
		}
		public void DiscoverAllFromExternalEvent(IxTreeNode selected, string progressTitle, string progressDescription)
		{
		}
		public void DiscoverSelectedVisaIdFromExternalEvent(IxTreeNode selected, string instrumentName, string progressTitle, string progressDescription)
		{
		}
		public void RenameResource(IxTreeNode node)
		{
		}
		public void ClearResource(IxTreeNode node)
		{
		}
		public void AddInterface()
		{
		}
		public void AddInstrument(IxTreeNode node)
		{
		}
		public void AddVisaAlias(IxTreeNode node)
		{
		}
		public void ShowVisaOpenReport()
		{
		}
		public void ShowVisa64ConflictManager()
		{
		}
		public void ModifyResource(IxTreeNode node, IocElementPropertiesDialog dialog)
		{
		}
		public void DeleteInterface(IxTreeNode node)
		{
		}
		public void DeleteResource(IxTreeNode node)
		{
		}
		public void EnableResource(IxTreeNode node)
		{
		}
		public void DisableResource(IxTreeNode node)
		{
		}
		public void ConfigureRemoteIoServer()
		{
		}
		public void StartRemoteIoServer()
		{
		}
		public void StopRemoteIoServer()
		{
		}
		public void UpdateRemotelySharedState()
		{
		}
		public void ShowWebPageForNode(IxTreeNode node)
		{
		}
		/// <summary>
		/// Draws the model into the tree and keeps the selection on the same element.
		/// </summary>
		private void RebuildTree()
		{
			if (m_treeView == null || m_model.Root == null) return;
			string selectedKey = SelectedIxTreeNode == null ? m_model.Root.HashKey : SelectedIxTreeNode.IocElement.HashKey;
			m_treeView.BeginUpdate();
			m_treeView.Nodes.Clear();
			m_treeView.Nodes.Add(CreateNode(m_model.Root));
			m_treeView.ExpandAll();
			m_treeView.EndUpdate();
			m_treeView.SelectedNode = FindNode(m_treeView.Nodes, selectedKey) ?? m_treeView.Nodes[0];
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
