/*
 * Lookup tables between length unit abbreviations and unit system names. The first maps each of
 * six units to one system. The second maps many system spellings back to a unit, so a round trip
 * can change the system: WBUST_ConsistentMKS gives m, and m gives WBUST_StandardMKS.
 */
using System.Collections.Generic;

namespace Melmedex.Simulation.Core.DataModel.StringConstants
{
    public class ApplicationUnits
    {
        /// <summary>
        /// Keys are compared ordinally and case-sensitively, and the indexer throws
        /// KeyNotFoundException for a unit outside these six, such as "M". For example, mm resolves
        /// to WBUST_StandardNMMton.
        /// </summary>
        public static readonly Dictionary<string, string> unitToUnitSystemMap = new Dictionary<string, string>
        {
            { "m", "WBUST_StandardMKS" },
            { "cm", "WBUST_StandardCGS" },
            { "ft", "WBUST_StandardBFT" },
            { "in", "WBUST_StandardBIN" },
            { "mm", "WBUST_StandardNMMton" },
            { "um", "WBUST_StandardUMKS" }
        };

        public static readonly Dictionary<string, string> unitSystemToLengthUnitMap = new Dictionary<string, string>
        {
            { "", "" },
            { "MKS_STANDARD", "m" },
            { "WBUST_StandardMKS", "m" },
            { "WBUST_ConsistentMKS", "m" },
            { "CGS_STANDARD", "cm" },
            { "WBUST_StandardCGS", "cm" },
            { "WBUST_ConsistentCGS", "cm" },
            { "BFT_STANDARD", "ft" },
            { "WBUST_StandardBFT", "ft" },
            { "WBUST_ConsistentBFT", "ft" },
            { "BIN_STANDARD", "in" },
            { "WBUST_StandardBIN", "in" },
            { "WBUST_ConsistentBIN", "in" },
            { "NMM_STANDARD", "mm" },
            { "WBUST_StandardNMM", "mm" },
            { "WBUST_StandardNMMton", "mm" },
            { "WBUST_StandardNMMdat", "mm" },
            { "WBUST_ConsistentNMM", "mm" },
            { "UMKS_STANDARD", "um" },
            { "WBUST_StandardUMKS", "um" },
            { "WBUST_ConsistentUMKS", "um" },
        };
    }
}
