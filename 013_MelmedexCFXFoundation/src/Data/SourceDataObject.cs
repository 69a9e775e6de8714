using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Linq;


using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.FileManagement.Queries;
using Melmedex.CFX.Foundation.Events;
using Melmedex.CFX.Foundation.Utils;
using Melmedex.ParameterManager;
using Melmedex.ProjectSchematic;

using Melmedex.Utilities;
using Melmedex.Utilities.Collections;

using Melmedex.ParameterManager.Commands;
using Melmedex.CFX.Foundation.Commands;
using Melmedex.ProjectSchematic.Queries;

using Melmedex.CFX.Foundation.DataTransfer;
using Melmedex.ParameterManager.Queries;


namespace Melmedex.CFX.Foundation.Data
{
    /// <summary>
    /// Allows a model that can accept other data as input to
    /// be defined.
    /// </summary>
    public abstract class SourceDataObject : DataObject, ISignalFilterUser, ICustomDuplicate, ICustomShutdown
    {
      /// <summary>
      ///  definitions of external data sources for data referencing
      /// </summary>
      private Dictionary<string, List<DataContainerReference>> _dataSources = null;

      /// <summary>
      /// The state describing the results of this data object.
      /// </summary>
      private State _state;

      /// <summary>
      /// Whether or not this data object should forcibly refresh because
      /// a dependency the state of this data object relies upon had an
      /// unsaved change.
      /// </summary>
      private bool _forceRefresh = false;

      [SpecAttribute(Exposure = ExposureLevel.Advanced, Usage = SpecUsage.Input)]
      public Dictionary<DataReference, DataReference> DataLinks;

      /// <summary>
      /// Trigger refresh next refresh if data has modifications that are not saved to disk
      /// </summary>
      private bool _dataChanged = false;

      /// <summary>
      /// Whether or not this data object should trigger Refresh Required
      /// because an upstream component was removed.
      /// </summary>
      [SpecAttribute(Exposure=ExposureLevel.Advanced, Usage=SpecUsage.Input, Default = false)]
      public bool UpstreamContainersRemovedSinceRefresh;

      /// <summary>
      /// Some data has been refreshed, but not saved, that would otherwise
      /// trigger a refresh on subsequent saves.
      /// </summary>
      protected bool _unsavedRefreshedData = false;

        /// <summary>
        /// Return the directory of the assembly containing the derived model.
        /// </summary>
        public abstract string GetAddinDirectory();

        /// <summary>
        /// Return just the Assembly and Class name of the SourceDataObject.
        /// This is used by help dispatch code.
        /// </summary>
        public abstract string HelpIDPrefix { get; }

        #region data members

        [SpecAttribute(Exposure = ExposureLevel.Advanced, IsPersistent = true, Usage = SpecUsage.Input)]
        public Melmedex.ProjectSchematic.State State
        {
            get { return _state; }
            set { _state = value; }
        }
        
        [SpecAttribute(Exposure = ExposureLevel.Advanced, IsPersistent = true, Usage = SpecUsage.Input)]
        public bool ForceRefresh
        {
            get { return _forceRefresh; }
            set { _forceRefresh = value; }
        }

      /// <summary>
      /// Called if there were changes to the data that were
      /// not saved, which means the next Save should ask for
      /// a Refresh.
      /// </summary>
        public bool DataChanged
        {
            get { return _dataChanged; }
            set { _dataChanged = value; }
        }

       /// <summary>
       ///  Editor Lifetime observers store here
       /// </summary>
        List<ISourceDataLifetimeObserver> _editorLifetimeObservers = new List<ISourceDataLifetimeObserver>();

       /// <summary>
       /// List of filters that can be applied by observers that don't want a
       /// signal for an update/refresh/output.
       /// </summary>
       protected List<ISignalFilter> _filterList = new List<ISignalFilter>();

       /// <summary>
       /// A lock for the filter list.
       /// </summary>
       private object _filterListLock = new object();

        #endregion

