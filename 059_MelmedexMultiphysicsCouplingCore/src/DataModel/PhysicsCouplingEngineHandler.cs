namespace Melmedex.MultiphysicsCoupling.Core.DataModel
{
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;
    using System.Threading;
    using Melmedex.Addins.Infrastructure.Exceptions;
    using Melmedex.Addins.Infrastructure.StaticHelpers;
    using Melmedex.Core.Locale;
    using Melmedex.MultiphysicsCoupling.Core.Core;

    /// <summary>
    /// Implements the <c>MultiphysicsCouplingService</c> for a local client,
    /// where <c>MultiphysicsCouplingService</c> is an interface for generic
    /// multiphysics coupling service that can handle a variety of bidirectional data transfers
    /// between multiple external (and internal) solvers and ACT hosted solvers.
    /// </summary>
    internal class PhysicsCouplingEngineHandler : LocalMultiphysicsCouplingService
    {
        /// <summary>
        /// Initializes a new instance of the PhysicsCouplingEngineHandler class.
        /// </summary>
        /// <param name="workingDirectory">Working directory of coupling service</param>
        /// <param name="inputFilePath">PMDF file path string</param>
        /// <param name="additionalCommandLineArguments">Command-line arguments</param>
        public PhysicsCouplingEngineHandler(string workingDirectory, string inputFilePath, string additionalCommandLineArguments) :
            base(workingDirectory, inputFilePath, additionalCommandLineArguments)
        {
         }

        /// <summary>
        /// Start the underlying service
        /// </summary>
        public override void Start()
        {
            ProcessStartInfo processStartInfo = new ProcessStartInfo();

            string nprocs = "2";
            // A missing, non-numeric, zero or negative AIM_PC_NPROCS keeps the default of 2
            // processors.
            string number_of_processors = System.Environment.GetEnvironmentVariable("AIM_PC_NPROCS");
            int parsedProcessors;
            if (number_of_processors != null &&
                int.TryParse(number_of_processors, NumberStyles.Integer, CultureInfo.InvariantCulture, out parsedProcessors) &&
                parsedProcessors > 0)
            {
                nprocs = parsedProcessors.ToString(CultureInfo.InvariantCulture);
            }
            
            string afdLocation = Path.Combine(
                PathHelper.InstallDirectory,
                Path.Combine("AFD", "bin"));
            
            // Specifying the -R option to send the WB log file to a file in AFD
            processStartInfo.Arguments = string.Empty;
            // Windows launches the batch script and other platforms the plain script, through
            // /bin/sh so that the shell sends its output to the scratch file.
            if (System.Environment.OSVersion.Platform == System.PlatformID.Win32NT)
            {
                afdLocation = Path.Combine(afdLocation, "afd.bat");
                processStartInfo.FileName = afdLocation;
                // The text is built by concatenation and contains no placeholders, so
                // string.Format leaves it unchanged. With UseShellExecute false the redirection is
                // passed to the script as arguments rather than handled by a shell.
                processStartInfo.Arguments = string.Format(
                CultureInfo.InvariantCulture,
                "3ddp -m mapping -t" + nprocs + " -R wb2cosim.py > " +
                FilesHandler.ScratchSCLFileName);
            }
            else
            {
                afdLocation = Path.Combine(afdLocation, "afd");
                processStartInfo.FileName = "/bin/sh";
                processStartInfo.Arguments = string.Format(
                CultureInfo.InvariantCulture,
                "-c \"'{0}' 3ddp -m mapping -t{1} -R wb2cosim.py > '{2}'\"",
                afdLocation,
                nprocs,
                FilesHandler.ScratchSCLFileName);
            }
                           
            processStartInfo.WorkingDirectory = workingDirectory;
            processStartInfo.CreateNoWindow = true;
            processStartInfo.UseShellExecute = false;
             
            // Check for existing scServer.scs (from an earlier run) and remove it if exists
            this.remotingConfigurationFilePath = Path.Combine(workingDirectory, "scServer.scs");

            try
            {
                // A stale file from an earlier run would end the wait loop below before the new
                // service had written its own.
                this.RemoveRemotingConfigurationFile();
            }
            catch (IOException e)
            {
                // An IOException on removal is taken to mean another service still holds the file.
                throw new AddinUserException(
                    Message.Format(
                    "Unable to start the coupling service.  An existing remoting configuration file already exists at {0}.  Is another coupling service running in this working directory?",
                    this.remotingConfigurationFilePath),
                    e);
            }

            // Set the time we will wait before we determine the file will never exist
            this.remotingConfigurationFileWaitTimeoutSeconds = 600;
            
            // Just copy a script file to the local directory
            try
            {
                string sourceScriptFilePath = Path.Combine( 
                    PathHelper.AddinsBaseDirectory,
                    Path.Combine("MultiphysicsCoupling",
                    Path.Combine("Metadata", "wb2cosim.py")));
                string destinationScriptFilePath = Path.Combine(workingDirectory, "wb2cosim.py");
                // File.Copy overwrites a script left by an earlier run.
                File.Copy(sourceScriptFilePath, destinationScriptFilePath, true); 
            }
            catch (System.SystemException ex)
            {
                throw new AddinUserException(Message.Format("Unable to copy script to working directory."), ex);
            }

            // Launch the coupling service
            couplingService = Process.Start(processStartInfo);

            // Wait for the remoting configuration file to be written or that we have determined it will never exist
            int elapsedTime = 0;
            // Polled every 100 ms; with the 600 second timeout that is up to 6000 checks before
            // giving up.
            while (!File.Exists(this.remotingConfigurationFilePath))
            {
                Thread.Sleep(100);
                elapsedTime += 100;
                // The counter only adds sleep time, so time spent in File.Exists makes the real
                // wait somewhat longer.
                if (elapsedTime > this.remotingConfigurationFileWaitTimeoutSeconds * 1000)
                {
                    throw new AddinUserException(
                        Message.Format(
                        "The coupling service did not write the remoting configuration file {0} after {1} seconds.  Unable to connect solvers to coupling service.",
                        this.remotingConfigurationFilePath,
                        this.remotingConfigurationFileWaitTimeoutSeconds));
                }
            }

            // Get the host/port/licensing information from the file
            this.couplingServiceRemotingFileReader.ReadRemotingConfigurationFile(this.remotingConfigurationFilePath);
        }

        /// <summary>
        /// Terminate the underlying physics coupling engine service
        /// </summary>
        public override void Terminate()
        {
            if (couplingService != null)
            {
                string fileName = string.Empty;
                if (System.Environment.OSVersion.Platform == System.PlatformID.Win32NT)
                {
                    // The cleanup script is found by file-name prefix; the first match in
                    // directory order is run.
                    string[] files = Directory.GetFiles(this.workingDirectory);

                    foreach (string file in files)
                    {
                        if (Path.GetFileName(file).StartsWith("cleanup-afd"))
                        {
                            fileName = file;
                            break;
                        }
                    }

                    if (!string.IsNullOrEmpty(fileName))
                    {
                        ProcessStartInfo processStartInfo = new ProcessStartInfo()
                        {
                            FileName = fileName,
                            Arguments = string.Empty
                        };

                        Process process = Process.Start(processStartInfo);
                        // The cleanup script is waited on before waiting for the service, which it
                        // is expected to stop.
                        process.WaitForExit();
                        process.Dispose();
                    }
                }

                // This waits with no timeout, so Terminate blocks until the service exits; on
                // other platforms nothing here asks it to stop.
                couplingService.WaitForExit();
            }
        }
    }
}
