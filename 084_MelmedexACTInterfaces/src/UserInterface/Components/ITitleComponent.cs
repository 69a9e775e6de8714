/*
 * Declares a title banner set in one call with title, subtitle, author, icon and version strings.
 */
using Melmedex.ACT.Interfaces.System;
using Melmedex.Utilities.Sdk;

namespace Melmedex.ACT.Interfaces.UserInterface.Components
{
	[Published]
	[PublishedApplication("All")]
	public interface ITitleComponent : IComponentRenderer
    {
		void SetTitleData(string title, string subTitle, string author, string icon, string version);
    }
}
