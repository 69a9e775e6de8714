/*
 * Builds parts of the Detail tab's tree table for material properties. It decides whether a
 * variable table gets its own header row and whether a variable is shown at all. It also builds
 * one node per data set for properties whose data is split by a "Data Set" qualifier, and expands
 * each of those nodes into rows. While building rows, GetDataSetChildren stores each row's display
 * text in _cellDisplayTextCache. HandleSelectionDisplayTextChanged later rebuilds a
 * MaterialPropertyKey from a selection on the Property view and reads that cache to set
 * SelectedCellDisplayText, so a key finds text only after an entry has been cached for it.
 * TriggerUpdate and TriggerCellChange both push the same UPDATE notification to observers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Events;
using Melmedex.Core.Units;
using Melmedex.EngineeringData.Commands;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.GraphGeneration;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Utilities;
using Melmedex.EngineeringData.Utilities.Locking;
using Melmedex.UI;
using Melmedex.UI.Views;
using Melviren.ComponentSystem;
using Melviren.TabularData;
using Image = Melmedex.UI.Toolkit.Image;

namespace Melmedex.EngineeringData.Gui.Models
{
    /// <summary>
    /// DetailModel is the Table model that populates the table on the Detail tab.
    /// </summary>
    public partial class DetailModel : TreeTableModel
    {
        /// <summary>The column names</summary>
        protected static List<string> _columns = null;

        /// <summary>The library column names</summary>
        protected static List<string> _libColumns = null;

        /// <summary>The column tooltips</summary>
        protected static List<string> _tooltips = null;

        /// <summary>The column images</summary>
        protected static List<Image> _colImages = null;

        /// <summary>
        /// A BooleanSpec used for the Property checkboxes
        /// </summary>
        protected static BooleanSpec _specSuppression = new BooleanSpec();

        #region Members

        #region Cache

        /// <summary>The tree column header.</summary>
        private static TableCellInfo _treeColumnHeader = null;

        #endregion // Cache

        #endregion // Members

        #region Methods/Functions/Properties/Operators

        #region Protected

        /// <summary>
        /// Determines whether a variable table requires its own header (and can't be display coaleced with the header above)
        /// </summary>
        /// <param name="varTable">The var table.</param>
        /// <returns>True if variable requires its own header</returns>
        bool ShouldShowVariables(IVariableTable varTable)
        {
            // Tables with this exact, case-sensitive type name never get their own header,
            // whatever their dependents are.
            if (varTable.TypeName == "Field Variable Default Values")
            {
                return false;
            }

            // Tables that are rendered only as tabular data are drawn without a variable header.
            if (Util.ShowAsTabularDataOnly(varTable))
            {
                return false;
            }

            // With exactly one dependent, a header is needed only when the table's name differs
            // from that dependent's type name, so a table named like its sole dependent merges
            // into the header above it.
            bool hasSingleDependent = varTable.Dependents.Count == 1;
            bool needsHeader = false;
            if (hasSingleDependent)
            {
                // When the occurrence count can vary, the name carries a suffix added under
                // AppendFormat; GetTrimmedString strips it before the comparison and its out value
                // is discarded.
                if (varTable.MinOccurrences != varTable.MaxOccurrences)
                {
                    // For Variables merged with the Property header the first variable will be named as the
                    // Property, and there will be additional variables generially named Section
                    string variableTypeName = Util.GetTrimmedString(varTable.TypeName, varTable.AppendFormat, out string dummy);
                    needsHeader = variableTypeName != varTable.Dependents.Get(0).TypeName;

                }
                else
                {
                    // With a fixed occurrence count the untrimmed type name is compared directly.
                    needsHeader = varTable.TypeName != varTable.Dependents.Get(0).TypeName;
                }
            }

            bool hasMultipleDependents = varTable.Dependents.Count > 1;

            // Net result: zero dependents gives false, one dependent gives needsHeader, and two or
            // more always give true.
            if (!hasMultipleDependents)
            {
                //The variable table will not be shown if it only has one dependent and its name (w/o Section appended) is the same as the Dependent name
                if (hasSingleDependent)
                {
                    return needsHeader;
                }

                return false;
            }

            return true;
        }

        /// <summary>
        /// Determines whether the specified variable should be displayed.
        /// </summary>
        /// <param name="variable"></param>
        /// <returns></returns>
        private bool ShouldShowVariable(IDataVariable variable)
        {
            // A variable is hidden only when its "Display" qualifier text is exactly "False"; with
            // no qualifier, or any other value including lower-case "false", it is shown.
            IQualifier displayQualifier = variable.GetQualifierByName("Display");
            if (displayQualifier != null)
            {
                if (displayQualifier.Qualification == "False")
                {
                    return false;
                }
            }

            return true;
        }


        /// <summary>
        /// Handles the selection display text changed.
        /// </summary>
        /// <param name="eventInfo">The <see cref="IEvent" /> instance containing the event data.</param>
        private void HandleSelectionDisplayTextChanged(IEvent eventInfo)
        {
            // Events are handled only while this model is the one attached to the view; a view
            // showing another table model is ignored.
            if (View == null)
            {
                return;
            }

            if (!ReferenceEquals(View.TableModel, this))
            {
                return;
            }

            // Chart-related data events and entity-creation events are dropped before any
            // selection handling.
            if (eventInfo is StandardDataEvent)
            {
                if (((StandardDataEvent)eventInfo).ToString().Contains("EngData Chart"))
                {
                    return;
                }

                if (((StandardDataEvent)eventInfo).Name == "EntitiesCreated")
                {
                    return;
                }
            }

            // Get the relevant information from the event
            UISelectionEvent selectionEvent = eventInfo as UISelectionEvent;

            if (View != null)
            {
                if (selectionEvent != null)
                {
                    // Only selections carrying SelectionTags, made on the view named "Property" in
                    // this view's workspace, are handled; all other events leave
                    // SelectedCellDisplayText unchanged.
                    if (selectionEvent.View.Name == "Property")
                    {
                        if (selectionEvent.ContainsSelection<SelectionTag>() && ReferenceEquals(View.Workspace, selectionEvent.View.Workspace))
                        {
                            UISelection<SelectionTag> selection = selectionEvent.GetSelection<SelectionTag>();
                            if (selection.Count > 0)
                            {
                                // Only the first selected tag is used, and it is kept in the
                                // _tmpEventSelectionTag field, so it remains set after this method
                                // returns.
                                _tmpEventSelectionTag = (SelectionTag)selection[0];

                                if (_tmpEventSelectionTag != null)
                                {
                                    MaterialPropertyKey key = null;
                                    switch (_tmpEventSelectionTag.SelectionType)
                                    {
                                        // Every grid-like selection type keys on the bound
                                        // property data; if the tag has no property data
                                        // reference, key stays null and the text is cleared
                                        // further down.
                                        case SelectionTag.ESelectionType.PropDataGrid:
                                        case SelectionTag.ESelectionType.AdditionalColumn:
                                        case SelectionTag.ESelectionType.AdditionalColumnPointLocation:
                                        case SelectionTag.ESelectionType.AdditionalColumnReferenceTemperature:
                                        case SelectionTag.ESelectionType.AdditionalRow:
                                        case SelectionTag.ESelectionType.SlopeAdjustments:
                                        case SelectionTag.ESelectionType.SlopeAdjustmentsTemperature:
                                        case SelectionTag.ESelectionType.SlopeAdjustmentsCurrentSlopes:
                                        case SelectionTag.ESelectionType.SlopeAdjustmentsAdjustedSlopes:
                                        case SelectionTag.ESelectionType.TPVariable:
                                            if (_tmpEventSelectionTag.PropertyDataDataReference != null)
                                            {
                                                // Binding runs under a read lock on the container of
                                                // the referenced data, and a failed bind throws
                                                // instead of clearing the text.
                                                using (LockHelper.ContainerReadLock(CurrentContext.AsQueryContext, _tmpEventSelectionTag.PropertyDataDataReference.Container))
                                                {
                                                    IMaterialPropertyData propData = CurrentContext.AsQueryContext.Project.TryBind<IMaterialPropertyData>(_tmpEventSelectionTag.PropertyDataDataReference);
                                                    if (propData == null)
                                                    {
                                                        throw new Exception("Could not get property data from selection tag.");
                                                    }

                                                    key = new MaterialPropertyKey(propData);
                                                }
                                            }
                                            break;
                                        // Checkbox-title selections key on the property itself
                                        // rather than on its data.
                                        case SelectionTag.ESelectionType.PropertyCheckboxTitle:
                                            using (LockHelper.ContainerReadLock(CurrentContext.AsQueryContext, _tmpEventSelectionTag.PropertyDataReference.Container))
                                            {
                                                IMaterialProperty prop = CurrentContext.AsQueryContext.Project.TryBind<IMaterialProperty>(_tmpEventSelectionTag.PropertyDataReference);
                                                if (prop == null)
                                                {
                                                    throw new Exception("Could not get property from selection tag.");
                                                }
                                                key = new MaterialPropertyKey(prop);
                                            }
                                            break;
                                        // Method selections build the key from the property's type
                                        // name plus the tag's definition method and behavior, with
                                        // an empty qualifier-collection string.
                                        case SelectionTag.ESelectionType.PropertyMethod:
                                            using (LockHelper.ContainerReadLock(CurrentContext.AsQueryContext, _tmpEventSelectionTag.PropertyDataReference.Container))
                                            {
                                                IMaterialProperty prop = CurrentContext.AsQueryContext.Project.TryBind<IMaterialProperty>(_tmpEventSelectionTag.PropertyDataReference);
                                                if (prop == null)
                                                {
                                                    throw new Exception("Could not get property from selection tag.");
                                                }

                                                key = new MaterialPropertyKey(prop.TypeName, _tmpEventSelectionTag.DefinitionMethod, _tmpEventSelectionTag.Behavior, string.Empty);
                                            }
                                            break;
                                    }

                                    // A key with no cache entry clears the text, and selection
                                    // types absent from the switch leave key null, which clears it
                                    // as well.
                                    if (key != null)
                                    {
                                        if (!_cellDisplayTextCache.ContainsKey(key))
                                        {
                                            SelectedCellDisplayText = string.Empty;
                                            return;
                                        }

                                        SelectedCellDisplayText = _cellDisplayTextCache[key];
                                        return;
                                    }

                                    SelectedCellDisplayText = string.Empty;
                                    return;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Caches the display text.
        /// </summary>
        /// <param name="typeName">Name of the type.</param>
        /// <param name="definitionMethod">The definition method.</param>
        /// <param name="behavior">The behavior.</param>
        /// <param name="displayText">The display text.</param>
        private void CacheDisplayText(string typeName, string definitionMethod, string behavior, string qualColl, string displayText)
        {
            // The key is built from the same four parts used when looking text up, so both sides
            // must pass matching values to meet in the cache.
            MaterialPropertyKey key = new MaterialPropertyKey(typeName, definitionMethod, behavior, qualColl);

            // The first write for a key wins; a later call with an equal key never replaces the
            // stored text.
            if (_cellDisplayTextCache.ContainsKey(key))
            {
                return;
            }

            _cellDisplayTextCache.Add(key, displayText);
        }

        /// <summary>
        /// Internal method that updates the table.  This is 
        /// called from outside the class by components needing
        /// to update the Detail Tab
        /// </summary>
        internal void TriggerUpdate()
        {
            // Sends the same UPDATE event as TriggerCellChange, so observers cannot tell the two
            // calls apart.
            NotifyObservers(ViewModelEvent.UPDATE);
        }

        /// <summary>
        /// Updates the table on cell changes
        /// </summary>
        internal void TriggerCellChange()
        {
            NotifyObservers(ViewModelEvent.UPDATE);
        }

        /// <summary>
        /// Retrieves a list of Stress Strain Datasets nodes.
        /// Used by the Stress Strain property
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="selectionTag">The selection tag.</param>
        /// <param name="prop">The property.</param>
        /// <returns>A list of TreeNodeInfos containing one node for each Data Set</returns>
        protected List<TreeNodeInfo> GetDataSetNodes(IQueryContext context, SelectionTag selectionTag, IMaterialProperty prop)
        {
            List<TreeNodeInfo> nodes = new List<TreeNodeInfo>();
            // A null tag or property yields an empty list.
            if (selectionTag != null && prop != null)
            {
                // dataSets holds the distinct data-set numbers in first-seen order, and
                // dataSetStrings holds each one's label at the same position.
                List<int> dataSets = new List<int>();
                List<string> dataSetStrings = new List<string>();
                // Maps each data-set number to the table whose data reference its node will carry.
                Dictionary<int, IVariableTable> qualVals = new Dictionary<int, IVariableTable>();
                foreach (IVariableTable variable in prop.MaterialPropertyDatas)
                {
                    IQualifier qual = variable.GetQualifierByName("Data Set");
                    if (qual != null)
                    {
                        int dataSet = 0;
                        // A qualification that is not an integer counts as data set 1 and merges
                        // with a real "1"; for example "2", "abc", "1" gives the data sets [2, 1],
                        // with "abc" and "1" sharing node 1.
                        if (!(int.TryParse(qual.Qualification, out dataSet)))
                        {
                            dataSet = 1;
                        }

                        if (!dataSets.Contains(dataSet))
                        {
                            dataSets.Add(dataSet);
                            // The label comes from the first table seen for that data set: either
                            // the localized name from its "Data Set Information" qualifier or the
                            // generic data-set text, followed by a space and the number.
                            IQualifier nameQual = variable.GetQualifierByName("Data Set Information");
                            if (nameQual != null)
                            {
                                dataSetStrings.Add(Locale.LocalizeString(Util.DataSetInformation.Name(nameQual)) + " " + dataSet);
                            }
                            else
                            {
                                dataSetStrings.Add(Locale.DataSet + " " + dataSet);
                            }
                        }

                        // The first table for each data set is kept unless a later one has a
                        // primary independent but no independents or dependents; the last table of
                        // that shape replaces it.
                        if (!qualVals.ContainsKey(dataSet))
                            qualVals[dataSet] = variable;
                        else
                        {
                            if(variable.PrimaryIndependent != null && variable.Independents.Count == 0 && variable.Dependents.Count == 0)
                                qualVals[dataSet] = variable;
                        }
                    }
                }

                // Nodes are emitted in first-seen order, not numeric order.
                foreach(int qualVal in dataSets)
                {
                    IVariableTable variableforQualVal;
                    qualVals.TryGetValue(qualVal, out variableforQualVal);
                    DataReference dataRef = null;
                    if (variableforQualVal != null)
                    {
                        dataRef = variableforQualVal.GetPropertyDataDataReference();
                    }
                    
                    // The new tag keeps the parent tag's property reference and qualifier
                    // collection and adds the chosen table's data reference.
                    SelectionTag tag = new SelectionTag(CurrentContext.AsCommandContext, selectionTag.PropertyDataReference, dataRef, selectionTag.QualifierColl, SelectionTag.ESelectionType.MaterialPropertyDataSet);

                    // GetDataSetChildren matches tables against DataSetIndex, and DefinitionIndex
                    // is offset by the number on top of whatever value the constructor gave it.
                    tag.DataSetIndex = qualVal;
                    tag.DefinitionIndex += qualVal;
                    TreeNodeInfo node = new TreeNodeInfo(new DataReferenceSpec(), tag, "MaterialPropertyData24x16", string.Empty); 
                    node.ReadOnly = true;
                    // Because the two lists are parallel, IndexOf finds the label stored for this
                    // number.
                    node.DisplayText = dataSetStrings[dataSets.IndexOf(qualVal)];
                    nodes.Add(node);
                }  
            }

            // Empty when no table of the property has a "Data Set" qualifier.
            return nodes;
        }

        /// <summary>
        /// Get the child nodes of a DataSetTreeNode
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="selectionTag">The selection tag.</param>
        /// <returns>A list of TreeNodeInfos containing the child points</returns>
        protected List<TreeNodeInfo> GetDataSetChildren(IQueryContext context, SelectionTag selectionTag)
        {
            List<TreeNodeInfo> children = new List<TreeNodeInfo>();
            if (selectionTag != null)
            {
                // Only data-set nodes are expanded here; tags of any other type get an empty list.
                if (selectionTag.PropertyDataReference != null && selectionTag.SelectionType == SelectionTag.ESelectionType.MaterialPropertyDataSet)
                {
                    IMaterialProperty prop = CurrentContext.AsQueryContext.Project.Bind<IMaterialProperty>(selectionTag.PropertyDataReference);

                    if (prop != null)
                    {
                        foreach (IVariableTable temperature in prop.MaterialPropertyDatas)
                        {
                            IQualifier qual = temperature.GetQualifierByName("Data Set");
                            if (qual != null)
                            {
                                // Uses the same parsing rule as GetDataSetNodes, so each table
                                // lands under the node whose DataSetIndex came from it; changing
                                // one rule without the other misplaces rows.
                                int dataSet = 0;
                                if (!(int.TryParse(qual.Qualification, out dataSet)))
                                {
                                    dataSet = 1;
                                }

                                // For example, a node with DataSetIndex 1 lists the tables
                                // qualified "1" as well as those qualified with non-integer text.
                                if (dataSet == selectionTag.DataSetIndex)
                                {
                                    DataReference dataRef = temperature.GetPropertyDataDataReference();
                                    // Each child gets a PropDataGrid tag, one of the types the
                                    // selection handler resolves through its property data
                                    // reference.
                                    SelectionTag tag = new SelectionTag(CurrentContext.AsCommandContext, selectionTag.PropertyDataReference, dataRef, selectionTag.QualifierColl, SelectionTag.ESelectionType.PropDataGrid);

                                    tag.DataSetIndex = selectionTag.DataSetIndex;
                                    TreeNodeInfo node = new TreeNodeInfo(new DataReferenceSpec(), tag, "MaterialPropertyData24x16", string.Empty); 
                                    node.ReadOnly = true;
                                    // The node is read-only but painted with the read-write cell
                                    // color.
                                    node.BackColor = TableView.ReadWriteCellColor;
                                    // The appended suffix is split off so that only the base name
                                    // is localized; the suffix is then added back unchanged.
                                    string typeName = Util.GetTrimmedString(temperature.Name, temperature.AppendFormat, out string num);
                                    node.DisplayText = Locale.GetTypeName(typeName) + num;
                                    // The cache key uses the untranslated trimmed name plus
                                    // suffix, while the stored value is the localized text shown
                                    // in the row.
                                    CacheDisplayText(typeName + num, temperature.DefinitionMethod, temperature.Behavior, temperature.QualifierColl.ToString(), node.DisplayText);
                                    // Cells are created for the node from the same tag that the
                                    // node carries.
                                    node.Cells = CreateAppendixCells(node, CurrentContext.AsQueryContext, tag);

                                    // Called once for every matching table, in the order
                                    // MaterialPropertyDatas enumerates them.
                                    MakeNewPropertySelected(node.DisplayText, node.Tag);

                                    children.Add(node);
                                }
                            }
                        }
                    }
                }
            }

            // Empty when no table matched the node's data set.
            return children;
        }
        #endregion // Protected

        #endregion // Methods/Functions/Properties/Operators
    }
}
