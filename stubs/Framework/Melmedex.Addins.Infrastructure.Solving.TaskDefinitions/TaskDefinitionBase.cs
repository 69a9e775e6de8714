// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Addins.Infrastructure.Solving.Data;
using Melmedex.Addins.Infrastructure.Solving.Sandboxing.TaskFiles;

namespace Melmedex.Addins.Infrastructure.Solving.TaskDefinitions
{
    /// <summary>The job a solver task is sent to the remote solve manager as.</summary>
    public abstract partial class TaskDefinitionBase
    {
    }

    public partial class AdvancedTaskDefinition : TaskDefinitionBase
    {
        public AdvancedTaskDefinition(SolverTask task, string name, AdvancedTaskDefinitionInputData input, AdvancedTaskDefinitionOutputData output)
        {
            Name = name;
            Input = input;
            Output = output;
        }

        public string Name { get; private set; }
        public AdvancedTaskDefinitionInputData Input { get; private set; }
        public AdvancedTaskDefinitionOutputData Output { get; private set; }
    }

    public partial class AdvancedTaskDefinitionInputData
    {
        public AdvancedTaskDefinitionInputData(TaskFileInfo interruptFile, IEnumerable<TaskFileInfo> inputFiles, IEnumerable<TaskFileInfo> inputDirectories, IEnumerable<TaskFileInfo> outputFiles)
        {
            InterruptFile = interruptFile;
            OutputFiles = outputFiles;
        }

        public TaskFileInfo InterruptFile { get; private set; }
        public IEnumerable<TaskFileInfo> OutputFiles { get; private set; }
    }

    public partial class AdvancedTaskDefinitionOutputData
    {
        public AdvancedTaskDefinitionOutputData(IEnumerable<TaskFileInfo> outputFiles, IEnumerable<TaskFileInfo> outputDirectories, IEnumerable<TaskFileInfo> transcripts)
        {
            Transcripts = transcripts;
        }

        public IEnumerable<TaskFileInfo> Transcripts { get; private set; }
    }
}
