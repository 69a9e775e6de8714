using Melmedex.Utilities.Sdk;
namespace Melmedex.ACT.Interfaces.Workflow
{
    /// <summary>
    /// Task interface
    /// </summary>
    [PublishedAttribute]
    public interface ITask
    {
        /// <summary>
        /// Name
        /// </summary>
        [PublishedAttribute]
        string Name { get; }
        /// <summary>
        /// Task Id
        /// </summary>
        [PublishedAttribute]
        string TaskId { get; }
        /// <summary>
        /// Caption
        /// </summary>
        [PublishedAttribute]
        string Caption { get; set; }
        /// <summary>
        /// Task Group
        /// </summary>
        [PublishedAttribute]
        ITaskGroup TaskGroup { get; }
        /// <summary>
        /// Internal object (<see cref="IWorkflowTask"/>).
        /// </summary>
        [PublishedAttribute]
        object InternalObject { get; }
    }
}
