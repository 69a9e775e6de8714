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
    /// Provides read-only interaction with an entity of type InputMeshObject.
    /// Note that this is a code-generated file and might be overwritten!
    /// </summary>
    [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class InputMeshObjectEntityReader {
        
        /// <summary>
        /// The type name of the entity.
        /// </summary>
        public const string TypeString = "InputMeshObject";
        
        /// <summary>
        /// The wrapper data reference.
        /// </summary>
        protected readonly Melmedex.Core.DataModel.DataReference _entity;
        
        /// <summary>
        /// Project reader.
        /// </summary>
        private readonly Melmedex.Core.DataModel.ProjectSystem.IReadDataModel _project;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="InputMeshObjectEntityReader"/> class.
        /// </summary>
        /// <param name="entityReference">The data reference, must be of type InputMeshObject.</param>
        /// <param name="project">The project containing the entity.</param>
        public InputMeshObjectEntityReader(Melmedex.Core.DataModel.DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project) {
            // Check entity type.
            if ((entityReference.Type != TypeString)) {
                throw new System.ArgumentException(("Expected entity of type InputMeshObject, got " 
                                + entityReference.Type), "entityReference");
                                }
            
            // Initialize wrapper members.
            this._entity = entityReference;
            this._project = project;
            }
        
        /// <summary>
        /// Gets the FilePath property.
        /// </summary>
        /// <value>The value of FilePath property.</value>
        public string FilePath {
            get {
                return ((string)(_project.GetProperty(_entity, "FilePath")));
            }
        }
        
        /// <summary>
        /// Gets the FileReference property.
        /// </summary>
        /// <value>The value of FileReference property.</value>
        public Melmedex.Core.DataModel.DataReference FileReference {
            get {
                return ((Melmedex.Core.DataModel.DataReference)(_project.GetProperty(_entity, "FileReference")));
            }
        }
        
        /// <summary>
        /// Gets the UnitSystem property.
        /// </summary>
        /// <value>The value of UnitSystem property.</value>
        public string[] UnitSystem {
            get {
                return ((string[])(_project.GetProperty(_entity, "UnitSystem")));
            }
        }

        /// <summary>
        /// Gets the UsedUnitSystem property.
        /// </summary>
        /// <value>The value of UsedUnitSystem property.</value>
        public string UsedUnitSystem {
            get {
                return ((string)(_project.GetProperty(_entity, "UsedUnitSystem")));
            }
        }
        
        /// <summary>
        /// Gets the UsedBodyGrouping property.
        /// </summary>
        /// <value>The value of UsedBodyGrouping property.</value>
        public object UsedBodyGrouping {
            get {
                return _project.GetProperty(_entity, "UsedBodyGrouping");
            }
        }
        
        /// <summary>
        /// Gets the UsedIDHandling property.
        /// </summary>
        /// <value>The value of UsedIDHandling property.</value>
        public object UsedIDHandling {
            get {
                return _project.GetProperty(_entity, "UsedIDHandling");
            }
        }
        
        /// <summary>
        /// Gets the DeleteFileWhenRemoved property.
        /// </summary>
        /// <value>The value of DeleteFileWhenRemoved property.</value>
        public bool DeleteFileWhenRemoved {
            get {
                return ((bool)(_project.GetProperty(_entity, "DeleteFileWhenRemoved")));
            }
        }

        public static string GetFilePath(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project) {
            InputMeshObjectEntityReader entityReader = new InputMeshObjectEntityReader(entity, project);
            return entityReader.FilePath;
        }
        
        public static void SetFilePath(Melmedex.Core.DataModel.DataReference entity, string FilePath, Melmedex.Core.DataModel.ProjectSystem.Project project) {
            InputMeshObjectEntityWriter entityWriter = new InputMeshObjectEntityWriter(entity, project);
            entityWriter.FilePath = FilePath;
        }
        
        public static Melmedex.Core.DataModel.DataReference GetFileReference(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project) {
            InputMeshObjectEntityReader entityReader = new InputMeshObjectEntityReader(entity, project);
            return entityReader.FileReference;
        }
        
        public static void SetFileReference(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.DataReference FileReference, Melmedex.Core.DataModel.ProjectSystem.Project project) {
            InputMeshObjectEntityWriter entityWriter = new InputMeshObjectEntityWriter(entity, project);
            entityWriter.FileReference = FileReference;
        }
        
        public static string[] GetUnitSystem(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project) {
            InputMeshObjectEntityReader entityReader = new InputMeshObjectEntityReader(entity, project);
            return entityReader.UnitSystem;
        }
        
        public static void SetUnitSystem(Melmedex.Core.DataModel.DataReference entity, string[] UnitSystem, Melmedex.Core.DataModel.ProjectSystem.Project project) {
            InputMeshObjectEntityWriter entityWriter = new InputMeshObjectEntityWriter(entity, project);
            entityWriter.UnitSystem = UnitSystem;
        }
        
        public static string GetUsedUnitSystem(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project) {
            InputMeshObjectEntityReader entityReader = new InputMeshObjectEntityReader(entity, project);
            return entityReader.UsedUnitSystem;
        }
        
        public static void SetUsedUnitSystem(Melmedex.Core.DataModel.DataReference entity, string UsedUnitSystem, Melmedex.Core.DataModel.ProjectSystem.Project project) {
            InputMeshObjectEntityWriter entityWriter = new InputMeshObjectEntityWriter(entity, project);
            entityWriter.UsedUnitSystem = UsedUnitSystem;
        }
        
        public static object GetUsedBodyGrouping(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project) {
            InputMeshObjectEntityReader entityReader = new InputMeshObjectEntityReader(entity, project);
            return entityReader.UsedBodyGrouping;
        }
        
        public static void SetUsedBodyGrouping(Melmedex.Core.DataModel.DataReference entity, object UsedBodyGrouping, Melmedex.Core.DataModel.ProjectSystem.Project project) {
            InputMeshObjectEntityWriter entityWriter = new InputMeshObjectEntityWriter(entity, project);
            entityWriter.UsedBodyGrouping = UsedBodyGrouping;
        }
        
        public static object GetUsedIDHandling(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project) {
            InputMeshObjectEntityReader entityReader = new InputMeshObjectEntityReader(entity, project);
            return entityReader.UsedIDHandling;
        }
        
        public static void SetUsedIDHandling(Melmedex.Core.DataModel.DataReference entity, object UsedIDHandling, Melmedex.Core.DataModel.ProjectSystem.Project project) {
            InputMeshObjectEntityWriter entityWriter = new InputMeshObjectEntityWriter(entity, project);
            entityWriter.UsedIDHandling = UsedIDHandling;
        }
        
        public static bool GetDeleteFileWhenRemoved(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project) {
            InputMeshObjectEntityReader entityReader = new InputMeshObjectEntityReader(entity, project);
            return entityReader.DeleteFileWhenRemoved;
        }
        
        public static void SetDeleteFileWhenRemoved(Melmedex.Core.DataModel.DataReference entity, bool DeleteFileWhenRemoved, Melmedex.Core.DataModel.ProjectSystem.Project project) {
            InputMeshObjectEntityWriter entityWriter = new InputMeshObjectEntityWriter(entity, project);
            entityWriter.DeleteFileWhenRemoved = DeleteFileWhenRemoved;
        }
    }
}
