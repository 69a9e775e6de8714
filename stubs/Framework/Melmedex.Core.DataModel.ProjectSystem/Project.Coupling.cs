// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Core.DataModel.ProjectSystem
{
    public partial class Project
    {
        /// <summary>True when the object's entity type is the type or derives from it (a base class declared as that entity), or
        /// when it is a dynamic object made on a spec of that type name.</summary>
        private static bool IsOfEntityType(DataObject data, string type)
        {
            if (data.EntityType == type) return true;
            var dynamic = data as DynamicDataObject;
            if (dynamic != null && dynamic.Spec != null && dynamic.Spec.TypeName == type) return true;
            for (Type t = data.GetType().BaseType; t != null && t != typeof(DataObject); t = t.BaseType)
            {
                var entity = (DataEntityAttribute)Attribute.GetCustomAttribute(t, typeof(DataEntityAttribute), false);
                if (entity != null && entity.Name == type) return true;
            }
            return false;
        }
    }
}
