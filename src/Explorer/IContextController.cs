using System.ServiceModel;
using System.Windows.Forms;

namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	/// The instrument explorer's controller: the master model, discovery, and every change the
	/// user makes to the configuration.
	/// </summary>
	public interface IContextController
	{
		IocMasterModel MasterModel { get; }
		IxTreeNode SelectedIxTreeNode { get; }
		void SetSelectedNode(IxTreeNode node);
		void UpdateNodeView(IxTreeNode node);
		bool AddInstrumentAllowed(IxTreeNode node);
		bool IsVxiPresent();
		bool IsRemoteIoServerRunning();
		void ConfigureAll(IProgressDialog progress);
		void StartIoControlSilently();
		bool IsRebootActionNeeded();
		DialogResult ShowRebootDialog(bool b);
		void SaveAll();
		bool ShowSoftFrontPanel(IxTreeNode node);
		void DiscoverResource(IxTreeNode node, string progressTitle, string progressDescription);
		void DiscoverAll(IxTreeNode node, string progressTitle, string progressDescription);
		void DiscoverAllFromExternalEvent(IxTreeNode selected, string progressTitle, string progressDescription);
		void DiscoverSelectedVisaIdFromExternalEvent(IxTreeNode selected, string instrumentName, string progressTitle, string progressDescription);
		void RenameResource(IxTreeNode node);
		void ClearResource(IxTreeNode node);
		void AddInterface();
		void AddInstrument(IxTreeNode node);
		void AddVisaAlias(IxTreeNode node);
		void ShowVisaOpenReport();
		void ShowVisa64ConflictManager();
		void ModifyResource(IxTreeNode node, IocElementPropertiesDialog dialog);
		void DeleteInterface(IxTreeNode node);
		void DeleteResource(IxTreeNode node);
		void EnableResource(IxTreeNode node);
		void DisableResource(IxTreeNode node);
		void ConfigureRemoteIoServer();
		void StartRemoteIoServer();
		void StopRemoteIoServer();
		void UpdateRemotelySharedState();
		void ShowWebPageForNode(IxTreeNode node);
	}

	/// <summary>
	/// The API service: the controller's members that take and return plain values, offered to
	/// programs on this computer while the window is open.
	/// </summary>
	[ServiceContract]
	public interface IIocExplorerService
	{
		[OperationContract]
		bool IsVxiPresent();
		[OperationContract]
		bool IsRemoteIoServerRunning();
		[OperationContract]
		bool IsRebootActionNeeded();
		[OperationContract]
		void SaveAll();
	}

	/// <summary>
	/// Registered for the context view's role; the explorer view draws the configuration.
	/// </summary>
	public interface IContextView
	{
	}

	public class IocContextView : IContextView
	{
	}

	public interface IInstrumentExplorerView
	{
		string ViewTitle { set; }
		IContextController IocExplorer { get; }
		IocElementPropertiesView ActivePropertiesView { set; }
		event ApplicationEventHandler SendApplicationEvent;
		event ContextMenuEventHandler SendContextMenuEvent;
		void Shutdown();
	}
}
