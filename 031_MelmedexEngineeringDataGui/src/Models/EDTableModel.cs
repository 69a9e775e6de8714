/*
 * Connects the engineering-data tabular grid to material property data. Selection events from the
 * property view choose a sheet (a variable table) and a dependent variable, and these are passed
 * to the base table model through SetTabularData so the grid shows and edits that data. Read-only
 * answers are computed per sheet and per variable and cached in two dictionaries. ResetOptions,
 * DoProcessEvent, DoSetupFilterTable and VariableParamerized clear those caches when editability,
 * associations or parameterization may have changed. Focused cells are remembered per
 * property-data reference, and bulk edits are wrapped in a batch update on the owning property.
 */
using System;
using System.Collections.Generic;
using Melviren.TabularData;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.Events;
using Melmedex.Core.Locale;
using Melmedex.Core.Units;
using Melmedex.EngineeringData.Commands;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.GUI.Models;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Utilities;
using Melmedex.EngineeringData.Utilities.Locking;
using Melmedex.UI;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Views;
using Melmedex.UI.Workspaces;
using Melmedex.Utilities.Profiler;

namespace Melmedex.EngineeringData.Gui.Models
{
	using Addin = Melmedex.EngineeringData.DataModel.Addin;

	/// <summary>
	/// Adds engineering-data rules to the generic tabular model: which sheets it accepts, when rows
	/// may be added, which cells are read-only or visible, and how each data cell is tagged for
	/// selection and graphing.
	/// </summary>
	internal class EDTableModel : TabularDataTableModel
	{
		/// <summary>
		/// Looks up the model that SetInstance attached to the workspace as custom data.
		/// </summary>
		internal static EDTableModel Instance(Workspace workspace)
		{
			return workspace.GetCustomData<EDTableModel>(null);
		}

		/// <summary>
		/// Stores the workspace's "TabularDataView" as this model's view before attaching. If that
		/// view is missing or is not a TabularView, _view stays null, and the workspace checks in
		/// InternalEvents, Label and elsewhere take their null paths.
		/// </summary>
		internal static void SetInstance(Workspace workspace, EDTableModel model)
		{
			model._view = workspace.GetView("TabularDataView") as TabularView;
			workspace.AttachCustomData<EDTableModel>(model);
		}

		/// <summary>
		/// Holds the last focused cell for each property-data reference, with X as the row and Y as
		/// the column. InternalEvents fills it and AdjustSavedUIState reads it.
		/// </summary>
		public Dictionary<DataReference, Melmedex.UI.Toolkit.Drawing.Point> SelectedTableCells
		{
			get
			{
				return this._selectedTableCells;
			}
		}

		/// <summary>
		/// Observes the "Property" view, turns off the single-unit-per-column option and creates
		/// the filter table model bound to this instance.
		/// </summary>
		public EDTableModel(DataReference tabularDataRef, ISheetInfo sheet) : base(tabularDataRef, sheet)
		{
			this._observedView = "Property";
			this._useSingleUnitForColumn = false;
			this._filterTable = new EDFilterTableModel(this);
		}

		/// <summary>
		/// Sets the same defaults as the constructor that takes a data reference and a sheet.
		/// </summary>
		public EDTableModel()
		{
			this._observedView = "Property";
			this._useSingleUnitForColumn = false;
			this._filterTable = new EDFilterTableModel(this);
		}

		/// <summary>
		/// Reacts only to "Selection Changed" events on the "SELECTION" topic and routes them by
		/// the name of the source view. A Property-view selection retargets the filter table and
		/// the remembered selected-cell references. Filter-view and main-view selections also
		/// record the clicked cell coordinate, keyed by property-data reference.
		/// </summary>
		public void InternalEvents(IEvent eventInfo)
		{
			if (eventInfo.Topic == "SELECTION" && eventInfo.Name == "Selection Changed")
			{
				UISelectionEvent e = eventInfo as UISelectionEvent;
				if (e == null)
				{
					return;
				}
				View view = e.View;
				if (view == null)
				{
					return;
				}
				// Reacts only when the view shares this model's workspace, so a property selection
				// in another workspace does not retarget this grid.
				if (view.Name == "Property" && this._view != null && object.ReferenceEquals(view.Workspace, this._view.Workspace))
				{
					SelectionTag uisingleSelection = view.GetSingleUISelection<SelectionTag>();
					EDFilterTableModel edfilterTableModel = this._filterTable as EDFilterTableModel;
					if (uisingleSelection != null && edfilterTableModel != null)
					{
						edfilterTableModel.DataReferenceForFilterTable = uisingleSelection.PropertyDataDataReference;
						this.DataReferenceForSelectedCell = uisingleSelection.PropertyDataDataReference;
						this.VariableDataReferenceForSelectedCell = uisingleSelection.VariableDataReference;
					}
				}
				if (view.Name == "TabularDataView:Filter")
				{
					DataReference dataReference = null;
					// If _view is null or the workspaces differ, dataReference stays null. The
					// coordinate is still read below, but nothing is stored.
					if (this._view != null && object.ReferenceEquals(view.Workspace, this._view.Workspace))
					{
						SelectionTag uisingleSelection2 = view.GetSingleUISelection<SelectionTag>();
						if (uisingleSelection2 != null)
						{
							dataReference = uisingleSelection2.PropertyDataDataReference;
						}
						if (dataReference == null)
						{
							return;
						}
					}
					TableModel.Coordinate coordinate = null;
					// Takes the first coordinate of the selection. Later on, row and column become
					// X and Y of the stored Point.
					this.GetCoordinatesForTheSelectedCell(e, out coordinate);
					if (coordinate != null && dataReference != null)
					{
						EDFilterTableModel edfilterTableModel2 = this._filterTable as EDFilterTableModel;
						if (edfilterTableModel2 != null)
						{
							edfilterTableModel2.DataReferenceForFilterTable = dataReference;
							edfilterTableModel2.SelectedFilterTableCells[dataReference] = new Melmedex.UI.Toolkit.Drawing.Point(coordinate.Row, coordinate.Column);
						}
					}
				}
				// Same flow as the filter branch, but it stores into this model's
				// SelectedTableCells. It also updates the two selected-cell references that
				// AdjustSavedUIState compares against.
				if (view.Name == "TabularDataView")
				{
					DataReference dataReference2 = null;
					DataReference propertyDataReference = null;
					if (this._view != null && object.ReferenceEquals(view.Workspace, this._view.Workspace))
					{
						SelectionTag uisingleSelection3 = view.GetSingleUISelection<SelectionTag>();
						if (uisingleSelection3 != null)
						{
							dataReference2 = uisingleSelection3.PropertyDataDataReference;
							propertyDataReference = uisingleSelection3.VariableDataReference;
						}
						if (dataReference2 == null)
						{
							return;
						}
					}
					TableModel.Coordinate coordinate2 = null;
					this.GetCoordinatesForTheSelectedCell(e, out coordinate2);
					if (coordinate2 != null && dataReference2 != null)
					{
						this.DataReferenceForSelectedCell = dataReference2;
						this.VariableDataReferenceForSelectedCell = propertyDataReference;
						this.SelectedTableCells[dataReference2] = new Melmedex.UI.Toolkit.Drawing.Point(coordinate2.Row, coordinate2.Column);
					}
				}
			}
		}

		/// <summary>
		/// Gives the first Coordinate carried by the event, or null if it carries none. Further
		/// coordinates of a multi-cell selection are ignored.
		/// </summary>
		private void GetCoordinatesForTheSelectedCell(UISelectionEvent selectionEvent, out TableModel.Coordinate coordinate)
		{
			coordinate = null;
			if (selectionEvent.ContainsSelection<TableModel.Coordinate>())
			{
				foreach (TableModel.Coordinate coordinate2 in selectionEvent.GetSelection<TableModel.Coordinate>())
				{
					coordinate = coordinate2;
					break;
				}
			}
		}

