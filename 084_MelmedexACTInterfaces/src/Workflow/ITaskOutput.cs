namespace Melmedex.ACT.Interfaces.Workflow
{
    /// <summary>
    /// An output item of a workflow task.
    /// </summary>
    public interface ITaskOutput
    {
    }
}
