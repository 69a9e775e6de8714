// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.DataSpecs
{
    public partial class TypeSpecAttribute : Attribute
    {
        /// <summary>The entity type name of a data object class (its [DataEntity] name).</summary>
        public static string GetTypeString(Type type)
        {
            var entity = (DataEntityAttribute)GetCustomAttribute(type, typeof(DataEntityAttribute));
            return entity != null && entity.Name != null ? entity.Name : type.Name;
        }
    }
}
