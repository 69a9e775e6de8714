// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;

namespace Melmedex.JobManager
{
    /// <summary>What a job needs: the files it uploads and downloads, its folder, name and type, and what comes back.</summary>
    public partial class JobDefinition
    {
        public JobDefinition() { }

        public JobDefinition(List<JobFileInfo> inputFiles, List<JobFileInfo> outputFiles, string workingDirectory, string name, string type, DownloadOption downloadOption)
        {
            InputFiles = inputFiles;
            OutputFiles = outputFiles;
            WorkingDirectory = workingDirectory;
            Name = name;
            Type = type;
            DownloadOption = downloadOption;
        }

        public List<JobFileInfo> InputFiles { get; private set; }
        public List<JobFileInfo> OutputFiles { get; private set; }
        public string WorkingDirectory { get; private set; }
        public string Name { get; private set; }
        public string Type { get; private set; }
        public DownloadOption DownloadOption { get; private set; }
    }

    /// <summary>A file of a job, by its name in the job's folder.</summary>
    public partial class JobFileInfo
    {
        public JobFileInfo(string name) { Name = name; }

        public string Name { get; private set; }
    }

    public enum DownloadOption
    {
        DownloadAll,
        DownloadOutputs,
        DownloadNone
    }
}
