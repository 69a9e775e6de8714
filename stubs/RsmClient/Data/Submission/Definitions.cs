// Stand-in of the RSM client's job definitions: the job's data folder, its destination (cluster
// and queue) and its command.
namespace Melmedex.Rsm.Client.Core.Data.Submission
{
    public class JobDataDefinition
    {
        public JobDataDefinition(string name, string description, string directory)
        {
            Name = name;
            Description = description;
            Directory = directory;
        }

        public string Name { get; private set; }

        public string Description { get; private set; }

        public string Directory { get; private set; }
    }

    public class JobDestinationDefinition
    {
        public JobDestinationDefinition(string cluster, string queue)
        {
            Cluster = cluster;
            Queue = queue;
        }

        public string Cluster { get; private set; }

        public string Queue { get; private set; }
    }

    public class CommandDefinition
    {
        public CommandDefinition(string name, string executable, string workingDirectory, string arguments)
        {
            Name = name;
            Executable = executable;
            WorkingDirectory = workingDirectory;
            Arguments = arguments;
        }

        public string Name { get; private set; }

        public string Executable { get; private set; }

        public string WorkingDirectory { get; private set; }

        public string Arguments { get; private set; }
    }
}
