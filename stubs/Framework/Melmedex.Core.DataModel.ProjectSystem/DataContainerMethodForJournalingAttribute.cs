// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.DataModel.ProjectSystem
{
    /// <summary>Names the command as a method of a container type in journals (container type, method name).</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public partial class DataContainerMethodForJournalingAttribute : Attribute
    {
        public DataContainerMethodForJournalingAttribute(string dataContainer, string methodName)
        {
            ContainerType = dataContainer;
            MethodName = methodName;
        }

        public string ContainerType { get; private set; }
        public string MethodName { get; private set; }
    }
}
