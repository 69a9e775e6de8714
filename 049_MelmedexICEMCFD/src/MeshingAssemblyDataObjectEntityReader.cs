using System;

namespace Melmedex.ICEMCFD {
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class MeshingAssemblyDataObjectEntityReader {
        public const string TypeString = "MeshingAssemblyDataObject";
        protected readonly Melmedex.Core.DataModel.DataReference _entity;
        private readonly Melmedex.Core.DataModel.ProjectSystem.IReadDataModel _project;
        public MeshingAssemblyDataObjectEntityReader(Melmedex.Core.DataModel.DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
                throw new ArgumentException(String.Concat("Expected entity of type MeshingAssemblyDataObject, got ", entityReference.Type), "entityReference");

            _entity = entityReference;
            _project = project;
        }

    }
}
