using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Utilities;
using Melmedex.Core.Units;

using ACTQueries = Melmedex.ACT.WorkBench.Schematic.Queries;
using Melmedex.ProjectSchematic;

namespace Melmedex.ACT.WorkBench.Schematic.Commands
{
    [Command("DuplicateComponent", Namespace = "ACT", Exposure = ExposureLevel.API)]
    public class DuplicateComponentCommand : ICommand
    {
        [Parameter()]
        public String Name;

        [Parameter()]
        public DataContainerReference Container;

        [Parameter()]
        public Dictionary<String, List<String>> AllSystemProperties;

        [Parameter()]
        public Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap;

        [Parameter(IsOptional = true)]
        public Output<DataContainerReference> CreatedContainer;

        //-------------------------------------------------------------------

        public void Execute(IFullContext context)
        {           
            // Get the cell type and create the new container so we can start adding data to it
            TaskTemplate sourceCellType = ((UserTaskTemplate)ACTQueries.GetACTTaskTemplateForContainerQuery.InvokeAndWait(Container)).Entity;
            // The source task has to be known before OnDuplicate is called and before
            // CreateTaskInstanceChildCopy uses it as the template.
            Task sourceCellInstance = ((UserTask)ACTQueries.GetACTTaskForContainerQuery.InvokeAndWait(Container)).Entity;

            //Tell the ACTTask that we are about to duplicate it.
            sourceCellInstance.OnDuplicate();

            //Performs data replication from the source container to the new one.
            //Is this a simulation or non-simulation container?
            DataObjectContainer sourceContainerObject = (DataObjectContainer)context.Project.GetContainerObject(Container, Utilities.ContainerKey);
            string containerObjTypeString = sourceContainerObject.GetTypeString();

            //Create a container object from the source object
            DataObjectContainer targetContainerObject = new DataObjectContainer(containerObjTypeString);
            // The new container keeps the source's type string, so it holds the same kind of data
            // as the original.
            DataContainerReference targetContainer = context.Project.AddContainer(targetContainerObject, Name, Utilities.ContainerKey);

            StandardDataObjectReplicator rep = new StandardDataObjectReplicator(sourceContainerObject, targetContainerObject, context.Project);
            // Replication must finish before files, parameters and the task copy are attached,
            // because those steps work on the filled target container. UpstreamContainerMap lets
            // the replicated references point at the containers given in the map.
            rep.LockAndReplicateAll(context, UpstreamContainerMap);

            //Duplicate any/all files associated with the container
            DataReferenceSet fileRefs = Melmedex.Core.FileManagement.Queries.GetFilesForContainerQuery.InvokeAndWait(context, Container);
            foreach (DataReference fileRef in fileRefs)
            {
                // Each file is linked to the new container as well, not copied, so both containers
                // end up associated with the same file references.
                Melmedex.Core.FileManagement.Commands.AssociateFileWithContainerCommand.InvokeAndWait(context, fileRef, targetContainer);
            }

            // Handle Parameters
            ParameterManager.Commands.DuplicateParametersForContainerCommand.InvokeAndWait(context, Container, targetContainer);

            // Fix up the state of the duplicated component
            DuplicateComponentCommand.AdjustDuplicateComponentState(context, this.Container, targetContainer);

            // Duplicate unit systems
            DataReference sourceUnitSystemRef = Melmedex.Units.Queries.GetContainerUnitSystemQuery.InvokeAndWait(context, Container);
            // A container with no unit system of its own is skipped, and the copy gets no unit
            // system of its own either.
            if (sourceUnitSystemRef != null)
            {
                string unitSystem;
                // The name is read under a read lock on the container that holds the unit system
                // record, which need not be the source container.
                using (context.ContainerReadLock(sourceUnitSystemRef.Container))
                {
                    unitSystem = (string)context.Project.GetProperty(sourceUnitSystemRef, "UnitSystemName");
                }
                Melmedex.Units.Commands.RegisterContainerUnitSystemCommand.InvokeAndWait(context, targetContainer, unitSystem);
            }

            // Handle Unique Systems
            string uniqueSystemDirectoryName = Melmedex.ProjectSchematic.Queries.GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(context, Container);
            string sourcePath = context.Project.FileManager.GetActiveAddinDirectoryPath(uniqueSystemDirectoryName, "ACT");

            // Throws if the key is missing or its list is empty; only the first entry is used as
            // the copy's add-in directory name.
            string targetDir = AllSystemProperties["UniqueSystemDirectoryName"][0];
            string targetPath = context.Project.FileManager.GetActiveAddinDirectoryPath(targetDir, "ACT");
            // The whole add-in folder of the original is copied into the copy's folder; the final
            // argument is passed as true.
            FileSystem.CopyDirectory(sourcePath, targetPath, true);


            // Fan out event notifications
            Task targetACTTask = sourceCellType.CreateTaskInstanceChildCopy<Task>(targetContainer, sourceCellInstance);
            // Only ACTObject data objects are wired, so changes to them in the schematic reach the
            // new task.
            foreach (DataObject obj in targetContainerObject.GetDataObjectsByType("ACTObject"))
            {
                obj.PropertiesModified += targetACTTask.PropertiesModifiedFromSchematic;
            }
                                  
            // Clear out the connection tracker
            {
                // The replicator copies the tracker with the rest of the data, so the copy starts
                // out reporting the original's connections; emptying all three properties makes it
                // track its own upstream links from nothing.
                DataReference trackerRef = ACTQueries.GetComponentUpstreamTrackerQuery.InvokeAndWait(targetContainer);
                using (context.ContainerWriteLock(targetContainer))
                {
                    // Each property gets its own new empty dictionary, so the copy and the
                    // original never hold the same collection object.
                    context.Project.SetProperty(trackerRef, "Connections", new Dictionary<DataReference, Guid>());
                    context.Project.SetProperty(trackerRef, "UpstreamData", new Dictionary<string, List<object>>());
                    context.Project.SetProperty(trackerRef, "UpstreamTypes", new Dictionary<string, List<DataReference>>());
                }
            }

            // Mark the duplicated task as UsedFor its new container
            targetACTTask.Extension.SetUsedFor( targetContainer.Name, true );

            // No changes should happen after this point

            // Return data
            Melmedex.Core.Commands.Output.SetIfNotNull(CreatedContainer, targetContainer);
        }

