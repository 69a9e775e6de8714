#region Using Directives

using System;
using System.CodeDom.Compiler;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

#endregion

namespace Melmedex.Simulation.Core.DataModel.Parameters
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class DynamicParameterObjectEntityReader
    {
        public const string TypeString = "DynamicParameterObject";

        protected readonly DataReference _entity;
        private readonly IReadDataModel _project;

        public DynamicParameterObjectEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new ArgumentException("Expected entity of type DynamicParameterObject, got " + entityReference.Type, "entityReference");
            }
            _entity = entityReference;
            _project = project;
        }
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class DynamicParameterObjectEntityWriter : DynamicParameterObjectEntityReader
    {
        private readonly Project _project;

        public DynamicParameterObjectEntityWriter(DataReference entityReference, Project project)
            : base(entityReference, project)
        {
            _project = project;
        }
    }
}
