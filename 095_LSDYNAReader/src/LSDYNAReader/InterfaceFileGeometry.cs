/*
 * Holds an interface's geometry as plain collections that other code fills: a segment list, a flat
 * coordinate array, and one uint-to-uint map for each of beams, nodes, shells, solids and thick
 * shells.
 */
using System.Collections.Generic;

namespace LSDYNAReader
{
    #region InterfaceFileGeometry
    /// <summary>
    /// Class which stores the geometry of the interface.
    /// </summary>
    public class InterfaceFileGeometry
    {
        #region Variables

        internal List<uint> _mSegments = new List<uint>();

        internal double[] Coordinates;

        internal Dictionary<uint, uint> _beamIds = new Dictionary<uint, uint>();
        internal Dictionary<uint, uint> _nodeIds = new Dictionary<uint, uint>();
        internal Dictionary<uint, uint> _shellIds = new Dictionary<uint, uint>();
        internal Dictionary<uint, uint> _solidIds = new Dictionary<uint, uint>();
        internal Dictionary<uint, uint> _tshellIds = new Dictionary<uint, uint>();

        public List<uint> _nodeIdsList;

        /// <summary>
        /// Unlike the per-entity maps, this map uses signed int keys and uint values.
        /// </summary>
        public Dictionary<int, uint> UserContactIdsToIndex = new Dictionary<int, uint>();
        #endregion
    }
    #endregion
}
