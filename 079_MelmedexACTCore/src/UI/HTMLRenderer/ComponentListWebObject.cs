/*
 * Holds the serializable layout state of a list of child components: their web objects plus
 * alignment, width, offsets, column limit and top margin. The constructor defaults to top-left
 * alignment, a width of 100 percent and zero offsets. Because serialization is opt-in, only
 * members marked JsonProperty are sent.
 */
using Melmedex.ACT.Interfaces.UserInterface;
using Melmedex.ACT.Interfaces.UserInterface.Components;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
	[JsonObject(MemberSerialization.OptIn)]
	public class ComponentListWebObject : DataWebObject
	{
		public ComponentListWebObject(string name)
			: base(name)
		{
			Datas = new List<ComponentWebObject>();
			Alignment = ComponentListAlignment.TopLeft;
			WidthType = ComponentLengthType.Percentage;
			WidthValue = 100;
			VerticalOffset = 0;
			HorizontalOffset = 0;
			// TopMargin is not set here, so it starts at the int default of 0.
			MaxColumnCount = 0;
		}
		[JsonProperty]
		public List<ComponentWebObject> Datas { get; set; }

		[JsonProperty]
		public ComponentListAlignment Alignment { get; set; }

		[JsonProperty]
		public float WidthValue { get; set; }

		[JsonProperty]
		public ComponentLengthType WidthType { get; set; }

		[JsonProperty]
		public float HorizontalOffset { get; set; }

		[JsonProperty]
		public float VerticalOffset { get; set; }

		[JsonProperty]
		public int MaxColumnCount { get; set; }

		[JsonProperty]
		public int TopMargin { get; set; }
	}
}
