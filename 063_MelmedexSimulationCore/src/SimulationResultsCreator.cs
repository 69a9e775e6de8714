/*
 * Produces the transfer-data object for a simulation container. CreateData first resolves the
 * model entity and its connection entity, and returns null if either is missing. For the
 * "SimulationResultsStlZip" type, it exports topology-optimization files through the Mechanical
 * application API, zips them, and registers the zip on a find-or-create stlzip data object. If the
 * editor was not already running, it opens the editor for the export and closes it afterwards. For
 * any other type, it registers the environment's result file on a "ResultFile_" data object, but
 * only while the application API is present and its client is connected.
 */
using System;
using Melmedex.Addins.Infrastructure.Exceptions;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Simulation.Core.DataModel;
using System.Collections.Generic;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Simulation.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Simulation.Core.DataModel.StringConstants;
using Melmedex.Core.FileManagement.Queries;

using IPath = System.IO.Path;

namespace Melmedex.Simulation.Core
{
    internal class SimulationResultsCreator : DataTransferCreator
    {
        /// <summary>
        /// Writes the .pmdb and .stl exports into a fresh temporary folder, zips them, deletes the
        /// folder, then registers the zip and associates it with the container. Throws a
        /// user-readable failure if either export file is absent afterwards.
        /// </summary>
        static DataReference GetDataTransferFileForSimulationResultsStlZip(IFullContext context, DataContainerReference container, SimulationConnection connectionObject)
        {
            DataSourceHelper helper = new DataSourceHelper(context);
            DataContainerReference simSetupContainer = helper.GetSourceContainer(container,
                "Melmedex.Simulation.Core.Addin:SimulationSetup", false);
            int environmentId = Addin.GetEnvironmentId(context, simSetupContainer);

            string tempFolder = CreateNewTemporaryDirectory();
            DataReference systemRef = ProjectHierarchyHelpers.
                GetSystemReferenceFromContainer(context, container);
            // Spaces become hyphens, so a system named "Static Structural" yields
            // "Static-Structural.pmdb" and "Static-Structural.stl".
            string baseFileName = systemRef.Name.Replace(" ", "-");

            string pmdbPath = IPath.Combine(tempFolder, baseFileName + ".pmdb");
            string stlPath = IPath.Combine(tempFolder, baseFileName + ".stl");

            connectionObject.MechanicalApplicationApi.ExportTopologyOptimizationModelFiles(
                environmentId, pmdbPath, stlPath);

            if (!System.IO.File.Exists(pmdbPath) || !System.IO.File.Exists(stlPath))
            {
                throw new UserReadableUpdateFailureException("The expected output was not generated. View the messages in the mechanical editor for more details.");
            }

            List<string> filesToArchive = new List<string>
            {
                pmdbPath,
                stlPath,
            };

            string zipPath = DataTransferHelper.GetFilePathAndNameForStlZip(context, 
                container) + ".zip";

            // The archive must be built before the temporary folder is removed on the next step,
            // since its inputs live in that folder.
            CreateArchiveFileCommand.InvokeAndWait(context, zipPath, tempFolder,
                filesToArchive, new List<string>() { tempFolder }, false, true);

            // This recursive delete removes only the exported inputs. The zip sits at the separate
            // path built from DataTransferHelper and stays in place for registration.
            System.IO.Directory.Delete(tempFolder, true);

            DataReference fileRef = RegisterFileCommand.InvokeAndWait(
                context, zipPath, null, null);
            AssociateFileWithContainerCommand.InvokeAndWait(context, fileRef, container);

            return fileRef;
        }
        /// <summary>
        /// Generates GUID-named paths under the system temp folder until it finds one that does not
        /// yet exist. The "N" format gives 32 hex digits without hyphens. Any exception from
        /// CreateDirectory is ignored, so the path is returned either way, and the file-existence
        /// check after export is what then reports the problem.
        /// </summary>
        private static string CreateNewTemporaryDirectory()
        {
            String tempFolder;

            do
            {
                tempFolder = IPath.Combine(IPath.GetTempPath(), Guid.NewGuid().ToString("N"));
            } while (System.IO.Directory.Exists(tempFolder));

            try
            {
                System.IO.Directory.CreateDirectory(tempFolder);
            }
            catch (Exception)
            {
            }

            return tempFolder;
        }

