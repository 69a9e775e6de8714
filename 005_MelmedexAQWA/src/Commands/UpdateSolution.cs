/*
 * Runs an AQWA solve for the container given in Container and then publishes the solver's external
 * load data to the rest of the project. Execute opens an editor connection to the upstream
 * AqwaModel container and refreshes the setup. It then asks the connection for an integer
 * solvability level, meshing first when needed, and runs the solver only when that level drops
 * below 1. After a solve, UpdateExternalLoadOutput registers the produced XML and optional .ahd
 * file and links them to the container's external-data objects. A state request always follows,
 * whether or not the solver ran.
 */
using System;
using System.Collections.Generic;

namespace Melmedex.AQWA.Commands
{
    /// <summary>
    /// Command to update AQWA solution.
    /// </summary>
    [Melmedex.Core.Commands.Command("UpdateSolution", Namespace = "AQWA", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Guibus)]
    [Melmedex.Core.DataModel.ProjectSystem.DataContainerMethodForJournaling("Melmedex.AQWA.CoreAddin:AqwaSolution", "Update")]
    public class UpdateSolution : Melmedex.Core.Commands.ICommand
    {
        /// <summary>
        /// Data Container required to associate an editor.
        /// </summary>
        [Melmedex.Core.Commands.Parameter]
        public Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container;

        /// <summary>
        /// The containers downstream of this one that still need to be updated.
        /// </summary>
        [Melmedex.Core.Commands.Parameter]
        public System.Collections.ObjectModel.ReadOnlyCollection<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> RemainingDownstreamContainers;

        /// <summary>
        /// The run method to execute the Solution
        /// </summary>
        public void Execute(Melmedex.Core.Commands.IFullContext context)
        {
            DataSourceHelper helper = new DataSourceHelper(context);

            Melmedex.Core.DataModel.DataReference systemContainerReference =
                 Melmedex.AQWA.Commands.HelperClasses.ContainerHelper.GetSystemReferenceFromAQWAContainerReference(context, Container);


            // Upstream model container; the editor connection, the solver and the final state
            // request all use this reference rather than Container itself.
            Melmedex.Core.DataModel.ProjectSystem.DataContainerReference connEditorContainerReference = helper.GetSourceContainer(Container, "Melmedex.AQWA.CoreAddin:AqwaModel");

            Melmedex.Core.DataModel.ProjectSystem.DataContainerReference resultsContainer = Melmedex.AQWA.Commands.HelperClasses.ContainerHelper.GetAQWADataContainerReferenceByContainerType("Melmedex.AQWA.CoreAddin:AqwaResults", context, systemContainerReference);


            var editorRunCoreObject = context.Project.GetContainerObject(Container, AQWACommandsStringConstants.MagicKey);

            // The using block keeps every call through aqwaConnectionManager, including the final
            // state request, inside the lifetime of the editor connection helper.
            using (var editorConHelper = new Melmedex.AQWA.Commands.HelperClasses.EditorConnectionHelper(context, connEditorContainerReference, RemainingDownstreamContainers))
            {
                CoreAddin.AddinConnectionManager aqwaConnectionManager = editorConHelper.AddinConnectionManager;

                // Refreshing first makes the solvability check below see the current setup.
                RefreshSetupCommand.InvokeAndWait(context, Container);

                // The level steers the branches. At 3 or more, nothing runs except the state
                // request. At 1 or 2, the model is meshed and the level read again. At 0 or below,
                // the solve runs directly.
                Int32 iCanSolve = aqwaConnectionManager._melvirenHelper.WB2getCanSolve();

                if (iCanSolve < 3)
                {                   
                    if (iCanSolve > 0)
                    {
                        // After meshing, a level still at 1 or more (for example 2 meshed to 1)
                        // falls through to the "Cannot solve" warning instead of solving.
                        aqwaConnectionManager._melvirenHelper.GenerateMesh();
                        iCanSolve = aqwaConnectionManager._melvirenHelper.WB2getCanSolve();
                    }
                    if (iCanSolve < 1)
                    {
                        bool hasPMAS = aqwaConnectionManager._melvirenHelper.WB2getHasPMAS();
                        // A missing point mass only raises a warning; the solve still proceeds.
                        if (!hasPMAS)
                        {
                            aqwaConnectionManager._melvirenCBHelper.onMessage("No Point Mass defined!", (int)Melmedex.Core.Messaging.MessageType.MTWarning);
                        }

                        Melmedex.Core.DataModel.DataReference setup = helper.GetEntity(Container, "AqwaSetup");
                        // The StaticOnly flag from the AqwaSetup entity is passed to the solver to
                        // choose the kind of analysis.
                        bool isStaticOnly = Melmedex.Addins.Infrastructure.StaticHelpers.DataModelHelper.GetProperty<bool>(context, setup, "StaticOnly");
                        SolveAQWAInvoker.InvokeAndWait(context, Container, connEditorContainerReference, isStaticOnly);
                        string analysisPath = Melmedex.AQWA.Commands.HelperClasses.ContainerHelper.GetAddinWorkingDirectory(context, Container);
                        // This runs only after a solve, so the output files it registers come from
                        // this solve's working directory.
                        UpdateExternalLoadOutput(context, analysisPath);
                        // Signalling generated outputs changes container state, so it is done
                        // under the container's write lock.
                        using (context.ContainerWriteLock(Container))
                        {
                            context.Project.SignalOutputsGenerated(Container);
                        }

                    }
                    else
                    {
                        aqwaConnectionManager._melvirenCBHelper.onMessage("Cannot solve", (int)Melmedex.Core.Messaging.MessageType.MTWarning);
                    }
                }
                
                // getting design point status.

                SendStateRequest.InvokeAndWait(context, connEditorContainerReference);
            }
        }

