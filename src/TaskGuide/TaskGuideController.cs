using System;
using System.IO;
using System.Windows.Forms;

namespace Agilent.TMFramework.Connectivity.TaskGuide.Forms
{
	/// <summary>
	/// Fills the task guide with the tasks for the selected element; each link raises the
	/// event whose controller case does that task, with the selected node as its payload.
	/// </summary>
	public class TaskGuideController
	{
		private TaskGuideView m_view;
		private IxTreeNode m_node;

		public event ApplicationEventHandler SendApplicationEvent;
		public event ContextMenuEventHandler SendContextMenuEvent;

		public TaskGuideController(TaskGuideView view)
		{
			m_view = view;
			m_view.ContextMenu = new ContextMenu();
			m_view.ContextMenu.Popup += new EventHandler(ContextMenu_Popup);
		}
		/// <summary>
		/// Shows the tasks that fit the node's element; a null node shows none.
		/// </summary>
		public void UpdateExplorerContext(IxTreeNode node, bool addInstrumentAllowed)
		{
			m_node = node;
			// A link that held the focus would take it along when cleared; the tree gets it first.
			if (m_view.Tasks.ContainsFocus && node != null) node.TreeView.Focus();
			m_view.Tasks.Controls.Clear();
			IocElement element = node == null ? null : node.IocElement;
			bool modifiable = element != null && !element.IsReadOnly && !element.IsPxi;
			if (element is IocSystem)
			{
				AddTask("Add an interface", ApplicationEventType.AddInterface);
				AddTask("Refresh all", ApplicationEventType.DiscoverAll);
			}
			else if (element is IocInterface)
			{
				if (addInstrumentAllowed) AddTask("Add an instrument", ApplicationEventType.AddInstrument);
				if (modifiable) AddTask("Change properties", ApplicationEventType.ModifyInterface);
				AddTask("Refresh this interface", ApplicationEventType.DiscoverResource);
			}
			else if (element is IocDevice)
			{
				AddTask("Add a VISA alias", ApplicationEventType.AddVisaAlias);
				AddTask("Send commands", ApplicationEventType.StartInteractiveIO).Enabled = File.Exists(IoPaths.InteractiveIo);
				AddTask("Update drivers", ApplicationEventType.ShowDriverUpdate);
				if (modifiable) AddTask("Change properties", ApplicationEventType.ModifyDevice);
				if (IocInstrumentTcpip.IsLanInstr(element as IocInstrumentTcpip)) AddTask("Open the web page", ApplicationEventType.ShowInstrumentWebPage);
			}
			else if (element is IocVisaAlias)
			{
				AddTask("Change properties", ApplicationEventType.ModifyDevice);
				AddTask("Send commands", ApplicationEventType.StartInteractiveIO).Enabled = File.Exists(IoPaths.InteractiveIo);
				AddTask("Delete this alias", ApplicationEventType.DeleteVisaAlias);
			}
		}
		public void Shutdown()
		{
			m_node = null;
			m_view.Tasks.Controls.Clear();
		}
		private LinkLabel AddTask(string text, ApplicationEventType eventType)
		{
			LinkLabel link = new LinkLabel();
			link.Text = text;
			link.AutoSize = true;
			link.Tag = eventType;
			link.LinkClicked += new LinkLabelLinkClickedEventHandler(Task_LinkClicked);
			m_view.Tasks.Controls.Add(link);
			return link;
		}
		private void Task_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			if (SendApplicationEvent != null)
			{
				SendApplicationEvent(this, new ApplicationEventArgs((ApplicationEventType)((LinkLabel)sender).Tag, m_node));
			}
		}
		/// <summary>
		/// The pane's context menu is filled anew for the selected node by the subscribers.
		/// </summary>
		private void ContextMenu_Popup(object sender, EventArgs e)
		{
			m_view.ContextMenu.MenuItems.Clear();
			if (m_node != null && SendContextMenuEvent != null)
			{
				SendContextMenuEvent(m_node, new ContextMenuEventArgs(m_view.ContextMenu));
			}
		}
	}
}
