namespace Melmedex.EKM.Commands
{
    using System.CodeDom.Compiler;

    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;

    /// <summary>
    /// Entity writer for UpdateFilesFromRepositoryCommand.
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class UpdateFilesFromRepositoryCommandEntityWriter : UpdateFilesFromRepositoryCommandEntityReader
    {
        private readonly Project _project;
        
        #region Construction
        /// <summary>
        /// Constructor for UpdateFilesFromRepositoryCommandEntityWriter that modifies an existing entity.
        /// </summary>
        /// <param name="entityReference">Entity to modify.</param>
        /// <param name="project">Project containing this entity.</param>
        public UpdateFilesFromRepositoryCommandEntityWriter(DataReference entityReference, Project project)
            : base(entityReference, project)
        {
            _project = project;
        }
        #endregion

    }
}
