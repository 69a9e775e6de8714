using Melmedex.ACT.Interfaces.System;
using Melmedex.Utilities.Sdk;
using System;
using System.Collections.Generic;

namespace Melmedex.ACT.Interfaces.Analysis
{
    /// <summary>
    /// Interface for Coordinate System
    /// </summary>
    [PublishedApplication("Mechanical")]
    [Published]
    public interface ICoordinateSystem
    {
        /// <summary>
        /// Coordinate system type
        /// </summary>
        [Published]
        CoordinateSystemTypeEnum CoordinateSystemType { get; set; }

        /// <summary>
        /// Name of the Object 
        /// </summary>
        [Published]
        string Name { get; set; }

        /// <summary>
        /// ID of the Object
        /// </summary>
        [Published]
        int Id { get; set; }

        /// <summary>
        /// The vector members are untyped sequences of doubles. Their lengths are not fixed by this
        /// contract, so a consumer should check the count before indexing.
        /// </summary>
        [Published]
        IEnumerable<double> Origin { get; set; }
        
        /// <summary>
        /// Exposed as a flat sequence of doubles with no row or column shape. The reader must agree
        /// on the ordering with whatever produced it.
        /// </summary>
        [Published]
        IEnumerable<double> Matrix { get; set; }

        /// <summary>
        /// XAxis, YAxis and ZAxis are each settable on their own. Nothing here keeps them
        /// consistent with Matrix, so whoever sets them must keep them in agreement.
        /// </summary>
        [Published]
        IEnumerable<double> XAxis { get; set; }

        [Published]
        IEnumerable<double> YAxis { get; set; }

        [Published]
        IEnumerable<double> ZAxis { get; set; }
    }
}
