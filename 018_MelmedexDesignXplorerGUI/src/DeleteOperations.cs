/*
 * Provides four context-menu Delete operations for the DesignXplorer views. Each one pairs an
 * Invoke, which gathers the selected items and runs the matching delete commands, with a
 * GuiItemCallBack, which decides whether the entry is shown and enabled. DeleteLevel removes sheet
 * rows of a SixSigma model table, or levels of the input parameter picked in the outline.
 * DeleteOutlineNode removes tree entities such as charts, goodness-of-fit entries, optimization
 * criteria, parameter relationships and response points, and DeleteTableEntityCell removes
 * criteria and relationships picked as table cells. DeleteTablePoint removes design, verification,
 * response and custom candidate points. Every callback returns at once when the entry is already
 * hidden, so it can only narrow visibility, and deletions run through InvokeAndWait calls one
 * group at a time.
 */
namespace Melmedex.DesignXplorer.GUI
{
	using Melmedex.UI.Attributes;
	using Melmedex.UI;
	using Melmedex.UI.Interfaces;
	using static Melmedex.UI.Views.TableModel;
	using Coordinate = Melmedex.UI.Views.TableModel.Coordinate;
	using System;
	using System.Collections.Generic;
	using Melmedex.Core.DataModel;
	using Melmedex.Core.DataModel.ProjectSystem;
	using Melmedex.Core.Commands;
	using Melmedex.DesignXplorer.DataModel;
	using Melmedex.UI.Views;
	using Melmedex.DesignXplorer.Commands;
	using System.Collections.ObjectModel;
	using System.Linq;
	using Melmedex.Utilities;
	using Melviren.ParameterManager.Unmanaged;
	
