/*
 * Declares the read-only view of a result chart: a single-scoped data object that also reports the
 * chart's type, orientation text, chart selection mode, an unsigned entity selection id and
 * contact side.
 */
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
    /// Result chart.
    /// </summary>
    public interface IResulChartDataObject : ISingleScopedDataObject, IDataObject
    {
       
        /// <summary>
        /// Resulchart type.
        /// </summary>
        ResultChartTypeEnum ResultChartType { get; }
        /// <summary>
        /// Orientation of chart.
        /// </summary>
        string Orientation { get; }

        ChartSelectionTypeEnum ChartSelection { get; }
        uint EntitySelection { get; }

        ChartContactSideEnum ContactSide { get; }
    }
}
