using System;
using Melmedex.Utilities.Sdk;
namespace Melmedex.ACT.Interfaces.Workflow
{
    /// <summary>
    /// This interface describes the structure for a named property in a workflow context.
    /// </summary>
    [PublishedAttribute]
    public interface IWBProperty
    {
        /// <summary>
        /// Property name
        /// </summary>
        String Name { get; set; }
        /// <summary>
        /// property value.
        /// </summary>
        [PublishedAttribute]
        Object Value { get; set; }
    }
}
