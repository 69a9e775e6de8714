// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Persistence
{
    /// <summary>A model the project saves and resumes.</summary>
    public partial interface IPersistableModel
    {
    }
}
