// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.DataSpecs;

namespace Melmedex.Core.DataModel.DataObjects
{
    /// <summary>An object with [Spec] properties: its type spec, shared by the objects of its class.</summary>
    public abstract partial class PropertyObject
    {
        public TypeSpec TypeSpec { get { return TypeSpec.Of(GetType()); } }
    }
}
