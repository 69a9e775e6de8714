using Melmedex.ACT.Core.Data;
using Melmedex.ACT.Core.DataObjects;
using Melmedex.ACT.Core.Math;

using Melmedex.ACT.Core.Internal.Mechanical;

using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.Geometry;
using Melmedex.ACT.Interfaces.Mesh;
using Melmedex.ACT.Interfaces.UserObject;

using Melmedex.ACT.Core;
using Melmedex.ACT.Core.Analysis;
using Melmedex.ACT.Core.Geometry;

using Melmedex.ACT.Common;
using Melmedex.ACT.Common.Graphics;
using Melmedex.ACT.Math;

using Melmedex.ACT.Automation.Interfaces.Mechanical;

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

        /// <summary>
        /// Chart selection kind; it decides how EntitySelection is read.
        /// </summary>
        ChartSelectionTypeEnum ChartSelection { get; }
        /// <summary>
        /// Raw entity id for the chart selection, read in light of ChartSelection.
        /// </summary>
        uint EntitySelection { get; }

        /// <summary>
        /// Contact side the chart reads; it matters only for contact-scoped charts.
        /// </summary>
        ChartContactSideEnum ContactSide { get; }
    }
}
