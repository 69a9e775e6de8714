namespace Melmedex.EKM.Commands
{
    using System;
    using System.CodeDom.Compiler;

    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;

    /// <summary>
    /// Entity reader for UpdateFilesFromRepositoryCommand.
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class UpdateFilesFromRepositoryCommandEntityReader
    {
        /// <summary>
        /// The type string for this entity
        /// </summary>
        public const string TypeString = "UpdateFilesFromRepositoryCommand";

        /// <summary>
        /// Entity reference 
        /// </summary>
        protected readonly DataReference _entity;
        private readonly IReadDataModel _project;

        /// <summary>
        /// Constructs a UpdateFilesFromRepositoryCommandEntityReader
        /// </summary>
        /// <param name="entityReference">This entity</param>
        /// <param name="project">The IReadDataModel for the project containing this entity or a clone of it</param>
        public UpdateFilesFromRepositoryCommandEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new System.ArgumentException("Expected entity of type UpdateFilesFromRepositoryCommand, got " + entityReference.Type, "entityReference");
            }
            _entity = entityReference;
            _project = project;
        }
    }
}
