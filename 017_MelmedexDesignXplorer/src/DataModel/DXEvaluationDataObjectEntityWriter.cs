using System.Collections.Generic;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;


namespace Melmedex.DesignXplorer.DataModel
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
    public class DXEvaluationDataObjectEntityWriter : DXEvaluationDataObjectEntityReader
    {
        private readonly Project _project;

        public DXEvaluationDataObjectEntityWriter(DataReference entityReference, Project project)
            : base(entityReference, project)
        {
            _project = project;
        }

        public object EvaluationType
        {
            get { return base.EvaluationType; }
            set { _project.SetProperties(_entity, new Dictionary<string, object>() { { "EvaluationType", value } }); }
        }

        public object ReturnType
        {
            get { return base.ReturnType; }
            set { _project.SetProperties(_entity, new Dictionary<string, object>() { { "ReturnType", value } }); }
        }

        public object EvaluationFlag
        {
            get { return base.EvaluationFlag; }
            set { _project.SetProperties(_entity, new Dictionary<string, object>() { { "EvaluationFlag", value } }); }
        }

        public string OutputParameterID
        {
            get { return base.OutputParameterID; }
            set { _project.SetProperties(_entity, new Dictionary<string, object>() { { "OutputParameterID", value } }); }
        }

        public DataReference InputData
        {
            get { return base.InputData; }
            set { _project.SetProperties(_entity, new Dictionary<string, object>() { { "InputData", value } }); }
        }

        public DataReference OutputData
        {
            get { return base.OutputData; }
            set { _project.SetProperties(_entity, new Dictionary<string, object>() { { "OutputData", value } }); }
        }

        public DataReference Model
        {
            get { return base.Model; }
            set { _project.SetProperties(_entity, new Dictionary<string, object>() { { "Model", value } }); }
        }
    }
}
