/*
 * Renders a tabular property editor as a PropertyTableWebObject and relays browser callbacks back
 * to the underlying property table. InternalCreateData builds the web object and wires the four
 * row callbacks. SetPropertyTable rebuilds one row of property web objects per table row, and each
 * rendered property gets ValueChanged and ButtonClicked callbacks tagged with its ISimProperty.
 * The handlers change _propertyTable, keep _selectedRows in step, raise the row and property
 * events, and mostly end in Refresh. Refresh rebuilds the rows unless a trigger action has paused
 * that through _resetPropertyTable. The Trigger methods set one-shot flags on the web object
 * through TriggerAction and restore their idle values afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.ACT.Interfaces.UserInterface;
using Melmedex.ACT.Interfaces.UserInterface.Components;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.Core.Locale;
using Newtonsoft.Json.Linq;

namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
	/// <summary>
	/// The casts of _data to PropertyTableWebObject in the members below assume _data holds the
	/// object built by InternalCreateData.
	/// </summary>
	[UIComponent ("tabularDataComponent", true)]
	public class TabularDataComponentRenderer :
		ComponentRenderer,
		ITabularDataComponent
	{
		// Holds the selected rows ids
		private readonly List<int> _selectedRows = new List<int> ();

		// Current tabular data
		private ISimPropertyTable _propertyTable = null;

		// Reset property table (i.e. recreate it from _propertyTable)
		private bool _resetPropertyTable = true;

		// Event handlers
		private TabularDataRowOperationEventHandler _rowAdded;
		private TabularDataRowOperationEventHandler _rowDeleted;
		private TabularDataRowOperationEventHandler _rowSelected;
		private TabularDataRowOperationEventHandler _rowUnselected;
		/// <summary>
		/// Raised with the table as sender after rows are added or deleted, and with the single
		/// ISimProperty as sender after value edits, apply and file or folder dialogs.
		/// </summary>
		private PropertyChangedEventHandler _propertyChanged;

		public TabularDataComponentRenderer(UIContainer container, PanelComponentRenderer parent, LayoutDefinition layoutDefinition, XmlDataModel.UI.ComponentDefinition definition, XmlDataModel.UI.Component component) 
			: base(container, parent, layoutDefinition, definition, component)
		{
		}

		/// <summary>
		/// Trigger fields start at their idle values, false or -1, which the Trigger methods at the
		/// end of the class change for a single round and then restore.
		/// </summary>
		protected override DataWebObject InternalCreateData()
		{
			PropertyTableWebObject propertyTableObj = new PropertyTableWebObject(_componentWebObject.Name);
			propertyTableObj.ColumnWidth = 150;

			CallbackWebObject addRowCallbackWebObject = new CallbackWebObject("AddRow", Container);
			addRowCallbackWebObject.Called += AddRowOnCalled;
			propertyTableObj.AddRowCalled = addRowCallbackWebObject;

			CallbackWebObject deleteRowsCallbackWebObject = new CallbackWebObject("DeleteRow", Container);
			deleteRowsCallbackWebObject.Called += DeleteRowsOnCalled;
			propertyTableObj.DeleteRowsCalled = deleteRowsCallbackWebObject;

			CallbackWebObject selectRowCallbackWebObject = new CallbackWebObject("SelectRow", Container);
			selectRowCallbackWebObject.Called += SelectRowOnCalled;
			propertyTableObj.SelectRowsCalled = selectRowCallbackWebObject;

			CallbackWebObject unselectRowCallbackWebObject = new CallbackWebObject("UnselectRow", Container);
			unselectRowCallbackWebObject.Called += UnselectRowOnCalled;
			propertyTableObj.UnselectRowsCalled = unselectRowCallbackWebObject;

			propertyTableObj.CanAddDelete = true;
			propertyTableObj.CanSelect = true;
			// Passes the server's current-culture decimal separator to the client, so numbers in
			// the table use the same separator as the rest of the UI.
			propertyTableObj.DecimalSeparator = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
			propertyTableObj.OnlyOneSelect = false;
			propertyTableObj.TriggerAddRowButtonClick = false;
			propertyTableObj.TriggerDeleteRowButtonClick = -1;
			propertyTableObj.TriggerDeleteSelectedRowsButtonClick = false;
			propertyTableObj.TriggerSelectUnselectAllRowsClick = false;
			propertyTableObj.TriggerSelectUnselectRowClick = -1;
			propertyTableObj.TriggerPropertyEdit = -1;

			propertyTableObj.TranslatedTexts = new Dictionary<string, string>();
			// Translations
			propertyTableObj.TranslatedTexts["AddRow"] = Message.Format("Add");
			propertyTableObj.TranslatedTexts["DeleteRow"] = Message.Format("Delete row");
			propertyTableObj.TranslatedTexts["DeleteRows"] = Message.Format("Delete selected rows");

			return propertyTableObj;
		}

		#region ITabularData

		/// <summary>
		/// Returns the live list rather than a copy, so later selection changes show through, and
		/// changing the selection while a caller enumerates it makes the enumerator throw.
		/// </summary>
		public IEnumerable<int> SelectedRows
		{ 
			get { return _selectedRows;} 
		}

		public bool CanAddDelete
		{ 
			get { return ((PropertyTableWebObject)_data).CanAddDelete; } 
			set { ((PropertyTableWebObject)_data).CanAddDelete = value; } 
		}

		public bool CanSelect
		{ 
			get { return ((PropertyTableWebObject)_data).CanSelect; } 
			set { ((PropertyTableWebObject)_data).CanSelect = value; } 
		}

		public ISimPropertyTable GetPropertyTable()
		{
			return _propertyTable;
		}

		public bool OnlyOneSelect
		{ 
			get { return ((PropertyTableWebObject)_data).OnlyOneSelect; } 
			set { ((PropertyTableWebObject)_data).OnlyOneSelect = value; }  
		}

		public int ColumnWidth
		{
			get { return ((PropertyTableWebObject)_data).ColumnWidth; }
			set { ((PropertyTableWebObject)_data).ColumnWidth = value; }
		}

		/// <summary>
		/// Replaces the attribute dictionary and copies only non-null primitive, decimal or string
		/// values as text. For example, an int 5 becomes "5", while a null value or a collection is
		/// skipped.
		/// </summary>
		private void FillAttributes(ISimProperty prop, PropertyWebObject propObj)
		{
			propObj.Attributes = new Dictionary<string, string>();

			foreach (string key in prop.Attributes.Keys)
			{
				object v = prop.Attributes[key];

				if (v == null)
					continue;

				Type t = v.GetType();

				if (!(t.IsPrimitive || t == typeof(decimal) || t == typeof(string)))
					continue;

				propObj.Attributes[key] = v.ToString();
			}
		}

		/// <summary>
		/// The row list is cleared before the null check, so passing null renders an empty table
		/// but leaves the earlier RowCount and IsValid on the web object.
		/// </summary>
		public void SetPropertyTable(ISimPropertyTable propertyTable)
		{

			_propertyTable = propertyTable;

			PropertyTableWebObject propertyTableObj = (PropertyTableWebObject)_data;
			propertyTableObj.PropertiesRows = new List<PropertiesWebObject>();

			if (propertyTable == null)
				return;

			propertyTableObj.RowCount = propertyTable.RowCount;
			propertyTableObj.IsValid = propertyTable.IsValid;

			// An empty table still renders one row, so the client receives the property layout.
			// RowCount stays 0 so the client can tell that the row is not real; for example,
			// RowCount 0 gives rowCount 1 and the loop runs once with i = 0.
			int rowCount = propertyTable.RowCount == 0 ? 1: propertyTable.RowCount;

			for (int i = 0; i < rowCount; i++)
			{
				// Setting ActiveRow makes the table's property objects expose row i's values;
				// after the loop the table is left on its last row.
				propertyTable.ActiveRow = i;

				PropertiesWebObject propertiesWebObject = new PropertiesWebObject(_componentWebObject.Name);
				propertyTableObj.PropertiesRows.Add(propertiesWebObject);

				propertiesWebObject.RootProperty = new PropertyWebObject();
				propertiesWebObject.RootProperty.Properties = new List<PropertyWebObject>();

				// Iterate through properties and fill the property obj collection
				foreach (ISimProperty iProp in ((ISimPropertyGroup)propertyTable).AllDescendants)
				{
					// prop is null for properties that are not SimData.SimProperty, and those fall
					// back to ValueString, the raw Options list and IsActive false.
					var prop = iProp as SimData.SimProperty;
					var propObj = new PropertyWebObject();
					var propValid = iProp.IsValid;

					propObj.Id = iProp.Id;
					propObj.Options = new List<string>();
					propObj.DisplayValue = prop != null ? prop.DisplayString : iProp.ValueString;

					// Horizontal groups are skipped after Id, Options and DisplayValue are set, so
					// their partly filled web object is simply dropped.
					if (iProp is SimData.SimPropertyGroup && (iProp as SimData.SimPropertyGroup).Display == PropertyDisplayEnum.Horizontal)
						continue;

					if (iProp.ReadOnly)
					{
						propObj.Component = "property-readonly";
					}
					else
					{
						// Maps the control kind to a client component name; any unlisted control
						// renders as plain text.
						switch (iProp.Control)
						{
							case "select":
								propObj.Component = "property-select";

								//make sure our options list is current
								iProp.OnActivateProperty(true, 0, 0, 0, 0);

								if (prop != null)
								{
									// SimProperty options are sent as their display strings;
									// ValueChangedOnCalled later turns the chosen index back into
									// prop.Options[index].
									for (int j = 0; j < iProp.Options.Count; j++)
									{
										propObj.Options.Add(prop.GetOptionString(j));
									}
								}
								else
								{
									propObj.Options.AddRange(iProp.Options);
								}

								break;

							case "float":
								if (iProp.HasUnit)
								{
									propObj.Component = "property-quantity";
									// Quantities send the raw Value text instead of the display
									// string, and a null value sends an empty string.
									if (iProp.Value != null)
										propObj.DisplayValue = iProp.Value.ToString();
									else
										propObj.DisplayValue = "";
								}
								else
								{
									propObj.Component = "property-text";

								}
								break;

							case "fileopen":
							case "folderopen":
								propObj.Component = "property-fileopen";
								break;

							case "applycancel":
								string template = iProp.Attributes.GetValue("template") as string;
								// Only the scoping and geometry_selection templates get the
								// apply-only component; a missing or non-string template gives
								// apply and cancel.
								if (template != null && (template == "scoping" || template == "geometry_selection"))
									propObj.Component = "property-apply";
								else
									propObj.Component = "property-applycancel";
								break;

							case "custom":
								propObj.Component = "property-custom";
								break;

							default:
								propObj.Component = "property-text";
								break;
						}
					}

					propObj.Caption = iProp.Caption;
					propObj.Name = iProp.Name;
					propObj.Control = iProp.Control;
					propObj.Unit = iProp.UnitString;
					propObj.IsVisible = iProp.Visible;
					propObj.IsActive = prop != null && prop.Active;

					// Valuechanged event handler
					propObj.ValueChanged = new CallbackWebObject("ValueChanged", Container);
					// The tag carries the ISimProperty to the handler, while the row comes from
					// the callback's first argument. The same property object is tagged in every
					// row, because the rows differ only by ActiveRow.
					propObj.ValueChanged.Tag = iProp;
					propObj.ValueChanged.Called += ValueChangedOnCalled;

					// Buttonclicked event handler
					propObj.ButtonClicked = new CallbackWebObject("ButtonClicked", Container);
					propObj.ButtonClicked.Tag = iProp;
					propObj.ButtonClicked.Called += ButtonClickedOnCalled;

					// State message
					propObj.StateMessage = "";
					propObj.StateMessageType = iProp.StateMessageType;
					// Null or whitespace-only state messages are sent as an empty string.
					if (!String.IsNullOrWhiteSpace(iProp.StateMessage))
						propObj.StateMessage = iProp.StateMessage;

					FillAttributes(iProp, propObj);

					propertiesWebObject.RootProperty.Properties.Add(propObj);
				}
			}
		}

		/// <summary>
		/// While a TriggerPropertyValueChange or TriggerPropertyButtonClick action is running,
		/// _resetPropertyTable is false, so the existing row objects and their trigger fields are
		/// kept.
		/// </summary>
		public override void Refresh()
		{
			if (_resetPropertyTable)
				SetPropertyTable(_propertyTable);

			base.Refresh();
		}

		#region Add

		/// <summary>
		/// Lock-free subscribe: if another thread replaced _rowAdded between the read and
		/// CompareExchange, the loop reads again and retries. The other three events and
		/// PropertyChanged use the same pattern for both add and remove.
		/// </summary>
		public event TabularDataRowOperationEventHandler RowAdded
		{
			add
			{
				TabularDataRowOperationEventHandler old;
				do
				{
					old = _rowAdded;
				}
					while (System.Threading.Interlocked.CompareExchange(ref _rowAdded, (TabularDataRowOperationEventHandler)System.Delegate.Combine(old, value), old) != old);
			}
			remove
			{
				TabularDataRowOperationEventHandler old;
				do
				{
					old = _rowAdded;
				}
					while (System.Threading.Interlocked.CompareExchange(ref _rowAdded, (TabularDataRowOperationEventHandler)System.Delegate.Remove(old, value), old) != old);
			}
		}

		/// <summary>
		/// Invalidates the table, appends a row, raises PropertyChanged and then RowAdded, and
		/// re-renders.
		/// </summary>
		private void AddRowOnCalled(CallbackWebObject sender, CallbackEventArgs callbackEventArgs)
		{
			_propertyTable.ValidState = ValidStateEnum.StateInvalid;

			_propertyTable.AddRow();
			bool valid = _propertyTable.IsValid;

			if (_propertyChanged != null)
			{
				_propertyChanged(_propertyTable, new Interfaces.UserInterface.PropertyChangedEventArgs { NewValue = null });
			}
			if (_rowAdded != null)
			{
				// The new row is taken to be the last one; for example, going from 3 to 4 rows
				// reports index 3.
				int index = _propertyTable.RowCount - 1;
				_rowAdded(_propertyTable, new TabularDataRowOperationEventArgs { Index = index });
			}

			Refresh();
		}

		#endregion Add

		#region Delete

		public event TabularDataRowOperationEventHandler RowDeleted
		{
			add
			{
				TabularDataRowOperationEventHandler old;
				do
				{
					old = _rowDeleted;
				}
					while (System.Threading.Interlocked.CompareExchange(ref _rowDeleted, (TabularDataRowOperationEventHandler)System.Delegate.Combine(old, value), old) != old);
			}
			remove
			{
				TabularDataRowOperationEventHandler old;
				do
				{
					old = _rowDeleted;
				}
					while (System.Threading.Interlocked.CompareExchange(ref _rowDeleted, (TabularDataRowOperationEventHandler)System.Delegate.Remove(old, value), old) != old);
			}
		}

		/// <summary>
		/// Args[0] is a JSON array of row ids.
		/// </summary>
		private void DeleteRowsOnCalled(CallbackWebObject sender, CallbackEventArgs callbackEventArgs)
		{
			_propertyTable.ValidState = ValidStateEnum.StateInvalid;

			var arr = (JArray)callbackEventArgs.WebObject.Args[0];
			// Deleting from the highest id down keeps each lower id pointing at the same row it
			// had when the browser sent it. For example, [1, 3] deletes row 3 first and then row
			// 1.
			var ordered = arr.OrderByDescending(obj => obj);

			foreach (JToken id in ordered)
			{
				var idInt = Convert.ToInt32(id);
				_propertyTable.DeleteRow(idInt);
				// The deleted id and selected ids at or beyond the new row count are dropped; lower
				// ids keep their old numbers even when rows before them were removed.
				for (int i = _selectedRows.Count - 1; i >= 0; i--)
				{
					if (_selectedRows[i] == idInt || _selectedRows[i] >= _propertyTable.RowCount)
						_selectedRows.RemoveAt(i);

				}
				// RowDeleted fires once per id, in descending order, after the selection has been
				// adjusted.
				if (_rowDeleted != null)
				{
					_rowDeleted(_propertyTable, new TabularDataRowOperationEventArgs { Index = idInt });
				}
			}

			// PropertyChanged fires once for the whole batch, after all deletions.
			if (_propertyChanged != null)
			{
				_propertyChanged(_propertyTable, new Interfaces.UserInterface.PropertyChangedEventArgs { NewValue = null });
			}

			bool valid = _propertyTable.IsValid;
			Refresh();
		}

		#endregion Delete

		#region Select

		/// <summary>
		/// RowUnselected is raised for each stored id before the list is cleared, so the handlers
		/// run while the ids are still listed.
		/// </summary>
		private void ClearSelection()
		{
			if (_rowUnselected != null)
			{
				foreach (int id in _selectedRows)
					_rowUnselected(_propertyTable, new TabularDataRowOperationEventArgs { Index = id });
			}

			_selectedRows.Clear();

		}

		public event TabularDataRowOperationEventHandler RowSelected
		{
			add
			{
				TabularDataRowOperationEventHandler old;
				do
				{
					old = _rowSelected;
				}
					while (System.Threading.Interlocked.CompareExchange(ref _rowSelected, (TabularDataRowOperationEventHandler)System.Delegate.Combine(old, value), old) != old);
			}
			remove
			{
				TabularDataRowOperationEventHandler old;
				do
				{
					old = _rowSelected;
				}
					while (System.Threading.Interlocked.CompareExchange(ref _rowSelected, (TabularDataRowOperationEventHandler)System.Delegate.Remove(old, value), old) != old);
			}
		}

		/// <summary>
		/// A null or empty id array means the client cleared its whole selection.
		/// </summary>
		private void SelectRowOnCalled(CallbackWebObject sender, CallbackEventArgs callbackEventArgs)
		{
			var arr = (JArray)callbackEventArgs.WebObject.Args[0];
			if (arr == null || arr.Count == 0)
			{
				ClearSelection();
				return;
			}

			foreach (JToken id in arr)
			{
				int idInt = Convert.ToInt32(id);
				// Ids already selected are not stored a second time.
				if (!_selectedRows.Contains(idInt))
					_selectedRows.Add(idInt);
				// RowSelected is raised for every id in the array, including ids that were already
				// selected.
				if (_rowSelected != null)
				{
					_rowSelected(_propertyTable, new TabularDataRowOperationEventArgs { Index = idInt });
				}
			}
		}

		public event TabularDataRowOperationEventHandler RowUnselected
		{
			add
			{
				TabularDataRowOperationEventHandler old;
				do
				{
					old = _rowUnselected;
				}
					while (System.Threading.Interlocked.CompareExchange(ref _rowUnselected, (TabularDataRowOperationEventHandler)System.Delegate.Combine(old, value), old) != old);
			}
			remove
			{
				TabularDataRowOperationEventHandler old;
				do
				{
					old = _rowUnselected;
				}
					while (System.Threading.Interlocked.CompareExchange(ref _rowUnselected, (TabularDataRowOperationEventHandler)System.Delegate.Remove(old, value), old) != old);
			}
		}


		/// <summary>
		/// An empty array clears the whole selection, as in SelectRowOnCalled.
		/// </summary>
		private void UnselectRowOnCalled(CallbackWebObject sender, CallbackEventArgs callbackEventArgs)
		{
			var arr = (JArray)callbackEventArgs.WebObject.Args[0];
			if (arr.Count == 0)
			{
				ClearSelection();
				return;
			}

			foreach (JToken id in arr)
			{
				var idInt = Convert.ToInt32(id);
				// Removing an id that is not stored does nothing, but RowUnselected is still
				// raised for it.
				_selectedRows.Remove(idInt);
				if (_rowUnselected != null)
				{
					_rowUnselected(_propertyTable, new TabularDataRowOperationEventArgs { Index = idInt });
				}
			}
		}
		#endregion Select

		#region Value changed

		public event PropertyChangedEventHandler PropertyChanged
		{
			add
			{
				PropertyChangedEventHandler oldhandler;
				do
				{
					oldhandler = _propertyChanged;
				}
					while (System.Threading.Interlocked.CompareExchange(ref _propertyChanged, (PropertyChangedEventHandler)System.Delegate.Combine(oldhandler, value), oldhandler) != oldhandler);
			}
			remove
			{
				PropertyChangedEventHandler oldhandler;
				do
				{
					oldhandler = _propertyChanged;
				}
					while (System.Threading.Interlocked.CompareExchange(ref _propertyChanged, (PropertyChangedEventHandler)System.Delegate.Remove(oldhandler, value), oldhandler) != oldhandler);
			}
		}

		/// <summary>
		/// Args[0] is the row index and Args[1] the new value. For select controls Args[1] is an
		/// option index, and other controls send text.
		/// </summary>
		private void ValueChangedOnCalled(CallbackWebObject sender, CallbackEventArgs callbackEventArgs)
		{
			_propertyTable.ValidState = ValidStateEnum.StateInvalid;

			int rowId = Convert.ToInt32(callbackEventArgs.WebObject.Args[0]);
			_propertyTable.ActiveRow = rowId;
			ISimProperty prop = (ISimProperty)sender.Tag;
			var simProp = prop as SimData.SimProperty;
			if (!prop.ReadOnly)
			{
				string val;
				if (prop.Control == "select") 
				{
					int iVal = Convert.ToInt32(callbackEventArgs.WebObject.Args[1]);
					// An index outside the options, such as -1, stores an empty string.
					if (iVal >= 0 && iVal < prop.Options.Count)
						val = prop.Options[iVal];
					else
						val = "";
				} 
				else
				{
					val = callbackEventArgs.WebObject.Args[1] as string;
				}

				if (simProp != null)
				{
					// SimProperty values go through DisplayString, the same text form
					// SetPropertyTable sends to the client. Other properties take the raw
					// ValueString.
					simProp.DisplayString = val;
				}
				else
				{
					prop.ValueString = val;
				}

				_propertyTable.SaveActiveRow();

				// Valid test on simProp again
				if (simProp != null)
				{
					simProp.Validate();
				}

				// ActiveRow is set to rowId again before the second save, so the state after
				// validation is written to row rowId.
				_propertyTable.ActiveRow = rowId;

				// Force save
				_propertyTable.SaveActiveRow();

				bool propTableValid = _propertyTable.IsValid;
				_propertyTable.ActiveRow = rowId;

				if (_propertyChanged != null)
				{
					// The sender is the edited property rather than the table, and NewValue is the
					// string that was stored.
					_propertyChanged(prop, new Interfaces.UserInterface.PropertyChangedEventArgs { NewValue = val});
				}

			}

			// Runs for read-only properties too, so the client's edit is replaced by the stored
			// value.
			Refresh();
		}

		#endregion Value changed

		#region Button clicked
		/// <summary>
		/// Args[0] is the row index; ActiveRow is set first so that prop reads and writes that row.
		/// </summary>
		private void ButtonClickedOnCalled(CallbackWebObject sender, CallbackEventArgs callbackEventArgs)
		{
			_propertyTable.ValidState = ValidStateEnum.StateInvalid;

			int rowId = Convert.ToInt32(callbackEventArgs.WebObject.Args[0]);
			_propertyTable.ActiveRow = rowId;

			ISimProperty prop = (ISimProperty)sender.Tag;
			var simProp = prop as SimData.SimProperty;
			if (prop.Control == "applycancel" || prop.Control == "custom")
			{
				// Args[1] holds the verb; for edit with more than two arguments, Args[2] to
				// Args[5] are read as page x, page y, a skipped value and height.
				string verb = (string)callbackEventArgs.WebObject.Args[1];

				// Page coordinates are turned into global coordinates by the container. Without
				// extra arguments the property is activated at 0,0 with height 0.
				if (verb == "edit")
				{
					int pageX = 0;
					int pageY = 0;
					int height = 0;
					if (callbackEventArgs.WebObject.Args.Count > 2)
					{
						pageX = Convert.ToInt32(callbackEventArgs.WebObject.Args[2]);
						pageY = Convert.ToInt32(callbackEventArgs.WebObject.Args[3]);
						Convert.ToInt32(callbackEventArgs.WebObject.Args[4]);
						height = Convert.ToInt32(callbackEventArgs.WebObject.Args[5]);
						this._container.LocalToGlobal(pageX, pageY, out pageX, out pageY);
					}

					(_container.Renderer as UIRenderer).UICallDelegate(() =>
						{
							prop.OnActivateProperty(true, pageX, pageY, 0, height);
						}
					);

					bool valid = prop.IsValid;
					_propertyTable.SaveActiveRow();
					Refresh();

				}
				else if (verb == "apply")
				{
					if (simProp != null)
						simProp.OnButtonClick("Apply");

					_propertyTable.SaveActiveRow();

					if (_propertyChanged != null)
					{
						_propertyChanged(prop, new Interfaces.UserInterface.PropertyChangedEventArgs { NewValue = prop.Value });
					}

					Refresh();
				}
				else if (verb == "cancel")
				{
					if (simProp != null)
						simProp.OnButtonClick("Cancel");

					Refresh();
				}
			}
			else if (prop.Control == "fileopen")
			{
				// A blank result from the dialog leaves the value unchanged, yet PropertyChanged
				// is still raised with the old value.
				string folder = _container.Renderer.ShowFileOpenDialog("", "");

				//if a file was selected update the property otherwise cancel out
				if (!string.IsNullOrWhiteSpace(folder))
				{
					prop.Value = folder;
					_propertyTable.SaveActiveRow();
				}

				if (_propertyChanged != null)
				{
					_propertyChanged(prop, new Interfaces.UserInterface.PropertyChangedEventArgs { NewValue = prop.Value });
				}

				Refresh();
			}
			else if (prop.Control == "folderopen")
			{
				// Same flow as fileopen, but through the folder dialog.
				string folder = _container.Renderer.ShowFolderOpenDialog("");

				//if a folder was selected update the property otherwise cancel out
				if (!string.IsNullOrWhiteSpace(folder))
				{
					prop.Value = folder;
					_propertyTable.SaveActiveRow();
				}

				if (_propertyChanged != null)
				{
					_propertyChanged(prop, new Interfaces.UserInterface.PropertyChangedEventArgs { NewValue = prop.Value });
				}

				Refresh();
			}
		}

		#endregion Button clicked

		#endregion ITabularData

		#region UI Triggers

		/// <summary>
		/// TriggerAction sets the flag through the first action and restores the idle value through
		/// the second, so the client sees one simulated click.
		/// </summary>
		public void TriggerAddRowButtonClick()
		{
			PropertyTableWebObject webObject = (PropertyTableWebObject)_data;
			TriggerAction(
				() => { webObject.TriggerAddRowButtonClick = true; },
				() => { webObject.TriggerAddRowButtonClick = false; });
		}

		/// <summary>
		/// -1 is the idle value; any other value names the row whose delete button the client
		/// should click.
		/// </summary>
		public void TriggerDeleteRowButtonClick(int rowId)
		{
			PropertyTableWebObject webObject = (PropertyTableWebObject)_data;
			TriggerAction(
				() => { webObject.TriggerDeleteRowButtonClick = rowId; },
				() => { webObject.TriggerDeleteRowButtonClick = -1; });
		}

		public void TriggerDeleteSelectedRowsButtonClick()
		{
			PropertyTableWebObject webObject = (PropertyTableWebObject)_data;
			TriggerAction(
				() => { webObject.TriggerDeleteSelectedRowsButtonClick = true; },
				() => { webObject.TriggerDeleteSelectedRowsButtonClick = false; });
		}

		/// <summary>
		/// Same one-shot pattern, with -1 meaning no row.
		/// </summary>
		public void TriggerSelectUnselectRowClick(int idRow)
		{
			PropertyTableWebObject webObject = (PropertyTableWebObject)_data;
			TriggerAction(
				() => { webObject.TriggerSelectUnselectRowClick = idRow; },
				() => { webObject.TriggerSelectUnselectRowClick = -1; });
		}

		public void TriggerSelectUnselectAllRowsClick()
		{
			PropertyTableWebObject webObject = (PropertyTableWebObject)_data;
			TriggerAction(
				() => { webObject.TriggerSelectUnselectAllRowsClick = true; },
				() => { webObject.TriggerSelectUnselectAllRowsClick = false; });
		}

		/// <summary>
		/// Linear search for the first property with that name in one row; null when there is none.
		/// </summary>
		private PropertyWebObject GetPropertyWebObjectWithPropertyName(PropertiesWebObject properties, string propertyName)
		{
			for (int i = 0; i < properties.RootProperty.Properties.Count; i++)
			{
				PropertyWebObject p = properties.RootProperty.Properties[i];
				if (p.Name == propertyName)
				{
					return p;
				}
			}
			return null;
		}

		public void TriggerPropertyValueChange(int rowId, string propertyName, string newValue)
		{
			PropertyTableWebObject webObject = (PropertyTableWebObject)_data;
			// rowId indexes the rendered rows directly, so an index past the last row throws
			// ArgumentOutOfRangeException from the list.
			PropertiesWebObject properties = webObject.PropertiesRows[rowId];
			PropertyWebObject property = GetPropertyWebObjectWithPropertyName(properties, propertyName);

			if (property == null)
				return;

			TriggerAction(
				() => { 
					// Pausing the reset keeps Refresh from rebuilding PropertiesRows, which would
					// throw away the property object whose TriggerValueChange was just set.
					_resetPropertyTable = false;
					webObject.TriggerPropertyEdit = rowId;
					property.TriggerValueChange = newValue;
				},
				() => {
					// Restores idle values and lets later Refresh calls rebuild the rows from
					// _propertyTable again.
					_resetPropertyTable = true;
					webObject.TriggerPropertyEdit = -1;
					property.TriggerValueChange = null;
				});
		}

		/// <summary>
		/// Same pause and restore as TriggerPropertyValueChange, but it simulates a button on the
		/// property named by buttonName.
		/// </summary>
		public void TriggerPropertyButtonClick(int rowId, string propertyName, string buttonName = "")
		{
			PropertyTableWebObject webObject = (PropertyTableWebObject)_data;
			PropertiesWebObject properties = webObject.PropertiesRows[rowId];
			PropertyWebObject property = GetPropertyWebObjectWithPropertyName(properties, propertyName);

			if (property == null)
				return;

			TriggerAction(
				() => {
					_resetPropertyTable = false;
					webObject.TriggerPropertyEdit = rowId;
					property.TriggerButtonClick = buttonName;
				},
				() => {
					_resetPropertyTable = true;
					webObject.TriggerPropertyEdit = -1;
					property.TriggerButtonClick = null;
				});
		}
		#endregion
	}
}
