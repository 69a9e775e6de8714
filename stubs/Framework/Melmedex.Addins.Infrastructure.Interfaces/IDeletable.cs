// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Addins.Infrastructure.Interfaces
{
    /// <summary>A data object that removes what it owns when its container or entity is deleted.</summary>
    public partial interface IDeletable
    {
        void Delete();
    }
}
