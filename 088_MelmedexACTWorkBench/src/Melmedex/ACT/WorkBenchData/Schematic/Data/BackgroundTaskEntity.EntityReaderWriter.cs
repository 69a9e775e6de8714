using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.ACT.WorkBenchData.Schematic.Data
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class BackgroundTaskEntityEntityReader
    {
        public const string TypeString = "BackgroundTaskEntity";

        #region Reader


        protected readonly DataReference _entity;
        private readonly IReadDataModel _project;

        public BackgroundTaskEntityEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new ArgumentException(String.Format("Expected entity of type {0}, got {1}", TypeString, entityReference.Type), "entityReference");
            }
            
            this._entity = entityReference;
            this._project = project;
        }

        public List<String> InputFiles
        {
            get
            {
                return (System.Collections.Generic.List<System.String>)_project.GetProperty(_entity, "InputFiles");
            }
        }
        public List<String> OutputFiles
        {
            get
            {
                return (System.Collections.Generic.List<System.String>)_project.GetProperty(_entity, "OutputFiles");
            }
        }
        public String EntityType
        {
            get
            {
                return (String)_project.GetProperty(_entity, "EntityType");
            }
        }
        public String PropertyName
        {
            get
            {
                return (String)_project.GetProperty(_entity, "PropertyName");
            }
        }
        public DataContainerReference WorkflowTask
        {
            get
            {
                return (Melmedex.Core.DataModel.ProjectSystem.DataContainerReference)_project.GetProperty(_entity, "WorkflowTask");
            }
        }
        public String StandaloneStatusQuery
        {
            get
            {
                return (String)_project.GetProperty(_entity, "StandaloneStatusQuery");
            }
        }

        public static System.Collections.Generic.List<System.String> GetInputFiles(DataReference entity, IReadDataModel project)
        {
            return new BackgroundTaskEntityEntityReader(entity, project).InputFiles;
        }
        public static void SetInputFiles(DataReference entity, System.Collections.Generic.List<System.String> InputFiles, Project project)
        {
            new BackgroundTaskEntityEntityWriter(entity, project).InputFiles = InputFiles;
        }
        public static System.Collections.Generic.List<System.String> GetOutputFiles(DataReference entity, IReadDataModel project)
        {
            return new BackgroundTaskEntityEntityReader(entity, project).OutputFiles;
        }
        public static void SetOutputFiles(DataReference entity, System.Collections.Generic.List<System.String> OutputFiles, Project project)
        {
            new BackgroundTaskEntityEntityWriter(entity, project).OutputFiles = OutputFiles;
        }
        public static System.String GetEntityType(DataReference entity, IReadDataModel project)
        {
            return new BackgroundTaskEntityEntityReader(entity, project).EntityType;
        }
        public static void SetEntityType(DataReference entity, System.String EntityType, Project project)
        {
            new BackgroundTaskEntityEntityWriter(entity, project).EntityType = EntityType;
        }
        public static System.String GetPropertyName(DataReference entity, IReadDataModel project)
        {
            return new BackgroundTaskEntityEntityReader(entity, project).PropertyName;
        }
        public static void SetPropertyName(DataReference entity, System.String PropertyName, Project project)
        {
            new BackgroundTaskEntityEntityWriter(entity, project).PropertyName = PropertyName;
        }
        public static Melmedex.Core.DataModel.ProjectSystem.DataContainerReference GetWorkflowTask(DataReference entity, IReadDataModel project)
        {
            return new BackgroundTaskEntityEntityReader(entity, project).WorkflowTask;
        }
        public static void SetWorkflowTask(DataReference entity, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference WorkflowTask, Project project)
        {
            new BackgroundTaskEntityEntityWriter(entity, project).WorkflowTask = WorkflowTask;
        }
        public static System.String GetStandaloneStatusQuery(DataReference entity, IReadDataModel project)
        {
            return new BackgroundTaskEntityEntityReader(entity, project).StandaloneStatusQuery;
        }
        public static void SetStandaloneStatusQuery(DataReference entity, System.String StandaloneStatusQuery, Project project)
        {
            new BackgroundTaskEntityEntityWriter(entity, project).StandaloneStatusQuery = StandaloneStatusQuery;
        }

        #endregion

    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class BackgroundTaskEntityEntityWriter : BackgroundTaskEntityEntityReader
    {

        #region Writer
        private readonly Project _project;

        public BackgroundTaskEntityEntityWriter(DataReference entityReference, Project project)
            : base(entityReference, project)
        {
            _project = project;
        }

        public new List<String> InputFiles
        {
            get
            {
                return base.InputFiles;
            }
            set
            {
                IDictionary<string, object> dictionary = new Dictionary<string, object>();
                dictionary.Add("InputFiles", value);
                _project.SetProperties(_entity, dictionary);
            }
        }
        public new List<String> OutputFiles
        {
            get
            {
                return base.OutputFiles;
            }
            set
            {
                IDictionary<string, object> dictionary = new Dictionary<string, object>();
                dictionary.Add("OutputFiles", value);
                _project.SetProperties(_entity, dictionary);
            }
        }
        public new String EntityType
        {
            get
            {
                return base.EntityType;
            }
            set
            {
                IDictionary<string, object> dictionary = new Dictionary<string, object>();
                dictionary.Add("EntityType", value);
                _project.SetProperties(_entity, dictionary);
            }
        }
        public new String PropertyName
        {
            get
            {
                return base.PropertyName;
            }
            set
            {
                IDictionary<string, object> dictionary = new Dictionary<string, object>();
                dictionary.Add("PropertyName", value);
                _project.SetProperties(_entity, dictionary);
            }
        }
        public new DataContainerReference WorkflowTask
        {
            get
            {
                return base.WorkflowTask;
            }
            set
            {
                IDictionary<string, object> dictionary = new Dictionary<string, object>();
                dictionary.Add("WorkflowTask", value);
                _project.SetProperties(_entity, dictionary);
            }
        }
        public new String StandaloneStatusQuery
        {
            get
            {
                return base.StandaloneStatusQuery;
            }
            set
            {
                IDictionary<string, object> dictionary = new Dictionary<string, object>();
                dictionary.Add("StandaloneStatusQuery", value);
                _project.SetProperties(_entity, dictionary);
            }
        }

        #endregion Writer
    }
}
