using Melmedex.Utilities.Sdk;
using Melmedex.ACT.Interfaces.System;

namespace Melmedex.ACT.Interfaces.Geometry
{
    /// <summary>
    /// Enum values describing material types.
    /// </summary>
    [Published]
    [PublishedApplication(nameof(PublishedApplications.DesignModeler))]
    public enum MaterialTypeEnum
    {
        /// <summary>
        /// Add material type.
        /// </summary>
        [Published]
        Add = 11,

        /// <summary>
        /// Cut material type.
        /// </summary>
        [Published]
        Cut,

        /// <summary>
        /// Slice material type.
        /// </summary>
        [Published]
        Slice,

        /// <summary>
        /// Imprint material type.
        /// </summary>
        [Published]
        Imprint,

        /// <summary>
        /// Freeze material type.
        /// </summary>
        [Published]
        Freeze
    } // end enum MaterialTypeEnum
}
