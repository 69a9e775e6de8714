using System;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.DesignXplorer.DataModel
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CandidatePointDataObjectEntityReader
    {
        public const string TypeString = "CandidatePointDataObject";
        protected readonly DataReference _entity;
        private readonly IReadDataModel _project;

        public CandidatePointDataObjectEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new ArgumentException(
                    "Expected entity of type CandidatePointDataObject, got " + entityReference.Type, "entityReference");
            }
            _entity = entityReference;
            _project = project;
        }
        
        
        public bool IsStartingPoint
        {
            get
            { return (bool)_project.GetProperty(_entity, ("IsStartingPoint")); }
        }
            
        public static bool GetIsStartingPoint(DataReference entity, IReadDataModel project)
        {
            return new CandidatePointDataObjectEntityReader(entity, project).IsStartingPoint;
        }
        
        public static void SetIsStartingPoint(DataReference entity, bool IsStartingPoint, Project project)
        {
            new CandidatePointDataObjectEntityWriter(entity, project).IsStartingPoint = IsStartingPoint;
        }        
    }
}
