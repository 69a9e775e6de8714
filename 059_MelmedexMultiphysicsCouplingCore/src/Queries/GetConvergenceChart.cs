using System;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects;

namespace Melmedex.MultiphysicsCoupling.Core.Queries
{
    /// <summary>
    /// Returns the convergence chart of a given name in a container.
    /// </summary>
    [DataContainerMethodForJournaling("Melmedex.MultiphysicsCoupling.Core.Addin:Solution", nameof(GetConvergenceChart))]
    [Query("GetConvergenceChart", Namespace = "MultiphysicsCoupling", Exposure = ExposureLevel.Public)]
    public class GetConvergenceChart : IQuery
    {
        /// <summary>System coupling solution container.</summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>The name or display name of the convergence chart.</summary>
        [Parameter]
        public string Name;

        /// <summary>The convergence chart that matches the specified name.</summary>
        [Parameter(IsReturnValue = true)]
        public Output<DataReference> ConvergenceChart;

        public void Execute(IQueryContext context)
        {
            DataReference matchingDR = null;
            DataReference name_matchingDR = null;
            // Every display-name match is kept, not just the first, so that two or more can be
            // reported as ambiguous instead of one being picked silently.
            var display_name_matchedDRs = new System.Collections.Generic.List<DataReference>();

            // The container is validated before any lookup, so a wrong container type fails here
            // rather than yielding an empty chart set.
            QueryHelper.ValidateContainerArgument(Container, "Melmedex.MultiphysicsCoupling.Core.Addin:Solution");
            DataReferenceSet drs = QueryHelper.GetDataRefrenceSetFromContainer(context, Container, "ConvergenceChart");

            // With no charts in the container, both match holders stay empty and the query falls
            // through to return nothing.
            if (drs.Count > 0)
            {
                // handle duplicate charts i.e. having the same name andDisplay name
                foreach (DataReference dr in drs)
                {
                    var chartEntity = context.Project.TryBind<ConvergenceChartEntity>(dr);
                    // An exact name match ends the scan at once, so display-name matches gathered
                    // before it are discarded and never raise the duplicate error.
                    if (chartEntity.Name.Equals(Name))
                    {
                        name_matchingDR = dr;
                        break;
                    }
                    else if (chartEntity.DisplayText.Equals(Name))
                        display_name_matchedDRs.Add(dr);
                }
            }

            // name has higher preference
            if ((object)name_matchingDR != null)
                matchingDR = name_matchingDR;
            else if(display_name_matchedDRs.Count == 1) // no duplicate
                matchingDR = display_name_matchedDRs[0];
            else if(display_name_matchedDRs.Count > 1) // duplicate charts by the same display names found
                throw new System.ArgumentException(Melmedex.Core.Locale.Message.Format("Found multiple charts with same display name. Please use name or internal name to get appropriate chart"));

            // When nothing matches, matchingDR stays null and the output is left unset; no error
            // is raised for a missing chart.
            Output.SetIfNotNull(ConvergenceChart, matchingDR);
        }
    }
}
