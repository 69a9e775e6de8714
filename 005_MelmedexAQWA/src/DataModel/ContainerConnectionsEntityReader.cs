namespace Melmedex.AQWA.DataModel
{
    
    
    /// <summary>
    /// A class that supports getting (not setting) properties for the entities of type ContainerConnections.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class ContainerConnectionsEntityReader
    {
        
        /// <summary>Gets the String that identifies the entity type, as used in scripting.</summary>
        public const string TypeString = "ContainerConnections";
        
        /// <summary>The entity which properties are being accessed</summary>
        protected readonly Melmedex.Core.DataModel.DataReference _entity;
        
        private readonly Melmedex.Core.DataModel.ProjectSystem.IReadDataModel _project;
        
        /// <summary>
        /// Initializes a new instance of <see cref="ContainerConnectionsEntityReader"/>.
        /// </summary>
        /// <param name="entityReference">Object that determines the target entity</param>
        /// <param name="project">Project containing the entity of interest</param>
        /// <exception cref="System.ArgumentException">Thrown if the entity is not of the correct type.</exception>
        public ContainerConnectionsEntityReader(Melmedex.Core.DataModel.DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            if ((entityReference.Type != TypeString))
            {
                throw new System.ArgumentException(("Expected entity of type ContainerConnections, got " + entityReference.Type), "entityReference");
            }
            _entity = entityReference;
            _project = project;
        }
        
        /// <summary>
        /// Gets the value of the Connections property.
        /// </summary>
        public object Connections
        {
            get
            {
                return _project.GetProperty(_entity, "Connections");
            }
        }
        
        /// <summary>Gets the property value for Connections.</summary>
        /// <param name="project">Project containing the entity of interest.</param>
        /// <param name="entity">Entity to get Connections from.</param>
        /// <returns>The value.</returns>
        public static object GetConnections(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            return new ContainerConnectionsEntityReader(entity, project).Connections;
        }
        
        /// <summary>Sets the property value for Connections.</summary>
        /// <param name="project">Project containing the entity of interest.</param>
        /// <param name="entity">Entity to set Connections on.</param>
        /// <param name="Connections">Connections value to set.</param>
        public static void SetConnections(Melmedex.Core.DataModel.DataReference entity, object Connections, Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            new ContainerConnectionsEntityWriter(entity, project).Connections = Connections;
        }
    }
}
