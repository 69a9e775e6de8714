namespace Melmedex.DesignXplorer.DataModel 
{
        using Melmedex.Core.DataModel;
        using Melmedex.Core.DataModel.ProjectSystem;
    
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public class BaseDOEMethodDataObjectEntityWriter : BaseDOEMethodDataObjectEntityReader
        {
            private readonly Melmedex.Core.DataModel.ProjectSystem.Project _project;
            
            public BaseDOEMethodDataObjectEntityWriter(Melmedex.Core.DataModel.DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.Project project) : base(entityReference, project)
            {
                _project = project;
            }
        }
}
