using System.Collections.Generic;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel;

namespace Melmedex.DesignXplorer.DataModel
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CandidatePointDataObjectEntityWriter : CandidatePointDataObjectEntityReader
    {
        private readonly Project _project;

        public CandidatePointDataObjectEntityWriter(DataReference entityReference, Project project)
            : base(entityReference, project)
        {
            _project = project;
        }

        public bool IsStartingPoint
        {
            get { return base.IsStartingPoint; }
            set
            { _project.SetProperties(_entity, new Dictionary<string, object> { {"IsStartingPoint", value}}); }
        }
    }
}