    /// <summary>
    /// Delete entry for tabular views whose selection is made of table coordinates. It applies
    /// either to sheet rows of a SixSigma model table or to the levels of the input parameter
    /// selected in the outline.
    /// </summary>
    [ApplicableView("TabularDataView")]
    [GuiOperation("Delete", ImageName = "delete")]
    [ContextMenuEntry(Priority = 13.5F)]
    [ToggleVisibility(typeof(Coordinate))]
    [Visibility(AttributeOptions.Always)]
	public class DeleteLevel : IGuiOperation, IGuiOperationContainer
	{
		/// <summary>
		/// Chooses its path from the meta model type and the outline selection: a SixSigma table
		/// deletes whole sheet rows, and an input parameter in the outline deletes levels. Any
		/// other table does nothing.
		/// </summary>
		public void Invoke(GuiOperationContext context)
		{
            // Checks
            TabularView tv = context.View as TabularView;
            if (tv == null)
                return;
            DXTableModel tableModel = tv.TableModel as DXTableModel;
            // A table without a meta model, or a read-only one, loses no rows, so the method ends
            // without effect.
            if (tableModel.MetaModel == null || tableModel.ReadOnly)
                return;
            if (tableModel.MetaModel.Type == "SixSigmaModel")
            {
                // SixSigma data should be dealt with as table data.
                Dictionary<DataReference, List<int>> sheetRowToDelete = new Dictionary<DataReference, List<int>>();
                // Builds a map from each sheet entity to the distinct deletable row indexes picked
                // in it, so several selected cells in one row give a single entry; e.g. cells at
                // rows 2, 2 and 5 of one sheet yield [2, 5].
                foreach (Coordinate coord in tv.GetSelection<Coordinate>().Items)
                {
                    DXCellTag tag = coord.GetTag<DXCellTag>();
                    if (tag != null)
                    {
                        DataReference sheetEntity = tag.SheetEntity;
                        if (sheetEntity != null)
                        {
                            // Only take into account the entities that can really be deleted.
                            if (tableModel.AllowRemoveRow(tag.Sheet, tag.SheetRowIndex))
                            {
                                // Add the current row if not already in the list
                                List<int> sheetRows;
                                if (sheetRowToDelete.TryGetValue(sheetEntity, out sheetRows))
                                {
                                    if (!sheetRows.Contains(tag.SheetRowIndex))
                                        sheetRows.Add(tag.SheetRowIndex);
                                }
                                else
                                {
                                    sheetRows = new List<int>();
                                    sheetRows.Add(tag.SheetRowIndex);
                                    sheetRowToDelete.Add(sheetEntity, sheetRows);
                                }
                            }
                        }
                    }
                }
                if (sheetRowToDelete.Count > 0)
                {
                    foreach (KeyValuePair<DataReference, List<int>> pair in sheetRowToDelete)
                    {
                        // One row-deletion command runs per sheet, each given all of that sheet's
                        // selected row indexes at once.
                        DeleteParametricTableRowInvoker.InvokeAndWait(context.CommandContext, pair.Key, pair.Value);
                    }
                }
            }
            else if (tableModel.OutlineSelectedEntity != null &&
                    tableModel.OutlineSelectedEntity.Type == "InputParameter")
            {
                // The parameter is overwritten by every tagged cell, including cells whose row may
                // not be removed, so the last tagged cell of the selection decides it. Row indexes
                // go into a set, so repeats collapse.
                DataReference parameter = null;
                HashSet<int> levelRowsToDelete = new HashSet<int>();
                foreach (Coordinate coord in tv.GetSelection<Coordinate>().Items)
                {
                    DXCellTag tag = coord.GetTag<DXCellTag>();
                    if (tag != null)
                    {
                        parameter = tag.SheetEntity;
                        // Only take into account the entities that can really be deleted.
                        if (tableModel.AllowRemoveRow(tag.Sheet, tag.SheetRowIndex))
                            levelRowsToDelete.Add(tag.SheetRowIndex);
                    }
                }
                // Proceeds only if at least one removable row was found and some tagged cell
                // supplied a parameter.
                if (levelRowsToDelete.Count > 0 && parameter != null)
                {
                    // Binding can give null; a null result skips both typed branches and reaches
                    // the plain level deletion at the end.
                    InputParameterDataObject param = context.Project.TryBind<InputParameterDataObject>(parameter);
                    
                    string[] inputPropertyPaths;
                    // Discrete levels are deleted as entities after the change to NumberOfLevels
                    // is confirmed; if the confirmation returns false, the method ends without
                    // deleting anything.
                    if (param != null && param.Nature == InputParameterDataObject.enumParameterNature.Discrete)
                    {
                        inputPropertyPaths = new string[] { "NumberOfLevels" };
                        if (Addin.ParameterChangeIsConfirmed(context.CommandContext, parameter, new ReadOnlyCollection<string>(inputPropertyPaths)))
                        {
                            List<DataReference> levelsToDelete = new List<DataReference>(levelRowsToDelete.Count);
                            
                            // Each selected row index is used directly as a position in
                            // DiscreteLevels; e.g. rows {0, 2} pick the first and third level.
                            foreach (int row in levelRowsToDelete)
                            {
                                levelsToDelete.Add(param.DiscreteLevels[row]);
                            }
                            
                            DeleteDiscreteLevelsCommand.InvokeAndWait(context.CommandContext, parameter, levelsToDelete);
                            return;
                        }
                    }
                    else if (param != null && param.IsContinuousUsingLevels && !param.Enabled)
                    {
                        // For a disabled continuous parameter using levels, the initial value and
                        // the index of the closest manufacturable level are read together while
                        // holding Addin.Locker.
                        int closestManufacturableIndex = 0;
                        double nonManufacturableValue;
                        lock (Melmedex.DesignXplorer.Commands.Addin.Locker)
                        {
                            nonManufacturableValue =
                                UnmanagedParameterHelper.GetInitialValueForContinuousInputParameter(param.AdaptedObject);
                            param.FindClosestManufacturableValue(nonManufacturableValue, out closestManufacturableIndex);
                        }
                        
                        // Only deleting the level closest to the initial value requires confirming
                        // a ConstantValue change. With closest index 3 and rows {1, 3},
                        // confirmation is asked and a refusal deletes nothing; with rows {1, 2},
                        // the levels go at once.
                        if (levelRowsToDelete.Contains(closestManufacturableIndex))
                        {
                            inputPropertyPaths = new string[] { "ConstantValue" };
                            if (Addin.ParameterChangeIsConfirmed(context.CommandContext, parameter, new ReadOnlyCollection<string>(inputPropertyPaths)))
                            {
                                DeleteParameterLevelsCommand.InvokeAndWait(context.CommandContext, parameter, levelRowsToDelete);
                                return;
                            }
                        }
                        else
                        {
                            DeleteParameterLevelsCommand.InvokeAndWait(context.CommandContext, parameter, levelRowsToDelete);
                            return;
                        }
                    }
                    else
                    {
                        // Covers continuous parameters that are enabled, parameters not using
                        // levels, and a parameter that failed to bind.
                        DeleteParameterLevelsCommand.InvokeAndWait(context.CommandContext, parameter, levelRowsToDelete);
                    }
                }
            }
        }

