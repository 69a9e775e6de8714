/*
 * A toolbox entry showing the "addWorkflow" image from the image library, left without an image if
 * that lookup throws.
 */
using Melmedex.UI;
using Melmedex.UI.Views;
using Melmedex.UI.Toolkit;

namespace Melmedex.ACT.WorkBench.Schematic.UI
{
	public class WorkflowEntry : ToolboxEntry
	{
		public WorkflowEntry(string text, string group, object tag)
			: base(text, group, tag) {

			try {
                Image image = UIManager.Instance.ImageLibrary["addWorkflow"];
				Image = image;
			} catch {
			}
		}
	}
}
