/*
 * Copies the files that belong with a legacy ".ad" file into the AUTODYN folder of a system's
 * directory. The parent file's name decides the mode. A name with an underscore starts a
 * continuous set: sibling files and subfolders sharing the part before the last underscore are
 * copied. Otherwise every other ".ad" file in the same folder is copied. The parent file itself is
 * never copied here, and existing files at the target are overwritten.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Melmedex.Core.Commands;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.ProjectSchematic.Data;

namespace Melmedex.AUTODYN.Commands
{
    [Command(Name = "ProcessLegacyData"
        , Namespace = "Autodyn" )]
    public class ProcessLegacyData : ICommand
    {
        [Parameter]
        public DataContainerReference container;
        [Parameter]
        public string parentFile;

        public void Execute(IFullContext context)
        {
            // The target is the "ATD" add-in folder inside the container's unique system
            // directory.
            string systemDir = GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(context, container);
            string autodynDir = context.Project.FileManager.GetActiveAddinDirectoryPath(systemDir, "ATD");

            string archieveDir = Path.GetDirectoryName(parentFile);
            string parentFileName = Path.GetFileName(parentFile);
            string parentContinuosFileName = string.Empty;
            bool isContinuous = false;
             // Example: "blast_0005.ad" gives the prefix "blast" and turns on continuous mode.
             if (parentFileName.Contains("_"))
            {
                int index = parentFileName.LastIndexOf('_');
                parentContinuosFileName = parentFileName.Substring(0,index);
                isContinuous = true;
            }

            List<string> filelist = new List<string>();
            DirectoryInfo d = new DirectoryInfo(archieveDir);
            FileInfo[] Files = d.GetFiles(); //Getting all the files in the directory
            foreach (FileInfo file in Files)
            {
                string fileName = file.Name;
                if (file.Name != parentFileName)
                {
                    // With prefix "blast", "blast_0010.ad" is copied because "blast" equals its
                    // part before the last underscore, while "old_blast_1.ad" is skipped. A name
                    // with no underscore, such as "blast.ad", is copied if it contains "blast"
                    // anywhere.
                    if (isContinuous)
                    {
                        int indFileName = fileName.LastIndexOf('_');
                        if (indFileName == -1)
                        {
                            if (fileName.Contains(parentContinuosFileName))
                                filelist.Add(file.FullName);                            
                        }
                        else
                        {
                            string matFileName = fileName.Substring(0, indFileName);
                            if (matFileName == parentContinuosFileName)
                                filelist.Add(file.FullName);
                        }
                        
                    }
                    else
                    {
                        // In non-continuous mode, files are matched only by an exact ".ad"
                        // extension.
                        if (file.Extension == ".ad")
                            filelist.Add(file.FullName);
                    }
                }
            }

           
            // Copies use the file name alone, so each lands directly in the ATD folder and
            // replaces a file of the same name.
            foreach (string filePath in filelist)
                        {
                            string fileName = Path.GetFileName(filePath);
                            string destinationPath = autodynDir + "\\" + fileName;
                            System.IO.File.Copy(filePath, destinationPath,true);
                        }

            // Subfolders are copied only for a continuous set.
            if (!isContinuous)
                return;

            DirectoryInfo[] dirArr = d.GetDirectories();

            foreach (DirectoryInfo dir in dirArr)
            {
                string directoryName = dir.Name;
                if (directoryName.Contains(parentContinuosFileName))
                {
                    // A subfolder whose name contains the prefix is recreated under the ATD
                    // folder, and only its top-level files are copied, not nested folders.
                    System.IO.Directory.CreateDirectory(autodynDir + "\\" + directoryName);
                    FileInfo[] files = dir.GetFiles();
                    foreach (FileInfo file in files)
                    {
                        string fileName = file.Name;
                        string destinationPath = autodynDir + "\\" + directoryName + "\\" + fileName;
                        System.IO.File.Copy(file.FullName, destinationPath, true);
                    }
                }
            }
            
        }
    }
}
