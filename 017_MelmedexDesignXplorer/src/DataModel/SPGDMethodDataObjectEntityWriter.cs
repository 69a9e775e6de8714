using Melmedex.Core;
using Melmedex.Core.Units;
using Melmedex.Utilities;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using DM = Melmedex.Core.DataModel;
namespace Melmedex.DesignXplorer.DataModel
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class SPGDMethodDataObjectEntityWriter
        : Melmedex.DesignXplorer.DataModel.SPGDMethodDataObjectEntityReader
    {
        #region Constructors
        private readonly Melmedex.Core.DataModel.ProjectSystem.Project _project;
        public SPGDMethodDataObjectEntityWriter(Melmedex.Core.DataModel.DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.Project project)
            : base(entityReference, project)
        {
            _project = project;
        }
        #endregion // Constructors
    }
}
