using System;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.DesignXplorer.DataModel
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class RomBuilderModelDataObjectEntityReader
    {
        public const string TypeString = "RomBuilderModelDataObject";
        protected readonly DataReference _entity;
        private readonly IReadDataModel _project;

        public RomBuilderModelDataObjectEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new ArgumentException(
                    "Expected entity of type RomBuilderModelDataObject, got " + entityReference.Type, "entityReference");
            }
            _entity = entityReference;
            _project = project;
        }
        
        
        public object ConstructionType
        {
            get
            { return _project.GetProperty(_entity, ("ConstructionType")); }
        }
            
        public int NumMode
        {
            get
            { return (int)_project.GetProperty(_entity, ("NumMode")); }
        }
            
        public double MaxRelativeError
        {
            get
            { return (double)_project.GetProperty(_entity, ("MaxRelativeError")); }
        }
            
        public object ProjectionStrategy
        {
            get
            { return _project.GetProperty(_entity, ("ProjectionStrategy")); }
        }
            
        public bool StoreSnapshots
        {
            get
            { return (bool)_project.GetProperty(_entity, ("StoreSnapshots")); }
        }
            
        public string LogFile
        {
            get
            { return (string)_project.GetProperty(_entity, ("LogFile")); }
        }
            
        public static object GetConstructionType(DataReference entity, IReadDataModel project)
        {
            return new RomBuilderModelDataObjectEntityReader(entity, project).ConstructionType;
        }
        
        public static void SetConstructionType(DataReference entity, object ConstructionType, Project project)
        {
            new RomBuilderModelDataObjectEntityWriter(entity, project).ConstructionType = ConstructionType;
        }        
            
        public static int GetNumMode(DataReference entity, IReadDataModel project)
        {
            return new RomBuilderModelDataObjectEntityReader(entity, project).NumMode;
        }
        
        public static void SetNumMode(DataReference entity, int NumMode, Project project)
        {
            new RomBuilderModelDataObjectEntityWriter(entity, project).NumMode = NumMode;
        }        
            
        public static double GetMaxRelativeError(DataReference entity, IReadDataModel project)
        {
            return new RomBuilderModelDataObjectEntityReader(entity, project).MaxRelativeError;
        }
        
        public static void SetMaxRelativeError(DataReference entity, double MaxRelativeError, Project project)
        {
            new RomBuilderModelDataObjectEntityWriter(entity, project).MaxRelativeError = MaxRelativeError;
        }        
            
        public static object GetProjectionStrategy(DataReference entity, IReadDataModel project)
        {
            return new RomBuilderModelDataObjectEntityReader(entity, project).ProjectionStrategy;
        }
        
        public static void SetProjectionStrategy(DataReference entity, object ProjectionStrategy, Project project)
        {
            new RomBuilderModelDataObjectEntityWriter(entity, project).ProjectionStrategy = ProjectionStrategy;
        }        
            
        public static bool GetStoreSnapshots(DataReference entity, IReadDataModel project)
        {
            return new RomBuilderModelDataObjectEntityReader(entity, project).StoreSnapshots;
        }
        
        public static void SetStoreSnapshots(DataReference entity, bool StoreSnapshots, Project project)
        {
            new RomBuilderModelDataObjectEntityWriter(entity, project).StoreSnapshots = StoreSnapshots;
        }        
            
        public static string GetLogFile(DataReference entity, IReadDataModel project)
        {
            return new RomBuilderModelDataObjectEntityReader(entity, project).LogFile;
        }
        
        public static void SetLogFile(DataReference entity, string LogFile, Project project)
        {
            new RomBuilderModelDataObjectEntityWriter(entity, project).LogFile = LogFile;
        }        
    }
}
