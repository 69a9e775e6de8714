/*
 * Declares one editable property as seen by scripts and property components. It covers the
 * caption, the value as Value, InternalValue and ValueString, and the unit. It also holds
 * validity, visibility and read-only state, the property's place in a group hierarchy, a side
 * state message and optional buttons. Value changes are reported through ValueChanged.
 */
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.System;
using Melmedex.Utilities.Sdk;
using System;
using System.Collections.Generic;

namespace Melmedex.ACT.Interfaces.UserObject
{
	using ControlType = global::System.String;

	[Published]
	[PublishedApplication("All")]
	public interface ISimProperty
	{
        [Published]
        List<String> Options { get; set; }

        [Published]
		string Caption { get; set; }

		/// <summary>
		/// ControlType is an alias for System.String written with global::, because inside this
		/// namespace System would bind to Melmedex.ACT.Interfaces.System.
		/// </summary>
		[Published]
		ControlType Control { get; }

		[Published]
		object Controller { get; }

		[Published]
		object DefaultValue { get; }

		[Published]
		bool HasUnit { get; }

		[Published]
		int Id { get; }

		[Published]
		object InternalValue { get; set; }

		[Published]
		bool IsGroup { get; }

		[Published]
		bool IsTable { get; }

		[Published]
		bool Displayed { get; }

		[Published]
		bool IsValid { get; }

		[Published]
		string Name { get; }

		[Published]
		string ParentCaption { get; }

		[Published]
		ISimPropertyGroup ParentPropertyGroup { get; set; }

		[Published]
		string QuantityName { get; }

		[Published]
		bool ReadOnly { get; set; }

		[Published]
		string UniqueName { get; }

		[Published]
		string UnitString { get; }

		[Published]
		object Value { get; set; }

		[Published]
		string ValueString { get; set; }

		[Published]
		bool Visible { get; set; }

		[Published]
		IAttributeCollection Attributes { get; }

		/// <summary>
		/// Get or Set a message to be displayed at the right side of the property
		/// </summary>
		[Published]
		string StateMessage { get; set; }

		/// <summary>
		/// Get or Set a message type to be displayed at the right side of the property
		/// </summary>
		[Published]
		StateMessageTypes StateMessageType { get; set; }

		/// <summary>
		/// The members from here on carry no Published attribute, unlike those above.
		/// </summary>
		string Help { get; set; }
		event EventHandler<SimPropertyValueChangedEventArgs> ValueChanged;
		int OnActivateProperty(bool activate, int x, int y, int width, int height);
		/// <summary>
		/// OnButtonClick takes a button name as a string, matching the string entries of Buttons.
		/// </summary>
		IEnumerable<String> Buttons { get; set; }
		bool OnButtonClick(string btnName);
		bool IsAncestor(ISimPropertyGroup ancestor);
	}
}
