/*
 * Builds the child rows of a detail tree-table lazily: each method is an iterator, so nodes and
 * their cells are only created as the caller enumerates them. GetChildNodes expands a curve-fit
 * registry into qualifier rows, taken from the first sheet of the fitted tabular data, followed by
 * one row per dependency property found on the owning material. GetChildNodesPropertyData yields a
 * single "Curve Fitting" row when a curve fitter is registered for the selected property data.
 * GetChildNodesResponseFunction yields parameter rows driven by the master material's
 * "Experimental Data" variables. CreateAppendixCells supplies four cells for every row, and for
 * response-function rows it reads the suppression datum and marks the node struck out.
 */
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.EngineeringData.Commands;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Utilities.Locking;
using Melmedex.UI.Views;
using Melviren.TabularData;
using System;

namespace Melmedex.EngineeringData.Gui.Models
{
    /// <summary>
    /// Data Model for rendering Detail View of component
    /// </summary>
    public partial class DetailModel : TreeTableModel
    {
        /// <summary>
        /// Create Detail Model's Child Nodes in a Lazy way
        /// </summary>
        /// <param name="context">The global object/state context of the program</param>
        /// <param name="selectionTag">The TreeNodeInfo's Tag object for the component</param>
        /// <returns>An enumerator of Detail Model's Child Nodes</returns>
        public IEnumerable<TreeNodeInfo> GetChildNodes(IQueryContext context, SelectionTag selectionTag)
        {
            // The cast only filters out a null argument; when tag is null the enumeration is
            // simply empty.
            SelectionTag tag = selectionTag as SelectionTag;
            if (tag != null)
            {
                CurveFitRegistry curveFitRegistry = tag.CurveFitRegistry;
                if (curveFitRegistry != null && curveFitRegistry.CurveFittedDataReference != null)
                {
                    // The curve-fitted data is bound through the current command context's project
                    // rather than the context argument; a failed bind returns null and skips the
                    // qualifier rows.
                    CurveFitDataObject cfdo = Melmedex.Core.Commands.CurrentContext.AsQueryContext.Project.TryBind<CurveFitDataObject>(curveFitRegistry.CurveFittedDataReference);
                    if (cfdo != null && cfdo.CurveFitData != null)
                    {
                        FilterTabularData cfdata = Melmedex.Core.Commands.CurrentContext.AsQueryContext.Project.TryBind<FilterTabularData>(cfdo.CurveFitData);
                        // Only the first sheet of the filtered tabular data is read; an empty
                        // iterator or a failed bind yields no qualifier rows at all.
                        ISheetInfoIter sheetInfoIter = cfdata != null ? cfdata.GetSheetInfoIter() : null;
                        if (sheetInfoIter != null && sheetInfoIter.MoveNext())
                        {
                            ISheetInfo cfTabularData = sheetInfoIter.Current;
                            // Because this is an iterator, the read lock on the curve-fit data's
                            // container stays held across each yield below and is released only
                            // when enumeration finishes or the enumerator is disposed.
                            using (LockHelper.ContainerReadLock(context, cfdo.CurveFitData.Container))
                            {
                                if (cfTabularData != null)
                                {
                                    IQualifierIter qualifierList = cfTabularData.QualifierList;
                                    while (qualifierList.MoveNext())
                                    {
                                        // A qualifier becomes a row only if it has a non-empty
                                        // qualification value and is not one of the hidden
                                        // qualifiers.
                                        if (!String.IsNullOrEmpty(qualifierList.Current.Qualification) && !IsHiddenQualifier(qualifierList.Current.Name))
                                        {
                                            // The child tag is derived from the parent tag plus
                                            // the qualifier name and is typed as Qualifier so
                                            // later handlers can tell these rows apart from
                                            // property data rows.
                                            SelectionTag childTag = new SelectionTag(tag, qualifierList.Current.Name);
                                            childTag.SelectionType = SelectionTag.ESelectionType.Qualifier;
                                            TreeNodeInfo node = new TreeNodeInfo(childTag);
                                            node.ReadOnly = true;
                                            node.BackColor = TableView.ReadWriteCellColor;
                                            node.DisplayText = Locale.GetQualifierName(qualifierList.Current.Name);
                                            // The appendix cells are copied into a list here, so
                                            // they are fully built while the container lock is
                                            // still held.
                                            node.Cells = new List<TableCellInfo>(CreateAppendixCellsForQualifier(node, context, childTag, qualifierList.Current));
                                            yield return node;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // This second phase is independent of the first: it runs whether or not any
                // qualifier rows were produced, as long as the registry has an option.
                if (curveFitRegistry != null && curveFitRegistry.Option != null)
                {
                    // Each dependency type name yields one row per visible property data of that
                    // type on the owning material, or a single placeholder row when the material
                    // lacks that property.
                    foreach (string propertyTypeName in curveFitRegistry.Option.Dependencies)
                    {
                        CurveFitDataObject cfdo = context.Project.TryBind<CurveFitDataObject>(curveFitRegistry.CurveFittedDataReference);

                        // The owner material is resolved from the View and the selected property
                        // reference; if it cannot be bound, this dependency yields no row at all.
                        DataReference owner = Util.GetOwnerMaterial(View, tag.PropertyDataReference);
                        IMaterial osource = context.Project.TryBind<IMaterial>(owner);
                        if (osource != null)
                        {
                            // Note : Multiple types of property data can exist. Must make sure to list each for user selection.
                            IMaterialProperty mp = osource.GetPropertyByType(propertyTypeName);
                            if (mp != null)
                            {
                                foreach (IMaterialPropertyData mpd in mp.MaterialPropertyDatas)
                                {
                                    // ShouldShowPropertyData decides which of several property
                                    // data entries of the same property are listed.
                                    if (ShouldShowPropertyData(mp, mpd))
                                    {
                                        DataReference propertyDataReference = Melmedex.EngineeringData.DataModel.Addin.GetPropertyDataReference(mp.ID);
                                        DataReference propertyDataDataReference = Melmedex.EngineeringData.DataModel.Addin.GetPropertyDataDataReference(mpd.ID);
                                        // The child tag points at both the property and its
                                        // specific property data and is given the registry, so the
                                        // row stays linked to the curve fit it came from.
                                        SelectionTag childTag = new SelectionTag(Melmedex.Core.Commands.CurrentContext.AsCommandContext, propertyDataReference, propertyDataDataReference, null, SelectionTag.ESelectionType.PropertyData);
                                        childTag.CurveFitRegistry = curveFitRegistry;

                                        TreeNodeInfo node = new TreeNodeInfo(new DataReferenceSpec(), childTag, "MaterialPropertyData24x16", string.Empty);
                                        node.ReadOnly = true;
                                        node.BackColor = TableView.ReadWriteCellColor;
                                        string trimmedString;
                                        string dataDescriptor;
                                        // GetTrimmedString splits the data name into a trimmed
                                        // type name and a descriptor; the row text is the
                                        // localized type name with the descriptor appended.
                                        trimmedString = Melmedex.EngineeringData.Core.Util.GetTrimmedString(mpd.Name, mpd.AppendFormat, out dataDescriptor);
                                        node.DisplayText = Locale.GetTypeName(trimmedString) + dataDescriptor;
                                        // The display text is cached under the trimmed name, with
                                        // the remaining key parts left empty.
                                        CacheDisplayText(trimmedString, string.Empty, string.Empty, string.Empty, node.DisplayText);
                                        node.Cells = CreateAppendixCells(node, Melmedex.Core.Commands.CurrentContext.AsQueryContext, childTag);

                                        yield return node;
                                    }
                                }
                            }
                            else
                            {
                                // Placeholder row: its tag has no property or data references, so
                                // CreateAppendixCells gives it only empty cells, yet the
                                // dependency still shows under its own localized type name.
                                SelectionTag childTag = new SelectionTag(Melmedex.Core.Commands.CurrentContext.AsCommandContext, null, null,
                                        null, SelectionTag.ESelectionType.PropertyData);
                                TreeNodeInfo node = new TreeNodeInfo(new DataReferenceSpec(), childTag,
                                    "MaterialPropertyData24x16", string.Empty);

                                node.ReadOnly = true;
                                node.BackColor = TableView.ReadWriteCellColor;
                                node.DisplayText = Locale.GetTypeName(propertyTypeName);
                                CacheDisplayText(propertyTypeName, string.Empty, string.Empty, string.Empty, node.DisplayText);
                                node.Cells = CreateAppendixCells(node, Melmedex.Core.Commands.CurrentContext.AsQueryContext, childTag);

                                yield return node;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Create Detail Model's Child Nodes in a Lazy way
        /// </summary>
        /// <param name="selectionTag">The TreeNodeInfo's Tag object for the component</param>
        /// <returns>An enumerator of Detail Model's Child Nodes</returns>
        public IEnumerable<TreeNodeInfo> GetChildNodesPropertyData(SelectionTag selectionTag)
        {
            SelectionTag tag = selectionTag as SelectionTag;
            if (tag != null)
            {
                // Without a property data reference there is nothing to look up a curve fitter
                // for, and no row is produced.
                DataReference propertyDataDataReference = tag.PropertyDataDataReference;
                if (propertyDataDataReference != null)
                {
                    // The registered curve fitter is looked up by the property data reference; at
                    // most one "Curve Fitting" row results from this method.
                    CurveFitRegistry curveFitRegistry = CurveFitManager.Instance.GetRegisteredCurveFitter(propertyDataDataReference);
                    if (curveFitRegistry != null)
                    {
                        // The child tag is built from the parent tag and the registry.
                        SelectionTag childTag = new SelectionTag(Melmedex.Core.Commands.CurrentContext.AsCommandContext, tag, curveFitRegistry);
                        TreeNodeInfo node = new TreeNodeInfo(new DataReferenceSpec(), childTag,
                                        "MaterialPropertyData24x16", string.Empty);
                        node.ReadOnly = true;
                        node.BackColor = TableView.ReadWriteCellColor;
                        node.DisplayText = Locale.GetTypeName("Curve Fitting");
                        // The image set here replaces the property data image passed to the
                        // constructor, so curve-fitting rows look different from property rows.
                        node.NodeImage = "CurveFit24x16";
                        node.Cells = CreateAppendixCells(node, Melmedex.Core.Commands.CurrentContext.AsQueryContext, childTag);

                        yield return node;
                    }
                }
            }
        }

        /// <summary>
        /// Create the response function child nodes in a Lazy way
        /// </summary>
        /// <param name="context">The global object/state context of the program</param>
        /// <param name="selectionTag">The TreeNodeInfo's Tag object for the component</param>
        /// <returns>An enumerator of response function child nodes</returns>
        public IEnumerable<TreeNodeInfo> GetChildNodesResponseFunction(IQueryContext context, SelectionTag selectionTag)
        {
            // The selected row's property reference must bind to a material property; otherwise
            // the method yields nothing.
            IMaterialProperty responseProperty = context.Project.TryBind<IMaterialProperty>(selectionTag.PropertyDataReference);
            if (responseProperty != null)
            {
                // The variables of the master material's "Experimental Data" for the same property
                // type decide which parameter rows appear under the response function.
                IMaterialProperty masterProperty = Melmedex.EngineeringData.Commands.Addin.MasterMaterial.GetPropertyByType(responseProperty.TypeName);
                IMaterialPropertyData suppressionData = masterProperty.GetMaterialPropertyDataByType("Experimental Data");
                foreach (IDataVariable variable in suppressionData.Variables)
                {
                    string propertyTypeName = variable.TypeName;
                    // The owning material is looked up again for every variable, from the same
                    // View and selected property reference.
                    DataReference owner = Util.GetOwnerMaterial(View, selectionTag.PropertyDataReference);
                    IMaterial osource = context.Project.TryBind<IMaterial>(owner);
                    if (osource != null)
                    {
                        IMaterialProperty mp = osource.GetPropertyByType(propertyTypeName);
                        if (mp != null)
                        {
                            foreach (IMaterialPropertyData mpd in mp.MaterialPropertyDatas)
                            {
                                DataReference propertyDataReference = Melmedex.EngineeringData.DataModel.Addin.GetPropertyDataReference(mp.ID);
                                DataReference propertyDataDataReference = Melmedex.EngineeringData.DataModel.Addin.GetPropertyDataDataReference(mpd.ID);
                                // Rows are typed ResponseFunction, and ResponseFunction is set to
                                // the parent property's reference; CreateAppendixCells binds that
                                // reference to find the suppression data.
                                SelectionTag childTag = new SelectionTag(Melmedex.Core.Commands.CurrentContext.AsCommandContext, propertyDataReference, propertyDataDataReference, null, SelectionTag.ESelectionType.ResponseFunction);
                                childTag.ResponseFunction = selectionTag.PropertyDataReference;

                                TreeNodeInfo node = new TreeNodeInfo(new DataReferenceSpec(), childTag, "MaterialPropertyData24x16", string.Empty);
                                node.ReadOnly = true;
                                node.BackColor = TableView.ReadWriteCellColor;
                                // Here the row label is the localized variable type name, not the
                                // property data name.
                                node.DisplayText = Locale.GetTypeName(propertyTypeName);
                                string dataDescriptor;
                                Melmedex.EngineeringData.Core.Util.GetTrimmedString(mpd.Name, mpd.AppendFormat, out dataDescriptor);
                                CacheDisplayText(propertyTypeName, string.Empty, string.Empty, string.Empty, node.DisplayText);
                                // The cell factory receives the command context in the
                                // query-context slot.
                                node.Cells = CreateAppendixCells(node, Melmedex.Core.Commands.CurrentContext.AsCommandContext, childTag);

                                yield return node;
                            }
                        }
                        else
                        {
                            // Placeholder for a variable type the material does not have; with
                            // null references it gets only the four empty cells.
                            SelectionTag childTag = new SelectionTag(Melmedex.Core.Commands.CurrentContext.AsCommandContext, null, null,
                                    null, SelectionTag.ESelectionType.ResponseFunction);
                            TreeNodeInfo node = new TreeNodeInfo(new DataReferenceSpec(), childTag,
                                "MaterialPropertyData24x16", string.Empty);

                            node.ReadOnly = true;
                            node.BackColor = TableView.ReadWriteCellColor;
                            node.DisplayText = Locale.GetTypeName(propertyTypeName);
                            CacheDisplayText(propertyTypeName, string.Empty, string.Empty, string.Empty, node.DisplayText);
                            node.Cells = CreateAppendixCells(node, Melmedex.Core.Commands.CurrentContext.AsQueryContext, childTag);

                            yield return node;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Creates row of table's cells for a tree node info value
        /// </summary>
        /// <param name="node">The TreeNodeInfo which the (0,1) cell belongs to</param>
        /// <param name="context">The global object/state context of the program</param>
        /// <param name="tag">The TreeNodeInfo's Tag object for the component</param>
        /// <returns>An enumerator of table cell info object</returns>
        public IEnumerable<TableCellInfo> CreateAppendixCells(TreeNodeInfo node, IQueryContext context, object tag)
        {
            // A single empty read-only cell instance is created once and yielded at every position
            // that has no content.
            TableCellInfo appendix = Util.NewEmptyReadOnlyCell(tag);

            // Only response-function rows with a property reference get real cells. Every other
            // row gets four empty read-only cells.
            if (tag != null && tag is SelectionTag && (tag as SelectionTag).SelectionType == SelectionTag.ESelectionType.ResponseFunction && (tag as SelectionTag).PropertyDataReference != null)
            {
                //------------------------------------------
                // Create First Column (idx 0)
                //------------------------------------------

                SelectionTag sTag = tag as SelectionTag;
                // Column 0 shows the multi-dependent label with a tabular-data icon and carries
                // the tag, so the row can be identified from that cell.
                TableCellInfo info = null;

                // The shared empty cell only takes the read-write color when the model is
                // editable, and since it is reused, every position that yields it shows that
                // color.
                if (!IsReadOnly)
                {
                    appendix.BackColor = TableView.ReadWriteCellColor;
                }

                info = new TableCellInfo(Locale.MultiDependent, true);
                info.Image = Addin.Images["TabularData16x16"];
                info.Tag = tag;

                if (!IsReadOnly)
                {
                    info.BackColor = TableView.ReadWriteCellColor;
                }
                yield return info;

                // Column 1 is left empty.
                yield return appendix;

                TableCellInfo suppressionCell = null;

                //------------------------------------------
                // Create Suppression Column (idx 2)
                //------------------------------------------

                using (LockHelper.ContainerReadLock(context, (tag as SelectionTag).PropertyDataReference.Container))
                {
                    // Suppression is stored on the parent response property: its "Experimental
                    // Data" holds a variable per parameter type, found here by this row's property
                    // type name.
                    IMaterialProperty mpResponse = context.Project.TryBind<IMaterialProperty>(sTag.ResponseFunction);
                    IMaterialPropertyData mpdSuppression = mpResponse.GetMaterialPropertyDataByType("Experimental Data");
                    IMaterialProperty mpParam = context.Project.TryBind<IMaterialProperty>(sTag.PropertyDataReference);
                    IDataVariable variable = mpdSuppression.GetVariableByType(mpParam.TypeName);

                    // Only the first datum of that variable is read.
                    IDatum datum = variable.GetDatum(0);

                    // A datum value of exactly 1.0 means the parameter is shown; any other value
                    // counts as suppressed.
                    bool show = (datum.Value == 1.0);

                    // The cell value is the suppressed flag, so the inverse of show: with datum
                    // 1.0, show is true and the cell holds "False"; with 0.0 it holds "True".
                    suppressionCell = new TableCellInfo(_specSuppression, (!show).ToString());
                    if (show)
                    {
                        suppressionCell.ToolTipText = Locale.UnsuppressedCell;
                        // The node's strike-out font mirrors the suppression state, so creating
                        // the cells also restyles the row itself.
                        node.FontStrikeOut = false;
                    }
                    else
                    {
                        suppressionCell.ToolTipText = Locale.SuppressedCell;
                        node.FontStrikeOut = true;
                    }
                    suppressionCell.Tag = tag;

                    if (!IsReadOnly)
                    {
                        suppressionCell.BackColor = TableView.ReadWriteCellColor;
                    }

                    // This yield happens inside the read lock on the property's container, which
                    // stays held until the caller asks for the next cell.
                    yield return suppressionCell;
                }
                // Column 3 is empty, which brings this branch to four cells like the other one.
                yield return appendix;
            }
            else
            {
                // Rows that are not response-function rows with a property reference get four
                // copies of the same empty read-only cell.
                yield return appendix;
                yield return appendix;
                yield return appendix;
                yield return appendix;
            }
        }
    }
}
