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
    /// Provides editing of an entity of type InternalModelObject.
    /// Note that this is a code-generated file and might be overwritten!
    /// </summary>
    [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class InternalModelObjectEntityWriter : InternalModelObjectEntityReader {
        
        /// <summary>
        /// Project reader and writer.
        /// </summary>
        private readonly Melmedex.Core.DataModel.ProjectSystem.Project _project;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="InternalModelObjectEntityWriter"/> class.
        /// </summary>
        /// <param name="entityReference">The data reference, must be of type InternalModelObject.</param>
        /// <param name="project">The project containing the entity.</param>
        public InternalModelObjectEntityWriter(Melmedex.Core.DataModel.DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.Project project) : 
                base(entityReference, project) {
            // Initialize wrapper members.
            this._project = project;
            }
        
        /// <summary>
        /// Sets or gets the EditRequired property.
        /// </summary>
        /// <value>The value of EditRequired property.</value>
        public new bool EditRequired {
            get {
                return base.EditRequired;
            }
            set {
                Dictionary<string, object> values = new Dictionary<string, object>();
                values.Add("EditRequired", value);
                _project.SetProperties(_entity, values);
            }
        }
        
        /// <summary>
        /// Sets or gets the IncompatibleWithDPs property.
        /// </summary>
        /// <value>The value of IncompatibleWithDPs property.</value>
        public new bool IncompatibleWithDPs {
            get {
                return base.IncompatibleWithDPs;
            }
            set {
                Dictionary<string, object> values = new Dictionary<string, object>();
                values.Add("IncompatibleWithDPs", value);
                _project.SetProperties(_entity, values);
            }
        }
        
        /// <summary>
        /// Sets or gets the NeedsUpdate property.
        /// </summary>
        /// <value>The value of NeedsUpdate property.</value>
        public new bool NeedsUpdate {
            get {
                return base.NeedsUpdate;
            }
            set {
                Dictionary<string, object> values = new Dictionary<string, object>();
                values.Add("NeedsUpdate", value);
                _project.SetProperties(_entity, values);
            }
        }
        
        /// <summary>
        /// Sets or gets the UserFileImported property.
        /// </summary>
        /// <value>The value of UserFileImported property.</value>
        public new object UserFileImported {
            get {
                return base.UserFileImported;
            }
            set {
                Dictionary<string, object> values = new Dictionary<string, object>();
                values.Add("UserFileImported", value);
                _project.SetProperties(_entity, values);
            }
        }
    }
}
