/*
 * Names the layout modes that IListComponent.Alignment accepts, from horizontal and vertical
 * placements to Top, Bottom and Full.
 */
using Melmedex.ACT.Interfaces.System;
using Melmedex.Utilities.Sdk;

namespace Melmedex.ACT.Interfaces.UserInterface.Components
{
	[Published]
	[PublishedApplication("All")]
	public enum ComponentListAlignment
	{
		Center,
		Left,
		Right,
		CenterLeft,
		OneLineLeft,
		LeftYCenter,
		RightYCenter,
		OneLineLeftYCenter,
		VerticalCenter,
		VerticalLeft,
		Top,
		Bottom,
		Full,
	}
}
