/*
 * Builds the rows of a tree table that shows one material's properties and their data, level by
 * level, as a lazily evaluated sequence. At the root level the getter gathers one or more rows per
 * material property into a list, adds a field-variable row when one applies, sorts the rows,
 * records each row's collapsed state, and then yields them. At deeper levels the SelectionTag of
 * the parent row picks which child rows are produced, and the tags made here decide which branch
 * runs for their own children. A container read lock is held for the whole enumeration but is
 * suspended around every yield, so the consumer runs without it. The getter shares _entityRef,
 * _material, _matPropExclutions, the UIState collapsed-row map and the display-text cache filled
 * by CacheDisplayText.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melviren.ComponentSystem;
using Melviren.TabularData;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.EngineeringData.Commands;
using Melmedex.EngineeringData.Commands.Deportment;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.DataProvider;
using Melmedex.EngineeringData.DataResponder;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Utilities;
using Melmedex.EngineeringData.Utilities.Locking;
using Melmedex.UI.Views;

namespace Melmedex.EngineeringData.Gui.Models
{
    /// <summary>
    /// This is the detail model for an Engineering Data material. It updates on
    /// changes to the current material to include the Material properties and data provider reference.
    /// </summary>
    public partial class DetailModel : TreeTableModel
    {
        /// <summary>
        /// Updates the tree in response to a change to the value in the ref.
        /// </summary>
        public override IEnumerable<TreeNodeInfo> Nodes
        {
            // This is an iterator, so none of this body runs until the sequence is enumerated.
            // Each enumeration rebuilds every row from the current model state, and the using
            // blocks below are disposed only when enumeration finishes or the enumerator is
            // disposed.
            get
            {
                // A null or dead entity reference produces an empty sequence, and the else branch
                // at the end assigns null to EntityReference.
                if ( _entityRef != null && _entityRef.IsAlive )
                {
                    // The read lock covers the whole enumeration, including the time between
                    // yields. Each yield below suspends it, so the only work done under the lock
                    // is building the rows.
                    using ( LockHelper.ContainerReadLock( CurrentContext.AsQueryContext, _entityRef.Container ) )
                    {
                        // A null Parent means the root level: one or more rows per material
                        // property. For any other level, the parent row's tag chooses the
                        // children.
                        if ( Parent == null )
                        {
                            // When the container fails this visibility check, the root level
                            // yields no rows at all.
                            if ( Commands.Util.IsVisibleEDContainer( CurrentContext.AsQueryContext, _entityRef.Container ) )
                            {
                                // Computed once for the whole pass. Every
                                // IsSupportedMaterialProperty check below is guarded by this flag,
                                // so an unfiltered view never makes that call.
                                bool filterProperties = FilterInformation.FilterMaterialProperties( FilterInformation.ActiveContainerFilter ); // HandlingDataFilters: If we are filtering on the properties, we will iterate less efficiently, but we can filter before adding to the ui.
                                // Rows are collected here rather than yielded straight away
                                // because they have to be sorted before any of them reaches the
                                // consumer.
                                List<TreeNodeInfo> tempList = new List<TreeNodeInfo>();
                                // Each property takes exactly one of three paths: rows per
                                // deportment key, rows per property data, or a single property
                                // row. The first two paths end with continue.
                                foreach (IMaterialProperty materialProperty in _material.MaterialProperties)
                                {
                                    // Properties of type "Appearance" never get a row, whatever
                                    // the filter state.
                                    if (materialProperty.TypeName == "Appearance")
                                        continue;

                                    // DetailModel needs to show all the properties in the material 
                                    // unless an app model classifies them as unsupported, in which case we should not show them.
                                    if (Util.SkipProperty(materialProperty))
                                    {
                                        // This branch runs when Util.SkipProperty returns true. It
                                        // expands the property into several data-level rows
                                        // instead of the single property row built further down.
                                        // The key list is filled by the out argument on the next
                                        // line.
                                        List<MaterialPropertyKey> mapPropDataCollKeys = null;
                                        // When several property datas share a deportment, one row
                                        // is made per key. The continue at the end of this block
                                        // means the per-data loop below is then skipped for this
                                        // property.
                                        if (Util.MultiplePropertyDataWithSameDeportment(materialProperty, out mapPropDataCollKeys))
                                        {
                                            foreach (MaterialPropertyKey key in mapPropDataCollKeys)
                                            {
                                                // Every argument to this check stays the same across
                                                // the keys of one property, including the property's
                                                // own QualifierColl, so either all of its keys are
                                                // dropped or none of them is.
                                                if (filterProperties && !FilterInformation.IsSupportedMaterialProperty(FilterInformation.ActiveContainerFilter, _material, materialProperty.TypeName, materialProperty.QualifierColl))
                                                    continue; // Should not show this property, because it is specified as not a supported property
                                                // when filtering in the UI.

                                                List<string> specialDataSetNames;
                                                // True gives one grouping row of type
                                                // PROPERTY_DATA_COLL for the key. False gives an
                                                // ordinary PROPERTY_DATA row for the data found
                                                // through the first name in specialDataSetNames.
                                                if (Util.DeportmentHasMultiplePropertyData(materialProperty, key, out specialDataSetNames))
                                                {
                                                    // Create special datacoll node, it has to be a unique type that supports differing metadata.
                                                    // And pass in the add data sets.
                                                    DataReference mpref = Melmedex.EngineeringData.DataModel.Addin.GetPropertyDataReference(materialProperty.ID);
                                                    SelectionTag propDataCollTag = new SelectionTag(CurrentContext.AsCommandContext, mpref, null, 
                                                                                    QualifierCollHelper.CreateQualifierColl(key.QualifierColl), 
                                                                                    SelectionTag.ESelectionType.PROPERTY_DATA_COLL);
                                                    // The definition index comes straight from the key
                                                    // here. The rows further down compute it from type
                                                    // name, method, behavior and qualifier text instead.
                                                    propDataCollTag.DefinitionIndex = DeportmentManager.Instance.GetDefinitionIndex(key);
                                                    TreeNodeInfo node = new TreeNodeInfo(new DataReferenceSpec(), propDataCollTag, "PropertyDataColl24x16");

                                                    // The full display name is built with a "prefix"
                                                    // affix worked out from the key's definition method
                                                    // and behavior.
                                                    node.DisplayText = LocaleHelper.GetFullDisplayNameForMaterialProperty(materialProperty.TypeName, key.DefinitionMethod, UtilHelper.GetDefinitionAffixForMaterialProperty(materialProperty, key.DefinitionMethod, key.Behavior), key.Behavior, "prefix", false); ;
                                                    // The text is cached with an empty qualifier string,
                                                    // whereas the data rows cache it under their
                                                    // QualifierColl text.
                                                    CacheDisplayText( materialProperty.TypeName, key.DefinitionMethod, key.Behavior, string.Empty, node.DisplayText);
                                                    node.ReadOnly = true;
                                                    node.BackColor = TableView.ReadWriteCellColor;
                                                    // Appendix cells are created only after the tag,
                                                    // including its DefinitionIndex, and the display
                                                    // text have been set.
                                                    node.Cells = CreateAppendixCells(node, CurrentContext.AsQueryContext, propDataCollTag);
                                                    MakeNewPropertySelected(node.DisplayText, node.Tag);
                                                    tempList.Add(node);
                                                }
                                                else
                                                {
                                                    // This relies on the out list holding at least one
                                                    // name whenever the check above returns false. An
                                                    // empty list would make the [0] index throw. The
                                                    // data is looked up by that name together with the
                                                    // key's method and behavior.
                                                    IMaterialPropertyData materialPropertyData =
                                                        materialProperty.GetMaterialPropertyDataByQualifier(specialDataSetNames[0], QualifierCollHelper.CreateQualifierColl(key.DefinitionMethod, key.Behavior));
                                                    // Data that ShouldShowPropertyData rejects is
                                                    // dropped without a row. The row built next has the
                                                    // same shape as the ones in the per-data loop below.
                                                    if (this.ShouldShowPropertyData(materialProperty, materialPropertyData))
                                                    {
                                                        // A PROPERTY_DATA tag carries both references. Its
                                                        // child branch binds both and returns nothing unless
                                                        // both are non-null.
                                                        DataReference propRef = EngineeringData.DataModel.Addin.GetPropertyDataReference(materialProperty.ID);
                                                        DataReference propDataRef = EngineeringData.DataModel.Addin.GetPropertyDataDataReference(materialPropertyData.ID);
                                                        SelectionTag propTag = new SelectionTag(CurrentContext.AsCommandContext,
                                                                                                 propRef, propDataRef, materialPropertyData.QualifierColl, SelectionTag.ESelectionType.PROPERTY_DATA);
                                                        // The definition index is keyed on type name,
                                                        // definition method, behavior and qualifier text, so
                                                        // data of the same type with different qualifiers
                                                        // get their own indexes.
                                                        propTag.DefinitionIndex = DeportmentManager.Instance.GetDefinitionIndex(materialProperty.TypeName, materialPropertyData.DefinitionMethod,
                                                           materialPropertyData.Behavior, materialPropertyData.QualifierColl.ToString());
                                                        TreeNodeInfo node = new TreeNodeInfo(new DataReferenceSpec(), propTag, "MaterialPropertyData24x16");
                                                        node.DisplayText = this.GetDisplayText(materialProperty, materialPropertyData);
                                                        CacheDisplayText( materialProperty.TypeName, materialPropertyData.DefinitionMethod, materialPropertyData.Behavior, materialPropertyData.QualifierColl.ToString(), node.DisplayText );
                                                        node.ReadOnly = true;
                                                        node.BackColor = TableView.ReadWriteCellColor;
                                                        node.Cells = CreateAppendixCells(node, CurrentContext.AsQueryContext, propTag);
                                                        MakeNewPropertySelected(node.DisplayText, node.Tag);
                                                        tempList.Add( node );
                                                    }
                                                }
                                            }

                                            // Skips both the per-data loop and the single property
                                            // row for this property.
                                            continue;
                                        }

                                        // Add a node for each PropertyData
                                        foreach (IMaterialPropertyData materialPropertyData in materialProperty.MaterialPropertyDatas)
                                        {
                                            // Unlike the key loop above, this check passes each
                                            // data's own QualifierColl, so the filter can drop
                                            // single data rows of a property.
                                            if (filterProperties && !FilterInformation.IsSupportedMaterialProperty(FilterInformation.ActiveContainerFilter, _material, materialProperty.TypeName, materialPropertyData.QualifierColl))
                                                continue; // Should not show this property, because it is specified as not a supported property
                                                          // when filtering in the UI.

                                            if (this.ShouldShowPropertyData(materialProperty, materialPropertyData))
                                            {
                                                // This builds the same PROPERTY_DATA row as the key
                                                // branch above. It goes to the PROPERTY_DATA child
                                                // branch when expanded.
                                                DataReference propRef = EngineeringData.DataModel.Addin.GetPropertyDataReference(materialProperty.ID);
                                                DataReference propDataRef = EngineeringData.DataModel.Addin.GetPropertyDataDataReference(materialPropertyData.ID);
                                                SelectionTag propTag = new SelectionTag(CurrentContext.AsCommandContext,
                                                                                         propRef, propDataRef, materialPropertyData.QualifierColl, SelectionTag.ESelectionType.PROPERTY_DATA);
                                                propTag.DefinitionIndex = DeportmentManager.Instance.GetDefinitionIndex(materialProperty.TypeName, materialPropertyData.DefinitionMethod,
                                                   materialPropertyData.Behavior, materialPropertyData.QualifierColl.ToString());
                                                TreeNodeInfo node = new TreeNodeInfo(new DataReferenceSpec(), propTag, "MaterialPropertyData24x16");
                                                node.DisplayText = this.GetDisplayText(materialProperty, materialPropertyData);
                                                CacheDisplayText( materialProperty.TypeName, materialPropertyData.DefinitionMethod, materialPropertyData.Behavior, materialPropertyData.QualifierColl.ToString(), node.DisplayText);
                                                node.ReadOnly = true;
                                                node.BackColor = TableView.ReadWriteCellColor;
                                                node.Cells = CreateAppendixCells(node, CurrentContext.AsQueryContext, propTag);
                                                MakeNewPropertySelected(node.DisplayText, node.Tag);
                                                tempList.Add( node );
                                            }
                                        }
                                        // The property is fully shown as data rows, so it gets no
                                        // property-level row.
                                        continue;
                                    }

                                    // If we are filtering, we must check to see if this property is dine'd on its typename and qualifier coll.
                                    // If it's not supported, then we should not display it to the user.
                                    if (filterProperties && !FilterInformation.IsSupportedMaterialProperty( FilterInformation.ActiveContainerFilter, _material, materialProperty.Name, materialProperty.QualifierColl))
                                        continue; // Should not show this property, because it is specified as not a supported property
                                                  // when filtering in the UI.

                                    DataReference mpRef = EngineeringData.DataModel.Addin.GetPropertyDataReference(materialProperty.ID);
                                    // Both stay null when the property has no data collection or
                                    // its Name is in _matPropExclutions. The tag then carries only
                                    // the property reference. This filter check above passes the
                                    // property's Name, while the branches above pass TypeName.
                                    IMaterialPropertyData mpData = null;
                                    DataReference mpDataRef = null;
                                    // _matPropExclutions is matched on the property Name. A listed
                                    // property never has its first data attached to the row's tag.
                                    if (materialProperty.MaterialPropertyDatas != null && !_matPropExclutions.Contains( materialProperty.Name))
                                    {
                                        // Only the first data is used. The "as" cast yields null
                                        // when that data is not a MaterialPropertyDataClass, and
                                        // the data reference then stays null too.
                                        mpData = materialProperty.MaterialPropertyDatas.Get(0) as MaterialPropertyDataClass;
                                        if (mpData != null)
                                        {
                                            mpDataRef = Melmedex.EngineeringData.DataModel.Addin.GetPropertyDataDataReference(mpData.ID);
                                        }
                                    }
                                    // A PROPERTY tag sends the expansion of this row to the
                                    // PROPERTY child branch, which uses only the property
                                    // reference.
                                    SelectionTag tag = new SelectionTag(CurrentContext.AsCommandContext, mpRef, mpDataRef, materialProperty.QualifierColl,
                                                                        SelectionTag.ESelectionType.PROPERTY);
                                    // Null method, null behavior and an empty qualifier string
                                    // give the index of the property as a whole rather than of one
                                    // data.
                                    tag.DefinitionIndex = DeportmentManager.Instance.GetDefinitionIndex(materialProperty.TypeName, null, null, "");

                                    TreeNodeInfo tempNode = new TreeNodeInfo(new DataReferenceSpec(), tag, "MaterialPropertyData24x16");
                                    // This is the base text before any markers. The UserMat and
                                    // BETA checks below may wrap it.
                                    tempNode.DisplayText = LocaleHelper.GetFullDisplayNameForMaterialProperty(materialProperty, false);

                                    // Add UserMat marker if any of the QualifierColl has qualifier "UserMat"
                                    if ((mpData == null && Commands.Util.PropertyDataHasQualifier(new MaterialPropertyKey(materialProperty), "UserMat")) ||
                                        Commands.Util.PropertyDataHasQualifier(mpData, "UserMat"))
                                    {
                                        // The check above looks at a key made from the property
                                        // when mpData is null, and at mpData otherwise. Either a
                                        // true key result with null mpData or a true mpData result
                                        // marks the text.
                                        tempNode.DisplayText = Locale.MarkAsUserMat( tempNode.DisplayText);
                                    }

                                    // Applied after the UserMat marker, so a property with both
                                    // qualifiers gets the beta marking on text that is already
                                    // user-marked.
                                    if ((mpData == null && Commands.Util.PropertyDataHasQualifier(new MaterialPropertyKey(materialProperty), "BETA")) ||
                                        Commands.Util.PropertyDataHasQualifier(mpData, "BETA"))
                                    {
                                        tempNode.DisplayText = Locale.MarkAsBeta(tempNode.DisplayText);
                                    }


                                    // The cached text is the final one, markers included.
                                    CacheDisplayText( materialProperty.TypeName, materialProperty.DefinitionMethod, materialProperty.Behavior, materialProperty.QualifierColl.ToString(), tempNode.DisplayText );
                                    tempNode.ReadOnly = true;
                                    tempNode.BackColor = TableView.ReadWriteCellColor;
                                    tempNode.Cells = CreateAppendixCells(tempNode, CurrentContext.AsQueryContext, tag);
                                    MakeNewPropertySelected(tempNode.DisplayText, tempNode.Tag);
                                    tempList.Add( tempNode );
                                }

                                // Check to see if there are any field variables for this material, and add property if yes.
                                DataReference matDataRef = EngineeringData.DataModel.Addin.GetMaterialDataReference( _material );
                                // FieldVariableDict is keyed by the material's data reference. A
                                // missing key leaves FVList unset and adds no row.
                                Dictionary<string, EngineeringData.DataModel.FieldVariableDataObject> FVList;
                                if (EngineeringData.DataModel.Addin.FieldVariableDict.TryGetValue(matDataRef,out FVList) )
                                {
                                    // An entry with an empty dictionary also adds no row. A
                                    // non-empty one adds a single row, however many field
                                    // variables it holds.
                                    if (FVList.Keys.Any())
                                    {
                                        tempList.Add(CreateFieldVariablesProperty());
                                    }

                                }

                                // The sort runs after every row, the field-variable row included,
                                // has been added, so the comparer alone decides the final order.
                                tempList.Sort( Melmedex.EngineeringData.Gui.Util.SortDetailNodesByMetaIndex.GetInstance( CurrentContext.AsQueryContext));

                                // Add these nodes to the list to display.
                                foreach(TreeNodeInfo itr in tempList)
                                {
                                    // CollapsedRows is keyed by display text. A text seen for the
                                    // first time is stored as true, while existing entries are
                                    // left alone, so a user's expand or collapse survives the
                                    // rebuild. Rows with the same text share one entry. UIState is
                                    // required to be a TableViewUIState here.
                                    if (!(this.UIState as TableViewUIState).CollapsedRows.ContainsKey(itr.DisplayText))
                                    {
                                        (this.UIState as TableViewUIState).CollapsedRows[itr.DisplayText] = true;
                                    }

                                    if (!IsReadOnly)
                                    {
                                        itr.BackColor = TableView.ReadWriteCellColor;
                                    }

                                    // The read lock is suspended only while control is with the
                                    // consumer. The using block ends when enumeration resumes,
                                    // before the next row is processed.
                                    using (IDisposable lck = LockHelper.SuspendContainerLock(CurrentContext.AsQueryContext, _entityRef.Container))
                                    {
                                        yield return itr;
                                    }
                                }
                            }
                        }
                        else if (Parent.Tag is SelectionTag)
                        {
                            // The parent's tag type, set when that row was built, picks one of the
                            // cases below. A type with no case yields nothing.
                            SelectionTag tag = Parent.Tag as SelectionTag;
                            switch (tag.SelectionType)
                            {
                                // Material rows have no children at this level.
                                case SelectionTag.ESelectionType.MATERIAL:
                                    break;
                                // Children of a property row: an optional definition-method row
                                // first, then data rows and data-set rows sorted together.
                                case SelectionTag.ESelectionType.PROPERTY:
                                {
                                    if (tag.PropertyDataReference != null)
                                    {
                                        // The property is bound again from the tag's reference on
                                        // every expansion, so its children reflect the current
                                        // model.
                                        IMaterialProperty materialProperty = CurrentContext.AsQueryContext.Project.Bind<IMaterialProperty>(tag.PropertyDataReference);
                                        var nodes = new List<TreeNodeInfo>();
                                        // Set when any data carries a "Data Set" qualifier. Such
                                        // marker data get no row of their own, but GetDataSetNodes
                                        // is called once after the loop.
                                        bool bDataSetExist = false;
                                        // Add definition method drop-down node to properties with supported definition method.
                                        TreeNodeInfo definitionMethodNode = GetDefinitionMethodNode( CurrentContext.AsQueryContext, materialProperty);
                                        // GetDefinitionMethodNode returns null for properties
                                        // without a supported definition method. When present, the
                                        // node is yielded at once, outside the sort, so it always
                                        // comes first.
                                        if (definitionMethodNode != null)
                                        {
                                            if (!IsReadOnly)
                                            {
                                                definitionMethodNode.BackColor = TableView.ReadWriteCellColor;
                                            }
                                            using (IDisposable lck = LockHelper.SuspendContainerLock(CurrentContext.AsQueryContext, _entityRef.Container))
                                            {
                                                yield return definitionMethodNode;
                                            }
                                        }

                                        // Walks the datas by index. Rows are collected in nodes so
                                        // they can be sorted together with any data-set rows.
                                        for (int i = 0; i < materialProperty.MaterialPropertyDatas.Count; i++)
                                        {
                                            // A data with a "Data Set" qualifier counts only as a
                                            // marker. Any other data becomes a row only when
                                            // ShouldShowPropertyData accepts it.
                                            IVariableTable data = materialProperty.MaterialPropertyDatas.Get(i);
                                            // Indicates the MaterialPropertyData is a special marker for special data set(s)
                                            if (data.GetQualifierByName("Data Set") != null)
                                            {
                                                bDataSetExist = true;
                                            }
                                            else if (ShouldShowPropertyData( materialProperty, data))
                                            {
                                                // The AS_DATASETS tag shares the parent's property
                                                // reference and qualifiers but carries this data's
                                                // own reference, which the AS_DATASETS branch
                                                // requires.
                                                DataReference dataRef = Melmedex.EngineeringData.DataModel.Addin.GetPropertyDataDataReference(data);
                                                SelectionTag tempTag = new SelectionTag(CurrentContext.AsCommandContext,
                                                                                        tag.PropertyDataReference, dataRef, tag.QualifierColl, SelectionTag.ESelectionType.AS_DATASETS);

                                                TreeNodeInfo node = new TreeNodeInfo(new DataReferenceSpec(), tempTag, "MaterialPropertyData24x16");
                                                node.ReadOnly = true;
                                                node.BackColor = TableView.ReadWriteCellColor;

                                                // GetTrimmedString splits the name into a base part
                                                // and an affix. Only the base is localized, and the
                                                // affix is appended unchanged.
                                                string trimmedName = Melmedex.EngineeringData.Core.Util.GetTrimmedString(data.Name, data.AppendFormat, out string affix);
                                                node.DisplayText = Locale.GetTypeName(trimmedName) + affix;
                                                // The cache key here is the base name plus the
                                                // affix, while the PROPERTY_DATA_COLL branch below
                                                // caches under the base name alone.
                                                CacheDisplayText( trimmedName + affix, data.DefinitionMethod, data.Behavior, data.QualifierColl.ToString(), node.DisplayText );

                                                node.Cells = CreateAppendixCells(node, CurrentContext.AsQueryContext, tempTag);
                                                MakeNewPropertySelected(node.DisplayText, node.Tag);
                                                
                                                // The index is assigned after CreateAppendixCells
                                                // and MakeNewPropertySelected have already received
                                                // the tag. The root-level rows set it before those
                                                // calls.
                                                tempTag.DefinitionIndex = DeportmentManager.Instance.GetAddDefinitionIndex(materialProperty.TypeName,
                                                      data.TypeName, data.DefinitionMethod, data.Behavior, data.QualifierColl.ToString());
                                                nodes.Add(node);
                                            }
                                        }
                                        // The data-set rows are added once, however many marker
                                        // datas were found.
                                        if (bDataSetExist)
                                        {
                                            var dsNodes = GetDataSetNodes(CurrentContext.AsQueryContext, tag, materialProperty);
                                            // The index is reset on the parent row's tag, not on
                                            // the new rows.
                                            tag.DataSetIndex = 0;
                                            nodes.AddRange(dsNodes);
                                        }

                                        // Sort nodes                                    
                                        nodes.Sort(Melmedex.EngineeringData.Gui.Util.SortDetailNodesByMetaIndex.GetInstance( CurrentContext.AsQueryContext));

                                        // Rows are yielded in sorted order, with the lock
                                        // suspended during each yield as at the root level.
                                        foreach (TreeNodeInfo node in nodes)
                                        {
                                            using (IDisposable lck = LockHelper.SuspendContainerLock(CurrentContext.AsQueryContext, _entityRef.Container))
                                            {
                                                yield return node;
                                            }
                                        }

                                    }
                                    break;
                                }
                                // Rows requested by a data set come from GetDataSetChildren and
                                // are passed on without any color change.
                                case SelectionTag.ESelectionType.AS_REQUESTED:
                                    {
                                        // The helper's sequence is consumed while the read lock is
                                        // held; only the yields themselves are suspended.
                                        IEnumerable<TreeNodeInfo> asRequestPropertyNodes = GetDataSetChildren(CurrentContext.AsQueryContext, tag);
                                        foreach (TreeNodeInfo node in asRequestPropertyNodes)
                                        {
                                            using (IDisposable lck = LockHelper.SuspendContainerLock(CurrentContext.AsQueryContext, _entityRef.Container))
                                            {
                                                yield return node;
                                            }
                                        }

                                        break;
                                    }
                                // Both groups of rows require a data reference. Without one, the
                                // row has no children.
                                case SelectionTag.ESelectionType.AS_DATASETS:
                                    {
                                        // Data children come first, followed by the curve-fit rows
                                        // for the same tag.
                                        if (tag.PropertyDataDataReference != null)
                                        {
                                            foreach (TreeNodeInfo curveFitNode in GetPropertyDataChildren(CurrentContext.AsQueryContext, tag))
                                            {
                                                if (!IsReadOnly)
                                                {
                                                    curveFitNode.BackColor = TableView.ReadWriteCellColor;
                                                }
                                                using (IDisposable lck = LockHelper.SuspendContainerLock(CurrentContext.AsQueryContext, _entityRef.Container))
                                                {
                                                    yield return curveFitNode;
                                                }
                                            }
                                            // The curve-fit rows get the same read-write color
                                            // treatment as the data children above.
                                            foreach (TreeNodeInfo curveFitNode in CreateCurveFitCells(CurrentContext.AsQueryContext, tag) )
                                            {
                                                if (!IsReadOnly)
                                                {
                                                    curveFitNode.BackColor = TableView.ReadWriteCellColor;
                                                }
                                                using (IDisposable lck = LockHelper.SuspendContainerLock(CurrentContext.AsQueryContext, _entityRef.Container))
                                                {
                                                    yield return curveFitNode;
                                                }
                                            }
                                        }
                                        break;
                                    }
                                // Children of a data row, in order: definition-method row, data
                                // cells with read-only rules, curve-fit rows, then
                                // response-function rows.
                                case SelectionTag.ESelectionType.PROPERTY_DATA:
                                    {
                                        // Both references are needed because the read-only rules
                                        // depend on the property's type and on the data's behavior
                                        // and definition method.
                                        if (tag.PropertyDataReference != null && tag.PropertyDataDataReference != null)
                                        {
                                            IMaterialProperty materialProperty = CurrentContext.AsQueryContext.Project.Bind<IMaterialProperty>(tag.PropertyDataReference);
                                            IMaterialPropertyData materialPropertyData = CurrentContext.AsQueryContext.Project.Bind<IMaterialPropertyData>(tag.PropertyDataDataReference);

                                            // The definition method row is looked up from the
                                            // owning property, the same way as in the PROPERTY
                                            // branch.
                                            TreeNodeInfo definitionMethodNode = GetDefinitionMethodNode(CurrentContext.AsQueryContext, materialProperty);
                                            if (definitionMethodNode != null)
                                            {
                                                if (!IsReadOnly)
                                                {
                                                    definitionMethodNode.BackColor = TableView.ReadWriteCellColor;
                                                }
                                                using (IDisposable lck = LockHelper.SuspendContainerLock(CurrentContext.AsQueryContext, _entityRef.Container))
                                                {
                                                    yield return definitionMethodNode;
                                                }
                                            }

                                            // Three independent sources of read-only state: a map
                                            // keyed by cell text for iso-elastic behavior, a
                                            // debonding mode name, and a bilinear map keyed on the
                                            // definition method. A cell matched by more than one
                                            // gets several SetCellReadOnly calls, and the last
                                            // call wins.
                                            Dictionary< string, bool> isoElasticReadOnlyMap = LoadIsoElasticRewOnlyMap(tag, materialProperty.TypeName, materialPropertyData.Behavior);
                                            string modeName = CZMDebondingMode(tag, materialProperty.TypeName);
                                            Dictionary< string, bool> bilinearReadOnlyMap = LoadBilinearReadOnlyMap(tag, materialProperty.TypeName, materialPropertyData.DefinitionMethod);

                                            // Holds the most recently seen "Derive from" or
                                            // "Debonding Interface Mode" cell. Cells seen before
                                            // it receive null, and when both appear, the later one
                                            // replaces the earlier.
                                            TreeNodeInfo derivefromCell = null;
                                            foreach (TreeNodeInfo cell in GetPropertyDataChildren(CurrentContext.AsQueryContext, tag))
                                            {
                                                // Read-only rules and color apply only to an
                                                // editable model. In a read-only model the cells
                                                // pass through unchanged.
                                                if (!IsReadOnly)
                                                {
                                                    cell.BackColor = TableView.ReadWriteCellColor;
                                                    if (cell.DisplayText == Locale.LocalizeString("Derive from"))
                                                        derivefromCell = cell;
                                                    if (cell.DisplayText == Locale.LocalizeString("Debonding Interface Mode"))
                                                        derivefromCell = cell;
                                                    // Curve-fit cells end in ": Scale" or ": Offset",
                                                    // and the suffix is cut so the text matches the map
                                                    // keys. For example, "Density: Scale" becomes
                                                    // "Density". The "> 0" test leaves text unchanged
                                                    // when the suffix is missing (-1) or starts the text
                                                    // (0).
                                                    string trimmedText = cell.DisplayText;
                                                    // we had to trim the prefix off for curvefit data propertydata, but we need to restore the text to
                                                    // original in order for the read-only:
                                                    if (trimmedText.LastIndexOf( ": Scale") > 0)
                                                        trimmedText = trimmedText.Substring(0,trimmedText.LastIndexOf(": Scale"));
                                                    // The Offset suffix is checked after Scale, on text
                                                    // that may already be trimmed.
                                                    if (trimmedText.LastIndexOf(": Offset") > 0)
                                                        trimmedText = trimmedText.Substring(0, trimmedText.LastIndexOf(": Offset"));
                                                    // Cells whose text is not in a map keep whatever
                                                    // read-only state they came with.
                                                    if (isoElasticReadOnlyMap.ContainsKey(trimmedText))
                                                    {
                                                        SetCellReadOnly(materialPropertyData, trimmedText, cell, derivefromCell, isoElasticReadOnlyMap[trimmedText]);
                                                    }

                                                    if (bilinearReadOnlyMap.ContainsKey(trimmedText))
                                                    {
                                                        SetCellReadOnly(materialPropertyData, trimmedText, cell, derivefromCell, bilinearReadOnlyMap[trimmedText] );
                                                    }

                                                    // A null mode name means no debonding mode applies.
                                                    // Otherwise every cell in the loop gets a read-only
                                                    // value from IsCZMDebondingModeVariableRO.
                                                    if ( modeName != null )
                                                    {
                                                        SetCellReadOnly(materialPropertyData, trimmedText, cell, derivefromCell, Material.Utility.IsCZMDebondingModeVariableRO(trimmedText, modeName));
                                                    }
                                                }
                                                using (IDisposable lck = LockHelper.SuspendContainerLock(CurrentContext.AsQueryContext, _entityRef.Container))
                                                {
                                                    yield return cell;
                                                }
                                            }

                                            // Curve-fit rows follow all data cells and get only
                                            // the color rule, with no read-only adjustment.
                                            foreach (TreeNodeInfo cell in CreateCurveFitCells(CurrentContext.AsQueryContext, tag))
                                            {
                                                if (!IsReadOnly)
                                                {
                                                    cell.BackColor = TableView.ReadWriteCellColor;
                                                }
                                                using (IDisposable lck = LockHelper.SuspendContainerLock(CurrentContext.AsQueryContext, _entityRef.Container))
                                                {
                                                    yield return cell;
                                                }
                                            }


                                            // Level 4: Show Response Function nodes
                                            foreach (TreeNodeInfo cell in CreateResponseFunctionCells(CurrentContext.AsQueryContext, tag))
                                            {
                                                // Response-function rows come last and likewise get
                                                // only the color rule.
                                                if (!IsReadOnly)
                                                {
                                                    cell.BackColor = TableView.ReadWriteCellColor;
                                                }
                                                using (IDisposable lck = LockHelper.SuspendContainerLock(CurrentContext.AsQueryContext, _entityRef.Container))
                                                {
                                                    yield return cell;
                                                }
                                            }
                                        }
                                        break;
                                    }
                                // Children of a grouping row: first one row per qualifier common
                                // to all matching datas, then one row per matching data.
                                case SelectionTag.ESelectionType.PROPERTY_DATA_COLL:
                                    {
                                        if (tag.PropertyDataReference != null)
                                        {
                                            IMaterialProperty property = CurrentContext.AsQueryContext.Project.Bind<IMaterialProperty>(tag.PropertyDataReference);
                                            TreeNodeInfo adhocPropertyNode;
                                            // Starts as a copy of the first matching data's
                                            // qualifiers. Any qualifier whose name is missing from
                                            // a later match is then removed. For example, datas
                                            // with {A, B, C} and {A, C} leave {A, C}, with values
                                            // taken from the first data.
                                            IQualifierColl adHocQualifiersList = null;
                                            for (int counter = 0; counter < property.MaterialPropertyDatas.Count; counter++)
                                            {
                                                IVariableTable data = property.MaterialPropertyDatas.Get(counter);
                                                // A data matches when both its definition method and
                                                // its behavior equal the tag's. All other datas are
                                                // ignored in both loops.
                                                if (tag.DefinitionMethod != data.DefinitionMethod || tag.Behavior != data.Behavior)
                                                    continue;
                                                // The first match seeds the list, and every later
                                                // match only removes names from it.
                                                if (adHocQualifiersList == null)
                                                     adHocQualifiersList = QualifierCollHelper.CreateQualifierColl(data.QualifierColl.Iterator);
                                                else
                                                {
                                                    // Removals are collected first and applied
                                                    // afterwards, so the list is not changed while it is
                                                    // being enumerated.
                                                    List<IQualifier> qualifiersToRemove = new List<IQualifier>();
                                                    foreach (IQualifier qual in adHocQualifiersList)
                                                    {
                                                        if (data.QualifierColl.GetByName(qual.Name) == null)
                                                            qualifiersToRemove.Add(qual);
                                                    }

                                                    foreach (IQualifier qual in qualifiersToRemove)
                                                    {
                                                        adHocQualifiersList.Remove(qual);
                                                    }
                                                }
                                            }
                                            // This needs at least one matching data. With none,
                                            // adHocQualifiersList would still be null here.
                                            var itr = adHocQualifiersList.Iterator;
                                            while (itr.MoveNext())
                                            {
                                                // Qualifiers with an empty value and hidden
                                                // qualifiers get no row.
                                                if ((string.IsNullOrEmpty(itr.Current.Qualification)) || IsHiddenQualifier(itr.Current.Name))
                                                    continue;
                                                // The qualifier row's tag is made from the parent
                                                // tag plus the qualifier name.
                                                SelectionTag adHocTag = new SelectionTag(tag, itr.Current.Name);
                                                adhocPropertyNode = new TreeNodeInfo(adHocTag);
                                                adhocPropertyNode.ReadOnly = true;
                                                adhocPropertyNode.BackColor = TableView.ReadWriteCellColor;
                                                adhocPropertyNode.DisplayText = Locale.GetQualifierName(itr.Current.Name);
                                                // The cells are built from the command context, not
                                                // the query context used elsewhere.
                                                adhocPropertyNode.Cells = new List<TableCellInfo>(CreateAppendixCellsForQualifier(adhocPropertyNode, CurrentContext.AsCommandContext, adHocTag, itr.Current));
                                                // The qualifier rows are yielded with the lock
                                                // suspended, like the other rows in this property.
                                                using (IDisposable lck = LockHelper.SuspendContainerLock(CurrentContext.AsQueryContext, _entityRef.Container))
                                                {
                                                    yield return adhocPropertyNode;
                                                }
                                            }

                                            for (int i = 0; i < property.MaterialPropertyDatas.Count; i++)
                                            {
                                                IVariableTable data = property.MaterialPropertyDatas.Get(i);
                                                // The data rows use the same matching rule as the
                                                // qualifier loop.
                                                if (tag.DefinitionMethod != data.DefinitionMethod || tag.Behavior != data.Behavior)
                                                    continue;
                                                // Zero-thermal-strain reference temperature data is
                                                // shown only when the helper finds it visible for
                                                // this data's qualifiers.
                                                if ( data.TypeName == "Zero-Thermal-Strain Reference Temperature"  && !UtilHelper.IsZeroThermalStrainRefTVisible( property, data.QualifierColl))
                                                    continue;

                                                // Each row gets an AS_DATASETS tag, so expanding it
                                                // goes to the AS_DATASETS branch.
                                                DataReference dataRef = Melmedex.EngineeringData.DataModel.Addin.GetPropertyDataDataReference(data);
                                                SelectionTag tempTag = new SelectionTag(CurrentContext.AsCommandContext,
                                                                                        tag.PropertyDataReference, dataRef, tag.QualifierColl, SelectionTag.ESelectionType.AS_DATASETS);

                                                TreeNodeInfo node = new TreeNodeInfo(new DataReferenceSpec(), tempTag, "MaterialPropertyData24x16");
                                                node.ReadOnly = true;
                                                node.BackColor = TableView.ReadWriteCellColor;

                                                string trimmedName = Melmedex.EngineeringData.Core.Util.GetTrimmedString(data.Name, data.AppendFormat, out string affix);
                                                node.DisplayText = Locale.GetTypeName(trimmedName) + affix;
                                                // Cached under the base name without the affix,
                                                // unlike the PROPERTY branch.
                                                CacheDisplayText(trimmedName, data.DefinitionMethod, data.Behavior, data.QualifierColl.ToString(), node.DisplayText);

                                                // These rows are not passed to
                                                // MakeNewPropertySelected, unlike the PROPERTY
                                                // branch's data rows.
                                                node.Cells = CreateAppendixCells(node, CurrentContext.AsQueryContext, tempTag);
                                                using (IDisposable lck = LockHelper.SuspendContainerLock(CurrentContext.AsQueryContext, _entityRef.Container))
                                                {
                                                    yield return node;
                                                }
                                            }
                                        }
                                        break;
                                    }
                                // Curve-fit rows expand into whatever GetCurveFitChildren returns,
                                // recolored when the model is editable.
                                case SelectionTag.ESelectionType.CURVE_FIT:
                                        {
                                            // Each child is yielded with the read lock suspended,
                                            // the same as in the other branches.
                                            foreach (TreeNodeInfo curveFitNode in GetCurveFitChildren(CurrentContext.AsQueryContext, tag))
                                            {
                                                if (!IsReadOnly)
                                                {
                                                    curveFitNode.BackColor = TableView.ReadWriteCellColor;
                                                }
                                                using (IDisposable lck = LockHelper.SuspendContainerLock(CurrentContext.AsQueryContext, _entityRef.Container))
                                                {
                                                    yield return curveFitNode;
                                                }
                                            }
                                            break;
                                        }
                                    // Response-function rows expand into whatever
                                    // GetResponseFunctionChildren returns, with the same color
                                    // rule.
                                    case SelectionTag.ESelectionType.RESPONSE_FUNCTION:
                                    {
                                        // Each child is yielded with the read lock suspended.
                                        foreach (TreeNodeInfo responseFunctionNode in GetResponseFunctionChildren(CurrentContext.AsQueryContext, tag))
                                        {
                                            if (!IsReadOnly)
                                            {
                                                responseFunctionNode.BackColor = TableView.ReadWriteCellColor;
                                            }
                                            using (IDisposable lck = LockHelper.SuspendContainerLock(CurrentContext.AsQueryContext, _entityRef.Container))
                                            {
                                                yield return responseFunctionNode;
                                            }
                                        }
                                        break;
                                    }
                            }
                        }
                    }
                }
                else
                {
                    // Reached only when the reference is null or no longer alive. The sequence
                    // ends empty after this assignment.
                    EntityReference = null;
                }
            }
        }
    }
}
