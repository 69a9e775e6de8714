// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.DataModel.ProjectSystem
{
    public partial class DataContainerMethodForJournalingAttribute
    {
        /// <summary>The container named by its class.</summary>
        public DataContainerMethodForJournalingAttribute(Type containerType, string methodName) : this(containerType.FullName, methodName) { }
    }
}
