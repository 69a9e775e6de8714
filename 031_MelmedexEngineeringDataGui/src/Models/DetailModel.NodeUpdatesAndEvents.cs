/*
 * Keeps the detail tree-table in step with the engineering data it shows. UpdateNode resolves each
 * node's tag to a data reference and, under a container read lock, picks its icon and name. The
 * event handlers filter entity and add-in events, update the shared state (EntityReference,
 * _selectedCell, _isReadOnly, _specSuppression) and then request a refresh through TriggerUpdate,
 * NotifyObservers or TriggerCellChange. CreateAppendixCells builds the extra columns for a row
 * according to its selection type. SetValueCell routes an edited value to the setter for that
 * type.
 */
using System.Collections.Generic;
using System.Globalization;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Events;

using Melmedex.UI.Toolkit;
using Melmedex.UI.Views;

using Melmedex.EngineeringData.Commands;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Utilities;
using Melmedex.EngineeringData.Utilities.Locking;

using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Material;

namespace Melmedex.EngineeringData.Gui.Models
{
    /// <summary>
    /// Model class for PropertyGroupView.
    /// </summary>
    public partial class DetailModel : TreeTableModel
    {
        #region public method

        /// <summary>
        /// Update node.
        /// </summary>
        /// <param name="node">output package of data node.</param>
        public override void UpdateNode(ref TreeNodeInfo node)
        {
            // A node's tag may hold a plain DataReference or a SelectionTag, so both casts are
            // tried. When the tag is a SelectionTag, the switch below replaces dataReference with
            // the reference that matches its selection type.
            DataReference dataReference = node.Tag as DataReference;
            SelectionTag tag = node.Tag as SelectionTag;
            if (tag != null)
            {
                SelectionTag.ESelectionType m_type = tag.SelectionType;
                // Selection types not listed here keep the result of the DataReference cast from
                // above, and a null result makes the method return at the null check.
                switch (m_type)
                {
                    case SelectionTag.ESelectionType.Property:
                    case SelectionTag.ESelectionType.PropertyDataTwo:
                    case SelectionTag.ESelectionType.PropertyGroup:
                    case SelectionTag.ESelectionType.DependentData:
                        dataReference = tag.PropertyDataReference;
                        break;
                    case SelectionTag.ESelectionType.PropertyDataOne:
                        dataReference = tag.PropertyDataDataReference;
                        break;
                    case SelectionTag.ESelectionType.FitType:
                    case SelectionTag.ESelectionType.FittedIndependentData:
                        dataReference = tag.CurveFitRegistry.CurveFittedDataReference;
                        break;
                    default:
                        break;
                }
            }

            // Nodes without a resolvable reference keep their current icon and text.
            if (dataReference == null)
            {
                return;
            }
            // If the referenced entity is no longer alive, the node's tag is cleared and no icon
            // or text is computed for it.
            if (!dataReference.IsAlive)
            {
                node.Tag = null;
                return;
            }

            // One query context is used for both the read lock and the suspensions nested inside
            // it, so each SuspendLocks acts on the same lock the outer using took.
            IQueryContext context = CurrentContext.AsQueryContext;

            // The container read lock is held across the whole type switch, so every Bind and
            // state query below runs while it is held, except inside the SuspendLocks blocks.
            using (LockHelper.ContainerReadLock(context, dataReference.Container))
            {
                switch (dataReference.Type)
                {
                    case "Material":
                        // The state query runs as a command with the context's locks suspended;
                        // the outer read lock takes effect again when this inner using block ends.
                        using (LockHelper.SuspendLocks(context))
                        {
                            EnumState state = GetMaterialState.InvokeAndWait(CurrentContext.AsQueryContext, dataReference);

                            // An incomplete material gets the material icon with the attention
                            // marker merged over it. If the attention image cannot be found, the
                            // plain image is still assigned through node.Image instead of by name.
                            if (state != EnumState.Complete)
                            {
                                Image materialImage = Addin.Images["Material24x16"];
                                Image attentionImg = Addin.Images["AttentionRequired24x16"];
                                if (attentionImg != null)
                                {
                                    materialImage = Image.CreateMergedImage(materialImage, attentionImg);
                                }
                                node.Image = materialImage;
                            }
                            else
                            {
                                node.NodeImage = "Material24x16";
                            }
                        }

                        IMaterial m = CurrentContext.AsQueryContext.Project.Bind<IMaterial>(dataReference);
                        // The display text is written only when the bound material's name differs
                        // from the node's current text.
                        if (node.DisplayText != m.DisplayName)
                        {
                            node.DisplayText = m.DisplayName;
                        }
                        break;

                    // Property nodes are flagged from their property data, and validating that
                    // data needs the owning material.
                    case "MaterialProperty":
                        DataReference owningMaterialReference = Melmedex.EngineeringData.Commands.Util.GetOwnerMaterial(CurrentContext.AsQueryContext, dataReference);
                        // If no owning material is found, the node's tag is cleared and its icon
                        // is left unchanged.
                        if (owningMaterialReference == null)
                        {
                            node.Tag = null;
                            break;
                        }
                        IMaterialProperty materialProperty = CurrentContext.AsQueryContext.Project.Bind<IMaterialProperty>(dataReference);
                        // With a SelectionTag, only the data whose definition method and behavior
                        // both match the tag are considered. With a plain DataReference tag (tag
                        // is null), every property data is considered.
                        foreach (IMaterialPropertyData materialPropertyData in materialProperty.MaterialPropertyDatas)
                        {
                            if (tag != null &&
                                (tag.DefinitionMethod != materialPropertyData.DefinitionMethod ||
                                 tag.Behavior != materialPropertyData.Behavior))
                            {
                                continue;
                            }

                            // The collection icon replaces the single-data icon whenever the
                            // property has more than one data. For example, a property with two
                            // data sets shows PropertyDataColl24x16 even if only one of them
                            // matches the tag.
                            Image propertyImage = Addin.Images["MaterialPropertyData24x16"];
                            if (materialProperty.MaterialPropertyDatas.Count > 1)
                            {
                                propertyImage = Addin.Images["PropertyDataColl24x16"];
                            }
                            // As with materials, the validation command runs with the read lock
                            // suspended.
                            using (LockHelper.SuspendLocks(context))
                            {
                                // Data needs attention when it is under-defined and not
                                // suppressed, or when validation against the owning material
                                // fails. The first flagged data stops the loop, so its attention
                                // icon stays. Valid data only assigns the plain icon, so later
                                // data can still replace it.
                                if ((materialPropertyData.IsUnderDefined && !materialPropertyData.Suppressed) ||
                                    (owningMaterialReference != null &&
                                     !ValidateMaterialPropertyData.InvokeAndWait(
                                         CurrentContext.AsCommandContext,
                                         Melmedex.EngineeringData.DataModel.Addin.GetPropertyDataDataReference((IVariableTable)materialPropertyData),
                                         owningMaterialReference)))
                                {
                                    Image attentionImg = Addin.Images["AttentionRequired24x16"];
                                    if (attentionImg != null)
                                    {
                                        propertyImage = Image.CreateMergedImage(propertyImage, attentionImg);
                                    }
                                    node.Image = propertyImage;
                                    break;
                                }
                                else
                                {
                                    node.Image = propertyImage;
                                }
                            }
                        }
                        break;

                    // Handles a single property data with the same attention rule as above. Here
                    // the node's own reference is validated directly, and validation is skipped
                    // when no owning material is found.
                    case "MaterialPropertyData":
                        DataReference owningMaterial = Melmedex.EngineeringData.Commands.Util.GetOwnerMaterial(CurrentContext.AsQueryContext, dataReference);
                        IMaterialPropertyData mpd = CurrentContext.AsQueryContext.Project.Bind<IMaterialPropertyData>(dataReference);
                        using (LockHelper.SuspendLocks(context))
                        {
                            if ((mpd.IsUnderDefined && !mpd.Suppressed) ||
                                (owningMaterial != null &&
                                 !ValidateMaterialPropertyData.InvokeAndWait(
                                     CurrentContext.AsCommandContext,
                                     dataReference,
                                     owningMaterial)))
                            {
                                // Under-defined or invalid data gets the attention marker merged
                                // onto the property data icon. If the marker image cannot be
                                // found, the unmerged icon is used.
                                Image pdImage = Addin.Images["MaterialPropertyData24x16"];
                                Image attentionImg = Addin.Images["AttentionRequired24x16"];
                                if (attentionImg != null)
                                {
                                    pdImage = Image.CreateMergedImage(pdImage, attentionImg);
                                }
                                node.Image = pdImage;
                            }
                            else
                            {
                                // When the data is valid, the plain icon is assigned instead.
                                node.NodeImage = "MaterialPropertyData24x16";
                            }
                        }
                        break;

                    // A curve fit with no dependent properties is marked as needing attention.
                    // With one or more, it shows the plain curve fit icon.
                    case "CurveFit":
                        CurveFitDataObject curvFit = CurrentContext.AsQueryContext.Project.TryBind<CurveFitDataObject>(dataReference);
                        if (curvFit.DependentPropertyColl.Count < 1)
                        {
                            Image curveFitImg = Addin.Images["CurveFit24x16"];
                            Image attentionImg = Addin.Images["AttentionRequired24x16"];
                            if (attentionImg != null)
                            {
                                curveFitImg = Image.CreateMergedImage(curveFitImg, attentionImg);
                            }
                            node.Image = curveFitImg;
                        }
                        else
                        {
                            node.NodeImage = "CurveFit24x16";
                        }
                        break;
                    default:
                        break;
                }
            } // using LockHelper
        }