		/// <summary>
		/// The setter clears cached data only when the variable actually changes. It raises an
		/// update even when the value is the same. IsVariableVisible uses this value to hide every
		/// dependent other than the selected one.
		/// </summary>
		public IVariableInfo SelectedVariable
		{
			get
			{
				return this._selectedVar;
			}
			set
			{
				if (this._selectedVar != value)
				{
					this._selectedVar = value;
					base.ClearCacheData(true, true);
				}
				this.TriggerUpdate();
			}
		}

		/// <summary>
		/// Detaches the tabular data when it is missing or its object reports itself disposed, so
		/// later reads do not touch a disposed object.
		/// </summary>
		protected internal void EDTabularDataSanityCheck()
		{
			if (this._tabularData == null || (this._tabularData as EDBaseClass).disposed)
			{
				this.SetTabularData(null, null);
			}
		}

		/// <summary>
		/// Resolves the owner material of the current property on first use and keeps it.
		/// SetTabularData resets it to null, so it is resolved again for new data. It stays null
		/// while no tabular data reference is set.
		/// </summary>
		protected DataReference OwnerMaterial
		{
			get
			{
				if (this._ownerMaterial == null && this._tabularDataRef != null)
				{
					this._ownerMaterial = Melmedex.EngineeringData.Commands.Util.GetOwnerMaterial(CurrentContext.AsQueryContext, this._tabularDataRef.Container, (this._tabularData as IMaterialProperty).ID);
				}
				return this._ownerMaterial;
			}
		}

		/// <summary>
		/// Builds the caption from the property view's grid. The start row of the first selected
		/// range is made 1-based, passed to Locale.TableOfDetail, and followed by the detail
		/// model's selected-cell text. For example, start row index 2 passes "3". Without a
		/// property view, tabular data or a selection, it returns View.NoData.
		/// </summary>
		public override string Label
		{
			get
			{
				PropertyView propertyView = DetailModel.Instance((this._view == null) ? null : this._view.Workspace).View;
				if (propertyView == null || this._tabularData == null)
				{
					return View.NoData;
				}
				GridView gridView = propertyView.GridView;
				if (gridView.SelectedCells.Count > 0)
				{
					Melmedex.UI.Coordinate coordinate = new Melmedex.UI.Coordinate
					{
						Row = gridView.SelectedCells[0].StartRowIndex + 1,
						Column = gridView.SelectedCells[0].StartColumnIndex
					};
					return Locale.TableOfDetail(coordinate.Row.ToString(), "") + DetailModel.Instance(propertyView.Workspace).SelectedCellDisplayText;
				}
				return View.NoData;
			}
		}

		/// <summary>
		/// Besides the base rules, the reference must be of type "MaterialProperty" and the sheet
		/// must be a variable table.
		/// </summary>
		protected override bool AcceptTabularData(DataReference tabularDataRef, ISheetInfo sheetInfo)
		{
			return base.AcceptTabularData(tabularDataRef, sheetInfo) && tabularDataRef.Type == "MaterialProperty" && sheetInfo is IVariableTable;
		}

		/// <summary>
		/// Clearing _ownerMaterial after the base call makes OwnerMaterial resolve again against
		/// the new reference.
		/// </summary>
		public override void SetTabularData(DataReference tabularDataRef, IEnumerable<ISheetInfo> sheetInfo)
		{
			base.SetTabularData(tabularDataRef, sheetInfo);
			this._ownerMaterial = null;
		}

		/// <summary>
		/// Calls the base directly, so unlike SetTabularData it leaves the cached owner material in
		/// place.
		/// </summary>
		public void SetTabularDataAndSheetInfoToNull()
		{
			base.SetTabularData(null, null);
		}

		/// <summary>
		/// Being an iterator, it takes the container read lock only when enumeration starts and
		/// releases it when enumeration ends or is disposed. The lock is suspended around each
		/// yield, so the caller's work between items runs without it.
		/// </summary>
		protected override IEnumerable<ISheetInfo> GetAvailableSheets(DataReference tabularDataRef)
		{
			using (LockHelper.ContainerReadLock(CurrentContext.AsQueryContext, tabularDataRef.Container))
			{
				if (this._selectedSheet != null)
				{
					using (LockHelper.SuspendContainerLock(CurrentContext.AsQueryContext, tabularDataRef.Container))
					{
						yield return this._selectedSheet;
					}
					yield break;
				}
				// Sheets are chosen in priority order. The explicit selected sheet comes first,
				// then property data that matches its definition, then every sheet the base
				// offers.
				DataReference matchedPropertyDataWithDefinition = Util.GetMatchedPropertyDataWithDefinition(CurrentContext.AsQueryContext, tabularDataRef);
				if (matchedPropertyDataWithDefinition != null)
				{
					using (LockHelper.SuspendContainerLock(CurrentContext.AsQueryContext, tabularDataRef.Container))
					{
						yield return CurrentContext.AsQueryContext.Project.Bind<ISheetInfo>(matchedPropertyDataWithDefinition);
					}
					yield break;
				}
				foreach (ISheetInfo sheet in this.BaseGetAvailableSheets(tabularDataRef))
				{
					using (LockHelper.SuspendContainerLock(CurrentContext.AsQueryContext, tabularDataRef.Container))
					{
						yield return sheet;
					}
				}
			}
		}

		/// <summary>
		/// Hooking is refused for a directional property surrounding selection. It is also refused
		/// when the selected live property data matches anisotropic elasticity or a response
		/// function. Every other case, including an empty selection, allows hooking.
		/// </summary>
		protected override bool CanHookTableModel
		{
			get
			{
				SelectionTag singleUISelection = UIManager.Instance.GetActiveWorkspace().GetView("Property").GetSingleUISelection<SelectionTag>();
				if (singleUISelection != null)
				{
					if (singleUISelection.SelectionType == SelectionTag.ESelectionType.DirectionalPropertySurrounding)
					{
						return false;
					}
					if (singleUISelection.PropertyDataDataReference != null && singleUISelection.PropertyDataDataReference.IsAlive)
					{
						IMaterialPropertyData materialPropertyData = CurrentContext.AsQueryContext.Project.TryBind<IMaterialPropertyData>(singleUISelection.PropertyDataDataReference);
						if (materialPropertyData != null)
						{
							// Builds a key for "Elasticity" with the "Anisotropic" behaviour and
							// qualifier collection; MatchesMaterialPropertyData tests the selected
							// data against it.
							MaterialPropertyKey materialPropertyKey = MaterialPropertyKey.NewKey("Elasticity", null, "Anisotropic", QualifierCollHelper.CreateQualifierColl(null, "Anisotropic").ToString());
							if (materialPropertyKey.MatchesMaterialPropertyData(materialPropertyData))
							{
								return false;
							}
							MaterialPropertyKey materialPropertyKey2 = MaterialPropertyKey.NewKey("Response Function", null, null, null);
							if (materialPropertyKey2.MatchesMaterialPropertyData(materialPropertyData))
							{
								return false;
							}
						}
					}
				}
				return true;
			}
		}

		/// <summary>
		/// Unhooking is allowed unless the outline view exists and is currently showing the outline
		/// model itself.
		/// </summary>
		protected override bool CanUnHookTableModel
		{
			get
			{
				return OutlineModel.Instance(null).View == null || OutlineModel.Instance(null).View.TableModel != OutlineModel.Instance(null);
			}
		}

		/// <summary>
		/// Exposes the base sheet enumeration so GetAvailableSheets can use it as its last
		/// fallback.
		/// </summary>
		private IEnumerable<ISheetInfo> BaseGetAvailableSheets(DataReference tabularDataRef)
		{
			return base.GetAvailableSheets(tabularDataRef);
		}

