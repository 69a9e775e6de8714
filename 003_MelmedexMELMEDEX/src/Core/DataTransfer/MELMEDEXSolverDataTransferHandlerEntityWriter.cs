using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.MELMEDEX.Core.DataTransfer
{

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class MELMEDEXSolverDataTransferHandlerEntityWriter : MELMEDEXSolverDataTransferHandlerEntityReader
    {

        /// <summary>readonly reference to the project this entity is part of (same as base but with Write type).</summary>
        private readonly Project _project;

        /// <summary>Constructor which sets the _entity and _project.</summary>
        public MELMEDEXSolverDataTransferHandlerEntityWriter(DataReference entityReference, Project project) : base(entityReference, project)
        {
            _project = project;
        }
        
        #region Properties
        #endregion
        
    }
}
