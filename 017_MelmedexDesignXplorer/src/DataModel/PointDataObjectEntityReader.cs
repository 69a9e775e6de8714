using System;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.DesignXplorer.DataModel
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class PointDataObjectEntityReader
    {
        public const string TypeString = "PointDataObject";
        protected readonly DataReference _entity;
        private readonly IReadDataModel _project;

        public PointDataObjectEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new ArgumentException(
                    "Expected entity of type PointDataObject, got " + entityReference.Type, "entityReference");
            }
            _entity = entityReference;
            _project = project;
        }
        
        
        public string TimeStamp
        {
            get
            { return (string)_project.GetProperty(_entity, ("TimeStamp")); }
        }
            
        public static string GetTimeStamp(DataReference entity, IReadDataModel project)
        {
            return new PointDataObjectEntityReader(entity, project).TimeStamp;
        }
        
        public static void SetTimeStamp(DataReference entity, string TimeStamp, Project project)
        {
            new PointDataObjectEntityWriter(entity, project).TimeStamp = TimeStamp;
        }        
    }
}
