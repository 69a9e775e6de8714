using System;
using System.Collections.Generic;

using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Meshing.Core.DataModel
{
    /// <summary>
    /// Class for Reading the entity : SystemTypeObject
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class SystemTypeObjectEntityReader
    {
        #region  Fields

        public const string TypeString = "SystemTypeObject";
        protected readonly DataReference _entity;
        private readonly IReadDataModel _project;

        #endregion

        #region  Constructors

        public SystemTypeObjectEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new ArgumentException("Expected entity of type SystemTypeObject, got " + entityReference.Type, "entityReference");
            }
            _entity = entityReference;
            _project = project;
        }

        #endregion

        #region  Properties

        /// <summary>
        /// PhysicsTypeProperty for the entity - Setter is not public - not client settable Property
        /// </summary>
        public string PhysicsType
        {
            get { return (string)_project.GetProperty(_entity, "PhysicsType"); }
        }

        /// <summary>
        /// AnalysisTypeProperty for the entity - Setter is not public - not client settable Property
        /// </summary>
        public string AnalysisType
        {
            get { return (string)_project.GetProperty(_entity, "AnalysisType"); }
        }

        /// <summary>
        /// SolverTypeProperty for the entity - Setter is not public - not client settable Property
        /// </summary>
        public string SolverType
        {
            get { return (string)_project.GetProperty(_entity, "SolverType"); }
        }

        /// <summary>
        /// PhysicsTypeDisplayStringProperty for the entity - Setter is not public - not client settable Property
        /// </summary>
        public string PhysicsTypeDisplayString
        {
            get { return (string)_project.GetProperty(_entity, "PhysicsTypeDisplayString"); }
        }

        /// <summary>
        /// AnalysisTypeDisplayStringProperty for the entity - Setter is not public - not client settable Property
        /// </summary>
        public string AnalysisTypeDisplayString
        {
            get { return (string)_project.GetProperty(_entity, "AnalysisTypeDisplayString"); }
        }

        /// <summary>
        /// SolverTypeDisplayStringProperty for the entity - Setter is not public - not client settable Property
        /// </summary>
        public string SolverTypeDisplayString
        {
            get { return (string)_project.GetProperty(_entity, "SolverTypeDisplayString"); }
        }

        /// <summary>
        /// SystemTypeCombinationProperty for the entity - Setter is not public - not client settable Property
        /// </summary>
        public string SystemTypeCombination
        {
            get { return (string)_project.GetProperty(_entity, "SystemTypeCombination"); }
        }

        /// <summary>
        /// DelimitedSystemTypeCominbationProperty for the entity - Setter is not public - not client settable Property
        /// </summary>
        public string DelimitedSystemTypeCominbation
        {
            get { return (string)_project.GetProperty(_entity, "DelimitedSystemTypeCominbation"); }
        }

        /// <summary>
        /// SetupEntityTypeProperty for the entity - Setter is not public - not client settable Property
        /// </summary>
        public string SetupEntityType
        {
            get { return (string)_project.GetProperty(_entity, "SetupEntityType"); }
        }

        /// <summary>
        /// SolutionEntityTypeProperty for the entity - Setter is not public - not client settable Property
        /// </summary>
        public string SolutionEntityType
        {
            get { return (string)_project.GetProperty(_entity, "SolutionEntityType"); }
        }

        /// <summary>
        /// ResultsEntityTypeProperty for the entity - Setter is not public - not client settable Property
        /// </summary>
        public string ResultsEntityType
        {
            get { return (string)_project.GetProperty(_entity, "ResultsEntityType"); }
        }

        /// <summary>
        /// SetupDataEntityTypeProperty for the entity - Setter is not public - not client settable Property
        /// </summary>
        public string SetupDataEntityType
        {
            get { return (string)_project.GetProperty(_entity, "SetupDataEntityType"); }
        }

        /// <summary>
        /// SolutionDataEntityTypeProperty for the entity - Setter is not public - not client settable Property
        /// </summary>
        public string SolutionDataEntityType
        {
            get { return (string)_project.GetProperty(_entity, "SolutionDataEntityType"); }
        }

        /// <summary>
        /// ResultsDataEntityTypeProperty for the entity - Setter is not public - not client settable Property
        /// </summary>
        public string ResultsDataEntityType
        {
            get { return (string)_project.GetProperty(_entity, "ResultsDataEntityType"); }
        }

        /// <summary>
        /// IdProperty for the entity - Setter is not public - not client settable Property
        /// </summary>
        public string Id
        {
            get { return (string)_project.GetProperty(_entity, "Id"); }
        }

        /// <summary>
        /// SystemNameProperty for the entity - Setter is not public - not client settable Property
        /// </summary>
        public string SystemName
        {
            get { return (string)_project.GetProperty(_entity, "SystemName"); }
        }

        /// <summary>
        /// SystemIDProperty for the entity - Setter is not public - not client settable Property
        /// </summary>
        public string SystemID
        {
            get { return (string)_project.GetProperty(_entity, "SystemID"); }
        }

        /// <summary>
        /// ICEngineAutoSetupProperty for the entity - Setter is not public - not client settable Property
        /// </summary>
        public bool ICEngineAutoSetup
        {
            get { return (bool)_project.GetProperty(_entity, "ICEngineAutoSetup"); }
        }

        /// <summary>
        /// ICEngineMeshSettingsProperty for the entity - Setter is not public - not client settable Property
        /// </summary>
        public string ICEngineMeshSettings
        {
            get { return (string)_project.GetProperty(_entity, "ICEngineMeshSettings"); }
        }

        /// <summary>
        /// ICEngineMeshPanelValuesProperty for the entity - Setter is not public - not client settable Property
        /// </summary>
        public string ICEngineMeshPanelValues
        {
            get { return (string)_project.GetProperty(_entity, "ICEngineMeshPanelValues"); }
        }

        #endregion
        #region  Methods

        /// <summary>
        /// pure interface pass through for property PhysicsTypeProperty
        /// </summary>
        public static string GetPhysicsType(DataReference entity, IReadDataModel project)
        {
            return new SystemTypeObjectEntityReader(entity, project).PhysicsType;
        }
        /// <summary>
        /// pure interface pass through for property PhysicsTypeProperty
        /// </summary>
        public static void SetPhysicsType(DataReference entity, string PhysicsType, Project project)
        {
            new SystemTypeObjectEntityWriter(entity, project).PhysicsType = PhysicsType;
        }
        /// <summary>
        /// pure interface pass through for property AnalysisTypeProperty
        /// </summary>
        public static string GetAnalysisType(DataReference entity, IReadDataModel project)
        {
            return new SystemTypeObjectEntityReader(entity, project).AnalysisType;
        }
        /// <summary>
        /// pure interface pass through for property AnalysisTypeProperty
        /// </summary>
        public static void SetAnalysisType(DataReference entity, string AnalysisType, Project project)
        {
            new SystemTypeObjectEntityWriter(entity, project).AnalysisType = AnalysisType;
        }
        /// <summary>
        /// pure interface pass through for property SolverTypeProperty
        /// </summary>
        public static string GetSolverType(DataReference entity, IReadDataModel project)
        {
            return new SystemTypeObjectEntityReader(entity, project).SolverType;
        }
        /// <summary>
        /// pure interface pass through for property SolverTypeProperty
        /// </summary>
        public static void SetSolverType(DataReference entity, string SolverType, Project project)
        {
            new SystemTypeObjectEntityWriter(entity, project).SolverType = SolverType;
        }
        /// <summary>
        /// pure interface pass through for property PhysicsTypeDisplayStringProperty
        /// </summary>
        public static string GetPhysicsTypeDisplayString(DataReference entity, IReadDataModel project)
        {
            return new SystemTypeObjectEntityReader(entity, project).PhysicsTypeDisplayString;
        }
        /// <summary>
        /// pure interface pass through for property PhysicsTypeDisplayStringProperty
        /// </summary>
        public static void SetPhysicsTypeDisplayString(DataReference entity, string PhysicsTypeDisplayString, Project project)
        {
            new SystemTypeObjectEntityWriter(entity, project).PhysicsTypeDisplayString = PhysicsTypeDisplayString;
        }
        /// <summary>
        /// pure interface pass through for property AnalysisTypeDisplayStringProperty
        /// </summary>
        public static string GetAnalysisTypeDisplayString(DataReference entity, IReadDataModel project)
        {
            return new SystemTypeObjectEntityReader(entity, project).AnalysisTypeDisplayString;
        }
        /// <summary>
        /// pure interface pass through for property AnalysisTypeDisplayStringProperty
        /// </summary>
        public static void SetAnalysisTypeDisplayString(DataReference entity, string AnalysisTypeDisplayString, Project project)
        {
            new SystemTypeObjectEntityWriter(entity, project).AnalysisTypeDisplayString = AnalysisTypeDisplayString;
        }
        /// <summary>
        /// pure interface pass through for property SolverTypeDisplayStringProperty
        /// </summary>
        public static string GetSolverTypeDisplayString(DataReference entity, IReadDataModel project)
        {
            return new SystemTypeObjectEntityReader(entity, project).SolverTypeDisplayString;
        }
        /// <summary>
        /// pure interface pass through for property SolverTypeDisplayStringProperty
        /// </summary>
        public static void SetSolverTypeDisplayString(DataReference entity, string SolverTypeDisplayString, Project project)
        {
            new SystemTypeObjectEntityWriter(entity, project).SolverTypeDisplayString = SolverTypeDisplayString;
        }
        /// <summary>
        /// pure interface pass through for property SystemTypeCombinationProperty
        /// </summary>
        public static string GetSystemTypeCombination(DataReference entity, IReadDataModel project)
        {
            return new SystemTypeObjectEntityReader(entity, project).SystemTypeCombination;
        }
        /// <summary>
        /// pure interface pass through for property SystemTypeCombinationProperty
        /// </summary>
        public static void SetSystemTypeCombination(DataReference entity, string SystemTypeCombination, Project project)
        {
            new SystemTypeObjectEntityWriter(entity, project).SystemTypeCombination = SystemTypeCombination;
        }
        /// <summary>
        /// pure interface pass through for property DelimitedSystemTypeCominbationProperty
        /// </summary>
        public static string GetDelimitedSystemTypeCominbation(DataReference entity, IReadDataModel project)
        {
            return new SystemTypeObjectEntityReader(entity, project).DelimitedSystemTypeCominbation;
        }
        /// <summary>
        /// pure interface pass through for property DelimitedSystemTypeCominbationProperty
        /// </summary>
        public static void SetDelimitedSystemTypeCominbation(DataReference entity, string DelimitedSystemTypeCominbation, Project project)
        {
            new SystemTypeObjectEntityWriter(entity, project).DelimitedSystemTypeCominbation = DelimitedSystemTypeCominbation;
        }
        /// <summary>
        /// pure interface pass through for property SetupEntityTypeProperty
        /// </summary>
        public static string GetSetupEntityType(DataReference entity, IReadDataModel project)
        {
            return new SystemTypeObjectEntityReader(entity, project).SetupEntityType;
        }
        /// <summary>
        /// pure interface pass through for property SetupEntityTypeProperty
        /// </summary>
        public static void SetSetupEntityType(DataReference entity, string SetupEntityType, Project project)
        {
            new SystemTypeObjectEntityWriter(entity, project).SetupEntityType = SetupEntityType;
        }
        /// <summary>
        /// pure interface pass through for property SolutionEntityTypeProperty
        /// </summary>
        public static string GetSolutionEntityType(DataReference entity, IReadDataModel project)
        {
            return new SystemTypeObjectEntityReader(entity, project).SolutionEntityType;
        }
        /// <summary>
        /// pure interface pass through for property SolutionEntityTypeProperty
        /// </summary>
        public static void SetSolutionEntityType(DataReference entity, string SolutionEntityType, Project project)
        {
            new SystemTypeObjectEntityWriter(entity, project).SolutionEntityType = SolutionEntityType;
        }
        /// <summary>
        /// pure interface pass through for property ResultsEntityTypeProperty
        /// </summary>
        public static string GetResultsEntityType(DataReference entity, IReadDataModel project)
        {
            return new SystemTypeObjectEntityReader(entity, project).ResultsEntityType;
        }
        /// <summary>
        /// pure interface pass through for property ResultsEntityTypeProperty
        /// </summary>
        public static void SetResultsEntityType(DataReference entity, string ResultsEntityType, Project project)
        {
            new SystemTypeObjectEntityWriter(entity, project).ResultsEntityType = ResultsEntityType;
        }
        /// <summary>
        /// pure interface pass through for property SetupDataEntityTypeProperty
        /// </summary>
        public static string GetSetupDataEntityType(DataReference entity, IReadDataModel project)
        {
            return new SystemTypeObjectEntityReader(entity, project).SetupDataEntityType;
        }
        /// <summary>
        /// pure interface pass through for property SetupDataEntityTypeProperty
        /// </summary>
        public static void SetSetupDataEntityType(DataReference entity, string SetupDataEntityType, Project project)
        {
            new SystemTypeObjectEntityWriter(entity, project).SetupDataEntityType = SetupDataEntityType;
        }
        /// <summary>
        /// pure interface pass through for property SolutionDataEntityTypeProperty
        /// </summary>
        public static string GetSolutionDataEntityType(DataReference entity, IReadDataModel project)
        {
            return new SystemTypeObjectEntityReader(entity, project).SolutionDataEntityType;
        }
        /// <summary>
        /// pure interface pass through for property SolutionDataEntityTypeProperty
        /// </summary>
        public static void SetSolutionDataEntityType(DataReference entity, string SolutionDataEntityType, Project project)
        {
            new SystemTypeObjectEntityWriter(entity, project).SolutionDataEntityType = SolutionDataEntityType;
        }
        /// <summary>
        /// pure interface pass through for property ResultsDataEntityTypeProperty
        /// </summary>
        public static string GetResultsDataEntityType(DataReference entity, IReadDataModel project)
        {
            return new SystemTypeObjectEntityReader(entity, project).ResultsDataEntityType;
        }
        /// <summary>
        /// pure interface pass through for property ResultsDataEntityTypeProperty
        /// </summary>
        public static void SetResultsDataEntityType(DataReference entity, string ResultsDataEntityType, Project project)
        {
            new SystemTypeObjectEntityWriter(entity, project).ResultsDataEntityType = ResultsDataEntityType;
        }
        /// <summary>
        /// pure interface pass through for property IdProperty
        /// </summary>
        public static string GetId(DataReference entity, IReadDataModel project)
        {
            return new SystemTypeObjectEntityReader(entity, project).Id;
        }
        /// <summary>
        /// pure interface pass through for property IdProperty
        /// </summary>
        public static void SetId(DataReference entity, string Id, Project project)
        {
            new SystemTypeObjectEntityWriter(entity, project).Id = Id;
        }
        /// <summary>
        /// pure interface pass through for property SystemNameProperty
        /// </summary>
        public static string GetSystemName(DataReference entity, IReadDataModel project)
        {
            return new SystemTypeObjectEntityReader(entity, project).SystemName;
        }
        /// <summary>
        /// pure interface pass through for property SystemNameProperty
        /// </summary>
        public static void SetSystemName(DataReference entity, string SystemName, Project project)
        {
            new SystemTypeObjectEntityWriter(entity, project).SystemName = SystemName;
        }
        /// <summary>
        /// pure interface pass through for property SystemIDProperty
        /// </summary>
        public static string GetSystemID(DataReference entity, IReadDataModel project)
        {
            return new SystemTypeObjectEntityReader(entity, project).SystemID;
        }
        /// <summary>
        /// pure interface pass through for property SystemIDProperty
        /// </summary>
        public static void SetSystemID(DataReference entity, string SystemID, Project project)
        {
            new SystemTypeObjectEntityWriter(entity, project).SystemID = SystemID;
        }
        /// <summary>
        /// pure interface pass through for property ICEngineAutoSetupProperty
        /// </summary>
        public static bool GetICEngineAutoSetup(DataReference entity, IReadDataModel project)
        {
            return new SystemTypeObjectEntityReader(entity, project).ICEngineAutoSetup;
        }
        /// <summary>
        /// pure interface pass through for property ICEngineAutoSetupProperty
        /// </summary>
        public static void SetICEngineAutoSetup(DataReference entity, bool ICEngineAutoSetup, Project project)
        {
            new SystemTypeObjectEntityWriter(entity, project).ICEngineAutoSetup = ICEngineAutoSetup;
        }
        /// <summary>
        /// pure interface pass through for property ICEngineMeshSettingsProperty
        /// </summary>
        public static string GetICEngineMeshSettings(DataReference entity, IReadDataModel project)
        {
            return new SystemTypeObjectEntityReader(entity, project).ICEngineMeshSettings;
        }
        /// <summary>
        /// pure interface pass through for property ICEngineMeshSettingsProperty
        /// </summary>
        public static void SetICEngineMeshSettings(DataReference entity, string ICEngineMeshSettings, Project project)
        {
            new SystemTypeObjectEntityWriter(entity, project).ICEngineMeshSettings = ICEngineMeshSettings;
        }
        /// <summary>
        /// pure interface pass through for property ICEngineMeshPanelValuesProperty
        /// </summary>
        public static string GetICEngineMeshPanelValues(DataReference entity, IReadDataModel project)
        {
            return new SystemTypeObjectEntityReader(entity, project).ICEngineMeshPanelValues;
        }
        /// <summary>
        /// pure interface pass through for property ICEngineMeshPanelValuesProperty
        /// </summary>
        public static void SetICEngineMeshPanelValues(DataReference entity, string ICEngineMeshPanelValues, Project project)
        {
            new SystemTypeObjectEntityWriter(entity, project).ICEngineMeshPanelValues = ICEngineMeshPanelValues;
        }

        #endregion
    }

    /// <summary>
    /// Class for Writing the entity : SystemTypeObject
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class SystemTypeObjectEntityWriter : SystemTypeObjectEntityReader
    {
        #region  Fields

        private readonly Project _project;

        #endregion

        #region  Constructors

        public SystemTypeObjectEntityWriter(DataReference entityReference, Project project) : base(entityReference, project)
        {
            _project = project;
        }

        #endregion

        #region  Properties

        /// <summary>
        /// PhysicsTypeProperty for the entity - Setter is public - Client settable Property
        /// </summary>
        public new string PhysicsType
        {
            get { return base.PhysicsType; }
            set
            {
                Dictionary<string, object> properties = new Dictionary<string, object>();
                properties.Add("PhysicsType", value);
                _project.SetProperties(_entity, properties);
            }
        }

        /// <summary>
        /// AnalysisTypeProperty for the entity - Setter is public - Client settable Property
        /// </summary>
        public new string AnalysisType
        {
            get { return base.AnalysisType; }
            set
            {
                Dictionary<string, object> properties = new Dictionary<string, object>();
                properties.Add("AnalysisType", value);
                _project.SetProperties(_entity, properties);
            }
        }

        /// <summary>
        /// SolverTypeProperty for the entity - Setter is public - Client settable Property
        /// </summary>
        public new string SolverType
        {
            get { return base.SolverType; }
            set
            {
                Dictionary<string, object> properties = new Dictionary<string, object>();
                properties.Add("SolverType", value);
                _project.SetProperties(_entity, properties);
            }
        }

        /// <summary>
        /// PhysicsTypeDisplayStringProperty for the entity - Setter is public - Client settable Property
        /// </summary>
        public new string PhysicsTypeDisplayString
        {
            get { return base.PhysicsTypeDisplayString; }
            set
            {
                Dictionary<string, object> properties = new Dictionary<string, object>();
                properties.Add("PhysicsTypeDisplayString", value);
                _project.SetProperties(_entity, properties);
            }
        }

        /// <summary>
        /// AnalysisTypeDisplayStringProperty for the entity - Setter is public - Client settable Property
        /// </summary>
        public new string AnalysisTypeDisplayString
        {
            get { return base.AnalysisTypeDisplayString; }
            set
            {
                Dictionary<string, object> properties = new Dictionary<string, object>();
                properties.Add("AnalysisTypeDisplayString", value);
                _project.SetProperties(_entity, properties);
            }
        }

        /// <summary>
        /// SolverTypeDisplayStringProperty for the entity - Setter is public - Client settable Property
        /// </summary>
        public new string SolverTypeDisplayString
        {
            get { return base.SolverTypeDisplayString; }
            set
            {
                Dictionary<string, object> properties = new Dictionary<string, object>();
                properties.Add("SolverTypeDisplayString", value);
                _project.SetProperties(_entity, properties);
            }
        }

        /// <summary>
        /// SystemTypeCombinationProperty for the entity - Setter is public - Client settable Property
        /// </summary>
        public new string SystemTypeCombination
        {
            get { return base.SystemTypeCombination; }
            set
            {
                Dictionary<string, object> properties = new Dictionary<string, object>();
                properties.Add("SystemTypeCombination", value);
                _project.SetProperties(_entity, properties);
            }
        }

        /// <summary>
        /// DelimitedSystemTypeCominbationProperty for the entity - Setter is public - Client settable Property
        /// </summary>
        public new string DelimitedSystemTypeCominbation
        {
            get { return base.DelimitedSystemTypeCominbation; }
            set
            {
                Dictionary<string, object> properties = new Dictionary<string, object>();
                properties.Add("DelimitedSystemTypeCominbation", value);
                _project.SetProperties(_entity, properties);
            }
        }

        /// <summary>
        /// SetupEntityTypeProperty for the entity - Setter is public - Client settable Property
        /// </summary>
        public new string SetupEntityType
        {
            get { return base.SetupEntityType; }
            set
            {
                Dictionary<string, object> properties = new Dictionary<string, object>();
                properties.Add("SetupEntityType", value);
                _project.SetProperties(_entity, properties);
            }
        }

        /// <summary>
        /// SolutionEntityTypeProperty for the entity - Setter is public - Client settable Property
        /// </summary>
        public new string SolutionEntityType
        {
            get { return base.SolutionEntityType; }
            set
            {
                Dictionary<string, object> properties = new Dictionary<string, object>();
                properties.Add("SolutionEntityType", value);
                _project.SetProperties(_entity, properties);
            }
        }

        /// <summary>
        /// ResultsEntityTypeProperty for the entity - Setter is public - Client settable Property
        /// </summary>
        public new string ResultsEntityType
        {
            get { return base.ResultsEntityType; }
            set
            {
                Dictionary<string, object> properties = new Dictionary<string, object>();
                properties.Add("ResultsEntityType", value);
                _project.SetProperties(_entity, properties);
            }
        }

        /// <summary>
        /// SetupDataEntityTypeProperty for the entity - Setter is public - Client settable Property
        /// </summary>
        public new string SetupDataEntityType
        {
            get { return base.SetupDataEntityType; }
            set
            {
                Dictionary<string, object> properties = new Dictionary<string, object>();
                properties.Add("SetupDataEntityType", value);
                _project.SetProperties(_entity, properties);
            }
        }

        /// <summary>
        /// SolutionDataEntityTypeProperty for the entity - Setter is public - Client settable Property
        /// </summary>
        public new string SolutionDataEntityType
        {
            get { return base.SolutionDataEntityType; }
            set
            {
                Dictionary<string, object> properties = new Dictionary<string, object>();
                properties.Add("SolutionDataEntityType", value);
                _project.SetProperties(_entity, properties);
            }
        }

        /// <summary>
        /// ResultsDataEntityTypeProperty for the entity - Setter is public - Client settable Property
        /// </summary>
        public new string ResultsDataEntityType
        {
            get { return base.ResultsDataEntityType; }
            set
            {
                Dictionary<string, object> properties = new Dictionary<string, object>();
                properties.Add("ResultsDataEntityType", value);
                _project.SetProperties(_entity, properties);
            }
        }

        /// <summary>
        /// IdProperty for the entity - Setter is public - Client settable Property
        /// </summary>
        public new string Id
        {
            get { return base.Id; }
            set
            {
                Dictionary<string, object> properties = new Dictionary<string, object>();
                properties.Add("Id", value);
                _project.SetProperties(_entity, properties);
            }
        }

        /// <summary>
        /// SystemNameProperty for the entity - Setter is public - Client settable Property
        /// </summary>
        public new string SystemName
        {
            get { return base.SystemName; }
            set
            {
                Dictionary<string, object> properties = new Dictionary<string, object>();
                properties.Add("SystemName", value);
                _project.SetProperties(_entity, properties);
            }
        }

        /// <summary>
        /// SystemIDProperty for the entity - Setter is public - Client settable Property
        /// </summary>
        public new string SystemID
        {
            get { return base.SystemID; }
            set
            {
                Dictionary<string, object> properties = new Dictionary<string, object>();
                properties.Add("SystemID", value);
                _project.SetProperties(_entity, properties);
            }
        }

        /// <summary>
        /// ICEngineAutoSetupProperty for the entity - Setter is public - Client settable Property
        /// </summary>
        public new bool ICEngineAutoSetup
        {
            get { return base.ICEngineAutoSetup; }
            set
            {
                Dictionary<string, object> properties = new Dictionary<string, object>();
                properties.Add("ICEngineAutoSetup", value);
                _project.SetProperties(_entity, properties);
            }
        }

        /// <summary>
        /// ICEngineMeshSettingsProperty for the entity - Setter is public - Client settable Property
        /// </summary>
        public new string ICEngineMeshSettings
        {
            get { return base.ICEngineMeshSettings; }
            set
            {
                Dictionary<string, object> properties = new Dictionary<string, object>();
                properties.Add("ICEngineMeshSettings", value);
                _project.SetProperties(_entity, properties);
            }
        }

        /// <summary>
        /// ICEngineMeshPanelValuesProperty for the entity - Setter is public - Client settable Property
        /// </summary>
        public new string ICEngineMeshPanelValues
        {
            get { return base.ICEngineMeshPanelValues; }
            set
            {
                Dictionary<string, object> properties = new Dictionary<string, object>();
                properties.Add("ICEngineMeshPanelValues", value);
                _project.SetProperties(_entity, properties);
            }
        }

        #endregion
    }
}