        ///<inheritdoc/>
        public override void OnActivated(View view, bool explicitelyActivated)
        {
            base.OnActivated(view, explicitelyActivated);
        }

        ///<inheritdoc/>
        public override void OnDeactivated(View view, bool explicitelyDeactivated)
        {
            // Only an explicit deactivation detaches the workspace's EDTableModel from the tabular
            // data view. Implicit deactivations leave that view hooked up.
            if (explicitelyDeactivated)
            {
                // The view is looked up by name in the deactivated view's workspace, and nothing
                // is done if no TabularView with that name exists.
                TabularView tabularView = view.Workspace.GetView("TabularDataView") as TabularView;
                if (tabularView != null)
                {
                    tabularView.UnhookViewModel(EDTableModel.Instance(tabularView.Workspace));
                }
            }
        }

        ///<inheritdoc/>
        public void EntitiesDeleted(Melmedex.Addins.Infrastructure.Events.FrameworkEventArgs e)
        {
            StandardDataEvent e1;
            // Events that are not standard events for an engineering data container are ignored.
            // So are events that arrive while no material is current in this model.
            if (!e.EventInformation.IsStandardEventForEDContainer(out e1, true))
            {
                return;
            }
            if (e1 == null || EntityReference == null)
            {
                return;
            }

            // Display text changes are handled for every event that passes the filters, before the
            // curve fit check and whether or not a curve fit is involved.
            HandleSelectionDisplayTextChanged(e.EventInformation);

            // If CurveFit has been deleted, trigger Update of the Detail View
            foreach (DataReference dr in e1.GetDataEntities())
            {
                // The loop stops at the first CurveFit entity, so one deletion event triggers at
                // most one refresh.
                if (dr.Type == "CurveFit")
                {
                    TriggerUpdate();
                    break;
                }
            }
        }

