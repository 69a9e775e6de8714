/*
 * Provides the toolbox operations that add properties and property data to an engineering data
 * material, plus three File-menu import entries that share one slot-based implementation. Each
 * operation pairs Invoke, which does the work, with GuiItemCallBack, which sets visibility and
 * enablement from the current selection. "Include Property" takes one Material selected in the
 * Data view and a toolbox property, creates the property with locks suspended, stores its display
 * name in the workspace's DetailModel and may then attach a registered curve fit. "Include Item"
 * adds property data to an existing property, either from a toolbox property-data tag and the
 * Property view selection, or by matching the master material's property data on method and
 * behavior. The import classes pass a slot to ImportFromDataProviderSlot1, which asks the data
 * provider manager for a source and reads its materials into the current container.
 */
using System;
using System.Collections.Generic;
using Melmedex.Utilities;
using System.ComponentModel;
using Melmedex.EngineeringData.Material;
using Melmedex.Core.DataModel;
using Melmedex.UI;
using Melmedex.UI.Views;
using static Melmedex.EngineeringData.Commands.Addin;
using Melmedex.Core.Commands;
using Melviren.ComponentSystem;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Core;
using Melmedex.Graphics;
using Melmedex.EngineeringData.Utilities;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.EngineeringData.Commands.Deportment;
using Melviren.TabularData;
using Melmedex.EngineeringData.Gui.Operations;
using Melmedex.UI.Toolkit.Base;
using Melmedex.EngineeringData.Validation;
using Melmedex.EngineeringData.Utilities.Locking;
using Ga = Melmedex.Graphics;
using Melmedex.EngineeringData.Commands;
using System.Collections.Concurrent;
using Melmedex.EngineeringData.DataProvider;
using Melmedex.EngineeringData.DataResponder;

namespace Melmedex.EngineeringData.Gui.Operations
{
    /// <summary>
    /// Op to create property in material from toolbox.
    /// </summary>
    /// <remarks>
    /// Used from both selection in toolbox properties and selecting material in ed.
    /// </remarks>
    [GuiOperation("Include Property")]
    [ContextMenuEntry(Priority = 11.2f)]
    [Visibility(AttributeOptions.EditingED | AttributeOptions.MaterialsOutlineEntitySelected)]
    public class CreateMaterialPropertyFromToolbox : IGuiOperation, IGuiOperationContainer
    {
        #region IGuiOperation Members
        /// <summary>
        /// Invoke.
        /// </summary>
        /// <param name="context">The GuiOperationContext instance.</param>
        public void Invoke(GuiOperationContext context)
        {
            // Collects the Material entities selected in the Data view outline; the operation goes
            // on only when exactly one is found.
            List<DataReference> drMats = Util.GetSelectedEntityInOutline(context.Workspace.GetView("Data"), "Material", false, false);

            //
            // Check edit.
            //
            using (LockHelper.ContainerReadLock(context.CommandContext, Models.OutlineModel.Instance(context.Workspace).Container))
            {
                // The outline container's read lock is held across this editability check and the
                // creation loop below, while DoCreateMaterialProperty suspends locks around its
                // own commands.
                if (drMats == null || drMats.Count != 1 || !Util.IsEDContainerEditable(context.CommandContext, Models.OutlineModel.Instance(context.Workspace).Container))
                {
                    // Returns without any message when nothing is selected, when several materials
                    // are selected, or when the container cannot be edited.
                    return;
                }

                //
                // First only one property can actually be selected, but loop and just handle it when found.
                //
                ToolboxMaterialProperty metaProperty = null;

                // Entries whose Tag is not a ToolboxMaterialProperty leave metaProperty unchanged.
                foreach (Melmedex.UI.Views.IToolboxEntry selection in context.View.GetSelection<Melmedex.UI.Views.IToolboxEntry>())
                {
                    // Check if an item is selected in the toolbox...
                    if ((selection.Tag as ToolboxMaterialProperty) != null)
                    {
                        metaProperty = selection.Tag as ToolboxMaterialProperty;
                    }

                    if (metaProperty != null)
                    {
                        // Each creation targets the single selected material, drMats[0].
                        DoCreateMaterialProperty(context.View, drMats[0], metaProperty);
                    }                    
                }
            }
        }

