using System;
using System.Security.Cryptography;
using Melmedex.AQWA.DataModel.StringConstants;
using Melmedex.Core.Events;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using System.IO;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Core.ProgressMonitoring;

namespace Melmedex.AQWA.Commands
{
    #region ACLE

    /// <summary>
    /// Release the ACLE for use by another sharing editor or process
    /// </summary>
    [CommandAttribute(Namespace = "AQWA", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.WorkflowPublic)]
    public class AcleReleaseCallBackProject : ICommand
    {
        /// <summary>
        /// Full HASH code identifier for the Model component
        /// </summary>
        [ParameterAttribute]
        public string modelHash;

        /// <summary>
        /// Blocks until the release request has been handled, so the lock is free for another
        /// editor when the command returns.
        /// </summary>
        public void Execute(IFullContext context)
        {
            Melmedex.Core.Events.RequestAcleReleaseEvent e = new Melmedex.Core.Events.RequestAcleReleaseEvent(AQWAEventTopics.AQWA);
            // Subscribers find the model by the "AQWAModelHash" key, so this key must match what
            // they read.
            e.AddData("AQWAModelHash", modelHash);

            context.EventManager.PublishAndWait(e);
        }
    }
    #endregion

    #region Project Backup

    /// <summary>
    /// backup before we open, after we create 1st, files will remain the resumed versions
    /// until a project save is done
    /// </summary>
    [CommandAttribute(Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Internal, Namespace = "AQWA")]
    [DataContainerMethodForJournalingAttribute("Melmedex.AQWA.CoreAddin:" + DataEntityExposed.AQWAModel, "BackupAQWAProject")]
    public class BackupAQWAProject : ICommand
    {
        /// <summary>
        /// Model container to find which Model we are acting on
        /// </summary>
        [ParameterAttribute]
        public DataContainerReference dcr;

        /// <summary>
        /// Backs up the model's database file, its mesh file and the files in the model's "AQ"
        /// subfolders into the project's backup area.
        /// </summary>
        public void Execute(IFullContext context)
        {
            DataSourceHelper dsh = new DataSourceHelper(context);
            DataReference modelContainer = dsh.GetEntity(dcr, DataEntityExposed.AQWAModel);
            string hashCode = DataModelHelper.GetProperty<string>(context, modelContainer, "ModelHash");
            CoreAddin.AddinConnectionManager acm;
            CoreAddin._addinConMgrDic.TryGetValue(hashCode, out acm);
            DataReference projectFileReference = DataModelHelper.GetProperty<DataReference>(context, modelContainer, "FileReference");
            // A model with no file reference has nothing to back up.
            if (projectFileReference != null)
            {
                string backupFileName = DataModelHelper.GetProperty<string>(context, projectFileReference, "Location");
                // to backup aqdb.mesh file for FE model
                string oldFileName = backupFileName;
                // For example "C:\p\model.aqdb" gives "C:\p\model.aqdb.mesh".
                string oldMeshFileName = oldFileName + ".mesh";
                //get backup files directory and add new file name
                string directoryName = Path.GetDirectoryName(oldFileName);
                string fileName = Path.GetFileName(oldFileName);
                string backUpRootDir = context.Project.FileManager.ProjectFilesBackupDirectoryPath;
                // component directory unique name (X CShema directory)
                string systemDir = GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(context, dcr);
                string workingDir = context.Project.FileManager.DesignPointWorkDirectoryName;
                String backUpFileName = backUpRootDir + "\\" + workingDir + "\\" + systemDir + "\\" + fileName;
                // If the database file is missing, nothing is backed up, including the mesh file
                // and the subfolders.
                if (!string.IsNullOrEmpty(oldFileName) && File.Exists(oldFileName))
                {
                    string backupDirName = StaticStrings.AQWA.Substring(0, 2);/*"AQ"*/
                    context.Project.FileManager.BackupFile(oldFileName);
                    // Called even for models without a mesh file; this does not check whether the
                    // mesh file exists.
                    context.Project.FileManager.BackupFile(oldMeshFileName);
                    string changedDirectoryName = directoryName;
                    // The subdirectory sits beside the database file and is named "AQ", the first
                    // two characters of StaticStrings.AQWA.
                    changedDirectoryName = changedDirectoryName + "\\" + backupDirName;
                    if (Directory.Exists(changedDirectoryName))
                    {
                        // Only files in the immediate subfolders are backed up. Files placed
                        // directly in "AQ" or nested more deeply are skipped.
                        string[] designPtFolder = Directory.GetDirectories(changedDirectoryName);
                        foreach (string folder in designPtFolder)
                        {
                            // Get all files and copy them
                            string[] files = Directory.GetFiles(folder);
                            foreach (string file in files)
                            {
                                context.Project.FileManager.BackupFile(file);
                            }
                        }
                    }
                }
            }
        }
    }
    #endregion
}