      /// <summary>
      /// Constructor that takes a name and DataObjectContainer to work on.
      /// </summary>
      /// <param name="baseName"></param>
      /// <param name="container"></param>
      public SourceDataObject(string baseName, DataObjectContainer container) :
            base(baseName, container)
        {
            // New objects start as NeedsVerify until a real state is signalled.
            State = State.NeedsVerify;
        }

      /// <summary>
      /// Associate data sources represented by the project schematic with our internal data, as controlled by
      /// decisions made in the shared data model in the Workbench environment.
      /// </summary>
      /// <param name="sources"></param>
        public void SetDataSources(IFullContext context, SourceContainerDictionary sources)
        {
            // The dictionary is copied so later key changes in the caller's collection do not
            // reach this object, but the inner lists are the same instances and stay shared.
            SetDataSources(context, new Dictionary<string,List<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference>>(sources));
        }

        public virtual void SetDataSources(IFullContext context, Dictionary<string, List<DataContainerReference>> sources)
        {
            // remember the source
            _dataSources = sources;
        }

        public List<DataReference> GetSourceReferences(string entityType, IProtectedContext context)
        {
            List<DataReference> refs = new List<DataReference>();

            // loop through our data sources, get each list of containerreferences
            if (_dataSources != null)
            {
                if (_dataSources.ContainsKey(entityType))
                {
                    foreach (DataContainerReference containerRef in _dataSources[entityType])
                    {
                        // The own container is skipped so an object listed as its own source does
                        // not feed its own data back as upstream input.
                        if (containerRef != Container.ContainerReference)
                        {
                            // Each upstream container is read under its own read lock, taken one
                            // at a time rather than all at once.
                            using (context.ContainerReadLock(containerRef))
                            {
                                foreach (DataReference item in context.Project.GetDataReferencesByType(containerRef, entityType))
                                {
                                    refs.Add(item);
                                }
                            }
                        }
                    }
                }
            }

            return refs;
        }

        public List<DataContainerReference> GetUpstreamDataContainerReferences(string p_entity)
        {
            if (_dataSources != null)
            {
                if (_dataSources.ContainsKey(p_entity))
                {
                    // Returns the stored list itself, so a caller that adds or removes items
                    // changes this object's sources. An unknown entity or unset sources gives a
                    // new empty list.
                    return _dataSources[p_entity];
                }
            }
            return new List<DataContainerReference>();
        }

      public virtual void PopulateProviders(IProtectedContext context)
      {

      }

      /// <summary>
      /// Test to see if the editor for this SourceDataObject is open 
      /// </summary>
      /// <returns></returns>
      public virtual bool EditorOpen()
      {
          return false;
      }

      /// <summary>
      /// store coordinates if editor is shut down
      /// column separated list of left, top, height, width
      /// </summary>
      /// <param name="coords"></param>
      public virtual void SetEditorCoordinates(string coords)
      {
          return;
      }

      /// <summary>
      /// Assign a system name to our data object as it is just getting created. The combination of 
      /// this name and the addin directory of the derived class can be used to query the location of
      /// this data object in a file manager associated path.
      /// </summary>
      /// <param name="systemName"></param>
      public virtual void SetEditorSystemName(string systemName)
      {
          return;
      }

      #region ICustomDuplicate Members

      public virtual IEnumerable<string> DuplicateFileProperties
      {
          get { return new string[] { }; }
      }

