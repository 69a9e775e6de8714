/*
 * Resolves the report directory for the given container and design point, using the "Post" add-in
 * directory name, and builds the report XML file path inside it. It then hands that path to the
 * optional return parameter, or hands null when the file is not on disk.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectReporting;
using Melmedex.ProjectReporting.Queries;
using System.IO;

namespace Melmedex.CFX.CFDPost.Commands
{
    [Command("GetResultsReport", Namespace = "CFX", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Public)]
    public class GetResultsReportCommand : ICommand
    {
        [Parameter]
        public DataContainerReference Container;

        [Parameter]
        public Melmedex.Core.DataModel.DataReference DesignPoint;

        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<string> ReportXmlFilePath;

        public void Execute(IFullContext context)
        {
            string directoryPath = GetContainerReportDirectoryQuery.Create().SetDesignPoint(this.DesignPoint).SetContainer(this.Container).SetAddinDirectoryName("Post").InvokeAndWait(context);
            string resultsReportXmlFilePath = Path.Combine(directoryPath, Addin.ReportXmlFileName);

            if (!File.Exists(resultsReportXmlFilePath))
            {
                // The path is passed on only when the file exists. Otherwise null goes to
                // Output.SetIfNotNull.
                resultsReportXmlFilePath = null;
            }

            Output.SetIfNotNull(this.ReportXmlFilePath, resultsReportXmlFilePath);
        }
    }
}
