// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.DataModel.ProjectSystem
{
    /// <summary>What a command reads of the project it runs in.</summary>
    public partial interface IProject
    {
        string GetContainerType(DataContainerReference container);
        void SignalOutputsGenerated(DataContainerReference container);
    }
}