        /// <summary>
        /// Creates a property named by the toolbox entry on the material that owns drMat, stores
        /// its display name and then tries to attach a curve fit. The creation route is picked in
        /// order: a "source" qualifier on the property data, then a non-empty qualifier-collection
        /// string on the entry, then a plain create with name, method and behavior.
        /// </summary>
        internal static void DoCreateMaterialProperty(View view, DataReference drMat, ToolboxMaterialProperty metaProperty)
        {
            // The reference passed in is replaced by its owning material; a null result ends the
            // call with nothing created.
            drMat = Util.GetOwnerMaterial(view, drMat);
            if (drMat == null) return;

            // TryBind is used, so a reference that cannot be bound as an IMaterial ends the call
            // without an exception.
            IMaterial material = view.Project.TryBind<IMaterial>(drMat);
            if (material != null)
            {
                string name = metaProperty.Name;
                // An entry with a null or empty name creates nothing and leaves the DetailModel
                // unchanged.
                if (!string.IsNullOrEmpty(name))
                {
                    string method = metaProperty.Method;
                    string behavior = metaProperty.Behavior;

                    // Stays null when the create command returns no reference; AddCurveFit then
                    // returns at once.
                    DataReference drMatProp = null;
                    // Locks are suspended while the create commands run synchronously through
                    // InvokeAndWait, until this using block disposes.
                    using (LockHelper.SuspendLocks(Melmedex.Core.Commands.CurrentContext.AsQueryContext))
                    {
                            // always create properties with a single propertyData using new ToolboxmaterialProperty.target
                        bool hasPropertyDataSource =
                           Melmedex.EngineeringData.Commands.Util.PropertyDataHasQualifier(
                               new MaterialPropertyKey(metaProperty.Name, metaProperty.Method, metaProperty.Behavior, ""),
                               "source");
                        // Asks whether the property data for this name, method and behavior, with
                        // an empty fourth key part, has a "source" qualifier; only then is an
                        // explicit qualifier dictionary built.
                        if (hasPropertyDataSource)
                        {
                            // An empty method or behavior is left out rather than stored as an
                            // empty qualifier; a method with no behavior yields only "Definition",
                            // plus "source" when Target has an entry.
                            Dictionary<string, string> qualifiers = new Dictionary<string, string>();
                            if (!string.IsNullOrEmpty(method))
                            {
                                qualifiers.Add("Definition", method);
                            }
                            if (!string.IsNullOrEmpty(behavior))
                            {
                                qualifiers.Add("Behavior", behavior);
                            }
                            // should always have top item
                            if (metaProperty.Target.Count > 0)
                            {
                                // Only the first Target entry becomes the source; an empty Target
                                // leaves "source" out.
                                qualifiers.Add("source", metaProperty.Target[0]);
                            }
                            drMatProp = CreateMaterialProperty.InvokeAndWait(CurrentContext.AsCommandContext,
                                drMat, name, method, behavior, qualifiers);
                        }
                        else if (!string.IsNullOrEmpty(metaProperty.QualifierColl))
                        {
                            // The entry's qualifier-collection string is turned into a collection
                            // with options, and only its active qualifiers go to the create
                            // command.
                            IQualifierColl qualifierColl = QualifierCollHelper.CreateQualifierCollWithOptions(metaProperty.QualifierColl);
                            drMatProp = CreateMaterialProperty.InvokeAndWait(CurrentContext.AsCommandContext,
                                drMat, name, method, behavior, QualifierCollHelper.ActiveQualifierColl(qualifierColl.Iterator));
                        }
                        else
                        {
                            // With no qualifiers, the command receives only name, method and
                            // behavior.
                            drMatProp = CreateMaterialProperty.InvokeAndWait(CurrentContext.AsCommandContext,
                                drMat, name, method, behavior);
                        }
                    }

                    // The display name is built from name, method, behavior and their affixes and
                    // stored as NewProperty in the workspace's DetailModel; this happens even when
                    // drMatProp is null.
                    Models.DetailModel.Instance(view.Workspace).NewProperty =
                        LocaleHelper.GetFullDisplayNameForMaterialProperty(metaProperty.Name, metaProperty.Method, metaProperty.MethodAffix, metaProperty.Behavior, metaProperty.BehaviorAffix, false);

                    // check for predefined curve fit and add it
                    AddCurveFit(view, drMat, drMatProp);
                }
            }
        }

