namespace Agilent.TMFramework.Connectivity.TaskGuide.Forms
{
	/// <summary>
	/// Fills the task guide with the tasks for the selected element; each link raises the
	/// event whose controller case does that task.
	/// </summary>
	public class TaskGuideController
	{
		private TaskGuideView m_view;

		public event ApplicationEventHandler SendApplicationEvent;
		public event ContextMenuEventHandler SendContextMenuEvent;

		public TaskGuideController(TaskGuideView view)
		{
			m_view = view;
		}
		public void UpdateExplorerContext(IxTreeNode node, bool addInstrumentAllowed)
		{
		}
		public void Shutdown()
		{
		}
	}
}
