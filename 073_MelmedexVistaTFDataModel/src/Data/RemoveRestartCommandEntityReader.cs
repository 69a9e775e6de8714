#pragma warning disable 1591

namespace Melmedex.VistaTF.DataModel.Data
{
    /// <summary>
    /// This is a contract class for the entity RemoveRestartCommand
    /// that is generated from the JSON metadata
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class RemoveRestartCommandEntityReader
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public RemoveRestartCommandEntityReader(Melmedex.Core.DataModel.DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            if (entityReference.Type != TypeString) {
                throw new System.ArgumentException("Expected entity of type RemoveRestartCommand, got " + entityReference.Type, "entityReference");
            }
            _entity = entityReference;
            _project = project;
        }

        public const string TypeString = "RemoveRestartCommand";
        protected readonly Melmedex.Core.DataModel.DataReference _entity;
        private readonly Melmedex.Core.DataModel.ProjectSystem.IReadDataModel _project;
    }
}
