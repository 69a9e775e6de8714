// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.DataSpecs
{
    public partial class TypeSpecAttribute : Attribute
    {
        /// <summary>The entity type of a data object class: the name in its [DataEntity], else the class name.</summary>
        public static string GetTypeString(Type type)
        {
            DataEntityAttribute entity = (DataEntityAttribute)GetCustomAttribute(type, typeof(DataEntityAttribute));
            return entity != null ? entity.Name : type.Name;
        }
    }
}
