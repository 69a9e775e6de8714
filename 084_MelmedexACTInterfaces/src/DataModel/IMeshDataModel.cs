using System.Collections.Generic;
using Melmedex.Utilities.Sdk;
using Melmedex.ACT.Interfaces.Mesh;

namespace Melmedex.ACT.Interfaces.DataModel
{
    /// <summary>
    /// Interface to the meshdata
    /// </summary>
    public interface IMeshDataModel
    {
        /// <summary>
        /// Meshdata objects in this datamodel
        /// </summary>
        [Published]
        IList<string> MeshDataNames { get; }

        /// <summary>
        /// Returns the meshdata by the given name
        /// </summary>
        /// <returns>IMeshData</returns>
        [Published]
        IMeshData MeshDataByName(string name);
    }
}
