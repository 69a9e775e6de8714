namespace Melmedex.IcePak.DataModel
{
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using System;
    using System.Runtime.CompilerServices;

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ResultsDataObjectEntityReader
    {
        public const string TypeString = "ResultsDataObject";

        protected readonly DataReference _entity;

        private readonly IReadDataModel _project;

        public ResultsDataObjectEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new ArgumentException("Expected entity of type ResultsDataObject, got " + entityReference.Type, "entityReference");
            }
            this._entity = entityReference;
            this._project = project;
        }

        public static DataReference GetCaseFile(DataReference entity, IReadDataModel project)
        {
            return new ResultsDataObjectEntityReader(entity, project).CaseFile;
        }

        public static DataReference GetDataFile(DataReference entity, IReadDataModel project)
        {
            return new ResultsDataObjectEntityReader(entity, project).DataFile;
        }

        public static string GetJobName(DataReference entity, IReadDataModel project)
        {
            return new ResultsDataObjectEntityReader(entity, project).JobName;
        }

        public static DataReferenceSet GetLoadFiles(DataReference entity, IReadDataModel project)
        {
            return new ResultsDataObjectEntityReader(entity, project).LoadFiles;
        }

        public static string GetRestartID(DataReference entity, IReadDataModel project)
        {
            return new ResultsDataObjectEntityReader(entity, project).RestartID;
        }

        public static string GetRestartType(DataReference entity, IReadDataModel project)
        {
            return new ResultsDataObjectEntityReader(entity, project).RestartType;
        }

        public static DataReferenceSet GetResultSummary(DataReference entity, IReadDataModel project)
        {
            return new ResultsDataObjectEntityReader(entity, project).ResultSummary;
        }

        public static DataContainerReference GetSetupContainer(DataReference entity, IReadDataModel project)
        {
            return new ResultsDataObjectEntityReader(entity, project).SetupContainer;
        }

        public static string GetSolutionID(DataReference entity, IReadDataModel project)
        {
            return new ResultsDataObjectEntityReader(entity, project).SolutionID;
        }

        public static DataReference GetSummaryFile(DataReference entity, IReadDataModel project)
        {
            return new ResultsDataObjectEntityReader(entity, project).SummaryFile;
        }

        public static object GetState(DataReference entity, IReadDataModel project)
        {
            return new ResultsDataObjectEntityReader(entity, project).State;
        }

        public static void SetCaseFile(DataReference entity, DataReference CaseFile, Project project)
        {
            new ResultsDataObjectEntityWriter(entity, project).CaseFile = CaseFile;
        }

        public static void SetDataFile(DataReference entity, DataReference DataFile, Project project)
        {
            new ResultsDataObjectEntityWriter(entity, project).DataFile = DataFile;
        }

        public static void SetJobName(DataReference entity, string JobName, Project project)
        {
            new ResultsDataObjectEntityWriter(entity, project).JobName = JobName;
        }

        public static void SetLoadFiles(DataReference entity, DataReferenceSet LoadFiles, Project project)
        {
            new ResultsDataObjectEntityWriter(entity, project).LoadFiles = LoadFiles;
        }

        public static void SetRestartID(DataReference entity, string RestartID, Project project)
        {
            new ResultsDataObjectEntityWriter(entity, project).RestartID = RestartID;
        }

        public static void SetRestartType(DataReference entity, string RestartType, Project project)
        {
            new ResultsDataObjectEntityWriter(entity, project).RestartType = RestartType;
        }

        public static void SetResultSummary(DataReference entity, DataReferenceSet ResultSummary, Project project)
        {
            new ResultsDataObjectEntityWriter(entity, project).ResultSummary = ResultSummary;
        }

        public static void SetSetupContainer(DataReference entity, DataContainerReference SetupContainer, Project project)
        {
            new ResultsDataObjectEntityWriter(entity, project).SetupContainer = SetupContainer;
        }

        public static void SetSolutionID(DataReference entity, string SolutionID, Project project)
        {
            new ResultsDataObjectEntityWriter(entity, project).SolutionID = SolutionID;
        }

        public static void SetSummaryFile(DataReference entity, DataReference SummaryFile, Project project)
        {
            new ResultsDataObjectEntityWriter(entity, project).SummaryFile = SummaryFile;
        }

        public static void SetState(DataReference entity, object State, Project project)
        {
            new ResultsDataObjectEntityWriter(entity, project).State = State;
        }

        public DataReference CaseFile
        {
            get
            {
                return (DataReference) this._project.GetProperty(this._entity, "CaseFile");
            }
        }

        public DataReference DataFile
        {
            get
            {
                return (DataReference) this._project.GetProperty(this._entity, "DataFile");
            }
        }

        public string JobName
        {
            get
            {
                return (string) this._project.GetProperty(this._entity, "JobName");
            }
        }

        public DataReferenceSet LoadFiles
        {
            get
            {
                return (DataReferenceSet) this._project.GetProperty(this._entity, "LoadFiles");
            }
        }

        public string RestartID
        {
            get
            {
                return (string) this._project.GetProperty(this._entity, "RestartID");
            }
        }

        public string RestartType
        {
            get
            {
                return (string) this._project.GetProperty(this._entity, "RestartType");
            }
        }

        public DataReferenceSet ResultSummary
        {
            get
            {
                return (DataReferenceSet) this._project.GetProperty(this._entity, "ResultSummary");
            }
        }

        public DataContainerReference SetupContainer
        {
            get
            {
                return (DataContainerReference) this._project.GetProperty(this._entity, "SetupContainer");
            }
        }

        public string SolutionID
        {
            get
            {
                return (string) this._project.GetProperty(this._entity, "SolutionID");
            }
        }

        public DataReference SummaryFile
        {
            get
            {
                return (DataReference) this._project.GetProperty(this._entity, "SummaryFile");
            }
        }

        public object State
        {
            get
            {
                return this._project.GetProperty(this._entity, "State");
            }
        }
    }
}
