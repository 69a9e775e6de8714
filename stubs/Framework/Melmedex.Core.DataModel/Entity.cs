// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.DataModel
{
    /// <summary>An entity of the project, as events hand entities on; a data reference is one.</summary>
    public abstract partial class Entity
    {
    }
}
