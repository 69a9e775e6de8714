/*
 * A toolbar tool holding a checked state, separate labels for on and off, an icon, and a toggle
 * event.
 */
using System;

namespace Melmedex.ACT.Interfaces.UserInterface.Components.ToolbarComponents
{
	public interface IToolToggleButton : ITool
	{
		string Label { get; set; }
		string ToggledOnLabel { get; set; }
		string ToggledOffLabel { get; set; }
		string Icon { get; set; }
		bool IsChecked { get; set; }
		event EventHandler<ToggleButtonClickedEventArgs> OnToggle;
	}
}
