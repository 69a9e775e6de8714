// Stand-in of the host charting library (see README): written from part 017's calls.
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Graphics.Data
{
    /// <summary>A chart axis of labelled positions: the labels come from a data variable.</summary>
    [DataEntity("AxisDiscrete")]
    public partial class AxisDiscrete : DataObject
    {
        public AxisDiscrete(string name, DataObjectContainer container, RenderStyle.Axis direction) : base(name, container)
        {
            AxisDirection = direction;
        }

        [Spec] public RenderStyle.Axis AxisDirection { get; set; }

        /// <summary>The data variable that holds the labels, one a position.</summary>
        [Spec] public DataReference Labels { get; set; }

        /// <summary>The axis's title (017's design point vs parameter chart sets it).</summary>
        [Spec] public string Label { get { return DisplayText; } set { DisplayText = value; } }
    }
}
