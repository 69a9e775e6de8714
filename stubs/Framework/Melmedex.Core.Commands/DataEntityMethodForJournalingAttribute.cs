// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.Commands
{
    /// <summary>Names the command as a method of an entity type of a container type in journals.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public partial class DataEntityMethodForJournalingAttribute : Attribute
    {
        public DataEntityMethodForJournalingAttribute(string namescape, string typeId, string methodName)
        {
            ContainerType = namescape;
            EntityType = typeId;
            MethodName = methodName;
        }

        public string ContainerType { get; private set; }
        public string EntityType { get; private set; }
        public string MethodName { get; set; }
    }
}
