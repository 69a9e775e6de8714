// Stand-in of the host charting library (see README): what the variables of a chart share, written from part 017's
// calls: each has a render style of its own in the chart's container.
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Graphics.Data
{
    public abstract partial class VariableBase : DataObject
    {
        protected VariableBase(string name, DataObjectContainer container) : base(name, container)
        {
            Style = new RenderStyle("RenderStyle", container).GetDataReference();
        }

        /// <summary>The variable's render style (a RenderStyle of the same container).</summary>
        [Spec] public DataReference Style { get; set; }
    }
}
