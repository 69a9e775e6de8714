using Melmedex.Core;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Commands;
using Path = System.IO.Path;

namespace Melmedex.FEModeler.Core.DataModel
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class UserInputMeshObjectEntityWriter : UserInputMeshObjectEntityReader
    {
        readonly Project _project;

        #region Constructors
        public UserInputMeshObjectEntityWriter(DataReference entityReference, Project project) : base(entityReference, project)
        {
            _project = project;
        }
        #endregion
    }
}
