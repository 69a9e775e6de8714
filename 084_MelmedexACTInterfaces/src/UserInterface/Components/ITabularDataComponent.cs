/*
 * Declares a table renderer over an ISimPropertyTable, swapped in with SetPropertyTable. It
 * exposes the selected rows as ints and raises events for row add, delete, select and unselect,
 * plus cell edits.
 */
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.System;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.Utilities.Sdk;
using System.Collections.Generic;
using System.ComponentModel;

namespace Melmedex.ACT.Interfaces.UserInterface.Components
{
	public delegate void TabularDataRowOperationEventHandler(ISimProperty sender, TabularDataRowOperationEventArgs e);

	[Published]
	[PublishedApplication("All")]
	public interface ITabularDataComponent : IComponentRenderer
	{
		IEnumerable<int> SelectedRows { get; }
		bool CanAddDelete { get; set; }
		bool OnlyOneSelect { get; set; }
		ISimPropertyTable GetPropertyTable();
		void SetPropertyTable(ISimPropertyTable propertyTable);

		event TabularDataRowOperationEventHandler RowAdded;
		event TabularDataRowOperationEventHandler RowDeleted;
		event TabularDataRowOperationEventHandler RowSelected;
		event TabularDataRowOperationEventHandler RowUnselected;
		/// <summary>
		/// Despite the System.ComponentModel import, this resolves to the
		/// PropertyChangedEventHandler declared in this namespace, whose sender is an ISimProperty.
		/// </summary>
		event PropertyChangedEventHandler PropertyChanged;
	}
}
