// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.CodeGeneration
{
    /// <summary>Base of the classes whose properties describe what the code generator adds to a data object.</summary>
    public abstract class EntityMeta
    {
    }
}
