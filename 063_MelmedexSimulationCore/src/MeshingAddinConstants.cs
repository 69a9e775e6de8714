/*
 * Groups the string keys the meshing helper compares with container types and passes as data
 * reference type names when it queries project data.
 */
namespace Melmedex.Simulation.Core
{
    internal class MeshingAddinConstants
    {
        public const string AddinDirectoryName = "MECH";
        /// <summary>
        /// IsMeshing treats a container as meshing only when its reported type equals this value.
        /// </summary>
        public const string MeshingContainer = "Melmedex.Meshing.Core.Addin:SimulationModel";
        public const string ContainerConnections = "ContainerConnections";
        public const string SimulationModel = "MechanicalModel";
        public const string SimulationConnection = "SimulationConnection";
        public const string SimulationSystemType = "MechanicalSystemType";
        public const string MeshingMesh = "MeshingMesh";
        public const string SimulationGeneralMesh = "MechanicalMeshFile";
        public const string MeshProperties = "MeshProperties";
    }
}
