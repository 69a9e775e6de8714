using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Simulation.Core.Commands
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SolutionRSMTaskEntityReader
    {
        public const string TypeString = "SolutionRSMTask";

        protected readonly DataReference _entity;
        private readonly IReadDataModel _project;

        public SolutionRSMTaskEntityReader(DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new ArgumentException("Expected entity of type SolutionRSMTask, got " + entityReference.Type, "entityReference");
            }


            _entity = entityReference;
            _project = project;
        }
        public string JobId { get {
                return (string)_project.GetProperty(_entity, "JobId");
} }
        public string StandaloneStatusQuery { get {
                return (string)_project.GetProperty(_entity, "StandaloneStatusQuery");
} }

        public static string GetJobId(DataReference entity, IReadDataModel project)
        {
            return new SolutionRSMTaskEntityReader(entity, project).JobId;
        }

        public static void SetJobId(DataReference entity, string JobId, Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            new SolutionRSMTaskEntityWriter(entity, project).JobId = JobId;
        }
        public static string GetStandaloneStatusQuery(DataReference entity, IReadDataModel project)
        {
            return new SolutionRSMTaskEntityReader(entity, project).StandaloneStatusQuery;
        }

        public static void SetStandaloneStatusQuery(DataReference entity, string StandaloneStatusQuery, Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            new SolutionRSMTaskEntityWriter(entity, project).StandaloneStatusQuery = StandaloneStatusQuery;
        }
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SolutionRSMTaskEntityWriter : SolutionRSMTaskEntityReader
    {
        private readonly Project _project;

        public SolutionRSMTaskEntityWriter(DataReference entityReference, Project project)
            : base(entityReference, project)
        {
            _project = (Project)project;
        }

        public new string JobId { get {
                return base.JobId;
} set
            {
                Dictionary<string, object> props = new Dictionary<string, object>();
                props.Add(@"JobId", value);
                _project.SetProperties(_entity, props);
            } }
        public new string StandaloneStatusQuery { get {
                return base.StandaloneStatusQuery;
} set
            {
                Dictionary<string, object> props = new Dictionary<string, object>();
                props.Add(@"StandaloneStatusQuery", value);
                _project.SetProperties(_entity, props);
            } }
    }
}
