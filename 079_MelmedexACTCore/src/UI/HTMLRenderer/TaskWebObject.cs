/*
 * Models a task box in the workflow diagram as a tree node serialized to JSON, with position,
 * caption, style names and child tasks. AddTask builds a child and attaches it.
 */
namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
	using System.Collections.Generic;
	using Melmedex.ACT.Interfaces.UserInterface.Components;
	using Newtonsoft.Json;

	[JsonObject(MemberSerialization.OptIn)]
    public class TaskWebObject : IWCTask
	{
        [JsonProperty]
        public ComponentWebObject Component;

		public TaskWebObject()
		{
			Style = "Default";
			HoverStyle = null;
			Children = new List<TaskWebObject>();
		}

		[JsonProperty]
		public string Name { get; set; }

		[JsonProperty]
		public string Caption { get; set; }

		[JsonProperty]
		public int X { get; set; }

		[JsonProperty]
		public int Y { get; set; }

		[JsonProperty]
		public string Style { get; set; }

		[JsonProperty]
		public string HoverStyle { get; set; }
		/// <summary>
		/// Tag has no JsonProperty, so under opt-in serialization it stays on the server and never
		/// reaches the browser.
		/// </summary>
		public object Tag { get; set; }

		[JsonProperty]
		public List<TaskWebObject> Children { get; set; }

		public IWCTask AddTask(string name, string caption, int x, int y, object tag, string style = "Default")
		{
			TaskWebObject task = new TaskWebObject
			{
				Name = name,
				Caption = caption,
				X = x,
				Y = y,
				Tag = tag,
				Style = style
			};

			// Returning the new child lets callers nest further tasks under it.
			Children.Add(task);
			return task;
		}
	}
}
