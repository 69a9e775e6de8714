using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.System;
using Melmedex.Utilities.Sdk;
using System.Collections.Generic;

namespace Melmedex.ACT.Interfaces.UserInterface.Components
{
	/// <summary>
	/// This delegate is shared by the button-with-menu component and the buttons component.
	/// </summary>
	public delegate void ButtonClickedEventHandler(IComponentRenderer sender, ButtonClickedEventArgs e);
	
	/// <summary>
	/// API to Create and use a IButtonWithMenuComponent
	/// </summary>
	[PublishedApplication("All")]
	[Published]
	public interface IButtonWithMenuComponent : IComponentRenderer
	{
		/// <summary>
		/// Set the datas shown 
		/// </summary>
		/// <param name="name">Name of the button</param>
		/// <param name="icon">Main Icon for the button</param>
		void SetDatas(string name, string icon, IEnumerable<string> menuEntries);
	
		/// <summary>
		/// These string properties carry no Published attribute, unlike the interface itself.
		/// </summary>
		string KeyWords { get; set; }

		string Tooltip { get; set; }

		string TopRightInformation { get; set; }

		/// <summary>
		/// The colours are passed as strings, not as typed colour values.
		/// </summary>
		string BackgroundColor { get; set; }

		string HoverBackgroundColor { get; set; }

		/// <summary>
		/// MenuEntryClicked is raised for a menu entry, and MainClicked for the main part of the
		/// button.
		/// </summary>
		event ButtonClickedEventHandler MenuEntryClicked;

		event ButtonClickedEventHandler MainClicked;
	}
}