        /// <summary>
        /// Attaches a curve fit to the new property's data when the curve-fit manager offers a fit
        /// and the owning material already has at least one of that fit's dependency properties.
        /// Each early return leaves the property without a curve fit.
        /// </summary>
        private static void AddCurveFit(View view, DataReference drMat, DataReference drMatProperty)
        {
            // A missing reference, or one that is no longer alive, ends the call.
            if (drMatProperty == null || !drMatProperty.IsAlive)
                return;

            IMaterialProperty materialProperty = view.Project.TryBind<IMaterialProperty>(drMatProperty);
            if (materialProperty == null) return;

            // Looks up the property data whose qualifiers match the property's own type name and
            // qualifier collection.
            IMaterialPropertyData materialPropertyData = materialProperty.GetMaterialPropertyDataByQualifier(materialProperty.TypeName, materialProperty.QualifierColl);
            if (materialPropertyData == null) return;

            // The property data is cast to IVariableTable to get its data reference; a null
            // reference ends the call.
            DataReference drPropertyData = Melmedex.EngineeringData.DataModel.Addin.GetPropertyDataDataReference((IVariableTable)materialPropertyData);
            if (drPropertyData == null) return;

            // Holds the fit that will be added; it stays null when no fit is available.
            CurveFitOption matCurveFitOption = null;
            // Becomes true only when a dependency property is found on the owning material.
            bool bSatisfyDependency = false;
            // Check if there is a CurveFit registered for this property data
            // if yes, check if the curve fit property should be included in the into material
            lock (CurveFitManager.ClassLock)
            {
                // The manager's ClassLock is held while fits are listed and dependencies are
                // checked; Util.AddCurveFit runs after the lock is released.
                IEnumerable<CurveFitOption> curveFitOptions = CurveFitManager.Instance.GetAvailableFits(
                    CurrentContext.AsCommandContext, drMatProperty, drPropertyData);
                CurveFitManager.Instance.GetRegisteredCurveFitter(drPropertyData);
                // The loop keeps the last option the enumeration yields, so with options A then B,
                // B is used.
                foreach (CurveFitOption curveFitOption in curveFitOptions)
                {
                    matCurveFitOption = curveFitOption;
                }

                // No available fit means nothing to add.
                if (matCurveFitOption == null)
                {
                    return;
                }
                // if curvefit depend on other properties, check if denpendent properties is span from the material
                foreach (string dependencyPropertyType in matCurveFitOption.Dependencies)
                {
                    // The owning material is looked up again for each dependency, and the first
                    // dependency type it has as a property ends the search.
                    DataReference dr = Util.GetOwnerMaterial(view, drMatProperty);
                    // Binds through the current query context's project, not the view's; a failed
                    // bind skips that dependency.
                    IMaterial material = Melmedex.Core.Commands.CurrentContext.AsQueryContext.Project.TryBind<IMaterial>(dr);

                    if (material != null)
                    {
                        IMaterialProperty matPropDependency = material.GetPropertyByType(dependencyPropertyType);
                        if (matPropDependency != null)
                        {
                            bSatisfyDependency = true;
                            break;
                        }
                    }
                }
            }


            // The fit is added only when a dependency was satisfied, so a fit whose Dependencies
            // list is empty is never added here.
            if (bSatisfyDependency)
                Util.AddCurveFit(CurrentContext.AsCommandContext, drMat, drPropertyData, matCurveFitOption);
        }

