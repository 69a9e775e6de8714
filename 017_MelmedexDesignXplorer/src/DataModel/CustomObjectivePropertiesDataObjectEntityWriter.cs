using System.CodeDom.Compiler;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.DesignXplorer.DataModel
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CustomObjectivePropertiesDataObjectEntityWriter : CustomObjectivePropertiesDataObjectEntityReader
    {
        readonly Project _project;

        public CustomObjectivePropertiesDataObjectEntityWriter(DataReference entityReference, Project project)
            : base(entityReference, project)
        {
            _project = project;
        }		
    }
}
