using System.CodeDom.Compiler;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.CFX.Foundation.DataTransfer
{
    /// <summary>
    /// Entity reader class generated for MELMEDEXInputDataLink.
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class MELMEDEXInputDataLinkEntityReader
    {
        public const string TypeString = "MELMEDEXInputDataLink";

        protected readonly DataReference _entity;
        private readonly IReadDataModel _project;

        public MELMEDEXInputDataLinkEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new System.ArgumentException("Expected entity of type MELMEDEXInputDataLink, got " + entityReference.Type, "entityReference");
            }
            _entity = entityReference;
            _project = project;
        }
    }

    /// <summary>
    /// Entity writer class generated for MELMEDEXInputDataLink.
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class MELMEDEXInputDataLinkEntityWriter : MELMEDEXInputDataLinkEntityReader
    {
        private readonly Project _project;

        public MELMEDEXInputDataLinkEntityWriter(DataReference entityReference, Project project)
            : base(entityReference, project)
        {
            _project = project;
        }

    }
}
