// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.ReportUtility.Interop
{
    /// <summary>A table item of a report.</summary>
    public class ReportTable
    {
    }
}
