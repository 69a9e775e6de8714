// Stand-in of the RSM client's submission client: runs the job's command on this machine, in
// the job folder, and waits for it.
using System.Diagnostics;
using System.IO;
using Melmedex.Rsm.Client.Core.Data.Submission;

namespace Melmedex.Rsm.Client.Core
{
    public interface ISubmissionClient
    {
        IInteractionClient SubmitAndWait(JobDestinationDefinition destination, JobDataDefinition jobData, CommandDefinition command);
    }

    public interface IInteractionClient
    {
        int ExitCode { get; }
    }

    internal class SubmissionClient : ISubmissionClient
    {
        public IInteractionClient SubmitAndWait(JobDestinationDefinition destination, JobDataDefinition jobData, CommandDefinition command)
        {
            Directory.CreateDirectory(jobData.Directory);
            var start = new ProcessStartInfo(command.Executable, command.Arguments)
            {
                WorkingDirectory = jobData.Directory,
                UseShellExecute = false
            };
            using (Process process = Process.Start(start))
            {
                process.WaitForExit();
                return new InteractionClient(process.ExitCode);
            }
        }
    }

    internal class InteractionClient : IInteractionClient
    {
        public InteractionClient(int exitCode)
        {
            ExitCode = exitCode;
        }

        public int ExitCode { get; private set; }
    }
}
