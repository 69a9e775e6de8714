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
    /// Provides read-only interaction with an entity of type ParameterHandlerObject.
    /// Note that this is a code-generated file and might be overwritten!
    /// </summary>
    [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class ParameterHandlerObjectEntityReader {
        
        /// <summary>
        /// The type name of the entity.
        /// </summary>
        public const string TypeString = "ParameterHandlerObject";
        
        /// <summary>
        /// The wrapper data reference.
        /// </summary>
        protected readonly Melmedex.Core.DataModel.DataReference _entity;
        
        /// <summary>
        /// Project reader.
        /// </summary>
        private readonly Melmedex.Core.DataModel.ProjectSystem.IReadDataModel _project;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="ParameterHandlerObjectEntityReader"/> class.
        /// </summary>
        /// <param name="entityReference">The data reference, must be of type ParameterHandlerObject.</param>
        /// <param name="project">The project containing the entity.</param>
        public ParameterHandlerObjectEntityReader(Melmedex.Core.DataModel.DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project) {
            // Check entity type.
            if ((entityReference.Type != TypeString)) {
                throw new System.ArgumentException(("Expected entity of type ParameterHandlerObject, got " 
                                + entityReference.Type), "entityReference");
                                }
            
            // Initialize wrapper members.
            this._entity = entityReference;
            this._project = project;
            }
        
        /// <summary>
        /// Gets the Parameter property.
        /// </summary>
        /// <value>The value of Parameter property.</value>
        public Melmedex.Core.DataModel.DataReference Parameter {
            get {
                return ((Melmedex.Core.DataModel.DataReference)(_project.GetProperty(_entity, "Parameter")));
            }
        }
        
        /// <summary>
        /// Gets the Entity property.
        /// </summary>
        /// <value>The value of Entity property.</value>
        public Melmedex.Core.DataModel.DataReference Entity {
            get {
                return ((Melmedex.Core.DataModel.DataReference)(_project.GetProperty(_entity, "Entity")));
            }
        }
        
        /// <summary>
        /// Gets the CurrentStoredValue property.
        /// </summary>
        /// <value>The value of CurrentStoredValue property.</value>
        public double CurrentStoredValue {
            get {
                return ((double)(_project.GetProperty(_entity, "CurrentStoredValue")));
            }
        }
        
        /// <summary>
        /// Gets the Parameters property.
        /// </summary>
        /// <value>The value of Parameters property.</value>
        public object Parameters {
            get {
                return _project.GetProperty(_entity, "Parameters");
            }
        }

        public static Melmedex.Core.DataModel.DataReference GetParameter(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project) {
            ParameterHandlerObjectEntityReader entityReader = new ParameterHandlerObjectEntityReader(entity, project);
            return entityReader.Parameter;
        }
        
        public static void SetParameter(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.DataReference Parameter, Melmedex.Core.DataModel.ProjectSystem.Project project) {
            ParameterHandlerObjectEntityWriter entityWriter = new ParameterHandlerObjectEntityWriter(entity, project);
            entityWriter.Parameter = Parameter;
        }
        
        public static Melmedex.Core.DataModel.DataReference GetEntity(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project) {
            ParameterHandlerObjectEntityReader entityReader = new ParameterHandlerObjectEntityReader(entity, project);
            return entityReader.Entity;
        }
        
        public static void SetEntity(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.DataReference Entity, Melmedex.Core.DataModel.ProjectSystem.Project project) {
            ParameterHandlerObjectEntityWriter entityWriter = new ParameterHandlerObjectEntityWriter(entity, project);
            entityWriter.Entity = Entity;
        }
        
        public static double GetCurrentStoredValue(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project) {
            ParameterHandlerObjectEntityReader entityReader = new ParameterHandlerObjectEntityReader(entity, project);
            return entityReader.CurrentStoredValue;
        }
        
        public static void SetCurrentStoredValue(Melmedex.Core.DataModel.DataReference entity, double CurrentStoredValue, Melmedex.Core.DataModel.ProjectSystem.Project project) {
            ParameterHandlerObjectEntityWriter entityWriter = new ParameterHandlerObjectEntityWriter(entity, project);
            entityWriter.CurrentStoredValue = CurrentStoredValue;
        }
        
        public static object GetParameters(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project) {
            ParameterHandlerObjectEntityReader entityReader = new ParameterHandlerObjectEntityReader(entity, project);
            return entityReader.Parameters;
        }
        
        public static void SetParameters(Melmedex.Core.DataModel.DataReference entity, object Parameters, Melmedex.Core.DataModel.ProjectSystem.Project project) {
            ParameterHandlerObjectEntityWriter entityWriter = new ParameterHandlerObjectEntityWriter(entity, project);
            entityWriter.Parameters = Parameters;
        }
    }
}
