/*
 * A toolbar tool with a label and icon that raises a plain EventHandler when clicked.
 */
using System;

namespace Melmedex.ACT.Interfaces.UserInterface.Components.ToolbarComponents
{
    public interface IToolButton: ITool
    {
        string Label { get; set; }

        string Icon { get; set; }

        event EventHandler OnClick;
    }
}
