/*
 * Members shared by every toolbar tool; Type and ToolId are read-only.
 */
namespace Melmedex.ACT.Interfaces.UserInterface.Components.ToolbarComponents
{
	public interface ITool
	{
		string Type { get; }
		int ToolId { get; }


		string ToolTip { get; set; }
		bool AddSeparator { get; set; }
	}
}
