using System.Collections.Generic;
using System.Linq;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.AUTODYN.DataModel;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Addins.Infrastructure.StaticHelpers;

namespace Melmedex.AUTODYN.Commands
{
    /// <summary>
    /// Duplicates the specified analysis component to a new system.
    /// 
    /// Copies all parameters and data from the source component to
    /// the destination systems component.
    /// </summary>
    [Command("CloneAnalysis",
             Namespace = "Autodyn",
             DeprecatedAlias="CloneResults")]
    public class CloneResults : ICommand
    {
        /// <summary>
        /// The Component ID of the analysis component to duplicate.
        /// 
        /// The Component ID can be found in the properties of the
        /// analysis component.
        /// </summary>
        [Parameter]
        public string Name;

        /// <summary>
        /// The container of the component to duplicate.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// The upstream connections for the source component.
        /// </summary>
        [Parameter]
        public Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap;

        /// <summary>
        /// The Workbench reference for the destination container.
        /// </summary>
        [Parameter(IsOptional=true)]
        public Output<DataContainerReference> CreatedContainer;

        private DataObjectContainer _containerDestination;

        /// <summary>
        /// The command adds a new results container named Name, copies the state of each results
        /// object from Container into it, and signals an update after each copy.
        /// </summary>
        public void Execute(IFullContext context)
        {
            _containerDestination = DataModel.Addin.CreateDataContainer("Melmedex.AUTODYN.DataModel.Addin:AUTODYN_Results");
            // The destination container is added to the project before the source is read, so it
            // is created even when the source holds no results objects.
            DataContainerReference newTable = context.Project.AddContainer(_containerDestination, Name, AUTODYNResultsDataObject.ContainerTypeName);

            DataContainerReference tableStorageRef = Container;
            // The cast assumes the source reference resolves to a DataObjectContainer of the
            // results type; any other object makes the cast throw.
            DataObjectContainer sourceContainer = (DataObjectContainer)context.Project.GetContainerObject(tableStorageRef, AUTODYNResultsDataObject.ContainerTypeName);

            IEnumerable<DataObject> containerReferences = sourceContainer.GetAllDataObjects();

            foreach (DataObject dataObject in containerReferences)
            {
                // Objects of any other type in the source container are skipped and are not
                // copied.
                if (dataObject is AUTODYNResultsDataObject)
                {
                    // 1. Create the new data object
                    AUTODYNResultsDataObject cloneTable = null;
                    // The copy is constructed under a write lock on the destination container,
                    // because the constructor adds the object to that container.
                    using (context.ContainerWriteLock(_containerDestination.ContainerReference))
                    {
                        // Each copy is given the command's Name, so every copy in the destination
                        // shares that one name.
                        cloneTable = new AUTODYNResultsDataObject(Name, _containerDestination);
                    }

                    // 2. Copy parameters from the original to its copy
                    AUTODYNResultsDataObject originalTable = dataObject as AUTODYNResultsDataObject;
                    DataReference originalRef = originalTable.GetDataReference();
                    DataReference cloneRef = cloneTable.GetDataReference();

                    // Only "iState" and "_resultsState" are carried from each source object to its
                    // copy; no other property of the source is copied here.
                    int iState = DataModelHelper.GetProperty<int>(context, originalRef, "iState");
                    ComponentState _resultsState = DataModelHelper.GetProperty<ComponentState>(context, originalRef, "_resultsState");

                    DataModelHelper.SetProperty<int>(context, cloneRef, "iState", iState);
                    DataModelHelper.SetProperty<ComponentState>(context, cloneRef, "_resultsState", _resultsState);

                    // 3. Mark the table as updated
                    using (context.ContainerReadLock(_containerDestination.ContainerReference))
                        _containerDestination.SignalUpdated();
                }
            }

            // Set the output value
            if (this.CreatedContainer != null)
                this.CreatedContainer.Set(newTable);
        }
    }
}
