/*
 * Decides which properties a response chart shows, based on the values in the data dictionary. It
 * starts from the base chart members, then adds Mode when 3D mode is available. It adds a
 * resolution property for each relevant axis bound to a non-discrete input parameter, and the
 * slice count in Slices2D mode. ShowDesignPoints is added in every case.
 */
using Melmedex.Core.DataModel;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;
using Melmedex.DesignXplorer.Commands;

namespace Melmedex.DesignXplorer.DataModel
{
	public static class ResponseChartDataObjectMemberApplicabilityHandler
	{
		public static string[] GetApplicableMembers(TypeSpec typeSpec, object obj, Dictionary<string, object> data, IQueryContext context)
		{
            List<string> allApplicableMembersList = new List<string>(BaseChartDataObjectMemberApplicabilityHandler.GetApplicableMembers(typeSpec, obj, data, context));
			// The dictionary must hold Is3DModeAvailable, Axes and Mode with these types; a
			// missing key makes the Dictionary indexer throw KeyNotFoundException.
			bool threeDModeAvailable = (bool)data["Is3DModeAvailable"];

			if (threeDModeAvailable)
			{
				allApplicableMembersList.Add("Mode");
			}

            var axes = (Dictionary<ChartAxes, DataReference>)data["Axes"];
            DataReference xAxisReference = axes[ChartAxes.XAxis];
            if (xAxisReference != null)
            {
                // A reference that does not bind to an input parameter, or that binds to a
                // discrete one, adds no X resolution member.
                var inputParameterDataObject = context.Project.TryBind<InputParameterDataObject>(xAxisReference);
                if (inputParameterDataObject != null && !inputParameterDataObject.IsDiscrete)
                {
                    allApplicableMembersList.Add("ChartResolutionAlongX");
                }
            }

			enumResponseChartModes mode = ((enumResponseChartModes)data["Mode"]);
            // Only Surface3D looks at the Y axis, and only Slices2D looks at the sweep axis; any
            // other mode adds neither.
            if (mode == enumResponseChartModes.Surface3D)
            {
                //For Response Surface we need to add the Y resolution
                DataReference yAxisReference = axes[ChartAxes.YAxis];
                if (yAxisReference != null)
                {
                    var inputParameterDataObject = context.Project.TryBind<InputParameterDataObject>(yAxisReference);
                    if (inputParameterDataObject != null && !inputParameterDataObject.IsDiscrete)
                    {
                        allApplicableMembersList.Add("ChartResolutionAlongY");
                    }
                }
            }
            else if (mode == enumResponseChartModes.Slices2D)
            {
                //For 2D Response curves with slices we need to enable the SweepAxis and NumberOfSlices property
                DataReference sweepAxisReference = axes[ChartAxes.SweepAxis];
                if (sweepAxisReference != null)
                {
                    var inputParameterDataObject = context.Project.TryBind<InputParameterDataObject>(sweepAxisReference);
                    // NumberOfSlices is offered only when the sweep input is neither discrete nor
                    // continuous-using-levels.
                    if (inputParameterDataObject != null && !inputParameterDataObject.IsDiscreteOrContinuousUsingLevels)
                    {
                        allApplicableMembersList.Add("NumberOfSlices");
                    }
                }
            }

            allApplicableMembersList.Add("ShowDesignPoints");

			return allApplicableMembersList.ToArray();	
		}
	}
}
