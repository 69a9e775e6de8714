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
    /// Provides editing of an entity of type ParameterHandlerObject.
    /// Note that this is a code-generated file and might be overwritten!
    /// </summary>
    [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class ParameterHandlerObjectEntityWriter : ParameterHandlerObjectEntityReader {
        
        /// <summary>
        /// Project reader and writer.
        /// </summary>
        private readonly Melmedex.Core.DataModel.ProjectSystem.Project _project;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="ParameterHandlerObjectEntityWriter"/> class.
        /// </summary>
        /// <param name="entityReference">The data reference, must be of type ParameterHandlerObject.</param>
        /// <param name="project">The project containing the entity.</param>
        public ParameterHandlerObjectEntityWriter(Melmedex.Core.DataModel.DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.Project project) : 
                base(entityReference, project) {
            // Initialize wrapper members.
            this._project = project;
            }
        
        /// <summary>
        /// Sets or gets the Parameter property.
        /// </summary>
        /// <value>The value of Parameter property.</value>
        public new Melmedex.Core.DataModel.DataReference Parameter {
            get {
                return base.Parameter;
            }
            set {
                Dictionary<string, object> values = new Dictionary<string, object>();
                values.Add("Parameter", value);
                _project.SetProperties(_entity, values);
            }
        }
        
        /// <summary>
        /// Sets or gets the Entity property.
        /// </summary>
        /// <value>The value of Entity property.</value>
        public new Melmedex.Core.DataModel.DataReference Entity {
            get {
                return base.Entity;
            }
            set {
                Dictionary<string, object> values = new Dictionary<string, object>();
                values.Add("Entity", value);
                _project.SetProperties(_entity, values);
            }
        }
        
        /// <summary>
        /// Sets or gets the CurrentStoredValue property.
        /// </summary>
        /// <value>The value of CurrentStoredValue property.</value>
        public new double CurrentStoredValue {
            get {
                return base.CurrentStoredValue;
            }
            set {
                Dictionary<string, object> values = new Dictionary<string, object>();
                values.Add("CurrentStoredValue", value);
                _project.SetProperties(_entity, values);
            }
        }
        
        /// <summary>
        /// Sets or gets the Parameters property.
        /// </summary>
        /// <value>The value of Parameters property.</value>
        public new object Parameters {
            get {
                return base.Parameters;
            }
            set {
                Dictionary<string, object> values = new Dictionary<string, object>();
                values.Add("Parameters", value);
                _project.SetProperties(_entity, values);
            }
        }
    }
}
