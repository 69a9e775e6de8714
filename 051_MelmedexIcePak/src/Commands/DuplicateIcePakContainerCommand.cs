/*
 * Duplicates an IcePak container by creating a new container of the source's type and filling it
 * from the source. For a setup container, it first asks any running IcePak session to save. It
 * then copies a fixed set of working files into the new system directory. After that, data objects
 * are replicated under locks, geometry objects are removed from the copy, the session link is
 * cleared, and parameters are duplicated. The new container is marked refreshed only when the
 * source's first component is refreshed. The new reference is written to CreatedContainer as the
 * last step, after everything else succeeds.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.IcePak.Core;
using Melmedex.IcePak.DataModel;
using Melmedex.IceUtils;
using Melmedex.ParameterManager.Commands;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Utilities;

namespace Melmedex.IcePak.Commands {
    /// <summary>
    /// Duplicate an IcePak cell.
    /// </summary>
    [Command("DuplicateIcePakContainerCommand", Exposure = ExposureLevel.PublicExperimental)]
    public class DuplicateIcePakContainerCommand : ICommand {
        /// <summary>
        /// Name given to the new container when it is added to the project.
        /// </summary>
        [Parameter] public string Name;
        [Parameter] public DataContainerReference Container;
        /// <summary>
        /// Maps source upstream containers to their counterparts; passed unchanged to the
        /// replicator.
        /// </summary>
        [Parameter] public Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap;
        [Parameter(IsOptional = true)] public Output<DataContainerReference> CreatedContainer;
        /// <summary>
        /// Only the first value under "UniqueSystemDirectoryName" is read, as the destination
        /// directory name.
        /// </summary>
        [Parameter] public SystemPropertyDictionary AllSystemProperties;

        /// <summary>
        /// Creates a sibling container and copies the source's data objects, parameters and
        /// refreshed state into it. When a later step throws, the exception propagates and no
        /// container reference is returned.
        /// </summary>
        public void Execute (IFullContext context) {
            if (Container == null) {
                throw new ArgumentNullException("Container", Melmedex.Core.Locale.Message.Format("Container cannot be null"));
            }

            // Create data object container
            var containerType = context.Project.GetContainerType(Container);
            var dataContainer = new DataObjectContainer (containerType);
            // The new container is added before the try block, so it already exists when any later
            // step throws.
            var ContainerRef = context.Project.AddContainer (dataContainer, Name, Addin.IcepakContainerKey);

            // This source container object feeds both the setup-object read and the replication
            // below.
            var dataObjectContainer = (DataObjectContainer)context.Project.GetContainerObject (Container, Addin.IcepakContainerKey);

            try {
                if (containerType == Addin.ContainerInfo.SetupContainerType) {
                    // Directory-to-directory copy
                    var SourceSystemWorkingDirectory = IceUtils.Utilities.GetSystemWorkingDirectory (context, Container, Addin.ContainerInfo.SystemName);
                    var DestPath = ListOperations.First (AllSystemProperties ["UniqueSystemDirectoryName"]);
                    DestPath = context.Project.FileManager.GetActiveAddinDirectoryPath (DestPath, Addin.ContainerInfo.SystemName);

                    SetupDataObject setupDataObject = null;
                    Guid guid;
                    // The session guid is read under a read lock on the source container, and the
                    // lock is released before any messages are sent.
                    using (context.ContainerReadLock (Container)) {
                        // Get the data object
                        setupDataObject = dataObjectContainer.GetDataObject<SetupDataObject> ("SetupDataObject");
                        guid = setupDataObject.ConnectionGuid;
                    }

                    // When a session is live, SAVE is sent so the files on disk are current before
                    // the copy. The path uses forward slashes, e.g. a working directory C:\w and a
                    // project name p give C:/w/p.
                    if (IceLauncher.IsIcepakRunning (guid)) {
                        var setupPath = new StringBuilder ();
                        setupPath.Append (Path.Combine (SourceSystemWorkingDirectory, Addin.IcepakProjectName));
                        setupPath.Replace (@"\", "/");
                        IceLauncher.SendMessage (
                            context, setupDataObject.GetDataReference (), "SAVE", setupPath.ToString ());
                    }

                    // Mixes exact names with wildcard patterns; this list is passed as the filter
                    // to the directory copy.
                    var filesToCopy = new List<string> ();
                    filesToCopy.Add ("model");
                    filesToCopy.Add ("problem");
                    filesToCopy.Add ("job");
                    filesToCopy.Add ("materials_from_libraries");
                    filesToCopy.Add ("messages.log");
                    filesToCopy.Add ("post_objects");
                    filesToCopy.Add ("*.bool");
                    filesToCopy.Add ("*.step");
                    filesToCopy.Add ("*.tin");
                    filesToCopy.Add ("tetin_unused");
                    filesToCopy.Add ("main.ice.xml");

                    CopyDirectoryCommand.InvokeAndWait (
                        context, (SourceSystemWorkingDirectory), (DestPath), true, true, true, filesToCopy, null);
                }

                var dataReplicator = new StandardDataObjectReplicator (dataObjectContainer, dataContainer, context.Project);
                dataReplicator.LockAndReplicateAll (context, UpstreamContainerMap);

                using (context.ContainerWriteLock (ContainerRef)) {
                    // Geometry objects are deleted from the new container only, under its write
                    // lock.
                    dataContainer.DeleteDataObjectsByType ("DMGeometry");
                }
                // Refresh icelauncher state
                SetupDataObject destSetupDataObject = null;
                destSetupDataObject = dataContainer.GetDataObject<SetupDataObject> ("SetupDataObject");
                // The copied guid still names the source's session; clearing it detaches the
                // duplicate from that session.
                destSetupDataObject.ConnectionGuid = System.Guid.Empty;

                var componentRefs = GetComponentsForContainerQuery.InvokeAndWait (context, Container, false);
                var componentState = GetComponentStateQuery.InvokeAndWait (context, componentRefs [0]);
                // Parameters are copied after replication, from the source reference to the new
                // one.
                DuplicateParametersForContainerCommand.InvokeAndWait (context, Container, ContainerRef);

                // Only the first component of the source is checked; any other state leaves the
                // new container unsignalled.
                if (componentState.State == Melmedex.ProjectSchematic.State.Refreshed) {
                    IceUtils.Utilities.SignalRefreshed (context, ContainerRef, Addin.IcepakContainerKey);
                }
            } catch (Exception) {
                // Rethrows with the original stack; nothing is undone, and CreatedContainer stays
                // unset.
                throw;
            }

            // Written only when the caller supplied an output.
            Melmedex.Core.Commands.Output.SetIfNotNull (CreatedContainer, ContainerRef);
        }
    }
}