      public virtual void CopyInternals(IFullContext context, ICustomDuplicate source, Dictionary<DataContainerReference, DataContainerReference> upstreamContainerMap, string systemID)
      {
          // Each listed property that holds a file reference gets its own copy in this system's
          // addin directory, and the property is repointed at the copy.
          foreach (string propertyName in DuplicateFileProperties)
          {
              DataReference fileReference = GetProperty(propertyName) as DataReference;
              if (fileReference != null)
              {
                  string filePath;
                  DataReference fileType;

                  // Location and FileType are read under the file container's read lock, then used
                  // after the lock is released.
                  using (context.ContainerReadLock(fileReference.Container))
                  {
                      filePath = (string)context.Project.GetProperty(fileReference, "Location");
                      fileType = (DataReference)context.Project.GetProperty(fileReference, "FileType");
                  }

                  FileInfo userFile = new FileInfo(filePath);
                  string fileBaseName = Path.GetFileNameWithoutExtension(filePath);

                  string targetDir = context.Project.FileManager.GetActiveAddinDirectoryPath(systemID, GetAddinDirectory());
                  string targetFile = FileNameUtils.UserFileNameFromItem(targetDir, fileBaseName, userFile.Extension, true);
                  // The copy is skipped if the source file is absent on disk, but the target path
                  // is still registered and associated, so the property always ends up pointing at
                  // the target name.
                  if (userFile.Exists)
                  {
                      File.Copy(filePath, targetFile);
                  }

                  DataReference targetFileReference = RegisterFileCommand.InvokeAndWait(context,
                      targetFile, null, fileType);

                  // The association is issued asynchronously, so it may not be complete when
                  // SetProperty runs on the next line.
                  AssociateFileWithContainerCommand.InvokeAsync(context, targetFileReference,
                      Container.ContainerReference);

                  SetProperty(propertyName, targetFileReference);
              }
          }
      }

      public virtual void PostDuplicate(IFullContext context, DataObjectContainer sourceContainer, Dictionary<DataContainerReference, DataContainerReference> upstreamContainerMap, string systemID)
      {
          // DataLinks must be non-null here, or the foreach throws. Each value names a DataLink
          // object expected to have been duplicated into this container along with the object.
          foreach (KeyValuePair<DataReference, DataReference> dlink in DataLinks)
          {
              DataLink dataLink;

              using (context.ContainerReadLock(Container.ContainerReference))
              {
                  dataLink = Container.GetDataObject(dlink.Value) as DataLink;
              }

              // A missing duplicated link is treated as fatal, since leaving it unconnected would
              // silently detach this object from its upstream data.
              if (dataLink == null)
              {
                  throw new ApplicationException("Could not find duplicated DataLink " + dlink.Value + " in container " + Container.Name);
              }

              // The copied connection still points at the source system's data, so it is reset
              // before a fresh connection is acquired for the new container.
              dataLink.ResetConnection(context);
              dataLink.AcquireDataConnection(context);
          }

          // Get the state of the project schematic component
          ComponentState containerState = FoundationAddin.GetCellStateForContainer(context, sourceContainer.ContainerReference);

          // Update our state so that it's accurate                    
            if (CanSignalRefreshedAfterDuplicate(context) && ((containerState.State == State.Up2Date) ||
                                                              (containerState.State == State.Plan) ||
                                                              (containerState.State == State.ReadyToGenerate) ||
                                                              (containerState.State == State.ReadyToRefresh) ||
                                                              (containerState.State == State.NeedsVerify)))
              {
                  {
                      // Forced, so registered filters cannot suppress the refresh that brings the
                      // duplicate in line with its source.
                      IssueSignalRefreshed(context, true);
                  }
            }

            // Outputs are signalled only from Up2Date or Plan and only if a subclass enables it;
            // the default below returns false.
            if (CanSignalOutputsGeneratedAfterDuplicate(context) && ((containerState.State == State.Up2Date) ||
                                                                    (containerState.State == State.Plan)))
            {
                    IssueSignalOutputsGenerated(context, true);
            }
      }

        protected virtual bool CanSignalRefreshedAfterDuplicate(IFullContext context)
        {
            return true;
        }

      protected virtual bool CanSignalOutputsGeneratedAfterDuplicate(IFullContext context)
      {
        return false;
      }

      #endregion

        private static string _dataSourceReferenceKey = "DataSource";
        private static string _entityTypeReferenceKey = "EntityType";

