using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.EngineeringData.Commands;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Gui.Models;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Utilities.Locking;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Views;
using Melmedex.EngineeringData.Core;
using System.Globalization;
using Coordinate = Melmedex.UI.Views.TableModel.Coordinate;
using Melviren.TabularData;

namespace Melmedex.EngineeringData.Gui.Operations
{
    /// <summary>
    /// Serves the property view; deletes whole material properties or the trailing entries of a
    /// repeated data sequence, in one operation.
    /// </summary>
    [GuiOperation("Delete Material Property", ImageName = "Delete16x16")]
    [ContextMenuEntry(Priority = 10.1)]
    [Visibility(AttributeOptions.All & ~(AttributeOptions.Static | AttributeOptions.EducationMode))]
    [ApplicableView("Property")]
    [MenuEntry("Edit", Priority = 10.1)]
    public class DeleteProperty : IGuiOperation, IGuiOperationContainer
    {
        /// <summary>
        /// Called when the DeleteProperty GUI item is invoked.
        /// </summary>
        public void Invoke(GuiOperationContext context)
        {
            DeleteMaterialPropertyOrData(context);
        }

        /// <summary>
        /// Called whenever the Delete item GUI is refreshed.
        /// </summary>
        public void GuiItemCallBack(GuiInformationContext context)
        {
            // Passing false hides the item whenever plain data references are selected, so only
            // property-view selection tags are considered.
            GUIItemContextCheckForPropertyOrData(context, false);
            context.Text = Locale.DeleteItem;
        }

        /// <summary>
        /// Verifies the context for delete property and delete property data.
        /// </summary>
        /// <param name="context">The context.</param>
        internal static void GUIItemContextCheckForPropertyOrData(GuiInformationContext context, bool allowOtherTypes)
        {
            //If BLL hasn't finish initialized yet, the selection won't be tracked as expected, we should return early.
            if (!Addin.HasInitialized || !Addin.DetailViewHasFocus)
            {
                context.Visible = context.Enabled = false;
                return;
            }
            // A selection of DataReference items means something other than property rows is
            // selected; callers passing true skip this check.
            if(!allowOtherTypes && context.View.GetSelection<DataReference>().Count > 0)
            {
                context.Visible = context.Enabled = false;
                return;
            }

            bool allDatas;
            bool valid;
            var propertiesToDelete = ProcessSelection(context.QueryContext as IProtectedContext, context.View, out valid, out allDatas);
            // Shown and enabled only when every selected tag was editable and every data sequence
            // forms a deletable tail.
            if (valid && (propertiesToDelete.Item1.Any() || propertiesToDelete.Item2.Any()))
            {
                context.Visible = context.Enabled = true;
                return;
            }
            // Data rows all on one material property that cannot be deleted (not the tail, or
            // fewer than the minimum would remain) keep the item visible but greyed.
            if (allDatas)
            {
                context.Visible = true;
                context.Enabled = false;
                return;
            }
            // Reached only for an invalid or mixed selection; the item stays shown if anything at
            // all was collected, even though some of the selection cannot be deleted.
            context.Visible = context.Enabled = (propertiesToDelete.Item1.Any() || propertiesToDelete.Item2.Any());
            return;
        }

