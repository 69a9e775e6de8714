using Melmedex.Utilities.Sdk;
using Melmedex.ACT.Interfaces.Geometry;

namespace Melmedex.ACT.Interfaces.DataModel
{
    /// <summary>
    /// Interface to the Geo data
    /// </summary>
    public interface IGeoDataModel
    {
        /// <summary>
        /// Returns a reference to the Geometry structure
        /// </summary>
        [Published]
        IGeoData GeoData { get; }
    }
}
