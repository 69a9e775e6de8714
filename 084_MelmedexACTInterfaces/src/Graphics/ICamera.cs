using Melmedex.Utilities.Sdk;
using Melmedex.ACT.Interfaces.System;

namespace Melmedex.ACT.Interfaces.Graphics
{
    /// <summary>
    /// Public interface to the 3DGv9 camera
    /// </summary>
    [Published]
    [PublishedApplication(nameof(PublishedApplications.DesignModeler))]
    [PublishedApplication(nameof(PublishedApplications.Mechanical))]
    public interface ICamera
    {
        /// <summary>
        /// Current zoom factor
        /// </summary>
        [Published]
        double ZoomFactor { get; set; }

        /// <summary>
        /// Current camera location
        /// </summary>
        /// <returns>Camera location (generic 3DGv9 struct Point)</returns>
        [Published]
        IWorldPoint GetLocation();

        /// <summary>
        /// Current camera target
        /// </summary>
        /// <returns>Camera target global location (generic 3DGv9 struct Point)</returns>
        [Published]
        IWorldPoint GetTarget();
    }
}
