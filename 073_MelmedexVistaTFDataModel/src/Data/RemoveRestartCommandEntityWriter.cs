#pragma warning disable 1591

namespace Melmedex.VistaTF.DataModel.Data
{
    /// <summary>
    ///  Class that exposes setter access to entity properties
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class RemoveRestartCommandEntityWriter : RemoveRestartCommandEntityReader
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public RemoveRestartCommandEntityWriter(Melmedex.Core.DataModel.DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.Project project) : base(entityReference, project)
        {
            _project = project;
        }

        private readonly Melmedex.Core.DataModel.ProjectSystem.Project _project;
    }
}