        /// <summary>
        /// Deletes the material property or data.
        /// </summary>
        internal static void DeleteMaterialPropertyOrData(GuiOperationContext context)
        {
            bool allDatas;
            bool valid;
            // The selection is re-read at invoke time rather than trusting the state computed by
            // the GUI callback.
            var propertiesToDelete = ProcessSelection(context.CommandContext, context.View, out valid, out allDatas);

            foreach (var prop in propertiesToDelete.Item1)
            {
                var dataReference = prop.DataReference;
                // An earlier deletion in this loop may have removed this reference, so liveness is
                // rechecked per item.
                if (dataReference != null && dataReference.IsAlive)
                {
                    using (var matReadLock = LockHelper.ContainerReadLock(context.CommandContext, prop.DataReference.Container))
                    {
                        // Editability is checked again under the container read lock, since it may
                        // have changed since the menu was refreshed.
                        if (Util.IsEntityEditable(context.CommandContext, dataReference, dataReference.Type))
                        {
                            // Locks are suspended around the delete command, which needs to take
                            // its own write locks on the container the read lock is held on.
                            using (var reLock = LockHelper.SuspendLocks(context.CommandContext))
                            {
                                DeleteMaterialProperty.InvokeAndWait(context.CommandContext, dataReference, prop.Definition, prop.Behavior);
                            }
                        }
                    }
                }
            }
            foreach (var data in propertiesToDelete.Item2)
            {
                foreach (var pd in data.PropDatasToDelete)
                {
                    // Only the entries computed by PropDatasToDelete are removed, highest sequence
                    // number first; dead references are skipped.
                    if (pd != null && pd.IsAlive)
                        DeleteMaterialPropertyData.InvokeAndWait(context.CommandContext, pd);
                }
            }
        }

        /// <summary>
        /// Processes the selection.
        /// </summary>
        /// <returns>Tuple containing properties to delete and all properties in sequence to delete.</returns>
        private static Tuple<List<MatPropInfo>, List<SequentialPropDataInfo>> ProcessSelection(IProtectedContext context, View view, out bool valid, out bool allDatas)
        {
            var propertyToDelete = new List<MatPropInfo>();
            var dataToDelete = new List<SequentialPropDataInfo>();
            var selection = view.GetSelection<SelectionTag>();
            valid = true;
            foreach (var tag in selection)
            {
                switch (tag.SelectionType)
                {
                    case SelectionTag.ESelectionType.MatProp:
                    case SelectionTag.ESelectionType.MatPropDatas:
                    case SelectionTag.ESelectionType.MatPropQualifier:
                        {
                            var drItem = tag.PropertyDataReference;
                            // A null reference on any tag makes the whole selection invalid, but
                            // the remaining tags are still processed.
                            valid = drItem != null && valid;
                            if (drItem != null)
                            {
                                using (LockHelper.ContainerReadLock(context, drItem.Container))
                                {
                                    if (Util.IsEntityEditable(context, drItem, drItem.Type))
                                    {
                                        string definition = "";
                                        string behavior = "";
                                        // Definition and behavior are passed on only when the
                                        // preference to include the definition method in names is
                                        // set; otherwise both stay empty.
                                        if (!string.IsNullOrEmpty(tag.DefinitionMethod) || !string.IsNullOrEmpty(tag.Behavior))
                                        {
                                            if (Preference.Instance.UseDefinitionMethodInName)
                                            {                                    
                                                definition = tag.DefinitionMethod;
                                                behavior = tag.Behavior;
                                            }
                                        }
                                        propertyToDelete.Add(new MatPropInfo { Definition = definition, Behavior = behavior, DataReference = drItem });
                                    }
                                    else
                                        valid = false;
                                }
                            }
                            break;
                        }
                    case SelectionTag.ESelectionType.MatPropData:
                        {
                            var drItem = tag.PropertyDataDataReference;
                            valid = drItem != null && valid;
                            if (drItem != null)
                            {
                                using (LockHelper.ContainerReadLock(context, drItem.Container))
                                {
                                    // A data row joins the first existing sequence that accepts
                                    // it; a new sequence is started only when none does.
                                    if (!dataToDelete.Any(list => list.AddPropertyData(context, drItem)))
                                        dataToDelete.Add(new SequentialPropDataInfo(context, drItem));
                                }
                            }
                            break;
                        }
                }
            }
            // Each sequence must be deletable exactly as selected; a selection with a gap or not
            // reaching the last entry invalidates the whole operation.
            valid = valid && dataToDelete.All(data => data.Valid);
            // True only for data-only selections whose rows all belong to one material property.
            allDatas = !propertyToDelete.Any() && dataToDelete.Count > 0 && dataToDelete.All(propData => Equals(propData.MaterialProperty, dataToDelete[0].MaterialProperty));
            return new Tuple<List<MatPropInfo>, List<SequentialPropDataInfo>>(propertyToDelete, dataToDelete);
        }

