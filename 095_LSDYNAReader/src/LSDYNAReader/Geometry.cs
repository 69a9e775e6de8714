/*
 * Holds mesh lookup tables: flat lists of node entries per element kind, and dictionaries that map
 * an entity id to its index. GetElementIndex turns an element id into an index and an ElementType,
 * and that pair is the input GetNumberOfCornerNodesByIndex expects, including its -1 and ENull
 * not-found results.
 */
using System;
using System.Collections.Generic;

namespace LSDYNAReader
{
    public class Geometry
    {
        /// <summary>
        /// Solids are stored eight entries apiece, so solid i starts at 8*i; _solidExtraNodes, when
        /// filled, holds two entries per solid at 2*i.
        /// </summary>
        internal List<uint> _mSolids = new List<uint>();
        internal List<uint> _solidExtraNodes = new List<uint>();
        internal List<uint> _mShells = new List<uint>();
        internal List<uint> _mTShells = new List<uint>();
        internal List<uint> _mBeams = new List<uint>();
        internal List<uint> _fluidids = new List<uint>();
        internal Dictionary<uint, uint> _beamIds = new Dictionary<uint, uint>();
        internal Dictionary<uint, uint> _nodeIds = new Dictionary<uint, uint>();
        internal Dictionary<uint, uint> _roadNodesIds = new Dictionary<uint, uint>();
        internal Dictionary<uint, uint> _rigidIds = new Dictionary<uint, uint>();
        internal Dictionary<uint, uint> _shellIds = new Dictionary<uint, uint>();
        internal Dictionary<uint, uint> _solidIds = new Dictionary<uint, uint>();
        internal Dictionary<uint, uint> _tshellIds = new Dictionary<uint, uint>();
        internal Dictionary<uint, uint> _surfaceIds = new Dictionary<uint, uint>();

        internal double[] Coordinates;
        internal double[] RoadCoordinates;
        public List<uint> _nodeIdsList;

        public int GetNodeIndex(uint nodeid)
        {
            try
            {
                // An unknown id makes the indexer throw KeyNotFoundException, which the catch
                // swallows so the method returns -1 instead.
                return (int)_nodeIds[nodeid];
            }
            catch (Exception)
            {
            }
            return -1;
        }

        public int GetElementIndex(uint elementid, out ElementType type)
        {
            uint result;
            // Lookup order is solid, thick shell, shell, beam, so an id present in more than one
            // table resolves to the first of these.
            if (_solidIds.TryGetValue(elementid, out result))
            {
                type = ElementType.ESolid;
                return (int)result;
            }
            if (_tshellIds.TryGetValue(elementid, out result))
            {
                type = ElementType.EThickShell;
                return (int)result;
            }
            if (_shellIds.TryGetValue(elementid, out result))
            {
                type = ElementType.EShell;
                return (int)result;
            }

            if (_beamIds.TryGetValue(elementid, out result))
            {
                type = ElementType.EBeam;
                return (int)result;
            }

            type = ElementType.ENull;
            return -1;
        }

        public uint GetNumberOfCornerNodesByIndex(int index, ElementType type)
        {
            // -1 is the not-found index from the lookups, so it yields zero nodes for any type.
            if (index == -1)
                return 0;

            switch (type)
            {
                case ElementType.ENull:
                    return 0;
                case ElementType.ESolid:
                    // The ten entries of one solid are merged in a set so repeated node ids count
                    // once. Ten distinct ids is read as a ten-node solid and gives 4; otherwise
                    // the distinct count is returned, e.g. eight distinct corners with both extra
                    // entries repeating corners gives 8.
                    if (_solidExtraNodes.Count > 0)
                    {
                        var solidsecond = new HashSet<uint>();
                        var nodesolid1 = new List<uint>
                        {
                            _mSolids[8 * index],_mSolids[8 * index+1],_mSolids[8* index+2],_mSolids[8 *index+3],_mSolids[8 * index+4],
                            _mSolids[8*index+5],_mSolids[8*index+6],_mSolids[8*index+7],_solidExtraNodes[2*index],_solidExtraNodes[2*index+1]
                        };

                        solidsecond.UnionWith(nodesolid1);
                        if (solidsecond.Count == 10)
                            return 4;
                        return (uint)solidsecond.Count;
                    }
                    else
                    {
                        // With no extra-node data, every solid is treated as an eight-node
                        // element.
                        return 8;
                    }

                case ElementType.EThickShell:
                    return 8;
                case ElementType.EShell:
                    return 4;
                case ElementType.EBeam:
                    return 2;
            }

            // Reached only for ElementType values the switch does not list.
            return 0;
        }

        public void Clear()
        {
            _mSolids.Clear();
            _mTShells.Clear();
            _mBeams.Clear();
            _mShells.Clear();
            _beamIds.Clear();
            _nodeIds.Clear();
            _rigidIds.Clear();
            _shellIds.Clear();
            _solidIds.Clear();
            _tshellIds.Clear();
        }
    }
}
