namespace Melmedex.IcePak.DataModel
{
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ResultsDataObjectEntityWriter : ResultsDataObjectEntityReader
    {
        private readonly Project _project;

        public ResultsDataObjectEntityWriter(DataReference entityReference, Project project) : base(entityReference, project)
        {
            this._project = project;
        }

        public DataReference CaseFile
        {
            get
            {
                return base.CaseFile;
            }
            set
            {
                Dictionary<string, object> properties = new Dictionary<string, object>();
                properties.Add("CaseFile", value);
                this._project.SetProperties(this._entity, properties);
            }
        }

        public DataReference DataFile
        {
            get
            {
                return base.DataFile;
            }
            set
            {
                Dictionary<string, object> properties = new Dictionary<string, object>();
                properties.Add("DataFile", value);
                this._project.SetProperties(this._entity, properties);
            }
        }

        public string JobName
        {
            get
            {
                return base.JobName;
            }
            set
            {
                Dictionary<string, object> properties = new Dictionary<string, object>();
                properties.Add("JobName", value);
                this._project.SetProperties(this._entity, properties);
            }
        }

        public DataReferenceSet LoadFiles
        {
            get
            {
                return base.LoadFiles;
            }
            set
            {
                Dictionary<string, object> properties = new Dictionary<string, object>();
                properties.Add("LoadFiles", value);
                this._project.SetProperties(this._entity, properties);
            }
        }

        public string RestartID
        {
            get
            {
                return base.RestartID;
            }
            set
            {
                Dictionary<string, object> properties = new Dictionary<string, object>();
                properties.Add("RestartID", value);
                this._project.SetProperties(this._entity, properties);
            }
        }

        public string RestartType
        {
            get
            {
                return base.RestartType;
            }
            set
            {
                Dictionary<string, object> properties = new Dictionary<string, object>();
                properties.Add("RestartType", value);
                this._project.SetProperties(this._entity, properties);
            }
        }

        public DataReferenceSet ResultSummary
        {
            get
            {
                return base.ResultSummary;
            }
            set
            {
                Dictionary<string, object> properties = new Dictionary<string, object>();
                properties.Add("ResultSummary", value);
                this._project.SetProperties(this._entity, properties);
            }
        }

        public DataContainerReference SetupContainer
        {
            get
            {
                return base.SetupContainer;
            }
            set
            {
                Dictionary<string, object> properties = new Dictionary<string, object>();
                properties.Add("SetupContainer", value);
                this._project.SetProperties(this._entity, properties);
            }
        }

        public string SolutionID
        {
            get
            {
                return base.SolutionID;
            }
            set
            {
                Dictionary<string, object> properties = new Dictionary<string, object>();
                properties.Add("SolutionID", value);
                this._project.SetProperties(this._entity, properties);
            }
        }

        public DataReference SummaryFile
        {
            get
            {
                return base.SummaryFile;
            }
            set
            {
                Dictionary<string, object> properties = new Dictionary<string, object>();
                properties.Add("SummaryFile", value);
                this._project.SetProperties(this._entity, properties);
            }
        }

        public object State
        {
            get
            {
                return base.State;
            }
            set
            {
                Dictionary<string, object> properties = new Dictionary<string, object>();
                properties.Add("State", value);
                this._project.SetProperties(this._entity, properties);
            }
        }
    }
}