        //Wrapper of data to be Deleted
        private class MatPropInfo
        {
            public string Definition { get; set; }
            public string Behavior { get; set; }
            public DataReference DataReference { get; set; }
        }

        /// <summary>
        /// Groups the selected entries of one repeated data sequence, keyed by sequence number in
        /// descending order so deletion starts from the end.
        /// </summary>
        private class SequentialPropDataInfo
        {
            /// <summary>
            /// Base name of all data in sequence
            /// </summary>
            private readonly string _baseName;
            /// <summary>
            /// Sorted List of data References
            /// </summary>
            private readonly SortedList<int, DataReference> _sequenceDataMap;
            /// <summary>
            /// Set of integers representing data ids to be deleted.
            /// </summary>
            private readonly Melmedex.Utilities.Collections.Set<int> _toBeDeleted;
            /// <summary>
            /// Minimum number of occurrence found for the data.
            /// </summary>
            private readonly int _minOccurrence;

            /// <summary>
            /// Gets the material property this sequential data exists on.
            /// </summary>
            public IMaterialProperty MaterialProperty { get; private set; }

            /// <summary>
            /// Gets a list of sequential prop data.
            /// </summary>
            public IEnumerable<DataReference> SequenceData
            {
                get { return _sequenceDataMap == null ? new List<DataReference>() : _sequenceDataMap.Values; }
            }

            /// <summary>
            /// Gets the prop datas to delete.
            /// </summary>
            public IEnumerable<DataReference> PropDatasToDelete
            {
                get
                {
                    if (_toBeDeleted == null)
                        return new List<DataReference>();
                    // Keeps entries from the highest number down while they are selected, stopping
                    // at the first unselected one, and never so many that fewer than
                    // _minOccurrence remain. For entries 1..5, selected {4,5}, minimum 2: entries
                    // 5 and 4 are returned.
                    return
                        _sequenceDataMap.TakeWhile(keyValuePair => _toBeDeleted.Contains(keyValuePair.Key))
                            .Select(keyValuePair => keyValuePair.Value)
                            .Take(_sequenceDataMap.Count - _minOccurrence);
                }
            }

            /// <summary>
            /// Indicates if Sequential Property data is valid to delete.
            /// </summary>
            public bool Valid
            {
                // The sequence is valid only when every selected number fell into that deletable
                // tail; for selected {3,5} only 5 qualifies, so it is invalid.
                get { return _toBeDeleted != null && PropDatasToDelete.Count() == _toBeDeleted.Count; }
            }

