/*
 * Moves files from mechanical work locations into the project backup, and copies instead of moving
 * the files that must stay where they are. The main constructor stores the move patterns and a
 * keep list, then appends to that keep list the mesh-registered file names from the base class.
 * Each public backup method resolves its paths through the base class. Most of them then pass
 * those paths to MoveDirectoryToBackup, which acts on one directory level: it copies the files
 * that match keep patterns, then moves the files that match move patterns unless they were copied
 * or ignored.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.Simulation.Core;
using Melmedex.Utilities;
using Melmedex.Utilities.Collections;

namespace Melmedex.Simulation.Core
{
    internal partial class BackupMoveHelper : BackupHelperBase
    {
        /// <summary>
        /// Search patterns for files to move; null means every top-level file in the directory.
        /// </summary>
        private List<string> _filePatternsToMove;
        /// <summary>
        /// File names or patterns that are copied instead of moved. After the constructor this list
        /// is never null.
        /// </summary>
        private List<string> _filesToKeep;

        public BackupMoveHelper(IFullContext context,
            DataContainerReference modelContainer, string contactToolDirectoryName,
            List<string> filePatternsToMove, List<string> filesToKeep)
            : base(context, modelContainer, contactToolDirectoryName)
        {
            _filePatternsToMove = filePatternsToMove;
            _filesToKeep = filesToKeep;

            // A list supplied by the caller is extended in place, so the caller's own list also
            // gains the mesh file names.
            if(_filesToKeep != null)
            {
                _filesToKeep.AddRange(GetRegisteredMeshDataTransferFilesToSkip());
            }
            else
            {
                _filesToKeep = GetRegisteredMeshDataTransferFilesToSkip();
            }
        }

        /// <summary>
        /// With a null container, GetRegisteredMeshDataTransferFilesToSkip returns an empty list,
        /// so nothing is kept back.
        /// </summary>
        public BackupMoveHelper(IFullContext context) :
            this(context, null, null, null, null)
        {
        }

        public BackupMoveHelper(IFullContext context,
            DataContainerReference modelContainer) :
            this(context, modelContainer, null, null, null)
        {
        }

        /// <summary>
        /// With null move patterns, every top-level file of the add-in directory is moved, except
        /// names on the keep list, which are copied instead.
        /// </summary>
        public override void BackupAddinFiles()
        {
            var directory = GetDirectoryToBackup();
            if (!string.IsNullOrEmpty(directory))
            {
                MoveDirectoryToBackup(Context, directory, _filePatternsToMove, _filesToKeep);
            }
        }

        public override void BackupContactToolFiles()
        {
            if (!string.IsNullOrEmpty(ContactToolDirectoryName))
            {
                try
                {
                    // This call throws when no database is found, and the catch then reports a
                    // warning instead of failing.
                    var contactToolDirectory = GetChildOfMechanicalDatabaseSiblingDirectory(ContactToolDirectoryName);
                    if (!string.IsNullOrEmpty(contactToolDirectory) && Directory.Exists(contactToolDirectory))
                    {
                        MoveDirectoryToBackup(Context, contactToolDirectory, _filePatternsToMove, _filesToKeep);
                    }
                }
                catch(Exception)
                {
                    ErrorHelper.PublishWarningMessage(
                        Message.Format("Unable to backup contact tool directory for Mechanical database {0}",GetMechanicalDatabaseFilename()));
                }
            }
        }
        

        /// <summary>
        /// The file-name part of each entry may hold a wildcard. For example, X\*.dat moves every
        /// .dat file directly in X. Entries whose directory does not exist are skipped.
        /// </summary>
        public override void BackupFiles(List<string> filePaths)
        {
            if (filePaths != null)
            {
                foreach (var filePath in filePaths)
                {
                    var directoryPath = Path.GetDirectoryName(filePath);
                    var filename = Path.GetFileName(filePath);
                    if (Directory.Exists(directoryPath))
                    {
                        foreach(var file in Directory.GetFiles(directoryPath, filename,SearchOption.TopDirectoryOnly))
                        {
                            Context.Project.FileManager.MoveFileToBackup(file);
                        }
                        
                    }
                }
            }
        }

        /// <summary>
        /// Groups the keep paths by directory. For each path to move, it runs MoveDirectoryToBackup
        /// on that path's directory, with the file name as the only move pattern and that
        /// directory's keep names as copy patterns, so a file on both lists is copied and not
        /// moved. Both lists must be non-null. Directory keys are compared as exact strings, so the
        /// same folder written in a different way does not match.
        /// </summary>
        public void BackupFiles(List<string> filePaths, List<string> filePathsToKeep)
        {
            Dictionary<string, List<string>> filesOnDirectoriesToKeep = new Dictionary<string, List<string>>();
            foreach (var fileToKeep in filePathsToKeep)
            {
                // Create a list based on directory
                var directory = Path.GetDirectoryName(fileToKeep);

                if (!string.IsNullOrEmpty(directory))
                {
                    if (!filesOnDirectoriesToKeep.ContainsKey(directory))
                    {
                        filesOnDirectoriesToKeep.Add(directory, new List<string>());
                    }

                    // Add the file that must be kept to the appropriate directory list
                    var fileToKeepName = Path.GetFileName(fileToKeep);
                    if (!string.IsNullOrEmpty(fileToKeepName))
                    {
                        filesOnDirectoriesToKeep[directory].Add(fileToKeepName);
                    }
                }
            }

            foreach (var filePath in filePaths)
            {
                var directory = Path.GetDirectoryName(filePath);

                if (!string.IsNullOrEmpty(directory))
                {
                    var filename = Path.GetFileName(filePath);

                    if (!string.IsNullOrEmpty(filename))
                    {
                        // A directory with no keep entries gets an empty copy list, so every match
                        // there is moved.
                        var filesToBeKeptOnDirectory = new List<string>();

                        if (filesOnDirectoriesToKeep.ContainsKey(directory))
                        {
                            filesToBeKeptOnDirectory = filesOnDirectoriesToKeep[directory];
                        }

                        MoveDirectoryToBackup(Context, directory, ListOperations.Create(filename), filesToBeKeptOnDirectory);

                    }
                }                
            }
        }

        /// <summary>
        /// Since the Mechanical Database can change names we take the 
        /// FIRST one returned when asking for a MechanicalModel from CPS.
        /// This would normally be the one that the container was created with
        /// but we cannot be 100% sure it will normally be the only one in the 
        /// container.
        /// </summary>
        public void BackupMechanicalDatabase()
        {
            // Only the database file and the mesh file are moved here; directories named after the
            // database are left as they are.
            var mechanicalDatabase = GetMechanicalDatabaseFilename();
            
            if (!string.IsNullOrEmpty(mechanicalDatabase))
            {
                Context.Project.FileManager.MoveFileToBackup(mechanicalDatabase);
            }
            var mechanicalMeshDatabase = GetMechanicalMeshDatabaseFilename();
            if (!string.IsNullOrEmpty(mechanicalMeshDatabase))
            {
                Context.Project.FileManager.MoveFileToBackup(mechanicalMeshDatabase);
            }
        }

        public void BackupAssemblyDirectoryFiles()
        {
           var directory = GetModelAssemblyDirectory();
           if (!string.IsNullOrEmpty(directory) && Directory.Exists(directory))
           {
               // Moves every file directly in the assembly directory, with no copy list;
               // subdirectories are not entered.
               MoveDirectoryToBackup(Context,directory,new string[]{"*.*"},null);
           }
		}

        /// <summary>
        /// Passes an empty ignore list because the five-argument overload enumerates that list
        /// without checking it for null.
        /// </summary>
        internal static void MoveDirectoryToBackup(IFullContext context, string directory,
			IEnumerable<string> filePatternsToMove, IEnumerable<string> filePatternsToCopy)
        {
            MoveDirectoryToBackup(context, directory, filePatternsToMove, filePatternsToCopy, new List<string>());
        }

		/// <summary>
		/// Works on the top level of one directory. Ignored files are collected first so that both
		/// later passes can exclude them. Each copy match is backed up and recorded, and move
		/// matches are gathered into a set so that a file matched by several patterns is moved
		/// once. For example, copying "a.dat" and moving "*.dat", with a.dat and b.dat present,
		/// backs up a copy of a.dat and moves only b.dat.
		/// </summary>
		internal static void MoveDirectoryToBackup(IFullContext context, string directory,
			IEnumerable<string> filePatternsToMove, IEnumerable<string> filePatternsToCopy, IEnumerable<string> filePatternsToIgnore)
		{
            if (Directory.Exists(directory))
            {
                Set<string> filesToIgnoreOnAllOperations = new Set<string>();
                foreach (var filePatternToIgnore in filePatternsToIgnore)
                {
                    filesToIgnoreOnAllOperations.AddMany(
                        Directory.GetFiles(directory, filePatternToIgnore, SearchOption.TopDirectoryOnly));
                }

                var filesToCopy = new List<string>();
                if (filePatternsToCopy != null)
                {
                    foreach (var filePatternToCopy in filePatternsToCopy)
                    {
                        foreach (
                            var fileToCopy in Directory.GetFiles(directory, filePatternToCopy, SearchOption.TopDirectoryOnly)
                            )
                        {
                            if (!filesToIgnoreOnAllOperations.Contains(fileToCopy))
                            {
                                context.Project.FileManager.BackupFile(fileToCopy);
                                filesToCopy.Add(fileToCopy);
                            }
                        }
                    }
                }

                var filesToMove = new Set<string>();
                if (filePatternsToMove != null)
                {
                    foreach (var filePatternToMove in filePatternsToMove)
                    {
                        filesToMove.AddMany(Directory.GetFiles(directory, filePatternToMove,
                            SearchOption.TopDirectoryOnly));
                    }
                }
                else
                {
                        // Null move patterns mean every top-level file in the directory.
                        filesToMove.AddMany(Directory.GetFiles(directory));
                }

                foreach (var fileToMove in filesToMove)
                {
                    // A copied file stays in place; only its backup copy exists.
                    if (!filesToCopy.Contains(fileToMove) && !filesToIgnoreOnAllOperations.Contains(fileToMove))
                    {
                        context.Project.FileManager.MoveFileToBackup(fileToMove);
                    }
                }

                
            }
		}
    }
}