        /// <summary>
        /// Shows the entry only if at least one deletable row is found and, for a parameter, enough
        /// levels would remain afterward.
        /// </summary>
        public void GuiItemCallBack(GuiInformationContext context)
		{
            if (!context.Visible)
				return;
			// From here on, every early return leaves the entry hidden.
			context.Visible = false;
			
            // Checks
            TabularView tv = context.View as TabularView;
			if (tv == null) 
				return;
			DXTableModel tableModel = tv.TableModel as DXTableModel;

			if (tableModel == null || tableModel.MetaModel == null || tableModel.ReadOnly)
				return;

			// Stays zero unless a deletable row is found; the final check turns a positive count
			// into visibility.
			int levelsToDeleteCount = 0;
			
			if (tableModel.MetaModel.Type == "SixSigmaModel")
			{
				// SixSigma data should be dealt with as table data.
				Dictionary<DataReference, List<int>> sheetRowToDelete = new Dictionary<DataReference, List<int>>();
				foreach (Coordinate coord in tv.GetSelection<Coordinate>().Items)
				{
					DXCellTag tag = coord.GetTag<DXCellTag>();
					if (tag != null)
					{
						DataReference sheetEntity = tag.SheetEntity;
						if (sheetEntity != null)
						{
							// Only take into account the entities that can really be deleted.
							if (tableModel.AllowRemoveRow(tag.Sheet, tag.SheetRowIndex))
							{
								// Add the current row if not already in the list
								List<int> sheetRows;
								if (sheetRowToDelete.TryGetValue(sheetEntity, out sheetRows))
								{
									if (sheetRows.Contains(tag.SheetRowIndex))
										continue;
									
									sheetRows.Add(tag.SheetRowIndex);
									// A new row added to an already seen sheet always makes the
									// count positive, so the loop stops there.
									levelsToDeleteCount = sheetRows.Count;
									if (levelsToDeleteCount > 0)
										break;
								
								}
								else
								{
									sheetRows = new List<int>();
									sheetRows.Add(tag.SheetRowIndex);
									sheetRowToDelete.Add(sheetEntity, sheetRows);
									// The first deletable row of a sheet already sets a positive
									// count, which is enough to show the entry; the loop only
									// continues in search of a break.
									levelsToDeleteCount = 1;
								}
							}
						}
					}
				}
			}
			else if (tableModel.OutlineSelectedEntity != null &&
				tableModel.TabularDataProvider == tableModel.OutlineSelectedEntity &&
				tableModel.OutlineSelectedEntity.Type == "InputParameter")
			{
				// Reached only when the table's data provider is the very input parameter selected
				// in the outline.
				DataReference parameter = tableModel.OutlineSelectedEntity;
				// Only discrete and continuous parameters can have their levels deleted.
				// Ignore them otherwise.
				InputParameterDataObject param = context.QueryContext.Project.TryBind<InputParameterDataObject>(parameter);
				// An unbound parameter leaves the entry hidden.
				if (param == null)
					return;
				int nbExistingLevels = param.NumberOfLevels;
				// A discrete parameter needs more than one level, and a continuous one using
				// levels more than two, before any level can go. Any other parameter keeps the
				// count at zero and the entry hidden.
				if ((param.IsDiscrete && nbExistingLevels > 1) ||
					(param.IsContinuousUsingLevels && nbExistingLevels > 2))
				{
					// Holds the distinct deletable row indexes; the count follows the list size
					// after each addition.
					List<int> levelRowsToDelete = new List<int>();
					foreach (Coordinate coord in tv.GetSelection<Coordinate>().Items)
					{
						DXCellTag tag = coord.GetTag<DXCellTag>();
						if (tag != null)
						{
							// Only take into account the entities that can really be deleted.
							if (tableModel.AllowRemoveRow(tag.Sheet, tag.SheetRowIndex) && 
								!levelRowsToDelete.Contains(tag.SheetRowIndex))
							{
								levelRowsToDelete.Add(tag.SheetRowIndex);
								levelsToDeleteCount = levelRowsToDelete.Count;
							}
						}
					}
					
					// The levels left must stay at least 1 for discrete and 2 for continuous. A
					// discrete parameter with 3 levels and 3 rows selected leaves 0 and stays
					// hidden, while 2 rows leave 1 and show it; a continuous one with 4 levels and
					// 3 rows leaves 1 and stays hidden.
					int nbLevels = nbExistingLevels - levelsToDeleteCount;
					if (param.IsDiscrete && nbLevels < 1 ||
						param.IsContinuousUsingLevels && nbLevels < 2)
					{
						return;
					}
				}
			}

			// Are there any deletable sheet entities ?
			if (levelsToDeleteCount > 0)
			    context.Visible = true;
		}
	}

