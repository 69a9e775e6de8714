using System.CodeDom.Compiler;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.CFX.Foundation.DataTransfer
{
    /// <summary>
    /// Entity reader class generated for CFXSetupDataLink.
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CFXSetupDataLinkEntityReader
    {
        public const string TypeString = "CFXSetupDataLink";

        protected readonly DataReference _entity;
        private readonly IReadDataModel _project;

        public CFXSetupDataLinkEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new System.ArgumentException("Expected entity of type CFXSetupDataLink, got " + entityReference.Type, "entityReference");
            }
            _entity = entityReference;
            _project = project;
        }
    }

    /// <summary>
    /// Entity writer class generated for CFXSetupDataLink.
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CFXSetupDataLinkEntityWriter : CFXSetupDataLinkEntityReader
    {
        private readonly Project _project;

        public CFXSetupDataLinkEntityWriter(DataReference entityReference, Project project)
            : base(entityReference, project)
        {
            _project = project;
        }

    }
}
