// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Addins.Infrastructure.Interfaces
{
    /// <summary>A data object that can drop what it produced.</summary>
    public interface IResettable
    {
        void Reset();
    }
}
