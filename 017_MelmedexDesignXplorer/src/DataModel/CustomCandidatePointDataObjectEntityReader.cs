using System;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.DesignXplorer.DataModel
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CustomCandidatePointDataObjectEntityReader
    {
        public const string TypeString = "CustomCandidatePointDataObject";
        protected readonly DataReference _entity;
        private readonly IReadDataModel _project;

        public CustomCandidatePointDataObjectEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new ArgumentException(
                    "Expected entity of type CustomCandidatePointDataObject, got " + entityReference.Type, "entityReference");
            }
            _entity = entityReference;
            _project = project;
        }
        
    }
}
