using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.Persistence;
using Melmedex.Core.Persistence.Migration;
using System;
using System.Collections.Generic;
using System.IO;
using Melmedex.Core.Addins;


namespace Melmedex.AUTODYN.DataModel
{
    ///<summary>
    /// Data Model Addin - for defining methods on AUTODYN entities
    ///</summary>
    public class Addin : PersistableAddinBase
    {
        /// <summary>
        /// Stored statically, so one context is shared by every Addin instance and is null until it
        /// is set.
        /// </summary>
        private static IFullContext commandContext;
        internal static IFullContext CommandContext
        {
            get { return commandContext; }
            set { commandContext = value; }
        }

        #region Container Setup

        ///<summary>
        /// Setup data containers
        ///</summary>
        public void SetupContainers()
        {
            DataObjectContainer dObjCntainer = new DataObjectContainer("CAERep");
        }

        /// <summary>
        /// Called by the add-in system after the add-in is loaded upon a project being loaded from disk.
        /// </summary>
        /// <param name="context">Provides access for finding, creating, and modifying plots.</param>
        public override void Load(AddinLoadContext context)
        {
            // Order matters. Commands are registered before the migrations and before
            // InitialiseAddinCommand is invoked, because that command is run through the same
            // command manager and waits until it finishes.
            this.SetupContainers();

            context.CommandManager.RegisterAllFromExecutingAssembly();

            this.RegisterMigrationHandlers(context);

            // make sure that the connections are in place
            InitialiseAddinCommand.InvokeAndWait(context.CommandManager.RootContext);
        }

        /// <summary>
        /// Add a special rule to migrate the types when loading projects created in early version of AUTODYN.
        /// </summary>
        /// <param name="context"></param>
        public void RegisterMigrationHandlers(AddinLoadContext context)
        {
            string handlerName = "Melmedex.AUTODYN.DataModel.Addin:SolutionEntityMigration";
            // The name of the document (.adyn file) container type. Also serves as the root of the entity identity path.
            string primaryEntityContainerToRenameStub = "AUTODYN_Solution";
            // The new name of the new document container (container over file) - really attempting to allow switch
            // to type-based aggregators instead of the multiple container types we have at this point.
            string newPersistedContainertypeName = "AutodynSetup";
            // The new name of the document (.adyn) entity.
            string newDocumentEntityTypeName = "Melmedex.AUTODYN.DataModel.Addin:AUTODYN_Solution";
            // Projects that store the document entity under the "AUTODYN_Solution" container are
            // migrated to the "AutodynSetup" container type and to the fully qualified entity
            // type. Each handler's name must be unique within the migration manager.
            MigrationHandlerForEntityTypeRename handler = new MigrationHandlerForEntityTypeRename(
                handlerName, PersistenceScope.Project, new List<string> { newDocumentEntityTypeName },
                primaryEntityContainerToRenameStub, newPersistedContainertypeName);
            // Let this handler manage saving to versions 2.1 or later.
            handler.TargetPersistableModelVersion = new Version(2, 1, 0, 0);
            handler.TargetFrameworkVersion = new Version(12, 1, 103, 0);
            context.MigrationManager.RegisterMigrationHandler(handler);
			
			
			string resultsHandlerName = "Melmedex.AUTODYN.DataModel.Addin:ResultsEntityMigration";
            // The name of the document (.adyn file) container type. Also serves as the root of the entity identity path.
            string primaryResultsEntityContainerToRenameStub = "AUTODYN_Results";
            // The new name of the new document container (container over file) - really attempting to allow switch
            // to type-based aggregators instead of the multiple container types we have at this point.
            string newResultsPersistedContainertypeName = "AutodynAnalysis";
            // The new name of the document (.adyn) entity.
            string newDocumentResultsEntityTypeName = "Melmedex.AUTODYN.DataModel.Addin:AUTODYN_Results";
            // This is the same rename for results: "AUTODYN_Results" containers are migrated to
            // "AutodynAnalysis".
            MigrationHandlerForEntityTypeRename res_handler = new MigrationHandlerForEntityTypeRename(
                resultsHandlerName, PersistenceScope.Project, new List<string> { newDocumentResultsEntityTypeName },
                primaryResultsEntityContainerToRenameStub, newResultsPersistedContainertypeName);
            // Let this handler manage saving to versions 2.1 or later.
            res_handler.TargetPersistableModelVersion = new Version(2, 1, 0, 0);
            res_handler.TargetFrameworkVersion = new Version(12, 1, 103, 0);
            context.MigrationManager.RegisterMigrationHandler(res_handler);
        }    

