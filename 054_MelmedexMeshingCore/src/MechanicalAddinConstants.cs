/*
 * Holds shared string constants for the Mechanical add-in: a directory name, the simulation
 * container type compared by MechanicalAddinHelper.IsMechanicalModel, the "ContainerConnections"
 * reference type, and model, connection, system-type, mesh and mesh-property names.
 */
namespace Melmedex.Meshing.Core
{
    /// Contains the Constants like container type names, file name, prefixes and suffixes
    /// used by Mechanical
    class MechanicalAddinConstants
    {
        public const string AddinDirectoryName = "MECH";
        /// <summary>
        /// IsMechanicalModel compares container types against this exact string.
        /// </summary>
        public const string SimulationContainer = "Melmedex.Simulation.Core.Addin:SimulationModel";

        public const string ContainerConnections = "ContainerConnections";

        public const string SimulationModel = "MechanicalModel";
        public const string SimulationConnection = "SimulationConnection";
        public const string SimulationSystemType = "MechanicalSystemType";

        public const string SimulationMesh = "MechanicalMesh";
        public const string SimulationGeneralMesh = "MechanicalMeshFile";

        public const string SimulationMeshProperties = "SimulationMeshProperties";
    }
}
