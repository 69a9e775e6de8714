// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Linq;

namespace Melmedex.Core.DataModel.DataObjects
{
    public partial class DataObject
    {
        /// <summary>Whether the object has a property of that name (a [Spec] member or a dynamic property).</summary>
        public bool HasProperty(string name)
        {
            DynamicDataObject dynamic = this as DynamicDataObject;
            if (dynamic != null && dynamic.HasDynamicProperty(name)) return true;
            return Melmedex.Core.DataSpecs.TypeSpec.GetSpecMembers(GetType()).Any(m => m.Name == name);
        }
    }
}
