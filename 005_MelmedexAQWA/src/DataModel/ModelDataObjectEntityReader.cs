namespace Melmedex.AQWA.DataModel
{
    using System.CodeDom.Compiler;

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ModelDataObjectEntityReader
    {
        public const string TypeString = "ModelDataObject";
        protected readonly Melmedex.Core.DataModel.DataReference _entity;
        private readonly Melmedex.Core.DataModel.ProjectSystem.IReadDataModel _project;
        
        public ModelDataObjectEntityReader(Melmedex.Core.DataModel.DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new System.ArgumentException("Expected entity of type ModelDataObject, got " + entityReference.Type, "entityReference");
            }
            _entity = entityReference;
            _project = project;
        }
        
        public string Caption
        {
            get
            {
                return ((string)(_project.GetProperty(_entity, "Caption")));
            }
        }
        
        public string coordinate
        {
            get
            {
                return ((string)(_project.GetProperty(_entity, "coordinate")));
            }
        }
        
        public bool GeometrySelected
        {
            get
            {
                return ((bool)(_project.GetProperty(_entity, "GeometrySelected")));
            }
        }
        
        public bool GeometryAttached
        {
            get
            {
                return ((bool)(_project.GetProperty(_entity, "GeometryAttached")));
            }
        }
        
        public string ModelHash
        {
            get
            {
                return ((string)(_project.GetProperty(_entity, "ModelHash")));
            }
        }
        
        public string StableHash
        {
            get
            {
                return ((string)(_project.GetProperty(_entity, "StableHash")));
            }
        }
        
        public string SystemName
        {
            get
            {
                return ((string)(_project.GetProperty(_entity, "SystemName")));
            }
        }
        
        public object GeomUpdate
        {
            get
            {
                return _project.GetProperty(_entity, "GeomUpdate");
            }
        }
        
        public object GeomUsedUpdate
        {
            get
            {
                return _project.GetProperty(_entity, "GeomUsedUpdate");
            }
        }
        
        public string ProjectName
        {
            get
            {
                return ((string)(_project.GetProperty(_entity, "ProjectName")));
            }
        }
        
        public bool AQDBDatabaseFilesWritten
        {
            get
            {
                return ((bool)(_project.GetProperty(_entity, "AQDBDatabaseFilesWritten")));
            }
        }
        
        public string DuplicateFiles
        {
            get
            {
                return ((string)(_project.GetProperty(_entity, "DuplicateFiles")));
            }
        }
        
        public bool LeaveHashes
        {
            get
            {
                return ((bool)(_project.GetProperty(_entity, "LeaveHashes")));
            }
        }
        
        public System.Collections.Generic.List<string> RemoveList
        {
            get
            {
                return ((System.Collections.Generic.List<string>)(_project.GetProperty(_entity, "RemoveList")));
            }
        }
        
        public System.Collections.Generic.List<string> LivestateProcessedRemoveList
        {
            get
            {
                return ((System.Collections.Generic.List<string>)(_project.GetProperty(_entity, "LivestateProcessedRemoveList")));
            }
        }
        
        public string PhysicsType
        {
            get
            {
                return ((string)(_project.GetProperty(_entity, "PhysicsType")));
            }
        }
        
        public string AnalysisType
        {
            get
            {
                return ((string)(_project.GetProperty(_entity, "AnalysisType")));
            }
        }
        
        public string SolverType
        {
            get
            {
                return ((string)(_project.GetProperty(_entity, "SolverType")));
            }
        }
        
        public bool ImportFile
        {
            get
            {
                return ((bool)(_project.GetProperty(_entity, "ImportFile")));
            }
        }
        
        public int ModelDesignPoint
        {
            get
            {
                return ((int)(_project.GetProperty(_entity, "ModelDesignPoint")));
            }
        }
        
        public static string GetCaption(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            return new ModelDataObjectEntityReader(entity, project).Caption;
        }
        
        public static void SetCaption(Melmedex.Core.DataModel.DataReference entity, string Caption, Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            new ModelDataObjectEntityWriter(entity, project).Caption = Caption;
        }
        
        public static string Getcoordinate(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            return new ModelDataObjectEntityReader(entity, project).coordinate;
        }
        
        public static void Setcoordinate(Melmedex.Core.DataModel.DataReference entity, string coordinate, Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            new ModelDataObjectEntityWriter(entity, project).coordinate = coordinate;
        }
        
        public static bool GetGeometrySelected(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            return new ModelDataObjectEntityReader(entity, project).GeometrySelected;
        }
        
        public static void SetGeometrySelected(Melmedex.Core.DataModel.DataReference entity, bool GeometrySelected, Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            new ModelDataObjectEntityWriter(entity, project).GeometrySelected = GeometrySelected;
        }
        
        public static bool GetGeometryAttached(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            return new ModelDataObjectEntityReader(entity, project).GeometryAttached;
        }
        
        public static void SetGeometryAttached(Melmedex.Core.DataModel.DataReference entity, bool GeometryAttached, Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            new ModelDataObjectEntityWriter(entity, project).GeometryAttached = GeometryAttached;
        }
        
        public static string GetModelHash(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            return new ModelDataObjectEntityReader(entity, project).ModelHash;
        }
        
        public static void SetModelHash(Melmedex.Core.DataModel.DataReference entity, string ModelHash, Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            new ModelDataObjectEntityWriter(entity, project).ModelHash = ModelHash;
        }
        
        public static string GetStableHash(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            return new ModelDataObjectEntityReader(entity, project).StableHash;
        }
        
        public static void SetStableHash(Melmedex.Core.DataModel.DataReference entity, string StableHash, Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            new ModelDataObjectEntityWriter(entity, project).StableHash = StableHash;
        }
        
        public static string GetSystemName(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            return new ModelDataObjectEntityReader(entity, project).SystemName;
        }
        
        public static void SetSystemName(Melmedex.Core.DataModel.DataReference entity, string SystemName, Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            new ModelDataObjectEntityWriter(entity, project).SystemName = SystemName;
        }
        
        public static object GetGeomUpdate(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            return new ModelDataObjectEntityReader(entity, project).GeomUpdate;
        }
        
        public static void SetGeomUpdate(Melmedex.Core.DataModel.DataReference entity, object GeomUpdate, Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            new ModelDataObjectEntityWriter(entity, project).GeomUpdate = GeomUpdate;
        }
        
        public static object GetGeomUsedUpdate(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            return new ModelDataObjectEntityReader(entity, project).GeomUsedUpdate;
        }
        
        public static void SetGeomUsedUpdate(Melmedex.Core.DataModel.DataReference entity, object GeomUsedUpdate, Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            new ModelDataObjectEntityWriter(entity, project).GeomUsedUpdate = GeomUsedUpdate;
        }
        
        public static string GetProjectName(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            return new ModelDataObjectEntityReader(entity, project).ProjectName;
        }
        
        public static void SetProjectName(Melmedex.Core.DataModel.DataReference entity, string ProjectName, Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            new ModelDataObjectEntityWriter(entity, project).ProjectName = ProjectName;
        }
        
        public static bool GetAQDBDatabaseFilesWritten(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            return new ModelDataObjectEntityReader(entity, project).AQDBDatabaseFilesWritten;
        }
        
        public static void SetAQDBDatabaseFilesWritten(Melmedex.Core.DataModel.DataReference entity, bool AQDBDatabaseFilesWritten, Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            new ModelDataObjectEntityWriter(entity, project).AQDBDatabaseFilesWritten = AQDBDatabaseFilesWritten;
        }
        
        public static string GetDuplicateFiles(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            return new ModelDataObjectEntityReader(entity, project).DuplicateFiles;
        }
        
        public static void SetDuplicateFiles(Melmedex.Core.DataModel.DataReference entity, string DuplicateFiles, Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            new ModelDataObjectEntityWriter(entity, project).DuplicateFiles = DuplicateFiles;
        }
        
        public static bool GetLeaveHashes(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            return new ModelDataObjectEntityReader(entity, project).LeaveHashes;
        }
        
        public static void SetLeaveHashes(Melmedex.Core.DataModel.DataReference entity, bool LeaveHashes, Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            new ModelDataObjectEntityWriter(entity, project).LeaveHashes = LeaveHashes;
        }
        
        public static System.Collections.Generic.List<string> GetRemoveList(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            return new ModelDataObjectEntityReader(entity, project).RemoveList;
        }
        
        public static void SetRemoveList(Melmedex.Core.DataModel.DataReference entity, System.Collections.Generic.List<string> RemoveList, Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            new ModelDataObjectEntityWriter(entity, project).RemoveList = RemoveList;
        }
        
        public static System.Collections.Generic.List<string> GetLivestateProcessedRemoveList(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            return new ModelDataObjectEntityReader(entity, project).LivestateProcessedRemoveList;
        }
        
        public static void SetLivestateProcessedRemoveList(Melmedex.Core.DataModel.DataReference entity, System.Collections.Generic.List<string> LivestateProcessedRemoveList, Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            new ModelDataObjectEntityWriter(entity, project).LivestateProcessedRemoveList = LivestateProcessedRemoveList;
        }
        
        public static string GetPhysicsType(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            return new ModelDataObjectEntityReader(entity, project).PhysicsType;
        }
        
        public static void SetPhysicsType(Melmedex.Core.DataModel.DataReference entity, string PhysicsType, Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            new ModelDataObjectEntityWriter(entity, project).PhysicsType = PhysicsType;
        }
        
        public static string GetAnalysisType(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            return new ModelDataObjectEntityReader(entity, project).AnalysisType;
        }
        
        public static void SetAnalysisType(Melmedex.Core.DataModel.DataReference entity, string AnalysisType, Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            new ModelDataObjectEntityWriter(entity, project).AnalysisType = AnalysisType;
        }
        
        public static string GetSolverType(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            return new ModelDataObjectEntityReader(entity, project).SolverType;
        }
        
        public static void SetSolverType(Melmedex.Core.DataModel.DataReference entity, string SolverType, Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            new ModelDataObjectEntityWriter(entity, project).SolverType = SolverType;
        }
        
        public static bool GetImportFile(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            return new ModelDataObjectEntityReader(entity, project).ImportFile;
        }
        
        public static void SetImportFile(Melmedex.Core.DataModel.DataReference entity, bool ImportFile, Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            new ModelDataObjectEntityWriter(entity, project).ImportFile = ImportFile;
        }
        
        public static int GetModelDesignPoint(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            return new ModelDataObjectEntityReader(entity, project).ModelDesignPoint;
        }
        
        public static void SetModelDesignPoint(Melmedex.Core.DataModel.DataReference entity, int ModelDesignPoint, Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            new ModelDataObjectEntityWriter(entity, project).ModelDesignPoint = ModelDesignPoint;
        }
    }
}
