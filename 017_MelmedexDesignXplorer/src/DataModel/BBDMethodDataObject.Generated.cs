namespace Melmedex.DesignXplorer.DataModel 
{
        using Melmedex.Core.DataModel;
        using Melmedex.Core.DataModel.ProjectSystem;
    
        /// <summary>
        /// Describes a Box-Behnken Design (BBD) sampling method.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public class BBDMethodDataObjectEntityWriter : BBDMethodDataObjectEntityReader
        {
            private readonly Melmedex.Core.DataModel.ProjectSystem.Project _project;
            
            public BBDMethodDataObjectEntityWriter(Melmedex.Core.DataModel.DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.Project project) : base(entityReference, project)
            {
                _project = project;
            }
        }
}