        public override void AugmentPersistedData(IDictionary<string, object> dataPairs, IProtectedContext context)
        {
            base.AugmentPersistedData(dataPairs, context);

            //DataSource1=Bodies
            //EntityType1=Mesh

            int count = 1;
            if (_dataSources != null)
            {
                foreach (KeyValuePair<string, List<DataContainerReference>> kvp in _dataSources)
                {
                    foreach (DataContainerReference data in kvp.Value)
                    {
                        string key1 = _dataSourceReferenceKey + count.ToString();
                        string key2 = _entityTypeReferenceKey + count.ToString();

                        // store the dataContainerRef
                        dataPairs[key1] = data.Name;

                        // store the DataReference type
                        if (!dataPairs.ContainsKey(key2))
                        {
                            dataPairs.Add(key2, kvp.Key);
                        }
                        else
                        {
                            dataPairs[key2] = kvp.Key;
                        }
                        count = count + 1;
                    }
                }
            }
        }


        public override void ProcessAugmentedPersistedData(ReadOnlyDictionary<string, object> dataPairs, IProtectedContext context)
        {
            base.ProcessAugmentedPersistedData(dataPairs, context);

            IEnumerable<DataContainerReference> list = context.Project.GetContainers();


            if (_dataSources == null)
            {
                _dataSources = new Dictionary<string, List<DataContainerReference>>();
            }

            foreach (KeyValuePair<string, object> kvp in dataPairs)
            {
                // Persisted pairs look like "DataSource1"="Bodies" with "EntityType1"="Mesh"; the
                // numeric suffix is what ties the two keys together, and other keys are ignored.
                if (kvp.Key.StartsWith(_dataSourceReferenceKey) == true)
                {
                    DataContainerReference dataContainerRef = null;

                    // Convert.ToInt32 throws a FormatException if any key starting with
                    // "DataSource" is followed by something other than an integer, which aborts
                    // the whole restore.
                    int count = Convert.ToInt32(kvp.Key.Substring(_dataSourceReferenceKey.Length));

                    string key2 = _entityTypeReferenceKey + kvp.Key.Substring(_dataSourceReferenceKey.Length);
                    string entityName = (string)dataPairs[key2];

                    // Older entity type names are mapped to their current names so projects saved
                    // with the old names still resolve to the same source lists.
                    if (entityName == "SimulationSetupData")
                    {
                        entityName = "MechanicalSetup";
                    }
                    else if(entityName == "CFXSolutionData")
                    {
                        entityName = "CFXSolution";
                    }

                    // now get the DataReference

                    // first the name
                    if (dataPairs.ContainsKey(key2))
                    {
                        // Containers are matched by name only, taking the first match; a saved
                        // name with no container in the project is dropped without an error.
                        foreach (DataContainerReference item in list)
                        {
                            if (item.Name == (string)kvp.Value)
                            {
                                dataContainerRef = item;
                                break;
                            }
                        }

                        if (dataContainerRef != null)
                        {
                            // Entries are appended to whatever _dataSources already holds, so
                            // restoring on top of existing sources adds to them rather than
                            // replacing them.
                            if (_dataSources.ContainsKey(entityName))
                            {
                                _dataSources[entityName].Add(dataContainerRef);
                            }
                            else
                            {
                                List<DataContainerReference> list2 = new List<DataContainerReference>();
                                list2.Add(dataContainerRef);
                                _dataSources[entityName] = list2;
                            }
                        }
                    }

                }

            }
        }

      /// <summary>
      /// This should detail the current state for the system
      /// using methods on the DataObjectBase like Modify, etc.
      /// </summary>
        public virtual void SignalState(IFullContext context) { }

      /// <summary>
      /// Called so that any data model data can be saved to the CDB at
      /// certain points of execution, like on demand.
      /// </summary>
        public virtual void SaveAllData(IFullContext context) { }

        /// <summary>
        /// Called before a call to SignalState to see if any data is in
        /// a pending state. This means that we don't want to commit right now,
        /// because some expensive operation has to happen that may cancel.
        /// </summary>
        public virtual bool IsPending
        {
            get { return false; }
        }

