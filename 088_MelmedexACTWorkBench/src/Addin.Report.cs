namespace Melmedex.ACT.WorkBench
{
    public partial class Addin
    {
        /// <summary>
        /// The file, in a component's report folder of a design point, that holds the report
        /// content the component's extension wrote for it (CreateDesignPointComponentReportContent
        /// hands it on when it is there).
        /// </summary>
        internal const string ReportXmlFileName = "report.xml";
    }
}
