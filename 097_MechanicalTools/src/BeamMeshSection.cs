/*
 * Extends the arbitrary-section reader with the raw mesh of the section: cells as lists of
 * integers and nodes as two-dimensional coordinates. GetCells and GetNodes both read the wrapped
 * section directly on each call. Each returns a fresh dictionary keyed by the position the code
 * walks, counting from 1 up to the collection's size.
 */
namespace MechanicalTools
{
    using System.Collections.Generic;

    using Melmedex.ACT.Automation.Mechanical;
    using Melmedex.ACT.Mechanical;
    using Melmedex.ACT.Interfaces;
    using Melmedex.ACT.Interfaces.UserObject;
    using Melmedex.ACT.Interfaces.Mechanical;
    using Melmedex.ACT.Automation.Mechanical;
    using Melmedex.ACT.Automation;
    using Melmedex.ACT.Interfaces.Mechanical;
    using Melmedex.ACT.Mechanical;
    using Melmedex.ACT.Core;
    using Melmedex.Common.Interop.MelvirenMaterial;
    using Melmedex.Common.Interop.MelvirenCoreObjects;
    using Melmedex.Common.Interop;
    using Melmedex.Common.Interop.DSObjectTypes;
    using Melmedex.Common.Interop.DSObjectsAuto;
    using Melmedex.Common.Interop.WBUnitTypes;
    using Melmedex.Core.Units;

    public class BeamMeshSection : ArbitraryShapedSection, IArbitraryShapedSection, IAAPBeamSection, IBeamMeshSection
    {
        public BeamMeshSection(IBeamSection wbsection) : base(wbsection)
        {

        }

        /// <summary>
        /// Hides the inherited tag with new. Because this class lists the interfaces again,
        /// interface calls map to this member and get MeshSection. A reference typed as
        /// ArbitraryShapedSection still sees ArbitraryShaped.
        /// </summary>
        public new BeamSectionTypeEnum SectionType
        {
            get { return BeamSectionTypeEnum.MeshSection; }
        }

        /// <summary>
        /// Walks the cell variables from the last down to 1. The order affects only the order of
        /// insertion, since each result is stored under its own index. With zero variables the loop
        /// body never runs and an empty dictionary is returned.
        /// </summary>
        public Dictionary<uint, List<int>> GetCells()
        {
            var nodedata = _wbsection.Nodes;
            int numNodes = nodedata.NumData;
            var cellsData = _wbsection.Cells;
            var vars = cellsData.Variables;
            uint ncells = vars.Count;
            var data = new Dictionary<uint, List<int>>();
            for (uint idx = ncells; idx > 0; idx--)
            {
                var var = vars[idx];
                // Each variable's data is read as a double collection, and every entry is
                // converted with an int cast, which truncates toward zero: 12.0 becomes 12, while
                // 11.9999 would become 11.
                IMelvirenDoubleColl testdata = var.getData(0, false) as IMelvirenDoubleColl;
                uint nums = testdata.Count;
                List<int> varData = new List<int>();
                for (uint j = 1; j <= nums; j++)
                {
                    double val = testdata[j];
                    varData.Add((int)val);
                }
                data[idx] = varData;
            }

            return data;
        }

        /// <summary>
        /// Translates the solver unit-system name into a WBUnitSystemType, so "DS_SOLV_MKS" gives
        /// UST_MKS. A name outside the six cases leaves UST_UNDEFINED, which is still passed on to
        /// getDataSet.
        /// </summary>
        public Dictionary<uint, double[]> GetNodes(string unitsystem)
        {
            var nodedata = _wbsection.Nodes;
            int numNodes = nodedata.NumData;

            Dictionary<uint, double[]> nodes = new Dictionary<uint, double[]>();
            var system = WBUnitSystemType.UST_UNDEFINED;
            switch (unitsystem)
            {
                case "DS_SOLV_NMM":
                    system = WBUnitSystemType.UST_NMM;
                    break;

                case "DS_SOLV_UMKS":
                    system = WBUnitSystemType.UST_UMKS;
                    break;

                case "DS_SOLV_BFT":
                    system = WBUnitSystemType.UST_BFT;
                    break;

                case "DS_SOLV_BIN":
                    system = WBUnitSystemType.UST_BIN;
                    break;

                case "DS_SOLV_MKS":
                    system = WBUnitSystemType.UST_MKS;
                    break;

                case "DS_SOLV_CGS":
                    system = WBUnitSystemType.UST_CGS;
                    break;

                default:
                    break;
            }

            // Nodes are visited from 1 to NumData. Only entries 1 and 2 of each data set are kept,
            // as the x and y of a two-element array stored under the node number.
            for (uint i = 1; i <= numNodes; i++)
            {
                var data = nodedata.getDataSet(i, system, true);
                double x = data[1];
                double y = data[2];
                double[] j = { x, y };
                nodes[i] = j;
            }

            return nodes;
        }
    }
}
