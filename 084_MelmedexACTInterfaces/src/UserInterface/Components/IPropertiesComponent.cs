/*
 * Declares a property grid filled with ISimProperty items that reports edits through
 * PropertyChanged.
 */
using Melmedex.ACT.Interfaces.System;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.Utilities.Sdk;
using System.Collections.Generic;

namespace Melmedex.ACT.Interfaces.UserInterface.Components
{
	/// <summary>
	/// The sender is the edited ISimProperty; ITabularDataComponent reuses this delegate.
	/// </summary>
	public delegate void PropertyChangedEventHandler(ISimProperty sender, PropertyChangedEventArgs e);

	[Published]
	[PublishedApplication("All")]
	public interface IPropertiesComponent : IComponentRenderer
	{
		[Published]
		event PropertyChangedEventHandler PropertyChanged;

		[Published]
		void UpdateData();

		void SetProperties(IEnumerable<ISimProperty> properties);
	}
}