      public virtual string GetQuickhelpMessage(State fwState, string helpIDBase)
      {
          return null;
      }

        public virtual void BackupFiles(IFullContext context)
        {
            context.Project.FileManager.BackupAddinFiles(GetSystemID(context), GetAddinDirectory());
        }

        /// <summary>
        /// This routine has been implemented to determine if there are files
        /// in the system directory which are not being tracked by the
        /// file management system.  One instance in which this can occur is
        /// if a data link exists and a file is moved into the design point directory.
        /// Since the file was not registered into the file management system through
        /// file management commands, the system can not determine where it belongs.
        /// 
        /// This routine will perform a directory scan for files not registered
        /// in the file management system and backup those unknown / unregistered
        /// files.
        /// </summary>
        /// <param name="context"></param>
        protected void BackupUnassociatedFiles(IFullContext context)
        {
          // Registered files and files on disk are compared through their physical paths, so both
          // sides are normalised the same way before lookup.
          IEnumerable<DataReference> regFiles = GetRegisteredFilesForDirectoryQuery.InvokeAndWait(context, GetCellDirectory(context));

            Dictionary<string, DataReference> dict = new Dictionary<string, DataReference>();
            foreach(DataReference file in regFiles)
            {
                string path = context.Project.FileManager.GetPhysicalFilePath(context, file);
                // Dictionary.Add throws ArgumentException if two registered files resolve to the
                // same physical path.
                dict.Add(path, file);
            }

            // Scans the whole cell directory tree, including subdirectories.
            IEnumerable<string> files = Directory.GetFiles(GetCellDirectory(context), "*", SearchOption.AllDirectories);
            List<string> nonAssociatedFiles = new List<string>();
            foreach (string file in files)
            {
                string path = FileSystem.GetPhysicalFilePath(file);
              bool containerAssociated = false;
                if (dict.ContainsKey(path))
                {
                    DataReference reg = dict[path];
                  List<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> containerAssoc = null;
                  using (context.ContainerReadLock(reg.Container))
                  {
                    containerAssoc = (List<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference>)context.Project.GetProperty(reg, "ContainerAssociations");
                  }

                  // A file that is registered but has no container association is backed up as
                  // well, just like a file that was never registered.
                  if (containerAssoc != null && containerAssoc.Count > 0)
                  {
                    containerAssociated = true;
                  }
                }

                if (!containerAssociated)
                {
                    nonAssociatedFiles.Add(file);
                }
            }

            // Backup is only requested when at least one file qualifies; an empty directory scan
            // does nothing.
            if (nonAssociatedFiles.Count > 0)
            {
                context.Project.FileManager.BackupFiles(nonAssociatedFiles);
            }
        }

      /// <summary>
      /// Backs up all files registered in the FileManagement System associated with the container for this SourceDataObject
      /// </summary>
      /// <param name="context"></param>
        protected void BackupFilesForContainer(IFullContext context)
        {
            DataReferenceSet backupFiles = GetFilesForContainerQuery.InvokeAndWait(context, Container.ContainerReference);
            // Files are backed up but left registered in the file manager, as the comment below
            // requires for later restore.
            if (backupFiles.Count > 0)
            {
                // Backup the files
                context.Project.FileManager.BackupFiles(backupFiles);
            }

            // Don't delete from the file manager -- this will make it impossible to restore the object at a later time due
            // to the design point conflict check
        }

        /// <summary>
        /// Override to remove all outputs because this project schematic cell has been reset.
        /// </summary>
        /// <param name="context"></param>
        /// <remarks>
        /// Typically this would involve deleting objects at the model level (calls to DataObjectContainer.RemoveObject or similar)
        /// </remarks>
        public virtual void RemoveOutputs(IFullContext context)
        {
        }