        /// <summary>
        /// Updates the UI with new entity details (new suppression state).
        /// </summary>
        /// <param name="e">EventInformation</param>
        public void EntitiesModified(Melmedex.Addins.Infrastructure.Events.FrameworkEventArgs e)
        {
            StandardDataEvent e1;
            // Uses the same filters as EntitiesDeleted: only container data events, and only while
            // a material is current.
            if (!e.EventInformation.IsStandardEventForEDContainer(out e1, true))
            {
                return;
            }
            if (e1 == null || EntityReference == null)
            {
                return;
            }

            HandleSelectionDisplayTextChanged(e.EventInformation);

            // If CurveFit has been modified, trigger Update of the Detail View
            foreach (DataReference dr in e1.GetDataEntities())
            {
                // Only the first matching entity is acted on. If a CurveFit comes before
                // EntityReference in the event, the update is triggered without recomputing the
                // suppression spec.
                if (dr.Type == "CurveFit")
                {
                    TriggerUpdate();
                    break;
                }
                else if (dr == EntityReference)
                {
                    // Update the suppression state.
                    _specSuppression.Access = Melmedex.EngineeringData.Commands.Util.IsEntitySuppressed(CurrentContext.AsQueryContext, EntityReference, true) ? SpecAccess.Suppressed : SpecAccess.Active;
                    // The suppression spec's access is recomputed before the refresh, so the
                    // redrawn cells show the entity's current suppressed or active state.
                    TriggerUpdate();
                    break;
                }
            }
        }

