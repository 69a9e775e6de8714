/*
 * Picks the main results file of a solution container and registers solver output files as project
 * files tied to that container. GetDefaultRequiredFiles chooses the main file by extension, and
 * RegisterFileReference handles one path at a time: it removes any earlier registration of the
 * same path for this transfer type, registers the file anew, and keeps the reference when the path
 * is the main file.
 */
#region Using directives

using System;
using System.Collections.Generic;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.DataModel.DataObjects;

using Melmedex.Addins.Infrastructure.StaticHelpers;

using Melmedex.Simulation.Core.DataModel.StringConstants;
using Melmedex.Simulation.Core.DataTransfer;

#endregion

namespace Melmedex.Simulation.Core.Commands
{
    internal class DataTransferSolutionFiles : DataTransferFilesBase
    {
        /// <summary>
        /// Fallback names handed to GetByExtension, one per searched extension.
        /// </summary>
        private const string defaultResultFile = "file.rst";
        private const string defaultRmgFile = "file.rmg";
        private const string defaultRthFile = "file.rth";
        private const string defaultDbFile = "file.db";

        /// <summary>
        /// Path of the main results file; set by GetDefaultRequiredFiles and compared with each
        /// registered path.
        /// </summary>
        private string _resultsFile;
        private DataReference _resultsFileReference;
        private DataReference _melmedexResultFileTypeReference;

        public DataReference ResultsFileReference
        {
            get
            {
                return _resultsFileReference;
            }
        }

        /// <summary>
        /// Suffix matched against result-file identifier names, so only entries of this transfer
        /// type are unregistered.
        /// </summary>
        private string dataTransferType = string.Empty;

        public DataTransferSolutionFiles(IFullContext context, DataReference melmedexResultFileTypeReference, DataContainerReference container, string dataTransferType)
            : base(context, container)
        {
            _melmedexResultFileTypeReference = melmedexResultFileTypeReference;
            this.dataTransferType = dataTransferType;
        }

        /// <summary>
        /// Find the required list of files and set the corresponding files.
        /// </summary>
        public override void GetDefaultRequiredFiles()
        {
            // The checks run from db to rst and each non-empty result overwrites the last, so the
            // last found wins: with both a .db and a .rst file, _resultsFile ends as the .rst one.
            // When none is found the field keeps its previous value.
            string dbFile = GetByExtension("db", defaultDbFile);
            if (!string.IsNullOrEmpty(dbFile))
            {
                _resultsFile = dbFile;
            }

            dbFile = GetByExtension("rth", defaultRthFile);
            if (!string.IsNullOrEmpty(dbFile))
            {
                _resultsFile = dbFile;
            }

            dbFile = GetByExtension("rmg", defaultRmgFile);
            if (!string.IsNullOrEmpty(dbFile))
            {
                _resultsFile = dbFile;
            }

            dbFile = GetByExtension("rst", defaultResultFile);
            if (!string.IsNullOrEmpty(dbFile))
            {
                _resultsFile = dbFile;
            }
        }

        /// <summary>
        /// Registration of the physical file to AWB object file
        /// </summary>
        protected override void RegisterFileReference(string filePath)
        {
            // Before registering, any existing result file of this transfer type whose stored
            // location equals the new path exactly is detached, so the same file is not registered
            // twice.
            IEnumerable<DataReference> itemList = ProjectSchematicHelper.GetDataReferencesByType(context, container, "SimulationResultFile");
            foreach (DataReference reference in itemList)
            {
                if (reference.DataIdentifier.Name.EndsWith(this.dataTransferType))
                {
                    DataReference transferFile = DataModelHelper.GetProperty<DataReference>(context, reference, "TransferFile");
                    if (transferFile != null && transferFile.IsAlive)
                    {
                        string transferFileName = DataModelHelper.GetProperty<string>(context, transferFile, "Location");
                        // to ensure only the right file gets unregistered
                        if (!string.IsNullOrEmpty(transferFileName) && transferFileName.Equals(filePath, StringComparison.InvariantCulture))
                        {
                            // The file is disassociated from the container before it is
                            // unregistered.
                            DisassociateFileWithContainerCommand.InvokeAndWait(context, transferFile, container);
                            UnregisterFileCommand.InvokeAndWait(context, transferFile, false, true);
                        }
                    }
                }                
            }

            // Registered with the result file type given at construction and linked to the
            // container; the reference is kept in ResultsFileReference only when the path equals
            // _resultsFile exactly, and every registered reference is appended to dataReferences.
            DataReference resultFileReference = RegisterFileCommand.InvokeAndWait(context, filePath, null, _melmedexResultFileTypeReference);
            AssociateFileWithContainerCommand.InvokeAndWait(context, resultFileReference, container);
            if (filePath == _resultsFile)
            {
                _resultsFileReference = resultFileReference;
            }
            dataReferences.Add(resultFileReference);
        }
    }
}
