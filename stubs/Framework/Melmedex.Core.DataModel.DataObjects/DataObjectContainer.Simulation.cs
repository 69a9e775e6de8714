// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Core.DataModel.DataObjects
{
    public partial class DataObjectContainer
    {
        /// <summary>The spec of a dynamic type the container's objects were made with; unknown types throw.</summary>
        public object GetTypeSpec(string typeName)
        {
            foreach (DynamicDataObject data in GetDataObjectsByType<DynamicDataObject>())
                if (data.Spec != null && data.Spec.TypeName == typeName)
                    return data.Spec;
            throw new TypeSpecRepository.TypeSpecNotFoundException(typeName);
        }
    }
}
