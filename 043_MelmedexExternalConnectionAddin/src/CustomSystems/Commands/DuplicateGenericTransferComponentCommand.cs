/*
 * Creates a new container of the same type as an existing one and carries over its data objects,
 * files, parameters, component readiness, unit system and add-in directory. Execute adds an empty
 * target container under Name, fills it through a replicator that uses UpstreamContainerMap, then
 * attaches the source's files, duplicates its parameters and calls AdjustDuplicateComponentState.
 * The source's unit system is read under a read lock and registered on the target when one exists.
 * Finally, the source system's add-in directory is copied into the directory named by the first
 * entry of AllSystemProperties["UniqueSystemDirectoryName"].
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Core.FileManagement.Queries;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.ParameterManager.Commands;
using Melmedex.Units.Commands;
using Melmedex.Units.Queries;
using Melmedex.ExternalConnectionAddin.CustomSystems.Utilities;
using Melmedex.Utilities;
using System.Collections.Generic;

namespace Melmedex.ExternalConnectionAddin.CustomSystems.Commands
{
    /// <summary>
    /// This command duplicates the component.
    /// </summary>
    [CommandAttribute("DuplicateGenericTransferComponent")]
    public class DuplicateGenericTransferComponentCommand : ICommand
    {
        #region Commmand Parameters
        /// <summary>
        /// The cell's container base name.
        /// </summary>
        [ParameterAttribute()]
        public string Name;

        /// <summary>
        /// the existing cell's container reference
        /// </summary>
        [ParameterAttribute()]
        public DataContainerReference Container;

        /// <summary>
        /// System Properties to be able to access certain pieces of
        /// information to correctly replicate the cell
        /// </summary>
        [ParameterAttribute()]
        public Dictionary<string, List<string>> AllSystemProperties;

        /// <summary>
        /// A Dictionary of upstream container to be able to correctly replicate
        /// upstream connections.
        /// </summary>
        [ParameterAttribute()]
        public Dictionary<DataContainerReference,
            DataContainerReference> UpstreamContainerMap;

        /// <summary>
        /// The new "copy" of the existing container
        /// </summary>
        [ParameterAttribute(IsOptional = true)]
        public Output<DataContainerReference> CreatedContainer;

        #endregion


        #region Command Body

        /// <summary>
        /// This function is called during execution of the command.
        /// </summary>
        /// <param name="context">The full context for executing the command.</param>
        public void Execute(IFullContext context)
        {
            // The cast throws InvalidCastException if the stored object for Container is not a
            // DataObjectContainer.
            DataObjectContainer sourceContainer =
                (DataObjectContainer)context.Project.GetContainerObject(
                    Container,
                    Utilities.Utilities.key);

            string containerType = sourceContainer.GetTypeString();
            // The target gets the source's type string, so both sides of the replication are the
            // same kind of container.
            DataObjectContainer targetContainerObject =
                new DataObjectContainer(containerType);

            // The target object is registered in the project before any data goes into it; the
            // replicator below fills this same object.
            DataContainerReference targetContainer =
                context.Project.AddContainer(
                    targetContainerObject,
                    Name,
                    Utilities.Utilities.key);

            StandardDataObjectReplicator replicator =
                new StandardDataObjectReplicator(sourceContainer,
                targetContainerObject,
                context.Project);

            // UpstreamContainerMap is passed through so the replicated upstream connections can be
            // pointed at mapped containers.
            replicator.LockAndReplicateAll(
                context,
                UpstreamContainerMap);

            // Files are looked up on the source reference, not the target.
            DataReferenceSet filesForContainer =
                GetFilesForContainerQuery.InvokeAndWait(
                    context,
                    Container);

            // Add the copied and unmodified files to the target container
            foreach (DataReference file in filesForContainer)
            {
                // Each source file reference is associated with the target; the file itself is not
                // duplicated here.
                AssociateFileWithContainerCommand
                    .InvokeAndWait(context,
                    file,
                    targetContainer);
            }

            // Parameters are duplicated only after replication and file association have run.
            DuplicateParametersForContainerCommand
                .InvokeAndWait(context,
                Container,
                targetContainer);

            // State is adjusted last, once data, files and parameters are in place.
            AdjustDuplicateComponentState(
                context,
                Container,
                targetContainer);

            DataReference sourceUnitSystem =
                GetContainerUnitSystemQuery
                    .InvokeAndWait(context, Container);
            // A source without a unit system leaves the target with none registered.
            if (sourceUnitSystem != null)
            {
                string unitSystemName;
                // The property is read on the unit system's own container, so that container is
                // the one read-locked.
                using (context.ContainerReadLock(sourceUnitSystem.Container))
                {
                    unitSystemName =
                        (string)context.Project.GetProperty(sourceUnitSystem,
                        "UnitSystemName");
                }

                RegisterContainerUnitSystemCommand
                    .InvokeAndWait(context,
                    targetContainer,
                    unitSystemName);
            }

            // Used only to locate the source's add-in directory below.
            string uniqueSourceSystemDirectoryName =
                GetUniqueSystemDirectoryNameForContainerQuery
                    .InvokeAndWait(context,
                    Container);
            
            string sourceAddinDirectoyName =
                context.Project.FileManager.GetActiveAddinDirectoryPath(
                    uniqueSourceSystemDirectoryName,
                    Utilities.Utilities.AddinDirName);

            // Throws KeyNotFoundException if the key is absent, and ArgumentOutOfRangeException if
            // its list is empty.
            string uniqueTargetSystemDirectoryName =
                AllSystemProperties[
                    "UniqueSystemDirectoryName"]
                    [0];

            string uniqueTargetSystemAddinDirectoryName =
                context.Project.FileManager.GetActiveAddinDirectoryPath(
                    uniqueTargetSystemDirectoryName,
                    Utilities.Utilities.AddinDirName);

            // Runs after all project-level duplication, so a failure here leaves the new container
            // already registered in the project.
            FileSystem.CopyDirectory(sourceAddinDirectoyName,
                uniqueTargetSystemAddinDirectoryName,
                true);

            // CreatedContainer is optional; the reference is written only when the caller supplied
            // an output.
            Output.SetIfNotNull(CreatedContainer, targetContainer);
        }

        /// <summary>
        /// Copies the source's readiness onto the duplicate in two passes over the source's
        /// components. The first pass decides whether the target's outputs are signalled as
        /// generated, and the second whether the target is signalled modified. For example, with
        /// one Up-to-date and one ParameterUpdatePending component, neither Dirty nor Pending is
        /// seen, so outputs are signalled as generated and then the target is also signalled
        /// modified.
        /// </summary>
        internal static void AdjustDuplicateComponentState(IFullContext context,
            DataContainerReference sourceContainer,
            DataContainerReference targetContainer)
        {
            DataObjectContainer newTargetContainerObject =
                (DataObjectContainer)context.Project.GetContainerObject(
                    targetContainer,
                    Utilities.Utilities.key);

            // Both flags start true and can only be cleared by the first loop, so a source with no
            // components counts as ready.
            bool UpToDateCompleteOrError = true;
            bool UpToDateCompleteErrorAttention = true;

            // Starts false and can only be set by the second loop.
            bool UpToDate_PendingDependencies = false;

            // Check the state of the input components
            foreach (DataReference inputComponent in
                GetComponentsForContainerQuery.InvokeAndWait(context,
                sourceContainer,
                true))
            {
                ProjectSchematic.State inputState =
                    GetComponentStateQuery.InvokeAndWait(context,
                    inputComponent).State;

                // A single Dirty component is enough to block the generated signal.
                if (inputState == ProjectSchematic.State.Dirty)
                {
                    UpToDateCompleteOrError = false;
                }

                // A single Pending component also blocks the signal, independently of the Dirty
                // check.
                if (inputState == ProjectSchematic.State.Pending)
                {
                    UpToDateCompleteErrorAttention = false;
                }
            }

            using (context.ContainerWriteLock(targetContainer))
            {
                // Outputs are signalled as generated only when no source component is Dirty and
                // none is Pending. A mix such as one Dirty and one Error
                // component fails the first test and leaves the copy unsignalled.
                if (UpToDateCompleteOrError)
                {
                    // Both flags must still be true here.
                    if (UpToDateCompleteErrorAttention)
                    {
                        newTargetContainerObject.SignalOutputsGenerated();
                    }
                }
            }

            // Check the state of the source components
            foreach (DataReference sourceComponent in
                GetComponentsForContainerQuery.InvokeAndWait(context,
                sourceContainer,
                true))
            {
                // Component states are queried again instead of being kept from the first loop.
                ProjectSchematic.State sourceState =
                    GetComponentStateQuery.InvokeAndWait(context,
                    sourceComponent).State;

                if (sourceState ==
                    ProjectSchematic.State.ParameterUpdatePending)
                {
                    // Any one ParameterUpdatePending component is enough to set the flag.
                    UpToDate_PendingDependencies = true;
                }
            }

            using (context.ContainerWriteLock(targetContainer))
            {
                if (UpToDate_PendingDependencies)
                {
                    // Done under the target's write lock, and only after the generated signal may
                    // already have been sent above.
                    context.Project.SignalModified(
                        newTargetContainerObject.ContainerReference);
                }
            }
        }
        #endregion    
    }

}
