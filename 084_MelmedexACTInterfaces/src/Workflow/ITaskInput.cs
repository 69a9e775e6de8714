namespace Melmedex.ACT.Interfaces.Workflow
{
    /// <summary>
    /// An input item of a workflow task.
    /// </summary>
    public interface ITaskInput
    {
    }
}
