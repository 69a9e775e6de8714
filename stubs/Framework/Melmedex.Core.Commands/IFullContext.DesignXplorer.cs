// Stand-in of the host framework (see README): written from part 017's calls.
namespace Melmedex.Core.Commands
{
    public partial interface IFullContext
    {
        /// <summary>Keeps a value under a key in the session, for later commands (HasData, GetData).</summary>
        void AddData(string key, object value);

        /// <summary>A write lock of the container that the same thread may take again while it holds it.</summary>
        Melmedex.Core.DataModel.ProjectSystem.ContainerWriteLock ContainerWriteLockRecursive(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference container);
    }
}
