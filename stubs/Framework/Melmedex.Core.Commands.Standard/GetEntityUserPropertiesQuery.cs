// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Utilities.Collections;

namespace Melmedex.Core.Commands.Standard
{
    /// <summary>The properties a user defined on an entity (a dynamic entity's own members) with their values.</summary>
    public static partial class GetEntityUserPropertiesQuery
    {
        public static ReadOnlyDictionary<string, object> InvokeAndWait(IQueryContext context, DataReference entity)
        {
            var values = new Dictionary<string, object>();
            DynamicDataObject dynamic = context.Project.GetDataObject(entity) as DynamicDataObject;
            if (dynamic != null)
                foreach (string name in dynamic.Spec.Members.Keys) values[name] = dynamic.GetDynamicProperty(name);
            return new ReadOnlyDictionary<string, object>(values);
        }
    }
}
