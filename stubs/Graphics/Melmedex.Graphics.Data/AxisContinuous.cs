// Stand-in of the host charting library (see README): the charting data model, written from the EngineeringData chart generators.
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Graphics.Data
{
    /// <summary>A continuous chart axis: caption, range and scale.</summary>
    [DataEntity("AxisContinuous")]
    public partial class AxisContinuous : DataObject
    {
        public AxisContinuous(string name, DataObjectContainer container, RenderStyle.Axis direction) : base(name, container)
        {
            AxisDirection = direction;
            AutoScale = true;
        }

        [Spec] public RenderStyle.Axis AxisDirection { get; set; }
        [Spec] public double RangeMin { get; set; }
        [Spec] public double RangeMax { get; set; }
        [Spec] public bool AutoScale { get; set; }
        [Spec] public bool Logarithmic { get; set; }
    }
}
