using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Simulation.Core
{
    /// <summary>
    /// Backs up a setup container's directory by moving every file into the backup folder. Only the
    /// add-in file path is supported.
    /// </summary>
    internal class BackupMoveHelperForSetup : BackupHelperBase
    {
        // The files that need to be moved.
        readonly List<string> _filePatternsToMove = new List<string>();

        // The files that need to be copied.
        readonly List<string> _filePatternsToCopy = new List<string>();

        /// The files that will be ignored, because a copy of them will be
        /// stored in a backup folder and does not need to be in the snapshot.
        readonly List<string> _filePatternsToIgnore = new List<string>();

        /// <summary>
        /// Initialize class instance
        /// </summary>
        /// <param name="context"></param>
        /// <param name="setupContainer">Reference to the setup container</param>
        public BackupMoveHelperForSetup(IFullContext context, DataContainerReference setupContainer)
            : base(context, setupContainer, null) // no snapshot directory needed
        {
            // Rejects any container type other than the setup type, so the pattern lists below are
            // only ever applied to a setup directory.
            if (setupContainer.Type != "Melmedex.Simulation.Core.Addin:SimulationSetup")
                throw new ArgumentException("Setup container was expected");
            // Both lists must be filled before BackupAddinFiles runs, because the move reads them
            // as they stand then.
            PopulateFilesToMove();
            PopulateFilesToSkip();
        }

        private void PopulateFilesToSkip()
        {
            _filePatternsToIgnore.Add("ACMOFile.dat");
        }

        private void PopulateFilesToMove()
        {
            // The pattern "*.*" selects every file, so nothing is left in place unless the ignore
            // list excludes it.
            _filePatternsToMove.Add("*.*");
        }

        public override void BackupAddinFiles()
        {
            string dirToBackup = GetDirectoryToBackup();
            // A null or empty directory means there is nothing to back up, and the move is skipped
            // without error.
            if (!string.IsNullOrEmpty(dirToBackup))
            {
                BackupMoveHelper.MoveDirectoryToBackup(Context, dirToBackup, _filePatternsToMove, _filePatternsToCopy, _filePatternsToIgnore);
            }
            
        }

        /// <summary>
        /// Calling this always throws; only BackupAddinFiles is usable on this helper.
        /// </summary>
        public override void BackupContactToolFiles()
        {
            throw new NotImplementedException();
        }

        public override void BackupFiles(List<string> filenames)
        {
            throw new NotImplementedException();
        }
    }
}
