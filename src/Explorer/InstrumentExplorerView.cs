/*
 * Hosts the configuration tree that the controller fills and rebuilds, and turns the user's
 * selections and menu picks into application events for the rest of the program. The constructor
 * gives the controller this tree before asking it to draw, because a controller with no tree view
 * skips every rebuild.
 */
using System;
using System.Windows.Forms;

namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	/// The explorer pane: the configuration tree above the selected element's properties. A
	/// selection raises UpdateExplorerContext with the node and ShowIocElementPropertiesView with
	/// its element; a right click raises SendContextMenuEvent with the node before its menu shows.
	/// </summary>
	public class InstrumentExplorerView : UserControl, IInstrumentExplorerView
	{
		private IocContextController m_controller;
		private Label m_title = new Label();
		private TreeView m_treeView = new TreeView();
		private Panel m_propertiesPanel = new Panel();
		private Splitter m_splitter = new Splitter();

		public event ApplicationEventHandler SendApplicationEvent;
		public event ContextMenuEventHandler SendContextMenuEvent;

		/// <summary>
		/// The controller must be the concrete IocContextController, or the cast throws.
		/// </summary>
		public InstrumentExplorerView(IContextController controller)
		{
			m_controller = (IocContextController)controller;
			m_controller.TreeView = m_treeView;
			m_title.Dock = DockStyle.Top;
			m_treeView.Dock = DockStyle.Fill;
			m_treeView.HideSelection = false;
			m_treeView.AfterSelect += new TreeViewEventHandler(TreeView_AfterSelect);
			m_treeView.MouseUp += new MouseEventHandler(TreeView_MouseUp);
			m_propertiesPanel.Dock = DockStyle.Bottom;
			m_propertiesPanel.Height = 200;
			m_splitter.Dock = DockStyle.Bottom;
			// WinForms lays out docked controls from the last added to the first, so the title and
			// bottom panel claim their space first and the tree, added first, fills what remains.
			Controls.Add(m_treeView);
			Controls.Add(m_splitter);
			Controls.Add(m_propertiesPanel);
			Controls.Add(m_title);
			m_controller.UpdateNodeView(null);
		}
		public string ViewTitle
		{
			set { m_title.Text = value; }
		}
		public IContextController IocExplorer
		{
			get { return m_controller; }
		}
		public IocElementPropertiesView ActivePropertiesView
		{
			set
			{
				// A null view leaves the properties panel empty.
				m_propertiesPanel.Controls.Clear();
				if (value == null) return;
				value.Dock = DockStyle.Fill;
				m_propertiesPanel.Controls.Add(value);
			}
		}
		public void Shutdown()
		{
			// The new delegate equals the attached one (same target and method), so removal works;
			// later selections raise no application events.
			m_treeView.AfterSelect -= new TreeViewEventHandler(TreeView_AfterSelect);
		}
		private void TreeView_AfterSelect(object sender, TreeViewEventArgs e)
		{
			IxTreeNode node = e.Node as IxTreeNode;
			if (node == null) return;
			// The explorer context is updated before the properties view is asked for the node's
			// element.
			OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.UpdateExplorerContext, node));
			OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.ShowIocElementPropertiesView, node.IocElement));
		}
		/// <summary>
		/// The node's menu: refresh, and its properties unless it is read-only or PXI; the
		/// controller adds its items on SendContextMenuEvent.
		/// </summary>
		private void TreeView_MouseUp(object sender, MouseEventArgs e)
		{
			if (e.Button != MouseButtons.Right) return;
			IxTreeNode node = m_treeView.GetNodeAt(e.X, e.Y) as IxTreeNode;
			if (node == null) return;
			// Selecting the clicked node raises AfterSelect first, so the context matches the node
			// before the menu appears.
			m_treeView.SelectedNode = node;
			ContextMenu menu = new ContextMenu();
			AddMenuItem(menu, "Refresh", ApplicationEventType.RefreshItem, node, !node.IocElement.Disabled);
			AddMenuItem(menu, "Properties...", ApplicationEventType.ChangeProperties, node, !node.IocElement.IsReadOnly && !node.IocElement.IsPxi);
			// Handlers add their items to this same menu before it is shown.
			if (SendContextMenuEvent != null) SendContextMenuEvent(node, new ContextMenuEventArgs(menu));
			menu.Show(m_treeView, e.Location);
		}
		private void AddMenuItem(ContextMenu menu, string text, ApplicationEventType eventType, IxTreeNode node, bool enabled)
		{
			// The delegate captures this item's event type and node, so each item reports its own.
			MenuItem item = new MenuItem(text, delegate { OnApplicationEvent(new ApplicationEventArgs(eventType, node)); });
			item.Enabled = enabled;
			menu.MenuItems.Add(item);
		}
		private void OnApplicationEvent(ApplicationEventArgs e)
		{
			// With no subscriber the event is dropped.
			if (SendApplicationEvent != null) SendApplicationEvent(this, e);
		}
	}
}
