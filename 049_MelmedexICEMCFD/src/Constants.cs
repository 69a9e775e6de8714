namespace Melmedex.ICEMCFD
{
    /// <summary>The names the add-in's containers, data objects, transfers and file types go by.</summary>
    public static class Constants
    {
        public const string ContainerType = "Melmedex.ICEMCFD.Addin:MeshingContainer";
        public const string TemplateName = "ICEMCFD";

        /// <summary>The entity type of the mesh this cell provides, and the name of its transfer data.</summary>
        public const string MeshingTransferType = "SimulationGeneratedMesh";
        public const string MeshingReferenceName = "Mesh";

        // Upstream transfer types, in the order a refresh takes them.
        public const string UpstreamGeometryType = "Geometry";
        public const string UpstreamModelerType = "FEMSetup";
        public const string UpstreamMeshType = "MeshingMesh";
        public const string UpstreamMechType = "MechanicalMesh";
        public const string UpstreamFluentType = "FluentSetup";

        // Mesh data types downstream cells ask for.
        public const string FLUENTMeshFileType = "FluentMesh";
        public const string FLUENTMeshFileType2 = "FluentMeshFile";
        public const string CMDBMeshFileType = "CMDBMesh";
        public const string POLYFLOWMeshFileType = "PolyflowMesh";
        public const string MELMEDEXMeshFileType = "MelmedexMesh";
        public const string MELMEDEXMeshFileType2 = "MelmedexMeshFile";
        public const string FENSAPMeshFileType = "FensapMesh";
        public const string ICEMCFDMeshFileType = "ICEMCFDMesh";

        public const string ICEMCFDProjectFileType = "ICEMCFDProjectFile";
    }
}
