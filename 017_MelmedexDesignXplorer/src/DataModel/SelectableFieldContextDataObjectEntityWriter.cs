using System.Collections.Generic;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel;

namespace Melmedex.DesignXplorer.DataModel
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SelectableFieldContextDataObjectEntityWriter : SelectableFieldContextDataObjectEntityReader
    {
        private readonly Project _project;

        public SelectableFieldContextDataObjectEntityWriter(DataReference entityReference, Project project)
            : base(entityReference, project)
        {
            _project = project;
        }

        public bool InfoFileExist
        {
            get { return base.InfoFileExist; }
            set
            { _project.SetProperties(_entity, new Dictionary<string, object> { {"InfoFileExist", value}}); }
        }
                    
        public object AssociatedModel
        {
            get { return base.AssociatedModel; }
            set
            { _project.SetProperties(_entity, new Dictionary<string, object> { {"AssociatedModel", value}}); }
        }
    }
}
