namespace Melmedex.MSExcel.Queries
{
    using System;
    using System.CodeDom.Compiler;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.MSExcel.DataModel;

    /// <summary>
    /// Reader for the entity GetFileQuery.
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetFileQueryEntityReader
    {
        /// <summary>
        /// Type name string.
        /// </summary>
        public const string TypeString = "GetFileQuery";

        /// <summary>
        /// The underlying data reference.
        /// </summary>
        protected readonly DataReference _entity;
        private readonly IReadDataModel _project;

        /// <summary>
        /// Initializes a new instance of the <see cref="GetFileQueryEntityReader"/> class using a <see cref="DataReference"/>
        /// for an entity of type GetFileQuery.
        /// </summary>
        /// <param name="entityReference">The <see cref="DataReference"/> to the underlying entity.</param>
        /// <param name="project">The project the entity is in.</param>
        /// <exception cref="ArgumentException">Thrown when <paramref name="entityReference"/> is of the wrong type.</exception>
        public GetFileQueryEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != "GetFileQuery")
            {
                throw new System.ArgumentException("Expected entity of type GetFileQuery, got " + entityReference.Type, "entityReference");
            }

            _entity = entityReference;
            _project = project;
        }
    }

    /// <summary>
    /// Writer for the entity GetFileQuery.
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetFileQueryEntityWriter : GetFileQueryEntityReader
    {
        private readonly Project _project;

        /// <summary>
        /// Initializes a new instance of the <see cref="GetFileQueryEntityWriter"/> class using a <see cref="DataReference"/>
        /// for an entity of type GetFileQuery.
        /// </summary>
        /// <param name="entityReference">The <see cref="DataReference"/> to the underlying entity.</param>
        /// <param name="project">The project the entity is in.</param>
        /// <exception cref="ArgumentException">Thrown when <paramref name="entityReference"/> is of the wrong type.</exception>
        public GetFileQueryEntityWriter(DataReference entityReference, Project project)
            : base(entityReference, project)
        {
            _project = project;
        }
    }
}
