using System.Collections.Generic;
using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.Utilities.Sdk;
using Melmedex.ACT.Interfaces.System;

namespace Melmedex.ACT.Interfaces.Geometry
{
    /// <summary>
    /// Interface to access GeoBody data
    /// </summary>
    [Published]
    [PublishedApplication(nameof(PublishedApplications.Mechanical))]
    public interface IGeoBody : IGeoEntity, IBaseGeoBody
    {
        /// <summary>
        /// Body name
        /// </summary>
        [Published]
        string Name { get; }

        /// <summary>
        /// List of body shells
        /// </summary>
        [Published]
        IList<IGeoShell> Shells { get; }

        /// <summary>
        /// Body Material
        /// </summary>
        [Published]
        object Material { get; }

        /// <summary>
        /// Body beam cross section
        /// </summary>
        [Published]
        object CrossSection { get; set; }

        /// <summary>
        /// Body beam cross section offset type
        /// </summary>
        [Published]
        string CrossSectionOffsetType { get; set; }

        /// <summary>
        /// Body beam cross section offset
        /// </summary>
        [Published]
        IEnumerable<double> CrossSectionOffset { get; set; }

        /// <summary>
        /// Body suppression state
        /// </summary>
        [Published]
        bool Suppressed { get; }

        /// <summary>
        /// Body Thickness
        /// </summary>
        [Published]
        double Thickness { get; set; }
    }
}
