using Melmedex.Utilities.Sdk;
using System.Collections.Generic;
using Melmedex.ACT.Interfaces.System;


namespace Melmedex.ACT.Interfaces.Geometry
{
    /// <summary>
    /// Interface to access assembly parts and bodies
    /// </summary>
    [Published]
    [PublishedApplication(nameof(PublishedApplications.Mechanical))]
    public interface IGeoAssembly
    {
        /// <summary>
        /// Assembly name
        /// </summary>
        [Published]
        string Name { get; }

        /// <summary>
        /// List of assembly parts
        /// </summary>
        [Published]
        IList<IGeoPart> Parts { get; }

        /// <summary>
        /// Geometry unit system
        /// </summary>
        [Published]
        string Unit { get; }

        /// <summary>
        /// Imported geometry dimension
        /// </summary>
        [Published]
        int Dimension { get; }
    }
}
