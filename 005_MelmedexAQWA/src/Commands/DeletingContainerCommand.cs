/*
 * Cleans up after an AQWA-family container that is being deleted. ValidateArguments rejects any
 * container whose type does not begin with the AQWA add-in prefix. ExecuteCommand then releases
 * upstream data connections before it deletes files. Both steps act only when the type is exactly
 * AqwaModel, so other AQWA types pass validation but change nothing. Releasing walks the model's
 * connection set: for each qualifying connection it unregisters the upstream geometry file, clears
 * its reference, and drops the connection. Deleting unregisters the model and mesh files and
 * removes the add-in work directory, rethrowing IO failures as user exceptions.
 */
using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.AQWA.DataModel;
using Melmedex.AQWA.Core;
using Melmedex.UI.Toolkit;
using Melmedex.Addins.Infrastructure.DataTransfer;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Utilities;
using Melmedex.Core.FileManagement.Commands;
using System.IO;
using Melmedex.Core.FileManagement;
using Melmedex.Addins.Infrastructure.Exceptions;
using Melmedex.Core.FileManagement.Queries;

namespace Melmedex.AQWA.Commands
{
    [Melmedex.Core.Commands.Command(
        "DeletingContainer",
        Namespace = "AQWA",
        Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Internal )]
    public class DeletingContainerCommand : CommandHelper
    {
        /// <summary>
        /// The container being deleted, read by validation and by both cleanup steps.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;
 
        public override void ExecuteCommand( IFullContext context )
        {
            ReleaseUpstreamConnections( context, Container );

            DeleteFiles( context, Container );
        }

