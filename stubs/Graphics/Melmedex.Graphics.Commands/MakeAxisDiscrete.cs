// Stand-in of the host charting library (see README): the charting commands, written from part 017's calls.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Graphics.Data;

namespace Melmedex.Graphics.Commands
{
    /// <summary>Puts a discrete axis, labelled from a data variable, in the place of an axis of an XY chart.</summary>
    public static class MakeAxisDiscrete
    {
        public static DataReference InvokeAndWait(IProtectedContext context, DataReference chart, DataReference axis, DataReference labels)
        {
            DataObject old = context.Project.Bind<DataObject>(axis);
            AxisContinuous continuous = old as AxisContinuous;
            AxisDiscrete discrete = old as AxisDiscrete;
            RenderStyle.Axis direction = continuous != null ? continuous.AxisDirection : discrete != null ? discrete.AxisDirection : RenderStyle.Axis.X;
            AxisDiscrete made = new AxisDiscrete("AxisDiscrete", old.Container, direction) { Labels = labels, DisplayText = old.DisplayText };
            return MakeAxisContinuous.Replace(context, chart, old, made);
        }
    }
}
