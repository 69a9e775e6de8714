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
    /// Provides read-only interaction with an entity of type SetupObject.
    /// Note that this is a code-generated file and might be overwritten!
    /// </summary>
    [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class SetupObjectEntityReader {
        
        /// <summary>
        /// The type name of the entity.
        /// </summary>
        public const string TypeString = "SetupObject";
        
        /// <summary>
        /// The wrapper data reference.
        /// </summary>
        protected readonly Melmedex.Core.DataModel.DataReference _entity;
        
        /// <summary>
        /// Project reader.
        /// </summary>
        private readonly Melmedex.Core.DataModel.ProjectSystem.IReadDataModel _project;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="SetupObjectEntityReader"/> class.
        /// </summary>
        /// <param name="entityReference">The data reference, must be of type SetupObject.</param>
        /// <param name="project">The project containing the entity.</param>
        public SetupObjectEntityReader(Melmedex.Core.DataModel.DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project) {
            // Check entity type.
            if ((entityReference.Type != TypeString)) {
                throw new System.ArgumentException(("Expected entity of type SetupObject, got " 
                                + entityReference.Type), "entityReference");
                                }
            
            // Initialize wrapper members.
            this._entity = entityReference;
            this._project = project;
            }
        
        /// <summary>
        /// Gets the FEModelerFile property.
        /// </summary>
        /// <value>The value of FEModelerFile property.</value>
        public Melmedex.Core.DataModel.DataReference FEModelerFile {
            get {
                return ((Melmedex.Core.DataModel.DataReference)(_project.GetProperty(_entity, "FEModelerFile")));
            }
        }
        
        /// <summary>
        /// Gets the MELMEDEXInputFile property.
        /// </summary>
        /// <value>The value of MELMEDEXInputFile property.</value>
        public Melmedex.Core.DataModel.DataReference MELMEDEXInputFile {
            get {
                return ((Melmedex.Core.DataModel.DataReference)(_project.GetProperty(_entity, "MELMEDEXInputFile")));
            }
        }
        
        /// <summary>
        /// Gets the ParasolidFile property.
        /// </summary>
        /// <value>The value of ParasolidFile property.</value>
        public Melmedex.Core.DataModel.DataReference ParasolidFile {
            get {
                return ((Melmedex.Core.DataModel.DataReference)(_project.GetProperty(_entity, "ParasolidFile")));
            }
        }
        
        /// <summary>
        /// Gets the FiniteElementModelMaterials property.
        /// </summary>
        /// <value>The value of FiniteElementModelMaterials property.</value>
        public Melmedex.Core.DataModel.DataReference FiniteElementModelMaterials {
            get {
                return ((Melmedex.Core.DataModel.DataReference)(_project.GetProperty(_entity, "FiniteElementModelMaterials")));
            }
        }

        public static Melmedex.Core.DataModel.DataReference GetFEModelerFile(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project) {
            SetupObjectEntityReader entityReader = new SetupObjectEntityReader(entity, project);
            return entityReader.FEModelerFile;
        }
        
        public static void SetFEModelerFile(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.DataReference FEModelerFile, Melmedex.Core.DataModel.ProjectSystem.Project project) {
            SetupObjectEntityWriter entityWriter = new SetupObjectEntityWriter(entity, project);
            entityWriter.FEModelerFile = FEModelerFile;
        }
        
        public static Melmedex.Core.DataModel.DataReference GetMELMEDEXInputFile(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project) {
            SetupObjectEntityReader entityReader = new SetupObjectEntityReader(entity, project);
            return entityReader.MELMEDEXInputFile;
        }
        
        public static void SetMELMEDEXInputFile(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.DataReference MELMEDEXInputFile, Melmedex.Core.DataModel.ProjectSystem.Project project) {
            SetupObjectEntityWriter entityWriter = new SetupObjectEntityWriter(entity, project);
            entityWriter.MELMEDEXInputFile = MELMEDEXInputFile;
        }
        
        public static Melmedex.Core.DataModel.DataReference GetParasolidFile(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project) {
            SetupObjectEntityReader entityReader = new SetupObjectEntityReader(entity, project);
            return entityReader.ParasolidFile;
        }
        
        public static void SetParasolidFile(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.DataReference ParasolidFile, Melmedex.Core.DataModel.ProjectSystem.Project project) {
            SetupObjectEntityWriter entityWriter = new SetupObjectEntityWriter(entity, project);
            entityWriter.ParasolidFile = ParasolidFile;
        }
        
        public static Melmedex.Core.DataModel.DataReference GetFiniteElementModelMaterials(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project) {
            SetupObjectEntityReader entityReader = new SetupObjectEntityReader(entity, project);
            return entityReader.FiniteElementModelMaterials;
        }
        
        public static void SetFiniteElementModelMaterials(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.DataReference FiniteElementModelMaterials, Melmedex.Core.DataModel.ProjectSystem.Project project) {
            SetupObjectEntityWriter entityWriter = new SetupObjectEntityWriter(entity, project);
            entityWriter.FiniteElementModelMaterials = FiniteElementModelMaterials;
        }
    }
}
