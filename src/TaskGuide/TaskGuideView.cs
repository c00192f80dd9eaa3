using System.Drawing;
using System.Windows.Forms;

namespace Agilent.TMFramework.Connectivity.TaskGuide.Forms
{
	/// <summary>
	/// The task guide pane: a title and the links of the tasks that fit the selected element.
	/// </summary>
	public class TaskGuideView : UserControl
	{
		private Label m_title = new Label();
		private FlowLayoutPanel m_tasks = new FlowLayoutPanel();
		private TaskGuideController m_controller;

		public TaskGuideView(ApplicationServices services)
		{
			m_title.Dock = DockStyle.Top;
			m_title.Font = new Font(Font, FontStyle.Bold);
			m_tasks.Dock = DockStyle.Fill;
			m_tasks.FlowDirection = FlowDirection.TopDown;
			m_tasks.WrapContents = false;
			m_tasks.AutoScroll = true;
			Controls.Add(m_tasks);
			Controls.Add(m_title);
		}
		/// <summary>
		/// Gives the view its controller; the tasks are shown in the given view.
		/// </summary>
		public void AddPages(TaskGuideView view)
		{
			m_controller = new TaskGuideController(view);
		}
		public string ViewTitle
		{
			set { m_title.Text = value; }
		}
		public object ViewController
		{
			get { return m_controller; }
		}
		public FlowLayoutPanel Tasks
		{
			get { return m_tasks; }
		}
	}
}
