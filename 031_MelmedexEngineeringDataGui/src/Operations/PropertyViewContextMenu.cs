/*
 * Provides operations driven by the Property view and the toolbox. CreateDataSet adds the next
 * numbered data set to the selected material property, using the master material's matching
 * property as a template. Its CanInvokeGuiOperation decides availability from the edit mode, an
 * editable and non-suppressed selected material, and occurrence limits. CreateFieldVariable
 * includes toolbox field variables on the selected property data, and it opens a dialog when the
 * placeholder entry is chosen. Selections are read from the Data, Property and Toolbox views of
 * the same workspace, so what these operations do depends on those views' current state.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.EngineeringData.Commands;
using Melmedex.EngineeringData.Core;
using static Melmedex.EngineeringData.Core.Util;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.GraphGeneration;
using Melmedex.EngineeringData.Gui.Models;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Utilities;
using Melmedex.EngineeringData.Utilities.Locking;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Views;
using Coordinate = Melmedex.UI.Views.TableModel.Coordinate;
using System;
using System.Collections.Generic;
using Melmedex.Units.DataModel;

namespace Melmedex.EngineeringData.Gui.Operations
{
    /// <summary>
    /// Creates a new data set on the property selected in the Property view. The menu gating is
    /// shared through the static CanInvokeGuiOperation.
    /// </summary>
    [ContextMenuEntry(Priority = 10.1f)]
    [VisibilityAttribute(Melmedex.UI.Attributes.AttributeOptions.HideIfInvisibleParent | Melmedex.UI.Attributes.AttributeOptions.HideIfInvisibleToUser | Melmedex.UI.Attributes.AttributeOptions.HideIfNoSelection)]
    [GuiOperation("Create Data Set")]
    [ApplicableView("Property")]
    public class CreateDataSet : IGuiOperation, IGuiOperationContainer
    {
        /// <summary>
        /// The property to extend comes from the Property view's selection tag, not from the view
        /// the menu was opened in.
        /// </summary>
        public void Invoke(GuiOperationContext context)
        {
            DataReference propertyDataDR = null;
            PropertyView propertyView = context.Workspace.GetView("Property") as PropertyView;
            SelectionTag selection = propertyView.GetSingleUISelection<SelectionTag>();
            propertyDataDR = selection.PropertyDataReference;

            // Check external dependency items.
            if (Commands.Addin.MasterMaterial == null)
                return;

            // TryBind yields null when the reference is not a material property, and in that case
            // nothing happens.
            IMaterialProperty propertyEntity = context.Project.TryBind<IMaterialProperty>(propertyDataDR);
            if (propertyEntity != null)
            {
                // Check current data sets.
                int curMaxIndex = 0;
                // The new index is one past the largest numeric Data Set qualifier. Non-numeric or
                // missing values are skipped. For example, existing values 1, 3 and x give
                // curMaxIndex 3, so the new set is 4. With no data at all the new set is 1.
                foreach (IMaterialPropertyData obj in propertyEntity.MaterialPropertyDatas)
                {
                    // Find max index from the current data.
                    int dsIndex = 0;
                    if (obj.QualifierColl.GetByName("Data Set") != null &&
                        int.TryParse(obj.QualifierColl.GetByName("Data Set").Qualification,
                        out dsIndex) && dsIndex > curMaxIndex)
                        curMaxIndex = dsIndex;
                }
                curMaxIndex++;

                // The master material supplies the template for this property type. If the type
                // has no match there, nothing is created.
                var masterProperty = Commands.Addin.MasterMaterial.GetPropertyByType(propertyEntity.TypeName);
                if (masterProperty == null)
                    return;
                // One dictionary is reused for every template entry. An information value written
                // for one entry remains for later entries unless another entry overwrites it.
                Dictionary<string, string> datasetQuals = new Dictionary<string, string>();
                datasetQuals.Add("Data Set", curMaxIndex.ToString());

                // Only template data carrying a Data Set qualifier are considered part of a data
                // set.
                foreach (IMaterialPropertyData propData in masterProperty.MaterialPropertyDatas)
                {
                    var qDataset = propData.GetQualifierByName("Data Set");
                    if (qDataset != null)
                    {
                        // Find the default data set qualification.
                        var qMeta = propData.GetQualifierByName("Data Set Information");
                        if (qMeta != null)
                            datasetQuals[qMeta.Name] = qMeta.Qualification;

                        // Issue a create data command if needed.
                        if (propData.MinOccurrences > 0 || propData.InitialOccurrences > 0 ||
                            (qMeta != null && DataSetInformation.MinimumOccurrences(qMeta) > 0))
                        {
                            // Template data are created only when required: a positive minimum or
                            // initial occurrence count, or a positive minimum in the data set
                            // information. All of them share the new index in their qualifiers.
                            CreateMaterialPropertyData.InvokeAndWait(Melmedex.Core.Commands.CurrentContext.AsCommandContext,
                                propertyDataDR, propData.TypeName, null, null, datasetQuals, null);
                        }
                    }
                }
            }
        }

        public void GuiItemCallBack(GuiInformationContext context)
        {
            // The same rule serves the menu and other callers. Passing true also applies the
            // Toolbox-specific tag check.
            if (!CanInvokeGuiOperation(context.View, true))
            {
                context.Visible = context.Enabled = false;
                return;
            }
            context.Visible = context.Enabled = true;
        }

        /// <summary>
        /// Returns true only along one path: edit mode is on, the view is Toolbox or Property, a
        /// single Material is selected in the Data view, that material is not suppressed and its
        /// container is editable, the Property view has a selection, and the next data set index
        /// stays within the maximum occurrences. Every other path returns false.
        /// </summary>
        public static bool CanInvokeGuiOperation(View selectedView, bool bContextMenu)
        {
            // Only shows up if engineering data is in Edit mode
            if (!Addin.HasInitialized || !EditEngineeringData.IsEditingED(selectedView.Workspace))
                return false;

            // Proceed with the menu item control based on the view name.
            if (selectedView.Name != "Toolbox" && selectedView.Name != "Property")
                return false;

            // Check if a material is currently selected.
            DataView viewData = selectedView.Workspace.GetView("Data") as DataView;
            // A workspace without a Data view cannot have a selected material, so the result falls
            // through to false.
            if (viewData != null)
            {
                // The selected Material.
                var matlDataRef = viewData.GetSingleUISelection<DataReference>();
                // Any selection other than a single Material fails the check.
                if (matlDataRef != null && matlDataRef.Type == "Material")
                {
                    // Suppression and editability are read under the material container's read
                    // lock.
                    using (LockHelper.ContainerReadLock(CurrentContext.AsQueryContext, matlDataRef.Container))
                    {
                        // Is it selected in edit mode and non-suppressed?
                        if (!Commands.Util.IsEntitySuppressedForEditing(CurrentContext.AsQueryContext, matlDataRef) &&
                            Util.IsEDContainerEditable(CurrentContext.AsQueryContext, matlDataRef.Container))
                        {
                            PropertyView propView = selectedView.Workspace.GetView("Property") as PropertyView;
                            if (propView != null)
                            {
                                SelectionTag propSelectionTag = propView.GetSingleUISelection<SelectionTag>();
                                // No selection in the Property view means there is no property to
                                // add a data set to.
                                if (propSelectionTag == null)
                                    return false;

                                DataReference propertyDataDR = propSelectionTag.PropertyDataReference;
                                if (propertyDataDR != null)
                                {
                                    // Is initial initialize?
                                    var matlProperty = CurrentContext.AsCommandContext.Project.TryBind<IMaterialProperty>(propertyDataDR);
                                    // A DataSetIndex of -1 marks an initial data set. That is
                                    // allowed only for property types that CanAddInitialDataSet
                                    // accepts.
                                    if (propSelectionTag?.DataSetIndex == -1 && !CanAddInitialDataSet(matlProperty))
                                        return false;

                                    // Is 'Add' valid?
                                    if (propSelectionTag != null && propSelectionTag.PropertyDataReference != null)
                                    {
                                        // Check current data sets.
                                        int curMaxIndex = 0;
                                        // Starts as unlimited. Each Data Set Information qualifier
                                        // found replaces it, so the last one read sets the limit.
                                        int maxOccurrences = int.MaxValue;
                                        foreach (IMaterialPropertyData obj in matlProperty.MaterialPropertyDatas)
                                        {
                                            // Find max index from the current data.
                                            var qData = obj.QualifierColl.GetByName("Data Set");
                                            if (qData != null)
                                            {
                                                var qDataMeta = obj.QualifierColl.GetByName("Data Set Information");
                                                if (qDataMeta != null)
                                                {
                                                    maxOccurrences = DataSetInformation.MaximumOccurrences(qDataMeta);
                                                }

                                                int dsIndex = 0;
                                                if (int.TryParse(qData.Qualification, out dsIndex) && dsIndex > curMaxIndex)
                                                    curMaxIndex = dsIndex;
                                            }
                                        }
                                        curMaxIndex++;
                                        // Example: existing sets 1 and 2 with a maximum of 2 give
                                        // a next index of 3, which is greater than 2, so adding is
                                        // refused.
                                        if (curMaxIndex > maxOccurrences)
                                        {
                                            return false;
                                        }
                                        if (bContextMenu && selectedView.Name == "Toolbox")
                                        {
                                            var curSelection = selectedView.GetSingleUISelection<IToolboxEntry>();
                                            // From the Toolbox context menu, the entry under the
                                            // cursor must also carry a DataSetTag.
                                            return curSelection.Tag is DataSetTag;
                                        }
                                        return true;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Only two property types accept an initial data set. Drucker-Prager accepts it only while
        /// none of its data is a Softening table, Jointed Rock always accepts it, and every other
        /// type is refused.
        /// </summary>
        private static bool CanAddInitialDataSet(IMaterialProperty matlProperty)
        {
            switch (matlProperty.TypeName)
            {
                case "Drucker-Prager":
                    foreach (IVariableTable d in matlProperty.MaterialPropertyDatas)
                        if (d.TypeName == "Softening")
                            return false;
                    return true;
                case "Jointed Rock":
                    return true;
                default:
                    break;
            }
            return false;
        }
    }
}

namespace Melmedex.EngineeringData.GUI.Operations
{
    using Melmedex.EngineeringData.Gui;
    using Melmedex.EngineeringData.Gui.Operations;
    using Melmedex.EngineeringData.GUI.DialogBoxes;

    //GuiItem controls for creating a new Field Variable.
    [ContextMenuEntry(Priority = 10.1f)]
    [VisibilityAttribute(Melmedex.UI.Attributes.AttributeOptions.HideIfInvisibleParent | Melmedex.UI.Attributes.AttributeOptions.HideIfInvisibleToUser | Melmedex.UI.Attributes.AttributeOptions.HideIfNoSelection)]
    [GuiOperation("Include Field Variable")]
    public class CreateFieldVariable : IGuiOperation, IGuiOperationContainer
    {
    /// <summary>
    /// Method invokes create field variable command on the selected point in Field Variables toolbox.
    /// </summary>
    /// <param name="context">The GUI operation context.</param>
        public void Invoke(GuiOperationContext context)
        {
            //Check Data view selection and current mode.
            List<DataReference> list = Util.GetSelectedEntityInOutline(context.Workspace.GetView("Data"), "Material", false, false);

            //Check Property view selection status.
            SelectionTag pvSelection = context.Workspace.GetView("Property").GetSingleUISelection<SelectionTag>();
            // If the Property view has no selection, the reference stays null and Invoke returns
            // below.
            DataReference dataReference = pvSelection?.PropertyDataDataReference;

            // The outline container's read lock covers all the checks and the commands issued from
            // them.
            using (Melmedex.EngineeringData.Utilities.Locking.LockHelper.ContainerReadLock(context.CommandContext, OutlineModel.Instance(context.Workspace).Container))
            {
                // Requires exactly one selected Material in the outline and an editable outline
                // container.
                if (list == null || list.Count != 1 || !Util.IsEDContainerEditable(context.CommandContext, OutlineModel.Instance(context.Workspace).Container))
                    return;

                if (dataReference == null)
                    return;

                //When Field Variables toolbox has no items.
                UISelection<IToolboxEntry> selection = context.View.GetSelection<IToolboxEntry>();
                if (selection == null || selection.Count == 0)
                    return;

                //When Field Variables toolbox has more than one item.
                if (selection.Count > 1)
                {
                    foreach (IToolboxEntry iToolboxEntry in context.View.GetSelection<IToolboxEntry>())
                    {
                        if (iToolboxEntry.Tag is FieldVariableDataTag)
                        {
                            FieldVariableDataTag fieldVariableDataTag = (FieldVariableDataTag)iToolboxEntry.Tag;
                            AddFieldVariable(context, dataReference, fieldVariableDataTag.Data, false);
                        }
                    }
                    return;
                }

                // With a single entry, a field-variable tag with no Data is the placeholder and
                // opens the dialog. Otherwise its Data is added directly. Any other tag does
                // nothing.
                FieldVariableDataTag fieldVariableTag = selection[0].Tag as FieldVariableDataTag;
                //When Field Variables toolbox has one item called Field Variable(the dummy item).
                if (fieldVariableTag != null && fieldVariableTag.Data == null)
                {
                    NewFieldVariable(context, dataReference);
                }
                else if (fieldVariableTag != null)
                {
                    //When Field Variables toolbox has one item called Field Variable.
                    AddFieldVariable(context, dataReference, fieldVariableTag.Data, false);
                }
            }
        }

    /// <summary>
    /// Method launches Field Variable dialog box.
    /// </summary>
    /// <param name="context">The GUI operation context.</param>
    /// <param name="drPropData">The material property data reference.</param>
        public static void NewFieldVariable(GuiOperationContext context, DataReference drPropData)
        {
            // Cancelling the dialog returns before the refresh. The dialog is disposed either way.
            using (FieldVariableDialog fieldVariableDialog = new FieldVariableDialog())
            {
                fieldVariableDialog.StartLocation = Dialog.DialogStartLocation.CenterScreen;
                if (DialogResult.OK != fieldVariableDialog.ShowDialog())
                    return;

                AddFieldVariable(context, drPropData, fieldVariableDialog.Data, false);
            }

            // The toolbox model is fully refreshed only after a variable was added through the
            // dialog.
            LibraryToolboxModel.Instance(context.Workspace).FullRefresh();
        }
    /// <summary>
    /// Method invokes create field variable command.
    /// </summary>
    /// <param name="context">The GUI operation context.</param>
    /// <param name="drPropData">The material property data reference.</param>
    /// <param name="data">The field data object defining the settings on the included point.</param>
    /// <param name="selectFirst">A boolean indicating whether to select the first point in the toolbox view after invoking the command.</param>
        public static void AddFieldVariable(GuiOperationContext context, DataReference drPropData, Melmedex.EngineeringData.DataModel.IFieldVariableData data, bool selectFirst = false)
        {
            // The placeholder's own name is reserved. Using it shows an error, and no command is
            // sent.
            if (data.VariableName == "Field Variable")
            {
                MessageBox.Show((Window)null, Locale.NameIsReserved(data.VariableName), "Error", MessageBoxType.Error, MessageBoxButtons.Ok);
                return;
            }

            // Climbs two parent relations from the property data. If that ancestor already defines
            // a variable with this name, its adapted object replaces the caller's data, so the
            // qualifiers and custom data come from the existing definition.
            DataReference drSamping = DataModel.Addin.GetParentRelation(drPropData);
            DataReference dataReference = null;
            if (drSamping != null)
                dataReference = Melmedex.EngineeringData.DataModel.Addin.GetParentRelation(drSamping);

            if (dataReference != null && DataModel.Addin.GetFieldVariableDataObject(dataReference, data.VariableName) != null)
            {
                data = DataModel.Addin.GetFieldVariableDataObject(dataReference, data.VariableName).AdaptedObject;
            }

            // Locks are suspended only for the duration of this command call.
            using (Melmedex.EngineeringData.Utilities.Locking.LockHelper.SuspendLocks(context.CommandContext))
            {
                Melmedex.EngineeringData.Commands.CreatePropertyDataVariable.InvokeAndWait(context.CommandContext, drPropData, data.VariableName, DataModel.FieldVariableHelper.Qualifiers(data), DataModel.FieldVariableHelper.CustomData(data));
            }
        }

        public void GuiItemCallBack(GuiInformationContext context)
        {
            // Shown only in the Toolbox view while engineering data is being edited.
            if (!Addin.HasInitialized || !EditEngineeringData.IsEditingED(context.Workspace) || context.View.Name != "Toolbox")
            {
                context.Visible = context.Enabled = false;
            }
            else
            {
                DataReference contained = (DataReference)null;
                // Exactly one Data view selection of type Material is accepted. A second selection
                // or a non-material selection hides the item.
                foreach (DataReference dataReference in context.Workspace.GetView("Data").GetSelection<DataReference>())
                {
                    if (contained != null)
                    {
                        context.Visible = context.Enabled = false;
                        return;
                    }
                    if (dataReference.Type != "Material")
                    {
                        context.Visible = context.Enabled = false;
                        return;
                    }
                    contained = dataReference;
                }
                if (contained == null)
                {
                    context.Visible = context.Enabled = false;
                }
                else
                {
                    using (LockHelper.ContainerReadLock(context.QueryContext, contained.Container))
                    {
                        // Hidden when the container is not engineering data, is not editable, or
                        // is the project container while a slave cell is being viewed.
                        if (!Commands.Util.IsEDContainer(context.QueryContext, contained.Container) || !Util.IsEDContainerEditable(context.QueryContext, contained.Container) || (Commands.Util.IsProjectEDContainer(context.QueryContext, contained.Container) && EditEngineeringData.IsViewingSlaveEDCell))
                        {
                            context.Visible = context.Enabled = false;
                        }
                        else
                        {
                            IMaterial material = context.QueryContext.Project.Bind<IMaterial>(contained);
                            bool fieldVariableSelected = false;
                            foreach (IToolboxEntry iToolboxEntry in context.View.GetSelection<IToolboxEntry>())
                            {
                                if (iToolboxEntry.Tag is FieldVariableDataTag)
                                    fieldVariableSelected = true;
                            }
                            // Visible when any selected toolbox entry is a field variable and the
                            // material binds. Enabled additionally requires that the material is
                            // not suppressed for editing.
                            bool showOperation = fieldVariableSelected && material != null;
                            context.Visible = showOperation;
                            context.Enabled = (showOperation && !Commands.Util.IsEntitySuppressedForEditing(context.QueryContext, contained));
                        }
                    }
                }
            }
        }
    }
}
