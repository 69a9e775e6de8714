using System.IO;
using Melviren.CCL;
using Melmedex.CFX.Foundation.Utils;
using Melmedex.CFX.CFXCore.App;

namespace Melmedex.CFX.CFXCore.Utils
{
    /// <summary>
    /// Helper methods for querying things from the CCLAPI
    /// New helper methods can be added without affecting compatibility.
    /// </summary>
    public static class CclApiHelpers
    {
		internal const string InitialPartitionFileCclKey = "SIMULATION CONTROL/EXECUTION CONTROL/RUN DEFINITION/Initial Partition File";

		internal const string InitialValuesSpecificationKey = "SIMULATION CONTROL/EXECUTION CONTROL/RUN DEFINITION/INITIAL VALUES SPECIFICATION";

		internal const string InitialValueFileNamePathFormat = "SIMULATION CONTROL/EXECUTION CONTROL/RUN DEFINITION/INITIAL VALUES SPECIFICATION/{0}/File Name";

		internal const string FlameletLibraryFileExtension = ".fll";

        /// <summary>
        /// Loads the CCLAPI container with the contents of the input file.
        /// </summary>
        /// <param name="pathToSolverInputFile"></param>
        public static void LoadCCLFromSolverInputFile(this CCLAPI cclapi, string pathToSolverInputFile)
        {
            // If the file is missing, the call returns quietly and leaves the CCLAPI unchanged.
            if (!File.Exists(pathToSolverInputFile))
            {
                return;
            }
            var startupDirectory = Path.GetDirectoryName(Path.GetFullPath(pathToSolverInputFile));
            CFXDFileAppInfo cueAppInfo = new CFXDFileAppInfo(startupDirectory);
            CUEAppRunner cueAppRunner = new CUEAppRunner();
            var argsList = new CUEAppArgList();
            // The temporary output is written beside the input file, so that directory must be
            // writable.
            var tempFile = Path.Combine(startupDirectory, Path.GetRandomFileName() + ".tmp");
            argsList.addArg("-read-cmds", pathToSolverInputFile, true);
            argsList.addArg("-output", tempFile, true);
            cueAppRunner.Start(argsList, cueAppInfo);
            // The call blocks until the external tool exits.
            var exitCode = cueAppRunner.Join();
            // On a non-zero exit code nothing is loaded, and any temporary file that was written
            // is removed.
            try
            {
                if(exitCode == 0)
                {
                    string cclSource;
                    using (var fs = new FileStream(tempFile, FileMode.Open))
                    {
                        using (var sr = new StreamReader(fs))
                        {
                            cclSource = sr.ReadToEnd();
                        }
                    }
                    cclapi.LoadCCLData(cclSource);
                }
            }
            finally
            {
                // The temporary file is deleted whether or not the load succeeds.
                if(File.Exists(tempFile))
                {
                    File.Delete(tempFile);
                }
            }
           
        }
    }
}
