// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.CodeGeneration
{
    /// <summary>Pairs a data object's name with the class that describes the properties generated for it.</summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public class PopulateCSAttribute : Attribute
    {
        public PopulateCSAttribute(string entityName, Type meta)
        {
            EntityName = entityName;
            Meta = meta;
        }

        public string EntityName { get; }

        public Type Meta { get; }
    }
}