        /// <summary>
        /// GUI item call-back.
        /// </summary>
        /// <param name="context">GuiInformationContext instance.</param>
        public void GuiItemCallBack(GuiInformationContext context)
        {
            // The item is shown only after the add-in has initialized, while engineering data is
            // being edited, and only in the Toolbox view.
            if (!Addin.HasInitialized || !EditEngineeringData.IsEditingED(context.Workspace) || context.View.Name != "Toolbox")
            {
                context.Visible = context.Enabled = false;
                return;
            }

            // Containing material of selection.
            // Currently this is only supported when a single material is selected. Having options included for multiple materials complicates things when
            // material is suppressed.
            DataReference drMat = null;
            // Requires exactly one Data view selection and requires it to be a Material; a second
            // item, or any non-Material item, hides and disables the operation.
            foreach (DataReference drSel in context.Workspace.GetView("Data").GetSelection<DataReference>())
            {
                if (drMat != null)
                {
                    context.Visible = context.Enabled = false;
                    return;
                }
                if (drSel.Type != "Material")
                {
                    context.Visible = context.Enabled = false;
                    return;
                }
                drMat = drSel;
            }

            // An empty Data view selection also hides the operation.
            if (drMat == null)
            {
                context.Visible = context.Enabled = false;
                return;
            }

            //
            // Check edit.
            //
            using (LockHelper.ContainerReadLock(context.QueryContext, drMat.Container))
            {
                // The container must be an engineering data container and must be editable; a
                // project container is also refused while a slave cell is being viewed.
                if (drMat == null || !Melmedex.EngineeringData.Commands.Util.IsEDContainer(context.QueryContext, drMat.Container) || !Util.IsEDContainerEditable(context.QueryContext, drMat.Container) ||
                    (Melmedex.EngineeringData.Commands.Util.IsProjectEDContainer(context.QueryContext, drMat.Container) && EditEngineeringData.IsViewingSlaveEDCell))
                {
                    context.Visible = context.Enabled = false;
                    return;
                }

                // Get material.
                IMaterial material = context.QueryContext.Project.Bind<IMaterial>(drMat);

                // allProperties becomes true once a toolbox entry passes the checks;
                // bDuplicateOnly marks an entry that would add nothing new.
                bool allProperties = false;
                bool bDuplicateOnly = false;
                // Loop through selected items.
                foreach (Melmedex.UI.Views.IToolboxEntry tbe in context.View.GetSelection<Melmedex.UI.Views.IToolboxEntry>())
                {
                    // A single entry not tagged with a ToolboxMaterialProperty hides the operation
                    // for the whole selection.
                    ToolboxMaterialProperty metaProperty = tbe.Tag as ToolboxMaterialProperty;

                    if (metaProperty == null)
                    {
                        context.Visible = context.Enabled = false;
                        return;
                    }

                    // Check if property exists on material.
                    IMaterialProperty matProp = material.MaterialProperties.GetByType(metaProperty.Name);
                    // When the material already has a property of this type, the master material's
                    // version of that property gives the list of property data to compare against.
                    if (matProp != null)
                    {
                        // Check if IMaterialProperty selected for adding will just add identical PropertyData.
                        bool bNewPropertyDataFound = false;

                        IMaterialProperty metaMaterialProperty = Melmedex.EngineeringData.Commands.Addin.MasterMaterial.GetPropertyByType(matProp.TypeName);

                        // New data is found when any master property data has no counterpart in
                        // the existing property, matched on type name and qualifier collection.
                        foreach (IMaterialPropertyData metaMaterialPropertyData in metaMaterialProperty.MaterialPropertyDatas)
                        {
                            IVariableTable vt = metaMaterialPropertyData as IVariableTable;
                            IMaterialPropertyData materialPropertyData = matProp.MaterialPropertyDatas.GetByQualifier(vt.TypeName, vt.QualifierColl, false, true) as IMaterialPropertyData;
                            if (materialPropertyData == null)
                            {
                                bNewPropertyDataFound = true;
                                break;
                            }
                        }
                        // When all master data is already present, including the entry would only
                        // duplicate data, so the scan stops. If this happens on the first entry,
                        // allProperties is still false and the item is hidden; on a later entry it
                        // stays visible but disabled.
                        if (!bNewPropertyDataFound)
                        {
                            context.Enabled = false;
                            bDuplicateOnly = true;
                            break;
                        }
                    }
                    // An entry whose property does not exist yet on the material, or would bring
                    // new data, counts as includable.
                    allProperties = true;
                }
                context.Visible = allProperties;
                // Enabled needs an accepted entry, no duplicate-only entry and a material that is
                // not suppressed for editing; this replaces the earlier Enabled = false.
                context.Enabled = (allProperties && !bDuplicateOnly) ? !Melmedex.EngineeringData.Commands.Util.IsEntitySuppressedForEditing(context.QueryContext, drMat) : false;
            }
        }

        #endregion
    }

