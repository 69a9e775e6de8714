namespace Melmedex.DesignXplorer.DataModel
{
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;

    /// <summary>
    /// Writer logic for entities of type <see cref="CustomCandidatePointDataObjectEntityReader.TypeString" />.
    /// </summary>
    /// <remarks>
    /// This class inherits from the reader class, so all the read access logic in
    /// that class is reused. This class only add write access to properties that are
    /// writeable (e.g. a property with a "setter" that does the necessary work to persist state to the database).
    /// </remarks>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class CustomCandidatePointDataObjectEntityWriter : CustomCandidatePointDataObjectEntityReader
    {
        readonly Project _project;

        /// <summary>
        /// Initializes a new instance of the CustomCandidatePointDataObjectEntityWriter class.
        /// </summary>
        /// <param name="entityReference">The reference which identifies the CustomCandidatePointDataObject entity to access.</param>
        /// <param name="project">The <see cref="Project"/> responsible for the entities lifetime.</param>
        /// <exception cref="System.ArgumentException">
        /// Thrown if a reference is passed which identifies the entity but of type different from <see cref="CustomCandidatePointDataObjectEntityReader.TypeString"/>
        /// </exception>
        public CustomCandidatePointDataObjectEntityWriter(DataReference entityReference, Project project) :
                base(entityReference, project)
        {
            _project = project;
        }
    }
}
