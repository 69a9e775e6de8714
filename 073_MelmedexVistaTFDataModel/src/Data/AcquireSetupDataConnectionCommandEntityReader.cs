using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.VistaTF.DataModel.Data
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class AcquireSetupDataConnectionCommandEntityReader
    {
        public const string TypeString = "AcquireSetupDataConnectionCommand";
        protected readonly DataReference _entity;
        private readonly IReadDataModel _project;
        
        public AcquireSetupDataConnectionCommandEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new ArgumentException(String.Format("Expected entity of type AcquireSetupDataConnectionCommand, got {0}", entityReference.Type), "entityReference");
            }
            _entity = entityReference;
            _project = project;
        }
    }
}
