// Stand-in of the host charting library (see README): the charting commands, written from the EngineeringData chart generators.
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Graphics.Data;
using Melmedex.Utilities;

namespace Melmedex.Graphics.Commands
{
    /// <summary>Sets how a curve is drawn (the stand-in keeps what a drawing would show: line, dots, colours).</summary>
    public partial class SetRenderStyle
    {
        /// <summary>A null argument leaves that part of the style as it is.</summary>
        public static void InvokeAndWait(IProtectedContext context, DataReference curve, RenderStyle.LineStyles? lineStyle, RenderStyle.DotStyles? dotStyle,
            int? fillStyle, IEnumerable<Color> lineColors, IEnumerable<Color> fillColors, IEnumerable<Color> outlineColors, int? numColorBands,
            RenderStyle.Axis? gradientAxis, bool? smoothing, double? barWidth, double? barOffset, double? lineWidth, double? symbolSize,
            RenderStyle.Axis? componentSortAxis, bool? showLinearInterpolation)
        {
            VariableXY xy = context.Project.Bind<VariableXY>(curve);
            if (lineStyle.HasValue) xy.LineStyle = lineStyle.Value;
            if (dotStyle.HasValue) xy.DotStyle = dotStyle.Value;
            if (lineColors != null) xy.LineColors = new List<Color>(lineColors);
            if (lineWidth.HasValue) xy.LineWidth = lineWidth.Value;
            if (showLinearInterpolation.HasValue) xy.ShowLinearInterpolation = showLinearInterpolation.Value;
        }
    }
}
