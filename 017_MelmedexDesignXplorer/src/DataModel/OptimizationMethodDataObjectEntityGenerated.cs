using System;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.DesignXplorer.DataModel
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class OptimizationMethodDataObjectEntityReader
    {
        public const string TypeString = "OptimizationMethodDataObject";
        protected readonly DataReference _entity;
        readonly IReadDataModel _project;

        public OptimizationMethodDataObjectEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new System.ArgumentException("Expected entity of type " + TypeString + ", got " + entityReference.Type, "entityReference");
            }
            _entity = entityReference;
            _project = project;
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class OptimizationMethodDataObjectEntityWriter : OptimizationMethodDataObjectEntityReader
    {
        readonly Project _project;

        public OptimizationMethodDataObjectEntityWriter(DataReference entityReference, Project project)
            : base(entityReference, project)
        {
            _project = project;
        }
    }
}
