/*
 * Three internal data type identifiers, each value spelled exactly like its constant name.
 */
namespace Melmedex.Simulation.Core.DataModel.StringConstants
{
    class ACPDataTypes
    {
        internal const string SolidSectionData = "SolidSectionData";

        internal const string InputFile = "InputFile";

        internal const string EnhancedModelData = "EnhancedModelData";
    }
}
