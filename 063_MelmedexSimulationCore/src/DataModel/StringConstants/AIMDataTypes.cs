/*
 * Two data type identifiers, each value spelled exactly like its constant name.
 */
namespace Melmedex.Simulation.Core.DataModel.StringConstants
{
    class AIMDataTypes
    {
        public const string AIMGeometryMeshOutputProvider = "AIMGeometryMeshOutputProvider";
        public const string AIMGeometryMeshOutput = "AIMGeometryMeshOutput";

    }
}
