/*
 * Writes two convergence chart axis settings through the project's property setter: the X axis
 * quantity name and the Y axis scale.
 */
using Melmedex.Core.Commands;
using Melmedex.MultiphysicsCoupling.Core.Chart.DataObjects;
using Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects;

namespace Melmedex.MultiphysicsCoupling.Core.Chart
{
    static class ChartCommandUtilities
    {
        public static void SetXAxisQuantityName(IFullContext context, ConvergenceChartEntity convergenceChartEntity, string name)
        {
            // If the axis entity was never created or is no longer alive, the call does nothing
            // and raises no error.
            if (convergenceChartEntity.AxisX != null &&
                convergenceChartEntity.AxisX.IsAlive)
            {
                context.Project.SetProperty(convergenceChartEntity.AxisX, "QuantityName", name);
            }
        }

        public static void SetYAxisScale(IFullContext context, ConvergenceChartEntity convergenceChartEntity, Scale scale)
        {
            if (convergenceChartEntity.AxisY != null &&
                convergenceChartEntity.AxisY.IsAlive)
            {
                context.Project.SetProperty(convergenceChartEntity.AxisY, "Scale", scale);
            }
        }
    }
}
