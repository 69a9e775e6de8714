using Melmedex.Core.Commands;
using Melmedex.Core.ProgressMonitoring;
using System.Diagnostics;
using System.Text;

namespace Melmedex.ExternalConnectionAddin
{
    /// <summary>
    /// Commmand to start a process
    /// </summary>
    [Command("StartProcess", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Hidden)]
    public partial class StartProcessCommand : ICommand
    {
        /// <summary>
        /// Path to the file to be executed
        /// </summary>
        [Parameter]
        public string FileName;

        /// <summary>
        /// Arguments passed to the file being executed
        /// </summary>
        [Parameter]
        public string Arguments;

        /// <summary>
        /// Wait for the process to exit before returning
        /// </summary>
        [Parameter]
        public bool WaitForExit;

        /// <summary>
        /// Container of the system
        /// </summary>
        [Parameter(IsOptional = true)]
        public string WorkingDirectory;

        /// <summary>
        /// Passed with WorkingDirectory to the error check after a zero exit code.
        /// </summary>
        [Parameter(IsOptional = true)]
        public string ErrorFile;

        /// <summary>
        /// Standard out from the process
        /// </summary>
        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<string> ProcessOutput;

        /// <summary>
        /// Execute command
        /// </summary>
        public void Execute(IFullContext context)
        {
            using var process = new Process();
            process.StartInfo.FileName = FileName;
            process.StartInfo.Arguments = Arguments;
            process.StartInfo.CreateNoWindow = true;
            // Shell execute must be off for the output and error streams to be redirected.
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.RedirectStandardOutput = true;
            process.StartInfo.RedirectStandardError = true;
            if (!string.IsNullOrEmpty(WorkingDirectory))
            {
                process.StartInfo.WorkingDirectory = WorkingDirectory;
            }

            // Subscribed before the process starts and never removed in this method.
            context.CommandCancellationStatusChanged += Instruction.OnInterrupt;

            process.Start();

            if (WaitForExit)
            {
                // Error output is read in the background while standard output is read to the end;
                // reading one fully before the other can deadlock when the unread pipe fills.
                var errorReader = process.StandardError.ReadToEndAsync();
                ProcessOutput.Set(process.StandardOutput.ReadToEnd());
                // Called after the output is drained so the wait cannot block on a full pipe.
                process.WaitForExit();
                
                // A nonzero exit code fails the command with the error output, and the error file
                // is then not checked.
                if (process.ExitCode != 0)
                {
                    StringBuilder message = new StringBuilder();
                    message.AppendLine(string.Format("Execution of application {0} exited with an error", FileName));
                    message.AppendLine(errorReader.Result);
                    throw new UserReadableFailureException(message.ToString());
                }

                Instruction.checkForErrors(ErrorFile, WorkingDirectory);
            }

            // Without WaitForExit nothing is read or checked, so ProcessOutput stays unset and the
            // process keeps running after Dispose.
        }
    }
}