        public override void ValidateArguments(IFullContext context)
        {
            // This is a prefix match, so "AqwaModel" and any other type under the same add-in
            // prefix pass, and anything else throws before ExecuteCommand runs.
            var containterType = context.Project.GetContainerType( Container );
            if ( ! containterType.StartsWith( "Melmedex.AQWA.CoreAddin:Aqwa" ) )
            {
                throw new InvalidOperationException(Melmedex.Core.Locale.Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
            }
        }

        private static void ReleaseUpstreamConnections( IFullContext context, DataContainerReference Container )
        {
            var containerType = context.Project.GetContainerType( Container );
            // An exact match: AQWA containers of any other type have no connections released here.
            if ( containerType == "Melmedex.AQWA.CoreAddin:AqwaModel" )
            {
                // TryFirst picks the first ContainerConnections reference and yields null when the
                // container has none, which skips the bind.
                var containerConnectionsReference =
                    context.GetDataReferencesByType(Container, "ContainerConnections")
                        .TryFirst();

                var containerConnections =
                    containerConnectionsReference != null ? context.TryBind<ContainerConnections>(containerConnectionsReference) : null;

                // When no connections object exists or binding fails, a new one is created in the
                // container object, read under a lock, so the loop below always has an object to
                // query.
                if (containerConnections == null)
                {
                    DataObjectContainer obj;

                    using (context.ContainerReadLock(Container))
                    {
                        obj = (DataObjectContainer)context.Project.GetContainerObject( Container, AQWACommandsStringConstants.MagicKey );
                    }

                    containerConnections = AQWADataModelHelper.CreateDataObject<ContainerConnections>(context,
                        "ModelContainerConnections",
                        obj);
                }

                var connectionsSet = containerConnections.BuildConnectionSet();

                foreach ( var connection in connectionsSet )
                {
                    // Connections whose target container is already gone, or whose upstream entity
                    // is an IntegerParameter, are skipped. They are neither released nor removed
                    // from the record.
                    if (context.Project.HasContainer(connection.Container) && connection.UpstreamEntity.Type != "IntegerParameter")
                    {
                        var dataReferenceRetrieved = TransferDataHelper.RetrieveData(context, connection.UpstreamEntity,
                            connection.ConnectionGuid);

                        // The properties of the retrieved reference are read under its container's
                        // read lock.
                        using (context.ContainerReadLock(dataReferenceRetrieved.Container))
                        {
                            context.Project.GetProperties(dataReferenceRetrieved);
                        }

                        if (dataReferenceRetrieved != null)
                        {
                            var fileReferenceGeom = context.GetProperty<DataReference>( dataReferenceRetrieved,
                                "GeomFileReference" );

                            if ( fileReferenceGeom != null )
                            {
                                var registeredFiles = GetCurrentRegisteredFilesQuery.InvokeAndWait( context );

                                // Only a geometry file in the project's current registered list is
                                // touched. Its reference is cleared even when the file is no
                                // longer on disk; only the unregister call needs the file to
                                // exist.
                                if (registeredFiles.Contains(fileReferenceGeom))
                                {
                                    var currentFile = context.GetProperty<string>(fileReferenceGeom,
                                        "Location");

                                    if (!string.IsNullOrEmpty(currentFile) && File.Exists(currentFile))
                                    {
                                        // The two flags are false here, unlike the true, true
                                        // passed for the model's own files in DeleteFiles.
                                        UnregisterFileCommand.InvokeAndWait(context, fileReferenceGeom, false, false);
                                    }

                                    context.SetProperty<DataReference>(dataReferenceRetrieved, "GeomFileReference", null);
                                }
                            }
                        }

                        // Release and removal run for every qualifying connection, whether or not
                        // a geometry file was found.
                        TransferDataHelper.ReleaseDataConnection(context, connection.UpstreamEntity,
                            connection.ConnectionGuid);

                        containerConnections.RemoveConnection(connection.Container, connection.UpstreamEntity,
                            connection.DataType, connection.ConnectionGuid);
                    }
                }
            }
        }

        private static void DeleteFiles(IFullContext context, DataContainerReference Container)
        {
            try
            {
                // As with releasing, only the exact AqwaModel type has files deleted.
                if (context.Project.GetContainerType(Container) == "Melmedex.AQWA.CoreAddin:AqwaModel")
                {
                    var dataSourceHelper = new DataSourceHelper(context);

                    var aqwaModelReference = dataSourceHelper.GetEntity(Container, "AqwaModel");

                    if (aqwaModelReference != null)
                    {
                        var fileReference = context.GetProperty<DataReference>(aqwaModelReference, "FileReference");

                        if (fileReference != null)
                        {
                            var currentFile = context.GetProperty<string>(fileReference, "Location");

                            // The model file is unregistered, and its reference cleared, only if
                            // the file still exists at its recorded location. A missing file
                            // leaves FileReference set.
                            if (!string.IsNullOrEmpty(currentFile) && File.Exists(currentFile))
                            {
                                UnregisterFileCommand.InvokeAndWait(context, fileReference, true, true);
                                context.SetProperty<DataReference>(aqwaModelReference, "FileReference", null);
                            }
                        }

                        // The mesh file is handled on its own, with the same
                        // exists-then-unregister-then-clear rule as the model file.
                        var fileReferenceMesh = context.GetProperty<DataReference>(aqwaModelReference, "FileReferenceMesh");

                        if (fileReferenceMesh != null)
                        {
                            var currentFile = context.GetProperty<string>(fileReferenceMesh, "Location");

                            if (!string.IsNullOrEmpty(currentFile) && File.Exists(currentFile))
                            {
                                UnregisterFileCommand.InvokeAndWait(context, fileReferenceMesh, true, true);
                                context.SetProperty<DataReference>(aqwaModelReference, "FileReferenceMesh", null);
                            }
                        }
                    }

                    // The work directory for key "AQW" is removed with its whole tree whenever it
                    // exists, even if no AqwaModel entity was found above.
                    var deckPath = context.Project.FileManager.GetGlobalAddinWorkDirectoryPath(
                        "AQW");
                    if (Directory.Exists(deckPath))
                    {
                        Directory.Delete(deckPath, true);
                    }
                }
            }
            catch (IOException e)
            {
                // Only IOException is wrapped, keeping its message and inner exception; any other
                // exception propagates unchanged.
                throw new AddinUserException(e.Message, e);
            }
        }
    }
}
