// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Addins.Infrastructure.Interfaces
{
    /// <summary>A data object that deletes the objects it holds in its container when it is deleted.</summary>
    public interface IDeeplyDeletableFromContainer
    {
        void DeleteContainedDataObjects();
    }
}