    /// <summary>
    /// Delete entry for the outline tree, applied to selected tree node tags and allowing nested
    /// operations.
    /// </summary>
    [ApplicableView("Data")]
    [GuiOperation("Delete", ImageName = "delete", AllowNestedOperations = true)]
    [ContextMenuEntry(Priority = 13.5F, IsDefault = false)]
    [ToggleVisibility(typeof(IDXTreeNodeTag))]
    [Visibility(AttributeOptions.Always)]
    public class DeleteOutlineNode : IGuiOperation, IGuiOperationContainer
    {
		/// <summary>
		/// Deletes the outline entities behind the selected nodes, grouped by kind. Each group goes
		/// to its own command and is then removed from the list, so an entity is handled by one
		/// command only.
		/// </summary>
		public void Invoke(GuiOperationContext context)
		{
			List<IDXTreeNodeTag> tags = context.View.GetSelection<IDXTreeNodeTag>().Items;
			
			if (tags.Count > 0)
			{
				List<DataReference> datas = new List<DataReference>(tags.Count);
				// Nodes without an outline entity are dropped before grouping.
				datas.AddRange(tags.Where(tag => tag.HasOutlineEntity()).Select(tag => tag.GetOutlineEntity()));
					
				List<DataReference> dRefsOfType;
				// The chart test queries the project, so it runs under a read lock on the selected
				// model's container and its evaluation container. The lock ends before any delete
				// command runs.
				using (context.CommandContext.MultiContainerReadLock(
					Addin.SelectedModel(context.Workspace).Container, 
					Melmedex.DesignXplorer.Commands.Addin.GetEvaluationContainerReference(context.CommandContext, Addin.SelectedModel(context.Workspace).Container.Name)))
				{
					// Charts are matched by implemented type rather than by Type name, so any
					// chart kind is caught, and they are handled first.
					dRefsOfType = datas.FindAll(dref => context.CommandContext.Project.Implements<BaseChartDataObject>(dref));
				}
				if (dRefsOfType.Count > 0)
				{
					DeleteChartCommand.InvokeAndWait(context.CommandContext,
						Addin.SelectedModel(context.Workspace), dRefsOfType);
					foreach (DataReference d in dRefsOfType)
						datas.Remove(d);
				}
					
				dRefsOfType = datas.FindAll(dref => dref.Type == "GoodnessOfFit");
				if (dRefsOfType.Count > 0)
				{
					DeleteGoodnessOfFitCommand.InvokeAndWait(context.CommandContext,
						Addin.SelectedModel(context.Workspace), dRefsOfType);
					foreach (DataReference d in dRefsOfType)
						datas.Remove(d);
				}
					
				dRefsOfType = datas.FindAll(dref => dref.Type == "OptimizationCriterion");
				if (dRefsOfType.Count > 0)
				{
					DeleteOptimizationCriteriaInvoker.InvokeAndWait(context.CommandContext,
						Addin.SelectedModel(context.Workspace), dRefsOfType);
					foreach (DataReference d in dRefsOfType)
						datas.Remove(d);
				}
					
				dRefsOfType = datas.FindAll(dref => dref.Type == "ParameterRelationship");
				if (dRefsOfType.Count > 0)
				{
					DeleteParameterRelationshipsInvoker.InvokeAndWait(context.CommandContext,
						Addin.SelectedModel(context.Workspace), dRefsOfType);
					foreach (DataReference d in dRefsOfType)
						datas.Remove(d);
				}
			   
				// Response points are recognized by a helper predicate and handled last, so
				// nothing is removed from the list afterward.
				dRefsOfType = datas.FindAll(ResponsePointDataObject.IsResponsePointDataRef);
				if (dRefsOfType.Count > 0)
				{
					DeleteResponsePointCommand.InvokeAndWait(context.CommandContext,
						Addin.SelectedModel(context.Workspace), dRefsOfType);
				}
			}
		}

