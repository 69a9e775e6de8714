/*
 * Declares a container renderer whose children are placed by ComponentListAlignment, capped by
 * MaxColumnCount, and shifted by horizontal and vertical offsets.
 */
using Melmedex.ACT.Interfaces.System;
using Melmedex.Utilities.Sdk;

namespace Melmedex.ACT.Interfaces.UserInterface.Components
{
	[PublishedApplication("All")]
	[Published]
	public interface IListComponent : IComponentRenderer
	{
		[Published]
		ComponentListAlignment Alignment { get; set; }

		[Published]
		int MaxColumnCount { get; set; }

		[Published]
		void SetWidth(float value, ComponentLengthType type);

		[Published]
		void AddComponent(IComponentRenderer obj, int index = -1);

		/// <summary>
		/// Lookup and removal go by name, while AddComponent takes the renderer itself and an index
		/// that defaults to -1.
		/// </summary>
		[Published]
		IComponentRenderer GetComponent(string name);

		[Published]
		void RemoveComponentByName(string name);

		[Published]
		void ClearComponents(bool clearSort = true);

		[Published]
		void SetOffset(float horizontal, float vertical);
	}
}