        /// <summary>
        /// Override to remove all outputs because this project schematic cell has been reset. Implementors overriding this method should
        /// either make a call to the base class (to delete parameter objects) or implement this functionality themselves.
        /// </summary>
        /// <remarks>
        /// Typically this would involve deleting objects at the model level (calls to DataObjectContainer.RemoveObject or similar)
        /// </remarks>
        public virtual void ResetData(IFullContext context)
        {
            DeleteAssociatedParameters(context);
        }

        /// <summary>
        /// This is called after a project schematic cell reset when the model has been cleaned up. By default it does nothing, but sub-classes
        /// can override it as needed.
        /// </summary>
        /// <param name="context"></param>
        public virtual void ResetFinished(IFullContext context)
        {
        }

      /// <summary>
      /// Override to create local copies as necessary
      /// </summary>
      /// <remarks>
      /// This function is used to "wire up" models in a system acquiring data from an upstream system.
      /// For instance, a CFX system referencing a Meshing system must reference the exact same file since
      /// meshing generates the mesh. In this case, the CopyRetainedData will overwrite the value of the
      /// MeshFile property in the target container with that of the system this system is referencing.
      /// The same technique can be used to force a local copy of a file.
      /// 
      /// Since the implementation of duplicate and copy have been merged for 13.0, any backup/restore
      /// of data across dependants will use this function to re-wire dependent systems
      /// (see RollbackDependent and FileRepositoryCustom.Copy). Operations which need to make local copies
      /// of data for an object should override CopyInternals with the same logic as CopyRetainedData.
      /// RetainedData will only be used to define dependent relationships (an added reference in CopyInternal will
      /// have no impact on undo or copy, but will be used in duplicate.)
      /// </remarks>
        public virtual void CopyRetainedData(IFullContext context, SourceDataObject src) { DataLinks = src.DataLinks; SetDataSources(context, src._dataSources); }

      /// <summary>
      /// The DataObjectContainer for this SourceDataObject is named with a combination of the project cell
      /// id under which it was created, and the addin directory structure. This function uses this information
      /// to query the Workbench file management system about the system working area associated with this
      /// data object.
      /// </summary>
      /// <param name="context"></param>
      /// <returns></returns>
        public string GetSystemID(IQueryContext context)
        {
            // The system ID comes from the file manager query, not from the container name.
            return GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(context, Container.ContainerReference);
        }

      /// <summary>
      /// The DataObjectContainer for this SourceDataObject is named with a combination of the project cell
      /// id under which it was created, and the addin directory structure. This function uses this information
      /// to query the Workbench file management system about the system working area associated with this
      /// data object.
      /// 
      /// Use this function when walking files generated by this DataObject. Do not use DataObjectContainer.Name.
      /// </summary>
      /// <param name="context"></param>
      /// <returns></returns>
        public string GetCellDirectory(IQueryContext context)
        {
            // Combines the system ID with the subclass's addin directory; both are needed to find
            // the working area.
            return context.Project.FileManager.GetActiveAddinDirectoryPath(GetSystemID(context), GetAddinDirectory());
        }

      /// <summary>
      /// Override for diagnostic data
      /// </summary>
        public virtual string DevStatus(IQueryContext context) 
        {
            StringBuilder b = new StringBuilder();
            b.AppendFormat("SourceDataObject status for {0}\n", Name);
            b.AppendLine("  Upstream Current Containers and Timestamps:");
            if (_dataSources != null)
            {
                foreach (KeyValuePair<string, List<DataContainerReference>> kvp in _dataSources)
                {
                    b.AppendFormat("    Type: {0}\n", kvp.Key);
                    foreach (DataContainerReference container in kvp.Value)
                    {
                        using (context.ContainerReadLock(container))
                        {
                          b.AppendFormat("      {0} -> LastUpd: {1} LastMod:{2}", container.Name, context.Project.GetLastUpdateTime(container), context.Project.GetLastModificationTime(container));
                        }
                        b.Append("\n");
                    }
                }
            }
            b.AppendFormat("Done.\n");
            return b.ToString();
        }