        /// <summary>
        /// Hides the entry when no model is selected, or when no counted item is deletable; a
        /// single non-deletable item only disables it.
        /// </summary>
        public void GuiItemCallBack(GuiInformationContext context)
		{
			if (!context.Visible)
				return;
			if (Addin.SelectedModel(context.Workspace) == null)
			{
				context.Visible = false;
				return;
			}
			using (context.QueryContext.MultiContainerReadLock(
				Addin.SelectedModel(context.Workspace).Container, 
				Melmedex.DesignXplorer.Commands.Addin.GetEvaluationContainerReference(context.QueryContext, Addin.SelectedModel(context.Workspace).Container.Name)))
			{
				// Coordinates are skipped. Every other item is counted, and any item that is not a
				// tree node tag, or cannot be deleted, counts as disabled.
				int disabledCount = 0;
				int visibleCount = 0;
				foreach (object item in context.View.GetSelection<object>().Items)
				{
					if (!(item is Coordinate))
					{
						visibleCount++;
						IDXTreeNodeTag tag = item as IDXTreeNodeTag;
						if (tag != null)
						{
							if (!tag.CanBeDeleted)
							{
								disabledCount++;
								context.Enabled = false;
							}
						}
						else
						{
							disabledCount++;
							context.Enabled = false;
						}
					}
				}
				
				// An empty count gives 0 and 0, so the entry is hidden too; e.g. 3 items with 1
				// non-deletable stay visible but disabled.
				if (visibleCount == disabledCount)
				{
					context.Visible = false;
				}
			}
		}
	}

    /// <summary>
    /// Delete entry for table cells tagged with an entity, acting only on optimization criteria and
    /// parameter relationships.
    /// </summary>
    [ApplicableView("TabularDataView")]
    [GuiOperation("Delete", ImageName = "delete", AllowNestedOperations = true)]
    [ContextMenuEntry(Priority = 13.5F, IsDefault = false)]
    [ToggleVisibility(typeof(EntityCellTag))]
    [Visibility(AttributeOptions.Always)]
    public class DeleteTableEntityCell : IGuiOperation, IGuiOperationContainer
    {
		/// <summary>
		/// Gathers the non-null entities of the selected cells and deletes criteria first, then
		/// relationships, each through its own invoker. No project lock is taken here.
		/// </summary>
		public void Invoke(GuiOperationContext context)
		{
			List<EntityCellTag> tags = context.View.GetSelection<EntityCellTag>().Items;
			
			if (tags.Count > 0)
			{
				List<DataReference> datas = new List<DataReference>(tags.Count);
				datas.AddRange(tags.Where(tag => tag.Entity != null).Select(tag => tag.Entity));
					
					List<DataReference> dRefsOfType = datas.FindAll(dref => dref.Type == "OptimizationCriterion");
					if (dRefsOfType.Count > 0)
					{
						DeleteOptimizationCriteriaInvoker.InvokeAndWait(context.CommandContext,
							Addin.SelectedModel(context.Workspace), dRefsOfType);
						foreach (DataReference d in dRefsOfType)
							datas.Remove(d);
					}
					
					dRefsOfType = datas.FindAll(dref => dref.Type == "ParameterRelationship");
					if (dRefsOfType.Count > 0)
					{
						DeleteParameterRelationshipsInvoker.InvokeAndWait(context.CommandContext,
							Addin.SelectedModel(context.Workspace), dRefsOfType);
					}
			}
		}
		
		/// <summary>
		/// Uses the same counting as for outline nodes, but over entity cells: a cell whose entity
		/// is neither an optimization criterion nor a parameter relationship disables the entry.
		/// </summary>
		public void GuiItemCallBack(GuiInformationContext context)
		{
			if (!context.Visible)
				return;
			if (Addin.SelectedModel(context.Workspace) == null)
			{
				context.Visible = false;
				return;
			}
			using (context.QueryContext.MultiContainerReadLock(
				Addin.SelectedModel(context.Workspace).Container, 
				Melmedex.DesignXplorer.Commands.Addin.GetEvaluationContainerReference(context.QueryContext, Addin.SelectedModel(context.Workspace).Container.Name)))
			{
				int disabledCount = 0;
				int visibleCount = 0;
				foreach (EntityCellTag item in context.View.GetSelection<EntityCellTag>().Items)
				{
					// A cell with no entity is counted but never marked disabled, so such a cell
					// alone keeps the entry visible.
					visibleCount++;
					if (item != null && item.Entity != null)
					{
						if (item.Entity.Type != "OptimizationCriterion" && item.Entity.Type != "ParameterRelationship")
                        {
                            disabledCount++;
							context.Enabled = false;
                        }
					}
				}
				
				// An empty selection gives 0 and 0, which hides the entry.
				if (visibleCount == disabledCount)
				{
					context.Visible = false;
				}
			}
		}
	}
	
