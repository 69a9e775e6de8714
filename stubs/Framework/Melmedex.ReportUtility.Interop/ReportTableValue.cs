// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.ReportUtility.Interop
{
    /// <summary>A value of a report table.</summary>
    public class ReportTableValue
    {
    }
}
