namespace Melmedex.Meshing.Core.DataModel
{
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using System.CodeDom.Compiler;

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ModelLevelDataObjectEntityReader
    {
        public const string TypeString = "ModelLevelDataObject";

        /// <summary>
        /// The entity data reference.
        /// </summary>
        protected readonly DataReference _entity;

        private readonly IReadDataModel _project;

        public ModelLevelDataObjectEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new System.ArgumentException("Expected entity of type ModelLevelDataObject, got " + entityReference.Type, "entityReference");
            }

            _entity = entityReference;
            _project = project;
        }

        public string Caption => (string)_project.GetProperty(_entity, "Caption");
        
        public DataReference File => (DataReference)_project.GetProperty(_entity, "File");
        
        public DataReference MeshFile => (DataReference)_project.GetProperty(_entity, "MeshFile");
        
        public DataReference EdaFile => (DataReference)_project.GetProperty(_entity, "EdaFile");
        
        public int ModelId => (int)_project.GetProperty(_entity, "ModelId");
        
        public int PrototypeId => (int)_project.GetProperty(_entity, "PrototypeId");
        
        public string ModelHash => (string)_project.GetProperty(_entity, "ModelHash");
        
        public string GeometryHash => (string)_project.GetProperty(_entity, "GeometryHash");
        
        public bool IsResetNotRequired => (bool)_project.GetProperty(_entity, "IsResetNotRequired");
        
        public static string GetCaption(DataReference entity, IReadDataModel project) => new ModelLevelDataObjectEntityReader(entity, project).Caption;
        public static void SetCaption(DataReference entity, string Caption, Project project) => new ModelLevelDataObjectEntityWriter(entity, project).Caption = Caption;
        public static DataReference GetFile(DataReference entity, IReadDataModel project) => new ModelLevelDataObjectEntityReader(entity, project).File;
        public static void SetFile(DataReference entity, DataReference File, Project project) => new ModelLevelDataObjectEntityWriter(entity, project).File = File;
        public static DataReference GetMeshFile(DataReference entity, IReadDataModel project) => new ModelLevelDataObjectEntityReader(entity, project).MeshFile;
        public static void SetMeshFile(DataReference entity, DataReference MeshFile, Project project) => new ModelLevelDataObjectEntityWriter(entity, project).MeshFile = MeshFile;
        public static DataReference GetEdaFile(DataReference entity, IReadDataModel project) => new ModelLevelDataObjectEntityReader(entity, project).EdaFile;
        public static void SetEdaFile(DataReference entity, DataReference EdaFile, Project project) => new ModelLevelDataObjectEntityWriter(entity, project).EdaFile = EdaFile;
        public static int GetModelId(DataReference entity, IReadDataModel project) => new ModelLevelDataObjectEntityReader(entity, project).ModelId;
        public static void SetModelId(DataReference entity, int ModelId, Project project) => new ModelLevelDataObjectEntityWriter(entity, project).ModelId = ModelId;
        public static int GetPrototypeId(DataReference entity, IReadDataModel project) => new ModelLevelDataObjectEntityReader(entity, project).PrototypeId;
        public static void SetPrototypeId(DataReference entity, int PrototypeId, Project project) => new ModelLevelDataObjectEntityWriter(entity, project).PrototypeId = PrototypeId;
        public static string GetModelHash(DataReference entity, IReadDataModel project) => new ModelLevelDataObjectEntityReader(entity, project).ModelHash;
        public static void SetModelHash(DataReference entity, string ModelHash, Project project) => new ModelLevelDataObjectEntityWriter(entity, project).ModelHash = ModelHash;
        public static string GetGeometryHash(DataReference entity, IReadDataModel project) => new ModelLevelDataObjectEntityReader(entity, project).GeometryHash;
        public static void SetGeometryHash(DataReference entity, string GeometryHash, Project project) => new ModelLevelDataObjectEntityWriter(entity, project).GeometryHash = GeometryHash;
        public static bool GetIsResetNotRequired(DataReference entity, IReadDataModel project) => new ModelLevelDataObjectEntityReader(entity, project).IsResetNotRequired;
        public static void SetIsResetNotRequired(DataReference entity, bool IsResetNotRequired, Project project) => new ModelLevelDataObjectEntityWriter(entity, project).IsResetNotRequired = IsResetNotRequired;
    }
}