    /// <summary>
    /// Delete entry for point rows in tabular views: design, verification and response points of a
    /// DX table, and custom candidate points of a candidates table.
    /// </summary>
    [ApplicableView("TabularDataView")]
    [GuiOperation("Delete", ImageName = "delete")]
    [ContextMenuEntry(Priority = 13.5F, IsDefault = false)]
    [ToggleVisibility(typeof(Coordinate))]
    [Visibility(AttributeOptions.Always)]
    public class DeleteTablePoint : IGuiOperation, IGuiOperationContainer
    {
		/// <summary>
		/// Runs two independent blocks keyed on the table model type. A DX table model deletes
		/// response points and then sheet rows; a candidates table model deletes custom candidate
		/// points.
		/// </summary>
		public void Invoke(GuiOperationContext context)
		{
            // Checks
            TabularView tv = context.View as TabularView;
            if (tv == null)
                return;
            DXTableModel tableModel = tv.TableModel as DXTableModel;
            if (tableModel != null)
            {
                // Response points take a special not that should not be emulated by ParametricTable like things are
                List<DataReference> deletedResponsePoints = new List<DataReference>();
                // Only the first selected coordinate of each table row is inspected, so a row with
                // several selected cells is gathered once.
                HashSet<int> visitedRows = new HashSet<int>(); 
                foreach (Coordinate coord in tv.GetSelection<Coordinate>().Items)
                {
                    if (visitedRows.Add(coord.Row))
                    {
                        DXCellTag tag = coord.GetTag<DXCellTag>();
                        if (tag != null && (tag.RowEntity != null))
                        {
                            // Response points are found through the row entity's type and go to
                            // their own command rather than to the sheet row deletion below.
                            if (tag.RowEntity.DataIdentifier.Type == "ResponsePoint")
                                deletedResponsePoints.Add(tag.RowEntity);
                        }
                    }
                }
                if (deletedResponsePoints.Count > 0)
                    DeleteResponsePointCommand.InvokeAndWait(context.CommandContext,
                                Addin.SelectedModel(context.Workspace), deletedResponsePoints);

                // A second pass over the selection groups rows of design or verification point
                // sheets that the model allows to remove. Rows are grouped by sheet and kept
                // distinct per row index.
                Dictionary<DataReference, List<int>> sheetRowToDelete = new Dictionary<DataReference, List<int>>();
                foreach (Coordinate coord in tv.GetSelection<Coordinate>().Items)
                {
                    DXCellTag tag = coord.GetTag<DXCellTag>();
                    if (tag != null)
                    {
                        DataReference sheetEntity = tag.SheetEntity;
                        if (sheetEntity != null)
                        {
                            // Only take into account the entities that can really be deleted.
                            // that is design/verification points
                            if ((sheetEntity.DataIdentifier.BaseName == "DesignPoints" ||
                                sheetEntity.DataIdentifier.BaseName == "VerificationPoints") && 
                                tableModel.AllowRemoveRow(tag.Sheet, tag.SheetRowIndex))
                            {
                                // Add the current row if not already in the list
                                List<int> sheetRows;
                                if (sheetRowToDelete.TryGetValue(sheetEntity, out sheetRows))
                                {
                                    if (!sheetRows.Contains(tag.SheetRowIndex))
                                        sheetRows.Add(tag.SheetRowIndex);
                                }
                                else
                                {
                                    sheetRows = new List<int>();
                                    sheetRows.Add(tag.SheetRowIndex);
                                    sheetRowToDelete.Add(sheetEntity, sheetRows);
                                }
                            }
                        }
                    }
                }
                if (sheetRowToDelete.Count > 0)
                {
                    foreach (KeyValuePair<DataReference, List<int>> pair in sheetRowToDelete)
                    {
                        // One row deletion runs per sheet, with all of that sheet's gathered
                        // indexes.
                        DeleteParametricTableRowInvoker.InvokeAndWait(context.CommandContext, pair.Key, pair.Value);
                    }
                }
            }
            {
                // Runs regardless of the block above and tests the same table model for the
                // candidates type.
                CandidatesTableModel candidatesTableModel = tv.TableModel as CandidatesTableModel;
                if (candidatesTableModel != null)
                {
                    List<DataReference> deletedCandidatePoints = new List<DataReference>();
                    foreach (Coordinate coord in tv.GetSelection<Coordinate>().Items)
                    {
                        DXPointTag tag = coord.GetTag<DXPointTag>();
                        // Only custom candidate points qualify, each added once even if several of
                        // its cells are selected; the deletion is tied to the candidates table's
                        // meta model.
                        if (tag != null && 
                            tag.Point.Type == "CustomCandidatePoint" &&
                            !deletedCandidatePoints.Contains(tag.Point))
                        {
                            deletedCandidatePoints.Add(tag.Point);
                        }
                    }
                    
                    if (deletedCandidatePoints.Count > 0)
                    {
                        DeleteCustomCandidatePointsCommand.InvokeAndWait(context.CommandContext,
                            candidatesTableModel.MetaModel, deletedCandidatePoints);
                    }
                }
            }
		}

