/*
 * Declares the contract a wizard step's user interface offers: its panel, and component renderers
 * looked up by name.
 */
using System;

using Melmedex.Utilities.Sdk;
using Melmedex.ACT.Interfaces.System;
using Melmedex.ACT.Interfaces.UserInterface;

namespace Melmedex.ACT.Interfaces.Wizard
{
    [PublishedAttribute]
	[PublishedApplication("Wizard")]
	public interface IStepUserInterface
	{
        /// <summary>
        /// Takes the component's name as a plain string and returns its renderer.
        /// </summary>
        [PublishedAttribute]
        IComponentRenderer GetComponent(String name);

        [PublishedAttribute]
        IPanel Panel { get; }
	}
}
