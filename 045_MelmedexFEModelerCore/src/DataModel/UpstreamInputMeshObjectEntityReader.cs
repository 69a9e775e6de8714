// *******************************************************************
// This is a CODE GENERATED CLASS. *DO NOT edit by hand*, and do not 
// check it into source control. It likeley will be overwritten!
// *******************************************************************
namespace Melmedex.FEModeler.Core.DataModel {
    
    using System;
    using System.CodeDom.Compiler;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;

    
    /// <summary>
    /// Provides read-only interaction with an entity of type UpstreamInputMeshObject.
    /// Note that this is a code-generated file and might be overwritten!
    /// </summary>
    [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class UpstreamInputMeshObjectEntityReader {
        
        /// <summary>
        /// The type name of the entity.
        /// </summary>
        public const string TypeString = "UpstreamInputMeshObject";
        
        /// <summary>
        /// The wrapper data reference.
        /// </summary>
        protected readonly Melmedex.Core.DataModel.DataReference _entity;
        
        /// <summary>
        /// Project reader.
        /// </summary>
        private readonly Melmedex.Core.DataModel.ProjectSystem.IReadDataModel _project;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="UpstreamInputMeshObjectEntityReader"/> class.
        /// </summary>
        /// <param name="entityReference">The data reference, must be of type UpstreamInputMeshObject.</param>
        /// <param name="project">The project containing the entity.</param>
        public UpstreamInputMeshObjectEntityReader(Melmedex.Core.DataModel.DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project) {
            // Check entity type.
            if ((entityReference.Type != TypeString)) {
                throw new System.ArgumentException(("Expected entity of type UpstreamInputMeshObject, got " 
                                + entityReference.Type), "entityReference");
                                }
            
            // Initialize wrapper members.
            this._entity = entityReference;
            this._project = project;
            }
        
        /// <summary>
        /// Gets the ConnectionKey property.
        /// </summary>
        /// <value>The value of ConnectionKey property.</value>
        public object ConnectionKey {
            get {
                return _project.GetProperty(_entity, "ConnectionKey");
            }
        }

        public static object GetConnectionKey(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project) {
            UpstreamInputMeshObjectEntityReader entityReader = new UpstreamInputMeshObjectEntityReader(entity, project);
            return entityReader.ConnectionKey;
        }
        
        public static void SetConnectionKey(Melmedex.Core.DataModel.DataReference entity, object ConnectionKey, Melmedex.Core.DataModel.ProjectSystem.Project project) {
            UpstreamInputMeshObjectEntityWriter entityWriter = new UpstreamInputMeshObjectEntityWriter(entity, project);
            entityWriter.ConnectionKey = ConnectionKey;
        }
    }
}
