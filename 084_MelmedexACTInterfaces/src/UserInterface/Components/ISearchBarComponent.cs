/*
 * Declares a search bar that targets a list component by name and an attribute to search on, with
 * HTML help.
 */
using Melmedex.ACT.Interfaces.System;
using Melmedex.Utilities.Sdk;

namespace Melmedex.ACT.Interfaces.UserInterface.Components
{
	[Published]
	[PublishedApplication("All")]
	public interface ISearchBarComponent : IComponentRenderer
    {		
		void SetTargetListComponentName(string listComponentName, string searchAttributeName);
		string HtmlHelp { get; set; }
    }
}
