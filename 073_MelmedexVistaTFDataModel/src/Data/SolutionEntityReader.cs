#pragma warning disable 1591

namespace Melmedex.VistaTF.DataModel.Data
{
    /// <summary>
    /// This is a contract class for the entity Solution
    /// that is generated from the JSON metadata
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SolutionEntityReader
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public SolutionEntityReader(Melmedex.Core.DataModel.DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            if (entityReference.Type != TypeString) {
                throw new System.ArgumentException("Expected entity of type Solution, got " + entityReference.Type, "entityReference");
            }
            _entity = entityReference;
            _project = project;
        }

        public Melmedex.Core.DataModel.DataReference SetupDataConnectionRef
        {
            get
            {
                return (Melmedex.Core.DataModel.DataReference)_project.GetProperty(_entity, "SetupDataConnectionRef");
            }
        }

        public static Melmedex.Core.DataModel.DataReference GetSetupDataConnectionRef(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            return (new SolutionEntityReader(entity, project)).SetupDataConnectionRef;
        }

        public static void SetSetupDataConnectionRef(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.DataReference SetupDataConnectionRef, Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            (new SolutionEntityWriter(entity, project)).SetupDataConnectionRef = SetupDataConnectionRef;
        }

        public object SetupDataConnectionKey
        {
            get
            {
                return _project.GetProperty(_entity, "SetupDataConnectionKey");
            }
        }

        public static object GetSetupDataConnectionKey(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            return (new SolutionEntityReader(entity, project)).SetupDataConnectionKey;
        }

        public static void SetSetupDataConnectionKey(Melmedex.Core.DataModel.DataReference entity, object SetupDataConnectionKey, Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            (new SolutionEntityWriter(entity, project)).SetupDataConnectionKey = SetupDataConnectionKey;
        }

        public Melmedex.Core.DataModel.DataReference RestartDataConnectionRef
        {
            get
            {
                return (Melmedex.Core.DataModel.DataReference)_project.GetProperty(_entity, "RestartDataConnectionRef");
            }
        }

        public static Melmedex.Core.DataModel.DataReference GetRestartDataConnectionRef(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            return (new SolutionEntityReader(entity, project)).RestartDataConnectionRef;
        }

        public static void SetRestartDataConnectionRef(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.DataReference RestartDataConnectionRef, Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            (new SolutionEntityWriter(entity, project)).RestartDataConnectionRef = RestartDataConnectionRef;
        }

        public object RestartDataConnectionKey
        {
            get
            {
                return _project.GetProperty(_entity, "RestartDataConnectionKey");
            }
        }

        public static object GetRestartDataConnectionKey(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            return (new SolutionEntityReader(entity, project)).RestartDataConnectionKey;
        }

        public static void SetRestartDataConnectionKey(Melmedex.Core.DataModel.DataReference entity, object RestartDataConnectionKey, Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            (new SolutionEntityWriter(entity, project)).RestartDataConnectionKey = RestartDataConnectionKey;
        }

        public object DownstreamConnectionKeys
        {
            get
            {
                return _project.GetProperty(_entity, "DownstreamConnectionKeys");
            }
        }

        public static object GetDownstreamConnectionKeys(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            return (new SolutionEntityReader(entity, project)).DownstreamConnectionKeys;
        }

        public static void SetDownstreamConnectionKeys(Melmedex.Core.DataModel.DataReference entity, object DownstreamConnectionKeys, Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            (new SolutionEntityWriter(entity, project)).DownstreamConnectionKeys = DownstreamConnectionKeys;
        }

        public Melmedex.Core.DataModel.DataReference ResultsFile
        {
            get
            {
                return (Melmedex.Core.DataModel.DataReference)_project.GetProperty(_entity, "ResultsFile");
            }
        }

        public static Melmedex.Core.DataModel.DataReference GetResultsFile(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            return (new SolutionEntityReader(entity, project)).ResultsFile;
        }

        public static void SetResultsFile(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.DataReference ResultsFile, Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            (new SolutionEntityWriter(entity, project)).ResultsFile = ResultsFile;
        }

        public Melmedex.Core.DataModel.DataReference RestartFile
        {
            get
            {
                return (Melmedex.Core.DataModel.DataReference)_project.GetProperty(_entity, "RestartFile");
            }
        }

        public static Melmedex.Core.DataModel.DataReference GetRestartFile(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            return (new SolutionEntityReader(entity, project)).RestartFile;
        }

        public static void SetRestartFile(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.DataReference RestartFile, Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            (new SolutionEntityWriter(entity, project)).RestartFile = RestartFile;
        }

        public const string TypeString = "Solution";
        protected readonly Melmedex.Core.DataModel.DataReference _entity;
        private readonly Melmedex.Core.DataModel.ProjectSystem.IReadDataModel _project;
    }
}
