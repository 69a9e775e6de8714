/*
 * A dropdown list tool that also reports changes to item check states.
 */
using System;

namespace Melmedex.ACT.Interfaces.UserInterface.Components.ToolbarComponents
{
	public interface IToolCheckList : IToolList, ITool
	{
		event EventHandler<ListItemCheckChangedEventArgs> OnCheckChanged;
	}
}