        /// <summary>
        /// For Simulation, the following transfer data files can be generated:
        /// <list type="bullet">
        /// <item>
        /// StlZip = the stl + pmdb file for topology optimization
        /// </item>
        /// </list>
        /// For any other transfer data type the result file of the solution is registered.
        /// This is the method that creates them.
        /// The first parameter is a full context, accessible from the command classes you implement.
        /// The second parameter is the data container for Simulation.
        /// The third parameter is the type of transfer data to generate.
        /// - The return value is the data object of the generated file on the server.
        /// </summary>
        public override DataReference CreateData(IFullContext context, DataContainerReference container, string transferDataType)
        {
            DataObjectContainer addinContainer = null;
            // The read lock covers only fetching the add-in's container object. That object is
            // later the parent of the "ResultFile_" data object.
            using (context.ContainerReadLock(container))
            {
                addinContainer = (DataObjectContainer)context.Project.GetContainerObject(
                     container, SimulationStringConstants.szMagicKey);
            }

            DataSourceHelper helper = new DataSourceHelper(context);

            //Get Model
            DataReference entityRef = helper.GetEntity(container, "MechanicalModel");
            if (null == entityRef)
            {
                // A container without a MechanicalModel entity produces no transfer data.
                return null;
            }

            //Get Connection
            DataReference connectionRef = helper.GetEntity(entityRef.Container, "SimulationConnection");
            if (null == connectionRef)
            {
                // The connection entity is looked up in the model entity's container, not in the
                // container passed in.
                return null;
            }

            //Special processing for stlzip
            if (transferDataType == "SimulationResultsStlZip")
            {
                var connectionObject = Addin.GetSimulationConnectionObject(context, connectionRef);

                // Records whether this method opened the editor, so that only an editor started
                // here is closed after the export.
                bool restoreEditor = false;
                if (!connectionObject.IsRunningUI())
                {
                   EditResultInvoker.InvokeAndWait(context, container, true, false, false, true); 
                    restoreEditor = true;
                }
               
                // get or create data transfer file for stlzip 
                DataReference dataFileRef = GetDataTransferFileForSimulationResultsStlZip(context, container, connectionObject);

                // close Mechanical instance opened above
                if (restoreEditor)
                {
                    ExternalProcessHandlers.CloseSimulationEditor(context, container, connectionObject, false);
                }

                // Find-or-create lets repeated requests reuse one stlzip object, overwriting its
                // TransferFile with the newest zip.
                SimulationResultsStlZip stlzipObj = DataTransferHelper.FindOrCreateSimulationResultsStlZipDataObject(context, container);
                stlzipObj.TransferFile = dataFileRef;

                // return the dataRef object to pass back to transfer data framework
                return stlzipObj.GetDataReference();
            }

            // The object is named per type, for example "ResultFile_MeshData" for type "MeshData".
            // It is created before the connectivity check below, so it exists even when that check
            // returns null.
            ResultFileObj notificationReferenceObj = SimDataModelHelper.CreateDataObject<ResultFileObj>(
                                            context, "ResultFile_" + transferDataType, addinContainer);

            //Get SimulationConnection Object
            SimulationConnection simulationConnectionObj = Addin.
                GetSimulationConnectionObject(context, connectionRef);

            // True only when an application connection exists and its client reports being both
            // running and connected.
            bool uiRunning = simulationConnectionObj.AddinToApplicationConnection != null &&
                             simulationConnectionObj.AddinToApplicationConnection.IsClientRunningAndConnected();

            if (simulationConnectionObj.MechanicalApplicationApi == null || !uiRunning)
            {
                return null;
            }

            DataReference systemRef = ProjectHierarchyHelpers.
                GetSystemReferenceFromContainerReference(context, container);
            ProjectHierarchyHelpers.
                GetDataContainerReferenceByContainerType(
                    helper.GetSimulationSolutionEntityType(container), context, systemRef);

            // The batch-mode helper is disposed by the using block, so any state it set up is
            // released on every exit path, including the null return inside.
            ExternalProcessHandlers.StartAndInitializeSimulationBatchModeHelper bmh =
                new ExternalProcessHandlers.StartAndInitializeSimulationBatchModeHelper(
                context, entityRef.Container, true);

            //Create the transfer data
            using (bmh)
            {
                DataReference dataEntityRef = helper.GetEntity(container, helper.GetSimulationSetupEntityType(container));
                if (null == dataEntityRef)
                {
                    return null;
                }

                // The EnvironmentId property is the key passed to the Mechanical API for both the
                // result file name and the working directory.
                int entityId = DataModelHelper.GetProperty<int>(context, dataEntityRef, "EnvironmentId");

                //Get resul file name
                string fileName = simulationConnectionObj.MechanicalApplicationApi.
                    GetResultFileName(entityId);

                if (null == fileName)
                {
                    // Falls back to "file.rst" when the API returns no name, so a path can still
                    // be built.
                    fileName = "file.rst";
                }

                //Get resul file path
                var workingDirectory = simulationConnectionObj.MechanicalApplicationApi.
                    GetEnvironmentWorkingDirectory(entityId);
                // A relative name such as "file.rst" becomes a full path under the environment's
                // working directory before it is registered.
                fileName = System.IO.Path.Combine(workingDirectory, fileName);

                var type = GetFileTypeQuery.InvokeAndWait(context, "MelmedexResultFileType");

                // Registers the result file with the file type looked up just above and stores the
                // reference on the data object that is returned.
                notificationReferenceObj.TransferFile = RegisterFileCommand.InvokeAndWait(context,
                    fileName, referencedFile: null, fileType: type);
            }

            //Return
            return notificationReferenceObj.GetDataReference();
        }
    }
}
