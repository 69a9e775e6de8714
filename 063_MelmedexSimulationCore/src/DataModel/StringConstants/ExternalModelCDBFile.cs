/*
 * Keys for reading a CDB file into an external model: Process keys for nodal, element and face
 * components, each paired with a component key, plus model data and Mesh200 processing.
 * NodeComponentKey holds "NodalComponentKey".
 */
namespace Melmedex.Simulation.Core.DataModel.StringConstants
{
    public class ExternalModelCDBFile
    {
        public const string ProcessNodalComponents = "ProcessNodalComponents";
        public const string NodeComponentKey = "NodalComponentKey";
        public const string ProcessElementComponents = "ProcessElementComponents";
        public const string ElementComponentKey = "ElementComponentKey";
        public const string ProcessModelData = "ProcessModelData";
        public const string ProcessFaceComponents = "ProcessFaceComponents";
        public const string FaceComponentKey = "FaceComponentKey";
        public const string ProcessMesh200FromCdb = "ProcessMesh200FromCdb";
    }
}
