// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.DataModel.ProjectSystem
{
    public partial class Project
    {
        public bool ContainsSignificantData(DataContainerReference container)
        {
            lock (containers) return significant.Contains(container);
        }

        /// <summary>The container's outputs are gone: it is modified again.</summary>
        public void SignalOutputsReset(DataContainerReference container)
        {
            SignalModified(container);
        }
    }
}