		/// <summary>
		/// Results are cached per sheet. A sheet is read-only if the base says so, if the container
		/// is not editable, if the entity is suppressed for editing, or if any dependent variable
		/// is parameterized. A sheet that is not a variable table returns true before the cache
		/// write, so it is checked again on every call.
		/// </summary>
		protected override bool IsSheetReadOnly(ISheetInfo sheet)
		{
			if (this._sheetReadOnlyCache.ContainsKey(sheet))
			{
				return this._sheetReadOnlyCache[sheet];
			}
			bool flag = base.IsSheetReadOnly(sheet);
			if (!flag && this._tabularDataRef != null)
			{
				using (LockHelper.ContainerReadLock(CurrentContext.AsQueryContext, this._tabularDataRef.Container))
				{
					flag = !Util.IsEDContainerEditable(CurrentContext.AsQueryContext, this._tabularDataRef.Container);
					if (!flag)
					{
						flag = Melmedex.EngineeringData.Commands.Util.IsEntitySuppressedForEditing(CurrentContext.AsQueryContext, this._tabularDataRef);
					}
					if (!flag)
					{
						IVariableTable variableTable = sheet as IVariableTable;
						if (variableTable == null)
						{
							return true;
						}
						foreach (IDataVariable var in variableTable.Dependents)
						{
							if (Util.IsParameterized(CurrentContext.AsQueryContext, var))
							{
								flag = true;
								break;
							}
						}
					}
				}
			}
			else
			{
				flag = true;
			}
			this._sheetReadOnlyCache[sheet] = flag;
			return flag;
		}

		/// <summary>
		/// The cache is keyed by variable alone, so the first answer for a variable is reused for
		/// any sheet. A variable is read-only when the base says so, when the sheet is not a
		/// variable table, or when it is not a data variable. It is also read-only when it is
		/// parameterized, iso-derived, or flagged by the CZM debonding-mode check. Every outcome is
		/// cached.
		/// </summary>
		protected override bool IsVariableReadOnly(ISheetInfo sheet, IVariableInfo varInfo)
		{
			if (this._varReadOnlyCache.ContainsKey(varInfo))
			{
				return this._varReadOnlyCache[varInfo];
			}
			if (base.IsVariableReadOnly(sheet, varInfo))
			{
				this._varReadOnlyCache[varInfo] = true;
				return true;
			}
			if (!(sheet is IVariableTable))
			{
				this._varReadOnlyCache[varInfo] = true;
				return true;
			}
			IDataVariable dataVariable = varInfo as IDataVariable;
			if (dataVariable == null)
			{
				this._varReadOnlyCache[varInfo] = true;
				return true;
			}
			DataReference variableDataReference = Addin.GetVariableDataReference(dataVariable);
			using (LockHelper.ContainerReadLock(CurrentContext.AsQueryContext, variableDataReference.Container))
			{
				// Times the three property queries below under one profiler label.
				using (new ProfileScope("Parameterized Query"))
				{
					if (Util.IsParameterized(CurrentContext.AsQueryContext, dataVariable))
					{
						this._varReadOnlyCache[varInfo] = true;
						return true;
					}
					if (Util.IsIsoDerivedVariable(CurrentContext.AsQueryContext, dataVariable))
					{
						this._varReadOnlyCache[varInfo] = true;
						return true;
					}
					if (Utility.IsCZMDebondingModeVariableRO(dataVariable))
					{
						this._varReadOnlyCache[varInfo] = true;
						return true;
					}
				}
				this._varReadOnlyCache[varInfo] = false;
				return false;
			}
		}

		/// <summary>
		/// Frequency and overlay selections, and sheets that are not variable tables, get no new
		/// filter. For property data, the smallest MaxEntries among the independents must be
		/// positive and above the row count. For example, limits 10 and 5 with 4 rows give 5 &gt;
		/// 4, which is true; with 5 rows it is false. With no independents the limit stays
		/// int.MaxValue.
		/// </summary>
		protected override bool AllowAddNewFilter(ITabularData uniqueData, ISheetInfo sheet)
		{
			Workspace workspace = (this._view != null) ? this._view.Workspace : null;
			SelectionTag singleUISelection = DetailModel.Instance(workspace).View.GetSingleUISelection<SelectionTag>();
			if (singleUISelection != null && (singleUISelection.SelectionType == SelectionTag.ESelectionType.Frequency || singleUISelection.SelectionType == SelectionTag.ESelectionType.OverlayData))
			{
				return false;
			}
			int rowCount = uniqueData.GetRowCount(sheet);
			IVariableTable variableTable = sheet as IVariableTable;
			if (variableTable == null)
			{
				return false;
			}
			DataReference propertyDataDataReference = Addin.GetPropertyDataDataReference(variableTable);
			if (propertyDataDataReference != null)
			{
				using (LockHelper.ContainerReadLock(CurrentContext.AsQueryContext, propertyDataDataReference.Container))
				{
					int num = 2147483647;
					foreach (IDataVariable dataVariable in variableTable.Independents)
					{
						if (dataVariable.MaxEntries < num)
						{
							num = dataVariable.MaxEntries;
						}
					}
					return (num > 0 && num > rowCount) || false;
				}
			}
			return base.AllowAddNewFilter(uniqueData, sheet);
		}

		/// <summary>
		/// The row count comes from a different source depending on the mode. With the filter
		/// table, it counts the primary variable's entries in the last filtered sheet; otherwise it
		/// uses RowsCount. A positive primary MaxEntries allows a new row while the count is below
		/// it. A negative MaxEntries allows rows without limit, and zero refuses. For example,
		/// MaxEntries 3 allows rows at counts 0 to 2.
		/// </summary>
		public override bool AllowAddNewRow(ISheetInfo sheet)
		{
			SelectionTag singleUISelection = DetailModel.Instance((this._view == null) ? null : this._view.Workspace).View.GetSingleUISelection<SelectionTag>();
			if (singleUISelection != null && (singleUISelection.SelectionType == SelectionTag.ESelectionType.Frequency || singleUISelection.SelectionType == SelectionTag.ESelectionType.OverlayData))
			{
				return false;
			}
			IVariableTable variableTable = null;
			int num = -1;
			using (LockHelper.ContainerReadLock(CurrentContext.AsQueryContext, this._tabularDataRef.Container))
			{
				bool useFilterTable = base.UseFilterTable;
				if (useFilterTable)
				{
					// Filters the sheet with the current filter string and keeps the last sheet
					// the iterator yields. An empty result throws.
					IFilterTabularData filterTabularData = (this._tabularData as IFilterTabularData).FilterSheet(sheet, base.TabularDataFilterString) as IFilterTabularData;
					ISheetInfoIter sheetInfoIter = filterTabularData.GetSheetInfoIter();
					ISheetInfo sheetInfo = null;
					while (sheetInfoIter.MoveNext())
					{
						sheetInfo = sheetInfoIter.Current;
					}
					if (sheetInfo == null)
					{
						throw new Exception();
					}
					num = 0;
					IVariableInfo primaryVariableInfo = filterTabularData.GetPrimaryVariableInfo(sheetInfo);
					if (primaryVariableInfo == null)
					{
						return false;
					}
					IVariableDataIter variableDataIter = filterTabularData.GetVariableDataIter(sheetInfo, primaryVariableInfo);
					while (variableDataIter.MoveNext())
					{
						num++;
					}
					variableTable = (sheetInfo as IVariableTable);
				}
				else
				{
					variableTable = (sheet as IVariableTable);
				}
				if (variableTable == null)
				{
					return false;
				}
				DataReference propertyDataDataReference = Addin.GetPropertyDataDataReference(variableTable);
				if (propertyDataDataReference == null)
				{
					return false;
				}
				if (!useFilterTable)
				{
					num = variableTable.RowsCount;
				}
				if (variableTable.PrimaryIndependent == null)
				{
					return false;
				}
				if (variableTable.PrimaryIndependent.MaxEntries > 0 && num < variableTable.PrimaryIndependent.MaxEntries)
				{
					return true;
				}
				if (variableTable.PrimaryIndependent.MaxEntries < 0)
				{
					return true;
				}
				return false;
			}
		}

