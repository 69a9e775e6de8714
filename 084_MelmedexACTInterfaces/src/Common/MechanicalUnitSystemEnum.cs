using Melmedex.Utilities.Sdk;
using Melmedex.ACT.Interfaces.System;

namespace Melmedex.ACT.Interfaces.Common
{
    /// <summary>
    /// Enum values describing Mechanical's unit systems
    /// </summary>
    [Published]
    [PublishedApplication(nameof(PublishedApplications.Mechanical))]
    public enum MechanicalUnitSystemEnum
    {
        /// <summary>
        /// MKS Unit system. Standard base units. Length = meters.
        /// </summary>
        [Published]
        StandardMKS = 0,

        /// <summary>
        /// uMKS unit system
        /// </summary>
        [Published]
        StandardUMKS = 9,

        /// <summary>
        /// Consistent uMKS unit system
        /// </summary>
        [Published]
        ConsistentUMKS = 10,

        /// <summary>
        /// Consistent MKS unit system
        /// </summary>
        [Published]
        ConsistentMKS = 11,

        /// <summary>
        /// CGS unit system. Standard base units. Length = centimeters.
        /// </summary>
        [Published]
        StandardCGS = 1,

        /// <summary>
        /// Consistent CGS Unit system
        /// </summary>
        [Published]
        ConsistentCGS = 5,

        /// <summary>
        /// NMM Unit system. Standard base units. Length = millimeters.
        /// </summary>
        [Published]
        StandardNMM = 2,

        /// <summary>
        /// Consistent NMM Unit system
        /// </summary>
        [Published]
        ConsistentNMM = 6,

        /// <summary>
        /// BFT Unit system. Standard base units. Length = feet.
        /// </summary>
        [Published]
        StandardBFT = 3,

        /// <summary>
        /// Consistent BFT Unit system
        /// </summary>
        [Published]
        ConsistentBFT = 7,

        /// <summary>
        /// BIN Unit system. Standard base units. Length = inches.
        /// </summary>
        [Published]
        StandardBIN = 4,

        /// <summary>
        /// Consistent BIN Unit system
        /// </summary>
        [Published]
        ConsistentBIN = 8,

        /// <summary>
        /// Custom Unit system
        /// </summary>
        [Published]
        StandardCUST = 12,

        /// <summary>
        /// NMMton unit system
        /// </summary>
        [Published]
        StandardNMMton = 13,

        /// <summary>
        /// NMMdat unit system
        /// </summary>
        [Published]
        StandardNMMdat = 14,

        /// <summary>
        /// No unit system
        /// </summary>
        [Published]
        NoUnitSystem = 15
    }
}
