// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.ProjectReporting
{
    /// <summary>The project report add-in: the name of the report file a cell writes into its report directory.</summary>
    public static partial class Addin
    {
        public const string ReportXmlFileName = "report.xml";
    }
}
