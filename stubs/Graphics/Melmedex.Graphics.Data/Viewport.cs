// Stand-in of the host charting library (see README): written from part 017's calls.
namespace Melmedex.Graphics.Data
{
    /// <summary>The place of a chart's piece (its legend, ...) in the chart: the values its properties take.</summary>
    public static class Viewport
    {
        [System.Flags]
        public enum Alignments
        {
            None = 0,
            HorzLeft = 1,
            HorzCenter = 2,
            HorzRight = 4,
            VertTop = 8,
            VertCenter = 16,
            VertBottom = 32
        }

        /// <summary>Whether sizes are in pixels or fractions of the chart.</summary>
        public enum AbsoluteOrRelative
        {
            Absolute,
            Relative
        }
    }
}
