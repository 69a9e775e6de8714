// Stand-in of the host charting library (see README): the render-style command as its invoker, written from its callers.
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Graphics.Data;
using Melmedex.Utilities;

namespace Melmedex.Graphics.Commands
{
    /// <summary>The command's arguments set one by one, then run on the object to render (a curve keeps them).</summary>
    public partial class SetRenderStyle
    {
        private DataReference _renderObject;
        private RenderStyle.LineStyles? _lineStyle;
        private RenderStyle.DotStyles? _dotStyle;
        private RenderStyle.FillStyles? _fillStyle;
        private IEnumerable<Color> _lineColors;
        private IEnumerable<Color> _fillColors;
        private IEnumerable<Color> _outlineColors;
        private int? _numColorBands;
        private bool? _smoothing;
        private double? _barWidth;
        private double? _barOffset;
        private double? _lineWidth;
        private double? _symbolSize;
        private RenderStyle.Axis? _componentSortAxis;

        public static SetRenderStyle Create() { return new SetRenderStyle(); }

        public static SetRenderStyle Create(DataReference renderObject) { return new SetRenderStyle { _renderObject = renderObject }; }

        public SetRenderStyle SetRenderObject(DataReference renderObject) { _renderObject = renderObject; return this; }
        public SetRenderStyle SetLineStyle(RenderStyle.LineStyles lineStyle) { _lineStyle = lineStyle; return this; }
        public SetRenderStyle SetDotStyle(RenderStyle.DotStyles dotStyle) { _dotStyle = dotStyle; return this; }
        public SetRenderStyle SetFillStyle(RenderStyle.FillStyles fillStyle) { _fillStyle = fillStyle; return this; }
        public SetRenderStyle SetLineColors(IEnumerable<Color> colors) { _lineColors = colors; return this; }
        public SetRenderStyle SetFillColors(IEnumerable<Color> colors) { _fillColors = colors; return this; }
        public SetRenderStyle SetLineColors(params Color[] colors) { _lineColors = colors; return this; }
        public SetRenderStyle SetFillColors(params Color[] colors) { _fillColors = colors; return this; }
        public SetRenderStyle SetOutlineColors(IEnumerable<Color> colors) { _outlineColors = colors; return this; }
        public SetRenderStyle SetNumberOfColorBands(int count) { _numColorBands = count; return this; }
        public SetRenderStyle SetSmoothing(bool smoothing) { _smoothing = smoothing; return this; }
        public SetRenderStyle SetBarWidth(double width) { _barWidth = width; return this; }
        public SetRenderStyle SetBarOffset(double offset) { _barOffset = offset; return this; }
        public SetRenderStyle SetLineWidth(double width) { _lineWidth = width; return this; }
        public SetRenderStyle SetSymbolSize(double size) { _symbolSize = size; return this; }
        /// <summary>Whether the curve's points are joined by straight lines.</summary>
        public bool? ShowLinearInterpolationOfLines { get; set; }

        public SetRenderStyle SetShowLinearInterpolationOfLines(bool show) { ShowLinearInterpolationOfLines = show; return this; }
        public SetRenderStyle SetComponentSortAxis(RenderStyle.Axis axis) { _componentSortAxis = axis; return this; }

        /// <summary>Sets the style on the object; only curves keep a style in the stand-in (it draws nothing).</summary>
        public void InvokeAndWait(IProtectedContext context)
        {
            if (context.Project.TryBind<VariableXY>(_renderObject) == null) return;
            InvokeAndWait(context, _renderObject, _lineStyle, _dotStyle, (int?)_fillStyle, _lineColors, _fillColors, _outlineColors, _numColorBands,
                null, _smoothing, _barWidth, _barOffset, _lineWidth, _symbolSize, _componentSortAxis, ShowLinearInterpolationOfLines);
        }

        public void InvokeAsync(IProtectedContext context)
        {
            InvokeAndWait(context);
        }
    }
}
