/*
 * Finds the CFD results data source among a container's data objects and tells it to refresh. It
 * throws when no such source is present.
 */
using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.CFX.CFDPost.Data;
using Melmedex.CFX.Foundation;
using Melmedex.UI.Toolkit;

namespace Melmedex.CFX.CFDPost.Commands
{
    [Command("RefreshResultsAnalysis", Namespace = "CFX", Exposure = ExposureLevel.Public)]
    public class RefreshResultsAnalysisCommand : ICommand
    {
        [Parameter]
        public DataContainerReference Container;

        public void Execute(IFullContext context)
        {
            // Get the implementation object.
            DataObjectContainer dataObjectContainer = (DataObjectContainer)context.Project.GetContainerObject(Container, FoundationAddin.ContainerKey);

            // Get the Results datasource
            CFDResultsSource resultsSource = null;
            // Of the objects returned for the "CFDResults" type, only CFDResultsSource instances
            // are kept. If several match, the last one wins because the loop never breaks.
            foreach (DataObject dataObject in dataObjectContainer.GetDataObjectsByType("CFDResults")){
                if (dataObject is CFDResultsSource) resultsSource = (CFDResultsSource)dataObject; 
            }

            // This check stops a container with no matching object before Refresh is called on
            // null.
            if (resultsSource == null)
            {
                throw new InvalidOperationException("Unexpected error: Could not find implementation object. Cell contents not valid.");
            }

            resultsSource.Refresh(context);
        }
    }
}