    /// <summary>
    /// Op to create propertyData in material from toolbox.
    /// </summary>
    /// <remarks>
    /// Used from both selection in toolbox properties and selecting property in ed.
    /// </remarks>
    [GuiOperation("Include Item")]
    [ContextMenuEntry(Priority = 11.3f)]
    [Visibility(AttributeOptions.EditingED | AttributeOptions.PropertyItemSelected | AttributeOptions.PropertyDataEntitySelected)]
    public class CreateMaterialPropertyDataFromToolbox : IGuiOperation, IGuiOperationContainer
    {
        #region IGuiOperation Members
        /// <summary>
        /// Invoke.
        /// </summary>
        /// <param name="context">The GuiOperationContext instance.</param>
        public void Invoke(GuiOperationContext context)
        {
            //
            // First only one MaterialProperty can actually be selected, but loop and just handle it when found.
            //
            Models.PropertyDataTag tag = null;
            ToolboxMaterialProperty metaProperty = null;

            // Both variables keep their values across iterations, and the PropertyDataTag branch
            // is tested first, so once a tag has been seen that route is taken.
            foreach (Melmedex.UI.Views.IToolboxEntry selection in context.View.GetSelection<Melmedex.UI.Views.IToolboxEntry>())
            {
                // First check if an item is selected in the toolbox...
                if (selection.Tag is Models.PropertyDataTag)
                {
                    tag = selection.Tag as Models.PropertyDataTag;
                }
                else if (selection.Tag is ToolboxMaterialProperty)
                {
                    metaProperty = selection.Tag as ToolboxMaterialProperty;
                }

                // Found trough toolbox meta property...
                if (tag != null)
                {
                    // The target property and its property data come from the single SelectionTag
                    // in the Property view; without one, both references are null and the
                    // operation returns.
                    SelectionTag propTag = context.Workspace.GetView("Property").GetSingleUISelection<SelectionTag>();

                    DataReference drMatProp = propTag == null ? null : propTag.PropertyDataReference;
                    DataReference drMatPropData = propTag == null ? null : propTag.PropertyDataDataReference;
                    // dataSet is 0 when there is no property data or no "Data Set" qualifier, the
                    // parsed number when it is numeric, and 1 when the text does not parse; "3"
                    // gives 3 and "x" gives 1.
                    int dataSet = 0;

                    if (drMatPropData != null)
                    {
                        IMaterialPropertyData propertyData = context.Project.TryBind<IMaterialPropertyData>(drMatPropData);
                        if (propertyData != null)
                        {
                            Melviren.TabularData.IQualifier qDataSet = propertyData.QualifierColl.GetByName("Data Set");
                            if (qDataSet != null && !int.TryParse(qDataSet.Qualification, out dataSet))
                            {
                                dataSet = 1;
                            }
                        }
                    }

                    if (drMatProp == null)
                        return;

                    // The read lock on the property's container is held while the new data is
                    // created.
                    using (LockHelper.ContainerReadLock(context.CommandContext, drMatProp.Container))
                    {
                        if (drMatProp == null || !Melmedex.EngineeringData.Commands.Util.IsEDContainer(context.CommandContext, drMatProp.Container))
                            return;

                        // Create collection.
                        IQualifierColl qualifierColl = QualifierCollHelper.CreateQualifierColl(tag.QualifierColl);
                        // Collect Behavior/Method qualifiers.
                        Melviren.TabularData.IQualifier qDef = qualifierColl.GetByName("Definition");
                        // Method and behavior come from the tag's "Definition" and "Behavior"
                        // qualifiers, and are empty when a qualifier is absent.
                        string method = qDef == null ? string.Empty : qDef.Qualification;
                        Melviren.TabularData.IQualifier qBehavior = qualifierColl.GetByName("Behavior");
                        string behavior = qBehavior == null ? string.Empty : qBehavior.Qualification;

                        // The tag's full qualifier collection is passed too, so its qualifiers are
                        // copied into the create command's dictionary.
                        DoCreateMaterialPropertyData(context.View, drMatProp, tag.TypeName, method,
                                    tag.AffixDefMethod, behavior, tag.AffixBehavior, dataSet, qualifierColl);
                    }
                }
                else if (metaProperty != null)  // Alternate solution, do a match directly on the matching property and propertyData.
                {
                    // The alternate route uses the Data view's single UI selection, bound as a
                    // MaterialDataObject.
                    DataReference dr = context.Workspace.GetView("Data").GetSingleUISelection<DataReference>();

                    if (dr == null)
                        return;

                    using (LockHelper.ContainerReadLock(context.CommandContext, dr.Container))
                    {
                        if (dr == null || !Melmedex.EngineeringData.Commands.Util.IsEDContainer(context.CommandContext, dr.Container))
                            return;

                        DataReference drMatProp = null;
                        MaterialDataObject mat = context.Project.TryBind<MaterialDataObject>(dr);
                        // Finds the first property of the material whose TypeName equals the
                        // toolbox entry's name; if none matches, the operation ends.
                        foreach (DataReference d in mat.MaterialPropertyColl)
                        {
                            MaterialPropertyDataObject matPropDataObj = context.Project.TryBind<MaterialPropertyDataObject>(d);
                            string p = matPropDataObj.TypeName;
                            if (p == metaProperty.Name)
                            {
                                drMatProp = d;
                                break;
                            }
                        }

                        if (drMatProp == null)
                            return;

                        IMaterialProperty matProp = context.View.Project.TryBind<IMaterialProperty>(drMatProp);
                        if (matProp != null)
                        {
                            // Get property.
                            // Get propertyData matching metaProperty.
                            IMaterialProperty metaMaterialProperty = Melmedex.EngineeringData.Commands.Addin.MasterMaterial.GetPropertyByType(matProp.TypeName);

                            // Every master property data whose DefinitionMethod and Behavior both
                            // equal the entry's is created on the property, with data set 0 and
                            // the master's qualifier collection; several matches create several
                            // items.
                            foreach (IMaterialPropertyData metaMaterialPropertyData in metaMaterialProperty.MaterialPropertyDatas)
                            {
                                IVariableTable vt = metaMaterialPropertyData as IVariableTable;
                                if (vt.DefinitionMethod == metaProperty.Method && vt.Behavior == metaProperty.Behavior)
                                    DoCreateMaterialPropertyData(context.View, drMatProp, vt.TypeName, metaProperty.Method,
                                        metaProperty.MethodAffix, metaProperty.Behavior, metaProperty.BehaviorAffix, 0, vt.QualifierColl);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Creates one property data item under drProp and publishes its display name to the
        /// DetailModel. The qualifiers are those of qualifierColl plus, for a positive dataSet, the
        /// data set entries; a null collection with dataSet 0 passes null qualifiers.
        /// </summary>
        internal static void DoCreateMaterialPropertyData(View view, DataReference drProp, string typeName, string defMethod, string defMethodAffix,
            string behavior, string behaviorAffix, int dataSet, IQualifierColl qualifierColl)
        {
            // A null or empty type name creates nothing.
            if (!string.IsNullOrEmpty(typeName))
            {
                IMaterialProperty matProp = view.Project.TryBind<IMaterialProperty>(drProp);
                if (matProp != null)
                {
                    DataReference drPropData = null;
                    using (LockHelper.SuspendLocks(Melmedex.Core.Commands.CurrentContext.AsQueryContext))
                    {
                        Dictionary<string,string> qualifiers = null;
                        if (qualifierColl != null)
                        {
                            qualifiers = new Dictionary<string, string>();
                            foreach (Melviren.TabularData.IQualifier qual in qualifierColl)
                            {
                                // Assigning through the indexer means a repeated qualifier name
                                // keeps the later qualification instead of throwing.
                                qualifiers[qual.Name] = qual.Qualification;
                            }
                        }
                        // A positive dataSet adds "Data Set", and copies the property's "Data Set
                        // Information" when the property has one and the dictionary lacks it;
                        // dataSet 2 on a property without that qualifier adds only "Data Set" =
                        // "2".
                        if (dataSet > 0)
                        {
                            if (qualifiers == null)
                                qualifiers = new Dictionary<string, string>();
                            qualifiers["Data Set"] = dataSet.ToString();
                            Melviren.TabularData.IQualifier qDataSetInfo = matProp.QualifierColl.GetByName("Data Set Information");
                            if (qDataSetInfo != null && !qualifiers.ContainsKey("Data Set Information"))
                                qualifiers["Data Set Information"] = qDataSetInfo.Qualification;
                        }
                        // Creation runs synchronously while locks are suspended.
                        drPropData = CreateMaterialPropertyData.InvokeAndWait(CurrentContext.AsCommandContext, drProp, typeName, defMethod, behavior, qualifiers);
                    }

                    if (drPropData != null)
                    {
                        IVariableTable vt = CurrentContext.AsQueryContext.Project.Bind<IVariableTable>(drPropData);
                        // The UseDefinitionMethodInName preference selects the composed display
                        // name; otherwise the created variable table's own name is shown. When
                        // creation returns null, nothing is published.
                        if (Core.Preference.Instance.UseDefinitionMethodInName)
                        {
                            Models.DetailModel.Instance(view.Workspace).NewProperty =
                                LocaleHelper.GetFullDisplayNameForMaterialProperty(typeName, defMethod, defMethodAffix, behavior, behaviorAffix, false);
                        }
                        else
                        {
                            Models.DetailModel.Instance(view.Workspace).NewProperty = vt.Name;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// GUI item call-back.
        /// </summary>
        /// <param name="context">GuiInformationContext instance.</param>
        public void GuiItemCallBack(GuiInformationContext context)
        {
            // Check whether we can enable / disable the operation.
            if (!CanInvokeGuiOperation(context))
            {
                // Visibility and enablement are set together from one check.
                context.Visible = context.Enabled = false;
                return;
            }

            // Okay to go?
            context.Visible = context.Enabled = true;
        }

        /// <summary>
        /// Determine whether this operation can add property.
        /// </summary>
        /// <param name="context">GuiInformationContext instance.</param>
        /// <returns>True if can add.</returns>
        public static bool CanInvokeGuiOperation(GuiInformationContext context)
        {
            // Same gating as Include Property: initialized add-in, engineering data being edited,
            // Toolbox view.
            if (!Addin.HasInitialized || !EditEngineeringData.IsEditingED(context.Workspace))
            {
                return false;
            }
            if (context.View.Name != "Toolbox")
            {
                return false;
            }
            // Containing material of selection.
            // Currently this is only supported when a single material is selected. Having options included for multiple materials complicates things when
            // material is suppressed.
            DataReference drMat = null;
            // Exactly one Data view selection, and it must be a Material.
            foreach (DataReference drSel in context.Workspace.GetView("Data").GetSelection<DataReference>())
            {
                if (drMat != null)
                {
                    return false;
                }
                if (drSel.Type != "Material")
                {
                    return false;
                }
                drMat = drSel;
            }

            if (drMat == null)
            {
                return false;
            }

            //
            // Check edit.
            //
            using (LockHelper.ContainerReadLock(context.QueryContext, drMat.Container))
            {
                // Same container rules as Include Property: engineering data container, editable,
                // and not a project container while a slave cell is viewed.
                if (drMat == null || !Melmedex.EngineeringData.Commands.Util.IsEDContainer(context.QueryContext, drMat.Container) || !Util.IsEDContainerEditable(context.QueryContext, drMat.Container) ||
                    (Melmedex.EngineeringData.Commands.Util.IsProjectEDContainer(context.QueryContext, drMat.Container) && EditEngineeringData.IsViewingSlaveEDCell))
                {
                    return false;
                }
            }

            // The toolbox scan runs under its own read lock.
            using (LockHelper.ContainerReadLock(context.QueryContext, drMat.Container))
            {
                // Get material.
                IMaterial material = context.QueryContext.Project.Bind<IMaterial>(drMat);

                bool somethingSelected = false;
                // Loop through selected items.
                foreach (Melmedex.UI.Views.IToolboxEntry tbe in context.View.GetSelection<Melmedex.UI.Views.IToolboxEntry>())
                {
                    // Each selected toolbox entry must be enabled and tagged with a
                    // PropertyDataTag; one failing entry rejects the whole selection.
                    if (!tbe.Enabled)
                        return false;

                    Models.PropertyDataTag tag = tbe.Tag as Models.PropertyDataTag;

                    if (tag == null)
                    {
                        return false;
                    }

                    somethingSelected = true;
                }

                // An empty toolbox selection returns false.
                if (somethingSelected)
                    return true;

                return false;
            }
        }
        #endregion
    }

    /// <summary>
    /// ImportFromDataProviderSlot1 operation class.
    /// </summary>
    [GuiOperation("Import From DataProvider Slot 1")]
    [MenuEntry("File", Priority = 10.7f)]
    [Visibility(AttributeOptions.EditingED)]
    public class ImportFromDataProviderSlot1 : IGuiOperation, IGuiOperationContainer
    {
        /// <summary>
        /// Version of invoke actual implementation for this command
        /// </summary>
        /// <param name="context"></param>
        public void Invoke(GuiOperationContext context)
        {
            // The work is in InvokeSlot; only the slot value differs between the three import
            // classes.
            InvokeSlot(context, DPMImportGuiSlot.Slot1);
        }

        /// <summary>
        /// Version of GuiItemCallback actual implementation for this command
        /// </summary>
        /// <param name="context"></param>
        public void GuiItemCallBack(GuiInformationContext context)
        {
            GuiItemCallbackSlot(context, DPMImportGuiSlot.Slot1);
        }

        /// <summary>
        /// Imports materials from the data source chosen through the given import slot.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="slot"></param>
        public static void InvokeSlot(GuiOperationContext context, DPMImportGuiSlot slot)
        {
            // Util.GetCurrentContainer supplies the target container; without one, nothing is
            // imported.
            DataContainerReference dc = Util.GetCurrentContainer(context);
            if (null == dc)
                return;

            // The data provider manager resolves the slot to a data source; a null result imports
            // nothing.
            Melmedex.EngineeringData.DataProvider.Interfaces.IDataSource ds = DataProviderManager.InvokeImportSlot(slot);
            if (null != ds)
            {
                // Materials are read synchronously into the container, identified by the data
                // item's unique ID and the provider proxy's company and provider name.
                ReadMaterials.InvokeAndWait(context.CommandContext, dc, ds.DataItem.UniqueID, ds.DataProviderProxy.Company,
                    ds.DataProviderProxy.ProviderName);
            }
        }

        /// <summary>
        /// Actual implementation of GuiItemCallBack for this command
        /// </summary>
        /// <param name="context"></param>
        /// <param name="slot"></param>
        public static void GuiItemCallbackSlot(GuiInformationContext context, DPMImportGuiSlot slot)
        {
            // The import entries appear only after initialization and while engineering data is
            // being edited.
            if (!Addin.HasInitialized || !EditEngineeringData.IsEditingED(context.Workspace))
            {
                context.Visible = context.Enabled = false;
                return;
            }

            bool visible;
            bool enabled;
            string commandName;
            string iconAddress;
            // The manager reports whether the slot is valid and, for a valid slot, its visibility,
            // enablement, caption and icon.
            bool isValidSlot = DataProviderManager.GetImportSlotState(slot, out visible, out enabled, out commandName, out iconAddress);

            // For an invalid slot the context is left as it is.
            if (isValidSlot)
            {
                // Caption and image come from the provider, so each slot can show its own text and
                // icon.
                context.Text = commandName;
                context.Visible = visible;
                context.Enabled = enabled;
                context.Image = iconAddress;
            }
        }
    }
    
    /// <summary>
    /// ImportFromDataProviderSlot2 operation class.
    /// </summary>
    [GuiOperation("Import From DataProvider Slot 2")]
    [MenuEntry("File", Priority = 10.8f)]
    [Visibility(AttributeOptions.EditingED)]
    public class ImportFromDataProviderSlot2 : IGuiOperation, IGuiOperationContainer
    {
        /// <summary>
        /// Version of invoke actual implementation for this command
        /// </summary>
        /// <param name="context"></param>
        public void Invoke(GuiOperationContext context)
        {
            // Slot 2 reuses slot 1's import logic with its own slot value.
            ImportFromDataProviderSlot1.InvokeSlot(context, DPMImportGuiSlot.Slot2);
        }

        /// <summary>
        /// Version of GuiItemCallback actual implementation for this command
        /// </summary>
        /// <param name="context"></param>
        public void GuiItemCallBack(GuiInformationContext context)
        {
            // Slot 2's menu state is computed by slot 1's shared callback.
            ImportFromDataProviderSlot1.GuiItemCallbackSlot(context, DPMImportGuiSlot.Slot2);
        }
    }

    /// <summary>
    /// ImportFromDataProviderSlot3 operation class.
    /// </summary>
    [GuiOperation("Import From DataProvider Slot 3")]
    [MenuEntry("File", Priority = 10.9f)]
    [Visibility(AttributeOptions.EditingED)]
    public class ImportFromDataProviderSlot3 : IGuiOperation, IGuiOperationContainer
    {
        /// <summary>
        /// Version of invoke actual implementation for this command
        /// </summary>
        /// <param name="context"></param>
        public void Invoke(GuiOperationContext context)
        {
            // Pass through while logic is in slot one.
            ImportFromDataProviderSlot1.InvokeSlot(context, DPMImportGuiSlot.Slot3);
        }

        /// <summary>
        /// Version of GuiItemCallback actual implementation for this command
        /// </summary>
        /// <param name="context"></param>
        public void GuiItemCallBack(GuiInformationContext context)
        {
            // Pass through while logic is in slot one.
            ImportFromDataProviderSlot1.GuiItemCallbackSlot(context, DPMImportGuiSlot.Slot3);
        }
    }
}
