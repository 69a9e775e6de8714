// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.JobManager.Data;

namespace Melmedex.Addins.Infrastructure.Solving.Data
{
    [DataEntity("ComponentSolveSettingsForAddin")]
    public partial class ComponentSolveSettingsForAddinEntity : ComponentSolveSettingsEntity
    {
        public ComponentSolveSettingsForAddinEntity(string name, DataObjectContainer container) : base(name, container) { }
    }
}