        /// <summary>
        /// Sets the copy's up-to-date state from the states of the source container's components.
        /// It runs after data, files and parameters are copied and before the task copy exists.
        /// </summary>
        static internal void AdjustDuplicateComponentState(IFullContext context, DataContainerReference sourceContainer, DataContainerReference targetContainer)
        {
            DataObjectContainer targetContainerObject = (DataObjectContainer)context.Project.GetContainerObject(targetContainer, Utilities.ContainerKey);
            //Default is that all are up-to-date, and clear if any are out of date
            bool targetAllUpToDate = true;
            //Default is that all have mapped inputs/outputs, and clear if any do not
            bool targetAllMapped = true;
            //Default is that all components are not outdated, and clear if one is
            bool targetIsOutdated = false;

            // Check if the original cell was up-to-date
            var srcChildren = Melmedex.ProjectSchematic.Queries.GetComponentsForContainerQuery.InvokeAndWait(context, sourceContainer, true);
            foreach (DataReference srcChild in srcChildren)
            {
                //Query State
                Melmedex.ProjectSchematic.State state = Melmedex.ProjectSchematic.Queries.GetComponentStateQuery.InvokeAndWait(context, srcChild).State;

                //If the cell is a preview or needs update, it is not up to date
                if (state == Melmedex.ProjectSchematic.State.Preview)
                {
                    targetAllUpToDate = false;
                }

                //If the cell is lumped or not fully defined, the inputs have not been mapped/signaled
                if (state == Melmedex.ProjectSchematic.State.Lumped || state == Melmedex.ProjectSchematic.State.NotDesigned || state == Melmedex.ProjectSchematic.State.NotGenerated)
                {
                    targetAllMapped = false;
                }

            }

            //Set the up-to-date and mapping states for the target component
            using (context.ContainerWriteLock(targetContainer))
            {
                // Outputs are signalled only when no source component is in Preview and none is
                // Lumped, NotDesigned or NotGenerated; with no source components at all, both
                // flags stay true and outputs are signalled.
                if (targetAllUpToDate)
                {
                    //If the child state is up to date and all inputs are mapped, signal outputs
                    if (targetAllMapped)
                    {
                        //Signal so any future connections line up correctly
                        //Do not call context.Project.SignalModified() since we don't
                        //want subsequent locates to propagate.
                        targetContainerObject.SignalOutputsGenerated();
                    }

                }
            }

            //Go through the source children to see if any are outdated
            //This does not happen if we call SignalModified() above, but can happen
            //for some components which do not update RTP and Output Parameters with that signal.
            var outdatedCheckChildren = Melmedex.ProjectSchematic.Queries.GetComponentsForContainerQuery.InvokeAndWait(context, sourceContainer, true);
            foreach (DataReference child in outdatedCheckChildren)
            {
                //This is important if the original cell needs update, but the the cell
                //up to the target does not need update.  For example, this will happen if
                //the user has quit SCdM since opening the target cell's downstream.
                Melmedex.ProjectSchematic.State state = Melmedex.ProjectSchematic.Queries.GetComponentStateQuery.InvokeAndWait(context, child).State;
                // Only RefreshRequired marks the copy outdated; Preview, Lumped and the other
                // states were handled in the first pass and do not trigger SignalModified here.
                if (state == Melmedex.ProjectSchematic.State.RefreshRequired)
                {
                    targetIsOutdated = true;
                }
            }

            using (context.ContainerWriteLock(targetContainer))
            {
                //If one of the children was outdated, mark the target as modified
                if (targetIsOutdated)
                {
                    // This runs after SignalOutputsGenerated on purpose, so an outdated source
                    // leaves the copy marked modified even if its outputs were just signalled.
                    context.Project.SignalModified(targetContainerObject.ContainerReference);
                }
            }

        }
    }
}
