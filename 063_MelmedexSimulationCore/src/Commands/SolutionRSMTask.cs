/*
 * Defines a data object that stores a job identifier and binds four entity methods (GetStatus,
 * Abandon, Reconnect and Stop) to their command types through attributes.
 */
using System;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.Commands;
using Melmedex.Core.Locale;
using Melmedex.Addins.Infrastructure;
using Melmedex.Addins.Infrastructure.Exceptions;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melviren.Simulation.RemoteItf;

namespace Melmedex.Simulation.Core.Commands
{
    #region SolutionRSMTask
    [DataEntity("SolutionRSMTask", Exposure = ExposureLevel.Development),
    DataEntityMethod("GetStatus", typeof(GetSolutionTaskStatus)),
    DataEntityMethod("Abandon", typeof(AbandonSolution)),
    DataEntityMethod("Reconnect", typeof(ReconnectSolution)),
    DataEntityMethod("Stop", typeof(StopSolution))]
    public class SolutionRSMTask : DesignPointTaggedDataObject
    {
        private string jobId;

        /// <summary>
        /// Read-only spec that holds the name of a status query command as a plain string.
        /// </summary>
        [Spec(Access = SpecAccess.ReadOnly)]
        public String StandaloneStatusQuery = "Simulation.GetSolutionTaskStatus";

        /// <summary>
        /// Starts as null until it is assigned; the property reads and writes the backing field
        /// directly.
        /// </summary>
        [Spec(Default = null)]
        public string JobId
        {
            get { return jobId; }
            set { jobId = value; }
        }

        public SolutionRSMTask(string name, DataObjectContainer container)
            : base(name, container, DataObjectConstructorChooser.Normal) { }
    }
    #endregion
}
