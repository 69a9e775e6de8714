// Stand-in of the host charting library (see README): the charting commands, written from part 017's calls.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Graphics.Data;

namespace Melmedex.Graphics.Commands
{
    /// <summary>Puts a continuous axis in the place of a (discrete) axis of an XY chart.</summary>
    public static class MakeAxisContinuous
    {
        public static DataReference InvokeAndWait(IProtectedContext context, DataReference chart, DataReference axis)
        {
            DataObject old = context.Project.Bind<DataObject>(axis);
            AxisDiscrete discrete = old as AxisDiscrete;
            if (discrete == null) return axis;
            AxisContinuous made = new AxisContinuous("AxisContinuous", old.Container, discrete.AxisDirection) { DisplayText = old.DisplayText };
            return Replace(context, chart, old, made);
        }

        /// <summary>The chart and its curves take the new axis where they had the old one, which is deleted.</summary>
        internal static DataReference Replace(IProtectedContext context, DataReference chart, DataObject old, DataObject made)
        {
            DataReference oldReference = old.GetDataReference();
            DataReference madeReference = made.GetDataReference();
            ChartXY owner = context.Project.Bind<ChartBase>(chart) as ChartXY;
            if (owner != null)
            {
                if (oldReference.Equals(owner.XAxis)) owner.XAxis = madeReference;
                if (oldReference.Equals(owner.YAxis)) owner.YAxis = madeReference;
            }
            foreach (VariableXY curve in old.Container.GetDataObjectsByType<VariableXY>())
            {
                if (oldReference.Equals(curve.XAxis)) curve.XAxis = madeReference;
                if (oldReference.Equals(curve.YAxis)) curve.YAxis = madeReference;
            }
            old.Container.Remove(old);
            return madeReference;
        }
    }
}
