namespace Melmedex.Meshing.Core.DataModel
{
    #region using

    using System.CodeDom.Compiler;

    #endregion

    /// <summary>
    /// Provides access to every <see cref="Melmedex.Core.DataModel.Entity.IEntity"/> 
    /// property of the model level data object.
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class ModelLevelDataObjectEntityProperties
    {
        /// <summary>
        /// Provides access to the "Caption" <see cref="Melmedex.Core.DataModel.Entity.IEntity"/> property.
        /// </summary>
        public const string Caption = "Caption";

        /// <summary>
        /// Provides access to the "File" <see cref="Melmedex.Core.DataModel.Entity.IEntity"/> property.
        /// </summary>
        public const string File = "File";

        /// <summary>
        /// Provides access to the "MeshFile" <see cref="Melmedex.Core.DataModel.Entity.IEntity"/> property.
        /// </summary>
        public const string MeshFile = "MeshFile";

        /// <summary>
        /// Provides access to the "EdaFile" <see cref="Melmedex.Core.DataModel.Entity.IEntity"/> property.
        /// </summary>
        public const string EdaFile = "EdaFile";

        /// <summary>
        /// Provides access to the "ModelId" <see cref="Melmedex.Core.DataModel.Entity.IEntity"/> property.
        /// </summary>
        public const string ModelId = "ModelId";

        /// <summary>
        /// Provides access to the "PrototypeId" <see cref="Melmedex.Core.DataModel.Entity.IEntity"/> property.
        /// </summary>
        public const string PrototypeId = "PrototypeId";

        /// <summary>
        /// Provides access to the "ModelHash" <see cref="Melmedex.Core.DataModel.Entity.IEntity"/> property.
        /// </summary>
        public const string ModelHash = "ModelHash";

        /// <summary>
        /// Provides access to the "GeometryHash" <see cref="Melmedex.Core.DataModel.Entity.IEntity"/> property.
        /// </summary>
        public const string GeometryHash = "GeometryHash";

        /// <summary>
        /// Provides access to the "IsResetNotRequired" <see cref="Melmedex.Core.DataModel.Entity.IEntity"/> property.
        /// </summary>
        public const string IsResetNotRequired = "IsResetNotRequired";
        
    } // class ModelLevelDataObjectEntityProperties

    /// <summary>
    /// Provides access to every <see cref="Melmedex.Core.DataModel.Entity.IEntity"/> 
    /// property of the meshing mesh data object.
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class MeshingMeshDataObjectEntityProperties
    {
        /// <summary>
        /// Provides access to the "Caption" <see cref="Melmedex.Core.DataModel.Entity.IEntity"/> property.
        /// </summary>
        public const string Caption = "Caption";

        /// <summary>
        /// Provides access to the "MeshId" <see cref="Melmedex.Core.DataModel.Entity.IEntity"/> property.
        /// </summary>
        public const string MeshId = "MeshId";
        
    } // class MeshingMeshDataObjectEntityProperties

    /// <summary>
    /// Provides access to every <see cref="Melmedex.Core.DataModel.Entity.IEntity"/> 
    /// property of the simulation connection.
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class SimulationConnectionEntityProperties
    {
        /// <summary>
        /// Provides access to the "_IsAssemblyMeshing" <see cref="Melmedex.Core.DataModel.Entity.IEntity"/> property.
        /// </summary>
        public const string _IsAssemblyMeshing = "_IsAssemblyMeshing";

        /// <summary>
        /// Provides access to the "_MeshingSolverSetting" <see cref="Melmedex.Core.DataModel.Entity.IEntity"/> property.
        /// </summary>
        public const string _MeshingSolverSetting = "_MeshingSolverSetting";

        /// <summary>
        /// Provides access to the "Caption" <see cref="Melmedex.Core.DataModel.Entity.IEntity"/> property.
        /// </summary>
        public const string Caption = "Caption";

        /// <summary>
        /// Provides access to the "EventIdToDataReferenceMap" <see cref="Melmedex.Core.DataModel.Entity.IEntity"/> property.
        /// </summary>
        public const string EventIdToDataReferenceMap = "EventIdToDataReferenceMap";

        /// <summary>
        /// Provides access to the "DSIdToDataReferenceMap" <see cref="Melmedex.Core.DataModel.Entity.IEntity"/> property.
        /// </summary>
        public const string DSIdToDataReferenceMap = "DSIdToDataReferenceMap";

        /// <summary>
        /// Provides access to the "Attributes" <see cref="Melmedex.Core.DataModel.Entity.IEntity"/> property.
        /// </summary>
        public const string Attributes = "Attributes";

    } // class SimulationConnectionEntityProperties

