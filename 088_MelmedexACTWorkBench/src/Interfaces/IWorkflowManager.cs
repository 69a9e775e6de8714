using Melmedex.ACT.Core.Workflow;

namespace Melmedex.ACT.WorkBench.Interfaces
{
    /// <summary>
    /// Registers workflows.
    /// </summary>
    public interface IWorkflowManager
    {
        /// <summary>
        /// Takes one workflow extension definition per call.
        /// </summary>
        void RegisterWorkflow(WorkflowExtensionDefinition workflowExtensionDefinition);
    }

    /// <summary>
    /// Provides access to the workflow manager.
    /// </summary>
    public interface IWorkflowManagerProvider
    {
        /// <summary>
        /// Returns the manager through which workflows are registered.
        /// </summary>
        IWorkflowManager GetWorkflowManager();
    }
}
