// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.ReportUtility.Interop
{
    /// <summary>A project report: its sections, written out as a page.</summary>
    public class Report
    {
    }
}
