/*
 * Copies result files from a simulation solution's working directory into a chosen output
 * directory. ExecuteCommand first creates the output directory if needed, then ExportResultFiles
 * looks up the solution's system ID and its "MECH" add-in directory. It copies every file matching
 * four extension patterns into the output directory, replacing files that already exist.
 * ValidateArguments is a separate check that rejects any container that is not a simulation
 * solution.
 */
using System;
using System.IO;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;

namespace Melmedex.Simulation.Core.Commands
{
    [Command("ExportResults", Namespace = "Mechanical", Exposure = ExposureLevel.Hidden)]
    [DataContainerMethodForJournaling("Melmedex.Simulation.Core.Addin:SimulationSolution", "Export")]
    public class ExportResults : CommandHelper
    {

        [Parameter] 
        public Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Solution;
        
        [Parameter(SpecType = typeof(FilePathSpec))]
        public string DirectoryPath;
        

        /// <summary>
        /// Executes the Command.
        /// </summary>
        /// <param name="context">The full simulation process context</param>
        public override void ExecuteCommand(IFullContext context)
        {
            DirectoryInfo directory = new DirectoryInfo(DirectoryPath);
            // File.Copy fails when the target directory is missing, so the directory has to exist
            // before any copying starts.
            if (!directory.Exists)
            {
                directory.Create();
            }

            ExportResultFiles(context);
        }

        public override void ValidateArguments(IFullContext context)
        {
            string containerType = context.Project.GetContainerType(Solution);

            // The match is exact and case-sensitive, so a type string that differs only in letter
            // case is rejected.
            if (!containerType.Equals("Melmedex.Simulation.Core.Addin:SimulationSolution"))
            {
                throw new InvalidOperationException(Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
            }
        }

        private void ExportResultFiles(IFullContext context)
        {
            // A null Solution copies nothing and raises no error.
            if (Solution != null)
            {
                string systemID = ProjectHierarchyHelpers.GetSystemIDForContainer(context, Solution);
                string path = context.Project.FileManager.GetActiveAddinDirectoryPath(systemID, "MECH");

                CopyFiles(path, "*.db", DirectoryPath);
                CopyFiles(path, "*.rth", DirectoryPath);
                CopyFiles(path, "*.rmg", DirectoryPath);
                CopyFiles(path, "*.rst", DirectoryPath);
            }
        }

        private void CopyFiles(string sourceDir, string extension, string destDir){
            bool overwrite = true;
            // GetFiles looks only in sourceDir itself, not in its subfolders, and throws if that
            // directory does not exist.
            string[] files = Directory.GetFiles(sourceDir, extension);
            FileInfo fileInfo;
            string destFilePath;

            foreach (string file in files)
            {
                fileInfo = new FileInfo(file);
                // For example, destDir "C:\out" and a source file "...\MECH\file.rst" give the
                // target "C:\out\file.rst".
                destFilePath = destDir + Path.DirectorySeparatorChar + fileInfo.Name;
                File.Copy(file, destFilePath, overwrite);
            }
        }
    }
}
