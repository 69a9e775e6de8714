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
    /// Provides read-only interaction with an entity of type EditorConnection.
    /// Note that this is a code-generated file and might be overwritten!
    /// </summary>
    [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class EditorConnectionEntityReader {
        
        /// <summary>
        /// The type name of the entity.
        /// </summary>
        public const string TypeString = "EditorConnection";
        
        /// <summary>
        /// The wrapper data reference.
        /// </summary>
        protected readonly Melmedex.Core.DataModel.DataReference _entity;
        
        /// <summary>
        /// Project reader.
        /// </summary>
        private readonly Melmedex.Core.DataModel.ProjectSystem.IReadDataModel _project;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="EditorConnectionEntityReader"/> class.
        /// </summary>
        /// <param name="entityReference">The data reference, must be of type EditorConnection.</param>
        /// <param name="project">The project containing the entity.</param>
        public EditorConnectionEntityReader(Melmedex.Core.DataModel.DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project) {
            // Check entity type.
            if ((entityReference.Type != TypeString)) {
                throw new System.ArgumentException(("Expected entity of type EditorConnection, got " 
                                + entityReference.Type), "entityReference");
                                }
            
            // Initialize wrapper members.
            this._entity = entityReference;
            this._project = project;
            }
        
        /// <summary>
        /// Gets the ModelHash property.
        /// </summary>
        /// <value>The value of ModelHash property.</value>
        public string ModelHash {
            get {
                return ((string)(_project.GetProperty(_entity, "ModelHash")));
            }
        }

        public static string GetModelHash(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project) {
            EditorConnectionEntityReader entityReader = new EditorConnectionEntityReader(entity, project);
            return entityReader.ModelHash;
        }
        
        public static void SetModelHash(Melmedex.Core.DataModel.DataReference entity, string ModelHash, Melmedex.Core.DataModel.ProjectSystem.Project project) {
            EditorConnectionEntityWriter entityWriter = new EditorConnectionEntityWriter(entity, project);
            entityWriter.ModelHash = ModelHash;
        }
    }
}
