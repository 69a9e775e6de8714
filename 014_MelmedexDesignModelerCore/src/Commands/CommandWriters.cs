namespace Melmedex.DesignModeler.Core.Commands
{

    /// <summary>
    /// The entity writer for the <see cref="Melmedex.DesignModeler.Core.Commands.CreateParameterCommand"/> entity.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")] 
    public class CreateParameterCommandEntityWriter : CreateParameterCommandEntityReader
    {
    
        /// <summary>
        /// The writer keeps its own reference to the project the base reader was built with; this
        /// field holds the same instance, so later write operations act on the project that the
        /// reader's data belongs to.
        /// </summary>
        private readonly global::Melmedex.Core.DataModel.ProjectSystem.Project _project;
        
        /// <summary>
        /// Initializes an instance of the <see cref="Melmedex.DesignModeler.Core.Commands.CreateParameterCommandEntityWriter"/> class.
        /// </summary>
        /// <param name="entityReference">The entity reference.</param>
        /// <param name="project">The project.</param>
        public CreateParameterCommandEntityWriter(global::Melmedex.Core.DataModel.DataReference entityReference, global::Melmedex.Core.DataModel.ProjectSystem.Project project) : 
                base(entityReference, project)
        {
            // The value is assigned after the base constructor has run with the same argument. A
            // null project is not rejected here, so whatever checking exists happens in the
            // reader's constructor.
            this._project = project;
        }
        
    }

    /// <summary>
    /// The entity writer for the <see cref="Melmedex.DesignModeler.Core.Commands.AcquireGeometryDataConnectionEntity"/> entity.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")] 
    public class AcquireGeometryDataConnectionEntityWriter : AcquireGeometryDataConnectionEntityReader
    {
    
        /// <summary>
        /// This is the same project object passed to the base reader, kept so that writes stay
        /// bound to the project that owns the connection entity.
        /// </summary>
        private readonly global::Melmedex.Core.DataModel.ProjectSystem.Project _project;
        
        /// <summary>
        /// Initializes an instance of the <see cref="Melmedex.DesignModeler.Core.Commands.AcquireGeometryDataConnectionEntityWriter"/> class.
        /// </summary>
        /// <param name="entityReference">The entity reference.</param>
        /// <param name="project">The project.</param>
        public AcquireGeometryDataConnectionEntityWriter(global::Melmedex.Core.DataModel.DataReference entityReference, global::Melmedex.Core.DataModel.ProjectSystem.Project project) : 
                base(entityReference, project)
        {
            // No validation happens here, and the argument is shared unchanged with the base
            // reader rather than replaced by a different instance.
            this._project = project;
        }
        
    }

    /// <summary>
    /// The entity writer for the <see cref="Melmedex.DesignModeler.Core.Commands.ReleaseGeometryDataConnectionEntity"/> entity.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")] 
    public class ReleaseGeometryDataConnectionEntityWriter : ReleaseGeometryDataConnectionEntityReader
    {
    
        /// <summary>
        /// This holds the project that the release command is written into, the same instance given
        /// to the base reader.
        /// </summary>
        private readonly global::Melmedex.Core.DataModel.ProjectSystem.Project _project;
        
        /// <summary>
        /// Initializes an instance of the <see cref="Melmedex.DesignModeler.Core.Commands.ReleaseGeometryDataConnectionEntityWriter"/> class.
        /// </summary>
        /// <param name="entityReference">The entity reference.</param>
        /// <param name="project">The project.</param>
        public ReleaseGeometryDataConnectionEntityWriter(global::Melmedex.Core.DataModel.DataReference entityReference, global::Melmedex.Core.DataModel.ProjectSystem.Project project) : 
                base(entityReference, project)
        {
            this._project = project;
        }
        
    }

    /// <summary>
    /// The entity writer for the <see cref="Melmedex.DesignModeler.Core.Commands.RetrieveGeometryDataEntity"/> entity.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")] 
    public class RetrieveGeometryDataEntityWriter : RetrieveGeometryDataEntityReader
    {
    
        /// <summary>
        /// This is the project the retrieval entity belongs to; reader and writer see one project
        /// instance because both receive the same constructor argument.
        /// </summary>
        private readonly global::Melmedex.Core.DataModel.ProjectSystem.Project _project;
        
        /// <summary>
        /// Initializes an instance of the <see cref="Melmedex.DesignModeler.Core.Commands.RetrieveGeometryDataEntityWriter"/> class.
        /// </summary>
        /// <param name="entityReference">The entity reference.</param>
        /// <param name="project">The project.</param>
        public RetrieveGeometryDataEntityWriter(global::Melmedex.Core.DataModel.DataReference entityReference, global::Melmedex.Core.DataModel.ProjectSystem.Project project) : 
                base(entityReference, project)
        {
            this._project = project;
        }
        
    }
}
