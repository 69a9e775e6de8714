// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.IO;
using System.Linq;
using Melmedex.Addins.Infrastructure.Solving.Data;
using Melmedex.Rsm.Client.Core;
using Melmedex.Rsm.Client.Core.Data.Submission;

namespace Melmedex.JobManager
{
    /// <summary>
    /// Submits an add-in's jobs to the remote solve manager (its client stand-in runs a job on this machine, in the job's
    /// folder). A job's programs are the commands file (commands.xml) in its folder; each runs with the application and
    /// arguments of this platform (Linux64 under Mono, Win64 otherwise).
    /// </summary>
    public partial class JobManager
    {
        private ulong lastId;

        public JobToken SubmitJob(ComponentSolveSettingsForAddinEntity settings, JobDefinition definition)
        {
            JobCommandPlatform platform = Environment.OSVersion.Platform == PlatformID.Unix ? JobCommandPlatform.Linux64 : JobCommandPlatform.Win64;
            JobCommands commands = JobCommands.ReadXmlFrom(Path.Combine(definition.WorkingDirectory, "commands.xml"));
            ISubmissionClient client = SubmissionFactory.CreateAuto(Requirements.CreateRsm()).CreateSubmissionClient();
            int exitCode = 0;
            foreach (JobCommand command in commands.Commands)
            {
                string application = JobCommand.For(command.Applications.Applications, platform).FirstOrDefault();
                if (application == null)
                    throw new InvalidOperationException("The job's program has no application for " + platform + ".");
                string arguments = string.Join(" ", JobCommand.For(command.Arguments.Arguments, platform));
                IInteractionClient result = client.SubmitAndWait(new JobDestinationDefinition("localhost", "local"),
                    new JobDataDefinition(definition.Name, definition.Type, definition.WorkingDirectory),
                    new CommandDefinition(command.CommandName, application, definition.WorkingDirectory, arguments));
                exitCode = result.ExitCode;
                if (exitCode != 0) break;
            }
            return new JobToken(++lastId, exitCode);
        }
    }
}
