// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.ReportUtility.Interop
{
    /// <summary>An item of a report section.</summary>
    public class ReportItem
    {
    }
}
