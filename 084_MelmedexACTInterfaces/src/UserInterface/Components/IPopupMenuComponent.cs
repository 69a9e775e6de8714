/*
 * Declares a popup menu whose IMenuItem tree hangs from MenuRoot and which Show opens at x, y.
 */
using Melmedex.ACT.Interfaces.System;
using Melmedex.Utilities.Sdk;

namespace Melmedex.ACT.Interfaces.UserInterface.Components
{
	[PublishedApplication("All")]
	[Published]
	public interface IPopupMenuComponent : IComponentRenderer
	{
		IMenuItem GetNewRootMenu();
		IMenuItem MenuRoot { get; set; }
		void Show(int x, int y);
	}
}