            /// <summary>
            /// Initializes a new instance of the <see cref="SequentialPropDataInfo" /> class.
            /// </summary>
            /// <param name="context">Query context to run commands on.</param>
            /// <param name="propertyDataDataReference">The property data data reference.</param>
            public SequentialPropDataInfo(IQueryContext context, DataReference propertyDataDataReference)
            {
                var propData = ((Melmedex.Core.IExecutionContext)context).Project.Bind<IMaterialPropertyData>(propertyDataDataReference);
                var matprop = Melmedex.EngineeringData.Commands.Util.GetOwnerProperty(context, propertyDataDataReference.Container, propData.ID);
                MaterialProperty = ((Melmedex.Core.IExecutionContext)context).Project.Bind<IMaterialProperty>(matprop);
                // A fixed-count data has no sequence; _toBeDeleted stays null, so Valid is false
                // and nothing is deleted for it.
                if (propData.MinOccurrences == propData.MaxOccurrences)
                    return;
                string tempNumber;
                _baseName = Melmedex.EngineeringData.Core.Util.GetTrimmedString(propData.TypeName, propData.AppendFormat, out tempNumber);
                //Starting from a property data with a number indicates it to be deleted.
                if (string.IsNullOrEmpty(tempNumber))
                    tempNumber = "1";
                _toBeDeleted = new Melmedex.Utilities.Collections.Set<int> { int.Parse(tempNumber, CultureInfo.InvariantCulture) };
                // Reverse ordering puts the highest sequence number first, which PropDatasToDelete
                // relies on.
                _sequenceDataMap = new SortedList<int, DataReference>(new ReverseComparer());
                _minOccurrence = propData.MinOccurrences;
                // A data set information qualifier, when present, overrides the minimum occurrence
                // count from the data definition.
                var datasetInfo = propData.GetQualifierByName("Data Set Information");
                if (datasetInfo != null)
                    _minOccurrence = Melmedex.EngineeringData.Core.Util.DataSetInformation.MinimumOccurrences(datasetInfo);
                //Get the Datas which contain the _baseName and append them to the SortedList
                foreach (var dataName in MaterialProperty.MaterialPropertyDatas)
                {
                    var dataPropData = (IMaterialPropertyData)dataName;
                    var tempName = Melmedex.EngineeringData.Core.Util.GetTrimmedString(dataPropData.TypeName, dataPropData.AppendFormat, out tempNumber);
                    //Data with empty string indicates no number or a dot, hence first instance of a data
                    if (string.IsNullOrEmpty(tempNumber))
                        tempNumber = "1";
                    // Entries count as one sequence only if their trimmed names match and their
                    // qualifier collections are equal; a duplicate number would make Add throw.
                    if (tempName == _baseName &&
                        Equals(dataPropData.QualifierColl, propData.QualifierColl))
                    {
                        _sequenceDataMap.Add(int.Parse(tempNumber, CultureInfo.InvariantCulture), dataPropData.GetPropertyDataDataReference());
                    }
                }
            }

            /// <summary>
            /// Adds the ith property data to set to be deleted.
            /// </summary>
            /// <param name="context">The context.</param>
            /// <param name="propertyDataDataReference">The property data data reference.</param>
            /// <returns>true if successful</returns>
            public bool AddPropertyData(IQueryContext context, DataReference propertyDataDataReference)
            {
                var tempPropData = ((Melmedex.Core.IExecutionContext)context).Project.Bind<IMaterialPropertyData>(propertyDataDataReference);
				// Response Function data is never merged into an existing sequence.
				if(tempPropData.Name.Equals("Response Function"))
					return false;
                if (tempPropData.MinOccurrences == tempPropData.MaxOccurrences)
                    return false;
                string tempNumber;
                // A data is accepted only if it lies on this sequence's material property and its
                // trimmed name matches this sequence's base name; its qualifiers are not compared here.
                var ownerProp = Melmedex.EngineeringData.Commands.Util.GetOwnerProperty(context, propertyDataDataReference.Container, tempPropData.ID);
                if (!Equals(((Melmedex.Core.IExecutionContext)context).Project.Bind<IMaterialProperty>(ownerProp), MaterialProperty))
                    return false;
                if (Melmedex.EngineeringData.Core.Util.GetTrimmedString(tempPropData.TypeName, tempPropData.AppendFormat, out tempNumber) != _baseName)
                    return false;
                if (string.IsNullOrEmpty(tempNumber))
                    tempNumber = "1";
                _toBeDeleted.Add(int.Parse(tempNumber, CultureInfo.InvariantCulture));
                return true;
            }
            /// <summary>
            /// Class that is used to sort the sortedListing.
            /// </summary>
            private class ReverseComparer : Comparer<int>
            {
                public override int Compare(int x, int y)
                {
                    return y.CompareTo(x);
                }
            }
        }
    }
}
