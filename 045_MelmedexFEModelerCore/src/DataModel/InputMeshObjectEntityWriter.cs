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
    /// Provides editing of an entity of type InputMeshObject.
    /// Note that this is a code-generated file and might be overwritten!
    /// </summary>
    [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class InputMeshObjectEntityWriter : InputMeshObjectEntityReader {

        /// <summary>
        /// Project reader and writer.
        /// </summary>
        private readonly Melmedex.Core.DataModel.ProjectSystem.Project _project;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="InputMeshObjectEntityWriter"/> class.
        /// </summary>
        /// <param name="entityReference">The data reference, must be of type InputMeshObject.</param>
        /// <param name="project">The project containing the entity.</param>
        public InputMeshObjectEntityWriter(Melmedex.Core.DataModel.DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.Project project) : 
                base(entityReference, project) {
            // Initialize wrapper members.
            this._project = project;
            }
        
        /// <summary>
        /// Sets or gets the FilePath property.
        /// </summary>
        /// <value>The value of FilePath property.</value>
        public new string FilePath {
            get {
                return base.FilePath;
            }
            set {
                Dictionary<string, object> values = new Dictionary<string, object>();
                values.Add("FilePath", value);
                _project.SetProperties(_entity, values);
            }
        }
        
        /// <summary>
        /// Sets or gets the FileReference property.
        /// </summary>
        /// <value>The value of FileReference property.</value>
        public new Melmedex.Core.DataModel.DataReference FileReference {
            get {
                return base.FileReference;
            }
            set {
                Dictionary<string, object> values = new Dictionary<string, object>();
                values.Add("FileReference", value);
                _project.SetProperties(_entity, values);
            }
        }
        
        /// <summary>
        /// Sets or gets the UnitSystem property.
        /// </summary>
        /// <value>The value of UnitSystem property.</value>
        public new string[] UnitSystem {
            get {
                return base.UnitSystem;
            }
            set {
                Dictionary<string, object> values = new Dictionary<string, object>();
                values.Add("UnitSystem", value);
                _project.SetProperties(_entity, values);
            }
        }
        
        /// <summary>
        /// Sets or gets the UsedUnitSystem property.
        /// </summary>
        /// <value>The value of UsedUnitSystem property.</value>
        public new string UsedUnitSystem {
            get {
                return base.UsedUnitSystem;
            }
            set {
                Dictionary<string, object> values = new Dictionary<string, object>();
                values.Add("UsedUnitSystem", value);
                _project.SetProperties(_entity, values);
            }
        }
        
        /// <summary>
        /// Sets or gets the UsedBodyGrouping property.
        /// </summary>
        /// <value>The value of UsedBodyGrouping property.</value>
        public new object UsedBodyGrouping {
            get {
                return base.UsedBodyGrouping;
            }
            set {
                Dictionary<string, object> values = new Dictionary<string, object>();
                values.Add("UsedBodyGrouping", value);
                _project.SetProperties(_entity, values);
            }
        }
        
        /// <summary>
        /// Sets or gets the UsedIDHandling property.
        /// </summary>
        /// <value>The value of UsedIDHandling property.</value>
        public new object UsedIDHandling {
            get {
                return base.UsedIDHandling;
            }
            set {
                Dictionary<string, object> values = new Dictionary<string, object>();
                values.Add("UsedIDHandling", value);
                _project.SetProperties(_entity, values);
            }
        }
        
        /// <summary>
        /// Sets or gets the DeleteFileWhenRemoved property.
        /// </summary>
        /// <value>The value of DeleteFileWhenRemoved property.</value>
        public new bool DeleteFileWhenRemoved {
            get {
                return base.DeleteFileWhenRemoved;
            }
            set {
                Dictionary<string, object> values = new Dictionary<string, object>();
                values.Add("DeleteFileWhenRemoved", value);
                _project.SetProperties(_entity, values);
            }
        }
    }
}
