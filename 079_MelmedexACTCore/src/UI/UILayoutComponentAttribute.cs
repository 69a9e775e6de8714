using System;

namespace Melmedex.ACT.Core.UI
{
	/// <summary>
	/// Attribute describing the layout of a component, you can use either relative values or constraint (but not both)
	/// </summary>
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
	public class UILayoutComponentAttribute : Attribute
	{
		/// <summary>
		/// Default constructor
		/// </summary>
		public UILayoutComponentAttribute()
		{
			// Null means no explicit name is given for the component.
			Name = null;
			// Components are shown unless the attribute sets Visible to false; every other
			// property keeps its type default, so offsets and size limits start at zero and
			// attachments at null.
			Visible = true;
		}

		/// <summary>
		/// The name of the component
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// Whether the component is visible or not
		/// </summary>
		public bool Visible { get; set; }

		/// <summary>
		/// The left attachment of this element
		/// </summary>
		public string LeftAttachment { get; set; }

		/// <summary>
		/// The left offset for this element
		/// </summary>
		public int LeftOffset { get; set; }

		/// <summary>
		/// The top attachment point
		/// </summary>
		public string TopAttachment { get; set; }

		/// <summary>
		/// The offset for the top attachment
		/// </summary>
		public int TopOffset { get; set; }

		/// <summary>
		/// The right attachment
		/// </summary>
		public string RightAttachment { get; set; }

		/// <summary>
		/// The right offset for this element
		/// </summary>
		public int RightOffset { get; set; }

		/// <summary>
		/// The bottom attachment
		/// </summary>
		public string BottomAttachment { get; set; }

		/// <summary>
		/// The bottom offset for the component
		/// </summary>
		public int BottomOffset { get; set; }

		/// <summary>
		/// The type of measure for the component's height
		/// </summary>
		public Interfaces.UserInterface.ComponentLengthType HeightType { get; set; }

		/// <summary>
		/// The measure of the component's height
		/// </summary>
		public float HeightValue { get; set; }

		/// <summary>
		/// The maximum height for this component
		/// </summary>
		public int MaxHeight { get; set; }

		/// <summary>
		/// The minimum height for this component
		/// </summary>
		public int MinHeight { get; set; }

		/// <summary>
		/// The type of measure for the component's width
		/// </summary>
		public Interfaces.UserInterface.ComponentLengthType WidthType { get; set; }

		/// <summary>
		/// The measure of the component's width
		/// </summary>
		public float WidthValue { get; set; }

		/// <summary>
		/// The maximum width for the component
		/// </summary>
		public int MaxWidth { get; set; }

		/// <summary>
		/// The minimum width for the component
		/// </summary>
		public int MinWidth { get; set; }
	}
}
