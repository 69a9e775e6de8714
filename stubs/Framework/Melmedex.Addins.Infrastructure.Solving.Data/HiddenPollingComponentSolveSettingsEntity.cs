// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Addins.Infrastructure.Solving.Data
{
    /// <summary>Solve settings of a component whose run the host polls without showing it.</summary>
    [DataEntity("HiddenPollingComponentSolveSettings")]
    public partial class HiddenPollingComponentSolveSettingsEntity : ComponentSolveSettingsForAddinEntity
    {
        public HiddenPollingComponentSolveSettingsEntity(string name, DataObjectContainer container) : base(name, container) { }
    }
}
