/*
 * Finds the chart with the given name that depends on the given response point and returns a
 * reference to it, throwing an exception if no such chart exists.
 */
using System;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.DesignXplorer.DataModel;

namespace Melmedex.DesignXplorer.Queries
{
    [Query("GetResponsePointChart", Namespace = "Parameters", Exposure = ExposureLevel.JournalRecordingOnly)]
    [DataEntityMethodForJournalingAttribute("Melmedex.DesignXplorer.Commands.Addin:Evaluate", "ResponsePoint", "GetChart")]
	public class GetResponsePointChartQuery : IQuery
	{
		[Parameter]
		public DataReference ResponsePoint;

		[Parameter]
		public string Name;

		[Parameter(IsReturnValue = true)]
		public Output<DataReference> Chart;

		public void Execute(IQueryContext context)
		{
		    // A null container skips the search and falls through to the exception below.
		    EvaluationContainer evalCont = Melmedex.DesignXplorer.Commands.Addin.GetEvaluationContainerObject(context, ResponsePoint);
            if (evalCont != null)
            {
                foreach (BaseChartDataObject chart in evalCont.GetDataObjectsByType<BaseChartDataObject>())
                {
                    DataReference chartReference = chart.GetDataReference();
                    // A chart matches only if its name equals Name, it depends on a response
                    // point, and that response point is ResponsePoint; the first match found is
                    // used.
                    if (chartReference.Name == Name && chart.IsResponsePointDependent && chart.ResponsePoint == ResponsePoint)
                    {
                        Output.SetIfNotNull(Chart, chartReference);
                        // Returning here keeps a found chart from reaching the exception.
                        return;
                    }
                }
            }

            // Reached when the container was null or no chart matched.
            throw new ArgumentException(Message.Format("Chart of name {0} not found on response point {1}.", Name, ResponsePoint.Name));
		}
	}
}
