/*
 * A read-only builder block for a single task, titled "New Task", which adds a required, initially
 * empty "Application Path" file-path property to the base properties.
 */
using Melmedex.Core.DataSpecs;

namespace Melmedex.ACT.WorkBench.Schematic.UI
{
	public class TaskBuilderBlock : WorkflowBuilderBlock
	{
		public TaskBuilderBlock() : base("New Task")
		{
			ReadOnly = true;
        }

		public override void InitializeProperties()
		{
			base.InitializeProperties();
			_properties.Add("Application Path", new WorkflowProperty(this, "Application Path", new FilePathSpec(), "", false, true));
		}
	}
}
