// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.IO;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.ProjectReporting.Queries
{
    /// <summary>
    /// The directory a cell writes its report into: "Report" in the add-in's directory of the cell's system
    /// under the design point's directory (the stand-in project has the one design point directory).
    /// </summary>
    [Query("GetContainerReportDirectory", Namespace = "Reporting")]
    public partial class GetContainerReportDirectoryQuery : IQuery
    {
        [Parameter(IsOptional = true)]
        public DataReference DesignPoint;

        [Parameter]
        public DataContainerReference Container;

        [Parameter]
        public string AddinDirectoryName;

        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<string> DirectoryPath;

        public void Execute(IQueryContext context)
        {
            string system = context.Project.GetUniqueSystemDirectoryName(Container);
            string addin = context.Project.FileManager.GetAddinDirectoryPath(context.Project.FileManager.DesignPointWorkDirectoryName, system, AddinDirectoryName, false);
            Output.SetIfNotNull(DirectoryPath, Path.Combine(addin, "Report"));
        }

        public static GetContainerReportDirectoryQuery Create() { return new GetContainerReportDirectoryQuery(); }

        public GetContainerReportDirectoryQuery SetDesignPoint(DataReference value) { DesignPoint = value; return this; }

        public GetContainerReportDirectoryQuery SetContainer(DataContainerReference value) { Container = value; return this; }

        public GetContainerReportDirectoryQuery SetAddinDirectoryName(string value) { AddinDirectoryName = value; return this; }

        public string InvokeAndWait(IQueryContext context)
        {
            DirectoryPath = new Output<string>();
            context.InvokeAsync(this).Wait();
            return DirectoryPath.Get();
        }

        public static string InvokeAndWait(IQueryContext context, DataReference DesignPoint, DataContainerReference Container, string AddinDirectoryName)
        {
            return new GetContainerReportDirectoryQuery { DesignPoint = DesignPoint, Container = Container, AddinDirectoryName = AddinDirectoryName }.InvokeAndWait(context);
        }
    }
}
