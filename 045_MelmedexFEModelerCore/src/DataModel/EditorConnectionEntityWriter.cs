// *******************************************************************
// This is a CODE GENERATED CLASS. *DO NOT edit by hand*, and do not 
// check it into source control. It likeley will be overwritten!
// *******************************************************************
namespace Melmedex.FEModeler.Core.DataModel {
    using System.Collections.Generic;
    using System.CodeDom.Compiler;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;

    
    /// <summary>
    /// Provides editing of an entity of type EditorConnection.
    /// Note that this is a code-generated file and might be overwritten!
    /// </summary>
    [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class EditorConnectionEntityWriter : EditorConnectionEntityReader {
        
        /// <summary>
        /// Project reader and writer.
        /// </summary>
        private readonly Melmedex.Core.DataModel.ProjectSystem.Project _project;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="EditorConnectionEntityWriter"/> class.
        /// </summary>
        /// <param name="entityReference">The data reference, must be of type EditorConnection.</param>
        /// <param name="project">The project containing the entity.</param>
        public EditorConnectionEntityWriter(Melmedex.Core.DataModel.DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.Project project) : 
                base(entityReference, project) {
            // Initialize wrapper members.
            this._project = project;
            }
        
        /// <summary>
        /// Sets or gets the ModelHash property.
        /// </summary>
        /// <value>The value of ModelHash property.</value>
        public new string ModelHash {
            get {
                return base.ModelHash;
            }
            set {
                Dictionary<string, object> values = new Dictionary<string, object>();
                values.Add("ModelHash", value);
                _project.SetProperties(_entity, values);
            }
        }
    }
}
