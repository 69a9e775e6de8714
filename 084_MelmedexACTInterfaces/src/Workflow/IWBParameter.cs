using System;
using Melmedex.Utilities.Sdk;

namespace Melmedex.ACT.Interfaces.Workflow
{
    /// <summary>
    /// This interface describes the structure for a named parameter in a workflow context.
    /// </summary>
    [PublishedAttribute]
    public interface IWBParameter
    {
        /// <summary>
        /// Parameter name
        /// </summary>
        String Name { get; set; }
        /// <summary>
        /// Parameter caption
        /// </summary>
        [PublishedAttribute]
        String Caption { get; set; }
        /// <summary>
        /// Parameter value.
        /// </summary>
        [PublishedAttribute]
        Object Value { get; set; }
        /// <summary>
        /// Parameter type
        /// </summary>
        [PublishedAttribute]
        ParameterUsage Usage { get; set; }
    }
}
