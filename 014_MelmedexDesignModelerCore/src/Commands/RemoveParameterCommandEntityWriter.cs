namespace Melmedex.DesignModeler.Core.Commands
{
    using System.CodeDom.Compiler;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    
    
    [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class RemoveParameterCommandEntityWriter : RemoveParameterCommandEntityReader
    {
        private readonly Melmedex.Core.DataModel.ProjectSystem.Project _project;
        
        public RemoveParameterCommandEntityWriter(Melmedex.Core.DataModel.DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.Project project) : 
                base(entityReference, project)
        {
            _project = project;
        }
    }
}
