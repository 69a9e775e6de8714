/*
 * Declares a toolbar renderer that builds its Tools list through the Add methods, each returning
 * the created tool for further setup. Tools can be removed one at a time or all at once.
 */
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.System;
using Melmedex.Utilities.Sdk;
using System.Collections.Generic;
using System.Windows;

namespace Melmedex.ACT.Interfaces.UserInterface.Components.ToolbarComponents
{
	[Published]
	[PublishedApplication("All")]
	public interface IToolbarComponent : IComponentRenderer
	{
		List<ITool> Tools { get; }
		IToolButton AddButton(string label);
		IToolToggleButton AddToggleButton(string label);
		IToolList AddDropDownList(List<string> items);
		IToolCheckList AddDropDownCheckList(List<string> items);

		void RemoveTool(ITool tool);
		void Clear();

		/// <summary>
		/// The check and toggle calls address a tool by int id rather than by reference.
		/// </summary>
		void CheckAll(int dropdownCheckListId);
		void UncheckAll(int dropdownCheckListId);

		void CheckItem(int dropdownCheckListId, int itemIndex);
		void UncheckItem(int dropdownCheckListId, int itemIndex);

		void ToggleButton(int toggleButtonId);
	}
}
