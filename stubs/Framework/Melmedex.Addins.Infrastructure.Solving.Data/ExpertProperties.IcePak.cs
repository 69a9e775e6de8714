// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.JobManager.Data;

namespace Melmedex.Addins.Infrastructure.Solving.Data
{
    public partial class ExpertProperties
    {
        /// <summary>The run mode the expert settings start in.</summary>
        [Spec] public JobRunMode RunMode;

        /// <summary>Whether the solver talks to the framework through files instead of a connection.</summary>
        [Spec] public bool EnableFileBasedCommunication;

        public static ExpertProperties NewExpertProperties(DataObjectContainer container, JobRunMode runMode)
        {
            ExpertProperties properties = NewExpertProperties(container);
            properties.RunMode = runMode;
            return properties;
        }
    }
}
