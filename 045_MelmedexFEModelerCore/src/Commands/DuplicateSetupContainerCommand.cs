using System;
using System.Collections.Generic;

using Melmedex.Utilities;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.FileManagement;
using Melmedex.Core.Locale;
using Melmedex.ProjectSchematic;

using Melmedex.Addins.Infrastructure.StaticHelpers;

namespace Melmedex.FEModeler.Core.Commands
{
    /// <summary>
    /// This callback command duplicates the contents of the FE Model container passed in parameter.
    /// </summary>
    [CommandAttribute("DuplicateSetupContainer", Namespace = "FEModeler", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Disabled)]
    public class DuplicateSetupContainerCommand : FEModeler.Core.Commands.FEMCommand
	{
        /// <summary>The name for the new container.</summary>
        [ParameterAttribute]
        public string Name;

        /// <summary>The container to be duplicated.</summary>
        [ParameterAttribute]
        public DataContainerReference Container;

        /// <summary>The map referencing the upstream connections.</summary>
        [ParameterAttribute]
        public Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap;
        
        /// <summary>All the properties for the new system that holds the new container.</summary>
        [ParameterAttribute]
        public Melmedex.ProjectSchematic.SystemPropertyDictionary AllSystemProperties;

        /// <summary>The newly created container.</summary>
        [ParameterAttribute(IsOptional=true)]
        public Melmedex.Core.Commands.Output<DataContainerReference> CreatedContainer;

        public override void ExecuteCommand(IFullContext context)
        {
            // Stops before anything is created if the source container's editor is busy.
            CheckForEditorBusyness(context, this.Container);

            Melmedex.Core.DataModel.DataObjects.DataObjectContainer newContainerObject = FEModeler.Core.Addin.CreateDataContainer("Melmedex.FEModeler.Core.Addin:FEMSetup");
            Melmedex.Core.DataModel.ProjectSystem.DataContainerReference newContainer = context.Project.AddContainer(newContainerObject, this.Name, Internal.szMagicKey);
            
            DataObjectContainer sourceDataObjectContainer = (DataObjectContainer)context.Project.GetContainerObject(this.Container, Internal.szMagicKey);
            
            //write, lock, and replicate
            string parentDirName = ListOperations.First(AllSystemProperties["UniqueSystemDirectoryName"]);
            // Replicated files are placed under the new system's unique directory, taken from the
            // first value of its properties.
            var replicator = new FEMDataObjectReplicator(sourceDataObjectContainer, newContainerObject, context, null, parentDirName);
            // Source data is locked while it is copied; the upstream map links the copy to the new
            // system's upstream containers.
            replicator.LockAndReplicateAll(context, this.UpstreamContainerMap);

            DataReference newModel = FEModeler.Core.Addin.GetFEMModel((IQueryContext)context, newContainer);
            
            //tag the files to the new container
            var inputMeshes = DataModelHelper.GetProperty<List<DataReference>>(context, newModel, "InputMeshes");

            //get not-imported, user-selected input meshes
            var otherFileRefs = FEModeler.Core.Addin.GetFEMUserInputMeshes(context, newContainer);

            // Imported meshes already on the model are kept and the user-selected ones are
            // appended, so one list carries both into the new setup.
            inputMeshes.AddRange(otherFileRefs);

            DataModelHelper.SetProperty<List<DataReference>>(context, newModel, "InputMeshes", inputMeshes);

            // Only when the copy has at least one input mesh is it marked as not yet imported, so
            // the meshes are read again for the new setup instead of relying on the source's
            // import state.
            if (inputMeshes.Count > 0)
            {
                var internalModel = FEModeler.Core.Addin.GetFEMInternalModel(context, newContainer);
                DataModelHelper.SetProperty(context, internalModel, "UserFileImported", ImportationStatus.NotYetImported);
            }

            // The model is fetched again for the file-association steps that follow.
            DataReference model = FEModeler.Core.Addin.GetFEMModel((IQueryContext)context, newContainer);
            // The table is keyed by container, and every file reference under every key is
            // attached to the new container so it travels with later moves or copies; a null table
            // attaches nothing.
            AssociateTransferFiles(context, model, "EngineeringDataFiles");
            AssociateTransferFiles(context, model, "CompositeDataFiles");

            var sourceParamHandler = FEModeler.Core.Addin.GetFEMParameterHandlerObj(context, sourceDataObjectContainer.ContainerReference);
            var newParamHandler = FEModeler.Core.Addin.GetFEMParameterHandlerObj(context, newContainer);

            //generate new parameters for downstream connections by passing handler to new container
            newParamHandler.CreateParametersFromHandler(context, newContainer, sourceParamHandler);

            // The update runs only after replication, mesh tagging, file association and parameter
            // creation, so it works on the completed copy.
            AutomaticUpdateSetupCommand.InvokeAndWait(context, newContainer, (Output<bool>)null);

            // The created container is reported only when the caller supplied an output.
            Output.SetIfNotNull(this.CreatedContainer, newContainer);
        }

        /// <summary>
        /// Associates any data and mesh files of a container with that container, so that they will be tagged-along when the container is moved or copied.
        /// </summary>
        /// <param name="context">the command's execution context</param>
        /// <param name="model">the FEModel</param>
        /// <param name="property">the property containing the file references</param>
        private static void AssociateTransferFiles(IFullContext context, DataReference model, string property)
        {
            Dictionary<DataContainerReference, List<DataReference>> table = DataModelHelper.GetProperty<Dictionary<DataContainerReference, List<DataReference>>>(context, model, property);

            if (table != null)
            {
                foreach (var contValues in table.Values)
                {
                    foreach (DataReference df in contValues)
                    {
                        Melmedex.Core.FileManagement.Commands.AssociateFileWithContainerCommand.InvokeAndWait(context, df, model.Container);
                    }
                }
            }
        }

        public override void ValidateArguments(IFullContext context)
        {
            string containerType = context.Project.GetContainerType(Container);

            // Only FEMSetup containers may be duplicated; any other type is rejected before
            // execution.
            if (!(containerType.Equals("Melmedex.FEModeler.Core.Addin:FEMSetup")))
                throw new InvalidOperationException(Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
        }
    }
}