        /// <summary>
        /// add entities.
        /// </summary>
        /// <param name="e">EventInformation</param>
        public void EntitiesCreated(Melmedex.Addins.Infrastructure.Events.FrameworkEventArgs e)
        {
            StandardDataEvent dataEvent;

            // Uses the same filters as the other entity handlers.
            if (!e.EventInformation.IsStandardEventForEDContainer(out dataEvent, true))
            {
                return;
            }
            if (dataEvent == null || EntityReference == null)
            {
                return;
            }

            HandleSelectionDisplayTextChanged(e.EventInformation);

            // If CurveFit has been created, trigger Update of the Detail View
            foreach (DataReference dr in dataEvent.GetDataEntities())
            {
                // A created curve fit refreshes the detail view once, however many curve fits the
                // event holds.
                if (dr.Type == "CurveFit")
                {
                    TriggerUpdate();
                    break;
                }
            }
        }

        /// <summary>
        /// Internal Inter-Addin messages received
        /// </summary>
        /// <param name="eventInfo"></param>
        public void InternalEvents(IEvent eventInfo)
        {
            // Events from the Units source are handled only in this block and never reach the
            // selection, parameter, table-edit or data handling below.
            if (eventInfo.Source == "Units")
            {
                // The unit-change preference is set to persist for any display-setting change
                // except the one named DisplayValuesInProjectUnits.
                if (eventInfo.Topic == "UnitsDisplaySettingsChanged")
                {
                    // Set the flag when user changed the display setting.
                    Preference.Instance.PersistUnitChange = eventInfo.Name != "DisplayValuesInProjectUnits";
                }

                // A display-setting change refreshes only a model that has a view, while a project
                // unit system change always refreshes. The cached unit system is reset first, so
                // the refresh reads the new units.
                if ((View != null && eventInfo.Topic == "UnitsDisplaySettingsChanged") ||
                    eventInfo.Topic == "ProjectUnitSystemChanged")
                {
                    UnitUtil.ResetUnitSystemCache();
                    TriggerUpdate();
                }

                return;
            }

            // If something in the project has changed that is displayed in TreeUIElements
            HandleSelectionDisplayTextChanged(eventInfo);

            // Selection events end the handler here, whether or not they came from this workspace.
            if (eventInfo.Topic == "SELECTION" && eventInfo.Name == "Selection Changed")
            {
                Melmedex.UI.UISelectionEvent e = eventInfo as Melmedex.UI.UISelectionEvent;
                if (e == null)
                {
                    return;
                }

                View view = e.View;

                // only do something if the event is from the same workspace as this model
                if (this.View != null && object.ReferenceEquals(view.Workspace, ((View)this.View).Workspace))
                {
                    IList<DataReference> l = e.GetSelection<DataReference>().Items;

                    IEnumerable<DataReference> selectedEntities = l;

                    // In the Data view, the current material becomes the first selected Material.
                    // A selection with no Material sets EntityReference to null, and the entity
                    // handlers then ignore events until a material is selected again.
                    if (view.Name == "Data")
                    {
                        if (selectedEntities != null)
                        {
                            EntityReference = null;
                            foreach (DataReference u in selectedEntities)
                            {
                                if (u.Type == "Material")
                                {
                                    EntityReference = u;
                                    break;
                                }
                            }
                        }
                    }
                    else if (view.Name == "Property")
                    {
                        Melmedex.UI.Views.TableModel.Coordinate point = null;
                        if (e.ContainsSelection<Melmedex.UI.Views.TableModel.Coordinate>())
                        {
                            foreach (var selection in e.GetSelection<Melmedex.UI.Views.TableModel.Coordinate>())
                            {
                                point = selection;
                                break;
                            }
                        }
                        // maintain a list of selected cells for each material
                        if (point != null && EntityReference != null)
                        {
                            // The cell is stored per material, keyed by the current
                            // EntityReference, and replaces any cell stored earlier for that
                            // material.
                            _selectedCell[EntityReference] = new Melmedex.UI.Toolkit.Drawing.Point(point.Row, point.Column);
                        }
                    }
                }
                return;
            }

            // Adding or removing a parameter association forces a full update. Processing then
            // continues with the checks below, because this block does not return.
            if (eventInfo.Topic == "Parameter")
            {
                if (eventInfo.Name == "AssociationAdded" ||
                    eventInfo.Name == "AssociationRemoved")
                {
                    NotifyObservers(ViewModelEvent.UPDATE);
                }
            }

            // The end of a table edit is checked on the DetailModel of the active workspace, which
            // need not be this instance, and that model's view supplies the selection.
            if (eventInfo.Source == "Table Edit" && eventInfo.Name == "End")
            {
                DetailModel model = DetailModel.Instance(Melmedex.UI.UIManager.Instance.GetActiveWorkspace());
                if (model == null || model.View == null)
                {
                    return;
                }

                SelectionTag tag = model.View.GetSingleUISelection<SelectionTag>();
                if (tag == null)
                {
                    return;
                }

                // Check if this is an undo/redo corresponding to CurveFit (indepdent variables) values
                if (tag.SelectionType == SelectionTag.ESelectionType.FittedIndependentData && tag.SourceKey.SourceData.Type == "CurveFit")
                {
                    NotifyObservers(ViewModelEvent.UPDATE);
                }
            }

            // Data events go through the same container and current-entity filters as the entity
            // handlers.
            if (eventInfo.Topic == "Data")
            {
                StandardDataEvent m_e;
                if (!eventInfo.IsStandardEventForEDContainer(out m_e, true))
                {
                    return;
                }
                if (m_e == null || EntityReference == null)
                {
                    return;
                }

                if (m_e.Name == "EngineeringData::ContainerPropertyModified")
                {
                    // Is it this container that's been modfified?
                    if (EntityReference.Container.Name == m_e.Source)
                    {
                        // The model is read-only when the entity is suppressed for editing, when
                        // its container is not editable, or when it belongs to the project
                        // container while a slave cell is being viewed. Only the cells are then
                        // refreshed, and the handler returns.
                        _isReadOnly = (Melmedex.EngineeringData.Commands.Util.IsEntitySuppressedForEditing(CurrentContext.AsQueryContext, this._entityRef) ||
                                       !Util.IsEDContainerEditable(CurrentContext.AsQueryContext, this._entityRef.Container) ||
                                       (Melmedex.EngineeringData.Commands.Util.IsProjectEDContainer(CurrentContext.AsQueryContext, this._entityRef.Container) &&
                                        Melmedex.EngineeringData.Gui.Operations.EditEngineeringData.IsViewingSlaveEDCell));
                        TriggerCellChange();
                        return;
                    }
                }
                else if (m_e.Name == "EngineeringData::EnableFilterChanged")
                {
                    NotifyObservers(ViewModelEvent.UPDATE);
                }
            }
        }

