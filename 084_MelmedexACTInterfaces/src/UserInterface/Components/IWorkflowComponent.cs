/*
 * Declares a workflow diagram in which tasks and styled links are added by name. Style records for
 * tasks and links hold colors, sizes, text placement, the allowed start and end sides, and a
 * routing choice.
 */
using Melmedex.ACT.Interfaces.System;
using Melmedex.Utilities.Sdk;

namespace Melmedex.ACT.Interfaces.UserInterface.Components
{
	public enum Direction
	{
		Left,
		Right,
		Top,
		Bottom
	}

	public enum RouterType
	{
		Manhattan,
		Metro,
		Orthogonal
	}

	/// <summary>
	/// Not implemented
	/// </summary>
	public interface IWCTaskLinkStyle
	{
		string FillColor { get; set; }
		string StrokeColor { get; set; }
		int StrokeWidth { get; set; }

		/// <summary>
		/// Both are arrays, so a link style can allow several sides at each end.
		/// </summary>
		Direction[] StartDirections { get; set; }
		Direction[] EndDirections { get; set; }

		RouterType RouterType { get; set; }
	}


	/// <summary>
	/// Not implemented
	/// </summary>
	public interface IWCTaskStyle
	{
		int Width { get; set; }
		int Height { get; set; }
		string FillColorGradient1 { get; set; }
		string FillColorGradient2 { get; set; }
		string StrokeColor { get; set; }
		int StrokeWidth { get; set; }
		string TextColor { get; set; }
		int TextSize { get; set; }
		double TextRefY { get; set; }
	}

	/// <summary>
	/// Not implemented
	/// </summary>
	public interface IWorkflowComponent : IComponentRenderer
	{
		/// <summary>
		/// Tasks, styles and links are all identified by string names, and a task's style defaults
		/// to "Default".
		/// </summary>
		IWCTask AddTask(string name, string caption, int x, int y, object tag, string style="Default");
		IWCTaskStyle AddTaskStyle(string name);
		IWCTaskLink AddTaskLink(string name, string inTask, string outTask);
	}
}
