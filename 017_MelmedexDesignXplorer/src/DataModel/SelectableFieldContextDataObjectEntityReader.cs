using System;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.DesignXplorer.DataModel
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SelectableFieldContextDataObjectEntityReader
    {
        public const string TypeString = "SelectableFieldContextDataObject";
        protected readonly DataReference _entity;
        private readonly IReadDataModel _project;

        public SelectableFieldContextDataObjectEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new ArgumentException(
                    "Expected entity of type SelectableFieldContextDataObject, got " + entityReference.Type, "entityReference");
            }
            _entity = entityReference;
            _project = project;
        }
        
        
        public bool InfoFileExist
        {
            get
            { return (bool)_project.GetProperty(_entity, ("InfoFileExist")); }
        }
            
        public object AssociatedModel
        {
            get
            { return _project.GetProperty(_entity, ("AssociatedModel")); }
        }
            
        public static bool GetInfoFileExist(DataReference entity, IReadDataModel project)
        {
            return new SelectableFieldContextDataObjectEntityReader(entity, project).InfoFileExist;
        }
        
        public static void SetInfoFileExist(DataReference entity, bool InfoFileExist, Project project)
        {
            new SelectableFieldContextDataObjectEntityWriter(entity, project).InfoFileExist = InfoFileExist;
        }        
            
        public static object GetAssociatedModel(DataReference entity, IReadDataModel project)
        {
            return new SelectableFieldContextDataObjectEntityReader(entity, project).AssociatedModel;
        }
        
        public static void SetAssociatedModel(DataReference entity, object AssociatedModel, Project project)
        {
            new SelectableFieldContextDataObjectEntityWriter(entity, project).AssociatedModel = AssociatedModel;
        }        
    }
}
