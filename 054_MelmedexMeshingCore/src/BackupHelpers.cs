/*
 * Backs up the files behind a mechanical model container into the project's backup area, either
 * moving them out of place or copying them. BackupHelperBase works out every location from the
 * context and container it is given: the system's active addin directory, the mechanical database
 * file and its same-named directory, the mesh database file, and a named contact tool
 * subdirectory. BackupMoveHelper moves files with MoveFileToBackup, but copies any file whose name
 * is on its keep list. That list always includes the mesh files registered on the system's
 * simulation model container. BackupCopyHelper only calls BackupFile, so the originals stay where
 * they are.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic;
using Melmedex.Utilities;
using Melmedex.Meshing.Core.DataModel;

namespace Melmedex.Meshing.Core
{
    abstract class BackupHelperBase
    {
        IFullContext _context;
        DataContainerReference _container;
        /// <summary>
        /// May be null or empty, in which case BackupContactToolFiles does nothing.
        /// </summary>
        string _contactToolDirectoryName;

        public abstract void BackupAddinFiles();
        public abstract void BackupContactToolFiles();
        public abstract void BackupFiles(List<string> filenames); 

        protected BackupHelperBase(IFullContext context, DataContainerReference container, string contactToolDirectoryName)
        {
            _context = context;
            _container = container;
            _contactToolDirectoryName = contactToolDirectoryName;
        }

        /// <summary>
        /// Returns the system's active addin directory under the MECH key, or null when the
        /// container's system ID is empty or cannot be found. A failed lookup is swallowed by
        /// TryGetSystemIDForContainer, so callers see null rather than an exception.
        /// </summary>
        protected string GetDirectoryToBackup()
        {
            var containerType = _context.Project.GetContainerType(_container);
            var systemId = TryGetSystemIDForContainer(_context, _container);

            if (!String.IsNullOrEmpty(systemId))
            {
                return _context.Project.FileManager.GetActiveAddinDirectoryPath(systemId, "MECH");
            }
            return null;
        }

        /// <summary>
        /// Uses the container's first MechanicalModel data reference. With none, it returns null so
        /// callers skip the database.
        /// </summary>
        protected string GetMechanicalDatabaseFilename()
        {
            var mechanicalModelDataRef = ListOperations.TryFirst(ProjectSchematicHelper.GetDataReferencesByType(_context, _container, "MechanicalModel"));
            if (mechanicalModelDataRef != null)
            {
                return Addin.GetSimFileName(_context, mechanicalModelDataRef, null);
            }
            return null;
        }

        /// <summary>
        /// Returns null when the container has no MechanicalModel reference, and an empty string
        /// when the model has no MeshFile reference. Callers treat both alike through
        /// String.IsNullOrEmpty.
        /// </summary>
        protected string GetMechanicalMeshDatabaseFilename()
        {
            var mechanicalModelDataRef = ListOperations.TryFirst(ProjectSchematicHelper.GetDataReferencesByType(_context, _container, "MechanicalModel"));
            if (mechanicalModelDataRef != null)
            {
                string location = String.Empty;
                var meshFileReference = DataModelHelper.GetProperty<DataReference>(_context, mechanicalModelDataRef, "MeshFile");
                if (meshFileReference != null)
                {
                    location = DataModelHelper.GetProperty<string>(_context, meshFileReference, "Location");
                }
                return location;
            }
            return null;
        }


        /// <summary>
        /// Builds a path inside the directory that sits beside the database file and shares its
        /// name without extension. For example, database files\Model.dat and name Contact give
        /// files\Model\Contact. With no database file the path is null and Path.Combine throws,
        /// which both callers catch and report as a warning.
        /// </summary>
        protected string GetChildOfMechanicalDatabaseSiblingDirectory(string siblingDirectoryName)
        {
            var databaseFile = GetMechanicalDatabaseFilename();
            var databaseDir = Path.Combine(Path.GetDirectoryName(databaseFile), Path.GetFileNameWithoutExtension(databaseFile));            
            return Path.Combine(databaseDir, siblingDirectoryName);
        }

        /// <summary>
        /// Lists the database's same-named directory first, then every directory below it at any
        /// depth, or returns an empty list when that directory does not exist. A database filename
        /// must exist; the copy helper calls this only after checking that.
        /// </summary>
        public List<string> GetDescendantDirectoriesOfMechanicalDatabaseDirectory()
        {
            var databaseFile = GetMechanicalDatabaseFilename();
            var databaseDir = Path.Combine(Path.GetDirectoryName(databaseFile), Path.GetFileNameWithoutExtension(databaseFile));

            List<string> descendantDirectories = new List<string>();
            if (Directory.Exists(databaseDir))
            {
                descendantDirectories.Add(databaseDir);
                // CopyDirectoryToBackup is not recursive, so returning every level is what lets
                // the caller copy the whole tree, each file once.
                descendantDirectories.AddRange(Directory.GetDirectories(databaseDir, "*", SearchOption.AllDirectories));
            }
            return descendantDirectories;
        }

        /// <summary>
        /// Collects bare file names, not paths, of the files registered on the mesh files of the
        /// system's simulation model container. The move helper uses them as search patterns for
        /// files to copy instead of move. Returns an empty list when the container, system or
        /// simulation model container is missing.
        /// </summary>
        protected List<string> GetRegisteredMeshDataTransferFilesToSkip()
        {
            List<string> filesToSkip = new List<string>();
            if (_container != null)
            {
                // The context must also implement IProtectedContext, because it is cast for each
                // hierarchy lookup.
                var systemReference = ProjectHierarchyHelpers.GetSystemReferenceFromContainerReference((IProtectedContext)_context, _container);

                if (systemReference != null)
                {

                    // The meshing container type is tried first; the simulation container type is
                    // tried only when the system has no meshing one.
                    var meshContainerRef = ProjectHierarchyHelpers.GetDataContainerReferenceByContainerType("Melmedex.Meshing.Core.Addin:SimulationModel", (IProtectedContext)_context, systemReference);
                    if (meshContainerRef == null)
                    {
                        meshContainerRef = ProjectHierarchyHelpers.GetDataContainerReferenceByContainerType("Melmedex.Simulation.Core.Addin:SimulationModel", (IProtectedContext)_context, systemReference);
                    }

                    if (meshContainerRef != null)
                    {
                        var mechanicalMeshFileReferences = ProjectSchematicHelper.GetDataReferencesByType(_context, meshContainerRef, "MechanicalMeshFile");
                        foreach (var mechanicalMeshFileReference in mechanicalMeshFileReferences)
                        {
                            // References that do not bind to a GeneralMesh, or whose mesh holds no
                            // file references, add nothing.
                            var generalMesh = DataModelHelper.TryBind<GeneralMesh>(_context, mechanicalMeshFileReference);
                            if (generalMesh != null)
                            {
                                var iFileReferenceHolder = generalMesh as IFileReferenceHolder;
                                if (iFileReferenceHolder != null)
                                {
                                    foreach (var fileReference in iFileReferenceHolder.GetFileReferences())
                                    {
                                        if (fileReference != null)
                                        {
                                            var meshLocation = DataModelHelper.GetProperty<string>(_context, fileReference, "Location"); 
                                            if (!String.IsNullOrEmpty(meshLocation))
                                            {
                                                // Only the name is kept because it is matched in
                                                // whichever directory is being backed up.
                                                filesToSkip.Add(System.IO.Path.GetFileName(meshLocation));
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return filesToSkip;
        }


        protected IFullContext Context 
        {
            get
            {
                return _context;
            }
        }

        protected string ContactToolDirectoryName
        {
            get
            {
                return _contactToolDirectoryName;
            }
        }


        /// <summary>
        /// Turns any exception from the lookup into null, so a container with no resolvable system
        /// simply has no addin directory to back up.
        /// </summary>
        private static string TryGetSystemIDForContainer(IFullContext context, DataContainerReference container)
        {
            try
            {
                return ProjectHierarchyHelpers.GetSystemIDForContainer(context, container);
            }
            catch (Exception) { }
            return null;
        }
    }

    /// <summary>
    /// Moves files into the backup area, removing them from their current location, except files on
    /// the keep list, which are copied instead.
    /// </summary>
    class BackupMoveHelper : BackupHelperBase
    {
        private List<string> _filesToKeep;


        /// <summary>
        /// The caller's keep list is extended in place with the registered mesh file names, so the
        /// caller's list object changes; with no list, the registered names alone are used. The
        /// base constructor has already stored the context and container that this lookup needs.
        /// </summary>
        public BackupMoveHelper(IFullContext context, DataContainerReference modelContainer, string contactToolDirectoryName = null, List<string> filesToKeep = null)
            : base(context, modelContainer, contactToolDirectoryName)
        {
            _filesToKeep = filesToKeep;
            if (_filesToKeep != null)
            {
                _filesToKeep.AddRange(GetRegisteredMeshDataTransferFilesToSkip());
            }
            else
            {
                _filesToKeep = GetRegisteredMeshDataTransferFilesToSkip();
            }
        }

        public override void BackupAddinFiles()
        {
            var directory = GetDirectoryToBackup();
            if (!string.IsNullOrEmpty(directory))
            {
                MoveDirectoryToBackup(directory);
            }
        }

        public override void BackupContactToolFiles()
        {
            if (!String.IsNullOrEmpty(ContactToolDirectoryName))
            {
                try
                {
                    // If building the path or accessing the directory fails inside the try,
                    // including when no database file exists, the result is a warning rather than
                    // an exception.
                    var directory = GetChildOfMechanicalDatabaseSiblingDirectory(ContactToolDirectoryName);
                    if (!String.IsNullOrEmpty(directory) && Directory.Exists(directory))
                        MoveDirectoryToBackup(directory);

                }
                catch (Exception)
                {
                    ErrorHelper.PublishWarningMessage(Melmedex.Core.Locale.Message.Format("Unable to backup contact tool directory for Mechanical database {0}", GetMechanicalDatabaseFilename()));
                }
            }
        }

        /// <summary>
        /// Each entry is split into a directory and a file name, and the name is used as a search
        /// pattern in that directory and every directory below it. So dir\*.log moves every .log
        /// file in the tree. Entries with a missing directory or no file name are skipped, and a
        /// null list does nothing.
        /// </summary>
        public override void BackupFiles(List<string> filePaths)
        {
            if (filePaths != null)
            {
                foreach (var filePath in filePaths)
                {
                    var directory = Path.GetDirectoryName(filePath);
                    var filename = Path.GetFileName(filePath);
                    if (!String.IsNullOrEmpty(directory) && Directory.Exists(directory) && !String.IsNullOrEmpty(filename))
                    {
                        foreach (var file in Directory.GetFiles(directory, filename, SearchOption.AllDirectories))
                        {
                            Context.Project.FileManager.MoveFileToBackup(file);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Moves only the database file and the mesh database file. The database's same-named
        /// directory is left in place, unlike in the copy helper's counterpart.
        /// </summary>
        public void BackupMechanicalDatabase()
        {
            var file = GetMechanicalDatabaseFilename();
            if (!String.IsNullOrEmpty(file))
            {
                Context.Project.FileManager.MoveFileToBackup(file);
            }
            var mechanicalMeshFile = GetMechanicalMeshDatabaseFilename();
            if (!String.IsNullOrEmpty(mechanicalMeshFile))
            {
                Context.Project.FileManager.MoveFileToBackup(mechanicalMeshFile);
            }
        }



        /// <summary>
        /// First copies every file, at any depth, whose name matches a keep-list pattern, then
        /// moves the remaining files that sit directly in the directory; subdirectories are not
        /// moved. For example, with keep list mesh.cdb and files a.txt, mesh.cdb and sub\mesh.cdb,
        /// both mesh.cdb files are copied and only a.txt is moved.
        /// </summary>
        void MoveDirectoryToBackup(string directory)
        {
            var filesCopied = new List<string>();
            foreach (var file in _filesToKeep)
            {
                foreach (var f in Directory.GetFiles(directory, file, SearchOption.AllDirectories))
                {
                    Context.Project.FileManager.BackupFile(f); //copy these across 
                    filesCopied.Add(f);
                }
            }

            // The copied paths come from the same directory argument, so a kept top-level file
            // matches its entry exactly and is left in place.
            foreach (var file in Directory.GetFiles(directory))
                if (filesCopied.Contains(file) == false)
                    Context.Project.FileManager.MoveFileToBackup(file); // everything else should be turfed
        }
    }

    /// <summary>
    /// Copies files into the backup area with BackupFile and never moves or removes anything.
    /// </summary>
    class BackupCopyHelper : BackupHelperBase
    {
        public BackupCopyHelper(IFullContext context, DataContainerReference modelContainer, string contactToolDirectoryName)
            : base(context, modelContainer, contactToolDirectoryName)
        { }

        public override void BackupAddinFiles()
        {
            var directory = GetDirectoryToBackup();
            if (!string.IsNullOrEmpty(directory))
            {
                CopyDirectoryToBackup(directory);
            }
        }

        public override void BackupContactToolFiles()
        {
            if (!String.IsNullOrEmpty(ContactToolDirectoryName))
            {
                try
                {
                    var directory = GetChildOfMechanicalDatabaseSiblingDirectory(ContactToolDirectoryName);
                    if (!String.IsNullOrEmpty(directory) && Directory.Exists(directory))
                        CopyDirectoryToBackup(directory);

                }
                catch (Exception)
                {
                    ErrorHelper.PublishWarningMessage(Melmedex.Core.Locale.Message.Format("Unable to backup contact tool directory for Mechanical database {0}", GetMechanicalDatabaseFilename()));
                }
            }
        }

        /// <summary>
        /// Uses the same name-pattern search as the move helper, but each match is copied instead
        /// of moved.
        /// </summary>
        public override void BackupFiles(List<string> filePaths)
        {
            if (filePaths != null)
            {
                foreach (var filePath in filePaths)
                {
                    var directory = Path.GetDirectoryName(filePath);
                    var filename = Path.GetFileName(filePath);
                    if (!String.IsNullOrEmpty(directory) && Directory.Exists(directory) && !String.IsNullOrEmpty(filename))
                    {
                        foreach (var file in Directory.GetFiles(directory, filename, SearchOption.AllDirectories))
                        {
                            Context.Project.FileManager.BackupFile(file);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies the database file, then every file in its same-named directory tree, then the
        /// mesh database file. The directory tree is visited only when a database file name exists.
        /// </summary>
        public void BackupMechanicalDatabaseFiles()
        {
            var file = GetMechanicalDatabaseFilename();
            if (!String.IsNullOrEmpty(file))
            {
                Context.Project.FileManager.BackupFile(file);
                var directories = GetDescendantDirectoriesOfMechanicalDatabaseDirectory();
                foreach (var directory in directories)
                {
                    CopyDirectoryToBackup(directory);
                }
            }
            var mechanicalMeshFile = GetMechanicalMeshDatabaseFilename();
            if (!String.IsNullOrEmpty(mechanicalMeshFile))
            {
                Context.Project.FileManager.BackupFile(mechanicalMeshFile);
            }
        }

        /// <summary>
        /// Copies only the files directly in the directory; callers pass each level explicitly when
        /// a whole tree is needed.
        /// </summary>
        void CopyDirectoryToBackup(string directory)
        {
            foreach (var file in Directory.GetFiles(directory))
            {
                Context.Project.FileManager.BackupFile(file);
            }
        }
    }
}
