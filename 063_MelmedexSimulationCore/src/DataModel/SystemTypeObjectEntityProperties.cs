namespace Melmedex.Simulation.Core.DataModel
{
    using System.CodeDom.Compiler;
    
    /// <summary>
    /// Values for the common entity property names used for domain entity SystemTypeObject.
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class SystemTypeObjectEntityProperties
    {
        /// <summary>
        /// The SystemTypeObject.PhysicsType entity property name.
        /// </summary>
        public const string PhysicsType = "PhysicsType";
        
        /// <summary>
        /// The SystemTypeObject.AnalysisType entity property name.
        /// </summary>
        public const string AnalysisType = "AnalysisType";
        
        /// <summary>
        /// The SystemTypeObject.SolverType entity property name.
        /// </summary>
        public const string SolverType = "SolverType";
        
        /// <summary>
        /// The SystemTypeObject.PhysicsTypeDisplayString entity property name.
        /// </summary>
        public const string PhysicsTypeDisplayString = "PhysicsTypeDisplayString";
        
        /// <summary>
        /// The SystemTypeObject.AnalysisTypeDisplayString entity property name.
        /// </summary>
        public const string AnalysisTypeDisplayString = "AnalysisTypeDisplayString";
        
        /// <summary>
        /// The SystemTypeObject.SolverTypeDisplayString entity property name.
        /// </summary>
        public const string SolverTypeDisplayString = "SolverTypeDisplayString";
        
        /// <summary>
        /// The SystemTypeObject.SystemTypeCombination entity property name.
        /// </summary>
        public const string SystemTypeCombination = "SystemTypeCombination";
        
        /// <summary>
        /// The SystemTypeObject.DelimitedSystemTypeCominbation entity property name.
        /// </summary>
        public const string DelimitedSystemTypeCominbation = "DelimitedSystemTypeCominbation";
        
        /// <summary>
        /// The SystemTypeObject.SetupEntityType entity property name.
        /// </summary>
        public const string SetupEntityType = "SetupEntityType";
        
        /// <summary>
        /// The SystemTypeObject.SolutionEntityType entity property name.
        /// </summary>
        public const string SolutionEntityType = "SolutionEntityType";
        
        /// <summary>
        /// The SystemTypeObject.ResultsEntityType entity property name.
        /// </summary>
        public const string ResultsEntityType = "ResultsEntityType";
        
        /// <summary>
        /// The SystemTypeObject.SetupDataEntityType entity property name.
        /// </summary>
        public const string SetupDataEntityType = "SetupDataEntityType";
        
        /// <summary>
        /// The SystemTypeObject.SolutionDataEntityType entity property name.
        /// </summary>
        public const string SolutionDataEntityType = "SolutionDataEntityType";
        
        /// <summary>
        /// The SystemTypeObject.ResultsDataEntityType entity property name.
        /// </summary>
        public const string ResultsDataEntityType = "ResultsDataEntityType";
        
        /// <summary>
        /// The SystemTypeObject.Id entity property name.
        /// </summary>
        public const string Id = "Id";
        
        /// <summary>
        /// The SystemTypeObject.SystemName entity property name.
        /// </summary>
        public const string SystemName = "SystemName";
        
        /// <summary>
        /// The SystemTypeObject.SystemID entity property name.
        /// </summary>
        public const string SystemID = "SystemID";
    }
}
