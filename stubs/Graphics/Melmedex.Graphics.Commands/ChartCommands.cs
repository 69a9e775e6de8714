// Stand-in of the host charting library (see README): the charting commands, written from part 017's calls.
using System.Drawing;
using System.Drawing.Imaging;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Graphics.Data;

namespace Melmedex.Graphics.Commands
{
    internal static class ChartContainer
    {
        public static DataObjectContainer Of(IProtectedContext context)
        {
            return (DataObjectContainer)context.Project.GetContainerObject(context.Project.GetStaticContainer(CreateXYChart.ContainerID), "chart");
        }
    }

    public static class CreateMultiAxisChart
    {
        public static DataReference InvokeAndWait(IProtectedContext context, string name, string title, DataReference labels,
            MultiAxisChart.ChartStyle style = MultiAxisChart.ChartStyle.Parallel)
        {
            return new MultiAxisChart(name, ChartContainer.Of(context)) { Title = title, IsPersistent = true, Labels = labels, MultiAxisStyle = style }.GetDataReference();
        }
    }

    public static class CreatePieChart
    {
        public static DataReference InvokeAndWait(IProtectedContext context, string name, string title, bool showPercentages)
        {
            return new ChartPie(name, ChartContainer.Of(context)) { Title = title, IsPersistent = true, ShowPercentages = showPercentages }.GetDataReference();
        }
    }

    public static class CreateXYZChart
    {
        /// <summary>A 3D chart with its three continuous axes and its legend (the two flags, logarithmic x and y, are kept on the axes).</summary>
        public static DataReference InvokeAndWait(IProtectedContext context, string name, string title, string xAxisLabel, string yAxisLabel,
            string zAxisLabel, bool xLogarithmic, bool yLogarithmic)
        {
            DataObjectContainer container = ChartContainer.Of(context);
            ChartXYZ chart = new ChartXYZ(name, container) { Title = title, IsPersistent = true };
            chart.XAxis = new AxisContinuous("XAxis", container, RenderStyle.Axis.X) { DisplayText = xAxisLabel, Logarithmic = xLogarithmic }.GetDataReference();
            chart.YAxis = new AxisContinuous("YAxis", container, RenderStyle.Axis.Y) { DisplayText = yAxisLabel, Logarithmic = yLogarithmic }.GetDataReference();
            chart.ZAxis = new AxisContinuous("ZAxis", container, RenderStyle.Axis.Z) { DisplayText = zAxisLabel }.GetDataReference();
            chart.Legend = new Legend("Legend", container).GetDataReference();
            return chart.GetDataReference();
        }
    }

    public static class CreateCorrelationMatrix
    {
        public static DataReference InvokeAndWait(IProtectedContext context, string name, string title, Melmedex.Utilities.Color[] colors, float[] ranges)
        {
            return new ChartCorrelationMatrix(name, ChartContainer.Of(context)) { Title = title, IsPersistent = true, Colors = colors, Ranges = ranges }.GetDataReference();
        }
    }

    /// <summary>Writes a chart as an image file: the stand-in renders no curves, only the chart's title on its background.</summary>
    public static class PrintChart
    {
        public enum FileFormat { Png, Jpeg, Bmp }

        public static void InvokeAndWait(IProtectedContext context, DataReference chart, string filePath, int width, int height, FileFormat format,
            bool valuesInProjectUnits, Melmedex.Utilities.Color background)
        {
            string title = context.Project.Bind<ChartBase>(chart).Title ?? string.Empty;
            using (var image = new Bitmap(width, height))
            using (var graphics = System.Drawing.Graphics.FromImage(image))
            using (var font = new Font(FontFamily.GenericSansSerif, 12f))
            {
                graphics.Clear(System.Drawing.Color.FromArgb(background.Alpha, background.Red, background.Green, background.Blue));
                graphics.DrawString(title, font, Brushes.Black, 10f, 10f);
                image.Save(filePath, format == FileFormat.Jpeg ? ImageFormat.Jpeg : format == FileFormat.Bmp ? ImageFormat.Bmp : ImageFormat.Png);
            }
        }
    }
}
