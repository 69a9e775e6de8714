using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.VistaTF.DataModel.Data
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class AcquireSetupDataConnectionCommandEntityWriter : AcquireSetupDataConnectionCommandEntityReader
    {
        private readonly Project _project;
        
        public AcquireSetupDataConnectionCommandEntityWriter(DataReference entityReference, Project project) : base(entityReference, project)
        {
            _project = project;
        }
    }
}