    /// <summary>
    /// Provides access to every <see cref="Melmedex.Core.DataModel.Entity.IEntity"/> 
    /// property of the system type object.
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class SystemTypeObjectEntityProperties
    {
        /// <summary>
        /// Provides access to the "PhysicsType" <see cref="Melmedex.Core.DataModel.Entity.IEntity"/> property.
        /// </summary>
        public const string PhysicsType = "PhysicsType";

        /// <summary>
        /// Provides access to the "AnalysisType" <see cref="Melmedex.Core.DataModel.Entity.IEntity"/> property.
        /// </summary>
        public const string AnalysisType = "AnalysisType";

        /// <summary>
        /// Provides access to the "SolverType" <see cref="Melmedex.Core.DataModel.Entity.IEntity"/> property.
        /// </summary>
        public const string SolverType = "SolverType";

        /// <summary>
        /// Provides access to the "PhysicsTypeDisplayString" <see cref="Melmedex.Core.DataModel.Entity.IEntity"/> property.
        /// </summary>
        public const string PhysicsTypeDisplayString = "PhysicsTypeDisplayString";

        /// <summary>
        /// Provides access to the "AnalysisTypeDisplayString" <see cref="Melmedex.Core.DataModel.Entity.IEntity"/> property.
        /// </summary>
        public const string AnalysisTypeDisplayString = "AnalysisTypeDisplayString";

        /// <summary>
        /// Provides access to the "SolverTypeDisplayString" <see cref="Melmedex.Core.DataModel.Entity.IEntity"/> property.
        /// </summary>
        public const string SolverTypeDisplayString = "SolverTypeDisplayString";

        /// <summary>
        /// Provides access to the "SystemTypeCombination" <see cref="Melmedex.Core.DataModel.Entity.IEntity"/> property.
        /// </summary>
        public const string SystemTypeCombination = "SystemTypeCombination";

        /// <summary>
        /// Provides access to the "DelimitedSystemTypeCominbation" <see cref="Melmedex.Core.DataModel.Entity.IEntity"/> property.
        /// </summary>
        public const string DelimitedSystemTypeCominbation = "DelimitedSystemTypeCominbation";

        /// <summary>
        /// Provides access to the "SetupEntityType" <see cref="Melmedex.Core.DataModel.Entity.IEntity"/> property.
        /// </summary>
        public const string SetupEntityType = "SetupEntityType";

        /// <summary>
        /// Provides access to the "SolutionEntityType" <see cref="Melmedex.Core.DataModel.Entity.IEntity"/> property.
        /// </summary>
        public const string SolutionEntityType = "SolutionEntityType";

        /// <summary>
        /// Provides access to the "ResultsEntityType" <see cref="Melmedex.Core.DataModel.Entity.IEntity"/> property.
        /// </summary>
        public const string ResultsEntityType = "ResultsEntityType";

        /// <summary>
        /// Provides access to the "SetupDataEntityType" <see cref="Melmedex.Core.DataModel.Entity.IEntity"/> property.
        /// </summary>
        public const string SetupDataEntityType = "SetupDataEntityType";

        /// <summary>
        /// Provides access to the "SolutionDataEntityType" <see cref="Melmedex.Core.DataModel.Entity.IEntity"/> property.
        /// </summary>
        public const string SolutionDataEntityType = "SolutionDataEntityType";

        /// <summary>
        /// Provides access to the "ResultsDataEntityType" <see cref="Melmedex.Core.DataModel.Entity.IEntity"/> property.
        /// </summary>
        public const string ResultsDataEntityType = "ResultsDataEntityType";

        /// <summary>
        /// Provides access to the "Id" <see cref="Melmedex.Core.DataModel.Entity.IEntity"/> property.
        /// </summary>
        public const string Id = "Id";

        /// <summary>
        /// Provides access to the "SystemName" <see cref="Melmedex.Core.DataModel.Entity.IEntity"/> property.
        /// </summary>
        public const string SystemName = "SystemName";

        /// <summary>
        /// Provides access to the "SystemID" <see cref="Melmedex.Core.DataModel.Entity.IEntity"/> property.
        /// </summary>
        public const string SystemID = "SystemID";

        /// <summary>
        /// Provides access to the "ICEngineAutoSetup" <see cref="Melmedex.Core.DataModel.Entity.IEntity"/> property.
        /// </summary>
        public const string ICEngineAutoSetup = "ICEngineAutoSetup";

        /// <summary>
        /// Provides access to the "ICEngineMeshSettings" <see cref="Melmedex.Core.DataModel.Entity.IEntity"/> property.
        /// </summary>
        public const string ICEngineMeshSettings = "ICEngineMeshSettings";
        /// <summary>
        /// Provides access to the "ICEngineMeshPanelValues" <see cref="Melmedex.Core.DataModel.Entity.IEntity"/> property.
        /// </summary>
        public const string ICEngineMeshPanelValues = "ICEngineMeshPanelValues";

    } // class SystemTypeObjectEntityProperties
} //namespace Melmedex.Meshing.Core.DataModel
