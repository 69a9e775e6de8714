/*
 * Section variant created for a non-layered section type, carrying the concatenated material
 * transfer ID read from the file.
 */
using Melmedex.Core.Units;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.Geometry;

namespace MechanicalTools
{
    public class HomegenousAcpSection:AcpSection
    {
        public string MaterialDataTransferID {get;set;}
        public HomegenousAcpSection():base()
        {
        }
    }
}