        #endregion

        #region protected methods

        /// <summary>
        /// create the cell info.
        /// </summary>
        /// <param name="node">node information.</param>
        /// <param name="context">the readOnly context for this operation</param>
        /// <param name="selectionTag">selection tag.</param>
        /// <returns>a list of TableCellInfo</returns>
        protected List<TableCellInfo> CreateAppendixCells(TreeNodeInfo node, IQueryContext context, SelectionTag selectionTag)
        {
            // A null tag returns null rather than an empty list. Callers get an empty list when a
            // case's guard breaks out before adding cells.
            if (selectionTag == null)
            {
                return null;
            }
            List<TableCellInfo> cells = new List<TableCellInfo>(3);

            #region cell
            switch (selectionTag.SelectionType)
            {
                // Suppression and parameter cells are shown only when the property's container has
                // the exact Engineering Data container type string.
                case (SelectionTag.ESelectionType.Property):
                    {
                        if (selectionTag.PropertyDataReference == null)
                        {
                            break;
                        }

                        // If the container type is Engineering Data, we will add the Suppression and parameterCell
                        bool bShowSuppression = context.Project.GetContainerType(selectionTag.PropertyDataReference.Container) == "Melmedex.EngineeringData.Commands.Addin:Engineering Data";
                        cells.AddRange(CreateAppendixCellsForProperty(node, context, selectionTag, bShowSuppression));
                        break;
                    }//end of a case

                // Both property-data selection types share this path and are guarded on the
                // property data reference, not the property reference.
                case (SelectionTag.ESelectionType.PropertyDataOne):
                case (SelectionTag.ESelectionType.PropertyDataTwo):
                    {
                        // the PropertyDataDataReference for multi selection is useless.
                        if (selectionTag.PropertyDataDataReference == null)
                        {
                            break;
                        }

                        // If the container type is Engineering Data, we will add the Suppression and parameterCell
                        bool bShowSuppression = context.Project.GetContainerType(selectionTag.PropertyDataDataReference.Container) == "Melmedex.EngineeringData.Commands.Addin:Engineering Data";
                        cells.AddRange(CreateAppendixCellsForPropertyData(node, context, selectionTag, bShowSuppression));

                        break;
                    }//end of a case

                // The group is skipped when there is no property reference, or when both its
                // definition method and behavior are empty.
                case (SelectionTag.ESelectionType.PropertyGroup):
                    {
                        // mutli PropertyDataReference is useless.
                        if (selectionTag.PropertyDataReference == null || //new entity no dd.
                            (string.IsNullOrEmpty(selectionTag.DefinitionMethod) &&
                             string.IsNullOrEmpty(selectionTag.Behavior)))
                        {
                            break;
                        }

                        // add two empty cells.
                        TableCellInfo cellInfo = Util.NewEmptyReadOnlyCell(selectionTag);
                        if (!IsReadOnly)
                        {
                            cellInfo.BackColor = TableView.ReadWriteCellColor;
                        }

                        cells.Add(cellInfo);
                        cells.Add(cellInfo);

                        // If the container type is "Engineering Data":
                        // the suppression value of a PropertyGroup is displayed only if none of its data is parameterized
                        bool bShowSuppression = context.Project.GetContainerType(selectionTag.PropertyDataReference.Container) == "Melmedex.EngineeringData.Commands.Addin:Engineering Data";

                        if (bShowSuppression)
                        {
                            // (19.0) to check if any of the variable tables have been parameterized
                            IMaterialProperty material = CurrentContext.AsQueryContext.Project.Bind<IMaterialProperty>(selectionTag.PropertyDataReference);
                            bool hasParameter = false;
                            // The inner break leaves only the variable loop, so the scan goes on
                            // through the remaining matching tables until all have been checked.
                            // The flag is true if any variable in any matching table is
                            // parameterized.
                            foreach (IVariableTable mpdUI in material.MaterialPropertyDatas)
                            {
                                if (mpdUI.DefinitionMethod == selectionTag.DefinitionMethod && mpdUI.Behavior == selectionTag.Behavior)
                                {
                                    foreach (IDataVariable var in mpdUI.Variables)
                                    {
                                        if (Util.IsParameterized(CurrentContext.AsQueryContext, var))
                                        {
                                            hasParameter = true;
                                            break;
                                        }
                                    }
                                }
                            }
                            if (!hasParameter) // (19.0) if no parameter exists in any of the variable tables
                            {
                                bool suppressed = false; // until otherwise determined!

                                // The result is true if any matching table is suppressed. Each
                                // matching table overwrites the flag until one returns true, and
                                // the next matching table then stops the loop. Example: tables A
                                // false and B true give true; A true and B false also give true.
                                foreach (IVariableTable varTable in material.MaterialPropertyDatas)
                                {
                                    if (varTable.DefinitionMethod == selectionTag.DefinitionMethod && varTable.Behavior == selectionTag.Behavior)
                                    {
                                        if (suppressed)
                                        {
                                            break; // (19.0) found suppressed data, and just want to display suppressed state for throughout the propertygroup.
                                        }

                                        suppressed = Melmedex.EngineeringData.Commands.Util.IsEntitySuppressed(CurrentContext.AsQueryContext, Melmedex.EngineeringData.DataModel.Addin.GetPropertyDataDataReference(varTable.ID), true);
                                    }
                                }
                                // bool.ToString gives "True" or "False" as the cell's value, and
                                // its tooltip is chosen to match.
                                cells.Add(new TableCellInfo(_specSuppression, suppressed.ToString()));
                                if (suppressed)
                                {
                                    cells[2].ToolTipText = Locale.SuppressedCell;
                                }
                                else
                                {
                                    cells[2].ToolTipText = Locale.UnsuppressedCell;
                                }

                                // The node is struck through whenever the group is shown as
                                // suppressed.
                                node.FontStrikeOut = suppressed;
                                // The suppression cell carries the selection tag, unlike the
                                // shared empty cells.
                                cells[2].Tag = selectionTag;
                                if (!IsReadOnly)
                                {

                                    cells[2].BackColor = TableView.ReadWriteCellColor;
                                }
                            }
                        }
                        else
                        {
                            // Outside Engineering Data containers, an empty cell keeps the
                            // suppression slot at index 2.
                            cells.Add(cellInfo);
                        }

                        // add orphanCell
                        cells.Add(cellInfo);

                        break;
                    }//end of a case

                case (SelectionTag.ESelectionType.FitType):
                    {
                        // A fit type without a registry option gets no cells.
                        if (selectionTag.CurveFitRegistry.Option == null)
                        {
                            break;
                        }

                        // first cell will be a readonly cell.
                        string fullDisplayName = Melmedex.EngineeringData.Utilities.LocaleHelper.GetFullDisplayNameForMaterialProperty(selectionTag.CurveFitRegistry.Option.Type,
                                                                                         selectionTag.CurveFitRegistry.Option.Definition,
                                                                                         "postfix",
                                                                                         string.Empty,
                                                                                         "prefix", false);

                        cells.Add(new TableCellInfo(Locale.FitTypeLabel(fullDisplayName), true, 1, 4));

                        // The read-write color is applied only when the model is editable, through
                        // the early break.
                        if (IsReadOnly)
                        {
                            break;
                        }
                        cells[0].BackColor = TableView.ReadWriteCellColor;

                        break;
                    }

                case SelectionTag.ESelectionType.DependentData:
                    {
                        // Missing or suppressed dependent data is shown as one placeholder label
                        // instead of the curve-fit dependent cells. The suppression check passes
                        // false, unlike the checks elsewhere that pass true.
                        if (selectionTag.PropertyDataDataReference == null || Melmedex.EngineeringData.Commands.Util.IsEntitySuppressed(context, selectionTag.PropertyDataDataReference, false))
                        {
                            cells.Add(new TableCellInfo(Locale.UndefinedExperimentalData,
                                                          true, 1, 4));

                            if (IsReadOnly)
                            {
                                break;
                            }
                            cells[0].BackColor = TableView.ReadWriteCellColor;
                        }
                        else
                        {
                            cells.AddRange(CreateAppendixCellsForCurveFitDependent(node, context, selectionTag));
                        }

                        break;
                    }
                case SelectionTag.ESelectionType.ResponseFunctionOutVariable:
                    {
                        // Same as the dependent-data case, but with the response-function
                        // placeholder text and builder.
                        if (selectionTag.PropertyDataDataReference == null || Melmedex.EngineeringData.Commands.Util.IsEntitySuppressed(context, selectionTag.PropertyDataDataReference, false))
                        {
                            cells.Add(new TableCellInfo(Locale.UndefinedExperimentalDataResponseFunction,
                                                          true, 1, 4));

                            if (IsReadOnly)
                            {
                                break;
                            }
                            cells[0].BackColor = TableView.ReadWriteCellColor;
                        }
                        else
                        {
                            cells.AddRange(CreateAppendixCellsForRespFuncDependent(node, context, selectionTag));
                        }

                        break;
                    }
                case SelectionTag.ESelectionType.OutVariableParameter:
                    // DetailView for the Published results.
                    cells.AddRange(CreateAppendixCellsForTableVariable(node, context, selectionTag));
                    break;
                default:
                    // Other selection types get four read-only empty cells that share one
                    // instance.
                    cells.Add(Util.EmptyReadonlyCell);
                    cells.Add(Util.EmptyReadonlyCell);
                    cells.Add(Util.EmptyReadonlyCell);
                    cells.Add(Util.EmptyReadonlyCell);
                    break;
            }
            #endregion

            return cells;
        }//end of a function

