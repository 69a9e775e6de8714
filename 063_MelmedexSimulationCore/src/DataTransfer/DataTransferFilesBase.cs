/*
 * Collects file paths from the "MECH" add-in directory of the system that owns a container, then
 * turns them into data references. The constructor works out the system ID and then that
 * directory. The lookup methods scan only the directory's top level and add each match to a shared
 * set of collected paths. RegisterFileReferences then passes each collected path to the abstract
 * RegisterFileReference and returns the dataReferences list, which AuxiliaryFileReferences wraps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic;
using Melmedex.Utilities.Collections;
using System.Text.RegularExpressions;
using Melmedex.Core.Units;
using Melmedex.Utilities;

namespace Melmedex.Simulation.Core.DataTransfer
{
    /// <summary>
    /// Base class contains methods for TransferDataTo structural and TransferDataFrom structural classes
    /// </summary>
    internal abstract class DataTransferFilesBase
    {
        protected IFullContext context;
        protected DataContainerReference container;

        protected string systemId;

        protected string directory;
        /// <summary>
        /// Holds paths from every lookup call until RegisterFileReferences reads them.
        /// </summary>
        private Set<string> _files = new Set<string>();
        protected List<DataReference> dataReferences = new List<DataReference>();
        public DataReferenceSet AuxiliaryFileReferences
        {
            get { return new DataReferenceSet(dataReferences); }
        }

        protected DataTransferFilesBase(IFullContext context, DataContainerReference container)
        {
            this.context = context;
            this.container = container;

            systemId = ProjectHierarchyHelpers.GetSystemIDForContainer(context, container);

            // This depends on systemId, so the system ID must be resolved first.
            directory = context.Project.FileManager.GetActiveAddinDirectoryPath(systemId, "MECH");
        }

        #region Methods
        /// <summary>
        /// Returns string for file with specified extension name, if found.
        /// </summary>
        public string GetByExtension(string fileExtension, string defaultFile)
        {
            // Returns the last file the scan yields, or an empty string if nothing matches.
            string sAllfile = string.Empty;
            string defaultPath = Path.Combine(directory, defaultFile);
            foreach (string file in Directory.GetFiles(directory, "*." + fileExtension))
            {
                _files.Add(file);
                sAllfile = file;
            }
            // The default path wins if it was collected by this scan or an earlier one. For
            // example, with a.rst and b.rst present and the default "b.rst", the result is
            // directory/b.rst whatever the scan order.
            if (!String.IsNullOrEmpty(defaultFile) && _files.Contains(defaultPath))
            {
                sAllfile = defaultPath;
            }

            return sAllfile;
        }

        /// <summary>
        /// Returns string for file with specified extension name, if found.
        /// </summary>
        public string GetByExtension(string fileExtension)
        {
            return GetByExtension(fileExtension, string.Empty);
        }

        public string GetByRegex(string regex)
        {
            string sAllfile = "";
            Regex r = new Regex(regex);
            // The pattern is tested against each full path, not just the file name, and the last
            // match is returned.
            foreach (string file in Directory.GetFiles(directory))
            {
                if (r.IsMatch(file))
                {
                    _files.Add(file);
                    sAllfile = file;
                }
            }
            return sAllfile;
        }

        public void GetSpecifiedFiles(IEnumerable<string> filePatterns)
        {
            foreach (string filePattern in filePatterns)
            {
                foreach (string foundFile in Directory.GetFiles(directory, filePattern, SearchOption.TopDirectoryOnly))
                {
                    var fullPathFoundFile = Path.Combine(directory, foundFile);
                    _files.Add(fullPathFoundFile);
                }
            }
        }

        public abstract void GetDefaultRequiredFiles();

        protected abstract void RegisterFileReference(string filePath);

        public List<DataReference> RegisterFileReferences()
        {
            // Copies the set to an array before registering the paths.
            return RegisterFileReferences(_files.ToArray());
        }

        public List<DataReference> RegisterFileReferences(IEnumerable<string> files)
        {
            foreach (string file in files)
            {
                RegisterFileReference(file);
            }

            return dataReferences;
        }

        /// <summary>
        /// The return values are discarded, so the only effect is adding matches to the collected
        /// set.
        /// </summary>
        public virtual void GetRestartFiles()
        {
            GetByExtension("rdb");
            GetByExtension("ldhi");
            // Matches ".r" or ".R" followed by any digits at the end of a path, such as ".r",
            // ".r001" or ".R12".
            GetByRegex("\\.[rR][0-9]*$");
        }
        #endregion
    }
}
