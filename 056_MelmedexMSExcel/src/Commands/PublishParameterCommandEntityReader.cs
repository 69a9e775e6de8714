using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using System.CodeDom.Compiler;
namespace Melmedex.MSExcel.Commands
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class PublishParameterCommandEntityReader
    {
        public const string TypeString = "PublishParameterCommand";
        protected readonly DataReference _entity;
        private readonly IReadDataModel _project;
        public PublishParameterCommandEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString) throw new System.ArgumentException(string.Format("Expected entity of type PublishParameterCommand, got {0}", entityReference.Type), nameof(entityReference));
            _entity = entityReference;
            _project = project;
        }
    }
}
