// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.DataSpecs;

namespace Melmedex.Core.DataModel.DataObjects
{
    public partial class DynamicDataObject
    {
        /// <summary>An object not yet in a container, named when DataObjectContainer.AddDataObject adds it.</summary>
        public DynamicDataObject(DataEntitySpec spec, string name) : this(spec)
        {
            NameOnJoin = name;
        }
    }
}