        public void AttachLifetimeObserver(ISourceDataLifetimeObserver obs)
        {
            _editorLifetimeObservers.Add(obs);
        }

        /// <summary>
        /// Called by CFXDataModelAccess when an object is about to be deleted.
        /// </summary>
        /// <param name="context"></param>
        internal virtual void PrepareForDeletion(IFullContext context)
        {
            System.Console.WriteLine("Delete Handler for " + Name);

            DeleteAssociatedParameters(context);
        }

        /// <summary>
        /// Deletes all associated parameters for this object
        /// </summary>
        /// <param name="context"></param>
        internal void DeleteAssociatedParameters(IFullContext context)
        {
            // Delete Associated Parameters
            List<string> deleteParams = new List<string>();
            using (context.ContainerReadLock(Container.ContainerReference))
            {
                foreach (DataObject item in Container.GetDataObjectsByType("ParameterAdapter"))
                {
                    deleteParams.Add(item.Name);
                }
            }

            foreach (string name in deleteParams)
            {
                try
                {
                    // Exceptions are swallowed so a parameter that fails to delete does not stop
                    // the remaining ones from being removed.
                    Commands.CFXParameterCommands.DeleteCFXParameter(context as IFullContext, Container, name, false);
                }
                catch { }
            }

            // Delete Generic Associated Parameters
            DataReferenceSet paramSet = GetAllParametersForContainerQuery.InvokeAndWait(context,
                Container.ContainerReference);

            foreach(DataReference item in paramSet)
            {
              ParameterizedEntityPropertiesCollection coll = GetParameterizedEntityPropertiesQuery.InvokeAndWait(context,
                item, Container.ContainerReference);

              // Every property binding of the parameter is disassociated before the parameter
              // itself is deleted.
              foreach (KeyValuePair<DataReference, List<string>> kvp in coll)
              {
                foreach (string propertyName in kvp.Value)
                {
                  DisassociateParameterCommand.InvokeAndWait(context, item, kvp.Key, propertyName);
                }
              }

              try
              {
                // As above, a failed delete is ignored so the loop continues with the next
                // parameter.
                Melmedex.ParameterManager.Commands.DeleteParameterCommand.InvokeAndWait(context, item);
              }
              catch { }
            }
        }

        internal virtual void SignalEditorChange(IFullContext context)
        {
            IssueSignalModified(context, false);
        }

        internal void IssueSignalModified(IFullContext context, bool forceSignal)
        {
          // Any single registered filter returning true suppresses the signal; forceSignal
          // bypasses all filters.
          if (!forceSignal && ModifiedFiltered())
          {
            return;
          }

          // Takes the container write lock itself, so this must not be called while the caller
          // already holds that lock; use IssueSignalModified_l then.
          using (context.ContainerWriteLock(Container.ContainerReference))
          {
            context.Project.SignalModified(Container.ContainerReference, SpecUsage.Input);
          }
        }

        /// <summary>
        /// Used for initial factory setup when a write lock is already acquired.
        /// Note: this is bad.
        /// </summary>
        /// <param name="forceSignal"></param>
        internal void IssueSignalModified_l(IFullContext context, bool forceSignal)
        {
            if (!forceSignal && ModifiedFiltered())
            {
                return;
            }

            // Takes no lock; the caller must already hold the container write lock.
            context.Project.SignalModified(Container.ContainerReference, SpecUsage.Input);
        }

        internal bool ModifiedFiltered()
        {
          // The filter list is always read and changed under this lock, because filters may be
          // added or removed from another thread while it is enumerated.
          lock (FilterListLock)
          {
            foreach (ISignalFilter filter in _filterList)
            {
              if (filter.FilterModified())
              {
                return true;
              }
            }
          }
          return false;
        }

        /// <summary>
        /// Takes no lock; the caller must already hold the container write lock.
        /// </summary>
        internal void IssueSignalOutputsGenerated_l(bool forceSignal)
        {
            if (!forceSignal && OutputsGeneratedFiltered())
            {
                return;
            }

            Container.SignalOutputsGenerated();
        }

