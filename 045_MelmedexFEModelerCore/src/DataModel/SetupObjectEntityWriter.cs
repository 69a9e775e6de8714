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
    /// Provides editing of an entity of type SetupObject.
    /// Note that this is a code-generated file and might be overwritten!
    /// </summary>
    [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class SetupObjectEntityWriter : SetupObjectEntityReader {
        
        /// <summary>
        /// Project reader and writer.
        /// </summary>
        private readonly Melmedex.Core.DataModel.ProjectSystem.Project _project;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="SetupObjectEntityWriter"/> class.
        /// </summary>
        /// <param name="entityReference">The data reference, must be of type SetupObject.</param>
        /// <param name="project">The project containing the entity.</param>
        public SetupObjectEntityWriter(Melmedex.Core.DataModel.DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.Project project) : 
                base(entityReference, project) {
            // Initialize wrapper members.
            this._project = project;
            }
        
        /// <summary>
        /// Sets or gets the FEModelerFile property.
        /// </summary>
        /// <value>The value of FEModelerFile property.</value>
        public  new Melmedex.Core.DataModel.DataReference FEModelerFile {
            get {
                return base.FEModelerFile;
            }
            set {
                Dictionary<string, object> values = new Dictionary<string, object>();
                values.Add("FEModelerFile", value);
                _project.SetProperties(_entity, values);
            }
        }
        
        /// <summary>
        /// Sets or gets the MELMEDEXInputFile property.
        /// </summary>
        /// <value>The value of MELMEDEXInputFile property.</value>
        public  new Melmedex.Core.DataModel.DataReference MELMEDEXInputFile {
            get {
                return base.MELMEDEXInputFile;
            }
            set {
                Dictionary<string, object> values = new Dictionary<string, object>();
                values.Add("MELMEDEXInputFile", value);
                _project.SetProperties(_entity, values);
            }
        }
        
        /// <summary>
        /// Sets or gets the ParasolidFile property.
        /// </summary>
        /// <value>The value of ParasolidFile property.</value>
        public  new Melmedex.Core.DataModel.DataReference ParasolidFile {
            get {
                return base.ParasolidFile;
            }
            set {
                Dictionary<string, object> values = new Dictionary<string, object>();
                values.Add("ParasolidFile", value);
                _project.SetProperties(_entity, values);
            }
        }
        
        /// <summary>
        /// Sets or gets the FiniteElementModelMaterials property.
        /// </summary>
        /// <value>The value of FiniteElementModelMaterials property.</value>
        public  new Melmedex.Core.DataModel.DataReference FiniteElementModelMaterials {
            get {
                return base.FiniteElementModelMaterials;
            }
            set {
                Dictionary<string, object> values = new Dictionary<string, object>();
                values.Add("FiniteElementModelMaterials", value);
                _project.SetProperties(_entity, values);
            }
        }
    }
}
