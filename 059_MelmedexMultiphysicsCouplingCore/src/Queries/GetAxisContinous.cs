/*
 * Looks up one axis of a convergence chart by name and returns its reference. The names "AxisX"
 * and "AxisY" select an axis directly. Any other name is compared with each axis's display text, X
 * first. If nothing matches, the result stays null.
 */
using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects;
using System.CodeDom;
using Melmedex.MultiphysicsCoupling.Core.Chart.DataObjects;

namespace Melmedex.MultiphysicsCoupling.Core.Queries
{
    [DataEntityMethodForJournaling("Melmedex.MultiphysicsCoupling.Core.Addin:Solution", "ConvergenceChart", "GetAxis")]
    [QueryAttribute("GetAxisContinous", Namespace = "MultiphysicsCoupling")]
    public class GetAxisContinous : IQuery
    {
        [Parameter]
        public DataReference ConvergenceChart;
        [Parameter]
        public string Name;
        [Parameter(IsReturnValue = true)]
        public Output<DataReference> AxisContinuos;
        public void Execute(IQueryContext context)
        {
            // A dead reference is rejected in the same way as a null one, before any binding is
            // attempted.
            if (ConvergenceChart == null || !ConvergenceChart.IsAlive)
            {
                throw new ArgumentException("ConvergenceChart cannot be null");
            }
            if (string.IsNullOrEmpty(Name))
            {
                throw new ArgumentException("Name cannot be empty");
            }
            ConvergenceChartEntity convergenceChartEntity = context.Project.TryBind<ConvergenceChartEntity>(ConvergenceChart);
            DataReference retVal = null;
            // The literal names are checked first and are case-sensitive, so "AxisX" returns X
            // even if Y's display text were "AxisX".
            switch (Name)
            {
                case "AxisX":
                    retVal = convergenceChartEntity.AxisX;
                    break;
                case "AxisY":
                    retVal = convergenceChartEntity.AxisY;
                    break;

                default:
                    // For example, with Name "Residual", X wins if its display text is "Residual",
                    // and Y is then never bound.
                    AxisContinuousEntity axisContinuousEntityX = context.Project.TryBind<AxisContinuousEntity>(convergenceChartEntity.AxisX);
                    if (axisContinuousEntityX.DisplayText.Equals(Name))
                    {
                        retVal = convergenceChartEntity.AxisX;
                    }
                    else
                    {
                        AxisContinuousEntity axisContinuousEntityY = context.Project.TryBind<AxisContinuousEntity>(convergenceChartEntity.AxisY);
                        if (axisContinuousEntityY.DisplayText.Equals(Name))
                        {
                            retVal = convergenceChartEntity.AxisY;
                        }
                    }
                    break;
            }
            // retVal is still null here when no axis matched.
            Output.SetIfNotNull(AxisContinuos, retVal);
        }
    }
}