		/// <summary>
		/// For Create, rows past the selected sheet's RowsCount are refused; a row equal to
		/// RowsCount passes. Creation then needs the primary independent's MaxEntries to exceed
		/// MinEntries. For example, 1 and 1 means a fixed count and gives false. Other operations,
		/// and the case with no selected sheet, go to the base.
		/// </summary>
		public override bool IsOperationSupported(TableModelOptions operation, Melmedex.Utilities.Table.Row row, Melmedex.Utilities.Table.Column column)
		{
			if (operation == TableModelOptions.Create)
			{
				if (this._selectedSheet != null && row.Index > this._selectedSheet.RowsCount)
				{
					return false;
				}
				if (this._selectedSheet != null && this._selectedSheet.PrimaryIndependent != null)
				{
					return this._selectedSheet.PrimaryIndependent.MaxEntries > this._selectedSheet.PrimaryIndependent.MinEntries;
				}
			}
			return base.IsOperationSupported(operation, row, column);
		}

		/// <summary>
		/// Two qualifiers match when both their names and their qualifications are equal strings.
		/// </summary>
		private static bool QualifierEquals(IQualifier entryOne, IQualifier entryTwo)
		{
			return entryOne.Name == entryTwo.Name && entryOne.Qualification == entryTwo.Qualification;
		}

