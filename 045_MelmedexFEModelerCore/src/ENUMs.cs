namespace Melmedex.FEModeler.Core
{
    /// <summary>
    /// Explicit values; NotApplicable is 0, so it is what an unassigned field or
    /// default(ImportationStatus) holds.
    /// </summary>
    public enum ImportationStatus
    {
        NotApplicable = 0,
        Imported = 1,
        NotYetImported = 2,
        ErrorOccured = 3,
        CannotImport = 4
    }

    /// <summary>
    /// No explicit values, so Type3D is 0 and is the default.
    /// </summary>
    public enum GeometryAnalysisType
    {
        Type3D,
        Type2D
    }

    /// <summary>
    /// Indicates which type, if any, replaces input geometry.
    /// 1)None: No geometry input is replaced by another geometry.
    /// 2)UserMeshFile: Input geometry is replaced by user mesh file.
    /// 3)ActiveUpstreamContainerFile: Input geometry is replaced by an active upstream container file.
    /// 4)DeadUpstreamContainerFile: Input geometry is replaced by a dead upstream container file.
    /// </summary>
    public enum InputDataType
    {
        None,
        UserMeshFile,
        ActiveUpstreamContainerFile,
        DeadUpstreamContainerFile
    }

    public enum ModelType
    {
        /// <summary>
        /// Unknown is -1, so default(ModelType) is Abaqus (0), not Unknown.
        /// </summary>
        Unknown = -1,
        Abaqus = 0,
        CFX = 1,
        CMDB = 2,
        Fluent = 3,
        Icem = 4,
        MechAPDLCDB = 5,
        Nastran = 6,
        SimulationSetup = 7,
        STL = 8,
        ACMO = 9,
        MechAPDLRST = 10,
        AbaqusResults = 11,
        NastranResults = 12,
        SamcefResults = 13,
        FEModeler = 14,
        Prireza = 15
    }
}
