/*
 * Reconciles the upstream data connections recorded on a simulation model container with the
 * source containers passed to the command. The ExecuteCommand method optionally validates multiple
 * links, then ProcessTransferSources finds or creates the container's ContainerConnections object,
 * builds the wanted set of connections and diffs it against the recorded set. Each added
 * connection acquires a key from its upstream entity and is recorded. Each removed one is released
 * and dropped. Mesh-related connections also add or remove per-source import options and a shared
 * assembly-properties object; every helper reads the container object under a read lock and
 * deletes under a write lock, using the shared Container field.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Meshing.Core.DataModel;
using Melmedex.Meshing.Core.DataModel.StringConstants;
using Melmedex.Addins.Infrastructure.DataTransfer;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.ProjectSchematic;
using Melmedex.Utilities;
using Melmedex.Utilities.Collections;
using System;
using System.Linq;
using System.Collections.Generic;
 
namespace Melmedex.Meshing.Core.Commands
{
	[Command("ModelSourcesChanged", Namespace = "Meshing", Exposure = ExposureLevel.Public)]
	public class ModelSourcesChanged : CommandHelper
	{        
		/// <summary>
		/// Optional; when null, ValidateArguments skips the type check.
		/// </summary>
		[Parameter(IsOptional = true)]
		public DataContainerReference Container;
		
		/// <summary>
		/// Maps a data-type key to the source container references that should supply it; when null
		/// no connections are wanted, so every recorded one becomes a removal candidate.
		/// </summary>
		[Parameter(IsOptional = true)]
		public SourceContainerDictionary SourceContainers;

		public override void ExecuteCommand(IFullContext context)
		{
            DataSourceHelper dataSourceHelper = new DataSourceHelper(context);
            var helper = new ContainerSourceHelper(context, Container, SourceContainers);

            // Multiple-link validation runs only when sources are given and the container reports a
            // system type name.
            if (SourceContainers != null && dataSourceHelper.GetSystemTypeName(Container) != null)
            {
                helper.ValidateMultipleLinks();
            }

            ProcessTransferSources(context, helper);
        }

        public override void ValidateArguments(IFullContext context)
        {
            if (Container == null)
            {
                return;
            }

            // The type string must match the simulation model type exactly (case-sensitive
            // Equals), otherwise the command is rejected before execution.
            string containerType = context.Project.GetContainerType(Container);

            if (!(containerType.Equals("Melmedex.Meshing.Core.Addin:SimulationModel")))
            {
                throw new InvalidOperationException(Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
            }
        }

        private void ProcessTransferSources(IFullContext context, ContainerSourceHelper containerSourceHelper)
        {
            // Takes the first ContainerConnections reference under the model container, or null if
            // there is none.
            var modelContainerConnectionsReference = ProjectSchematicHelper.GetDataReferencesByType(context, Container, "ContainerConnections").TryFirst();
            ContainerConnections modelContainerConnections = null;

            // Binding is attempted only when a reference exists; TryBind may still yield null,
            // which falls through to creating a new object.
            if (modelContainerConnectionsReference != null)
                modelContainerConnections = context.TryBind<ContainerConnections>(modelContainerConnectionsReference);

            if( modelContainerConnections == null)
            {
                // The container object is fetched under a read lock held only for the lookup; the
                // new ContainerConnections object named "ModelContainerConnections" is created
                // after the lock is released.
                DataObjectContainer modelSimDataContainer = null;
                using (context.ContainerReadLock(Container))
                {
                    modelSimDataContainer = (DataObjectContainer)context.Project.GetContainerObject(Container, MeshingStringConstants.szMagicKey);
                }

                modelContainerConnections = SimDataModelHelper.CreateDataObject<ContainerConnections>(context, "ModelContainerConnections", modelSimDataContainer);
            }

            // Generate Set of 3-Tuples of Connections, i.e. (OtherContainerRef, OtherTransferSourceRef, DataType)
            Set<Connection> newConnections = new Set<Connection>();
            // The foreach below is the body of this if, so with no sources the new set stays
            // empty.
            if (SourceContainers != null)
            foreach (var sourceContainerKind in SourceContainers)
            {
                foreach (var sourceContainer in sourceContainerKind.Value)
                {
                    // Within each source container only the first data reference of the key's type
                    // is used; sources with no such reference contribute nothing.
                    var newConnectionChildReferences = ProjectSchematicHelper.GetDataReferencesByType(context, sourceContainer, sourceContainerKind.Key);

                    if (newConnectionChildReferences != null && !newConnectionChildReferences.IsEmpty())
                    {
                        var newConnectionChildReference = newConnectionChildReferences.First();

                        if (newConnectionChildReference != null)
                        {
                            string dataType = sourceContainerKind.Key;
                            // The connection key starts as Guid.Empty and is filled in only for
                            // added connections, from the upstream entity's reply.
                            newConnections.Add(new Connection(sourceContainer, newConnectionChildReference, dataType, Guid.Empty));
                        } 
                    }
                }
            }

            // Plain set differences: a connection present in both sets is left untouched, so
            // unchanged links are never re-acquired or released.
            Set<Connection> existingConnections = modelContainerConnections.BuildConnectionSet();
            Set<Connection> addedConnections   = newConnections.Difference(existingConnections);
            Set<Connection> removedConnections = existingConnections.Difference(newConnections);

            // Returns when nothing changed, or when no connections reference existed beforehand
            // and there is nothing to add; for example, a first call with SourceContainers null
            // returns here without touching anything.
            if( (addedConnections.Count == 0 && removedConnections.Count == 0) ||
                 (modelContainerConnectionsReference == null && addedConnections.Count == 0) )
                return;

            foreach (Connection connection in addedConnections)
            {
                var argDict = new ArgumentDictionary();
                argDict.Add("DataType", connection.dataType);
                var acquireOutput = new Output<Guid>();
                argDict.Add("ConnectionKey", acquireOutput);
                // Blocks until the upstream entity answers; the acquired key is then read from the
                // Output argument and stored with the connection record.
                context.InvokeMethodAndWait(connection.upstreamEntity, "AcquireDataConnection", argDict);
                connection.connectionGuid = acquireOutput.Get();
                modelContainerConnections.AddConnection(connection.container, connection.upstreamEntity, connection.dataType, connection.connectionGuid);

                // Mesh output provider links get their own import options object for this source
                // and ensure that one general mesh assembly properties object exists.
                if (connection.dataType.Equals("MeshingGeneratedMeshOutputProvider"))
                {
                    AddMeshingImportOptions(context, connection.upstreamEntity);
                    AddGeneralMeshAssemblyProperties(context);
                }
            }
            foreach (Connection connection in removedConnections)
            {
                // The release is skipped if the source container has left the project, but the
                // record is still removed below.
                if(context.Project.HasContainer(connection.container))
                    TransferDataHelper.ReleaseDataConnection(context, connection.upstreamEntity, connection.connectionGuid);  // connection.upstreamEntity might be stale.
                // Assembly properties are dropped for an external imported-mesh link unless the
                // model still counts as a component-assembled mesh.
                if (DataTransferHelper.IsExternalConnectionWithImportedMesh(connection.dataType) && !DataTransferHelper.IsComponentAssembledMesh(context,Container))
                {
                    RemoveGeneralMeshAssemblyProperties(context);
                }
                modelContainerConnections.RemoveConnection(connection.container, connection.upstreamEntity, connection.dataType, connection.connectionGuid);

                if (connection.dataType.Equals("MeshingGeneratedMeshOutputProvider"))
                {
                    RemoveMeshingImportOptions(context, connection.upstreamEntity);
                }
            }
        }

        /// <summary>
        /// Creates a MeshingImportOptions object in the model container, points its Source property
        /// at the upstream reference, then initializes user-specified tags for it.
        /// </summary>
        private void AddMeshingImportOptions(IFullContext context, DataReference sourceReference)
        {
            DataObjectContainer modelSimDataContainer = null;
            using (context.ContainerReadLock(Container))
            {
                modelSimDataContainer = context.Project.GetContainerObject(Container, MeshingStringConstants.szMagicKey) as DataObjectContainer;
            }

            MeshingImportOptions importOptions = SimDataModelHelper.CreateDataObject<MeshingImportOptions>(context, "MeshingImportOptions", modelSimDataContainer);
            context.SetProperty(importOptions.GetDataReference(), "Source", sourceReference);
            ModelSourceHelper.InitializeUserSpecifiedTagsIfNeeded(context, new List<DataReference> { importOptions.GetDataReference() });
        }

        /// <summary>
        /// Locates the import options object belonging to the given source and deletes it under a
        /// write lock; if none binds, nothing is deleted.
        /// </summary>
        private void RemoveMeshingImportOptions(IFullContext context, DataReference sourceReference)
        {
            DataObjectContainer modelSimDataContainer = null;
            using (context.ContainerReadLock(Container))
            {
                modelSimDataContainer = context.Project.GetContainerObject(Container, MeshingStringConstants.szMagicKey) as DataObjectContainer;
            }
            Melmedex.Core.DataModel.DataReference meshImportOptionsDataReference = ProjectHierarchyHelpers.GetMeshImportOptionsBySource(context, Container, sourceReference);
            
            MeshingImportOptions meshImportOptions = context.TryBind<MeshingImportOptions>((DataReference)meshImportOptionsDataReference);
            if (meshImportOptions == null)    // Not guaranteed to be imported file-mesh, might be tessellation, for example
                return;

            using (context.ContainerWriteLock(Container))
            {
                modelSimDataContainer.DeleteDataObject(meshImportOptions);
            }
        }

        /// <summary>
        /// Creates the object only when none exists yet, so repeated mesh connections share one
        /// instance.
        /// </summary>
        private void AddGeneralMeshAssemblyProperties(IFullContext context)
        {                
            var generalMeshAssemblyPropsReference = ProjectSchematicHelper.GetDataReferencesByType(context, Container, "GeneralMeshAssemblyProperties").TryFirst();
            
            if (generalMeshAssemblyPropsReference != null)
            {
                return;
            }
            DataObjectContainer modelSimDataContainer = null;
            using (context.ContainerReadLock(Container))
            {
                modelSimDataContainer = context.Project.GetContainerObject(Container, MeshingStringConstants.szMagicKey) as DataObjectContainer;
            }

            SimDataModelHelper.CreateDataObject<GeneralMeshAssemblyProperties>(context, "GeneralMeshAssemblyProperties", modelSimDataContainer);
        }

        /// <summary>
        /// Deletes the first general mesh assembly properties object, returning quietly if the
        /// reference, the container object or the binding is missing.
        /// </summary>
        private void RemoveGeneralMeshAssemblyProperties(IFullContext context)
        {
            var generalMeshAssemblyPropsReference = ProjectSchematicHelper.GetDataReferencesByType(context, Container, "GeneralMeshAssemblyProperties").TryFirst();
            if (generalMeshAssemblyPropsReference == null)
            {
                return;
            }
            DataObjectContainer modelSimDataContainer = null;
            using (context.ContainerReadLock(Container))
            {
                modelSimDataContainer = context.Project.GetContainerObject(Container, MeshingStringConstants.szMagicKey) as DataObjectContainer;
            }
            if (modelSimDataContainer == null)
            {
                return;
            }
            GeneralMeshAssemblyProperties generalMeshAssemblyProps = context.TryBind<Melmedex.Meshing.Core.DataModel.GeneralMeshAssemblyProperties>(generalMeshAssemblyPropsReference);
            if (generalMeshAssemblyProps == null)
            {
                return;
            }

            using (context.ContainerWriteLock(Container))
            {
                modelSimDataContainer.DeleteDataObject(generalMeshAssemblyProps);
            }
        }
	}    
}
