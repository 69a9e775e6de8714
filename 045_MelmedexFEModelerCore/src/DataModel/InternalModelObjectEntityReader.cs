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
    /// Provides read-only interaction with an entity of type InternalModelObject.
    /// Note that this is a code-generated file and might be overwritten!
    /// </summary>
    [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class InternalModelObjectEntityReader {
        
        /// <summary>
        /// The type name of the entity.
        /// </summary>
        public const string TypeString = "InternalModelObject";
        
        /// <summary>
        /// The wrapper data reference.
        /// </summary>
        protected readonly Melmedex.Core.DataModel.DataReference _entity;
        
        /// <summary>
        /// Project reader.
        /// </summary>
        private readonly Melmedex.Core.DataModel.ProjectSystem.IReadDataModel _project;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="InternalModelObjectEntityReader"/> class.
        /// </summary>
        /// <param name="entityReference">The data reference, must be of type InternalModelObject.</param>
        /// <param name="project">The project containing the entity.</param>
        public InternalModelObjectEntityReader(Melmedex.Core.DataModel.DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project) {
            // Check entity type.
            if ((entityReference.Type != TypeString)) {
                throw new System.ArgumentException(("Expected entity of type InternalModelObject, got " 
                                + entityReference.Type), "entityReference");
                                }
            
            // Initialize wrapper members.
            this._entity = entityReference;
            this._project = project;
            }
        
        /// <summary>
        /// Gets the EditRequired property.
        /// </summary>
        /// <value>The value of EditRequired property.</value>
        public bool EditRequired {
            get {
                return ((bool)(_project.GetProperty(_entity, "EditRequired")));
            }
        }
        
        /// <summary>
        /// Gets the IncompatibleWithDPs property.
        /// </summary>
        /// <value>The value of IncompatibleWithDPs property.</value>
        public bool IncompatibleWithDPs {
            get {
                return ((bool)(_project.GetProperty(_entity, "IncompatibleWithDPs")));
            }
        }
        
        /// <summary>
        /// Gets the NeedsUpdate property.
        /// </summary>
        /// <value>The value of NeedsUpdate property.</value>
        public bool NeedsUpdate {
            get {
                return ((bool)(_project.GetProperty(_entity, "NeedsUpdate")));
            }
        }
        
        /// <summary>
        /// Gets the UserFileImported property.
        /// </summary>
        /// <value>The value of UserFileImported property.</value>
        public object UserFileImported {
            get {
                return _project.GetProperty(_entity, "UserFileImported");
            }
        }

        public static bool GetEditRequired(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project) {
            InternalModelObjectEntityReader entityReader = new InternalModelObjectEntityReader(entity, project);
            return entityReader.EditRequired;
        }
        
        public static void SetEditRequired(Melmedex.Core.DataModel.DataReference entity, bool EditRequired, Melmedex.Core.DataModel.ProjectSystem.Project project) {
            InternalModelObjectEntityWriter entityWriter = new InternalModelObjectEntityWriter(entity, project);
            entityWriter.EditRequired = EditRequired;
        }
        
        public static bool GetIncompatibleWithDPs(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project) {
            InternalModelObjectEntityReader entityReader = new InternalModelObjectEntityReader(entity, project);
            return entityReader.IncompatibleWithDPs;
        }
        
        public static void SetIncompatibleWithDPs(Melmedex.Core.DataModel.DataReference entity, bool IncompatibleWithDPs, Melmedex.Core.DataModel.ProjectSystem.Project project) {
            InternalModelObjectEntityWriter entityWriter = new InternalModelObjectEntityWriter(entity, project);
            entityWriter.IncompatibleWithDPs = IncompatibleWithDPs;
        }
        
        public static bool GetNeedsUpdate(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project) {
            InternalModelObjectEntityReader entityReader = new InternalModelObjectEntityReader(entity, project);
            return entityReader.NeedsUpdate;
        }
        
        public static void SetNeedsUpdate(Melmedex.Core.DataModel.DataReference entity, bool NeedsUpdate, Melmedex.Core.DataModel.ProjectSystem.Project project) {
            InternalModelObjectEntityWriter entityWriter = new InternalModelObjectEntityWriter(entity, project);
            entityWriter.NeedsUpdate = NeedsUpdate;
        }
        
        public static object GetUserFileImported(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project) {
            InternalModelObjectEntityReader entityReader = new InternalModelObjectEntityReader(entity, project);
            return entityReader.UserFileImported;
        }
        
        public static void SetUserFileImported(Melmedex.Core.DataModel.DataReference entity, object UserFileImported, Melmedex.Core.DataModel.ProjectSystem.Project project) {
            InternalModelObjectEntityWriter entityWriter = new InternalModelObjectEntityWriter(entity, project);
            entityWriter.UserFileImported = UserFileImported;
        }
    }
}
