// Stand-in of the host charting library (see README): written from part 017's calls.
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Graphics.Data
{
    /// <summary>The place of a chart's piece (its legend, ...) in the chart: its alignment and size.</summary>
    [DataEntity("Viewport")]
    public class Viewport : DataObject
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

        public Viewport(string name, DataObjectContainer container) : base(name, container) { }

        [Spec] public Alignments Alignment { get; set; }
        [Spec] public AbsoluteOrRelative DefinedAsAbsoluteOrRelative { get; set; }
        [Spec] public float Height { get; set; }
    }
}
