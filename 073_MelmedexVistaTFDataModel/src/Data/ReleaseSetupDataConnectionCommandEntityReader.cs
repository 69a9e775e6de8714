using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.VistaTF.DataModel.Data
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ReleaseSetupDataConnectionCommandEntityReader
    {
        public const string TypeString = "ReleaseSetupDataConnectionCommand";
        protected readonly DataReference _entity;
        private readonly IReadDataModel _project;
        
        public ReleaseSetupDataConnectionCommandEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new ArgumentException(String.Format("Expected entity of type ReleaseSetupDataConnectionCommand, got {0}", entityReference.Type), "entityReference");
            }
            _entity = entityReference;
            _project = project;
        }
    }
}
