using System;
using System.CodeDom.Compiler;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Simulation.Core.DataModel
{
    /// <summary>
    /// Provides read-only access to data stored in a SystemTypeObject entity.
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SystemTypeObjectEntityReader
    {
        public const string TypeString = "MechanicalSystemType";
        protected readonly DataReference _entity;
        private readonly IReadDataModel _project;

        public SystemTypeObjectEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
                throw new ArgumentException("Expected entity of type MechanicalSystemType, got " + entityReference.Type, nameof(entityReference));

            _entity = entityReference;
            _project = project;
        }

        public string PhysicsType => (string)_project.GetProperty(_entity, "PhysicsType");
        public string AnalysisType => (string)_project.GetProperty(_entity, "AnalysisType");
        public string SolverType => (string)_project.GetProperty(_entity, "SolverType");
        public string PhysicsTypeDisplayString => (string)_project.GetProperty(_entity, "PhysicsTypeDisplayString");
        public string AnalysisTypeDisplayString => (string)_project.GetProperty(_entity, "AnalysisTypeDisplayString");
        public string SolverTypeDisplayString => (string)_project.GetProperty(_entity, "SolverTypeDisplayString");
        public string SystemTypeCombination => (string)_project.GetProperty(_entity, "SystemTypeCombination");
        public string DelimitedSystemTypeCominbation => (string)_project.GetProperty(_entity, "DelimitedSystemTypeCominbation");
        public string SetupEntityType => (string)_project.GetProperty(_entity, "SetupEntityType");
        public string SolutionEntityType => (string)_project.GetProperty(_entity, "SolutionEntityType");
        public string ResultsEntityType => (string)_project.GetProperty(_entity, "ResultsEntityType");
        public string SetupDataEntityType => (string)_project.GetProperty(_entity, "SetupDataEntityType");
        public string SolutionDataEntityType => (string)_project.GetProperty(_entity, "SolutionDataEntityType");
        public string ResultsDataEntityType => (string)_project.GetProperty(_entity, "ResultsDataEntityType");
        public string Id => (string)_project.GetProperty(_entity, "Id");
        public string SystemName => (string)_project.GetProperty(_entity, "SystemName");
        public string SystemID => (string)_project.GetProperty(_entity, "SystemID");

        public static string GetPhysicsType(DataReference entity, IReadDataModel project)
        {
            return new SystemTypeObjectEntityReader(entity, project).PhysicsType;
        }

        public static void SetPhysicsType(DataReference entity, string PhysicsType, Project project)
        {
            new SystemTypeObjectEntityWriter(entity, project).PhysicsType = PhysicsType;
        }

        public static string GetAnalysisType(DataReference entity, IReadDataModel project)
        {
            return new SystemTypeObjectEntityReader(entity, project).AnalysisType;
        }

        public static void SetAnalysisType(DataReference entity, string AnalysisType, Project project)
        {
            new SystemTypeObjectEntityWriter(entity, project).AnalysisType = AnalysisType;
        }

        public static string GetSolverType(DataReference entity, IReadDataModel project)
        {
            return new SystemTypeObjectEntityReader(entity, project).SolverType;
        }

        public static void SetSolverType(DataReference entity, string SolverType, Project project)
        {
            new SystemTypeObjectEntityWriter(entity, project).SolverType = SolverType;
        }

        public static string GetPhysicsTypeDisplayString(DataReference entity, IReadDataModel project)
        {
            return new SystemTypeObjectEntityReader(entity, project).PhysicsTypeDisplayString;
        }

        public static void SetPhysicsTypeDisplayString(DataReference entity, string PhysicsTypeDisplayString, Project project)
        {
            new SystemTypeObjectEntityWriter(entity, project).PhysicsTypeDisplayString = PhysicsTypeDisplayString;
        }

        public static string GetAnalysisTypeDisplayString(DataReference entity, IReadDataModel project)
        {
            return new SystemTypeObjectEntityReader(entity, project).AnalysisTypeDisplayString;
        }

        public static void SetAnalysisTypeDisplayString(DataReference entity, string AnalysisTypeDisplayString, Project project)
        {
            new SystemTypeObjectEntityWriter(entity, project).AnalysisTypeDisplayString = AnalysisTypeDisplayString;
        }

        public static string GetSolverTypeDisplayString(DataReference entity, IReadDataModel project)
        {
            return new SystemTypeObjectEntityReader(entity, project).SolverTypeDisplayString;
        }

        public static void SetSolverTypeDisplayString(DataReference entity, string SolverTypeDisplayString, Project project)
        {
            new SystemTypeObjectEntityWriter(entity, project).SolverTypeDisplayString = SolverTypeDisplayString;
        }

        public static string GetSystemTypeCombination(DataReference entity, IReadDataModel project)
        {
            return new SystemTypeObjectEntityReader(entity, project).SystemTypeCombination;
        }

        public static void SetSystemTypeCombination(DataReference entity, string SystemTypeCombination, Project project)
        {
            new SystemTypeObjectEntityWriter(entity, project).SystemTypeCombination = SystemTypeCombination;
        }

        public static string GetDelimitedSystemTypeCominbation(DataReference entity, IReadDataModel project)
        {
            return new SystemTypeObjectEntityReader(entity, project).DelimitedSystemTypeCominbation;
        }

        public static void SetDelimitedSystemTypeCominbation(DataReference entity, string DelimitedSystemTypeCominbation, Project project)
        {
            new SystemTypeObjectEntityWriter(entity, project).DelimitedSystemTypeCominbation = DelimitedSystemTypeCominbation;
        }

        public static string GetSetupEntityType(DataReference entity, IReadDataModel project)
        {
            return new SystemTypeObjectEntityReader(entity, project).SetupEntityType;
        }

        public static void SetSetupEntityType(DataReference entity, string SetupEntityType, Project project)
        {
            new SystemTypeObjectEntityWriter(entity, project).SetupEntityType = SetupEntityType;
        }

        public static string GetSolutionEntityType(DataReference entity, IReadDataModel project)
        {
            return new SystemTypeObjectEntityReader(entity, project).SolutionEntityType;
        }

        public static void SetSolutionEntityType(DataReference entity, string SolutionEntityType, Project project)
        {
            new SystemTypeObjectEntityWriter(entity, project).SolutionEntityType = SolutionEntityType;
        }

        public static string GetResultsEntityType(DataReference entity, IReadDataModel project)
        {
            return new SystemTypeObjectEntityReader(entity, project).ResultsEntityType;
        }

        public static void SetResultsEntityType(DataReference entity, string ResultsEntityType, Project project)
        {
            new SystemTypeObjectEntityWriter(entity, project).ResultsEntityType = ResultsEntityType;
        }

        public static string GetSetupDataEntityType(DataReference entity, IReadDataModel project)
        {
            return new SystemTypeObjectEntityReader(entity, project).SetupDataEntityType;
        }

        public static void SetSetupDataEntityType(DataReference entity, string SetupDataEntityType, Project project)
        {
            new SystemTypeObjectEntityWriter(entity, project).SetupDataEntityType = SetupDataEntityType;
        }

        public static string GetSolutionDataEntityType(DataReference entity, IReadDataModel project)
        {
            return new SystemTypeObjectEntityReader(entity, project).SolutionDataEntityType;
        }

        public static void SetSolutionDataEntityType(DataReference entity, string SolutionDataEntityType, Project project)
        {
            new SystemTypeObjectEntityWriter(entity, project).SolutionDataEntityType = SolutionDataEntityType;
        }

        public static string GetResultsDataEntityType(DataReference entity, IReadDataModel project)
        {
            return new SystemTypeObjectEntityReader(entity, project).ResultsDataEntityType;
        }

        public static void SetResultsDataEntityType(DataReference entity, string ResultsDataEntityType, Project project)
        {
            new SystemTypeObjectEntityWriter(entity, project).ResultsDataEntityType = ResultsDataEntityType;
        }

        public static string GetId(DataReference entity, IReadDataModel project)
        {
            return new SystemTypeObjectEntityReader(entity, project).Id;
        }

        public static void SetId(DataReference entity, string Id, Project project)
        {
            new SystemTypeObjectEntityWriter(entity, project).Id = Id;
        }

        public static string GetSystemName(DataReference entity, IReadDataModel project)
        {
            return new SystemTypeObjectEntityReader(entity, project).SystemName;
        }

        public static void SetSystemName(DataReference entity, string SystemName, Project project)
        {
            new SystemTypeObjectEntityWriter(entity, project).SystemName = SystemName;
        }

        public static string GetSystemID(DataReference entity, IReadDataModel project)
        {
            return new SystemTypeObjectEntityReader(entity, project).SystemID;
        }

        public static void SetSystemID(DataReference entity, string SystemID, Project project)
        {
            new SystemTypeObjectEntityWriter(entity, project).SystemID = SystemID;
        }

    }
}
