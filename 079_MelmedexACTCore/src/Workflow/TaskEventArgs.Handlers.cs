/*
 * Delegates for task events and task progress events, with the task as the sender.
 */
namespace Melmedex.ACT.Core.Workflow
{
	public delegate void TaskEventHandler(Task task, TaskEventArgs e);
	public delegate void TaskProgressEventHandler(Task task, ProgressTaskEventArgs e);
}
