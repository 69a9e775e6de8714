/*
 * Bundles an RsmJob XML data model with its extension, for RsmJob's definition constructor.
 */
using System.Xml.Serialization;
using Melmedex.ACT.Core;

namespace Melmedex.ACT.WorkBench.Schematic
{
    public class RsmJobExtensionDefinition 
    {
        public Melmedex.ACT.Core.XmlDataModel.RsmJob DataModel { get; set; }

        public Extension Extension { get; set; }
    }
}
