/*
 * Builds the JSON model of a whole workflow diagram. It holds flat lists of tasks and links, plus
 * name-keyed maps of task and link styles whose keys match the Style strings on those objects. The
 * constructor fills both maps with built-in styles, so the "Default" names that new tasks and
 * links start with are present. Callback properties stay null until the caller sets them.
 */
namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
	using System.Collections.Generic;
	using Melmedex.ACT.Interfaces.UserInterface.Components;
	using Newtonsoft.Json;

	[JsonObject(MemberSerialization.OptIn)]
	public class WorkflowWebObject : DataWebObject
	{
		public WorkflowWebObject(string name) : base (name)
		{
			Tasks = new List<TaskWebObject>();
			Links = new List<TaskLinkWebObject>();

			// Dictionary.Add throws on a duplicate key, so each style name added below must be
			// distinct.
			TaskStyles = new Dictionary<string, TaskStyleWebObject>()
			{
				{ "Default", new TaskStyleWebObject() }
			};

			// Both gradient stops use the same colour, which gives a flat fill with a darker
			// stroke. The blue, red and grey styles follow the same pattern.
			var taskStyle = new TaskStyleWebObject
			{
				FillColorGradient1 = "#70ad47",
				FillColorGradient2 = "#70ad47",
				StrokeColor = "#507e32"
			};
			TaskStyles.Add("DefaultGreen", taskStyle);

			taskStyle = new TaskStyleWebObject
			{
				FillColorGradient1 = "#5b9bd5",
				FillColorGradient2 = "#5b9bd5",
				StrokeColor = "#41719c"
			};
			TaskStyles.Add("DefaultBlue", taskStyle);

			taskStyle = new TaskStyleWebObject
			{
				FillColorGradient1 = "#ed7d31",
				FillColorGradient2 = "#ed7d31",
				StrokeColor = "#ae5a21"
			};
			TaskStyles.Add("DefaultRed", taskStyle);

			taskStyle = new TaskStyleWebObject
			{
				FillColorGradient1 = "#cccccc",
				FillColorGradient2 = "#cccccc",
				StrokeColor = "#999999"
			};
			TaskStyles.Add("DefaultGrey", taskStyle);

			// Allowing all four sides at both ends lets a link attach on any side. The default
			// link style only leaves on the right and enters on the left.
			var taskLinkStyleFree = new TaskLinkStyleWebObject
			{
				EndDirections = new Direction[] { Direction.Bottom, Direction.Left, Direction.Right, Direction.Top },
				StartDirections = new Direction[] { Direction.Bottom, Direction.Left, Direction.Right, Direction.Top }
			};

			// Same as Free except for the stroke colour, which matches the DefaultRed task
			// outline.
			var taskLinkStyleFreeRed = new TaskLinkStyleWebObject
			{
				EndDirections = new Direction[] { Direction.Bottom, Direction.Left, Direction.Right, Direction.Top },
				StartDirections = new Direction[] { Direction.Bottom, Direction.Left, Direction.Right, Direction.Top },
				StrokeColor = "#ae5a21"
			};

			TaskLinkStyles = new Dictionary<string, TaskLinkStyleWebObject>()
			{
				{ "Default", new TaskLinkStyleWebObject() },
				{ "Free", taskLinkStyleFree },
				{ "FreeRed", taskLinkStyleFreeRed }
			};
		}

		[JsonProperty]
		public List<TaskWebObject> Tasks { get; set; }

		[JsonProperty]
		public List<TaskLinkWebObject> Links { get; set; }

		[JsonProperty]
		public Dictionary<string, TaskStyleWebObject> TaskStyles { get; set; }

		[JsonProperty]
		public Dictionary<string, TaskLinkStyleWebObject> TaskLinkStyles { get; set; }

		/// <summary>
		/// Occurs on popup menu requested
		/// </summary>
		[JsonProperty]
		public CallbackWebObject ShowPopupMenu { get; set; }

		/// <summary>
		/// Occurs on task position changed via drag and drop
		/// </summary>
		[JsonProperty]
		public CallbackWebObject PositionChanged { get; set; }

		/// <summary>
		/// Occurs on mouse enter event
		/// </summary>
		[JsonProperty]
		public CallbackWebObject MouseEnter { get; set; }

		/// <summary>
		/// Occurs on mouse leave event
		/// </summary>
		[JsonProperty]
		public CallbackWebObject MouseLeave { get; set; }

		/// <summary>
		/// Occurs on mouse click event
		/// </summary>
		[JsonProperty]
		public CallbackWebObject Click { get; set; }
	}
}
