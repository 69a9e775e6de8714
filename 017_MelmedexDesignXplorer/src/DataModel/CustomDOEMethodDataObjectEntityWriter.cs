using Melmedex.Core;
using Melmedex.Core.Util;
using Melmedex.Core.Units;
using Melmedex.Utilities;
using Melmedex.Core.DataModel;
using Melmedex.Core.Forms;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel.PropertySystem;
using Melmedex.Core.References;
using Melmedex.Core.DataModel.Attributes;
using Melmedex.Core.DataModel.Archive;
using Melmedex.Core.DataModel.RESTServices;
using Melmedex.Core.PersistenceCommands;
using DM = Melmedex.Core.DataModel;
using DbEntityAccess = Melmedex.Core.DataModel.ProjectSystem.DbEntityAccess;
using Melmedex.Core.Jobs;
using Melmedex.Core.Graphics.Commands;
using Melmedex.ComponentSystem;
using Melmedex.TabularData;
namespace Melmedex.DesignXplorer.DataModel
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class CustomDOEMethodDataObjectEntityWriter
        : Melmedex.DesignXplorer.DataModel.CustomDOEMethodDataObjectEntityReader
    {
        #region Constructors
        private readonly Melmedex.Core.DataModel.ProjectSystem.Project _project;
        public CustomDOEMethodDataObjectEntityWriter(Melmedex.Core.DataModel.DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.Project project)
            : base(entityReference, project)
        {
            _project = project;
        }
        #endregion // Constructors
    }
}
