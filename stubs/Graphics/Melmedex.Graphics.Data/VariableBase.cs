// Stand-in of the host charting library (see README): the charting data model, written from the EngineeringData chart generators.
namespace Melmedex.Graphics.Data
{
    public partial class VariableBase
    {
        /// <summary>How a curve takes its data.</summary>
        public enum VariableStyle { XY, Structured, DESCRIPTOR, None, Line, Dash, Surface, Bar, Bars, Barchart, BarWithArrow, Point, eBAR, ePIE, Default, Markers }
    }
}