        public void GuiItemCallBack(GuiInformationContext context)
        {
            if (!context.Visible)
                return;
            // Starts hidden. A selection source on row 0 or above the data rows keeps it hidden;
            // otherwise any qualifying row shows the entry and any other row disables it.
            context.Visible = false;
            // Design points special checks:
            // Do not display commands until the selection is not
            // on data row
            if (context.Source is Melmedex.UI.Views.TableModel.Coordinate &&
                (context.Source as Melmedex.UI.Views.TableModel.Coordinate).Row <= 0)
                return;

            // Checks
            TabularView tv = context.View as TabularView;
            if (tv == null)
                return;
            DXTableModel tableModel = tv.TableModel as DXTableModel;
            // A read-only DX table skips this block, so it cannot show the entry.
            if (tableModel != null && !tableModel.ReadOnly)
            {
                HashSet<int> visitedRows = new HashSet<int>();
                foreach (Coordinate coord in tv.GetSelection<Coordinate>().Items)
                {
                    // Checks the first coordinate of each row. Rows of design, verification or
                    // response point sheets that may be removed make the entry visible.
                    if (visitedRows.Add(coord.Row))
                    {
                        DXCellTag tag = coord.GetTag<DXCellTag>();
                        if (tag != null)
                        {
                            DataReference sheetEntity = tag.SheetEntity;
                            if (sheetEntity != null)
                            {
                                // Only design/verification/response points are taken into account
                                if ((sheetEntity.DataIdentifier.BaseName == "DesignPoints" ||
                                    sheetEntity.DataIdentifier.BaseName == "VerificationPoints" ||
                                    sheetEntity.DataIdentifier.BaseName == "ResponsePoints") &&
                                    tableModel.AllowRemoveRow(tag.Sheet, tag.SheetRowIndex))
                                {
                                    context.Visible = true;
                                }
                                else
                                {
                                    // A non-qualifying row disables the entry. Once the entry is
                                    // already visible, the method returns and skips the candidates
                                    // check; before that, the loop goes on and a later qualifying
                                    // row can still show it, disabled.
                                    context.Enabled = false;
                                    if (context.Visible) return;
                                }
                            }
                        }
                    }
                }
            }
            {
                CandidatesTableModel candidatesTableModel = tv.TableModel as CandidatesTableModel;
                if (candidatesTableModel != null)
                {
                    HashSet<int> visitedRows = new HashSet<int>();
                    foreach (Coordinate coord in tv.GetSelection<Coordinate>().Items)
                    {
                        if (visitedRows.Add(coord.Row))
                        {
                            DXPointTag tag = coord.GetTag<DXPointTag>();
                            if (tag != null)
                            {
                                // Candidate tables follow the same rule: custom candidate points
                                // show the entry, other points disable it, and the loop stops once
                                // the entry is visible and disabled.
                                if (tag.Point.Type == "CustomCandidatePoint")
                                {
                                    context.Visible = true;
                                }
                                else
                                {
                                    context.Enabled = false;
                                    if (context.Visible) break;
                                }
                            }
                        }
                    }
                }
            }
        }
	}
}
