/*
 * A read-only builder block for a task group, drawn with a blue background and white text. It adds
 * to the base properties a Category defaulting to "ACT", a required empty Abbreviation and a
 * Parametric flag set to false.
 */
using Melmedex.Utilities;
using Melmedex.Core.Locale;
using Melmedex.Core.DataSpecs;

namespace Melmedex.ACT.WorkBench.Schematic.UI
{
	public class TaskGroupBuilderBlock : WorkflowBuilderBlock
	{
		public TaskGroupBuilderBlock() : base("New Task Group")
		{
			ReadOnly = true;
			BackColor = new Color(79, 129, 189);
			ForeColor = Palette.White;
        }

		public override void InitializeProperties()
		{
			base.InitializeProperties();
			_properties.Add("Category", new WorkflowProperty(this, "Category", new StringSpec(), "ACT", false));
			_properties.Add("Abbreviation", new WorkflowProperty(this, "Abbreviation", new StringSpec(), "", false, true));
			_properties.Add("Parametric", new WorkflowProperty(this, "Parametric", new BooleanSpec(), false, false));
        }
	}
}
