using Unity;

namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	/// The services shared by the window, the controller, the views and the dialogs: one container,
	/// one settings manager, one help wrapper and one undo stack per run.
	/// </summary>
	public class ApplicationServices
	{
		private IUnityContainer m_container = new UnityContainer();
		private SettingsManager m_settingsManager = new SettingsManager();
		private HelpWrapper m_helpWrapper = new HelpWrapper();
		private UndoStack m_undoStack = new UndoStack();

		public ApplicationServices()
		{
			// Registered so that container-built views and controllers share these services.
			m_container.RegisterInstance(this);
		}
		public IUnityContainer Container
		{
			get { return m_container; }
		}
		public SettingsManager SettingsManager
		{
			get { return m_settingsManager; }
		}
		public HelpWrapper HelpWrapper
		{
			get { return m_helpWrapper; }
		}
		public UndoStack UndoStack
		{
			get { return m_undoStack; }
		}
	}
}
