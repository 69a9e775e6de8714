/*
 * Keeps a CFX setup cell's case file, upstream mesh and input data, and solver input file in step
 * with an external pre-processing session driven through CFXPreProxy. CheckUpstreamMeshes compares
 * the current upstream sources with DataLinks, creates missing links and queues removals in
 * _deletedMeshIDs and MELMEDEXInputPendingDelete. UpdatePreMeshes applies those queued removals,
 * then pushes each link's data into the session whenever the link's refresh timestamp is older
 * than the upstream outputs time. LoadEditorData does this work when an editor session starts.
 * Refresh, SuppressPhysicsErrors, GetSolverInputFile and ImportSetup each launch a proxy when none
 * is attached and return it afterwards. Project properties are read and written inside container
 * read or write locks, and slow commands and proxy calls run outside the write lock.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.Messaging;
using Melmedex.Core.Preference;
using Melmedex.Core.Preference.Queries;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Commands;

using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Addins.Infrastructure.Utilities;
using Melmedex.Addins.Infrastructure;
using Melmedex.Addins.Infrastructure.AssemblyMeshing;
using Melmedex.Addins.Infrastructure.DesignPoints;
using Melmedex.Addins.Infrastructure.StaticHelpers;

using Melmedex.Core.FileManagement;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.FileManagement.Queries;
using Melmedex.Utilities.Collections;
using Melmedex.CFX.Foundation;
using Melmedex.CFX.Foundation.App;
using Melmedex.CFX.Foundation.Data;
using Melmedex.CFX.Foundation.DataTransfer;
using Melmedex.CFX.Foundation.Utils;
using static Melmedex.CFX.Foundation.FoundationAddin;
using Melmedex.CFX.CFXCore.App;
using Melmedex.CFX.CFXCore.Utils;
using Locale = Melmedex.Core.Locale;

namespace Melmedex.CFX.CFXCore.Data
{
    /// <summary>
    /// Registers the class as the "CFXSetupProperties" entity inside the CFXSetupContainer
    /// container type; PopulateProviders compares the container type against the same string before
    /// it adds the coupling providers.
    /// </summary>
    [DataEntityAttribute("CFXSetupProperties", Exposure = ExposureLevel.Restricted,
        JournalVariableName = "cfxSetupProperties",
        ContainerTypes = "Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSetupContainer"
    )]
    public class CFXSetupSource : CUESourceDataObject
    {
        #region Data
        /// <summary>
        /// In the shown code this reference is only read, in ResetData, where it is unregistered
        /// when it is not null.
        /// </summary>
        internal DataReference RepositoryFile;

        /// <summary>
        /// Upstream outputs time recorded at the last solver input write. GetSolverInputFile reuses
        /// the existing file while this value is at least the current upstream time;
        /// UnregisterSolverInputFiles sets it back to 0 when asked to reset it.
        /// </summary>
        [Spec(Exposure = ExposureLevel.SystemData,
            Usage = SpecUsage.Output
        )]
        public long DEFFileTimeStamp;
        /// <summary>
        /// Backing field for SolverInputFile. GetSolverInputFile reads it directly in its
        /// up-to-date check, so assigning either the field or the property has the same effect.
        /// </summary>
        private DataReference _solverInputFile;
        /// <summary>
        /// Files registered from the directory that sits next to a generated .mdef file. This set
        /// is empty when only a .def file was registered and is replaced with an empty set when the
        /// solver input is unregistered.
        /// </summary>
        [Spec(
            Access = SpecAccess.ReadOnly,
            Usage = SpecUsage.Output,
            Exposure = ExposureLevel.Visible
        )]
        [DesignPointFile(DesignPointMap = true)]
        public DataReferenceSet SolverInputExtendedFiles;
        #endregion
        #region Data
        /// <summary>
        /// Registered copy of the upstream input file, named ds.dat in the add-in directory. It is
        /// replaced on each new upstream input, cleared by UnregisterCachedMELMEDEXInputFile, and
        /// listed in DuplicateFileProperties.
        /// </summary>
        [DesignPointFile(DesignPointMap = true)]
        [Spec(Access = SpecAccess.ReadOnly,
            Exposure = ExposureLevel.SystemData,
            Usage = SpecUsage.Output
        )]
        public DataReference CachedMELMEDEXInputFile;
        [Spec(Label = "Physics Status",
            IsPersistent = true,
            Usage = SpecUsage.Output,
            Access = SpecAccess.ReadOnly,
            Exposure = ExposureLevel.Restricted
        )]
        public string PhysicsStatus;
        /// <summary>
        /// ValidateAssemblyMesh skips its assembly-mesh check only when this flag and the
        /// ShowBetaOptions preference are both true; either one alone still lets the check throw.
        /// </summary>
        [Spec(Label = "Allow Assembly Mesh Import (Beta)",
            IsPersistent = true,
            Usage = SpecUsage.Output,
            Access = SpecAccess.UserDefined,
            Exposure = ExposureLevel.Restricted,
            Group = "Assembly Meshing",
            Default = false
        )]
        public bool AllowAssemblyMeshImport = false;
        [Spec(Label = "Physics Error Suppression Enabled",
            IsPersistent = true,
            Usage = SpecUsage.Output,
            Exposure = ExposureLevel.SystemData,
            Access = SpecAccess.ReadOnly
        )]
        public bool PhysicsErrSuppressEnabled;
        /// <summary>
        /// A non-empty summary makes GetQuickhelpMessage return the error variant of the help ID.
        /// </summary>
        [Spec(Label = "Physics Status Summary",
            IsPersistent = true,
            Usage = SpecUsage.Output,
            Exposure = ExposureLevel.SystemData,
            Access = SpecAccess.ReadOnly
        )]
        public string PhysicsStatusSummary;
        /// <summary>
        /// Set by CheckUpstreamMeshes when an input link is released. The next UpdatePreMeshes
        /// clears the input path in the session, unregisters the cached copy and resets this flag.
        /// </summary>
        [Spec(Label = "MELMEDEX Input File Pending Deletion",
            IsPersistent = true,
            Usage = SpecUsage.Output,
            Exposure = ExposureLevel.SystemData,
            Access = SpecAccess.ReadOnly
        )]
        public bool MELMEDEXInputPendingDelete;

        /// <summary>
        /// IDs of released mesh links that had already received data. The removal is deferred:
        /// UpdatePreMeshes passes the whole list to RemoveMeshes and then clears it, so the user's
        /// mesh stays in the session until the next update.
        /// </summary>
        private List<int> _deletedMeshIDs = new List<int>();
        /// <summary>
        /// The user will unconnect this Physics from an upstream Mesh system.
        /// In that case do not actually delete the Mesh here, because we do not want to lose the user's data when experimenting.
        /// Wait until update.
        /// </summary>
        [Spec(
            Access = SpecAccess.ReadOnly,
            Exposure = ExposureLevel.SystemData,
            Usage = SpecUsage.Output
        )]
        public List<int> DeletedMeshIDs
        {
            get { return _deletedMeshIDs; }
            set { _deletedMeshIDs = value; }
        }

        /// <summary>
        /// Source of mesh link IDs, starting at 1. CheckUpstreamMeshes takes the current value for
        /// each new mesh link and then increments it, so three links get 1, 2 and 3. Removed IDs
        /// are never handed out again, because nothing here lowers the counter.
        /// </summary>
        private int _nextMeshID = 1;
        [Spec(
            Access = SpecAccess.ReadOnly,
            Exposure = ExposureLevel.SystemData,
            Usage = SpecUsage.Output
        )]
        public int NextMeshID
        {
            get { return _nextMeshID; }
            set { _nextMeshID = value; }
        }
        #endregion

        [Spec(
            Access = SpecAccess.ReadOnly,
            Usage = SpecUsage.Output,
            Exposure = ExposureLevel.Visible
        )]
        [DesignPointFile(DesignPointMap = true)]
        public DataReference SolverInputFile
        {
            get { return _solverInputFile; }
            set { _solverInputFile = value; }
        }

        #region Data
        /// <summary>
        /// A null reference means no case file has been registered yet; LoadEditorData then opens a
        /// new case, and PostDuplicate marks the copy as needing configuration.
        /// </summary>
        private DataReference _caseFileRef;
        [DesignPointFile(DesignPointMap = true)]
        [Spec(Label = "CFX Case File", Access = SpecAccess.ReadOnly,
            Usage = SpecUsage.Output,
            Exposure = ExposureLevel.Visible
        )]
        public DataReference CaseFile
        {
            get { return _caseFileRef; }
            set { _caseFileRef = value; }
        }
        #endregion

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="p_name">string name of the entity</param>
        /// <param name="p_container">DataContainer</param>
        /// <param name="p_context">Context</param>
        /// <param name="upstreamContainers">The upstream data containers. May have mismatched types</param>
        public CFXSetupSource(string p_name, DataObjectContainer p_container,
            IFullContext p_context, ReadOnlyCollection<DataContainerReference> upstreamContainers)
            : base(p_name, p_container)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="p_name">string name of the entity</param>
        /// <param name="p_container">DataContainer</param>
        public CFXSetupSource(string p_name, DataObjectContainer p_container)
            : base(p_name, p_container)
        {
        }

        /// <summary>
        /// Syncs the links, applies queued removals, then pushes new upstream data into the open
        /// session. It returns true when anything in the session changed, and callers combine that
        /// result into their refresh and downstream signals. The proxy must already be attached,
        /// since every step casts Proxy to CFXPreProxy.
        /// </summary>
        private bool UpdatePreMeshes(IFullContext context)
        {
            // Run first so that links for vanished sources are released and queued before the
            // removal steps below, and links for new sources exist before the loop over DataLinks.
            CheckUpstreamMeshes(context);

            // Handle meshes and MELMEDEX input files.

            bool preSessionChanged = false;
            // Removals are applied before any new data is sent. A released link's ID is never
            // reused, so the removal cannot affect a newly added mesh.
            if (_deletedMeshIDs.Count != 0)
            {
                ((CFXPreProxy)Proxy).RemoveMeshes(context, _deletedMeshIDs);
                _deletedMeshIDs.Clear();
                preSessionChanged = true;
            }
            if (MELMEDEXInputPendingDelete)
            {
                // Setting the overall path to blank removes all the MELMEDEX input files.
                ((CFXPreProxy)Proxy).UpdateMELMEDEXInpFile(context, "");
                UnregisterCachedMELMEDEXInputFile(context);
                MELMEDEXInputPendingDelete = false;
                preSessionChanged = true;
            }

            // Each value in DataLinks is a reference to a link object; the link is bound under its
            // container's read lock, and the upstream entity's outputs time is then read under
            // that container's lock.
            foreach (DataReference linkRef in DataLinks.Values)
            {
                DataLink link = null;
                using (context.ContainerReadLock(linkRef.Container))
                {
                    link = context.Project.Bind<DataLink>(linkRef);
                }
                long upstreamLastUpdateTime = 0;
                using (context.ContainerReadLock(link.Entity.Container))
                {
                    upstreamLastUpdateTime = context.Project.GetOutputsLastGeneratedTime(link.Entity.Container);
                }
                // Data is pushed when ForceRefresh is set or the link is stale. For example, a
                // RefreshTimestamp of 100 against an upstream time of 150 triggers an update,
                // while equal values of 150 skip the link.
                if (ForceRefresh || link.RefreshTimestamp < upstreamLastUpdateTime)
                {
                    // Upstream component indicates that it has new data.
                    if (link is MELMEDEXInputDataLink)
                    {
                        // Set the new MELMEDEX input file.
                        DataReference meshingXmlRef = link.RetrieveDataPreserveRetrievalTimestamp(context);
                        // The continue leaves the retrieval timestamp unchanged, so the link is
                        // still stale and is tried again on the next update.
                        if (null == meshingXmlRef)
                        {
                            ErrorMessage.showMessage(context, MessageType.Failure, "UpdatePreMeshes", Locale.Message.Format("No MELMEDEX Input data was provided from upstream."));
                            continue;
                        }

                        DataReference transferFileRef = null;
                        using (context.ContainerReadLock(meshingXmlRef.Container))
                        {
                            transferFileRef = (DataReference)context.Project.GetProperty(meshingXmlRef, "TransferFile");
                        }

                        String transferFilePath = "";
                        DataReference transferFileTypeRef = null;
                        using (context.ContainerReadLock(transferFileRef.Container))
                        {
                            transferFilePath = (String)context.Project.GetProperty(transferFileRef, "Location");
                            transferFileTypeRef = (DataReference)context.Project.GetProperty(transferFileRef, "FileType");
                            System.Console.WriteLine("Input file path = {0}", transferFilePath);
                        }

                        // The previous cached copy is unregistered before the new copy takes the
                        // same ds.dat path. The copy overwrites an existing file because the
                        // overwrite argument is true.
                        UnregisterCachedMELMEDEXInputFile(context);

                        // Instead of using the existing file, we make a copy so that the user editing doesn't overwrite it.
                        String inputFilePath = System.IO.Path.Combine(
                            context.Project.FileManager.GetActiveAddinDirectoryPath(GetSystemID(context), GetAddinDirectory()), "ds.dat");
                        System.IO.File.Copy(transferFilePath, inputFilePath, true);

                        // The copy is registered with the upstream transfer file's own file type
                        // and associated with this container, so it is handled as this cell's
                        // file.
                        DataReference inputFileRef = RegisterFileCommand.InvokeAndWait(context, inputFilePath, null, transferFileTypeRef);
                        AssociateFileWithContainerCommand.InvokeAndWait(context, inputFileRef, Container.ContainerReference);

                        // The write lock is held only for the field assignment, not for the slower
                        // file commands above.
                        using (context.ContainerWriteLock(Container.ContainerReference))
                        {
                            CachedMELMEDEXInputFile = inputFileRef;
                        }

                        // Send MELMEDEX Input data to the preferences proxy.
                        ((CFXPreProxy)Proxy).UpdateMELMEDEXInpFile(context, System.IO.Path.GetFileName(inputFilePath));

                        // The retrieval timestamp is updated only after the session has the new
                        // file, so a failure earlier in this branch leaves the link stale and
                        // retried.
                        link.UpdateRetrievalTimestamp(context);
                        preSessionChanged = true;
                    }
                    else if (link is CFXMeshDataLink)
                    {
                        // Set the new mesh.
                        CFXMeshDataLink meshLink = link as CFXMeshDataLink;
                        // Validation runs before any data is read. Its exception is not caught
                        // here, so a disallowed assembly mesh aborts the whole update, including
                        // links not yet visited.
                        ValidateAssemblyMesh(context, link, meshLink);
                        DataReference meshingRef = meshLink.RetrieveDataPreserveRetrievalTimestamp(context);
                        if (null == meshingRef)
                        {
                            ErrorMessage.showMessage(context, MessageType.Warning, "UpdatePreMeshes", 
                                Locale.Message.Format("No mesh data is available from component {0}. You may need to update this component.", link.GetContainerName()));
                            continue;
                        }

                        String meshFilePath = "";
                        // Starts as CMDB. The branches below overwrite it from the upstream entity
                        // type and file type; a type that matches no branch throws instead of
                        // falling back.
                        CFXPreProxy.ImportableMeshType meshType = CFXPreProxy.ImportableMeshType.CMDB;
                        using (context.ContainerReadLock(meshingRef.Container))
                        {
                            // A "CFXMesh" entity names its file through FileName and its format
                            // through PreFileType. Only "GTM" and "GRD" are accepted, and any
                            // other value throws before the file location is read.
                            if (meshingRef.Type == "CFXMesh")
                            {
                                meshType = CFXPreProxy.ImportableMeshType.GTM;
                                DataReference fileRef = (DataReference)context.Project.GetProperty(meshingRef, "FileName");
                                String preFileType = (string)context.Project.GetProperty(meshingRef, "PreFileType");
                                if (preFileType == "GTM")
                                {
                                    meshType = CFXPreProxy.ImportableMeshType.GTM;
                                }
                                else if (preFileType == "GRD")
                                {
                                    meshType = CFXPreProxy.ImportableMeshType.GRD;
                                }
                                else
                                {
                                    throw new System.ApplicationException("Cannot load unknown PreFileType " + preFileType);
                                }
                                using (context.ContainerReadLock(fileRef.Container))
                                {
                                    meshFilePath = (string)context.Project.GetProperty(fileRef, "Location");
                                }
                            }
                            else
                            {
                                // Other entities provide a TransferFile. When that property is
                                // null, meshFilePath stays empty and the warning below reports the
                                // link instead of throwing.
                                DataReference transferFileTypeRef = null;

                                DataReference transferFileRef = (DataReference)context.Project.GetProperty(meshingRef, "TransferFile");
                                if (transferFileRef != null)
                                {
                                    using (context.ContainerReadLock(transferFileRef.Container))
                                    {
                                        meshFilePath = (string)context.Project.GetProperty(transferFileRef, "Location");
                                        transferFileTypeRef = (DataReference)context.Project.GetProperty(transferFileRef, "FileType");
                                    }
                                    // The file type's name decides the import format: two names
                                    // map to CMDB and three others map to GTM, Fluent and ICEM. An
                                    // unknown name throws a failure tied to this container.
                                    if (transferFileTypeRef.Name == "Imported MELMEDEX Mesh File Type"
                                        || transferFileTypeRef.Name == "CMDBMeshFileType")
                                    {
                                        meshType = CFXPreProxy.ImportableMeshType.CMDB;
                                    }
                                    else if (transferFileTypeRef.Name == "Imported CFX Mesh File Type") meshType = CFXPreProxy.ImportableMeshType.GTM;
                                    else if (transferFileTypeRef.Name == "Imported FLUENT Mesh File Type") meshType = CFXPreProxy.ImportableMeshType.Fluent;
                                    else if (transferFileTypeRef.Name == "Imported ICEM CFD Mesh File Type") meshType = CFXPreProxy.ImportableMeshType.ICEM;
                                    else
                                    {
                                        UserReadableFailureException ex = new UserReadableFailureException(Locale.Message.Format("Cannot load unknown mesh file type {0}.", transferFileTypeRef.Name));
                                        ex.SetDataContainerReference(Container.ContainerReference);
                                        throw ex;
                                    }
                                }
                            }
                        }
                        // Each mesh is sent under its link's ID, which is the same ID that
                        // CheckUpstreamMeshes later queues for removal when the link goes away.
                        if (meshFilePath.Length > 0)
                        {
                            ((CFXPreProxy)Proxy).UpdateMesh(context, meshLink.ID, meshFilePath, meshType);
                            preSessionChanged = true;
                            meshLink.UpdateRetrievalTimestamp(context);
                        }
                        // An empty path leaves the link's timestamp unchanged, so the mesh is
                        // tried again on the next refresh instead of being marked as retrieved.
                        if (meshFilePath.Length == 0)
                        {
                            ErrorMessage.showMessage(context, MessageType.Warning, "UpdatePreMeshes",
                                Locale.Message.Format("Upstream mesh component {0} indicates that it has a mesh available, but failed to provide a valid mesh file. It will not be included in this refresh.", link.GetContainerName()));
                        }
                    }
                    else
                    {
                        // CheckUpstreamMeshes creates only the two link types handled above, so
                        // this exception is reached only by a link of some other type in
                        // DataLinks.
                        throw new System.InvalidOperationException("Unexpected DataLink type " + link.GetType().ToString());
                    }
                }
            }
            return preSessionChanged;
        }

        /// <summary>
        /// Throws a user-readable failure when the link carries a "CMDBMesh" whose upstream entity
        /// is a meshing mesh built with assembly meshing. The check returns early when both the
        /// beta preference and AllowAssemblyMeshImport are on.
        /// </summary>
        private void ValidateAssemblyMesh(IFullContext context, DataLink link, CFXMeshDataLink meshLink)
        {
            // Check to see if we have an assembly mesh, if so throw an error
            bool ShowBetaOption = (bool)GetPreferenceValueQuery.InvokeAndWait(context, "ShowBetaOptions");
            if (ShowBetaOption && AllowAssemblyMeshImport)
            {
                return;
            }

            if(meshLink.DataType == "CMDBMesh" && AssemblyMeshHelper.IsMeshingMesh(meshLink.Entity) && AssemblyMeshHelper.IsAssemblyMeshingUsedInMeshing(meshLink.Entity, context))
            {
                // The cell ID is added to the message when one can be found; an empty ID, as in
                // non-interactive runs, selects the generic text.
                string cellId = GetCellId();
                if (!string.IsNullOrEmpty(cellId))
                {
                    throw new UserReadableFailureException(Locale.Message.Format("The Setup cell ({0}) of the CFX system does not support the Assembly Meshes. Please check the Allow Assembly Mesh Import (Beta) option in the properties view or remove the Assembly Mesh option in the upstream. Beta Options can be turned on by clicking on the 'Tools > Options... > Appearance > Display > Beta Options' item.", cellId));
                }
                else
                {
                    throw new UserReadableFailureException(Locale.Message.Format("The Setup cell of the CFX system does not support the Assembly Meshes.  Please check the Allow Assembly Mesh Import (Beta) option in the properties view or remove the Assembly Mesh option in the upstream. Beta Options can be turned on by clicking on the 'Tools > Options... > Appearance > Display > Beta Options' item."));
                }
            }
        }

        /// <summary>
        /// Returns the cell's ID from the project schematic view. It returns an empty string when
        /// the UI is not interactive or the active workspace has no such view.
        /// </summary>
        private string GetCellId()
        {
            Melmedex.UI.Views.View projSchView = null;
            if (Melmedex.UI.UIManager.IsRunningInteractively)
            {
                projSchView = Melmedex.UI.UIManager.Instance.GetActiveWorkspace().GetView("ProjectSchematic");
            }
            if (null != projSchView)
            {
                return UIHelpers.GetIdForContainer(projSchView, Container.ContainerReference);
            }

            return string.Empty;
        }

        /// <summary>
        /// The name is built from the container's display name, falling back to the system ID when
        /// that name is empty, with a ".cfx" extension in the system's "CFX" add-in directory.
        /// p_unique is passed through: LoadEditorData passes true for a new case, while SaveCase
        /// and the .def name pass false.
        /// </summary>
        private string calculateCaseFileName(IProtectedContext context, bool p_unique)
        {
            string file = FileNameUtils.CalculateFileNameFromDisplayName(context, Container.ContainerReference);
            string localID = GetSystemID(context);
            if (string.IsNullOrEmpty(file))
            {
                file = localID;
            }
            return FileNameUtils.UserFileNameFromItem(context.Project.FileManager.GetActiveAddinDirectoryPath(localID, GetAddinDirectory()), file, ".cfx", p_unique);
        }

        public override void ForceProxyRelease()
        {
            base.ForceProxyRelease();
        }

        /// <summary>
        /// Makes sure the container holds a CFXSetupProvider. When none is found, the context must
        /// allow data writes, or an exception is thrown. The coupling data provider and the
        /// persisted coupling data are added only for the CFXSetupContainer type.
        /// </summary>
        public override void PopulateProviders(IProtectedContext context)
        {
            CFXSetupProvider setupProvider = null;
            // Objects of type "CFXSetup" are scanned, and the first one that is a CFXSetupProvider
            // ends the search.
            foreach (DataObject obj in Container.GetDataObjectsByType("CFXSetup"))
            {
                if (obj is CFXSetupProvider)
                {
                    setupProvider = (CFXSetupProvider)obj;
                    break;
                }
            }
            if (setupProvider == null)
            {
                IFullContext fullContext = null;
                // A write-capable context that is not an IFullContext leaves fullContext null, so
                // nothing is created and no error is raised.
                if (context.AllowDataWrite)
                {
                    fullContext = context as IFullContext;
                }
                else
                {
                    throw new System.Exception("PopulateProviders passed a context without write permissions.");
                }
                if (setupProvider == null && fullContext != null)
                {
                    using (fullContext.ContainerWriteLock(Container.ContainerReference))
                    {
                        new CFXSetupProvider(GetDataReference(), Container);
                        if (Container.ContainerReference.Type == "Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSetupContainer")
                        {
                            new Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.SystemCouplingDataTransferProvider.SystemCouplingSetupDataTransferProvider("Setup Coupling Data", Container);
                            new PersistedSystemCouplingData("PersistedSystemCouplingData", Container);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Saves the case into the session's file before the base persists its data, so the saved
        /// project reflects the open session. SaveCase writes only when DataChanged is set.
        /// </summary>
        public override void AugmentPersistedData(System.Collections.Generic.IDictionary<string, object> dataPairs, IProtectedContext context)
        {
            if (this.Proxy != null)
            {
                SaveCase(context);
            }
            base.AugmentPersistedData(dataPairs, context);
        }

        public void PopulateSystemCouplingDataObjects(IProtectedContext context)
        {
        }

        /// <summary>
        /// Defaults to the computed non-unique name and uses the registered case file's location
        /// instead when one exists, so later saves keep overwriting the same file.
        /// </summary>
        protected void SaveCase(IProtectedContext context)
        {
            string caseFileName = calculateCaseFileName(context, false);
            if (null != CaseFile)
            {
                using (context.ContainerReadLock(CaseFile.Container))
                {
                    caseFileName = (string)context.Project.GetProperty(CaseFile, "Location");
                }
            }
            SaveCase(context, caseFileName, false);
        }

        /// <summary>
        /// Writes only when DataChanged or forceSave is set. Signals are filtered during the save,
        /// the proxy call runs in a command block with the application timeout, and DataSaved runs
        /// only after the save call returns.
        /// </summary>
        protected void SaveCase(IProtectedContext context, string fileName, bool forceSave)
        {
            bool writeSave = DataChanged || forceSave; // Need to save in Edit
            if (writeSave)
            {
                using (new AllSignalsFilter(this))
                {
                    using (Proxy.CommandBlock(CUEApplicationProxy.ApplicationResponseTimeout))
                    {
                        ((CFXPreProxy)Proxy).Save(context, fileName);
                    }
                }
                DataSaved();
            }
        }

        /// <summary>
        /// Commands CFXPre to open the created case file or to open a new blank CFXPreCase.
        /// Sends commands to Pre via ExternalFileMap.ini file.
        /// NB: The order of operations is significant.
        /// </summary>
        /// <param name="context">The write context.</param>
        /// <param name="interactive">Set to true if the Proxy should be launched Interactively to allow GUI access.</param>
        /// <param name="dedicated">Set to true if the Proxy process should only be used for this DataObject.</param>
        protected override void LoadEditorData(IFullContext context, bool interactive, bool dedicated)
        {
            // Computed before the proxy work. It is true when either this object's State or the
            // cell's state is not Up2Date, so downstream cells are signalled later even when no
            // mesh changes.
            bool preSessionChanged = false;
            bool downstreamChanged = State != Melmedex.ProjectSchematic.State.Up2Date
                                     || GetCellState(context).State != Melmedex.ProjectSchematic.State.Up2Date;

            using (new AllSignalsFilter(this))
            {
                using (Proxy.CommandBlock())
                {
                    string caseFilePath = null;
                    if (null != CaseFile)
                    {
                        using (context.ContainerReadLock(CaseFile.Container))
                        {
                            caseFilePath = (string)context.Project.GetProperty(CaseFile, "Location");
                            // Alert user that the case file does not exist.
                            if (!((bool)context.Project.GetProperty(CaseFile, "Exists")))
                            {
                                // When the registered file has gone from disk, the path is cleared
                                // so a new case opens. ForceRefresh then makes UpdatePreMeshes
                                // push every link's data into the blank case.
                                caseFilePath = null;
                                ErrorMessage.showMessage(context, MessageType.Failure, "Edit",
                                    Locale.Message.Format("The CFX Setup case file no longer exists.  Continuing in an initial state."));
                                ForceRefresh = true;
                            }
                        }
                    }
                    if (string.IsNullOrEmpty(caseFilePath))
                    {
                        ((CFXPreProxy)Proxy).OpenNewCaseFile(context, calculateCaseFileName(context, true));
                    }
                    else
                    {
                        try
                        {
                            // The flag is held true only while OpenCaseFile runs and is cleared in
                            // the finally block, even when the open throws.
                            _isExternalFileDataAcceptanceBlocked = true;
                            ((CFXPreProxy)Proxy).OpenCaseFile(context, caseFilePath);
                        }
                        finally
                        {
                            _isExternalFileDataAcceptanceBlocked = false;
                        }
                    }
                    UpdateEditorTitle(true);
                    // Cleared after the case loads so that opening alone does not count as an
                    // edit; SaveCase skips writing until something changes.
                    DataChanged = false;

                    using (new AllSignalsFilter(this))
                    {
                        var b = UpdatePreMeshes(context);
                        preSessionChanged = preSessionChanged || b;
                        downstreamChanged = downstreamChanged || b;
                        // The non-short-circuit operator makes UpdateParamValues run even when
                        // downstreamChanged is already true.
                        downstreamChanged = downstreamChanged | UpdateParamValues(context);
                    }
                    // Sent after the meshes and parameters are updated, inside the same command
                    // block.
                    SendExternalFileMap();
                }
            }
            RefreshFileDialogParameters();
            Proxy.DataLoadingComplete = true; // the CFX Session Proxy can now answer queries.

            // A Refreshed signal is raised only when the mesh update changed the session.
            if (preSessionChanged)
            {
                IssueSignalRefreshed(context, false);
            }
            if (downstreamChanged && State == Melmedex.ProjectSchematic.State.Up2Date)
            {
                // Ensures that the downstream cell is updated *after* our exclusive write lock
                // is relinquished.
                IssueSignalOutputsGenerated(context, false);
            }
        }

        public override string ProxyName
        {
            get { return "CFXPre"; }
        }

        #region Notifications
        /// <summary>
        /// Keeps CaseFile in step with a save made from the session. An existing reference gets a
        /// new path only when the saved location differs; with no reference, the file is registered
        /// with the "CFXPreCase" type, associated asynchronously, and stored in CaseFile.
        /// </summary>
        internal void CaseFileSaved(IFullContext context, System.IO.FileInfo newFI)
        {
            if (null != CaseFile)
            {
                bool madeChange = false;
                using (context.ContainerReadLock(CaseFile.Container))
                {
                    madeChange = ((string)context.Project.GetProperty(CaseFile, "Location") != newFI.FullName);
                }
                if (madeChange)
                {
                    SetFilePathCommand.InvokeAndWait(context, CaseFile, newFI.FullName);
                }
            }
            else // Case file is null meaning Out of the box situation.
            {
                // We only get here after the user performs the save-as operation, which
                // requires a full context.
                DataReference fileTypeRef = GetFileTypeQuery.InvokeAndWait(context, "CFXPreCase");
                DataReference caseFileRef = RegisterFileCommand.InvokeAndWait(context, newFI.FullName, null, fileTypeRef);
                AssociateFileWithContainerCommand.InvokeAsync(context, caseFileRef, Container.ContainerReference);

                using (context.ContainerWriteLock(Container.ContainerReference))
                {
                    CaseFile = caseFileRef;
                }
            }
        }
        #endregion

        #region APP Notifications
        internal void AppDataChanged(object context)
        {
        }
        #endregion

        #region Commands
        /// <summary>
        /// Update does the same work as Refresh.
        /// </summary>
        internal void Update(IFullContext context)
        {
            Refresh(context);
        }
        /// <summary>
        /// Runs an update without an editor. A proxy is launched in "nogui" mode when none is
        /// attached, which requires an existing case file, and is released in the outer finally.
        /// Signals depend on mesh and parameter changes, the case is saved when it exists, and the
        /// solver input is written only when the proxy was launched here.
        /// </summary>
        internal void Refresh(IFullContext context)
        {
            // The backup runs before any proxy launch, as its own comment states; the case-file
            // check follows, also before the proxy starts.
            BackupFiles(context); // Backup files before proxy launch to avoid race condition.
            bool saveAfter = HaveCaseFile(context);

            bool proxyLaunched = false;
            bool airFlowChanged = false;
            // Perform the downstream cell-update test before launching the proxy, otherwise the State
            // will be in Update.
            bool downstreamChanged = State != Melmedex.ProjectSchematic.State.Up2Date
                                     || GetCellState(context).State != Melmedex.ProjectSchematic.State.Up2Date;
            try
            {
                using (new AllSignalsFilter(this))
                {
                    // Without an attached proxy a saved case is required, and the failure is typed
                    // as a warning. Otherwise a proxy is launched and the registered case file is
                    // opened in it.
                    if (Proxy == null)
                    {
                        if (!saveAfter)
                        {
                            throw new UserReadableFailureException(Locale.Message.Format("There is no previously saved CFX Setup to refresh or update. Please edit this cell first."))
                            .SetMessageType(MessageType.Warning)
                            .OverrideVisibility(MessageType.Failure)
                            .SetDataContainerReference(Container.ContainerReference);
                        }

                        Proxy = (CFXPreProxy)AppManager.GetProxy(ProxyName, "nogui", this, context);
                        proxyLaunched = true;
                        string caseFilePath;
                        using (context.ContainerReadLock(CaseFile.Container))
                        {
                            caseFilePath = (string)context.Project.GetProperty(CaseFile, "Location");
                        }
                        try
                        {
                            _isExternalFileDataAcceptanceBlocked = true;
                            ((CFXPreProxy)Proxy).OpenCaseFile(context, caseFilePath);
                        }
                        finally
                        {
                            _isExternalFileDataAcceptanceBlocked = false;
                        }

                    }

                    // The command block is disposed in the inner finally, before the proxy is
                    // released in the outer one.
                    IDisposable proxyCommand = Proxy.CommandBlock(CUEApplicationProxy.ApplicationResponseTimeout);
                    try
                    {
                        SendExternalFileMap();

                        var b = UpdatePreMeshes(context);
                        airFlowChanged = airFlowChanged || b;
                        downstreamChanged = downstreamChanged || b;
                        // The non-short-circuit operator keeps UpdateParamValues running whatever
                        // the earlier result.
                        downstreamChanged = downstreamChanged | UpdateParamValues(context);

                        if (airFlowChanged)
                        {
                            IssueSignalRefreshed(context, true);
                        }
                        if (downstreamChanged)
                        {
                            IssueSignalOutputsGenerated(context, true);
                        }

                        if (saveAfter)
                        {
                            SaveCase(context);
                        }
                        // The solver input file is written only for a proxy launched by this call;
                        // with an attached editor session, GetSolverInputFile is not called here.
                        if (proxyLaunched)
                        {
                            GetSolverInputFile(context);
                        }
                    }
                    finally
                    {
                        if (proxyCommand != null)
                        {
                            proxyCommand.Dispose();
                        }
                    }
                }
            }
            finally
            {
                if (proxyLaunched)
                {
                    ForceProxyRelease();
                }
            }
            // The container is signalled as refreshed after the proxy is released and outside both
            // try blocks, so this line is skipped when an exception escapes.
            using (context.ContainerWriteLock(Container.ContainerReference))
            {
                Container.SignalRefreshed();
            }
        }

        /// <summary>
        /// Follows the same launch pattern as Refresh: back up, require a saved case when no proxy
        /// is attached, open it in a "nogui" proxy, suppress the errors, and save. A proxy launched
        /// here is returned through AppManager.ReturnProxy and Proxy is set to null.
        /// </summary>
        internal void SuppressPhysicsErrors(IFullContext context)
        {
            // PE: WBSC-4866 START
            BackupFiles(context);
            bool saveFile = HaveCaseFile(context);
            bool shouldReleaseProxy = false;
            try
            {
                if (Proxy == null)
                {
                    if (!saveFile)
                    {
                        UserReadableFailureException ex = new UserReadableFailureException(Locale.Message.Format("There is no previously saved CFX setup to suppress errors in!"));
                        ex.SetDataContainerReference(Container.ContainerReference);
                        throw ex;
                    }
                    Proxy = (CFXPreProxy)AppManager.GetProxy(ProxyName, "nogui", this, context);
                    shouldReleaseProxy = true;
                    string caseFilePath;
                    using (context.ContainerReadLock(CaseFile.Container))
                    {
                        caseFilePath = (string)context.Project.GetProperty(CaseFile, "Location");
                    }
                    try
                    {
                        _isExternalFileDataAcceptanceBlocked = true;
                        ((CFXPreProxy)Proxy).OpenCaseFile(context, caseFilePath);
                    }
                    finally
                    {
                        _isExternalFileDataAcceptanceBlocked = false;
                    }
                }
                ((CFXPreProxy)Proxy).SuppressPhysicsErrors();

                if (saveFile)
                {
                    SaveCase(context);
                }
            }
            finally
            {
                if (shouldReleaseProxy)
                {
                    AppManager.ReturnProxy(Proxy);
                    Proxy = null;
                }
            }
            // PE: WBSC-4866 END
        }

        /// <summary>
        /// True only when CaseFile is registered and its "Exists" property reports that the file is
        /// on disk.
        /// </summary>
        private bool HaveCaseFile(IFullContext context)
        {
            bool haveCase = (null != CaseFile);
            if (haveCase)
            {
                using (context.ContainerReadLock(CaseFile.Container))
                {
                    haveCase = (bool)context.Project.GetProperty(CaseFile, "Exists");
                }
            }
            return haveCase;
        }

        /// <summary>
        /// Returns the registered solver input file, generating it when it is missing or stale. It
        /// returns null unless State is Up2Date or RefreshRequired. Generation writes a .def
        /// through the proxy, launching one with Edit when none is attached, and then registers
        /// whichever output file is newest.
        /// </summary>
        public DataReference GetSolverInputFile(IFullContext context)
        {
            if (State != Melmedex.ProjectSchematic.State.Up2Date && State != Melmedex.ProjectSchematic.State.RefreshRequired)
            {
                System.Console.WriteLine("Cannot create Solver Input file as requested: cell data is invalid or has physics errors.");
                return null;
            }

            // Don't regenerate the file if it exists and is up to date.
            long upstreamLastUpdateTime = context.Project.GetOutputsLastGeneratedTime(Container.ContainerReference);
            // The existing file is reused when it is registered, the recorded time is at least the
            // current upstream time, and no external file path has changed. For example, a
            // recorded 200 against an upstream 200 is reused, but against 250 the file is
            // regenerated.
            if (_solverInputFile != null && DEFFileTimeStamp >= upstreamLastUpdateTime
                && !base.DetermineIfTheAbsoluteFilePathOfAnyExternalFileHasChanged())
            {
                return _solverInputFile;
            }

            if (null != SolverInputFile)
            {
                // The old files are unregistered without resetting DEFFileTimeStamp, which is
                // overwritten at the end anyway.
                UnregisterSolverInputFiles(context, false);
            }

            string defFile = "";
            bool relaunchProxy = false;
            try
            {
                // relaunchProxy marks a proxy started here through Edit; the finally block returns
                // only that proxy.
                if (null == Proxy)
                {
                    relaunchProxy = true;
                    Edit(context, false);
                }
                if (null == Proxy)
                {
                    throw new UserReadableFailureException(Locale.Message.Format("Solver Input File creation failed: could not launch CFX-Pre."));
                }

                using (Proxy.CommandBlock(CUEApplicationProxy.ApplicationResponseTimeout))
                {
                    // If the proxy hasn't been relaunched, we have to save the session anyway to
                    // ensure that if anything goes wrong with the DEF file creation process
                    // it doesn't look like the state of the persisted Setup has changed. If
                    // it has changed then the user can't tell that a Solver Setup will be missing
                    // the files it needs because the GUI scripting recipe didn't get run.
                    // If the proxy has been recently launched, then we don't have to save
                    // the session (since it was just loaded), but we do need to regenerate
                    // all the add-on data 
                    if (!relaunchProxy)
                    {
                        SaveCase(context);
                    }
                    // The output name follows the case file with a .def extension; see
                    // generateIntermediateDefFileName.
                    defFile = generateIntermediateDefFileName(context);
                    using (new AllSignalsFilter(this))
                    {
                        ((CFXPreProxy)Proxy).WriteDefFile(defFile);
                    }
                }
            }
            finally
            {
                if (relaunchProxy && Proxy != null)
                {
                    AppManager.ReturnProxy(Proxy);
                    Proxy = null;
                }
            }
            // The external file paths are recorded after generation so the next up-to-date check
            // compares against the paths used for this file.
            base.UpdateLastKnownFilePathOfExternalFiles();
            System.IO.FileInfo defFI = new System.IO.FileInfo(defFile);
            System.IO.FileInfo mdefFI = new System.IO.FileInfo(System.IO.Path.ChangeExtension(defFile, ".mdef"));

            // Post-process the .def file first
            bool registerDefFileOnly;
            // The file to register is chosen as follows. A .def alone registers the .def, and an
            // .mdef alone registers the .mdef. When both exist, the newer one wins and a tie goes
            // to the .def. When neither exists, the call throws.
            if (defFI.Exists && !mdefFI.Exists)
            {
                registerDefFileOnly = true;
            }
            else if (!defFI.Exists && mdefFI.Exists)
            {
                registerDefFileOnly = false;
            }
            else if (defFI.Exists && mdefFI.Exists)
            {
                registerDefFileOnly = (defFI.LastWriteTime >= mdefFI.LastWriteTime);
            }
            else
            {
                throw new UserReadableFailureException(Locale.Message.Format("Unexpected Solver Input File creation failure: no such file exists in expected location."));
            }

            DataReference solverInputTypeRef = GetFileTypeQuery.InvokeAndWait(context, "CFXSolverInput");
            if (registerDefFileOnly)
            {
                DataReference solverInputFileRef = RegisterFileCommand.InvokeAndWait(context, defFI.FullName, null, solverInputTypeRef);
                AssociateFileWithContainerCommand.InvokeAndWait(context, solverInputFileRef, Container.ContainerReference);
                using (context.ContainerWriteLock(Container.ContainerReference))
                {
                    SolverInputFile = solverInputFileRef;
                }
            }
            else
            {
                DataReference solverInputFileRef = RegisterFileCommand.InvokeAndWait(context, mdefFI.FullName, null, solverInputTypeRef);
                AssociateFileWithContainerCommand.InvokeAndWait(context, solverInputFileRef, Container.ContainerReference);

                // The extended directory is the .mdef path without its extension; for example,
                // "dir/case.mdef" gives "dir/case". Every file registered from it is associated
                // with this container.
                String extendedRefDir = System.IO.Path.Combine(mdefFI.DirectoryName, System.IO.Path.GetFileNameWithoutExtension(mdefFI.FullName));
                DataReferenceSet extendFiles = new DataReferenceSet();
                if (System.IO.Directory.Exists(extendedRefDir))
                {
                    extendFiles = RegisterDirectoryCommand.InvokeAndWait(context, extendedRefDir, new List<string>());
                    foreach (var fileRef in extendFiles)
                    {
                        AssociateFileWithContainerCommand.InvokeAndWait(context, fileRef, Container.ContainerReference);
                    }
                }
                using (context.ContainerWriteLock(Container.ContainerReference))
                {
                    SolverInputFile = solverInputFileRef;
                    SolverInputExtendedFiles = extendFiles;
                }
            }

            using (context.ContainerWriteLock(Container.ContainerReference))
            {
                // The upstream time captured at the start is stored, not the time at the end, so
                // an upstream change during generation still makes the next call regenerate.
                DEFFileTimeStamp = upstreamLastUpdateTime;
            }
            return SolverInputFile;
        }

        /// <summary>
        /// Swaps the case file's extension for ".def", so ".../Setup.cfx" gives ".../Setup.def".
        /// With no case file, or an empty location, the computed non-unique case name is used
        /// instead.
        /// </summary>
        public string generateIntermediateDefFileName(IFullContext context)
        {
            string caseFileName = "";
            if (null != CaseFile)
            {
                String path;
                using (context.ContainerReadLock(CaseFile.Container))
                {
                    path = (string)context.Project.GetProperty(CaseFile, "Location");
                }
                caseFileName = System.IO.Path.ChangeExtension(path, ".def");
            }
            if (string.IsNullOrEmpty(caseFileName))
            {
                caseFileName = System.IO.Path.ChangeExtension(calculateCaseFileName(context, false), ".def");
            }

            return caseFileName;
        }
        public override void SaveAllData(IFullContext context)
        {
            // DataLoadingComplete is set at the end of LoadEditorData, so no save is attempted
            // while a session is still loading.
            if (EditorOpen() && Proxy.DataLoadingComplete) // Force a save if the editor is open.
            {
                SaveCase(context);
            }
            base.SaveAllData(context);
        }
        internal override void SignalEditorChange(IFullContext context)
        {
            // Both signals are raised for any change made in the editor.
            IssueSignalModified(context, false);
            IssueSignalOutputsGenerated(context, false);
        }
        public override IEnumerable<string> DuplicateFileProperties
        {
            // These two property names list the file references handled when the cell is
            // duplicated.
            get { return new string[] { "CaseFile", "CachedMELMEDEXInputFile" }; }
        }

        /// <summary>
        /// After the base copy, the copy drops the source's solver input reference. It also drops
        /// every external file map entry whose key contains the run definition solver input path,
        /// so the copy does not point at the source's solver input.
        /// </summary>
        public override void CopyInternals(IFullContext context, ICustomDuplicate source, Dictionary<DataContainerReference, DataContainerReference> upstreamContainerMap, string systemID)
        {
            base.CopyInternals(context, source, upstreamContainerMap, systemID);
            this.SolverInputFile = null;

            Dictionary<string, DataReference> oldExtMap = ExternalFileMap;
            ExternalFileMap = new Dictionary<string, DataReference>();
            foreach (KeyValuePair<string, DataReference> kvPair in oldExtMap)
            {
                if (!kvPair.Key.Contains("/SIMULATION CONTROL/EXECUTION CONTROL/RUN DEFINITION/Solver Input File"))
                {
                    ExternalFileMap[kvPair.Key] = kvPair.Value;
                }
            }
        }

        /// <summary>
        /// A source with no case file was never configured, so the copy is marked as needing
        /// configuration.
        /// </summary>
        public override void PostDuplicate(IFullContext context, DataObjectContainer sourceContainer, Dictionary<DataContainerReference, DataContainerReference> upstreamContainerMap,
            string systemID)
        {
            base.PostDuplicate(context, sourceContainer, upstreamContainerMap, systemID);
            if (CaseFile == null)
            {
                // Out of the box duplication
                using (context.ContainerWriteLock(Container.ContainerReference))
                {
                    State = Melmedex.ProjectSchematic.State.ConfigurationNeeded;
                }
            }
        }

        protected override bool CanSignalOutputsGeneratedAfterDuplicate(IFullContext context)
        {
            // We *must* return true here because the act of editing the copied
            // CFX undefines the outputs of this component *even if* no changes
            // are made to physics. Therefore return true and the outputs will
            // cause the downstream component to be erased from the user's
            // workstation, even if the system was up-to-date *before* the duplication
            // event occurs.
            return true;
        }
        #endregion

        /// <summary>
        /// Imports an external case into an empty cell. It is refused while an editor is open or a
        /// case file is registered, and the source must exist. The case is saved under a unique
        /// ".cfx" name in the cell directory, then meshes, parameters and signals are updated, the
        /// case is saved again, and the solver input is written. The proxy is always returned in
        /// finally.
        /// </summary>
        public void ImportSetup(IFullContext context, String file)
        {
            if (EditorOpen() || CaseFile != null)
            {
                UserReadableFailureException ex = new UserReadableFailureException(Locale.Message.Format("Cannot import: data already exists."));
                ex.SetDataContainerReference(Container.ContainerReference);
                throw ex;
            }
            System.IO.FileInfo fi = new System.IO.FileInfo(file);
            if (false == fi.Exists)
            {
                UserReadableFailureException ex = new UserReadableFailureException(Locale.Message.Format("Cannot import, file doesn't exist: {0}", file));
                ex.SetDataContainerReference(Container.ContainerReference);
                throw ex;
            }
            String caseFilePath = FileNameUtils.UserFileNameFromItem(GetCellDirectory(context),
                System.IO.Path.GetFileNameWithoutExtension(file), ".cfx", true);
            context.ProgressMonitor.TaskDetails = Locale.Message.Format("Backing up files");
            BackupFiles(context);
            Dictionary<string, object> progressLabels = new Dictionary<string, object>();
            context.ProgressMonitor.UpdateTask(1, progressLabels);
            try
            {
                // First check to see if this system has a mesh connection
                bool hasMeshConnection;

                using (new AllSignalsFilter(this))
                {
                    hasMeshConnection = HasUpstreamMeshConnection(context);
                    // A "nogui" proxy is launched with a callback context, and journalling is set
                    // to the root context.
                    Proxy = (CFXPreProxy)AppManager.GetProxy(ProxyName, "nogui", this, context.CreateCallbackContext());
                    this.Proxy.JournalContext = context.RootContext;
                    context.ProgressMonitor.TaskDetails = Locale.Message.Format("Open the file");
                    ((CFXPreProxy)Proxy).ImportSetupFile(context, file);
                    context.ProgressMonitor.UpdateTask(1, progressLabels);
                    // Cleared after the import so the forced save below writes the imported state
                    // as the baseline.
                    DataChanged = false;

                    context.ProgressMonitor.TaskDetails = Locale.Message.Format("Save the file");
                    SaveCase(context, caseFilePath, true);
                    context.ProgressMonitor.UpdateTask(1, progressLabels);

                    bool caseExists = false;
                    if (null != CaseFile)
                    {
                        using (context.ContainerReadLock(CaseFile.Container))
                        {
                            caseExists = (bool)context.Project.GetProperty(CaseFile, "Exists");
                        }
                    }
                    // When no case file is registered or it is missing on disk, the import is
                    // treated as invalid. Any registration is removed, the cell is set back to
                    // needing configuration, and a user-readable failure is thrown.
                    if (!caseExists)
                    {
                        if (null != CaseFile)
                        {
                            UnregisterFileCommand.InvokeAndWait(context, CaseFile, false, false);
                            using (context.ContainerWriteLock(Container.ContainerReference))
                            {
                                CaseFile = null;
                            }
                        }
                        // Import failed for some other reason...
                        using (context.ContainerWriteLock(Container.ContainerReference))
                        {
                            State = Melmedex.ProjectSchematic.State.ConfigurationNeeded;
                        }
                        throw new UserReadableFailureException(Locale.Message.Format("Import Setup File failed. Source file does not appear to be a valid CFX Case file: {0}", file))
                            .SetDataContainerReference(Container.ContainerReference);
                    }

                    // All input types of the physics template are marked as internally provided
                    // before the upstream meshes are checked.
                    SetInternallyProvidedDataCommand.InvokeAndWait(context, Container.ContainerReference,
                    ParseRequiredInputs.GetAllInputTypes(context, "CFXPhysicsTemplate"), false);

                    var b = UpdatePreMeshes(context);
                    // hasMeshConnection was read before the import, so a Refreshed signal is
                    // raised whenever mesh sources exist, even if no mesh data was pushed.
                    if (b || hasMeshConnection)
                    {
                        IssueSignalRefreshed(context, true);
                    }

                    UpdateParamValues(context);
                    IssueSignalModified(context, true);
                    IssueSignalOutputsGenerated(context, true);

                    SaveCase(context, caseFilePath, true);

                    context.ProgressMonitor.TaskDetails = Locale.Message.Format("Write solver input file");
                    GetSolverInputFile(context);
                    context.ProgressMonitor.UpdateTask(1, progressLabels);
                }
            }
            finally
            {
                if (Proxy != null)
                {
                    AppManager.ReturnProxy(Proxy);
                    Proxy = null;
                }
            }
        }

        /// <summary>
        /// Lists each link key's name and, for mesh links, the mesh ID; other links show nothing
        /// after the arrow. Base status text is appended at the end.
        /// </summary>
        public override string DevStatus(IQueryContext context)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("CFXPhysics status for {0}\n", Name);
            sb.AppendLine("  Mesh ID information:");
            foreach (KeyValuePair<DataReference, DataReference> entry in DataLinks)
            {
                DataLink link = this.Container.GetDataObject(entry.Value) as DataLink;
                sb.AppendFormat("  {0} -> ", entry.Key.Name);
                if (link != null)
                {
                    if (link is CFXMeshDataLink)
                    {
                        sb.AppendFormat("{0}", ((CFXMeshDataLink)link).ID);
                    }
                }
                sb.Append("\n");
            }
            sb.AppendLine("Done.");
            sb.Append(base.DevStatus(context));
            return sb.ToString();
        }

        /// <summary>
        /// This directory name is used in the case, .def and ds.dat paths built above.
        /// </summary>
        public override string GetAddinDirectory()
        {
            return "CFX";
        }
        /// <summary>
        /// The links are re-synced after the base applies the new sources, so DataLinks matches
        /// them immediately; the matching session changes wait for UpdatePreMeshes.
        /// </summary>
        public override void SetDataSources(IFullContext context, System.Collections.Generic.Dictionary<string, List<DataContainerReference>> sources)
        {
            base.SetDataSources(context, sources);
            CheckUpstreamMeshes(context);
        }

        /// <summary>
        /// Compares the current upstream sources with DataLinks. Sources without a link go into
        /// refsMissing, and links whose source is gone go into linksToRelease. Released links queue
        /// their removal, and new links are created and connected. Links for sources still present
        /// are left untouched.
        /// </summary>
        public void CheckUpstreamMeshes(IFullContext context)
        {
            // Delete/new ref connections will occur in repsonse to SetDataSources
            Dictionary<DataReference, string> refsFound = GetUpstreamMeshConnections(context, ParseRequiredInputs.GetAllInputTypes(context, "CFXPhysicsTemplate"));
            Dictionary<DataReference, string> refsMissing = new Dictionary<DataReference, string>();
            Set<DataReference> refsPresent = new Set<DataReference>();
            Dictionary<DataReference, DataReference> linksToRelease = new Dictionary<DataReference, DataReference>();
            // The comparison runs under one read lock so both collections are read in a consistent
            // state.
            using (context.ContainerReadLock(Container.ContainerReference))
            {
                foreach (KeyValuePair<DataReference, string> entry in refsFound)
                {
                    if (!DataLinks.ContainsKey(entry.Key))
                    {
                        refsMissing.Add(entry.Key, entry.Value);
                    }
                    else
                    {
                        refsPresent.Add(entry.Key);
                    }
                }
                foreach (KeyValuePair<DataReference, DataReference> entry in DataLinks)
                {
                    if (!refsPresent.Contains(entry.Key))
                    {
                        linksToRelease.Add(entry.Key, entry.Value);
                    }
                }
            }

            foreach (KeyValuePair<DataReference, DataReference> linkPair in linksToRelease)
            {
                System.Console.WriteLine(Name + ": Releasing Mesh Link to " + linkPair.Key.Name);
                DataLink dataLink;
                // The link is removed from DataLinks, and its removal is queued, under the write
                // lock. ReleaseDataConnection then runs outside the lock before the object is
                // deleted.
                using (context.ContainerWriteLock(Container.ContainerReference))
                {
                    DataLinks.Remove(linkPair.Key);
                    dataLink = context.Project.Bind<DataLink>(linkPair.Value);
                    if (dataLink is MELMEDEXInputDataLink)
                    {
                        MELMEDEXInputPendingDelete = true;
                    }
                    else if (dataLink is CFXMeshDataLink)
                    {
                        // Only record the data link if it previously received data. If data never arrives
                        // we do not have an ID and therefore do not need to delete the mesh from CFXPre.
                        if (dataLink.RefreshTimestamp != 0)
                        {
                            _deletedMeshIDs.Add(((CFXMeshDataLink)dataLink).ID);
                        }
                    }
                    else
                    {
                        throw new System.InvalidOperationException("Unexpected DataLink type " + dataLink.GetType().ToString());
                    }
                }
                dataLink.ReleaseDataConnection(context);
                using (context.ContainerWriteLock(Container.ContainerReference))
                {
                    Container.DeleteDataObject(dataLink);
                }
            }
            foreach (KeyValuePair<DataReference, string> refPair in refsMissing)
            {
                // Add the actual new links.
                if (string.Equals(refPair.Value, "MechanicalSetup"))
                {
                    System.Console.WriteLine(Name + ": Acquiring MELMEDEX Input Link to " + refPair.Key.Name);
                    MELMEDEXInputDataLink link;
                    using (context.ContainerWriteLock(Container.ContainerReference))
                    {
                        link = new MELMEDEXInputDataLink(refPair.Key.Name, this.Container, refPair.Key);
                        this.DataLinks.Add(refPair.Key, link.GetDataReference());
                    }
                    link.AcquireDataConnection(context);
                }
                else
                {
                    System.Console.WriteLine(Name + ": Acquiring Mesh Link to " + refPair.Key.Name);
                    CFXMeshDataLink link;
                    int nextId;
                    using (context.ContainerWriteLock(Container.ContainerReference))
                    {
                        // The ID is taken and incremented under the write lock; for example, with
                        // _nextMeshID at 4 the new link gets 4 and the counter becomes 5.
                        nextId = _nextMeshID++;
                        link = new CFXMeshDataLink(refPair.Key.Name, this.Container, refPair.Key, refPair.Value, nextId);
                        this.DataLinks.Add(refPair.Key, link.GetDataReference());
                    }
                    // The connection is acquired after the write lock is released. The link is
                    // already in DataLinks, so the next UpdatePreMeshes sees it as stale until
                    // data arrives.
                    link.AcquireDataConnection(context);
                }
            }
        }


        /// <summary>
        /// Every link's data connection is released before DataLinks is cleared and the base
        /// deletion runs.
        /// </summary>
        internal override void PrepareForDeletion(IFullContext context)
        {
            // Turn off APP-handled parameter signaling before deleting the container.
            // Defect 67692. Signals to meshing were being acted on during deletion.
            foreach (DataReference linkRef in DataLinks.Values)
            {
                DataLink link = null;
                using (context.ContainerReadLock(linkRef.Container))
                {
                    link = context.Project.Bind<DataLink>(linkRef);
                }
                link.ReleaseDataConnection(context);
            }
            using (context.ContainerWriteLock(Container.ContainerReference))
            {
                DataLinks.Clear();
            }

            base.PrepareForDeletion(context);        
        }

        /// <summary>
        /// The timestamp is reset as well, so the solver input is regenerated on the next request.
        /// </summary>
        public override void RemoveOutputs(IFullContext context)
        {
            UnregisterSolverInputFiles(context, true);
            base.RemoveOutputs(context);
        }

        /// <summary>
        /// Backs up files, then resets the coupling data providers and persisted coupling data
        /// under the write lock. The case file, repository file and cached input copy are then
        /// unregistered outside the lock, and old coupling participants are removed before the base
        /// reset.
        /// </summary>
        public override void ResetData(IFullContext context)
        {
            BackupFiles(context);
            DataReference caseFileRef = null;
            using (context.ContainerWriteLock(Container.ContainerReference))
            {
                caseFileRef = CaseFile;
                // Reset all the DataTransferProviders.
                foreach (Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.SystemCouplingDataTransferProvider.SystemCouplingSetupDataTransferProvider datatransferProvider
                    in this.Container.GetDataObjectsByType<Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.SystemCouplingDataTransferProvider.SystemCouplingSetupDataTransferProvider>())
                {
                    datatransferProvider.TransferDataObject = null;
                    datatransferProvider.Reset();
                }
                foreach (PersistedSystemCouplingData persistedSCDATA in this.Container.GetDataObjectsByType<PersistedSystemCouplingData>())
                {
                    persistedSCDATA.Reset();
                }
            }
            if (null != caseFileRef)
            {
                UnregisterFileCommand.InvokeAndWait(context, caseFileRef, true, true);
                using (context.ContainerWriteLock(Container.ContainerReference))
                {
                    CaseFile = null;
                }
            }
            if (null != RepositoryFile)
            {
                UnregisterFileCommand.InvokeAndWait(RepositoryFile, true, false);
            }
            UnregisterCachedMELMEDEXInputFile(context);
            SystemCouplingParticipantHelper.RemoveOldCouplingParticipants(context, Container.ContainerReference);
            base.ResetData(context);
        }
        public override string HelpIDPrefix
        {
            get { return "CFX_Setup"; }
        }

        /// <summary>
        /// A non-empty status summary appends "_err" to the base ID; for example, "X" becomes
        /// "X_err". Otherwise the base class decides.
        /// </summary>
        public override string GetQuickhelpMessage(State fwState, string helpIDBase)
        {
            if (!string.IsNullOrEmpty(this.PhysicsStatusSummary))
            {
                return helpIDBase + "_err";
            }
            else
            {
                return base.GetQuickhelpMessage(fwState, helpIDBase);
            }
        }
        private void UnregisterCachedMELMEDEXInputFile(IFullContext context)
        {
            if (null != CachedMELMEDEXInputFile)
            {
                UnregisterFileCommand.InvokeAndWait(context, CachedMELMEDEXInputFile, true, true);
                using (context.ContainerWriteLock(Container.ContainerReference))
                {
                    CachedMELMEDEXInputFile = null;
                }
            }
        }

        /// <summary>
        /// The references are detached under the write lock, and UnregisterFileCommand then runs
        /// for each one outside it, so the slow unregistration never holds the container lock.
        /// </summary>
        private void UnregisterSolverInputFiles(IFullContext context, bool resetTimestamp)
        {
            DataReference solverInputFile = null;
            DataReferenceSet solverInputExtendedFiles = null;
            using (context.ContainerWriteLock(Container.ContainerReference))
            {
                solverInputFile = SolverInputFile;
                solverInputExtendedFiles = SolverInputExtendedFiles;
                SolverInputFile = null;
                SolverInputExtendedFiles = new DataReferenceSet();
                if (resetTimestamp)
                {
                    DEFFileTimeStamp = 0;
                }
            }
            if (null != solverInputFile)
            {
                UnregisterFileCommand.InvokeAndWait(context, solverInputFile, true, true);
            }
            if (solverInputExtendedFiles != null)
            {
                foreach (var extendedRef in solverInputExtendedFiles)
                {
                    UnregisterFileCommand.InvokeAndWait(context, extendedRef, true, true);
                }
            }
        }
        /// <summary>
        /// Backs up the container's associated files and then the unassociated ones.
        /// </summary>
        public override void BackupFiles(IFullContext context)
        {
            this.BackupFilesForContainer(context);
            this.BackupUnassociatedFiles(context);
        }

        /// <summary>
        /// Marks the physics template inputs as internally provided, first synchronously and then
        /// asynchronously when the framework is busy. Any failure message is shown as a warning
        /// instead of being thrown. A Refreshed signal follows when no upstream mesh connection
        /// remains.
        /// </summary>
        internal void ClearUpstreamCells(IFullContext context)
        {
            string errMessage = "";
            try
            {
                context.InvokeOperation("SetInternallyProvidedData",
                    () => SetInternallyProvidedDataCommand.InvokeAndWait(context, Container.ContainerReference,
                        ParseRequiredInputs.GetAllInputTypes(context, "CFXPhysicsTemplate"), false));
            }
            catch (FrameworkBusyException)
            {
                try
                {
                    context.InvokeOperationAsync("SetInternallyProvidedData",
                        () => SetInternallyProvidedDataCommand.InvokeAndWait(context, Container.ContainerReference,
                            ParseRequiredInputs.GetAllInputTypes(context, "CFXPhysicsTemplate"), false));
                }
                catch (CommandFailedException eg)
                {
                    errMessage = eg.Message;
                }
                catch (System.ApplicationException io)
                {
                    errMessage = io.Message;
                }
                catch (ApplicationBusyException eg)
                {
                    errMessage = eg.Message;
                }
                catch (System.Exception io)
                {
                    errMessage = io.Message;
                }
            }
            catch (CommandFailedException eg)
            {
                errMessage = eg.Message;
            }
            catch (System.ApplicationException io)
            {
                errMessage = io.Message;
            }
            catch (ApplicationBusyException eg)
            {
                errMessage = eg.Message;
            }
            catch (System.Exception io)
            {
                errMessage = io.Message;
            }

            if (errMessage.Length > 0)
            {
                ErrorMessage.showMessage(context, MessageType.Warning, "ClearUpstreamCells",
                    Locale.Message.Format("An error occurred while {0} was removing unused upstream components.", Name), errMessage);
            }

            if (!HasUpstreamMeshConnection(context))
            {
                IssueSignalRefreshed(context, false);
            }
        }
        public override bool RegisterExternalFileFromXml(string fileXML)
        {
            // The outputs-generated signal is raised only when the base actually registered a
            // file.
            bool performedRegistration = base.RegisterExternalFileFromXml(fileXML);
            if (performedRegistration)
            {
                IssueSignalOutputsGenerated(CurrentContext.AsWriteContext, false);
            }
            return performedRegistration;
        }

        /// <summary>
        /// True when at least one upstream source of a physics template input type exists, after
        /// the assembly filtering in GetUpstreamMeshConnections.
        /// </summary>
        private bool HasUpstreamMeshConnection(IFullContext context)
        {
            return GetUpstreamMeshConnections(context, ParseRequiredInputs.GetAllInputTypes(context, "CFXPhysicsTemplate")).Count > 0;
        }

        /// <summary>
        /// Maps each upstream source reference to a link type. "SimulationGeneratedMesh" sources
        /// are reported as "CMDBMesh", except those whose BaseName is
        /// "MeshingAssemblyTransferType", which are skipped. Other types are kept as given. A
        /// reference returned under two types makes Dictionary.Add throw.
        /// </summary>
        private Dictionary<DataReference, string> GetUpstreamMeshConnections(IProtectedContext context, IEnumerable<string> upstreamDataTransferTypes)
        {
            Dictionary<DataReference, string> upstreamMeshConnectionInfo = new Dictionary<DataReference, string>();

            foreach (string type in upstreamDataTransferTypes)
            {
                foreach (DataReference dataReference in GetSourceReferences(type, context))
                {
                    if (type == "SimulationGeneratedMesh")
                    {
                        if (!(dataReference.BaseName == "MeshingAssemblyTransferType"))
                        {
                            upstreamMeshConnectionInfo.Add(dataReference, "CMDBMesh");
                        }
                    }
                    else
                    {
                        upstreamMeshConnectionInfo.Add(dataReference, type);
                    }
                }
            }
            return upstreamMeshConnectionInfo;
        }
    }
}
