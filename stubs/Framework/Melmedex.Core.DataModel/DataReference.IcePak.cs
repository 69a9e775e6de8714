// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Core.DataModel
{
    public partial class DataReference
    {
        /// <summary>The spec of the entity the reference points at: its object's spec (the [Spec] members of its class with
        /// their labels, or the spec of its run-time type); where the project holds no such object, the spec of its type.</summary>
        public DataEntitySpec GetTypeSpec(IQueryContext context)
        {
            if (context.Project.HasDataEntity(this)) return (DataEntitySpec)context.Project.GetDataObject(this).TypeSpec;
            return DataEntitySpec.OfType(Type);
        }
    }
}
