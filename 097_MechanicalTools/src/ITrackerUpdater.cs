using System.Collections.Generic;
using System.Linq;


using Melmedex.ACT.Core.Math;


using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.Geometry;
using Melmedex.ACT.Interfaces.Mesh;
using Melmedex.ACT.Interfaces.UserObject;

using Melmedex.ACT.Core;

using Melmedex.ACT.Common;


using Melmedex.Core.Units;

namespace MechanicalTools
{    
    /// <summary>
    /// Helper class for Results tracker.
    /// </summary>
    public interface ITrackerUpdater
    {
        /// <summary>
        /// Returns a list of time values for the provided chart.
        /// Charts time value is found from the chart (IResulChartDataObject) AttachmentSetID.
        /// Therefore this method should be called before ActivateEnvironment is called.
        /// </summary>
        /// <param name="chart"></param>
        /// <returns></returns>
        List<double> GetTimeValues(IResulChartDataObject chart);

        /// <summary>
        /// Returns list of chart values for given result chart.
        /// </summary>
        /// <param name="chart"></param>
        /// <returns></returns>
        List<double> GetChartValues(IResulChartDataObject chart);

        /// <summary>
        /// Returns solve unit system X
        /// </summary>
        /// <returns></returns>
        string GetSolveUnitSystem();

        /// <summary>
        /// Returns env.Id
        /// </summary>
        /// <returns></returns>
        uint EnvID { get; }
        /// <summary>
        /// Add failed tracker to the informaiton console.
        /// </summary>
        void AddFailedTracker(IResulChartDataObject chart);
    }
}
