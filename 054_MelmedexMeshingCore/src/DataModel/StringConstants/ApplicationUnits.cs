/*
 * Holds two static lookup tables between length unit symbols and unit system names.
 * unitToUnitSystemMap sends each of six units to one system. unitSystemToLengthUnitMap sends many
 * system names, including the "_STANDARD" forms and the consistent variants, back to a unit. The
 * two maps are therefore not inverses of each other.
 */
namespace Melmedex.Meshing.Core.DataModel.StringConstants
{
    using System.Collections.Generic;

     public class ApplicationUnits

    {
        #region internal static

         public static readonly Dictionary<string, string> unitToUnitSystemMap = new Dictionary<string, string>()
        {
            {"m", "WBUST_StandardMKS"},
            {"cm", "WBUST_StandardCGS"},
            {"ft", "WBUST_StandardBFT"},
            {"in", "WBUST_StandardBIN"},
            {"mm", "WBUST_StandardNMMton"},
            {"um", "WBUST_StandardUMKS"}
        };

         /// <summary>
         /// An empty system name maps to an empty unit, so a blank name gives "" through the
         /// indexer, while any unlisted name throws KeyNotFoundException.
         /// </summary>
         public static readonly Dictionary<string, string> unitSystemToLengthUnitMap = new Dictionary<string, string>()
        {
            {"", ""},
            {"MKS_STANDARD", "m"},
            {"WBUST_StandardMKS", "m"},
            {"WBUST_ConsistentMKS", "m"},
            {"CGS_STANDARD", "cm"},
            {"WBUST_StandardCGS", "cm"},
            {"WBUST_ConsistentCGS", "cm"},
            {"BFT_STANDARD", "ft"},
            {"WBUST_StandardBFT", "ft"},
            {"WBUST_ConsistentBFT", "ft"},
            {"BIN_STANDARD", "in"},
            {"WBUST_StandardBIN", "in"},
            {"WBUST_ConsistentBIN", "in"},
            {"NMM_STANDARD", "mm"},
            {"WBUST_StandardNMM", "mm"},
            {"WBUST_StandardNMMton", "mm"},
            {"WBUST_StandardNMMdat", "mm"},
            {"WBUST_ConsistentNMM", "mm"},
            {"UMKS_STANDARD", "um"},
            {"WBUST_StandardUMKS", "um"},
            {"WBUST_ConsistentUMKS", "um"}
        };

        #endregion
    }
}
