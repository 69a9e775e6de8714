/*
 * Mesh type identifiers. All but PolyflowMesh repeat their constant name; PolyflowMesh holds the
 * uppercase "POLYFLOWMesh".
 */
namespace Melmedex.Simulation.Core.DataModel.StringConstants
{
    public class MeshTypes
    {
        public const string CMDBMesh = "CMDBMesh";
        public const string CAERepresentation = "CAERepresentation";
        public const string FluentMesh = "FluentMesh";
        public const string MelmedexMeshAsCDB = "MelmedexMeshAsCDB";
        public const string PolyflowMesh = "POLYFLOWMesh";
    }

}
