using System;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.DesignXplorer.DataModel
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class DXVariableInfoDataObjectEntityReader
    {
        public const string TypeString = "DXVariableInfoDataObject";
        protected readonly DataReference _entity;
        private readonly IReadDataModel _project;

        public DXVariableInfoDataObjectEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new ArgumentException(
                    "Expected entity of type DXVariableInfoDataObject, got " + entityReference.Type, "entityReference");
            }
            _entity = entityReference;
            _project = project;
        }
        
    }
}
