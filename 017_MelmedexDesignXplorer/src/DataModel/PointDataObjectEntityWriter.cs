using System.Collections.Generic;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel;

namespace Melmedex.DesignXplorer.DataModel
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class PointDataObjectEntityWriter : PointDataObjectEntityReader
    {
        private readonly Project _project;

        public PointDataObjectEntityWriter(DataReference entityReference, Project project)
            : base(entityReference, project)
        {
            _project = project;
        }

        public string TimeStamp
        {
            get { return base.TimeStamp; }
            set
            { _project.SetProperties(_entity, new Dictionary<string, object> { {"TimeStamp", value}}); }
        }
    }
}
