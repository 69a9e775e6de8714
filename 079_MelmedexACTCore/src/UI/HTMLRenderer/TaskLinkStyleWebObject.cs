/*
 * Holds the drawing settings for a task link sent to the browser as JSON: colours, stroke width,
 * allowed exit and entry sides, and router type. Only members marked JsonProperty are serialized.
 */
namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
	using System.Linq;
	using Melmedex.ACT.Interfaces.UserInterface.Components;
	using Newtonsoft.Json;

	[JsonObject(MemberSerialization.OptIn)]
	public class TaskLinkStyleWebObject : IWCTaskLinkStyle
	{
		public TaskLinkStyleWebObject()
		{
			FillColor = "#333333";
			StrokeColor = "#333333";
			StrokeWidth = 1;
			StartDirections = new Direction[] { Direction.Right };
			EndDirections = new Direction[] { Direction.Left };
			RouterType = RouterType.Manhattan;
		}

		public TaskLinkStyleWebObject(TaskLinkStyleWebObject copyFrom)
		{
			FillColor = copyFrom.FillColor;
			StrokeColor = copyFrom.StrokeColor;
			StrokeWidth = copyFrom.StrokeWidth;
			// ToArray gives the copy its own arrays, so editing one style's directions leaves the
			// other's unchanged. copyFrom and both of its arrays must be non-null.
			StartDirections = copyFrom.StartDirections.ToArray();
			EndDirections = copyFrom.EndDirections.ToArray();
			RouterType = RouterType.Manhattan;
		}

		[JsonProperty]
		public string FillColor { get; set; }

		[JsonProperty]
		public string StrokeColor { get; set; }

		[JsonProperty]
		public int StrokeWidth { get; set; }

		[JsonProperty]
		public Direction[] StartDirections { get; set; }

		[JsonProperty]
		public Direction[] EndDirections { get; set; }

		[JsonProperty]
		public RouterType RouterType { get; set; }
	}
}
