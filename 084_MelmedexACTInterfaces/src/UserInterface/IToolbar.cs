/*
 * Declares a named toolbar exposing a read-only caption, a settable Visible flag and its entries
 * as a named collection.
 */
using Melmedex.ACT.Interfaces.System;
using Melmedex.ACT.Interfaces.UserInterface.Components;
using Melmedex.Utilities.Sdk;

namespace Melmedex.ACT.Interfaces.UserInterface
{
	[Published]
	[PublishedApplication("All")]
	public interface IToolbar : INamed
	{
		[Published]
		string Caption { get; }

		[Published]
		bool Visible { get; set; }

		[Published]
		INamedCollection<IEntry> Entries { get; }
	}
}