        internal void IssueSignalOutputsGenerated(IFullContext context, bool forceSignal)
        {
            if (!forceSignal && OutputsGeneratedFiltered())
            {
                return;
            }

            using (context.ContainerWriteLock(Container.ContainerReference))
            {
                Container.SignalOutputsGenerated();
            }
        }


        internal bool OutputsGeneratedFiltered()
        {
            lock (FilterListLock)
            {
                foreach (ISignalFilter filter in _filterList)
                {
                    if (filter.FilterOutputsGenerated())
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        internal void IssueSignalRefreshed(IFullContext context, bool forceSignal)
        {
            // The filter check is inline instead of a helper, but follows the same rule: one
            // filter returning true returns early.
            if (!forceSignal)
            {
                lock (FilterListLock)
                {
                    foreach (ISignalFilter filter in _filterList)
                    {
                        if (filter.FilterRefreshed())
                        {
                            return;
                        }
                    }
                }
            }

            // If a filter suppresses the signal the method returns before this point, so the flags
            // below keep their values.
            using (context.ContainerWriteLock(Container.ContainerReference))
            {
                Container.SignalRefreshed();
            }
                
            // After a real refresh the data counts as refreshed but unsaved until DataSaved clears
            // it, and the pending refresh triggers are cleared.
            _unsavedRefreshedData = true;
            ForceRefresh = false;
            UpstreamContainersRemovedSinceRefresh = false;
        }


        internal void DataSaved()
        {
          // Clears both unsaved markers; called once the data has been written, so a later save
          // does not ask for another refresh.
          _unsavedRefreshedData = false;
          DataChanged = false;
        }

      #region ISignalFilterUser Members

        public void AddSignalFilter(ISignalFilter signalFilter)
        {
          lock (FilterListLock)
          {
            _filterList.Add(signalFilter);
          }
        }

        public void RemoveSignalFilter(ISignalFilter signalFilter)
        {
          lock (FilterListLock)
          {
            _filterList.Remove(signalFilter);
          }
        }

        /// <summary>
        /// The lock that protects the filter list. This is to protect against adding while
        /// iterating when the filter is actively being operated on (which will be on a different
        /// thread.
        /// </summary>
        public object FilterListLock
        {
          get
          {
            return _filterListLock;
          }
        }

      #endregion

        /// <summary>
        /// Implement to be unregistered from the datamodel.
        /// </summary>
        public virtual void ShutdownSourceDataObject()
        {
            RemoveEditorLifetimeObservers();
        }

        internal void RemoveEditorLifetimeObservers()
        {
            // Observers are notified in attach order and each one is removed only after its
            // OnEnding returns, so the list is empty at the end.
            while (_editorLifetimeObservers.Count > 0)
            {
                _editorLifetimeObservers[0].OnEnding();
                _editorLifetimeObservers.RemoveAt(0);
            }
        }

        /// <summary>
        /// Shortcut path to the result of a call to GetCellStateForContainerQuery.
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public ComponentState GetCellState(IQueryContext context)
        {
          return FoundationAddin.GetCellStateForContainer(context, Container.ContainerReference);
        }

        /// <summary>
        /// Overrride to check if ui editor is busy
        /// </summary>
        public virtual void CheckIfEditorBusy()
        {
        }


        /// <summary>
        /// Override to refresh the file dialog (export/import)
        /// This will free up the file handle (if it's a file path parameter (string property)
        /// bound to project schematic)
        /// </summary>
        public virtual void RefreshFileDialogParameters()
        {
        }

        /// <summary>
        /// For systems that override their state to not say Not Up 2 Date if they don't have to
        /// generate outputs (e.g. Harmonic Response)
        /// </summary>
        /// <returns></returns>
        public virtual State CalculateOverrideState()
        {
            return this.State;
        }

    }

}