		/// <summary>
		/// Sheets are equal when their names match and their qualifiers with a non-empty
		/// Qualification match in both directions, in any order. Qualifiers with a null or empty
		/// qualification are ignored on both sides.
		/// </summary>
		public static bool SheetEqual(ISheetInfo sheet1, ISheetInfo sheet2)
		{
			if (sheet1.Name != sheet2.Name)
			{
				return false;
			}
			List<IQualifier> sheet1Qualifiers = new List<IQualifier>();
			IQualifierIter qualifierList = sheet1.QualifierList;
			while (qualifierList.MoveNext())
			{
				if (!string.IsNullOrEmpty(qualifierList.Current.Qualification))
				{
					sheet1Qualifiers.Add(qualifierList.Current);
				}
			}
			qualifierList.Reset();
			List<IQualifier> sheet2Qualifiers = new List<IQualifier>();
			qualifierList = sheet2.QualifierList;
			while (qualifierList.MoveNext())
			{
				if (!string.IsNullOrEmpty(qualifierList.Current.Qualification))
				{
					sheet2Qualifiers.Add(qualifierList.Current);
				}
			}
			// Comparing counts first, and then containment both ways, means two duplicates on one
			// side do not match one entry plus a different entry on the other.
			if (sheet1Qualifiers.Count != sheet2Qualifiers.Count)
			{
				return false;
			}
			// Each sheet1 qualifier needs a match in sheet2, and the loop after this one checks
			// the reverse direction.
			using (List<IQualifier>.Enumerator enumerator = sheet1Qualifiers.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					IQualifier curQual = enumerator.Current;
					if (!sheet2Qualifiers.Exists((IQualifier sheet2Entry) => EDTableModel.QualifierEquals(sheet2Entry, curQual)))
					{
						return false;
					}
				}
			}
			foreach (IQualifier otherQual in sheet2Qualifiers)
			{
				if (!sheet1Qualifiers.Exists((IQualifier sheet1Entry) => EDTableModel.QualifierEquals(sheet1Entry, otherQual)))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Restores focus to the remembered cell for the selected property data. It falls back to
		/// cell (1, 0) when the tag's reference differs from the last selected-cell reference, when
		/// nothing is remembered, or when the point lies outside the current rows or columns. For
		/// example, a remembered (5, 2) with 4 rows falls back, because 4 &lt;= 5.
		/// </summary>
		protected override void AdjustSavedUIState(View view, bool forModelHook)
		{
			TableViewUIState tableViewUIState = this.UIState as TableViewUIState;
			SelectionTag selectionTag = tableViewUIState.SelectedTag as SelectionTag;
			if (selectionTag != null)
			{
				Melmedex.UI.Toolkit.Drawing.Point selectedCell;
				if (this.DataReferenceForSelectedCell != selectionTag.PropertyDataDataReference || this.DataReferenceForSelectedCell == null || !this.SelectedTableCells.TryGetValue(this.DataReferenceForSelectedCell, out selectedCell) || this.GetRows().Count <= selectedCell.X || base.GetColumns().Count < selectedCell.Y + 1)
				{
					tableViewUIState.SetFocusedCell(1, 0, null, null);
				}
				else
				{
					tableViewUIState.SetFocusedCell(selectedCell.X, selectedCell.Y, null, null);
				}
			}
			base.AdjustSavedUIState(view, forModelHook);
		}

		/// <summary>
		/// The TableView overload adds nothing and defers to the base.
		/// </summary>
		protected override void AdjustSavedUIState(TableView view, bool forModelHook)
		{
			base.AdjustSavedUIState(view, forModelHook);
		}

		/// <summary>
		/// Ignores the argument and always sets up the filter table created in the constructor.
		/// </summary>
		protected override void SetupFilterTable(TabularDataFilterTableModel filterTable = null)
		{
			base.SetupFilterTable(this._filterTable);
		}

		/// <summary>
		/// Tags each data cell with a SelectionTag naming the property, its data, the variable and
		/// a SourceKey, so selecting the cell identifies what it plots. This happens only when the
		/// detail view's selection points at property data, that data equals the sheet being drawn,
		/// and the data has a variable with this column's name.
		/// </summary>
		protected override void CustomizeDataCell(ISheetInfo sheet, IVariableInfo variable, IVariableDataIter varDataIter, int rowIndexInTable, TableCellInfo cell)
		{
			base.CustomizeDataCell(sheet, variable, varDataIter, rowIndexInTable, cell);
			Workspace workspace = (this._view != null) ? this._view.Workspace : null;
			SelectionTag singleUISelection = DetailModel.Instance(workspace).View.GetSingleUISelection<SelectionTag>();
			if (singleUISelection == null)
			{
				return;
			}
			DataReference propertyDataReference = singleUISelection.PropertyDataReference;
			DataReference propertyDataDataReference = singleUISelection.PropertyDataDataReference;
			if (propertyDataReference == null || propertyDataDataReference == null)
			{
				return;
			}
			IProtectedContext context = CurrentContext.AsCommandContext;
			IMaterialPropertyData materialPropertyData = context.Project.Bind<IMaterialPropertyData>(propertyDataDataReference);
			if (materialPropertyData == null)
			{
				return;
			}
			if (!EDTableModel.SheetEqual(materialPropertyData, sheet))
			{
				return;
			}
			IDataVariable dataVariable = materialPropertyData.Variables.GetByType(variable.Name);
			if (dataVariable == null)
			{
				return;
			}
			DataReference variableDataReference = Addin.GetVariableDataReference(dataVariable);
			if (variableDataReference == null)
			{
				return;
			}
			SelectionTag selectionTag = new SelectionTag(context, propertyDataReference, propertyDataDataReference, materialPropertyData.QualifierColl, SelectionTag.ESelectionType.TabularDataCell);
			selectionTag.VariableDataReference = variableDataReference;
			int num = 0;
			// num is the size of the unique set of the first graphing source key, or 0 when there
			// is none.
			List<SourceKey> sourceKeysForSourceData = GraphingManager.Instance.GetSourceKeysForSourceData(context, propertyDataDataReference, true);
			if (sourceKeysForSourceData.Count > 0 && sourceKeysForSourceData[0].UniqueSet != null)
			{
				num = sourceKeysForSourceData[0].UniqueSet.Count;
			}
			if (materialPropertyData.Independents.Count > 0 || (num > 0 && materialPropertyData.Dependents.Count > 1 && materialPropertyData.PrimaryIndependent != null))
			{
				// Chooses the variables to key on. With no independents, only the primary is used.
				// When the primary is "Index i", the primary plus every independent is used,
				// except that the primary is skipped for "Prony". With exactly one independent,
				// that one is used. Otherwise the list stays empty and no SourceKey is set.
				List<IDataVariable> list = new List<IDataVariable>();
				if (materialPropertyData.Independents.Count == 0)
				{
					list.Add(materialPropertyData.PrimaryIndependent);
				}
				else if (materialPropertyData.PrimaryIndependent != null && materialPropertyData.PrimaryIndependent.Name == "Index i")
				{
					if ("Prony" != materialPropertyData.TypeName)
					{
						list.Add(materialPropertyData.PrimaryIndependent);
					}
					foreach (IDataVariable item in materialPropertyData.Independents)
					{
						list.Add(item);
					}
				}
				else if (materialPropertyData.Independents.Count == 1)
				{
					list.Add(materialPropertyData.Independents.Get(0));
				}
				Dictionary<DataReference, Quantity> dictionary = new Dictionary<DataReference, Quantity>();
				foreach (IDataVariable dataVariable2 in list)
				{
					DataReference variableDataReference2 = Addin.GetVariableDataReference(dataVariable2);
					// When independents exist, a row index of -1 reuses the last row index that
					// contributed a value.
					if (rowIndexInTable == -1 && materialPropertyData.Independents.Count > 0)
					{
						rowIndexInTable = this._prevRowIndex;
					}
					if (rowIndexInTable >= 0 && rowIndexInTable < dataVariable2.DatumColl.Count)
					{
						IDatum datum = dataVariable2.DatumColl.Get(rowIndexInTable);
						// Stores each value in the variable's default units and quantity type,
						// whatever unit the datum holds.
						datum = datum.GetConvertedDatum(dataVariable2.DefaultUnits, dataVariable2.QuantityType);
						Quantity value = new Quantity(datum.Value, datum.Unit);
						dictionary.Add(variableDataReference2, value);
						this._prevRowIndex = rowIndexInTable;
					}
					// The same dictionary is reused on each pass, so the key assigned after the
					// last variable carries every value collected.
					selectionTag.SourceKey = new SourceKey(propertyDataDataReference, true, dictionary);
				}
			}
			else
			{
				SourceKey sourceKey = null;
				foreach (SourceKey sourceKey2 in sourceKeysForSourceData)
				{
					if (sourceKey2.DependentVariable == variableDataReference)
					{
						sourceKey = sourceKey2;
						break;
					}
				}
				// Prefers the graphing source key at this row when it is in range and the data has
				// independents. Otherwise it builds a key for this dependent variable, if graphing
				// had one for it.
				if (rowIndexInTable >= 0 && rowIndexInTable < sourceKeysForSourceData.Count && sourceKeysForSourceData[rowIndexInTable] != null && materialPropertyData.Independents.Count > 0)
				{
					selectionTag.SourceKey = sourceKeysForSourceData[rowIndexInTable];
				}
				else if (sourceKey != null)
				{
					selectionTag.SourceKey = new SourceKey(propertyDataDataReference, variableDataReference, singleUISelection.SourceKey.RequiresRegenerationOfData);
				}
			}
			cell.Tag = selectionTag;
		}

		/// <summary>
		/// Beyond the base rules, every value cell is read-only while the detail view's selection
		/// is frequency or overlay data.
		/// </summary>
		protected override bool IsValueCellReadOnly(ISheetInfo sheet, IVariableInfo varInfo, IVariableDataIter dataItr, int rowIndex)
		{
			if (base.IsValueCellReadOnly(sheet, varInfo, dataItr, rowIndex))
			{
				return true;
			}
			SelectionTag singleUISelection = DetailModel.Instance((this._view == null) ? null : this._view.Workspace).View.GetSingleUISelection<SelectionTag>();
			return singleUISelection != null && (singleUISelection.SelectionType == SelectionTag.ESelectionType.Frequency || singleUISelection.SelectionType == SelectionTag.ESelectionType.OverlayData);
		}

		/// <summary>
		/// Header text is shown as the localized variable name.
		/// </summary>
		protected override string TranslateText(string text)
		{
			return Locale.GetVariableName(text);
		}

		/// <summary>
		/// Shows a header row per sheet only when there is at most one sheet. The grid is read-only
		/// when the container is not editable, when the entity is suppressed, or when it is a
		/// project container while a slave cell is being viewed. The read-only caches are cleared
		/// because any of these inputs may have changed.
		/// </summary>
		protected override void ResetOptions()
		{
			base.ResetOptions();
			if (this._sheets != null)
			{
				base.ShowHeaderRowForEachSheet = (this._sheets.Count <= 1);
			}
			else
			{
				base.ShowHeaderRowForEachSheet = false;
			}
			if (base.TabularDataRef != null)
			{
				base.ReadOnly = (!Util.IsEDContainerEditable(CurrentContext.AsQueryContext, base.TabularDataRef.Container) || Melmedex.EngineeringData.Commands.Util.IsEntitySuppressedForEditing(CurrentContext.AsQueryContext, base.TabularDataRef) || (Melmedex.EngineeringData.Commands.Util.IsProjectEDContainer(CurrentContext.AsQueryContext, base.TabularDataRef.Container) && Melmedex.EngineeringData.Gui.Operations.EditEngineeringData.IsViewingSlaveEDCell));
			}
			this._varReadOnlyCache.Clear();
			this._sheetReadOnlyCache.Clear();
		}

		/// <summary>
		/// Handles only "MaterialPropertyData" references. It binds the variable table, selects it,
		/// and returns the owner property with that table as the only sheet. In every other case it
		/// clears the selected sheet and returns null with null sheets.
		/// </summary>
		protected override DataReference FindAssociatedTabularDataReference(DataReference dataRef, out ISheetInfo[] sheets)
		{
			using (LockHelper.ContainerReadLock(CurrentContext.AsQueryContext, dataRef.Container))
			{
				if (dataRef.Type == "MaterialPropertyData")
				{
					IVariableTable variableTable = CurrentContext.AsQueryContext.Project.Bind<IVariableTable>(dataRef);
					this.SetSelectedSheet(variableTable);
					if (variableTable != null)
					{
						DataReference ownerProperty = Melmedex.EngineeringData.Commands.Util.GetOwnerProperty(CurrentContext.AsQueryContext, dataRef.Container, variableTable.ID);
						if (ownerProperty != null)
						{
							sheets = new ISheetInfo[]
							{
								variableTable
							};
							return ownerProperty;
						}
					}
				}
			}
			this.SetSelectedSheet(null);
			sheets = null;
			return null;
		}

		/// <summary>
		/// Consumes an activation of the observed Property view while that view shows the detail
		/// model. "EntityModified" goes to DoSetupFilterTable. A property change or an association
		/// change in this data's container recomputes ReadOnly and empties both caches. All other
		/// events go to the base.
		/// </summary>
		protected override bool DoProcessEvent(IEvent eventInfo)
		{
			ActiveViewChangedEvent activeViewChangedEvent = eventInfo as ActiveViewChangedEvent;
			if (activeViewChangedEvent != null && activeViewChangedEvent.NewView.Name == this._observedView && (activeViewChangedEvent.NewView as PropertyView).TableModel == DetailModel.Instance(activeViewChangedEvent.NewView.Workspace))
			{
				return true;
			}
			if (eventInfo.Name == "EntityModified")
			{
				this.DoSetupFilterTable(eventInfo);
				return true;
			}
			if (eventInfo.Name == "EngineeringData::ContainerPropertyModified")
			{
				// A container is matched by comparing its name with the event's Source.
				if (this.TabularDataRef != null && this.TabularDataRef.IsAlive && this.TabularDataRef.Container.Name == eventInfo.Source)
				{
					base.ReadOnly = (!Util.IsEDContainerEditable(CurrentContext.AsQueryContext, this.TabularDataRef.Container) || Melmedex.EngineeringData.Commands.Util.IsEntitySuppressedForEditing(CurrentContext.AsQueryContext, this.TabularDataRef));
					this._varReadOnlyCache.Clear();
					this._sheetReadOnlyCache.Clear();
					return true;
				}
			}
			else if (eventInfo.Name == "AssociationAdded" || eventInfo.Name == "AssociationRemoved")
			{
				DataReference dataReference = (DataReference)eventInfo.GetData("Entity");
				if (this.TabularDataRef != null && this.TabularDataRef.IsAlive && dataReference != null && dataReference.IsAlive && dataReference.Container == this.TabularDataRef.Container)
				{
					base.ReadOnly = (!Util.IsEDContainerEditable(CurrentContext.AsQueryContext, this.TabularDataRef.Container) || Melmedex.EngineeringData.Commands.Util.IsEntitySuppressedForEditing(CurrentContext.AsQueryContext, this.TabularDataRef));
					this._varReadOnlyCache.Clear();
					this._sheetReadOnlyCache.Clear();
					return true;
				}
			}
			return base.DoProcessEvent(eventInfo);
		}

		/// <summary>
		/// Hooks up the table model first, then works only when this model is the one the view
		/// shows. If the base handles the selection while sheets are loaded and the event carries
		/// tags, only the selected variable is updated. If the base handles it otherwise, the
		/// variable is cleared. Property-view selections in this workspace are then applied tag by
		/// tag until a case returns.
		/// </summary>
		protected override bool DoProcessSelection(IEvent eventInfo)
		{
			Util.HookUpTableModel(eventInfo);
			if (this._view.Model != this)
			{
				return false;
			}
			bool acceptMTP = false;
			if (base.DoProcessSelection(eventInfo))
			{
				if (this._sheets != null && this._sheets.Count > 0 && (eventInfo is IUISelectionEvent<object> || (eventInfo is UISelectionEvent && (eventInfo as UISelectionEvent).ContainsSelection<SelectionTag>())))
				{
					acceptMTP = true;
				}
				else
				{
					if (this.SelectedVariable != null)
					{
						this.SelectedVariable = null;
					}
					return true;
				}
			}
			View view = null;
			UISelectionEvent uiselectionEvent = eventInfo as UISelectionEvent;
			if (uiselectionEvent != null && uiselectionEvent.View.Name == "Property" && this.IsEventInThisWorkspace(uiselectionEvent))
			{
				view = uiselectionEvent.View;
				// A Property-view selection without tags, while the detail model is shown, empties
				// the grid.
				if (!acceptMTP && !uiselectionEvent.ContainsSelection<SelectionTag>() && (view as TableView).TableModel == DetailModel.Instance(view.Workspace))
				{
					this.SetTabularData(null, null);
					this.SetSelectedVariable(null);
					return true;
				}
				foreach (SelectionTag stVariable in uiselectionEvent.GetSelection<SelectionTag>())
				{
					switch (stVariable.SelectionType)
					{
					// For variable-level selections, the bound variable table is loaded as the
					// only sheet when it differs from the default sheet, and then the variable is
					// selected. When acceptMTP is set, only the variable is selected. A break
					// leaves the switch, not the loop, so the next tag is tried.
					case SelectionTag.ESelectionType.DataGraphPlot:
					case SelectionTag.ESelectionType.VariableSelection:
					case SelectionTag.ESelectionType.SourceData:
					{
						DataReference propertyDataDataReference = stVariable.PropertyDataDataReference;
						if (propertyDataDataReference == null)
						{
							this.SetSelectedSheet(null);
							this.SetSelectedVariable(null);
							break;
						}
						if (acceptMTP)
						{
							this.SetSelectedVariable(stVariable);
							break;
						}
						using (LockHelper.ContainerReadLock(CurrentContext.AsQueryContext, propertyDataDataReference.Container))
						{
							IVariableTable sheetData = CurrentContext.AsQueryContext.Project.Bind<IVariableTable>(propertyDataDataReference);
							if (sheetData != base.DefaultSheetInfo)
							{
								DataReference propertyDataReference = stVariable.PropertyDataReference;
								if (propertyDataReference != null)
								{
									this.SetSelectedSheet(sheetData);
									// All locks are suspended while SetTabularData runs, and they
									// apply again afterwards.
									using (LockHelper.SuspendLocks(CurrentContext.AsQueryContext))
									{
										this.SetTabularData(propertyDataReference, new ISheetInfo[]
										{
											sheetData
										});
									}
								}
							}
							this.SetSelectedVariable(stVariable);
						}
						return true;
					}
					default:
					{
						// Uses the property reference, or the property-data reference when that is
						// missing. Property data with variables becomes the only sheet; otherwise
						// an empty sheet list is passed. The selected variable always ends up
						// cleared.
						DataReference dataReference = (stVariable.PropertyDataReference == null) ? stVariable.PropertyDataDataReference : stVariable.PropertyDataReference;
						if (dataReference == null)
						{
							this.SetSelectedSheet(null);
							this.SetSelectedVariable(null);
							this.SetTabularData(null, null);
							return true;
						}
						using (LockHelper.ContainerReadLock(CurrentContext.AsQueryContext, dataReference.Container))
						{
							List<ISheetInfo> list = new List<ISheetInfo>();
							if (stVariable.PropertyDataDataReference != null)
							{
								IMaterialPropertyData materialPropertyData = CurrentContext.AsQueryContext.Project.TryBind<IMaterialPropertyData>(stVariable.PropertyDataDataReference);
								if (materialPropertyData != null && materialPropertyData.Variables != null && materialPropertyData.Variables.Count > 0)
								{
									list.Add(materialPropertyData);
									this.SetSelectedSheet(materialPropertyData);
								}
								else
								{
									this.SetSelectedSheet(null);
								}
							}
							else
							{
								this.SetSelectedVariable(null);
							}
							using (LockHelper.SuspendContainerLock(CurrentContext.AsQueryContext, dataReference.Container))
							{
								this.SetTabularData(stVariable.PropertyDataReference, list);
							}
							this.SetSelectedVariable(null);
						}
						return true;
					}
					}
				}
				// Reached when no tag returned. If the detail model has no entity, the grid and
				// the variable are cleared.
				if (DetailModel.Instance(view.Workspace).EntityReference == null)
				{
					this.SetTabularData(null, null);
					this.SetSelectedVariable(null);
				}
			}
			return false;
		}

		/// <summary>
		/// When this object is a LowerMatrixTableModel or a CoefficientTableModel, it is compared
		/// with that type's per-workspace instance; otherwise with EDTableModel's. This way each
		/// model answers only for its own registration.
		/// </summary>
		private bool IsEventInThisWorkspace(UISelectionEvent uiEvent)
		{
			LowerMatrixTableModel lowerMatrixTableModel = this as LowerMatrixTableModel;
			if (lowerMatrixTableModel != null)
			{
				return object.ReferenceEquals(LowerMatrixTableModel.Instance(uiEvent.View.Workspace), this);
			}
			CoefficientTableModel coefficientTableModel = this as CoefficientTableModel;
			if (coefficientTableModel != null)
			{
				return object.ReferenceEquals(CoefficientTableModel.Instance(uiEvent.View.Workspace), this);
			}
			return object.ReferenceEquals(EDTableModel.Instance(uiEvent.View.Workspace), this);
		}

		/// <summary>
		/// Drops both read-only caches and the cached data, then refreshes the observers and the
		/// filter table.
		/// </summary>
		internal void VariableParamerized(IDataVariable var)
		{
			this._varReadOnlyCache.Clear();
			this._sheetReadOnlyCache.Clear();
			base.ClearCacheData(true, true);
			this.TriggerUpdate();
			base.NotifyFilterTableToRefresh();
		}

		/// <summary>
		/// Re-selecting the same experimental-data sheet forces a cache clear and a refresh. Any
		/// other call only stores the sheet.
		/// </summary>
		protected void SetSelectedSheet(IVariableTable propData)
		{
			if (this._selectedSheet != null && this._selectedSheet == propData && Melmedex.EngineeringData.Commands.Util.IsExperimentalData(propData.TypeName))
			{
				base.ClearCacheData(true, true);
				this.TriggerUpdate();
				base.NotifyFilterTableToRefresh();
			}
			this._selectedSheet = propData;
		}

		/// <summary>
		/// Clears the variable when there is no tag, no variable reference or no selected sheet, so
		/// SetSelectedSheet must run first. Tag types other than the four listed leave the current
		/// variable unchanged. Only a dependent variable is selected; anything else clears it.
		/// </summary>
		protected void SetSelectedVariable(SelectionTag selectionTag)
		{
			if (selectionTag == null || selectionTag.VariableDataReference == null || this._selectedSheet == null)
			{
				this.SelectedVariable = null;
				return;
			}
			if (selectionTag.SelectionType != SelectionTag.ESelectionType.DataGraphPlot && selectionTag.SelectionType != SelectionTag.ESelectionType.SourceData && selectionTag.SelectionType != SelectionTag.ESelectionType.VariableSelection && selectionTag.SelectionType != SelectionTag.ESelectionType.HighlightDependent)
			{
				return;
			}
			IDataVariable dataVariable = CurrentContext.AsQueryContext.Project.TryBind<IDataVariable>(selectionTag.VariableDataReference);
			if (dataVariable != null && dataVariable.Dependent)
			{
				this.SelectedVariable = dataVariable;
				return;
			}
			this.SelectedVariable = null;
		}

		/// <summary>
		/// Validity is decided by Util.IsValueCellValid, using the owner material, while a read
		/// lock is held on the variable's container.
		/// </summary>
		protected override bool IsValueCellValid(ISheetInfo sheet, TableCellInfo cell, IVariableInfo varInfo, IVariableDataIter dataItr, int rowIndex)
		{
			DataReference variableDataReference = Addin.GetVariableDataReference(varInfo as IDataVariable);
			bool result;
			using (LockHelper.ContainerReadLock(CurrentContext.AsQueryContext, variableDataReference.Container))
			{
				result = Util.IsValueCellValid(CurrentContext.AsQueryContext, this.OwnerMaterial, sheet as IVariableTable, varInfo as IDataVariable, rowIndex);
			}
			return result;
		}

		/// <summary>
		/// A variable is hidden when there is no property view, when it is "Lateral Strain" under a
		/// frequency selection, or when its "Display" qualifier is "False". When a variable is
		/// selected, only independents the base shows and the selected variable itself stay
		/// visible.
		/// </summary>
		protected override bool IsVariableVisible(ISheetInfo sheet, IVariableInfo var)
		{
			PropertyView propertyView = DetailModel.Instance((this._view == null) ? null : this._view.Workspace).View;
			if (propertyView == null)
			{
				return false;
			}
			SelectionTag singleUISelection = propertyView.GetSingleUISelection<SelectionTag>();
			if (singleUISelection != null && singleUISelection.SelectionType == SelectionTag.ESelectionType.Frequency && var != null && var.Name == "Lateral Strain")
			{
				return false;
			}
			IQualifier byName = QualifierCollHelper.CreateQualifierColl(var.QualifierList).GetByName("Display");
			if (byName != null && byName.Qualification == "False")
			{
				return false;
			}
			bool result;
			if (this._selectedVar == null)
			{
				result = base.IsVariableVisible(sheet, var);
			}
			else
			{
				result = ((!var.Dependent && base.IsVariableVisible(sheet, var)) || object.ReferenceEquals(var, this._selectedVar));
			}
			return result;
		}

		/// <summary>
		/// Offers value filtering only for independent columns of the selected sheet that are not
		/// its primary independent.
		/// </summary>
		public override Melmedex.Utilities.Table.Column.ColumnFilter FilterOption(int columnIndex)
		{
			if (this._selectedSheet == null)
			{
				return Melmedex.Utilities.Table.Column.ColumnFilter.None;
			}
			IDataVariable dataVariable = base.GetVariableInfo(this._selectedSheet, columnIndex) as IDataVariable;
			if (dataVariable == null || dataVariable.Dependent)
			{
				return Melmedex.Utilities.Table.Column.ColumnFilter.None;
			}
			if (object.ReferenceEquals(this._selectedSheet.PrimaryIndependent, dataVariable))
			{
				return Melmedex.Utilities.Table.Column.ColumnFilter.None;
			}
			return Melmedex.Utilities.Table.Column.ColumnFilter.Value;
		}

		/// <summary>
		/// Accepts every value typed into a cell.
		/// </summary>
		protected override bool IsValueAcceptable(ISheetInfo sheet, IVariableInfo varInfo, int index, string value)
		{
			return true;
		}

		/// <summary>
		/// Creates the uncommitted-value store and opens a batch update on a property. A null sheet
		/// uses the current data's property, and does nothing without data. A variable table uses
		/// the current data's property or, if there is none, the owner of that table. Other sheet
		/// types do nothing.
		/// </summary>
		protected override void BeginSetBulkValue(ISheetInfo sheet)
		{
			if (sheet == null)
			{
				if (this._tabularData != null)
				{
					this._uncommittedValues = new Dictionary<IVariableInfo, Dictionary<int, double>>();
					DataReference propertyDataReference = Addin.GetPropertyDataReference((this._tabularData as IMaterialProperty).ID);
					BeginBatchUpdate.InvokeAndWait(CurrentContext.AsCommandContext, propertyDataReference);
					return;
				}
			}
			else if (sheet is IVariableTable)
			{
				this._uncommittedValues = new Dictionary<IVariableInfo, Dictionary<int, double>>();
				if (this._tabularData != null)
				{
					DataReference propertyDataReference2 = Addin.GetPropertyDataReference((this._tabularData as IMaterialProperty).ID);
					BeginBatchUpdate.InvokeAndWait(CurrentContext.AsCommandContext, propertyDataReference2);
					return;
				}
				DataReference propertyDataDataReference = Addin.GetPropertyDataDataReference((sheet as IVariableTable).ID);
				DataReference ownerProperty = Melmedex.EngineeringData.Commands.Util.GetOwnerProperty(CurrentContext.AsQueryContext, propertyDataDataReference);
				BeginBatchUpdate.InvokeAndWait(CurrentContext.AsCommandContext, ownerProperty);
			}
		}

		/// <summary>
		/// Closes the batch on the property chosen by the same rules as BeginSetBulkValue and drops
		/// the uncommitted values. Calls with the same sheet argument therefore pair up.
		/// </summary>
		protected override void EndSetBulkValue(ISheetInfo sheet)
		{
			if (sheet == null)
			{
				if (this._tabularData != null)
				{
					this._uncommittedValues = null;
					DataReference propertyDataReference = Addin.GetPropertyDataReference((this._tabularData as IMaterialProperty).ID);
					EndBatchUpdate.InvokeAndWait(CurrentContext.AsCommandContext, propertyDataReference);
					return;
				}
			}
			else if (sheet is IVariableTable)
			{
				this._uncommittedValues = null;
				if (this._tabularData != null)
				{
					DataReference propertyDataReference2 = Addin.GetPropertyDataReference((this._tabularData as IMaterialProperty).ID);
					EndBatchUpdate.InvokeAndWait(CurrentContext.AsCommandContext, propertyDataReference2);
					return;
				}
				DataReference propertyDataDataReference = Addin.GetPropertyDataDataReference((sheet as IVariableTable).ID);
				DataReference ownerProperty = Melmedex.EngineeringData.Commands.Util.GetOwnerProperty(CurrentContext.AsQueryContext, propertyDataDataReference);
				EndBatchUpdate.InvokeAndWait(CurrentContext.AsCommandContext, ownerProperty);
			}
		}

		/// <summary>
		/// A variable without a data reference shows its own Unit; otherwise the displayed unit is
		/// read under the container lock.
		/// </summary>
		protected override string GetCustomizedUnit(IVariableInfo varInfo)
		{
			IDataVariable dataVariable = varInfo as IDataVariable;
			DataReference variableDataReference = Addin.GetVariableDataReference(dataVariable);
			if (variableDataReference == null)
			{
				return dataVariable.Unit;
			}
			string variableDisplayedUnit;
			using (LockHelper.ContainerReadLock(CurrentContext.AsQueryContext, variableDataReference.Container))
			{
				variableDisplayedUnit = UnitUtil.GetVariableDisplayedUnit(CurrentContext.AsQueryContext, varInfo as IDataVariable);
			}
			return variableDisplayedUnit;
		}

		/// <summary>
		/// Dropping exactly one file while a sheet is selected runs the delimited-data import into
		/// that sheet's property data. The base still processes the drop afterwards.
		/// </summary>
		public override void OnDragDrop(DragEventArgs args, View view, Melmedex.Utilities.Table.Row row, Melmedex.Utilities.Table.Column column)
		{
			if (args.Data.GetFileDropList() != null && args.Data.GetFileDropList().Count == 1 && this._selectedSheet != null)
			{
				view.InvokeOperation("Import Delimited Data ...", delegate
				{
					Melmedex.EngineeringData.GUI.Operations.ImportDelimitedText.DoImport(CurrentContext.AsCommandContext, Addin.GetPropertyDataDataReference(this._selectedSheet), args.Data.GetFileDropList()[0]);
				});
			}
			base.OnDragDrop(args, view, row, column);
		}

		/// <summary>
		/// Accepts any single-file drag while a sheet is selected; other drags are decided by the
		/// base.
		/// </summary>
		public override bool OnDragEnter(DragEventArgs args, View view, Melmedex.Utilities.Table.Row row, Melmedex.Utilities.Table.Column column)
		{
			if (args.Data.GetFileDropList() != null && args.Data.GetFileDropList().Count == 1 && this._selectedSheet != null)
			{
				return true;
			}
			return base.OnDragEnter(args, view, row, column);
		}

		/// <summary>
		/// Shows the copy effect for such a drag. Other drags outside a cell are ignored.
		/// </summary>
		public override void OnDragMove(DragEventArgs args, View view, Melmedex.Utilities.Table.Row row, Melmedex.Utilities.Table.Column column)
		{
			if (args.Data.GetFileDropList() != null && args.Data.GetFileDropList().Count == 1 && this._selectedSheet != null)
			{
				args.Effect = DragDropEffects.Copy;
				return;
			}
			if (row == null || column == null)
			{
				return;
			}
			base.OnDragMove(args, view, row, column);
		}

		/// <summary>
		/// Tells observers to refresh with an UPDATE event.
		/// </summary>
		internal void TriggerUpdate()
		{
			base.NotifyObservers(ViewModelEvent.UPDATE);
		}

		/// <summary>
		/// Acts only on standard engineering-data container events that carry a full command
		/// context from setting a tabular qualifier or from creating or deleting a property-data
		/// variable. When the entity is live property data with a "Field Variable Compatible"
		/// qualifier, the filter table is rebuilt and the caches are cleared.
		/// </summary>
		internal void DoSetupFilterTable(IEvent eventInfo)
		{
			StandardDataEvent standardDataEvent;
			if (!Melmedex.EngineeringData.Commands.Util.IsStandardEventForEDContainer(eventInfo, out standardDataEvent, true))
			{
				return;
			}
			object data = eventInfo.GetData("CommandContext");
			if (data == null)
			{
				return;
			}
			IFullContext context = data as IFullContext;
			if (context == null)
			{
				return;
			}
			IProtectedContext protectedContext = context;
			if (protectedContext.EventManager.Name.Equals("SetTabularDataQualifier") || protectedContext.EventManager.Name.Equals("EngData.CreatePropertyDataVariable") || protectedContext.EventManager.Name.Equals("EngData.DeletePropertyDataVariable"))
			{
				DataReference entity = ((StandardEvent)standardDataEvent).GetData("Entity") as DataReference;
				if (entity != null && entity.IsAlive)
				{
					MaterialPropertyDataClass propertyData = context.Project.TryBind<MaterialPropertyDataClass>(entity);
					if (propertyData != null && ((VariableTable)propertyData).GetQualifierByName("Field Variable Compatible") != null)
					{
						this._varReadOnlyCache.Clear();
						this._sheetReadOnlyCache.Clear();
						this.SetupFilterTable(this._filterTable);
						base.ClearCacheData(true, true);
					}
				}
			}
		}

		/// <summary>
		/// Formats ten message keys in turn, each with one empty argument. Every result is
		/// overwritten by the next, and the last one is returned.
		/// </summary>
		internal static string CaptureDictionaryStrings()
		{
			object[] parameters = new object[]
			{
				""
			};
			string text = string.Empty;
			text = Message.Format("Material Constant C1", parameters);
			text = Message.Format("Material Constant C2", parameters);
			text = Message.Format("Material Constant C3", parameters);
			text = Message.Format("Material Constant C4", parameters);
			text = Message.Format("Material Constant C5", parameters);
			text = Message.Format("Material Constant γ1", parameters);
			text = Message.Format("Material Constant γ2", parameters);
			text = Message.Format("Material Constant γ3", parameters);
			text = Message.Format("Material Constant γ4", parameters);
			return Message.Format("Material Constant γ5", parameters);
		}

		public const string EDTableModelName = "Tabular Data for Engineering Data";

		/// <summary>
		/// Backs SelectedVariable. SetSelectedVariable stores only dependent variables here.
		/// </summary>
		protected IVariableInfo _selectedVar;

		/// <summary>
		/// While it is set, GetAvailableSheets yields only this sheet, and filtering, row creation
		/// and file drops are enabled against it.
		/// </summary>
		protected IVariableTable _selectedSheet;

		/// <summary>
		/// Created in the constructors as an EDFilterTableModel, which InternalEvents casts back
		/// to.
		/// </summary>
		internal TabularDataFilterTableModel _filterTable;

		/// <summary>
		/// Compared with the selection tag's reference in AdjustSavedUIState to decide whether the
		/// remembered cell applies.
		/// </summary>
		private DataReference DataReferenceForSelectedCell;

		private DataReference VariableDataReferenceForSelectedCell;

		private Dictionary<DataReference, Melmedex.UI.Toolkit.Drawing.Point> _selectedTableCells = new Dictionary<DataReference, Melmedex.UI.Toolkit.Drawing.Point>();

		/// <summary>
		/// Cached per-sheet read-only answers, emptied whenever editability may have changed.
		/// </summary>
		protected Dictionary<ISheetInfo, bool> _sheetReadOnlyCache = new Dictionary<ISheetInfo, bool>();

		/// <summary>
		/// Cached per-variable read-only answers, emptied together with the sheet cache.
		/// </summary>
		protected Dictionary<IVariableInfo, bool> _varReadOnlyCache = new Dictionary<IVariableInfo, bool>();

		private DataReference _ownerMaterial;

		/// <summary>
		/// Created by BeginSetBulkValue and set back to null by EndSetBulkValue.
		/// </summary>
		protected Dictionary<IVariableInfo, Dictionary<int, double>> _uncommittedValues;

		/// <summary>
		/// Stays at -1 until a row index has produced a source-key value in CustomizeDataCell.
		/// </summary>
		private int _prevRowIndex = -1;
	}
}
