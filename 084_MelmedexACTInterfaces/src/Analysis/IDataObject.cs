using System;
using System.Collections.Generic;
using Melmedex.Utilities.Sdk;

namespace Melmedex.ACT.Interfaces.Analysis
{
    /// <summary>
    /// Data object interface
    /// </summary>
    [Melmedex.ACT.Interfaces.System.PublishedApplication("Mechanical")]
    [Published]
    public interface IDataObject
    {
        /// <summary>
        /// Name of the Object 
        /// </summary>
        [Published]
        string Name { get; }

        /// <summary>
        /// ID of the Object
        /// </summary>
        [Published]
        int Id { get; }

        /// <summary>
        /// Type of the Object
        /// </summary>
        [Published]
        string Type { get; }

        /// <summary>
        /// List with property names available to this object
        /// </summary>
        [Published]
        IList<string> PropertyNames { get; }

        /// <summary>
        /// Retrieves the value of a given property
        /// </summary>
        [Published]
        object PropertyValue(string name);

        /// <summary>
        /// Set a new value for a given propery
        /// </summary>
        [Published]
        void PropertyValue(string name, object value);
    }
}