        static public Melmedex.Core.DataModel.DataObjects.DataObjectContainer CreateDataContainer(string type)
        {
            Melmedex.Core.DataModel.DataObjects.DataObjectContainer dObjCntainer = new Melmedex.Core.DataModel.DataObjects.DataObjectContainer(type);
            return dObjCntainer;
        }

        /// <summary>
        /// Called by the add-in system after the add-in is unloaded from a project.
        /// </summary>
        /// <param name="context">Provides access for finding, creating, and modifying plots.</param>
        public override void Unload(AddinUnloadContext context)
        {
            context.CommandManager.UnregisterAllFromExecutingAssembly();
        }
        #endregion

        #region Helpers
        /// <summary>
        /// Helper method to attempt to bind a "particular" entity into an interface (since bindings may not always be possible
        /// for a particular reference, we try to safely bind and return a null value if we cannot).
        /// </summary>
        /// <typeparam name="InterfaceType"></typeparam>
        /// <typeparam name="ContextType"></typeparam>
        /// <param name="dr"></param>
        /// <param name="context"></param>
        /// <returns></returns>
        static public InterfaceType TryBind<InterfaceType, ContextType>(ContextType context, DataReference dr)
                where InterfaceType : class
                where ContextType : IExecutionContext, IReadLockContainer
        {
            // Any failure while binding, including an exception from the read lock or from Bind,
            // is turned into a null result. Callers must treat null as "not bindable", not as a
            // missing entity.
            try
            {
                InterfaceType interfaceType = null;

                using (context.ContainerReadLock(dr.Container))
                {
                    if (context.Project.Implements<InterfaceType>(dr))
                    {
                        interfaceType = context.Project.Bind<InterfaceType>(dr);
                    }
                }
                return interfaceType;
            }
            catch (System.Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Reflection - grab a property value off an object
        /// </summary>
        /// <param name="context"></param>
        /// <param name="reference"></param>
        /// <param name="property"></param>
        static public object GetProperty(IQueryContext context, DataReference reference, string property)
        {
            if (reference == null)
            {
                throw new System.ArgumentNullException("The Reference on which we want to extract the \"" + property + "\" is null");
            }
            // Only the empty string is rejected here. A null property is not checked before
            // HasMember is called.
            if (property == "")
            {
                throw new System.ArgumentNullException("The Property must not be empty");
            }
            TypeSpec ts = null;
            using (context.ContainerReadLock(reference.Container))
            {
                ts = context.Project.GetTypeSpec(reference);
            }
            if (ts == null)
            {
                throw new System.Exception("Cannot find TypeSpec for: " + reference.DataIdentifier.Name);
            }

            object obj;
            // Supported with GetProperties
            if (ts.HasMember(property))
            {
                obj = Melmedex.Addins.Infrastructure.StaticHelpers.DataModelHelper.GetProperty<object>(context,
                                reference, property);
                return obj;
            }

            // if we didn't find the member, get the object in order to call member functions
            object interfaceObj = TryBind<object, IQueryContext>(context, reference);
            System.Type objType = ts.SystemType;
            // When the TypeSpec has no system type, the type is looked up by name under the
            // FEModeler data model namespace. If that lookup fails, an exception is thrown.
            if (ts.SystemType == null)
            {
                objType = System.Type.GetType("Melmedex.FEModeler.Core.DataModel." + ts.AbstractTypeString);
                if (objType == null)
                {
                    throw new System.Exception("Type not found for " + ts.AbstractTypeString);
                }
            }

            obj = objType.InvokeMember(property,
                System.Reflection.BindingFlags.GetField | System.Reflection.BindingFlags.GetProperty,
                null, interfaceObj, new object[] { });

            return obj;
        }
        /// <summary>
        /// This function returns the upstream connecitons object associated with the given container
        /// </summary>
        /// <param name="context"></param>
        /// <param name="femDataContainer"></param>
        static public UpstreamConnectionsObject GetUpstreamConnections(Melmedex.Core.Commands.IProtectedContext context,
            DataContainerReference femDataContainer)
        {
            IEnumerable<DataReference> list = null;
            using (context.ContainerReadLock(femDataContainer))
            {
                list = context.Project.GetAllDataReferences(femDataContainer);
            }
            foreach (DataReference dr in list)
            {
                // The data object is found by its entity type string, which must match the
                // DataEntity name on UpstreamConnectionsObject. The first match is returned, and
                // the method throws if there is none.
                if (dr.Type == "MelvirenAUTODYNDataModelConnectionsUpstreamConnections")
                {
                    using (context.ContainerReadLock(dr.Container))
                    {
                        // A reference that has the right type name but cannot be bound as
                        // UpstreamConnectionsObject throws instead of the search moving on to
                        // another object.
                        if (context.Project.Implements<UpstreamConnectionsObject>(dr))
                        {
                            UpstreamConnectionsObject data = context.Project.Bind<UpstreamConnectionsObject>(dr);
                            return data;
                        }
                        else
                        {
                            throw new System.Exception("The Upstream connections object does not implement the UpstreamConnectionsObject class");
                        }
                    }
                }
            }
            throw new System.Exception("We could not fin dthe UpstreamConnections data object in the container");
        }

        /// <summary>
        /// This function returns the upstream connecitons object associated with the given container
        /// </summary>
        /// <param name="context"></param>
        /// <param name="femDataContainer"></param>
        static public UpstreamConnectionsObject GetUpstreamConnections(Melmedex.Core.Commands.IQueryContext context,
            DataContainerReference femDataContainer)
        {
            IEnumerable<DataReference> list = null;
            using (context.ContainerReadLock(femDataContainer))
            {
                list = context.Project.GetAllDataReferences(femDataContainer);
            }
            foreach (DataReference dr in list)
            {
                if (dr.Type == "MelvirenAUTODYNDataModelConnectionsUpstreamConnections")
                {
                    using (context.ContainerReadLock(dr.Container))
                    {
                        if (context.Project.Implements<UpstreamConnectionsObject>(dr))
                        {
                            UpstreamConnectionsObject data = context.Project.Bind<UpstreamConnectionsObject>(dr);
                            return data;
                        }
                        else
                        {
                            throw new System.Exception("The Upstream connections object does not implement the UpstreamConnectionsObject class");
                        }
                    }
                }
            }
            throw new System.Exception("We could not fin dthe UpstreamConnections data object in the container");
        }

        /// <summary>
        /// Method that returns a the AUTODYN solution object from a container reference.
        /// </summary>
        /// <param name="project">the reference to the project</param>
        /// <param name="dataContainerRef">The container reference from which we extract the Autodyn solution object</param>
        /// <returns>An Autodyn Solution object</returns>
        static public AUTODYNSolutionDataObject GetSolutionDataObjectFromContainerRef(IReadDataModel project,
                                                                    DataContainerReference dataContainerRef)
        {
            IDataContainer dataCont = project.GetContainerObject(dataContainerRef, "AUTODYN internal string constant");
            DataObjectContainer dooc = dataCont as DataObjectContainer;
            // A container that is not yet loaded, or is being saved, is not a DataObjectContainer
            // here, so null is returned instead of throwing.
            if (dooc == null)
            {// in this case it is not loaded yet, or we are saving a project for instance
                return null;
            }
            return GetSolutionDataObjectFromContainer(dooc);
        }

        /// <summary>
        /// Simple helper function to get an enclosed AUTODYNSolutionDataObject from a dataobject container.
        /// </summary>
        /// <param name="dataObjContainer">The dataobject container we are going to inspect for .adyn data</param>
        /// <returns>The AUTODYN solution object, if found - else null.</returns>
        static public AUTODYNSolutionDataObject GetSolutionDataObjectFromContainer(DataObjectContainer dataObjContainer)
        {
            AUTODYNSolutionDataObject ADSDO = null;
            // the goal here is to load the AUTODYN model
            // it might be preferable to stay lazy and not request the model to be loaded here... in the meantime
            // we'll not request it...
            using (dataObjContainer.LockForReads())
            {
                IEnumerable<DataObject> objList = dataObjContainer.GetAllDataObjects();
                // The first AUTODYNSolutionDataObject found under the read lock is returned. If
                // the container holds none, the result is null.
                foreach (DataObject dobj in objList)
                {
                    ADSDO = dobj as AUTODYNSolutionDataObject;
                    if (ADSDO != null)
                    {
                        break;
                    }
                }
            }
            return ADSDO;
        }
        #endregion


        #region Persistence
        /// <summary>
        /// Clears the add-in state, similar to Close(...), but does not modify external state in any way.
        /// </summary>
        public override void Clear(Melmedex.Core.Persistence.PersistenceContext context, Melmedex.Core.Persistence.PersistenceScope scope)
        {
            // .adyn files will be saved on a per-document basis and overwritten as desired by core if the 
            // core detects a need to do so - having the AUTODYN solution document container also serve
            // double duty as the keeper of the .adyn file path.
            return;
        }

        /// <summary>
        /// Creates a container based on the specified specs
        /// </summary>
        /// <param name="typeToCreate">the type from which to create the container</param>
        public override IDataContainer CreateContainer(string typeToCreate)
        {
            // The three current document container types are created under their own names. The
            // older "AutodynSetup" name is created as AUTODYN_Solution, so a container saved under
            // that name is reloaded as a solution container.
            if (typeToCreate == "Melmedex.AUTODYN.DataModel.Addin:AUTODYN_Solution" ||
                typeToCreate == "Melmedex.AUTODYN.DataModel.Addin:AUTODYN_Remap" ||
                typeToCreate == "Melmedex.AUTODYN.DataModel.Addin:AUTODYN_Results")
            {
                return new DataObjectContainer(typeToCreate);
            }
            else if ( typeToCreate == "Melmedex.AUTODYN.DataModel.Addin:AutodynSetup")
            {
                return new DataObjectContainer("Melmedex.AUTODYN.DataModel.Addin:AUTODYN_Solution");
            }
            else
            {
                // Any type this add-in does not own throws, so adding a new container type
                // requires a new branch here.
                throw new System.Exception("Unknown Type " + typeToCreate);
            }
        }

        /// <summary>
        /// Get the persistence scope for the container type.
        /// </summary>
        /// <param name="containerType"></param>
        /// <returns></returns>
        public override PersistenceScope GetContainerPersistenceScope(string containerType)
        {
            if (containerType == "Melmedex.AUTODYN.DataModel.Addin:AUTODYN_Solution")
            {
                return PersistenceScope.Project;
            }
            if (containerType == "Melmedex.AUTODYN.DataModel.Addin:AUTODYN_Results")
            {
                return PersistenceScope.Project;
            }
            // Only solution and results containers are saved with the project. Every other type,
            // including AUTODYN_Remap, is treated as NonUser scope.
            return PersistenceScope.NonUser;
        }

        /// <summary>
        /// Called by the core towards the end of loading whatever it decided to reload - need new container ids
        /// because those are not a persisted entity.
        /// </summary>
        /// <param name="container">the container we are about to re-key with a new container id</param>
        /// <param name="reference">the data container reference on which we before had a data row reference</param>
        /// <param name="context">the persistence context</param>
        public override void OnContainerLoad(IDataContainer container, DataContainerReference reference, Core.Persistence.PersistenceContext context)
        {
            // Container ids are not persisted, so every container loaded through this add-in gets
            // a new key.
            context.ReKeyContainer(reference,"AUTODYN internal string constant");
        }
        #endregion

        #region Project Duplication and Archive Skip list
        /// <summary>
        /// The information provided by the query is specific to the scope of the method.
        /// </summary>
        /// <param name="context">The query context that is providing the information.</param>
        /// <param name="sourceRootDirectory">
        /// Where the source files (the files being duplicated) is located. This needs to be set
        /// since a file could have been added to a directory path instead of being added to a
        /// dedicated container. The passed in directory path points to the ".wbpj_dp1" folder,
        /// and not the internally "hidden away" folder location.
        /// </param>
        /// <returns>A list of file paths (full paths) associated with the entity that need to be skipped.</returns>
        public override IEnumerable<string> GetFilesToSkipForDesignPointDuplication(IQueryContext context, string sourceRootDirectory)
        {
            // Design point duplication uses the same skip list as archiving and ignores
            // sourceRootDirectory. Paths are resolved from the active add-in directory instead.
            return HandleGetFilesToSkip(context);
        }

        /// <summary>
        /// Handles the collecting of files and directories to skip when the user is either
        /// archiving a project or duplicating a design point.
        /// </summary>
        /// <param name="context">Query context that provides access to our solution, disk files, ...</param>
        /// <returns>Returns a list of file and directory paths to skip.</returns>
        static private IEnumerable<string> HandleGetFilesToSkip(IQueryContext context)
        {
            bool keep = true;

            IEnumerable<DataContainerReference> containers = context.Project.GetContainersByType(
                    "Melmedex.AUTODYN.DataModel.Addin:AUTODYN_Solution");
            List<string> list = new List<string>();

            foreach (DataContainerReference dcr in containers)
            {
                // The AUTODYN solution contains the path to the actual .adyn file - we want to keep that
                // file - the other files (DLL source directories, CAE representation features and parameter
                // cache, and generated .bin representation files can be trimmed here.

                AUTODYNSolutionDataObject solution = GetSolutionDataObjectFromContainerRef(context.Project, dcr);
                if (solution == null)
                {
                    continue;
                }
                // These names are the files to keep: the solution's own document file plus fixed
                // representation and material files. Every other file under the add-in's "ATD"
                // directory, searched recursively, goes into the returned skip list.
                string[] filenames = { Path.GetFileName(solution.FileName),
                                        "CAERep.xml",
                                        "PartsMesh.bin",
                                        "AssemblyMesh.bin",
                                        "IndependentMesh.bin",
                                        "MatML.xml",
                                        "CAERepOutput.xml"};
                // Each solution container has its own system subdirectory, so only files belonging
                // to AUTODYN solution systems are listed.
                string systemSubdirName = Melmedex.ProjectSchematic.Queries.GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(context,
                                            dcr);
                string fullDirectoryPath = context.Project.FileManager.GetActiveAddinDirectoryPath(systemSubdirName, "ATD");
                string[] files = Directory.GetFiles(fullDirectoryPath, "*.*", SearchOption.AllDirectories);

                foreach (string filename in files)
                {
                    keep = true;
                    // Names are compared exactly, ignoring directory, so a kept name matches in
                    // any subdirectory. The comparison uses string equality and is therefore
                    // case-sensitive.
                    foreach (string excludedFilename in filenames)
                    {
                        if (Path.GetFileName(filename) == excludedFilename)
                        {
                            keep = false;
                        }
                    }
                    if (keep)
                    {
                        list.Add(filename);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// The information provided by the query is specific to the scope of the method.
        /// </summary>
        /// <param name="context">The query context that is providing the information.</param>
        /// <param name="sourceRootDirectory">
        /// Where the source files (the files being duplicated) is located. This needs to be set
        /// since a file could have been added to a directory path instead of being added to a
        /// dedicated container. The passed in directory path points to the ".wbpj_dp1" folder,
        /// and not the internally "hidden away" folder location.
        /// </param>
        /// <returns>A list of file paths (full paths) associated with the entity that need to be skipped.</returns>
        public override IEnumerable<string> GetFilesToSkipForProjectArchive(IQueryContext context,
                                                                            Melmedex.Core.FileManagement.FileCategory fileKind,
                                                                            string sourceRootDirectory)
        {
            // Files are skipped only when the requested kind includes EntityData. For other kinds
            // an empty list is returned, so nothing of this add-in's is excluded.
            if ((fileKind & Melmedex.Core.FileManagement.FileCategory.EntityData) == Melmedex.Core.FileManagement.FileCategory.EntityData)
            {
                return HandleGetFilesToSkip(context);
            }
            else
            {
                List<string> list = new List<string>();
                return list;
            }
        }

        #endregion
        #region Persistence Obsolete Functions
        /// <summary>
        /// Load data from the storage object - not implemented as .adyn files are primarily saved with the document
        /// container.
        /// </summary>
        /// <param name="storage">the object reader for any input from disk we want to push/pull</param>
        /// <param name="context">the persistence context providing access/reference to the 'toolbox'</param>
        /// <param name="scope">whether we're working on user, project, or non-user scoped content</param>
        public override void Load(Melmedex.Core.Persistence.IStorageObjectReader storage,
            Melmedex.Core.Persistence.PersistenceContext context,
            Melmedex.Core.Persistence.PersistenceScope scope)
        {
            // Persistence runs through the containers and data objects instead, so the
            // add-in-level load does nothing.
            return;
        }

        /// <summary>
        /// Unused save - we save the .adyn file with the document container 'primarily', and only as needed to keep the particular
        /// .adyn file in sync with the document that has been saved outside of the default save context.
        /// </summary>
        public override void Save(Melmedex.Core.Persistence.IStorageObjectWriter storage,
            Melmedex.Core.Persistence.PersistenceContext context,
            Melmedex.Core.Persistence.PersistenceScope scope)
        {
            // Nothing is written here. Connection data is saved through AugmentPersistedData on
            // each data object.
            return;
        }
        #endregion

        /// <summary>
        ///  Normally this property is also overridden to return the add-in version.
        /// </summary>
        public override Version Version
        {
            get
            {
                // This add-in version is reported to the framework and is separate from the
                // "Version" format number that UpstreamConnectionsObject saves.
                return new Version(17, 0, 0, 0);
            }
        }
    }
}
