/*
 * Records the files produced by a solver run, along with its run status and an imported flag, and
 * can unregister those files. UnregisterFiles goes through the results, out, extended, MELMEDEX
 * and restart references in turn and passes each to UnregisterFile. UnregisterFile reads the
 * file's location under a container read lock, runs the unregister command with deletion, and then
 * removes empty parent directories through RecursivelyRemoveDirectories. When a file unregisters
 * cleanly its field is nulled; when it fails, an error message is published and the reference is
 * kept. GetAllFileDataReferences returns the non-null references.
 */
using System;
using System.Collections.Generic;

using Melmedex.Core;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Messaging;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.CFX.Foundation.Data;
using System.IO;
using Melmedex.Core.Commands;
using Melmedex.Addins.Infrastructure.DesignPoints;

namespace Melmedex.CFX.CFXCore.Data
{
    /// <summary>
    /// Stores the file references and the status of a solver run.
    /// </summary>
    [DataEntity(Exposure=ExposureLevel.Advanced,
        Usage=SpecUsage.Working, 
        Access=SpecAccess.Read)]
    public class CFXSolverRun : DataObject, ICustomShutdown
    {
        #region Constructors
        /// <summary>
        /// The context and upstream container list are accepted but not used; only the name and
        /// container reach the base constructor.
        /// </summary>
        public CFXSolverRun(string p_name, DataObjectContainer p_container, IFullContext p_context, List<DataContainerReference> upstreamContainers)
            : base(p_name, p_container)
        {
        }

        public CFXSolverRun(string p_name, DataObjectContainer p_container)
            : base(p_name, p_container)
        {
        }

        #endregion
        
        #region Public Methods
        /// <summary>
        /// Unregisters any of the registered files contained in this datamodel object. Raises an error if any problems are encountered.
        /// </summary>
        /// <returns>True if all files were successfully unregistered, false otherwise.</returns>
        public bool UnregisterFiles(IFullContext context)
        {
            // A failure sets success to false but does not stop the later steps, so every present
            // reference is still attempted. Because deleteFile is always true, each file is
            // deleted as well as unregistered.
            bool success = true;
            bool deleteFile = true;
            bool problems = false;

            if(ResultsFile != null)
            {
                if (!UnregisterFile(context, ResultsFile, deleteFile))
                {
                    Session.PublishMessage(context, MessageType.Error, "Unregistering Files", "Clear Generated Data", "An error occured while unregistering Results file", "Unable to unregister project files, not all files were registered on project load.");
                    success = false;
                }
                else
                {
                    ResultsFile = null;
                }

                // RepositoryFile is handled only when ResultsFile is set. It goes straight to the
                // command rather than through UnregisterFile, so no error message is published, no
                // directories are pruned, and the field is not cleared afterwards.
                if (RepositoryFile != null)
                {
                    UnregisterFileCommand.InvokeAndWait(RepositoryFile, deleteFile, false);
                }
            }

            if(OutFile != null)
            {
                if (!UnregisterFile(context, OutFile, deleteFile))
                {
                    Session.PublishMessage(context, MessageType.Error, "Unregistering Files", "Clear Generated Data", "An error occured while unregistering Out file.", 
                        "Unable to unregister project files, not all files were registered on project load.  Project file may be in a bad state.");
                    success = false;
                }
                else
                {
                    OutFile = null;
                }
            }
           
            if(ExtendedFiles != null)
            {
                // BakResultsFile is cleared without being unregistered, and only when
                // ExtendedFiles is non-null.
                BakResultsFile = null;
                string problemFiles = "";
                // Collects the references that failed. For example, if ExtendedFiles holds A, B
                // and C and only B fails, problemFiles becomes "B " and ExtendedFiles is replaced
                // by a set holding only B.
                var extendedFiles = new List <DataReference>();
                foreach(DataReference reference in ExtendedFiles)
                {
                        if (!UnregisterFile(context, reference, deleteFile))
                        {
                            problemFiles += reference.Name + " ";
                            extendedFiles.Add(reference);
                            problems = true;
                        }
                }
                if(problems)
                {
                    Session.PublishMessage(context, MessageType.Error, "Unregistering Files", "Clear Generated Data", "An error occured while unregistering files; " + problemFiles + ". Unable to unregister project files, not all files were registered on project load.", "");
                    ExtendedFiles = new DataReferenceSet(extendedFiles);
                    success = false;
                }
                else
                {
                    ExtendedFiles = null;
                }
            }

            if (MELMEDEXFile != null)
            {
                if (!UnregisterFile(context, MELMEDEXFile, deleteFile))
                {
                    Session.PublishMessage(context, MessageType.Error, "Unregistering Files", "Clear Generated Data", "An error occured while unregistering MELMEDEX file.", "");
                    success = false;
                }
                else
                {
                    MELMEDEXFile = null;
                }
            }
            
            if (MELMEDEXRestartDB != null)
            {
                if (!UnregisterFile(context, MELMEDEXRestartDB, deleteFile))
                {
                    Session.PublishMessage(context, MessageType.Error, "Unregistering Files", "Clear Generated Data", "An error occured while unregistering restart files", "");
                    success = false;
                }
                else
                {
                    MELMEDEXRestartDB = null;
                }
            }
            
            // False if any of the results, out, extended, MELMEDEX or restart unregistrations
            // failed, including a failure in directory pruning.
            return success;
        }

