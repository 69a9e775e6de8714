// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;

namespace Melmedex.JobManager.Data
{
    /// <summary>How a component is solved: here (the default) or through the remote solve manager.</summary>
    [DataEntity("ComponentSolveSettings")]
    public partial class ComponentSolveSettingsEntity : DataObject
    {
        public ComponentSolveSettingsEntity(string name, DataObjectContainer container) : base(name, container) { }

        [Spec(Label = "Update Option")]
        public JobRunMode UpdateOption { get; set; } = JobRunMode.Foreground;
    }
}
