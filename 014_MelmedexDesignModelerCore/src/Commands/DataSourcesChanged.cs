/*
 * Reconciles a Geometry cell's stored upstream data connections with the source containers it now
 * receives, grouped by data-transfer type. The previous connection map read from the entity is
 * sorted by ConnectionContainer into three groups: connections still present, connections no
 * longer present, and new ones. Dropped connections are released first; where they carried a CAD
 * file, the file is copied locally and the geometry is repointed to the copy, or reset. New
 * connections are then acquired, each yielding a key. The resulting map is written back to the
 * entity, which is marked Pending if anything changed.
 */
namespace Melmedex.DesignModeler.Core.Commands
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Melmedex.Addins.Infrastructure.StaticHelpers;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.FileManagement;
    using Melmedex.Core.Locale;
    using Melmedex.DesignModeler.Core.DataModel;
    using Melmedex.ProjectSchematic;

    /// <summary>
    /// Command which receives notification when upstream cells are modified
    /// </summary>
    [Command("DataSourcesChanged", Namespace = "DesignModeler")]
    public class DataSourcesChangedCommand : ICommand
    {
        /// <param name="Container">The data container reference of our cell</param>
        [Parameter(IsOptional = true)]
        public DataContainerReference Container;

        /// <param name="SourceContainers">The list of source input containers</param>
        [Parameter(IsOptional = true)]
        public SourceContainerDictionary SourceContainers;

        /// <summary>
        /// Example: previous map {A:g1, B:g2} and sources listing A and C give Existing {A:g1},
        /// Released {B:g2} and Added [C]. B is released, C is acquired with a new key g3, and
        /// {A:g1, C:g3} is stored with the state set to Pending.
        /// </summary>
        public void Execute(IFullContext context)
        {
            // Both parameters are optional; if either is absent the command does nothing and
            // leaves the stored connections untouched.
            if (this.Container == null || this.SourceContainers == null)
            {
                return;
            }

            // Only containers of the Geometry type are handled; any other container type returns
            // without change.
            if (context.Project.GetContainerType(this.Container) != "Melmedex.DesignModeler.Core.Addin:Geometry")
            {
                return;
            }

            DataReference entity = Addin.GetDataReferenceFromContainer(context, this.Container, "Geometry");

            // Maps each upstream data reference to the key that was returned when its connection
            // was acquired.
            Dictionary<DataReference, Guid> previousUpstreamConnections = DataModelHelper.GetProperty<Dictionary<DataReference, Guid>>(context, entity, "UpstreamConnections");

            // The container's Released map is the same dictionary object as this previous map, so
            // entries found again are removed from it in place.
            ConnectionContainer connectionContainer = new ConnectionContainer(previousUpstreamConnections);

            // Types missing from SourceContainers are skipped. Upstream sources of any other type
            // are never examined, so their previous connections remain in Released.
            this.ProcessConnectionByType(context, "FEMSetup", connectionContainer);
            this.ProcessConnectionByType(context, "TurboGeometry", connectionContainer);
            this.ProcessConnectionByType(context, "PrirezaCADObject", connectionContainer);
            this.ProcessConnectionByType(context, "SimulationModelGeneratedPMDB", connectionContainer);
            this.ProcessConnectionByType(context, "MechanicalResults", connectionContainer);
            this.ProcessConnectionByType(context, "Geometry", connectionContainer);

            // Releases run before acquisitions, so a dropped CAD source is handled before any new
            // source is connected.
            foreach (KeyValuePair<DataReference, Guid> conn in connectionContainer.Released)
            {
                this.ProcessReleasedConnection(context, entity, conn.Key, conn.Value);
            }

            // The new map starts from the connections kept with their old keys, and each newly
            // acquired connection is added to it.
            Dictionary<DataReference, Guid> newUpstreamConnections = new Dictionary<DataReference, Guid>(connectionContainer.Existing);

            foreach (DataReference addedConnection in connectionContainer.Added)
            {
                this.ProcessAddedConnection(context, entity, addedConnection, newUpstreamConnections);
            }

            // The entity is marked Pending only when the set of upstream connections actually
            // changed; kept connections alone leave the state as it is.
            if (connectionContainer.Added.Count > 0 || connectionContainer.Released.Count > 0)
            {
                Addin.SetState(context, entity, State.Pending, "ObjectState");
            }

            // If an acquisition throws, this line is never reached, although releases already done
            // stay in effect.
            DataModelHelper.SetProperty<Dictionary<DataReference, Guid>>(context, entity, "UpstreamConnections", newUpstreamConnections);
        }

        /// <summary>
        /// Gathers the connections of the incoming data transfer type and projects them into ConnectionContainer to be processed.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="dataTransferType"></param>
        /// <param name="connections"></param>
        private void ProcessConnectionByType(IFullContext context, string dataTransferType, ConnectionContainer connections)
        {
            List<DataContainerReference> upstreamDataContainers;

            // TryGetValue leaves the list null when the type is absent, and the branch is then
            // skipped.
            if (this.SourceContainers.TryGetValue(dataTransferType, out upstreamDataContainers))
            {
                DataReference refConnection;
                Guid connKey;

                foreach (DataContainerReference dataContainer in upstreamDataContainers)
                {
                    refConnection = Addin.GetDataReferenceFromContainer(context, dataContainer, dataTransferType);

                    // A reference found in the previous map keeps its old key and is taken out of
                    // Released, so only references not seen again are left to release.
                    if (connections.PreviousUpstreamConnections.ContainsKey(refConnection))
                    {
                        connKey = connections.PreviousUpstreamConnections[refConnection];
                        connections.Existing.Add(refConnection, connKey);
                        connections.Released.Remove(refConnection);
                    }
                    else
                    {
                        // New references have no key yet; one is obtained later in
                        // ProcessAddedConnection.
                        connections.Added.Add(refConnection);
                    }
                }
            }
        }

        private void ProcessAddedConnection(IFullContext context, DataReference geomDataRef, DataReference addedConnection, Dictionary<DataReference, Guid> newUpstreamConnections)
        {
            // Check to see if geometry is unresettable
            if (context.Project.ContainsSignificantData(this.Container))
            {
                var msg = Message.Format("ResetGeometryBeforeAddinFEMConnection");
                throw new UserReadableFailureException(msg);
            }

            string datatype = string.Empty;
            // Maps the upstream data type to the data type requested from the source. A type not
            // listed leaves the empty string.
            switch (addedConnection.Type)
            {
                case "FEMSetup":
                    datatype = "ParasolidGeometry";
                    break;
                case "TurboGeometry":
                    datatype = "BGCaseFile";
                    break;
                case "PrirezaCADObject":
                    datatype = "PrirezaCADObject";
                    break;
                case "SimulationModelGeneratedPMDB":
                    datatype = "SimulationModelGeneratedPMDB";
                    break;
                case "MechanicalResults":
                    datatype = "SimulationResultsStlZip";
                    break;
                case "Geometry":
                    datatype = "Geometry";
                    break;
            }

            ArgumentDictionary args = new ArgumentDictionary();
            args.Add("Entity", addedConnection);
            args.Add("DataType", datatype);

            // The Output is filled in by the invoked AcquireDataConnection method and read only
            // after InvokeMethodAndWait returns.
            Output<Guid> connectionKey = new Output<Guid>();
            args.Add("ConnectionKey", connectionKey);

            context.InvokeMethodAndWait(addedConnection, "AcquireDataConnection", args);
            newUpstreamConnections.Add(addedConnection, connectionKey.Get());
        }

        private void ProcessReleasedConnection(IFullContext context, DataReference geomDataRef, DataReference releasedConnection, Guid releasedConnectionGuid)
        {
            // These four types deliver a CAD-like file; TurboGeometry and Geometry sources skip
            // the file handling and are only released.
            bool isInputHasCADFile = releasedConnection.Type == "FEMSetup" || releasedConnection.Type == "PrirezaCADObject" || releasedConnection.Type == "SimulationModelGeneratedPMDB" || releasedConnection.Type == "MechanicalResults";

            bool isRunning = DataModelHelper.GetProperty<bool>(context, geomDataRef, "IsRunning");
            var geomFileLocation = DataModelHelper.GetProperty<string>(context, geomDataRef, "GeometryFilePath");
            if (isInputHasCADFile)
            {
                if (isRunning)
                {
                    // A running session saves its model before the source file is swapped out.
                    Addin.saveModel(context, geomDataRef, null, true);
                }
            }

            if (context.Project.HasContainer(releasedConnection.Container)) // Container is present when project dirty.
            {
                // When the container is gone, neither the file handling nor the release below
                // takes place.
                if (isInputHasCADFile)
                {
                    // The released key is used to fetch the transferred data one last time, to
                    // find its file before the connection is dropped.
                    DataReference transferredDataRef = Addins.Infrastructure.DataTransfer.TransferDataHelper.RetrieveData(context, releasedConnection, releasedConnectionGuid);
                    string fileLocation = this.RetrieveConnectionFileLocation(context, releasedConnection, transferredDataRef);

                    // True when the geometry file is recognised by IsDMAddinFile and is an AGDB or
                    // SCDOC file.
                    bool isGeomDMDisconnected = Addin.IsDMAddinFile(context, geomFileLocation) && (Addin.IsGeometryFileAGDB(geomFileLocation) || Addin.IsGeometryFileSCDOC(geomFileLocation));
                    if (!String.IsNullOrEmpty(fileLocation) && File.Exists(fileLocation))
                    {
                        // A private copy is taken so the geometry keeps a source file after the
                        // upstream connection is gone.
                        string newLocation = this.CopyReleasedConnectionFile(context, fileLocation);

                        // With an open session, or an AGDB/SCDOC geometry, the import sources are
                        // repointed from the old file to the copy; otherwise the copy is set as
                        // the cell's CAD file.
                        if (isRunning || isGeomDMDisconnected)
                        {
                            // An editor session is opened only if one is not already running, and
                            // it is closed again at the end of this block.
                            if (!isRunning)
                            {
                                EditGeometry.InvokeAndWait(context, this.Container, false, false, String.Empty);
                            }

                            this.UpdatePrirezaLinkedDataSource(context, transferredDataRef, fileLocation, newLocation);

                            GeometryDataObject geoDataObject = Addin.GetGeometryDataObject(context, geomDataRef);
                            geoDataObject.GeometryEditor.ReplaceImportFeatureSource(fileLocation, newLocation, context.Project.FileManager.GetProjectDirectoryPath());

                            // Attach-feature sources are also repointed for these three types, but
                            // not for FEMSetup.
                            if (releasedConnection.Type == "PrirezaCADObject" || releasedConnection.Type == "SimulationModelGeneratedPMDB" || releasedConnection.Type == "MechanicalResults")
                            {
                                geoDataObject.GeometryEditor.ReplaceAttachFeatureSource(fileLocation, newLocation, context.Project.FileManager.GetProjectDirectoryPath());
                            }

                            if (!isRunning)
                            {
                                ExitInvoker.InvokeAndWait(context, this.Container);
                            }
                        }
                        else
                        {
                            SetCADFileInvoker.InvokeAndWait(context, this.Container, newLocation, null, String.Empty, null);
                        }
                    }
                    else if (!isGeomDMDisconnected && context.Project.ContainsSignificantData(this.Container))
                    {
                        ResetGeometry.InvokeAndWait(context, this.Container);
                    }
                }

                Addins.Infrastructure.DataTransfer.TransferDataHelper.ReleaseDataConnection(context, releasedConnection, releasedConnectionGuid);
            }
        }

        private string RetrieveConnectionFileLocation(IFullContext context, DataReference connection, DataReference transferredDataRef)
        {
            // Returns the empty string for types other than the four file-carrying ones, and when
            // reading Location throws.
            string fileLocation = string.Empty;
            switch (connection.Type)
            {
                case "FEMSetup":
                case "PrirezaCADObject":
                case "SimulationModelGeneratedPMDB":
                case "MechanicalResults":
                    try
                    {
                        fileLocation = DataModelHelper.GetProperty<string>(context, transferredDataRef, "Location");
                    }
                    catch (Exception)
                    {
                        // We assume that all FE sources have a 'Location' field.
                        // If no 'Location' field, we can't send the data to DM through this method.
                    }

                    break;
            }

            return fileLocation;
        }

        private string CopyReleasedConnectionFile(IFullContext context, string currentFileLocation)
        {
            string globalDesignPointDirPath = context.Project.FileManager.GetDesignPointDirectoryPath(FileManager.GetGlobalDesignPointDirectoryName(), false);
            string uniqueName = Addin.GetUniqueSystemDirectoryForContainer(context, this.Container);
            string dmTransferFolder = "DM";
            // The folder is <global design point dir>/<unique name>/DM, and the file is named
            // after the unique name with the source's extension.
            string newDir = globalDesignPointDirPath + Path.DirectorySeparatorChar + uniqueName + Path.DirectorySeparatorChar + dmTransferFolder;
            string ext = Path.GetExtension(currentFileLocation);
            string newLocation = newDir + Path.DirectorySeparatorChar + uniqueName + ext;

            if (!Directory.Exists(newDir))
            {
                Directory.CreateDirectory(newDir);
            }

            // An earlier copy in the same folder is kept, and this one gets a numbered name.
            int suffix = 1;
            // Example with unique name "Geom" and extension ".agdb": if Geom.agdb exists,
            // Geom_1.agdb is tried, then Geom_2.agdb, until a free name is found.
            while (File.Exists(newLocation))
            {
                newLocation = newDir + Path.DirectorySeparatorChar + uniqueName + "_" + suffix + ext;
                suffix++;
            }

            File.Copy(currentFileLocation, newLocation);
            return newLocation;
        }

        private void UpdatePrirezaLinkedDataSource(IFullContext context, DataReference outputFile, string fileLocation, string newLocation)
        {
            // Named after the copy, so a numbered copy's linked project gets the same number.
            string uniqueName = Path.GetFileNameWithoutExtension(newLocation);
            // Only Prireza CAD files have a linked data source to copy; other files are left as
            // they are.
            bool isANSYSCADFile = PrirezaTransferUtility.IsPrirezaCADFile(fileLocation);
            if (isANSYSCADFile)
            {
                PrirezaTransferUtility.CopyLinkedDataSource(context, outputFile, fileLocation, newLocation, uniqueName);

                // All of the container's file references are cleared first, so after this call the
                // copy is the only one this method registers.
                PrirezaTransferUtility.UnregisterAllFileReferences(context, this.Container);
                PrirezaTransferUtility.RegisterFileReference(context, this.Container, outputFile, newLocation);
            }
        }
    }

    /// <summary>
    /// Helper class for determining what Connections and new exist after design point update
    /// </summary>
    public class ConnectionContainer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectionContainer"/> class.
        /// </summary>
        public ConnectionContainer(Dictionary<DataReference, Guid> previousUpstreamConnections)
        {
            // Added and Existing start empty. Released begins as the full previous map, and
            // ProcessConnectionByType removes entries from it as they are seen again.
            this.Added = new List<DataReference>();
            this.Existing = new Dictionary<DataReference, Guid>();
            this.PreviousUpstreamConnections = previousUpstreamConnections;
            this.Released = previousUpstreamConnections;
        }
        
        public List<DataReference> Added { get; set; }
        
        public Dictionary<DataReference, Guid> Existing { get; set; }
        
        public Dictionary<DataReference, Guid> PreviousUpstreamConnections;
        /// <summary>
        /// After every type has been processed, this holds the previous connections that did not
        /// reappear, with their keys.
        /// </summary>
        public Dictionary<DataReference, Guid> Released { get; set; }
    }
}