        /// <summary>
        /// Unregisters the specified file, optionally deleting the file as well. Raises an error if it was unsuccessful.
        /// </summary>
        /// <returns>True if the unregistration was successful, false otherwise</returns>
        private bool UnregisterFile(IFullContext context, DataReference obj, bool deleteFile)
        {
            bool success = true;
            string fileLoc = null;
            // The location is captured before the unregister command runs, because the pruning
            // step below needs it.
            using (context.ContainerReadLock(obj.Container))
            {
                fileLoc = (string)context.Project.GetProperty(obj, "Location");
            }
            try
            {
                // Only CommandFailedException is turned into a false result; any other exception
                // thrown by the command leaves this method.
                UnregisterFileCommand.InvokeAndWait(context, obj, deleteFile, true);
            }
            catch (CommandFailedException)
            {
                success = false;
            }

            // if deleteFile is true, try to delete empty "tmp_*" directories
            if (deleteFile)
            {
                // Pruning runs even when the unregister command failed. Any exception here, such
                // as a null location making FileInfo throw or an IO error on delete, also gives
                // false.
                try
                {
                    FileInfo fi = new FileInfo(fileLoc);
                    RecursivelyRemoveDirectories(fi.DirectoryName);
                }
                catch (Exception)
                {
                    success = false;
                }
            }
            return success;
        }

        /// <summary>
        /// Recursively removes the specificed directory if and only if all subdirectories are removed and there are no files contained in the folder.
        /// </summary>
        private void RecursivelyRemoveDirectories(string path)
        {
            // A null or empty path ends the recursion. This is what happens after climbing past a
            // root, whose DirectoryName is null.
            if (string.IsNullOrEmpty(path)) return;
            FileInfo fileLocation = new FileInfo(path);

            // We have received a valid directory, continue the recursive loop.
            if ((fileLocation.Attributes & FileAttributes.Directory) == FileAttributes.Directory)
            {
                DirectoryInfo info = new DirectoryInfo(path);
                // Directory.Delete is non-recursive, so a directory is removed only when it holds
                // no files and no subdirectories. For example, with a path a\tmp_1\run\x.res where
                // x.res has been deleted, run is removed if empty, then tmp_1 is checked, and so
                // on, stopping at the first non-empty directory. Directory names are not checked.
                if (info.GetFiles().Length == 0 && info.GetDirectories().Length == 0)
                {
                    Directory.Delete(path);
                    // Recurse on parent directory
                    RecursivelyRemoveDirectories(fileLocation.DirectoryName);
                }
            }
            // We have received a file from which to determine the current directory. Strip the file info and perform recursion on the subdirectory.
            else
            {
                // A path without the directory attribute is treated as a file, and the walk starts
                // from its containing directory.
                RecursivelyRemoveDirectories(fileLocation.DirectoryName);
            }
        }

        #endregion

        #region Public Properties
        /// <summary>
        /// The option labels line up in order with the values 0, 1 and 2.
        /// </summary>
        [Spec(OptionLabels = new string[] { "Normal Termination", "Interrupted by User", "Error" })]
        public enum RunStatusEnum
        {
            Normal = 0,
            Interrupted = 1,
            Error = 2,
        }

        [Spec]
        [DesignPointFile(DesignPointMap = true)]
        public DataReference ResultsFile;

        /// <summary>
        /// Unlike the other references, this one carries no Spec or DesignPointFile attribute and
        /// is not returned by GetAllFileDataReferences.
        /// </summary>
        internal DataReference RepositoryFile;

        [Spec]
        [DesignPointFile(DesignPointMap = true)]
        public DataReference OutFile;

        [Spec]
        [DesignPointFile(DesignPointMap = true)]
        public DataReferenceSet ExtendedFiles;

        [Spec]
        [DesignPointFile(DesignPointMap = true)]
        public DataReference MELMEDEXFile;

        [Spec]
        [DesignPointFile(DesignPointMap = true)]
        public DataReference MELMEDEXRestartDB;

        [Spec]
        [DesignPointFile(DesignPointMap = true)]
        public DataReference BakResultsFile;

        /// <summary>
        /// The status is exposed as read-only through its spec.
        /// </summary>
        [Spec(Label = "Solver Run Status", Access = SpecAccess.Read)]
        public RunStatusEnum RunStatus;

        [Spec(Default = false)]
        public bool Imported;

        #endregion

        /// <summary>
        /// Gets all of the file data references contained within this solver run.
        /// </summary>
        public IEnumerable<DataReference> GetAllFileDataReferences()
        {
            // BakResultsFile and RepositoryFile are not included in this list.
            List<DataReference> references = new List<DataReference>() { OutFile, ResultsFile, MELMEDEXFile, MELMEDEXRestartDB };
            if(ExtendedFiles != null)
            {
                references.AddRange(ExtendedFiles);
            }
            // Unset references are dropped, so the result can be empty but never contains null.
            references.RemoveAll(dataRef => dataRef == null);
            return references;
        }

        /// <summary>
        /// Performs any necessary tasks to shut down the source data.
        /// </summary>
        public void ShutdownSourceDataObject()
        {
        }
    }
}