        /// <summary>
        /// Publishes the load data as an ExternalDataOutput on Container, creating that object if
        /// absent, and hooks it to the ExternalDataSetupForAqwa object. It leaves without changes
        /// when that setup has no data connections.
        /// </summary>
        private void UpdateExternalLoadOutput(Melmedex.Core.Commands.IFullContext context, string workingDirectory)
        {
            Melmedex.Core.DataModel.DataReference externalLoadDataSetupContainerReference = Melmedex.AQWA.Commands.HelperClasses.ContainerHelper.GetExternalLoadDataReferenceFromContainerByType("ExternalDataSetupForAqwa", context, Container);

            var externalLoadDataBindInstance = context.Project.TryBind<Melmedex.AQWA.Commands.DataTransfer.ExternalDataSetupForAqwaTransferProvider>(externalLoadDataSetupContainerReference);
  
            // With no connections nothing would consume the output, so no output object or file
            // registration is made.
            if (externalLoadDataBindInstance.DataConnections.Count == 0)
                return; // External load data didn't have any connections, so dont try to add an output.

            Melmedex.Core.DataModel.DataReference externalLoadOutputDataReference =
                 Melmedex.AQWA.Commands.HelperClasses.ContainerHelper.GetExternalLoadDataReferenceFromContainerByType(
                "ExternalDataOutput", context, Container);

            // The container doesn't have an ExternalDataOutput object yet.  Create one now.
            if(externalLoadOutputDataReference == null)
            {
                // Creating a new data object inside the container modifies it, hence the write
                // lock. The object is created under the fixed name "ExternalDataOutput", the same
                // name looked up just above, so a later run finds and reuses it.
                using (context.ContainerWriteLock(Container))
                {
                    var containerObject = (Melmedex.Core.DataModel.DataObjects.DataObjectContainer)context.Project.GetContainerObject(Container, Melmedex.AQWA.Commands.AQWACommandsStringConstants.MagicKey);
                    var newOutput = new Melmedex.Addins.Infrastructure.ExternalDataDataTransfer.ExternalDataOutput("ExternalDataOutput", containerObject);
                    // From here on, a newly created output and an existing one are handled the
                    // same way through this reference.
                    externalLoadOutputDataReference = newOutput.GetDataReference();

                }
            }


            // Create a FileReference for the newly-generated AQWA file.
            string loadOutputPath = System.IO.Path.Combine(
                workingDirectory, "AQ", "Analysis", "aqwa_load_data.xml");

            // The file type is looked up by name so the registered XML file is tagged with it.
            var fileTypeReference = Melmedex.Core.FileManagement.Queries.GetFileTypeQuery.InvokeAndWait(
context, "ExternalLoadOuputXmlFileType");

            // The path is fixed relative to the working directory, so each run re-registers the
            // same location under AQ/Analysis.
            var newFileReference = Melmedex.Core.FileManagement.Commands.RegisterFileCommand.InvokeAndWait(
                context,
                loadOutputPath,
                null,
                fileTypeReference);

            // Connect the Load Outputs XML file to the new DataObject.
            Melmedex.Addins.Infrastructure.StaticHelpers.DataModelHelper.SetProperty<Melmedex.Core.DataModel.DataReference>(
               context,
                externalLoadOutputDataReference,
                "TransferFile",
            newFileReference);

            // Associate that new file with the container.
            // This prevents it from being garbage-collected.
            Melmedex.Core.FileManagement.Commands.AssociateFileWithContainerCommand.InvokeAndWait(context, newFileReference, Container);


            // The current InputFiles list is read first. It is written back unchanged when no .ahd
            // file exists.
            var inputFiles = Melmedex.Addins.Infrastructure.StaticHelpers.DataModelHelper.GetProperty<List<Melmedex.Core.DataModel.DataReference>>(context, externalLoadOutputDataReference, "InputFiles");
            // Determine what we want FileCopier to copy.
            string ahdFile = System.IO.Path.Combine(
                workingDirectory, "AQ", "Analysis", "Analysis_1.ahd");

            // The .ahd file is optional. Only when it is present on disk is it registered for
            // copying.
            if (System.IO.File.Exists(ahdFile))
            {
                // Unlike the XML file, this registration passes no file type.
                Melmedex.Core.DataModel.DataReference newFileReference2 = Melmedex.Core.FileManagement.Commands.RegisterFileCommand.InvokeAndWait(
                context,
                ahdFile,
                null,
                null);
                // The list is replaced, not appended to, so any earlier input files are dropped
                // and only the .ahd file remains.
                inputFiles = new List<Melmedex.Core.DataModel.DataReference>() { newFileReference2 };
            }

            // Only part that's (currently) allowed to be changed on the output is the "InputFiles" - things that should be copied by FileCopier.
            Melmedex.Addins.Infrastructure.StaticHelpers.DataModelHelper.SetProperty<List<Melmedex.Core.DataModel.DataReference>>(
            context,
            externalLoadOutputDataReference,
            "InputFiles",
            inputFiles);

            // Finally, connect it to the ExternalLoadData.
            Melmedex.Addins.Infrastructure.StaticHelpers.DataModelHelper.SetProperty<Melmedex.Core.DataModel.DataReference>(
                context,
externalLoadDataSetupContainerReference,
                "TransferDataObject",
                externalLoadOutputDataReference);
        }
    }
}
