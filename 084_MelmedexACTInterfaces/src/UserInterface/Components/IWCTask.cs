/*
 * Declares a workflow task node with a name, caption, x and y position, normal and hover styles,
 * and a tag; AddTask returns a further task.
 */
using Melmedex.ACT.Interfaces.System;
using Melmedex.Utilities.Sdk;

namespace Melmedex.ACT.Interfaces.UserInterface.Components
{
	/// <summary>
	/// Not implemented
	/// </summary>
	public interface IWCTask
	{
		string Name { get; set; }
		string Caption { get; set; }
		int X { get; set; }
		int Y { get; set; }
		string Style { get; set; }
		string HoverStyle { get; set; }
		object Tag { get; set; }

		IWCTask AddTask(string name, string caption, int x, int y, object tag, string style = "Default");
	}
}