        /// <summary>
        /// Set value cell.
        /// </summary>
        /// <param name="context">The context in which the command is being executed.</param>
        /// <param name="node">node info.</param>
        /// <param name="value">value.</param>
        /// <returns>Whether or not this operation succeeded.</returns>
        protected bool SetValueCell(IProtectedContext context, TreeNodeInfo node, string value)
        {
            // A null value is rejected before any setter is called.
            if (value == null)
            {
                return false;
            }

            // An empty entry is replaced by a fixed number written with the invariant culture, so
            // the setters always parse a '.' decimal separator whatever the user's locale.
            if (value == string.Empty)
            {
                value = 7.888609052210118e-31.ToString(CultureInfo.InvariantCulture);
            }

            SelectionTag selectionTag = node.Tag as SelectionTag;

            if (selectionTag != null)
            {
                // Selection types route to their setter. Fitted independent data shares the
                // qualifier path, and scale shares the offset path. Any type not listed here goes
                // to the property data setter with both of its references.
                switch (selectionTag.SelectionType)
                {
                    case (SelectionTag.ESelectionType.FittedIndependentData):
                    case (SelectionTag.ESelectionType.Qualifier):
                        return SetValueCellForQualifier(context, node, selectionTag, value);

                    case (SelectionTag.ESelectionType.Scale):
                    case (SelectionTag.ESelectionType.Offset):
                        return SetValueCellForScaleAndOffset(context, selectionTag, value);

                    case (SelectionTag.ESelectionType.Variable):
                        return SetValueCellForVariable(context, selectionTag, value);

                    case (SelectionTag.ESelectionType.PropertyGroup):
                        return SetValueCellForDefinitionMethod(context, node, selectionTag, value);

                    default:
                        return SetValueCellForPropertyData(context, selectionTag.PropertyDataDataReference, selectionTag.PropertyDataReference, value);
                }
            }
            // A node whose tag is not a SelectionTag cannot be edited, so the edit is reported as
            // not applied.
            return false;
        }//end of a function

        #endregion
    }//end of class
}//end of namespace
